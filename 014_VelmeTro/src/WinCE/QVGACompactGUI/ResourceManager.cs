using System;
using System.Globalization;
using System.Reflection;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    /// <summary>
    /// The texts of the GUI: reads the string table "&lt;assembly name&gt;.Strings" of CallingAssembly
    /// for Culture, falling back to the neutral table.
    /// </summary>
    public class ResourceManager
    {
        private static ResourceManager _instance = new ResourceManager();
        private Assembly _callingAssembly;
        private System.Resources.ResourceManager _strings;
        private CultureInfo _culture = CultureInfo.CurrentUICulture;

        public event EventHandler CultureChanged;

        public static ResourceManager Instance
        {
            get { return _instance; }
        }

        public Assembly CallingAssembly
        {
            get { return _callingAssembly; }
            set
            {
                _callingAssembly = value;
                _strings = new System.Resources.ResourceManager(value.GetName().Name + ".Strings", value);
            }
        }

        public CultureInfo Culture
        {
            get { return _culture; }
            set
            {
                _culture = value;
                if (CultureChanged != null)
                {
                    CultureChanged(this, EventArgs.Empty);
                }
            }
        }

        public string GetString(string key)
        {
            if (_strings == null)
            {
                return null;
            }
            return _strings.GetString(key, _culture);
        }
    }
}
