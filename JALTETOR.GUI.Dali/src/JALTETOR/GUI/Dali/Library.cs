/*
 * Holds the Dali GUI's shared static state: the main form, the tab pages and the tab icon list.
 * Initialize, reached through Connector.Connect, stores the main form, sets the resource culture
 * from the current user's favorite language, and points the ResourceManager at this assembly. It
 * then loads the tab icons and hooks culture changes once. CreateTabPages later builds the pages
 * against the stored form. InitTabButtons assigns icon index pairs to six vertical tab buttons.
 * Because everything is static, all connectors share this state.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.Interfaces.GUI;

using VelmeTro.WinCE.QVGACompactGUI;
using QVGACompactGUI = VelmeTro.QVGACompactGUI;

namespace JALTETOR.GUI.Dali
{
	internal static class Library
	{
        /// <summary>
        /// Stored by Initialize and passed to every tab page constructor, so pages built before
        /// Initialize receive null.
        /// </summary>
        private static IMainForm _mainForm;
        /// <summary>
        /// Pages from the latest CreateTabPages call, kept until the next call replaces them.
        /// </summary>
        private static List<LASSubControlClass> _tabPages;


        private static ImageList _TabButtonImageList = null;
        internal static ImageList TabButtonImageList
        { get { return _TabButtonImageList; } }

        private static ImageList _ObjPropertiesImageList = null;
        internal static ImageList ObjPropertiesImageList
        { get { return _ObjPropertiesImageList; } }

	    /// <summary>
	    /// Reads four PNGs from the assembly that defines BRAVOZA2TextLinesButton, each named with
	    /// the current style assembly's prefix. Add order fixes the indices: 0 and 1 are standard
	    /// and selected for contrast methods, and 2 and 3 are the same for touch. Each call
	    /// replaces the whole list.
	    /// </summary>
	    internal static void LoadResources()
	    {
	        System.Reflection.Assembly thisAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

            //  Top / bottom bar icons:
	        _TabButtonImageList = new ImageList();
            // Every image added is shown at 72 by 72 pixels, whatever its file size.
            _TabButtonImageList.ImageSize = new Size(72, 72);
            Image tmpImage = new Bitmap(thisAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".SymbolStandard_ContrastMethods.png"));
            _TabButtonImageList.Images.Add(tmpImage);
            tmpImage = new Bitmap(thisAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".SymbolSelected_ContrastMethods.png"));
            _TabButtonImageList.Images.Add(tmpImage);
            tmpImage = new Bitmap(thisAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".SymbolStandard_Touch.png"));
            _TabButtonImageList.Images.Add(tmpImage);
            tmpImage = new Bitmap(thisAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".SymbolSelected_Touch.png"));
            _TabButtonImageList.Images.Add(tmpImage);
	    }

        /// <summary>
        /// Guards SubscribeEvents so repeated Initialize calls do not attach the culture handler
        /// more than once.
        /// </summary>
        private static bool _subscribeEventsDone = false;
        private static void SubscribeEvents()
        {
            if (_subscribeEventsDone)
                return;

            // Keeps the resource culture in step with the global one whenever Global raises
            // CultureChanging.
            Global.CultureChanging += (sender, e) => { ResourceManager.Instance.Culture = Global.CurrentCulture; };

            _subscribeEventsDone = true;
        }


        internal static void Initialize(IMainForm mainform)
        {
            // Stored first so later CreateTabPages calls can hand this form to the pages.
            _mainForm = mainform;

            InitUserLanguage();

            ResourceManager.Instance.CallingAssembly = System.Reflection.Assembly.GetExecutingAssembly();

            LoadResources();
            SubscribeEvents();
        }


        /// <summary>
        /// Maps the user's language code to a culture, falling back to "en" for any other value,
        /// for example "nl". With no current user, the culture is left as it was.
        /// </summary>
        private static void InitUserLanguage()
        {
            if (Global.theUserManager.CurrentUser != null)
            {
                switch (Global.theUserManager.CurrentUser.FavoriteLanguage)
                {
                    case "fr":
                        ResourceManager.Instance.Culture = new System.Globalization.CultureInfo("fr");
                        break;
                    case "de":
                        ResourceManager.Instance.Culture = new System.Globalization.CultureInfo("de");
                        break;
                    case "it":
                        ResourceManager.Instance.Culture = new System.Globalization.CultureInfo("it");
                        break;
                    case "es":
                        ResourceManager.Instance.Culture = new System.Globalization.CultureInfo("es");
                        break;
                    default:
                        ResourceManager.Instance.Culture = new System.Globalization.CultureInfo("en");
                        break;
                }
            }
        }

        /// <summary>
        /// Clears and drops the previous list, then builds TabPage1 (with the stored form and true)
        /// and TabPage2. It lays each out in that order and returns them as a new array.
        /// </summary>
        internal static LASSubControlClass[] CreateTabPages()
        {
            if (_tabPages != null)
            {
                _tabPages.Clear();
                _tabPages = null;
            }

            _tabPages = new List<LASSubControlClass>();
            _tabPages.Add(new Dali.TabPage1.TabPage1FormDali(_mainForm, true));

            _tabPages.Add(new Dali.TabPage2.TabPage2FormDali(_mainForm));
            // Layout runs only after both pages exist, in list order.
            foreach (LASSubControlClass tabPage in _tabPages)
            {
                tabPage.BuildGUILayout();
            }

            return _tabPages.ToArray();
        }

        /// <summary>
        /// Needs at least six buttons, or an IndexOutOfRangeException follows. Button n takes index
        /// 2n as its standard image and 2n+1 as its selected one, so button 1 gets 2 and 3.
        /// </summary>
        internal static void InitTabButtons(BRAVOZAVerticalTabButton[] buttons)
        {
            buttons[0].ImageList = _TabButtonImageList;
            buttons[0].ImageIndexStandard = 0;
            buttons[0].ImageIndexSelected = 1;

            buttons[1].ImageList = _TabButtonImageList;
            buttons[1].ImageIndexStandard = 2;
            buttons[1].ImageIndexSelected = 3;
            // Places the touch button at the bottom of the bar.
            buttons[1].ButtonOnBottom = true;
        
            buttons[2].ImageList = _TabButtonImageList;
            buttons[2].ImageIndexStandard = 4;
            buttons[2].ImageIndexSelected = 5;
            // Buttons 2 to 5 get indices but stay disabled and hidden.
            buttons[2].Enabled = false;
            buttons[2].Visible = false;
     
            buttons[3].ImageList = _TabButtonImageList;
            buttons[3].ImageIndexStandard = 6;
            buttons[3].ImageIndexSelected = 7;
            buttons[3].Enabled = false;
            buttons[3].Visible = false;
      
            buttons[4].ImageList = _TabButtonImageList;
            buttons[4].ImageIndexStandard = 8;
            buttons[4].ImageIndexSelected = 9;
            buttons[4].Enabled = false;
            buttons[4].Visible = false;
    
            buttons[5].ImageList = _TabButtonImageList;
            buttons[5].ImageIndexStandard = 10;
            buttons[5].ImageIndexSelected = 11;
            buttons[5].Enabled = false;
            buttons[5].Visible = false;
        }
	}
}
