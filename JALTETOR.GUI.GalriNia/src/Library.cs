/*
 * Builds this GUI's six pages and its function-key overlay, and holds the image lists they draw
 * from. Initialize must run first. It stores the main form that every created page receives, sets
 * the user's language, points the shared ResourceManager at this assembly, loads both image lists
 * and hooks culture changes. CreateTabPages and CreateFKeyInfoForm then build their controls
 * against that main form, and each may run only once. InitTabButtons gives the tab image list to
 * the six tab buttons. All state lives in static fields, so the whole GUI shares one main form,
 * one page set and one overlay.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using JALTETOR.GUI.GalriNia.MainForm;

namespace JALTETOR.GUI.GalriNia
{
    /// <summary>
    /// Creates the six pages and the F-key info form of this GUI and holds the images they share.
    /// </summary>
    internal static class Library
    {
        /// <summary>
        /// Set by Initialize. Pages or an overlay created before Initialize runs receive null.
        /// </summary>
        private static IMainForm _mainForm;
        private static List<LASSubControlClass> _tabPages;
        private static FKeyInfoForm2 _FKeyInfoForm2;

        /// <summary>
        /// Subscribes to global events.
        /// </summary>
        private static void SubscribeEvents()
        {
            // Subscribe to language change events
            Global.CultureChanged += delegate(object sender, EventArgs e)
            {
                // The handler is anonymous, so it can't be removed. Each call of SubscribeEvents
                // adds one more handler, and each handler copies the new global culture into the
                // ResourceManager.
                ResourceManager.Instance.Culture = Global.CurrentCulture;
            };
        }

        /// <summary>
        /// Initializes this library
        /// </summary>
        /// <param name="mainform">Main form instance</param>
        internal static void Initialize(IMainForm mainform)
        {
            _mainForm = mainform;
            // Sets the starting culture. The handler that SubscribeEvents adds only follows
            // culture changes made after Initialize.
            InitUserLanguage();
            // Points the shared ResourceManager at this library's assembly rather than at the
            // caller's.
            ResourceManager.Instance.CallingAssembly = Assembly.GetExecutingAssembly();
            LoadResources();
            SubscribeEvents();
        }

        /// <summary>
        /// Initializes the language
        /// </summary>
        private static void InitUserLanguage()
        {
            // With no current user, the ResourceManager keeps whatever culture it already had.
            if (Global.theUserManager.CurrentUser != null)
            {
                switch (Global.theUserManager.CurrentUser.FavoriteLanguage)
                {
                    case "de":
                        ResourceManager.Instance.Culture = new System.Globalization.CultureInfo("de");
                        break;
                    case "fr":
                        ResourceManager.Instance.Culture = new System.Globalization.CultureInfo("fr");
                        break;
                    case "es":
                        ResourceManager.Instance.Culture = new System.Globalization.CultureInfo("es");
                        break;
                    case "it":
                        ResourceManager.Instance.Culture = new System.Globalization.CultureInfo("it");
                        break;
                    // Any other value, including null, falls back to English; for example, "pt"
                    // gives "en".
                    default:
                        ResourceManager.Instance.Culture = new System.Globalization.CultureInfo("en");
                        break;
                }
            }
        }

        internal static LASSubControlClass CreateFKeyInfoForm()
        {
            if (_FKeyInfoForm2 != null)
            {
                // Once _FKeyInfoForm2 is set it is never cleared, so only the first call succeeds.
                throw new InvalidOperationException("FKeyInfoForm allways created!");
            }

            _FKeyInfoForm2 = new FKeyInfoForm2(_mainForm);
            _FKeyInfoForm2.Visible = false;
            _FKeyInfoForm2.BuildGUILayout();

            return _FKeyInfoForm2;
        }

        internal static LASSubControlClass[] CreateTabPages()
        {
            if (_tabPages != null)
            {
                throw new InvalidOperationException("TabPages allways created!");
            }
            // Once set, _tabPages stays non-null, so only the first call succeeds.
            _tabPages = new List<LASSubControlClass>();

            // create pages
            _tabPages.Add(new TabPage1Form(_mainForm));
            _tabPages.Add(new TabPage2Form(_mainForm));
            _tabPages.Add(new TabPage3Form(_mainForm));
            _tabPages.Add(new TabPage4Form(_mainForm));
            _tabPages.Add(new TabPage5Form(_mainForm));
            _tabPages.Add(new TabPage6Form(_mainForm));

            foreach (LASSubControlClass page in _tabPages)
            {
                // The pages are constructed first and only then laid out, in the order they were
                // added.
                page.BuildGUILayout();
            }

            // ToArray hands the caller a new array, and the list stays in this class.
            return _tabPages.ToArray();
        }

        internal static void InitTabButtons(BRAVOZAVerticalTabButton[] buttons)
        {
            // Button k uses image 2k as its standard image and 2k+1 as its selected one.
            for (int i = 0; i < 6; i++)
            {
                // Expects at least six buttons; with fewer, the loop throws
                // IndexOutOfRangeException. For example, i = 2 gives images 4 and 5, which are
                // Light_Objective_enable.png and Light_Objective_active.png.
                buttons[i].ImageList = TabButtonImageList;
                buttons[i].ImageIndexStandard = 2 * i;
                buttons[i].ImageIndexSelected = 2 * i + 1;
            }
        }

        #region Resources

        /// <summary>
        /// Loaded button image list.
        /// </summary>
        internal static System.Windows.Forms.ImageList TabButtonImageList
        {
            get
            {
                // Null until LoadResources has run.
                return _TabButtonImageList;
            }
        }

        /// <summary>
        /// Loaded objective image list: 0 valid for the method, 1 immersion, 2 combi, and 3 to 5
        /// the same three disabled.
        /// </summary>
        internal static System.Windows.Forms.ImageList ObjPropertiesImageList
        {
            get
            {
                return _ObjPropertiesImageList;
            }
        }

        /// <summary>
        /// Both lists are replaced with new ones on every LoadResources call.
        /// </summary>
        private static System.Windows.Forms.ImageList _TabButtonImageList;
        private static System.Windows.Forms.ImageList _ObjPropertiesImageList;

        /// <summary>
        /// The entries come in standard/selected pairs, and their order fixes the indices that
        /// InitTabButtons computes.
        /// </summary>
        private static readonly string[] TabButtonImages = new string[]
        {
            "Page1_Toolbar1_Icon1.png", "Page1_Toolbar1_Icon1_selected.png",
            "SymbolStandard_ContrastMethods.png", "SymbolSelected_ContrastMethods.png",
            "Light_Objective_enable.png", "Light_Objective_active.png",
            "Z_Position_enable.png", "Z_Position_active.png",
            "FS_C_Setup_enable.png", "FS_C_Setup_active.png",
            "SymbolStandard_Touch.png", "SymbolSelected_Touch.png",
        };

        private static readonly string[] ObjPropertiesImages = new string[]
        {
            "objective_valid.png", "objective_immersion.png", "objective_combi.png",
            "objective_valid_disabled.png", "objective_immersion_disabled.png", "objective_combi_disabled.png",
        };

        /// <summary>
        /// Loads and initializes all resources.
        /// </summary>
        internal static void LoadResources()
        {
            // The images come from the control library, under the current style's name.
            Assembly ExeAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

            // An ImageList stores each added bitmap at its ImageSize: 72 by 72 pixels for the tab
            // buttons and 7 by 12 for the objective marks.
            _TabButtonImageList = new System.Windows.Forms.ImageList();
            _TabButtonImageList.ImageSize = new System.Drawing.Size(72, 72);
            foreach (string name in TabButtonImages)
            {
                // Each resource name is the style's assembly name, a dot and the file name.
                _TabButtonImageList.Images.Add(new Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + "." + name)));
            }

            _ObjPropertiesImageList = new System.Windows.Forms.ImageList();
            _ObjPropertiesImageList.ImageSize = new System.Drawing.Size(7, 12);
            foreach (string name in ObjPropertiesImages)
            {
                _ObjPropertiesImageList.Images.Add(new Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + "." + name)));
            }
        }

        #endregion
    }
}
