/*
 * Offers the first Dali tab page as a standalone subpanel plugin. Initialize loads an icon pair
 * and builds a TabPage1FormDali with no main form. After that, Name, SubPanel and ChangeCulture
 * forward to that page. Applicable depends only on the LED7000 helper check.
 */
using System.Drawing;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using System.Reflection;
using VelmeTro.Embedded.Hal;
using System.Globalization;
using System.Windows.Forms;
using CurrentStyleAssemblyName = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName;

namespace VelmeTro.WinCE.Interfaces
{
    public class AlrinorTCPSubpanelPlugin : IAlrinorTCPSubpanelPlugin
    {
        #region Privates
        Image _IconImage;
        Image _IconSelectedImage;
        LASSubControlClass _SubPanel;

        #endregion

        #region Interface
        public string Name
        {
            get
            {
                // Before Initialize there is no page, so "?" is returned.
                if(_SubPanel != null)
                    return ((JALTETOR.GUI.Dali.TabPage1.TabPage1FormDali)_SubPanel).GetName();
                return "?";
            }
        }

        public bool Applicable
        { 
            get
            {
                // The plugin is offered only when the helper reports an LED7000 plugin.
                if (VelmeTro.WinCE.HelperClasses.Helper.IsLED7000Plugin())
                    return true;

                return false;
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
            // Does nothing until Initialize has built the page.
            if (_SubPanel != null)
                ((JALTETOR.GUI.Dali.TabPage1.TabPage1FormDali)_SubPanel).ChangeCulture(ci);
        }

    
        public void Initialize(EHALMicroscope theMicroscope)
        {
            // Icon(s)
            Assembly thisAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;
            // Uses the same assembly and style prefix scheme as Library.LoadResources, but
            // different LED light images.
            _IconImage = new Bitmap(thisAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LED_Light_BG.png"));
            _IconSelectedImage = new Bitmap(thisAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LED_Light_BG_a.png"));

            // Unlike the page Library builds with the stored form and true, this one gets a null
            // form and false.
            _SubPanel = new JALTETOR.GUI.Dali.TabPage1.TabPage1FormDali(null, false);
            if (_SubPanel != null)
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
            // Activation is always accepted.
            return true;
        }

        /// <summary>
        /// This is called by the Framework if the user selects another plugin
        /// </summary>
        /// <returns></returns>
        public bool Deactivate()
        {
            // Deactivation is always accepted.
            return true;
        }

        #endregion
    }
}
