/*
 * Shows and edits function-key assignments on one settings page, split across two toolbars: a main
 * bar with an info entry plus keys 1 to 6, and a second bar with keys 7 to 11. A toggle button
 * switches between the bars, and the per-bar button index is turned into a flat key index (bar × 7
 * + button). That index is read from the microscope's key list to fill the function and
 * description labels. The Set button opens an edit dialog for the selected key. BuildGUILayout
 * must run first, because it loads strings, subscribes to culture changes and maps the key list
 * before the first display.
 */
#region Using Directives
using System;
using System.Reflection;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using VelmeTro.Embedded;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
#endregion

namespace JALTETOR.GUI.GalriNia.TabPage5
{
    public class TabPage5_UserControl4 : VelmeTro.WinCE.QVGACompactGUI.LASSubControlClass
    {
        #region Private Members
        /// <summary>
        /// Holds 7 buttons for the main bar and 5 for the second bar; SwitchFKeyToolbar changes the
        /// count and captions on each toggle.
        /// </summary>
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar bravozaHorizontalToolbarFKeys;
        private IMainForm _theMainForm;
        /// <summary>
        /// 0 selects the main bar and 1 selects the second bar; the toggle handler keeps it to
        /// these two values, and every index calculation multiplies it by 7.
        /// </summary>
        private int _iToggleCurrent;
        /// <summary>
        /// Stays null until InternalMapMicroscopeComponents finds a microscope; while null, every
        /// key other than the info entry shows empty labels.
        /// </summary>
        private FunctionKeys _theFKeys;
        /// <summary>
        /// Remembered button index on the main bar, so switching back restores the earlier
        /// selection.
        /// </summary>
        private int _iMainBarIndex;
        /// <summary>
        /// Remembered button index on the second bar, kept apart from the main bar's so each bar
        /// restores its own selection.
        /// </summary>
        private int _iRightBarIndex;

        /// <summary>
        /// Caption for labelFKType while the main bar is shown; filled by LoadLocalizedStrings.
        /// </summary>
        private string _slabelFKType_Bottom = "";
        private string _slabelFKType_Right = "";
        private string _slabelFKFunctionTxt = "";
        private string _slabelFKDescTxt = "";
        /// <summary>
        /// Text shown instead of key details when the info entry (flat index 0) is selected;
        /// _sTextInfoDesc is its description.
        /// </summary>
        private string _sTextInfoShort = "";
        private string _sTextInfoDesc = "";

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TabPage5_UserControl4"/> class.
        /// </summary>
        public TabPage5_UserControl4(IMainForm mainForm)
            : base()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            // Layout for the older style: the designer values are overridden, for example the
            // toolbar grows from 60 to 70 pixels high and the description label moves from y 275
            // to 300 and shrinks from 138 to 108 high.
            if (VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle == false)
            {
                this.bravozaHorizontalToolbarFKeys.Size = new Size(532, 70);
                this.labelFKFunctionValue.Size = new Size(425, 58);
                this.labelFKDescValue.Size = new Size(518, 108);

                this.labelFKDescValue.Location = new Point(11, 300);
                this.labelFKDescTxt.Location = new Point(15, 266);
                this.labelFKType.Location = new Point(90, 37);
                this.bravozaMiniButtonSet.Location = new Point(450, 208);
                this.bravozaMiniButtonToggle.Location = new Point(8, 15);
            }

            // Save handler
            _theMainForm = mainForm;
        }

        #region QISAccess
        /// <summary>
        /// Builds the GUI layout.
        /// </summary>
        public override void BuildGUILayout()
        {
            // 1. Load the Icons for usercontrol
            LoadIcons();

            // 2. Load the strings for localized settings
            LoadLocalizedStrings();

            // 3. Set the members of the GUI to localized settings
            SetLocalizedStrings();

            // 4. Subscribe events
            SubscribeEventhandlers();

            // 5. Map the microscope components
            InternalMapMicroscopeComponents();

            // 6. Load toolbar Settings

            SwitchFKeyToolbar(_iToggleCurrent);
            // Shows flat index 0, which is the info entry on the main bar, replacing whatever
            // SwitchFKeyToolbar has just displayed.
            ShowFKeyDetails(_iToggleCurrent, 0);
        }

        /// <summary>
        /// Updates the GUI.
        /// </summary>
        public override void UpdateData()
        {

        }
        #endregion

        #region Additional methods
        /// <summary>
        /// Loads the icons.
        /// </summary>
        private void LoadIcons()
        {
            // Icons are read from the assembly that holds BRAVOZA2TextLinesButton. Resource names are
            // prefixed with the current style assembly name, so each style supplies its own
            // images.
            Assembly thisExe = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

            // Standard and disabled states share one bitmap, so the caption looks the same whether
            // or not the control is enabled.
            System.Drawing.Image img = new Bitmap(thisExe.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".SetupToolbar_Icon4.png"));
            this.CaptionImages.DisabledImage = img;
            this.CaptionImages.StandardImage = img;

            img = new Bitmap(thisExe.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".SetupToolbar_Icon4_selected.png"));
            this.CaptionImages.SelectedImage = img;

            // Set Toggle Button
            this.bravozaMiniButtonToggle.ImageList = new ImageList();
            // ImageSize is set before any image is added, because an ImageList sizes the images it
            // holds to ImageSize.
            this.bravozaMiniButtonToggle.ImageList.ImageSize = new Size(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IconSize, VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IconSize);
            img = new Bitmap(thisExe.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_RotateIcon.png"));
            this.bravozaMiniButtonToggle.ImageList.Images.Add(img);
            img = new Bitmap(thisExe.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_RotateIcon_selected.png"));
            this.bravozaMiniButtonToggle.ImageList.Images.Add(img);
            // The rotate icon is added first and the selected icon second, so the order of the two
            // Add calls must match these enum indexes.
            this.bravozaMiniButtonToggle.ImageIndex = (int)Button_Images.STANDARD;
            this.bravozaMiniButtonToggle.ImageIndexSelected = (int)Button_Images.SELECTED;

        }

        /// <summary>
        /// Subscribe Events
        /// </summary>
        private void SubscribeEventhandlers()
        {
            // Handler for culture changes; it reloads all strings and refreshes the labels while
            // the control is alive.
            if (Global.DemoMode)
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
            }
            else
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
            }
        }

        /// <summary>
        /// Does the internal microscope mapping.
        /// </summary>
        private void InternalMapMicroscopeComponents()
        {
           // Without a microscope, _theFKeys keeps its previous value, which is null on the first
           // call.
           if( VelmeTro.WinCE.HelperClasses.Global.theHAL.Microscope != null)
           {
               _theFKeys = VelmeTro.WinCE.HelperClasses.Global.theHAL.Microscope.FKeys;
           }
        }

        /// <summary>
        /// Sets the members to localized settings.
        /// </summary>
        private void SetLocalizedStrings()
        {
            this.labelFKFunctionTxt.Text = _slabelFKFunctionTxt;
            this.labelFKDescTxt.Text = _slabelFKDescTxt;

            // Updates the bar caption for the current toggle before the details are refreshed.
            SetFKeyToolbarText(_iToggleCurrent);

            // Shows the remembered index of whichever bar is active, so a culture change redraws
            // the current selection in the new language.
            if (_iToggleCurrent == 0)
            {
                ShowFKeyDetails(_iToggleCurrent, _iMainBarIndex);
            }
            else
            {
                ShowFKeyDetails(_iToggleCurrent, _iRightBarIndex);
            }
        }

        /// <summary>
        /// Loads the strings for localisation.
        /// </summary>
        private void LoadLocalizedStrings()
        {
            // Get Name from string table (Caption of usercontrol in Tabpage 5)
            this.Caption = ResourceManager.Instance.GetString("TabPage5_Subcontrol4");

            // Get all own stringss
            _slabelFKType_Bottom = ResourceManager.Instance.GetString("TabPage5_UserControl4_LabelFKType_Bottom");
            // Each string is read again on every culture change; SetLocalizedStrings then pushes
            // them to the labels.
            _slabelFKType_Right = ResourceManager.Instance.GetString("TabPage5_UserControl4_LabelFKType_Right");
            _slabelFKFunctionTxt = ResourceManager.Instance.GetString("TabPage5_UserControl4_LabelFKFunctionTxt");
            _slabelFKDescTxt = ResourceManager.Instance.GetString("TabPage5_UserControl4_LabelFKDescTxt");
            _sTextInfoShort = ResourceManager.Instance.GetString("TabPage5_UserControl4_TxtInfoShort");
            _sTextInfoDesc = ResourceManager.Instance.GetString("TabPage5_UserControl4_TxtInfoDesc");
        }

        /// <summary>
        /// Shows the F-Key details.
        /// </summary>
        private void ShowFKeyDetails(Int32 iToggleCurrent, Int32 idx)
        {
            string sFunction = "";
            string sDesecription = "";
            int iTIndex;

            // Flat index into the key list: main bar button 3 gives 3 + 0 × 7 = 3, and second-bar
            // button 2 (caption "9") gives 2 + 1 × 7 = 9.
            iTIndex = idx + _iToggleCurrent * 7;

            // Index 0 is the info entry: it shows the info texts and hides the Set button, since
            // there is no key to assign.
            if (iTIndex > 0)
            {
                this.bravozaMiniButtonSet.Visible = true;

                if (_theFKeys != null)
                {
                    // An index at or past the list's end clears both labels instead of reading
                    // past it.
                    if (iTIndex < _theFKeys.Keys.Count)
                    {
                        sFunction = _theFKeys.Keys[iTIndex].Config.Name;
                        sDesecription = _theFKeys.Keys[iTIndex].Config.Description;

                        this.labelFKFunctionValue.Text = sFunction;
                        this.labelFKDescValue.Text = sDesecription;

                    }
                    else
                    {
                        // Empty labels for an index beyond the key list.
                        this.labelFKFunctionValue.Text = "";
                        this.labelFKDescValue.Text = "";
                    }
                }
                else
                {
                    // Empty labels while no key list is mapped.
                    this.labelFKFunctionValue.Text = "";
                    this.labelFKDescValue.Text = "";
                }
            }
            else
            {
                this.labelFKFunctionValue.Text = _sTextInfoShort;
                this.labelFKDescValue.Text = _sTextInfoDesc;
                this.bravozaMiniButtonSet.Visible = false;
            }
        }

        /// <summary>
        /// Switches the F key toolbar.
        /// </summary>
        /// <param name="iToggleCurrent">The i toggle current.</param>
        private void SwitchFKeyToolbar(Int32 iToggleCurrent)
        {
            switch (iToggleCurrent)
            {
                case 0:
                    // Main bar: button 0 is the info entry and buttons 1 to 6 map straight to flat
                    // indexes 1 to 6.
                    this.bravozaHorizontalToolbarFKeys.NoOfButtons = 7;

                    this.bravozaHorizontalToolbarFKeys.Items[0].Text = "i";
                    this.bravozaHorizontalToolbarFKeys.Items[1].Text = "1";
                    this.bravozaHorizontalToolbarFKeys.Items[2].Text = "2";
                    this.bravozaHorizontalToolbarFKeys.Items[3].Text = "3";
                    this.bravozaHorizontalToolbarFKeys.Items[4].Text = "4";
                    this.bravozaHorizontalToolbarFKeys.Items[5].Text = "5";
                    this.bravozaHorizontalToolbarFKeys.Items[6].Text = "6";

                    // Restores the remembered main-bar selection, which replaces the designer's
                    // initial SelectedButtonIndex of 4.
                    this.bravozaHorizontalToolbarFKeys.SelectedButtonIndex = this._iMainBarIndex;
                    this.ShowFKeyDetails(this._iToggleCurrent, this._iMainBarIndex);
                    break;

                case 1:
                    // Second bar: five buttons labelled 7 to 11, which is flat index button + 7.
                    this.bravozaHorizontalToolbarFKeys.NoOfButtons = 5;

                    this.bravozaHorizontalToolbarFKeys.Items[0].Text = "7";
                    this.bravozaHorizontalToolbarFKeys.Items[1].Text = "8";
                    this.bravozaHorizontalToolbarFKeys.Items[2].Text = "9";
                    this.bravozaHorizontalToolbarFKeys.Items[3].Text = "10";
                    this.bravozaHorizontalToolbarFKeys.Items[4].Text = "11";

                    this.bravozaHorizontalToolbarFKeys.SelectedButtonIndex = this._iRightBarIndex;
                    this.ShowFKeyDetails(this._iToggleCurrent, this._iRightBarIndex);
                    break;
            };
            // The bar caption follows the bar change; values other than 0 and 1 leave both the
            // toolbar and the caption unchanged.
            SetFKeyToolbarText(iToggleCurrent);
        }

        /// <summary>
        /// Sets the F key toolbar text.
        /// </summary>
        /// <param name="iToggleCurrent">The i toggle current.</param>
        private void SetFKeyToolbarText(Int32 iToggleCurrent)
        {
            switch (iToggleCurrent)
            {
                case 0:
                    // Caption for the main bar.
                    this.labelFKType.Text = this._slabelFKType_Bottom;
                    break;

                case 1:
                    // Caption for the second bar.
                    this.labelFKType.Text = this._slabelFKType_Right;
                    break;
            };
        }
        #endregion

        #region EVENT HANDLING
        /// <summary>
        /// Handles the CultureChanged event of the Instance control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            // Strings are reloaded before they are applied, so the labels receive text from the
            // new culture.
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Handles the Click event of the bravozaMiniButtonToggle control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void bravozaMiniButtonToggle_Click(object sender, System.EventArgs e)
        {
            // Alternates between 0 and 1: 0 becomes 1, and any other value returns to 0.
            if (this._iToggleCurrent == 0)
            {
                this._iToggleCurrent++;
            }
            else
            {
                this._iToggleCurrent = 0;
            }

            // Rebuilds the buttons, restores that bar's remembered selection and shows its
            // details.
            SwitchFKeyToolbar(this._iToggleCurrent);
        }

        /// <summary>
        /// Handles the Click event of the bravozaMiniButtonSet control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void bravozaMiniButtonSet_Click(object sender, System.EventArgs e)
        {
            string sTemp = "";
            int iExternalKey = -1;
            Int32 iIndex;

            try
            {
                // Same flat index as ShowFKeyDetails, built from the toolbar's current selection
                // instead of the remembered field.
                iIndex = bravozaHorizontalToolbarFKeys.SelectedButtonIndex + _iToggleCurrent * 7;

                // Without the database's key array nothing happens: no dialog opens and the
                // Checked state is not reset.
                if (Global.theDBManager.ArrayFKeys != null)
                {
                    if (_theFKeys != null)
                    {
                        // As in ShowFKeyDetails, an index past Keys.Count is not read, which
                        // keeps iExternalKey at -1.
                        if (iIndex < _theFKeys.Keys.Count)
                        {
                            // The stored external key is text; it is parsed below.
                            sTemp = _theFKeys.Keys[iIndex].Config.ExternalKey;
                        }

                        // Empty text and "-" both mean no external key, which keeps iExternalKey
                        // at -1. Any other text must parse as an integer, otherwise iExternalKey
                        // also stays at -1.
                        if ((sTemp != "") && (sTemp != "-"))
                        {
                            try
                            {
                                // For example "12" gives 12, while text that does not parse is
                                // caught below and yields -1.
                                iExternalKey = Int32.Parse(sTemp);
                            }
                            catch (FormatException)
                            {
                                iExternalKey = -1;
                            }
                        }
                    }

                    // Call FunctionKeysDialog New JALTETOR
                    TabPage5_SetFKeyDialog fkeyDialog = new TabPage5_SetFKeyDialog(Global.theDBManager.ArrayFKeys, iIndex, iExternalKey);

                    // The dialog gets the key array, the flat index and the parsed external key
                    // (or -1). Only OK with a SelectedID above -1 copies the chosen shortcut and
                    // description into the labels.
                    if (fkeyDialog.ShowDialog() == DialogResult.OK)
                    {
                        if (fkeyDialog.SelectedID > -1)
                        {
                            labelFKFunctionValue.Text = fkeyDialog.SelectedShortcut;
                            labelFKDescValue.Text = fkeyDialog.SelectedDescription;
                        }
                    }

                    // The Set button checks itself on click (AutoCheck), so its state is cleared
                    // after the dialog closes, whatever result the dialog gave.
                    bravozaMiniButtonSet.Checked = false;
                }
            }
            catch (CommunicationException ex)
            {
                // A CommunicationException from anywhere in the try block is logged and ends the
                // click, skipping the Checked reset.
                VelmeTro.WinCE.HelperClasses.Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }

        /// <summary>
        /// Handles the Click event of the bravozaHorizontalToolbarFKeys control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void bravozaHorizontalToolbarFKeys_Click(object sender, System.EventArgs e)
        {
            // Index of the button just pressed on whichever bar is shown.
            Int32 ind = bravozaHorizontalToolbarFKeys.SelectedButtonIndex;

            // remember last selected button
            if (this._iToggleCurrent == 0)
            {
                // Stored per bar so a later toggle or culture change shows this selection again.
                this._iMainBarIndex = ind;
            }
            else
            {
                this._iRightBarIndex = ind;
            }

            // Passes the bar-relative index; ShowFKeyDetails adds the toggle offset itself.
            this.ShowFKeyDetails(this._iToggleCurrent, ind);
        }
        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases designer-managed components only when called from Dispose and not from
                // a finalizer.
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private BRAVOZALabel labelFKFunctionValue;
        private System.Windows.Forms.Label labelFKFunctionTxt;
        private System.Windows.Forms.Label labelFKDescTxt;
        private BRAVOZALabel labelFKDescValue;
        private System.Windows.Forms.Label labelFKType;
        private BRAVOZAMicroButton bravozaMiniButtonSet;
        private BRAVOZAMiniButton bravozaMiniButtonToggle;

        /// <summary>
        /// Builds the controls with designer defaults; the constructor and SwitchFKeyToolbar later
        /// override layout, button count and selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.bravozaHorizontalToolbarFKeys = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar();
            this.labelFKFunctionValue = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.labelFKFunctionTxt = new System.Windows.Forms.Label();
            this.labelFKDescTxt = new System.Windows.Forms.Label();
            this.labelFKDescValue = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.labelFKType = new System.Windows.Forms.Label();
            this.bravozaMiniButtonSet = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMicroButton();
            this.bravozaMiniButtonToggle = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
            this.SuspendLayout();
            // 
            // bravozaHorizontalToolbarFKeys
            // 
            this.bravozaHorizontalToolbarFKeys.AllowAllOff = false;
            this.bravozaHorizontalToolbarFKeys.AutoSize = false;
            this.bravozaHorizontalToolbarFKeys.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaHorizontalToolbarFKeys.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.bravozaHorizontalToolbarFKeys.EnableRGBLine = false;
            this.bravozaHorizontalToolbarFKeys.Location = new System.Drawing.Point(8, 96);
            this.bravozaHorizontalToolbarFKeys.Name = "bravozaHorizontalToolbarFKeys";
            this.bravozaHorizontalToolbarFKeys.NoOfButtons = 7;
            this.bravozaHorizontalToolbarFKeys.SelectedButtonIndex = 4;
            this.bravozaHorizontalToolbarFKeys.Size = new System.Drawing.Size(532, 60);
            this.bravozaHorizontalToolbarFKeys.TabIndex = 0;
            this.bravozaHorizontalToolbarFKeys.Text = "bravozaHorizontalToolbar1";
            this.bravozaHorizontalToolbarFKeys.Click += new System.EventHandler(this.bravozaHorizontalToolbarFKeys_Click);
            // 
            // labelFKFunctionValue
            // 
            this.labelFKFunctionValue.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelFKFunctionValue.ForeColor = System.Drawing.Color.Black;
            this.labelFKFunctionValue.LargeRoundings = true;
            this.labelFKFunctionValue.Location = new System.Drawing.Point(11, 204);
            this.labelFKFunctionValue.Name = "labelFKFunctionValue";
            this.labelFKFunctionValue.Size = new System.Drawing.Size(425, 28);
            this.labelFKFunctionValue.TabIndex = 0;
            this.labelFKFunctionValue.TextAlignHorizontal = System.Drawing.StringAlignment.Near;
            this.labelFKFunctionValue.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelFKFunctionTxt
            // 
            this.labelFKFunctionTxt.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelFKFunctionTxt.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular);
            this.labelFKFunctionTxt.Location = new System.Drawing.Point(15, 170);
            this.labelFKFunctionTxt.Name = "labelFKFunctionTxt";
            this.labelFKFunctionTxt.Size = new System.Drawing.Size(193, 30);
            this.labelFKFunctionTxt.Text = "Function:";
            // 
            // labelFKDescTxt
            // 
            this.labelFKDescTxt.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelFKDescTxt.Font = new System.Drawing.Font("Tahoma", 15.75F, System.Drawing.FontStyle.Regular);
            this.labelFKDescTxt.Location = new System.Drawing.Point(15, 240);
            this.labelFKDescTxt.Name = "labelFKDescTxt";
            this.labelFKDescTxt.Size = new System.Drawing.Size(233, 24);
            this.labelFKDescTxt.Text = "Description:";
            // 
            // labelFKDescValue
            // 
            this.labelFKDescValue.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelFKDescValue.ForeColor = System.Drawing.Color.Black;
            this.labelFKDescValue.LargeRoundings = true;
            this.labelFKDescValue.Location = new System.Drawing.Point(11, 275);
            this.labelFKDescValue.Name = "labelFKDescValue";
            this.labelFKDescValue.Size = new System.Drawing.Size(518, 138);
            this.labelFKDescValue.TabIndex = 16;
            this.labelFKDescValue.TextAlignHorizontal = System.Drawing.StringAlignment.Near;
            this.labelFKDescValue.TextAlignVertical = System.Drawing.StringAlignment.Near;
            // 
            // labelFKType
            // 
            this.labelFKType.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelFKType.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelFKType.Location = new System.Drawing.Point(90, 43);
            this.labelFKType.Name = "labelFKType";
            this.labelFKType.Size = new System.Drawing.Size(264, 30);
            this.labelFKType.Text = "Main-FKeys";
            // 
            // bravozaMiniButtonSet
            // 
            this.bravozaMiniButtonSet.AutoCheck = true;
            this.bravozaMiniButtonSet.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaMiniButtonSet.BlackSelectedBackground = false;
            this.bravozaMiniButtonSet.Blinking = false;
            this.bravozaMiniButtonSet.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaMiniButtonSet.Checked = false;
            this.bravozaMiniButtonSet.ImageIndex = -1;
            this.bravozaMiniButtonSet.ImageIndexDisabled = -1;
            this.bravozaMiniButtonSet.ImageIndexSelected = -1;
            this.bravozaMiniButtonSet.ImageList = null;
            this.bravozaMiniButtonSet.Location = new System.Drawing.Point(452, 196);
            this.bravozaMiniButtonSet.Name = "bravozaMiniButtonSet";
            this.bravozaMiniButtonSet.Size = new System.Drawing.Size(80, 44);
            this.bravozaMiniButtonSet.TabIndex = 13;
            this.bravozaMiniButtonSet.Text = "...";
            this.bravozaMiniButtonSet.Click += new System.EventHandler(this.bravozaMiniButtonSet_Click);
            // 
            // bravozaMiniButtonToggle
            // 
            this.bravozaMiniButtonToggle.AutoCheck = true;
            this.bravozaMiniButtonToggle.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaMiniButtonToggle.BlackSelectedBackground = false;
            this.bravozaMiniButtonToggle.Blinking = false;
            this.bravozaMiniButtonToggle.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.bravozaMiniButtonToggle.Checked = false;
            this.bravozaMiniButtonToggle.ImageIndex = -1;
            this.bravozaMiniButtonToggle.ImageIndexDisabled = -1;
            this.bravozaMiniButtonToggle.ImageIndexSelected = -1;
            this.bravozaMiniButtonToggle.ImageList = null;
            this.bravozaMiniButtonToggle.Location = new System.Drawing.Point(8, 28);
            this.bravozaMiniButtonToggle.Name = "bravozaMiniButtonToggle";
            this.bravozaMiniButtonToggle.Size = new System.Drawing.Size(78, 60);
            this.bravozaMiniButtonToggle.TabIndex = 14;
            this.bravozaMiniButtonToggle.Click += new System.EventHandler(this.bravozaMiniButtonToggle_Click);
            // 
            // TabPage5_UserControl4
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.labelFKFunctionValue);
            this.Controls.Add(this.bravozaMiniButtonToggle);
            this.Controls.Add(this.bravozaMiniButtonSet);
            this.Controls.Add(this.labelFKType);
            this.Controls.Add(this.labelFKDescValue);
            this.Controls.Add(this.labelFKDescTxt);
            this.Controls.Add(this.labelFKFunctionTxt);
            this.Controls.Add(this.bravozaHorizontalToolbarFKeys);
            this.Name = "TabPage5_UserControl4";
            this.Size = new System.Drawing.Size(540, 420);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
