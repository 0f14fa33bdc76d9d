using System.Drawing;
using VelmeTro.WinCE.QVGACompactGUI;
using System.Reflection;
using VelmeTro.Embedded.Hal;
using System.Globalization;
using System.Windows.Forms;
using CurrentStyleAssemblyName = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName;

namespace VelmeTro.WinCE.Interfaces
{
    /// <summary>
    /// Panel plugin that offers SellaTor's panel (TL mirror, IR filter, port magnification
    /// changer); it is meant to appear only when Applicable is true.
    /// </summary>
    public class AlrinorTCPSubpanelPlugin : IAlrinorTCPSubpanelPlugin
    {
        #region Privates
        Image _IconImage;
        Image _IconSelectedImage;
        SellaTor.SubPanelUserControl _SubPanel;
        EHALMicroscope _theMicroscope;

        #endregion

        #region Interface
        public string Name
        {
            get
            {
                // Until Initialize has created the sub-panel, Name is just "?".
                if (_SubPanel != null)
                    return _SubPanel.GetName();
                return "?";
            }
        }

        /// <summary>
        /// True when the microscope has one of the units the panel switches.
        /// </summary>
        public bool Applicable
        {
            get
            {
                if (_theMicroscope == null)
                    return false;

                return _theMicroscope.TLMirror != null || _theMicroscope.TLCCICFilter != null || _theMicroscope.PortMagchanger != null;
            }
        }


        public System.Drawing.Image Icon
        {
            get
            {
                return _IconImage;
            }
        }


        public System.Drawing.Image IconSelected
        {
            get
            {
                return _IconSelectedImage;
            }
        }

        public UserControl SubPanel
        {
            get
            {
                return _SubPanel;
            }
        }

        public void ChangeCulture(CultureInfo ci)
        {
            if (_SubPanel != null)
                _SubPanel.ChangeCulture(ci);
        }


        public void Initialize(EHALMicroscope theMicroscope)
        {
            _theMicroscope = theMicroscope;

            // Icon(s)
            Assembly thisAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;
            _IconImage = new Bitmap(thisAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Up_Eye_BG.png"));
            _IconSelectedImage = new Bitmap(thisAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Tube_Camera_Up_Eye_BG_a.png"));

            // The panel points the ResourceManager at this assembly and reads its texts here.
            _SubPanel = new SellaTor.SubPanelUserControl(theMicroscope);
            _SubPanel.BuildGUILayout();
        }


        public void Dispose()
        {

        }

        /// <summary>
        /// This is called by the Framework if the user selects this plugin in the main program bar
        /// </summary>
        /// <returns></returns>
        public bool Activate()
        {
            return true;
        }

        /// <summary>
        /// This is called by the Framework if the user selects another plugin
        /// </summary>
        /// <returns></returns>
        public bool Deactivate()
        {
            return true;
        }

        #endregion
    }
}
