/*
 * Static state and factories behind the connector. Initialize stores the main form, picks the
 * resource culture from the current user's language, loads the two image lists and follows later
 * culture changes. CreateTabPages and CreateFKeyInfoForm each build their controls once,
 * InitTabButtons binds tab buttons to pairs of images by index, and LockGui toggles everything
 * created. All state is static, so it is shared by every connector.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;

using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using JALTETOR.GUI.Janus.MainForm;
using JALTETOR.GUI.Janus.TabPage3;

namespace JALTETOR.GUI.Janus
{
    /// <summary>
    /// Main GuiClasses.
    /// </summary>
    internal static class Library
    {
        /// <summary>
        /// Set by Initialize and handed to every page and form built here, so Initialize must run
        /// before the Create methods.
        /// </summary>
        private static IMainForm _mainForm;
        /// <summary>
        /// Null until CreateTabPages runs; once it is non-null, a second call throws.
        /// </summary>
        private static List<LASSubControlClass> _tabPages;
        /// <summary>
        /// Null until CreateFKeyInfoForm runs. LockGui uses it without a null check, so the form
        /// must exist before locking.
        /// </summary>
        private static MainForm.FKeyInfoForm2 _FKeyInfoForm2;

        /// <summary>
        /// Subscribes to global events.
        /// </summary>
        private static void SubscribeEvents()
        {
            // Subscribe to language change events
            Global.CultureChanged += delegate(object sender, EventArgs e)
            {
                // Runs on each culture change, so a later language switch replaces the culture
                // chosen at startup from the user's favorite language. The handler is anonymous
                // and cannot be removed.
                ResourceManager.Instance.Culture = Global.CurrentCulture;
            };
        }

        /// <summary>
        /// Initializes this library
        /// </summary>
        /// <param name="mainform">Main form instance</param>
        internal static void Initialize(IMainForm mainform)
        {
            // Each call overwrites the stored main form, reloads both image lists and adds another
            // culture handler.
            _mainForm = mainform;
            InitUserLanguage();
            ResourceManager.Instance.CallingAssembly = Assembly.GetExecutingAssembly();
            LoadResources();
            SubscribeEvents();
        }

        /// <summary>
        /// Initializes the language
        /// </summary>
        private static void InitUserLanguage()
        {
            // With no current user, the culture is left as ResourceManager already had it.
            if (Global.theUserManager.CurrentUser != null)
            {
                // Only five language codes are recognized. Any other code, for example "pt", falls
                // through to English.
                switch (Global.theUserManager.CurrentUser.FavoriteLanguage)
                {
                    case "en":
                        ResourceManager.Instance.Culture = new System.Globalization.CultureInfo("en");
                        break;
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
                    default:
                        ResourceManager.Instance.Culture = new System.Globalization.CultureInfo("en");
                        break;
                }
            }
        }

        internal static void LockGui(bool value)
        {
            // True disables every page and the info form, and false enables them again.
            // CreateTabPages and CreateFKeyInfoForm must both have run first, because the list and
            // the form are used without null checks.
            foreach(LASSubControlClass page in _tabPages)
            {
                page.Enabled = !value;
            }
            _FKeyInfoForm2.Enabled = !value;
        }

        internal static LASSubControlClass CreateFKeyInfoForm()
        {
            // The form is built once per process; a second call throws rather than replacing the
            // instance that LockGui toggles.
            if (_FKeyInfoForm2 != null)
            {
                throw new InvalidOperationException("FKeyInfoForm allways created!");
            }

            _FKeyInfoForm2 = new FKeyInfoForm2(_mainForm);

            if (_FKeyInfoForm2 != null)
            {
                // Kept hidden while its layout is built; this method never makes it visible.
                _FKeyInfoForm2.Visible = false;
                _FKeyInfoForm2.BuildGUILayout();
            }

            return _FKeyInfoForm2;
        }

        internal static LASSubControlClass[] CreateTabPages()
        {
            if (_tabPages != null)
            {
                throw new InvalidOperationException("TabPages allways created!");
            }
            // The list is assigned before any page is constructed, so even if a constructor
            // throws, a later call still hits the check above and throws.
            _tabPages = new List<LASSubControlClass>();

            // create pages
            _tabPages.Add(new TabPage1FormJ(_mainForm));
            _tabPages.Add(new TabPage2FormJ(_mainForm));
            _tabPages.Add(new TabPage3FormJ(_mainForm));
            _tabPages.Add(new TabPage4FormJ(_mainForm));
            _tabPages.Add(new TabPage5FormJ(_mainForm));
            _tabPages.Add(new GalriNia.TabPage6Form(_mainForm));

            // Layouts are built only after all six pages exist.
            foreach (LASSubControlClass page in _tabPages)
            {
                page.BuildGUILayout();
            }

            // ToArray returns a new array in the order added above, so callers cannot add or
            // remove entries in the list that LockGui iterates.
            return _tabPages.ToArray();
        }

        internal static void InitTabButtons(BRAVOZAVerticalTabButton[] buttons)
        {
            // Needs at least six buttons and the images loaded by Initialize. Button i gets
            // standard image 2i and selected image 2i+1 from the add order in LoadResources; for
            // example, buttons[3] gets 6 and 7, the two XY_Stage images.
            buttons[0].ImageList = TabButtonImageList;
            buttons[0].ImageIndexStandard = 0;
            buttons[0].ImageIndexSelected = 1;
            buttons[1].ImageList = TabButtonImageList;
            buttons[1].ImageIndexStandard = 2;
            buttons[1].ImageIndexSelected = 3;
            buttons[2].ImageList = TabButtonImageList;
            buttons[2].ImageIndexStandard = 4;
            buttons[2].ImageIndexSelected = 5;
            buttons[3].ImageList = TabButtonImageList;
            buttons[3].ImageIndexStandard = 6;
            buttons[3].ImageIndexSelected = 7;
            // The fourth tab is usable only when FSC stages are supported or the system is in demo
            // mode.
            buttons[3].Enabled = Helper.IsFSCStagesSupported() || Global.DemoMode;
            buttons[4].ImageList = TabButtonImageList;
            buttons[4].ImageIndexStandard = 8;
            buttons[4].ImageIndexSelected = 9;
            // The fifth tab is usable only with an external display. The other buttons keep their
            // current Enabled state.
            buttons[4].Enabled = Helper.IsExternalDisplay();
            buttons[5].ImageList = TabButtonImageList;
            buttons[5].ImageIndexStandard = 10;
            buttons[5].ImageIndexSelected = 11;

        }

        #region Resources

        /// <summary>
        /// Loaded button image list.
        /// </summary>
        internal static System.Windows.Forms.ImageList TabButtonImageList
        {
            get
            {
                return _TabButtonImageList;
            }
        }

        /// <summary>
        /// Loaded objective image list.
        /// </summary>
        internal static System.Windows.Forms.ImageList ObjPropertiesImageList
        {
            get
            {
                return _ObjPropertiesImageList;
            }
        }

        /// <summary>
        /// Loaded button image list.
        /// </summary>
        private static System.Windows.Forms.ImageList _TabButtonImageList;

        /// <summary>
        /// Loaded objective image list.
        /// </summary>
        private static System.Windows.Forms.ImageList _ObjPropertiesImageList;

        /// <summary>
        /// Loads and initializes all resources.
        /// </summary>
        internal static void LoadResources()
        {
            // Get reference to the core assembly
            System.Reflection.Assembly ExeAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

            // local variable for all the images
            System.Drawing.Image aImage = null;

            // Tab buttons
            ////////////////
            _TabButtonImageList = new System.Windows.Forms.ImageList();
            // Every image added to this list is stored at 72 by 72 pixels. The add order below
            // fixes the indexes that InitTabButtons uses: each feature adds an enable image and
            // then an active one.
            _TabButtonImageList.ImageSize = new System.Drawing.Size(72, 72);

            // The images come from the assembly that defines BRAVOZA2TextLinesButton, not from this
            // plugin. The name is the style's assembly name plus the file name. If no resource
            // matches, GetManifestResourceStream returns null and the Bitmap constructor throws.
            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".FS_C_enable.png"));
            _TabButtonImageList.Images.Add(aImage);

            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".FS_C_active.png"));
            _TabButtonImageList.Images.Add(aImage);

            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Light_Objective_enable.png"));
            _TabButtonImageList.Images.Add(aImage);

            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Light_Objective_active.png"));
            _TabButtonImageList.Images.Add(aImage);

            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Z_Position_enable.png"));
            _TabButtonImageList.Images.Add(aImage);

            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Z_Position_active.png"));
            _TabButtonImageList.Images.Add(aImage);

            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".XY_Stage_enable.png"));
            _TabButtonImageList.Images.Add(aImage);

            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".XY_Stage_active.png"));
            _TabButtonImageList.Images.Add(aImage);

            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".FS_C_Setup_enable.png"));
            _TabButtonImageList.Images.Add(aImage);

            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".FS_C_Setup_active.png"));
            _TabButtonImageList.Images.Add(aImage);
            // These become indexes 10 and 11, used by the sixth button.
            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SymbolStandard_Touch.png"));
            _TabButtonImageList.Images.Add(aImage);

            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".SymbolSelected_Touch.png"));
            _TabButtonImageList.Images.Add(aImage);

            // Objective Properties Image
            ////////////////
            _ObjPropertiesImageList = new System.Windows.Forms.ImageList();
            // A separate list at 7 by 12 pixels. In add order, its images are indexed 0 valid, 1
            // immersion and 2 combi.
            _ObjPropertiesImageList.ImageSize = new System.Drawing.Size(7, 12);

            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".objective_valid.png"));
            _ObjPropertiesImageList.Images.Add(aImage);

            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".objective_immersion.png"));
            _ObjPropertiesImageList.Images.Add(aImage);

            aImage = new System.Drawing.Bitmap(ExeAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".objective_combi.png"));
            _ObjPropertiesImageList.Images.Add(aImage);
        }

        #endregion
    }
}
