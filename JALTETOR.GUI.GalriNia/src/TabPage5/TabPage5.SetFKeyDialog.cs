/*
 * Shows a caller-supplied shortcut table in a list and lets the user assign one row to a
 * microscope function key, clear that key, or cancel. The constructor builds the controls, moves
 * them for the old style, loads icons and localized text, fills the list, then optionally
 * preselects a row by ID. Clicking an item only shows its description. Set copies the selected
 * row's commands, ID, name and description into the chosen key's configuration and flushes it.
 * Clear blanks those fields and flushes, and Cancel writes nothing. After the dialog closes, the
 * caller reads DialogResult and the three Selected properties.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using VelmeTro;
using VelmeTro.Embedded;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;

namespace JALTETOR.GUI.GalriNia.TabPage5
{
	/// <summary>
	/// The form has no border or control box, so the Set, Clear and Cancel buttons are what close
	/// it, and each one sets DialogResult before calling Close.
	/// </summary>
	public class TabPage5_SetFKeyDialog : System.Windows.Forms.Form
	{
        /// <summary>
        /// The caller's table is held by reference. List position i always stands for row i.
        /// Columns 0, 1, 3, 5 and 6 are read, as the ID, shown text, description, pressed command
        /// and released command.
        /// </summary>
        private string[][] _saFKeys;
		private System.ComponentModel.Container components = null;

		#region designer elements
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAListbox bravozaListbox1;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton bravozaSmallButton1;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton bravozaSmallButton2;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton bravozaSmallButton3;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelDescription;
        private System.Windows.Forms.Label labelDescCaption;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton bravozaMiniButtonUp;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton bravozaMiniButtonDown;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton bravozaMiniButtonPageUp;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton bravozaMiniButtonPageDown;
		#endregion


		#region properties
        /// <summary>
        /// Holds -1 after Cancel or when Set had no selection, 0 after Clear, and after a
        /// successful Set the row's parsed column-0 ID.
        /// </summary>
        private int _selID = -1;
        public int SelectedID { get { return _selID; } }

        private string _selShortcut = "";
        public string SelectedShortcut { get { return _selShortcut; } }

        private string _selDescription = "";
        public string SelectedDescription { get { return _selDescription; } }
		#endregion


		#region variables
        /// <summary>
        /// Index into the microscope's key list. Set and Clear write only when it is from 0 to
        /// Keys.Count - 1.
        /// </summary>
        private int _iButtonIndex = -1;
        /// <summary>
        /// Captured once in the constructor. It stays null when no microscope is present, so Set
        /// and Clear then change only the dialog's own outputs.
        /// </summary>
        private FunctionKeys _theFKeys = null;
        #endregion

        
        #region localization strings
        /// <summary>
        /// Filled by LoadLocalizedStrings and then copied to the controls by SetLocalizedStrings,
        /// replacing the designer's English defaults.
        /// </summary>
        private string _slabelDescCaption = "";
        private string _sButtonSetText = "";
        private string _sButtonClearText = "";
        private string _sButtonCancelText = "";
        #endregion


		/// <summary>
		/// saFKeys is the shortcut table, one string row per shortcut. iButtonIndex picks the
		/// function key to edit, and -1 disables writing. iExternalKey is the ID to preselect, and
		/// -1 means none.
		/// </summary>
		public TabPage5_SetFKeyDialog ( string[][] saFKeys , int iButtonIndex , int iExternalKey )
        {
            InitializeComponent();

            // the old style needs a different layout
            if (CurrentStyleAssemblyName.IsNewStyle == false)
            {
                // In the old style the list is 285 wide from x=11, ending at 296, so the mini
                // buttons move to x=298 just beside it. They are stacked 70 apart: Up at 156,
                // PageUp at 226, PageDown at 296 and Down at 366.
                this.bravozaMiniButtonPageDown.Location = new System.Drawing.Point(298, 296);
                this.bravozaMiniButtonPageUp.Location = new System.Drawing.Point(298, 226);
                this.bravozaMiniButtonDown.Location = new System.Drawing.Point(298, 366);
                this.bravozaMiniButtonUp.Location = new System.Drawing.Point(298, 156);

                // Set is aligned with the list's new top at 156, with Clear below it and Cancel
                // near the bottom.
                this.bravozaSmallButton3.Location = new System.Drawing.Point(463, 384);
                this.bravozaSmallButton2.Location = new System.Drawing.Point(463, 210);
                this.bravozaSmallButton1.Location = new System.Drawing.Point(463, 156);

                this.bravozaListbox1.Size = new System.Drawing.Size(285, 282);
                this.bravozaListbox1.Location = new System.Drawing.Point(11, 156);
            }

            // This must run after InitializeComponent, because the designer leaves each mini
            // button's ImageList null and image indices at -1, and LoadIcons replaces both.
            LoadIcons();

            _iButtonIndex = iButtonIndex;

            _saFKeys = saFKeys;

            // If no microscope is present here, Set and Clear cannot write any key for the rest of
            // this dialog's life.
            if (Global.theHAL.Microscope != null)
            {
                _theFKeys = Global.theHAL.Microscope.FKeys;
            }

            // Loading must come before setting, because SetLocalizedStrings only copies the loaded
            // fields into the controls.
            LoadLocalizedStrings();
            SetLocalizedStrings();

            FillBRAVOZAListbox();

            // Preselection must follow FillBRAVOZAListbox, since the ID lookup needs the items to
            // exist.
            if (iExternalKey > -1)
            {
                PreselectItem(iExternalKey);
            }
        }

        /// <summary>
        /// Each mini button gets three images whose order must match the indices set below: 0 is
        /// standard, 1 is selected and 2 is disabled. Resource names are prefixed with the current
        /// style assembly name, so every style assembly must contain all of these files.
        /// </summary>
        private void LoadIcons()
        {
            // load list button icons
            Assembly ass = typeof(BRAVOZA2TextLinesButton).Module.Assembly;
            // Images are read from the assembly that defines BRAVOZA2TextLinesButton, not this
            // one. GetManifestResourceStream returns null for a name it does not contain.
            Image img = null;

            this.bravozaMiniButtonUp.ImageList = new ImageList();
            // Each ImageList is square, using the style's IconSize, and images are drawn at that
            // size.
            this.bravozaMiniButtonUp.ImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
            img = new Bitmap(ass.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_Up_Standard.png"));
            this.bravozaMiniButtonUp.ImageList.Images.Add(img);
            img = new Bitmap(ass.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_Up_Selected.png"));
            this.bravozaMiniButtonUp.ImageList.Images.Add(img);
            img = new Bitmap(ass.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_Up_Disabled.png"));
            this.bravozaMiniButtonUp.ImageList.Images.Add(img);
            this.bravozaMiniButtonUp.ImageIndex = 0;
            this.bravozaMiniButtonUp.ImageIndexSelected = 1;
            this.bravozaMiniButtonUp.ImageIndexDisabled = 2;

            this.bravozaMiniButtonDown.ImageList = new ImageList();
            this.bravozaMiniButtonDown.ImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
            img = new Bitmap(ass.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_Down_Standard.png"));
            this.bravozaMiniButtonDown.ImageList.Images.Add(img);
            img = new Bitmap(ass.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_Down_Selected.png"));
            this.bravozaMiniButtonDown.ImageList.Images.Add(img);
            img = new Bitmap(ass.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MiniButton_Down_Disabled.png"));
            this.bravozaMiniButtonDown.ImageList.Images.Add(img);
            this.bravozaMiniButtonDown.ImageIndex = 0;
            this.bravozaMiniButtonDown.ImageIndexSelected = 1;
            this.bravozaMiniButtonDown.ImageIndexDisabled = 2;

            this.bravozaMiniButtonPageUp.ImageList = new ImageList();
            this.bravozaMiniButtonPageUp.ImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
            // The page buttons use the LB_ icon names, whose disabled variant ends in "_Disable"
            // instead of "_Disabled". Resource names must match exactly.
            img = new Bitmap(ass.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LB_UPIcon.png"));
            this.bravozaMiniButtonPageUp.ImageList.Images.Add(img);
            img = new Bitmap(ass.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LB_UPIcon_Selected.png"));
            this.bravozaMiniButtonPageUp.ImageList.Images.Add(img);
            img = new Bitmap(ass.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LB_UPIcon_Disable.png"));
            this.bravozaMiniButtonPageUp.ImageList.Images.Add(img);
            this.bravozaMiniButtonPageUp.ImageIndex = 0;
            this.bravozaMiniButtonPageUp.ImageIndexSelected = 1;
            this.bravozaMiniButtonPageUp.ImageIndexDisabled = 2;

            this.bravozaMiniButtonPageDown.ImageList = new ImageList();
            this.bravozaMiniButtonPageDown.ImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
            img = new Bitmap(ass.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LB_DOWNIcon.png"));
            this.bravozaMiniButtonPageDown.ImageList.Images.Add(img);
            img = new Bitmap(ass.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LB_DOWNIcon_Selected.png"));
            this.bravozaMiniButtonPageDown.ImageList.Images.Add(img);
            img = new Bitmap(ass.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".LB_DOWNIcon_Disable.png"));
            this.bravozaMiniButtonPageDown.ImageList.Images.Add(img);
            this.bravozaMiniButtonPageDown.ImageIndex = 0;
            this.bravozaMiniButtonPageDown.ImageIndexSelected = 1;
            this.bravozaMiniButtonPageDown.ImageIndexDisabled = 2;
        }

        private void SetLocalizedStrings()
        {
            labelDescCaption.Text = _slabelDescCaption;
            bravozaSmallButton1.Text = _sButtonSetText;
            bravozaSmallButton2.Text = _sButtonClearText;
            bravozaSmallButton3.Text = _sButtonCancelText;
        }

        private void LoadLocalizedStrings()
        {
            // Each text is fetched through the shared ResourceManager instance. The caption reuses
            // another page's key, and the three buttons use general keys.
            _slabelDescCaption = ResourceManager.Instance.GetString("TabPage5_UserControl4_LabelFKDescTxt");
            _sButtonSetText = ResourceManager.Instance.GetString("General_ButtonSet_Text");
            _sButtonClearText = ResourceManager.Instance.GetString("General_ButtonClear_Text");
            _sButtonCancelText = ResourceManager.Instance.GetString("General_ButtonCancel_Text");
        }

		#region listbox filling
        /// <summary>
        /// Builds one list item per table row, using the row's column 0 as the item ID and column 1
        /// as the shown text. Convert.ToInt32 throws if column 0 is not a whole number. A null
        /// table leaves the list empty.
        /// </summary>
        private void FillBRAVOZAListbox()
        {
            int i = -1;
            int iLength = -1;
            int iKeyID = -1;
            string sLine = "";
            string sID = "";

            // Clearing first means a second call would rebuild the list instead of appending
            // duplicates.
            bravozaListbox1.Items.Clear();

            if (_saFKeys != null)
            {
                // GetLength(0) on a jagged array is the number of rows, the same as Length.
                iLength = _saFKeys.GetLength(0);
                i = 0;
                while (i < iLength)
                {
                    // Each row needs at least two entries here. A shorter row throws
                    // IndexOutOfRangeException and stops construction.
                    sID = _saFKeys[i][0];
                    // For example, "7" becomes ID 7. A null column 0 becomes 0, because
                    // Convert.ToInt32 returns 0 for a null string.
                    iKeyID = Convert.ToInt32(sID);
                    sLine = _saFKeys[i][1];
                    // Items are appended in row order, which keeps list positions and row indices
                    // equal for ShowFKeyData and Set.
                    bravozaListbox1.Items.Add(iKeyID, sLine);

                    i++;
                }
            }
        }
        #endregion


		#region preselection
        /// <summary>
        /// Looks up by item ID, not position, so iExternalKey must be a value from column 0. When
        /// no item has that ID, nothing is selected and the caption keeps its default text.
        /// </summary>
        private void PreselectItem( int iExternalKey )
        {
            // FindIndexByID returns the list position of the matching ID, or -1 when no item has
            // it.
            int i = bravozaListbox1.Items.FindIndexByID ( iExternalKey );

            if ( i > -1 )
            {
                bravozaListbox1.SelectedIndex = i;

                // The position found is passed on as a row index, which is valid because of the
                // one-to-one fill order.
                ShowFKeyData ( i );
            }
        }
        #endregion


		#region filling label description text
        /// <summary>
        /// idx is a list position and is also used as a row index into _saFKeys. This only works
        /// because FillBRAVOZAListbox adds one item per row in array order, with no sorting or
        /// skipping.
        /// </summary>
        private void ShowFKeyData( int idx )
        {
            // Only the lower bound is checked. The upper bound relies on the list holding exactly
            // one item per row.
            if ((idx > -1) && (_saFKeys != null))
            {
                // This replaces the localized caption with a fixed English prefix and the shortcut
                // name.
                string sLine = "Description: " + bravozaListbox1.Items[idx].Text;
                labelDescCaption.Text = sLine;

                // Reading column 3 needs rows of at least four entries. Here only the description
                // text is shown; commands are not read.
                string sDesc = _saFKeys[idx][3];
                labelDescription.Text = sDesc;
            }
        }
        #endregion


		#region button handler
        /// <summary>
        /// Copies the selected row into the key's configuration and closes with OK. If nothing is
        /// selected or the table is null, nothing is written and SelectedID keeps its previous
        /// value, -1 unless the key was cleared first, yet the result is still OK.
        /// </summary>
        private void BravozaSmallButtonSet_Click(object sender, System.EventArgs e)
        {
            // SelectedIndex starts at -1 from the designer and stays there until the user or
            // PreselectItem picks an item.
            int i = bravozaListbox1.SelectedIndex;

            if ((i > -1) && ( _saFKeys != null ))
            {
                // label text
                string sn = bravozaListbox1.Items[i].Text;
                // This repeats what ShowFKeyData shows, so the labels match the row being saved.
                labelDescCaption.Text = "Description: " + sn;

                // description text
                string sde = (_saFKeys[i][3]).ToString();

                // pressed command
                string spc = (_saFKeys[i][5]).ToString();

                // released command
                string src = (_saFKeys[i][6]).ToString();

                // The .ToString() calls above return the same strings. A null entry in columns 3,
                // 5 or 6 would throw NullReferenceException before anything is written.
                labelDescription.Text = sde;

                // The ID comes from the list item, which was parsed from column 0. Column 3 is the
                // description, column 5 the pressed command and column 6 the released command, so
                // every row needs at least seven entries.
                _selID = bravozaListbox1.Items[i].ID;
                _selShortcut = sn;
                _selDescription = sde;

                // The key index must lie within the microscope's key list. When no microscope was
                // present at construction, _theFKeys is null and only the dialog's properties
                // change.
                if (( _theFKeys != null ) && (_iButtonIndex > -1)
                    && ( _iButtonIndex < _theFKeys.Keys.Count))
                {
                    // A null entry in the key list is skipped silently. The dialog still closes
                    // with OK and the Selected properties already hold the row.
                    FunctionKey fk = _theFKeys.Keys[_iButtonIndex];
                    if ( fk != null )
                    {
                        fk.Config.PressedCommand = spc;
                        fk.Config.ReleasedCommand = src;
                        // ExternalKey holds the ID as text. The same number, passed back in as
                        // iExternalKey, lets the constructor preselect this row the next time the
                        // dialog opens.
                        fk.Config.ExternalKey = _selID.ToString();
                        fk.Config.Name = _selShortcut;
                        fk.Config.Description = _selDescription;

                        // All five fields are set before Flush so that one save writes the whole
                        // assignment.
                        _theFKeys.Flush();
                    }
                }
            }

            // OK is reported whether or not a key was written, so callers check SelectedID and not
            // the result alone.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

		/// <summary>
		/// BravozaSmallButtonCancel_Click.
		/// </summary>
        private void BravozaSmallButtonCancel_Click(object sender, System.EventArgs e)
        {
            // Resets the outputs so a cancelled dialog never reports an earlier selection.
            _selID = -1;
            _selShortcut = "";
            _selDescription = "";

            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

		/// <summary>
		/// Clear.
		/// </summary>
        private void BravozaSmallButtonClear_Click(object sender, System.EventArgs e)
        {
            // Clearing needs the table to be non-null even though it never reads it. The index
            // bounds follow the same rule as in Set.
            if ((_saFKeys != null) && (_theFKeys != null) && (_iButtonIndex > -1)
                && ( _iButtonIndex < _theFKeys.Keys.Count))
            {
                FunctionKey fk = _theFKeys.Keys[_iButtonIndex];
                if (fk != null)
                {
                    // Fields are blanked with empty strings rather than null. An empty ExternalKey
                    // gives the constructor no ID to preselect next time.
                    fk.Config.PressedCommand = "";
                    fk.Config.ReleasedCommand = "";
                    fk.Config.ExternalKey = "";
                    fk.Config.Name = "";
                    fk.Config.Description = "";

                    _theFKeys.Flush();
                }
            }

            // Clear reports ID 0 with result OK, while Cancel reports -1 with result Cancel. A
            // caller can therefore tell a cleared key from an untouched one.
            _selID = 0;
            _selShortcut = "";
            _selDescription = "";

            this.DialogResult = DialogResult.OK;
            this.Close();
        }
		#endregion

        /// <summary>
        /// Clicking an item only updates the description. Nothing is saved until Set is pressed.
        /// </summary>
        private void bravozaListbox1_Click(object sender, System.EventArgs e)
        {
            // The index comes from the control's current selection, so a click that leaves nothing
            // selected (-1) changes no labels.
            int i = bravozaListbox1.SelectedIndex;

            if (i > -1)
            {
                ShowFKeyData(i);
            }
        }

		#region mini button handler
        /// <summary>
        /// Down and Up jump to the ends of the list, while PageDown and PageUp move one page at a
        /// time.
        /// </summary>
        private void bravozaMiniButtonDown_Click(object sender, System.EventArgs e)
        {
            // Down and Up act on the list's scroll position only and do not change SelectedIndex.
            bravozaListbox1.ScrollToBottom();
        }

        private void bravozaMiniButtonUp_Click(object sender, System.EventArgs e)
        {
            bravozaListbox1.ScrollToTop();
        }

        private void bravozaMiniButtonPageDown_Click(object sender, System.EventArgs e)
        {
            bravozaListbox1.ScrollPageDown();
        }
        
        private void bravozaMiniButtonPageUp_Click(object sender, System.EventArgs e)
        {
            bravozaListbox1.ScrollPageUp();
        }
		#endregion
		#region helpers
		/// <summary>
		/// Disposes the components container when one exists, and then lets the Form base class
		/// dispose the controls it owns.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// disposing is true on an explicit Dispose call. Managed members are released only in
			// that case.
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
        /// <summary>
        /// Builds the new-style layout: a 640x480 client area, a 258-wide list at x=11 and mini
        /// buttons at x=288. The constructor overrides some positions afterwards for the old style.
        /// Tab order runs list 0, Set 1, Clear 2, Cancel 3, Up 4, Down 5, PageUp 7, PageDown 8.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelDescCaption = new System.Windows.Forms.Label();
            this.bravozaMiniButtonPageDown = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
            this.bravozaMiniButtonPageUp = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
            this.bravozaMiniButtonDown = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
            this.bravozaMiniButtonUp = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
            this.labelDescription = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.bravozaSmallButton3 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.bravozaSmallButton2 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.bravozaSmallButton1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.bravozaListbox1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAListbox();
            this.SuspendLayout();
            // 
            // labelDescCaption
            // 
            this.labelDescCaption.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelDescCaption.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelDescCaption.Location = new System.Drawing.Point(14, 3);
            this.labelDescCaption.Name = "labelDescCaption";
            this.labelDescCaption.Size = new System.Drawing.Size(270, 24);
            this.labelDescCaption.Text = "Description:";
            // 
            // bravozaMiniButtonPageDown
            // 
            this.bravozaMiniButtonPageDown.AutoCheck = true;
            this.bravozaMiniButtonPageDown.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaMiniButtonPageDown.BlackSelectedBackground = false;
            this.bravozaMiniButtonPageDown.Blinking = false;
            this.bravozaMiniButtonPageDown.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaMiniButtonPageDown.Checked = false;
            this.bravozaMiniButtonPageDown.ImageIndex = -1;
            this.bravozaMiniButtonPageDown.ImageIndexDisabled = -1;
            this.bravozaMiniButtonPageDown.ImageIndexSelected = -1;
            this.bravozaMiniButtonPageDown.ImageList = null;
            this.bravozaMiniButtonPageDown.Location = new System.Drawing.Point(288, 282);
            this.bravozaMiniButtonPageDown.Name = "bravozaMiniButtonPageDown";
            this.bravozaMiniButtonPageDown.Size = new System.Drawing.Size(78, 60);
            this.bravozaMiniButtonPageDown.TabIndex = 8;
            this.bravozaMiniButtonPageDown.Click += new System.EventHandler(this.bravozaMiniButtonPageDown_Click);
            // 
            // bravozaMiniButtonPageUp
            // 
            this.bravozaMiniButtonPageUp.AutoCheck = true;
            this.bravozaMiniButtonPageUp.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaMiniButtonPageUp.BlackSelectedBackground = false;
            this.bravozaMiniButtonPageUp.Blinking = false;
            this.bravozaMiniButtonPageUp.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaMiniButtonPageUp.Checked = false;
            this.bravozaMiniButtonPageUp.ImageIndex = -1;
            this.bravozaMiniButtonPageUp.ImageIndexDisabled = -1;
            this.bravozaMiniButtonPageUp.ImageIndexSelected = -1;
            this.bravozaMiniButtonPageUp.ImageList = null;
            this.bravozaMiniButtonPageUp.Location = new System.Drawing.Point(288, 215);
            this.bravozaMiniButtonPageUp.Name = "bravozaMiniButtonPageUp";
            this.bravozaMiniButtonPageUp.Size = new System.Drawing.Size(78, 60);
            this.bravozaMiniButtonPageUp.TabIndex = 7;
            this.bravozaMiniButtonPageUp.Click += new System.EventHandler(this.bravozaMiniButtonPageUp_Click);
            // 
            // bravozaMiniButtonDown
            // 
            this.bravozaMiniButtonDown.AutoCheck = true;
            this.bravozaMiniButtonDown.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaMiniButtonDown.BlackSelectedBackground = false;
            this.bravozaMiniButtonDown.Blinking = false;
            this.bravozaMiniButtonDown.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaMiniButtonDown.Checked = false;
            this.bravozaMiniButtonDown.ImageIndex = -1;
            this.bravozaMiniButtonDown.ImageIndexDisabled = -1;
            this.bravozaMiniButtonDown.ImageIndexSelected = -1;
            this.bravozaMiniButtonDown.ImageList = null;
            this.bravozaMiniButtonDown.Location = new System.Drawing.Point(288, 349);
            this.bravozaMiniButtonDown.Name = "bravozaMiniButtonDown";
            this.bravozaMiniButtonDown.Size = new System.Drawing.Size(78, 60);
            this.bravozaMiniButtonDown.TabIndex = 5;
            this.bravozaMiniButtonDown.Click += new System.EventHandler(this.bravozaMiniButtonDown_Click);
            // 
            // bravozaMiniButtonUp
            // 
            this.bravozaMiniButtonUp.AutoCheck = true;
            this.bravozaMiniButtonUp.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaMiniButtonUp.BlackSelectedBackground = false;
            this.bravozaMiniButtonUp.Blinking = false;
            this.bravozaMiniButtonUp.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaMiniButtonUp.Checked = false;
            this.bravozaMiniButtonUp.ImageIndex = -1;
            this.bravozaMiniButtonUp.ImageIndexDisabled = -1;
            this.bravozaMiniButtonUp.ImageIndexSelected = -1;
            this.bravozaMiniButtonUp.ImageList = null;
            this.bravozaMiniButtonUp.Location = new System.Drawing.Point(288, 148);
            this.bravozaMiniButtonUp.Name = "bravozaMiniButtonUp";
            this.bravozaMiniButtonUp.Size = new System.Drawing.Size(78, 60);
            this.bravozaMiniButtonUp.TabIndex = 4;
            this.bravozaMiniButtonUp.Click += new System.EventHandler(this.bravozaMiniButtonUp_Click);
            // 
            // labelDescription
            // 
            this.labelDescription.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelDescription.LargeRoundings = true;
            this.labelDescription.Location = new System.Drawing.Point(11, 31);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new System.Drawing.Size(618, 114);
            this.labelDescription.TabIndex = 1;
            this.labelDescription.TextAlignHorizontal = System.Drawing.StringAlignment.Near;
            this.labelDescription.TextAlignVertical = System.Drawing.StringAlignment.Near;
            // 
            // bravozaSmallButton3
            // 
            this.bravozaSmallButton3.AutoCheck = true;
            this.bravozaSmallButton3.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaSmallButton3.BlackSelectedBackground = false;
            this.bravozaSmallButton3.Blinking = false;
            this.bravozaSmallButton3.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaSmallButton3.Checked = false;
            this.bravozaSmallButton3.iLeftImageIndex = -1;
            this.bravozaSmallButton3.ImageIndex = -1;
            this.bravozaSmallButton3.ImageIndexDisabled = -1;
            this.bravozaSmallButton3.ImageIndexSelected = -1;
            this.bravozaSmallButton3.ImageList = null;
            this.bravozaSmallButton3.iRightImageIndex = -1;
            this.bravozaSmallButton3.Location = new System.Drawing.Point(463, 365);
            this.bravozaSmallButton3.Name = "bravozaSmallButton3";
            this.bravozaSmallButton3.Size = new System.Drawing.Size(169, 44);
            this.bravozaSmallButton3.TabIndex = 3;
            this.bravozaSmallButton3.Text = "Cancel";
            this.bravozaSmallButton3.Click += new System.EventHandler(this.BravozaSmallButtonCancel_Click);
            // 
            // bravozaSmallButton2
            // 
            this.bravozaSmallButton2.AutoCheck = true;
            this.bravozaSmallButton2.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaSmallButton2.BlackSelectedBackground = false;
            this.bravozaSmallButton2.Blinking = false;
            this.bravozaSmallButton2.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaSmallButton2.Checked = false;
            this.bravozaSmallButton2.iLeftImageIndex = -1;
            this.bravozaSmallButton2.ImageIndex = -1;
            this.bravozaSmallButton2.ImageIndexDisabled = -1;
            this.bravozaSmallButton2.ImageIndexSelected = -1;
            this.bravozaSmallButton2.ImageList = null;
            this.bravozaSmallButton2.iRightImageIndex = -1;
            this.bravozaSmallButton2.Location = new System.Drawing.Point(463, 194);
            this.bravozaSmallButton2.Name = "bravozaSmallButton2";
            this.bravozaSmallButton2.Size = new System.Drawing.Size(169, 44);
            this.bravozaSmallButton2.TabIndex = 2;
            this.bravozaSmallButton2.Text = "Clear";
            this.bravozaSmallButton2.Click += new System.EventHandler(this.BravozaSmallButtonClear_Click);
            // 
            // bravozaSmallButton1
            // 
            this.bravozaSmallButton1.AutoCheck = true;
            this.bravozaSmallButton1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaSmallButton1.BlackSelectedBackground = false;
            this.bravozaSmallButton1.Blinking = false;
            this.bravozaSmallButton1.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaSmallButton1.Checked = false;
            this.bravozaSmallButton1.iLeftImageIndex = -1;
            this.bravozaSmallButton1.ImageIndex = -1;
            this.bravozaSmallButton1.ImageIndexDisabled = -1;
            this.bravozaSmallButton1.ImageIndexSelected = -1;
            this.bravozaSmallButton1.ImageList = null;
            this.bravozaSmallButton1.iRightImageIndex = -1;
            this.bravozaSmallButton1.Location = new System.Drawing.Point(463, 148);
            this.bravozaSmallButton1.Name = "bravozaSmallButton1";
            this.bravozaSmallButton1.Size = new System.Drawing.Size(169, 44);
            this.bravozaSmallButton1.TabIndex = 1;
            this.bravozaSmallButton1.Text = "Set";
            this.bravozaSmallButton1.Click += new System.EventHandler(this.BravozaSmallButtonSet_Click);
            // 
            // bravozaListbox1
            // 
            this.bravozaListbox1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaListbox1.Location = new System.Drawing.Point(11, 148);
            this.bravozaListbox1.Name = "bravozaListbox1";
            this.bravozaListbox1.SelectedIndex = -1;
            this.bravozaListbox1.Size = new System.Drawing.Size(258, 261);
            this.bravozaListbox1.TabIndex = 0;
            this.bravozaListbox1.Text = "bravozaListbox1";
            this.bravozaListbox1.Click += new System.EventHandler(this.bravozaListbox1_Click);
            // 
            // TabPage5_SetFKeyDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.ControlBox = false;
            this.Controls.Add(this.bravozaMiniButtonPageDown);
            this.Controls.Add(this.bravozaMiniButtonPageUp);
            this.Controls.Add(this.bravozaMiniButtonDown);
            this.Controls.Add(this.bravozaMiniButtonUp);
            this.Controls.Add(this.labelDescCaption);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.bravozaSmallButton3);
            this.Controls.Add(this.bravozaSmallButton2);
            this.Controls.Add(this.bravozaSmallButton1);
            this.Controls.Add(this.bravozaListbox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TabPage5_SetFKeyDialog";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        #endregion
	}
}
