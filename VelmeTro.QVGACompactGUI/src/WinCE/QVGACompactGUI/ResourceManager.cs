using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    /// <summary>
    /// The texts of the GUI: reads the string table "&lt;assembly name&gt;.Strings" of CallingAssembly
    /// for Culture, falling back to the neutral table. The program, its GUI and a subpanel plug-in
    /// each point the one instance at their own assembly: a key that table lacks is read from the
    /// tables of the assemblies set before, the latest first.
    /// </summary>
    public class ResourceManager
    {
        private static ResourceManager _instance = new ResourceManager();
        private Assembly _callingAssembly;
        private List<System.Resources.ResourceManager> _tables = new List<System.Resources.ResourceManager>();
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
                // A new list replaces the former, so a reader on another thread keeps a whole one.
                string name = value.GetName().Name + ".Strings";
                List<System.Resources.ResourceManager> tables = new List<System.Resources.ResourceManager>();
                tables.Add(new System.Resources.ResourceManager(name, value));
                tables.AddRange(_tables.FindAll(table => table.BaseName != name));
                _tables = tables;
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
            foreach (System.Resources.ResourceManager table in _tables)
            {
                string text = table.GetString(key, _culture);
                if (text != null)
                {
                    return text;
                }
            }
            return null;
        }
    }
}
