/*
 * Shows a full-screen overlay that lists the function keys by number with their configured names,
 * next to position labels placed like the keys on the device. The constructor takes the
 * function-key set from the microscope when one is connected and adds a hidden detail control on
 * top of the list. BuildGUILayout, meant to run once after construction, hooks the opening trigger
 * and fills the fixed texts. A function-key event, or the W key on the main form when there is no
 * microscope, calls ShowFKeyInfo. ShowFKeyInfo rebuilds the list, raises the overlay to the front
 * of the main form and shows it. The X button returns it to its saved z-order slot and hides it,
 * and the Details button reveals the detail control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.Embedded;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.QVGACompactGUI;
using JALTETOR.GUI.Janus.MainForm;

namespace JALTETOR.GUI.GalriNia.MainForm
{
    /// <summary>
    /// Overlay screen that lists the microscope's function keys and their assigned actions. It
    /// covers the main form while shown and is hidden again with the X button.
    /// </summary>
    public class FKeyInfoForm2 : LASSubControlClass
    {
        #region properties

        /// <summary>
        /// The main form whose control collection this overlay is moved within, and whose KeyDown
        /// event opens it when there is no microscope.
        /// </summary>
        private VelmeTro.WinCE.Interfaces.GUI.IMainForm _theMainForm;
        List<BRAVOZALabel> _labelFunctionList = new List<BRAVOZALabel>(6);
        /// <summary>
        /// The saved z-order slot. It stays 0 until SetControlTopmost(true) has run once.
        /// </summary>
        private int _iChildIndex;           // Z-Order des Formulars
        List<BRAVOZALabel> _labelPosList = new List<BRAVOZALabel>(6);
        List<BRAVOZAMicroButton> _detailButtonList = new List<BRAVOZAMicroButton>(6);

        /// <summary>
        /// Read only in the constructor and never refreshed, so a microscope connected later is not
        /// seen by this form.
        /// </summary>
        private FunctionKeys _theFKeys;

        private FKeyDetailInfoControl _detailInfoCtrl;
        private string _sLabelDetailsButton = "";

        #endregion properties

        #region Create and Dispose Form

        public FKeyInfoForm2(VelmeTro.WinCE.Interfaces.GUI.IMainForm theMainForm)
        {
            _theMainForm = theMainForm;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            //
            //Corrrection for WEC6.5.2
            //
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                // In the older style, the X button sits one pixel right of its designer position
                // (542,19) and the Details button one pixel left of its (451,97). The delimiter
                // line takes its color from the style.
                bravozaMiniButton1.Location = new Point(543, 19);
                this.bravozaSmallButton1.Location = new System.Drawing.Point(450, 97);
                this.labelDelimitter.BackColor = CurrentStyleAssemblyName.LineBackColor;
            }


            // _theFKeys stays null when no microscope is connected. The detail control still
            // receives it, and every reader here checks it for null.
            if (Global.theHAL.Microscope != null)
            {
                _theFKeys = Global.theHAL.Microscope.FKeys;
            }
            // Constructed even when _theFKeys is null, so the Details button always has a control
            // to show.
            _detailInfoCtrl = new FKeyDetailInfoControl(_theFKeys);
            _detailInfoCtrl.Visible = false;
            this.Controls.Add(_detailInfoCtrl);
            // The detail control sits at index 0 of this form's controls, so it covers the key
            // list when made visible.
            this.Controls.SetChildIndex(_detailInfoCtrl, 0);

        }
        /// <summary>
        /// Left empty because the key list is rebuilt in ShowFKeyInfo each time the overlay opens.
        /// </summary>
        public override void UpdateData()
        {
        }

        #endregion

        ///////////////////////////////////////////////////////////////////////
        // Funktions
        ///////////////////////////////////////////////////////////////////////

        #region Eventhandler

        void SubscribeEventhandlers()
        {
            // With a microscope attached, the screen opens on function-key events. Without one, it
            // opens on the W key of the main form instead. Each call adds another subscription, so
            // BuildGUILayout should run only once.
            if (Global.theHAL.Microscope != null)
            {
                // With a microscope but no FKeys, nothing is subscribed, and nothing in this class
                // opens the overlay.
                if (Global.theHAL.Microscope.FKeys != null)
                {
                    // Events can arrive off the UI thread, which is why OnFKeyEvent passes itself
                    // through InvokeSelf first.
                    Global.theHAL.Microscope.SubscribeFKeyInfoEvent(new FunctionKeyChanged(OnFKeyEvent));
                }
            }
            else
            {
                _theMainForm.theForm.KeyDown += new KeyEventHandler(OntheMainFormKeyDown);
            }
        }

        #endregion Eventhandler

        #region Build Layout

        public override void BuildGUILayout()
        {

            SubscribeEventhandlers();

            // Replaces the designer's "Details..." text with the localized string when the layout
            // is built. A later culture change does not update it here.
            _sLabelDetailsButton = ResourceManager.Instance.GetString("FKeyDetailButten");
            bravozaSmallButton1.Text = _sLabelDetailsButton;
            
            
            // Without a microscope there is no key configuration, so a fixed default list stands
            // in. Its numbering matches the position labels set below.
            if (_theFKeys == null)
            {
                StringBuilder strBuilder = new StringBuilder();
                strBuilder.Append(" 1  -  BTP_On/Off\n");
                strBuilder.Append(" 2  -  Change_RL\n");
                strBuilder.Append(" 3  -  CUBE_CW\n");
                strBuilder.Append(" 4  -  IL<->TL\n");
                strBuilder.Append(" 5  -  Change_TL\n");
                strBuilder.Append(" 6  -  Shutter_TL\n");
                strBuilder.Append(" 7  -  Z_fine/co\n");
                strBuilder.Append(" 8  -  Int_RL_Up\n");
                strBuilder.Append(" 9  -  Int_RL_Dow\n");
                strBuilder.Append("10  -  Lower_Z_PO\n");
                strBuilder.Append("11  -  Focus_POS\n");
                // This default text stays in place, because ShowFKeyInfo only rewrites labelInfo
                // when _theFKeys is set.
                labelInfo.Text = strBuilder.ToString();
            }

            #region Poslabels

            // The labels match the key layout drawn on screen: "i" is the info key, and 1 to 11
            // are the function keys listed in labelInfo.
            labelPos1.Text = "i";
            labelPos2.Text = "1";
            labelPos3.Text = "2";
            labelPos4.Text = "3";
            labelPos5.Text = "4";
            labelPos6.Text = "5";
            labelPos7.Text = "6";
            labelPos8.Text = "7";
            // labelPos1 to labelPos7 sit in the bottom panel (i and 1 to 6). labelPos8 to
            // labelPos10 form a row at y 209 (7 to 9), and labelPos11 and labelPos12 form a row at
            // y 276 (10 and 11).
            labelPos9.Text = "8";
            labelPos10.Text = "9";
            labelPos11.Text = "10";
            labelPos12.Text = "11";

            #endregion Poslabels
        }

        #endregion Build Layout
        


        #region Help functions

        private void SetControlTopmost(bool bState)      // Formular an 1. Stelle setzen, True = Topmost
        {
            if (bState == true)
            {
                // The current z-order slot is saved here so that SetControlTopmost(false) can put
                // the form back where it was. Calling true twice in a row overwrites the saved
                // slot with 0.
                _iChildIndex = _theMainForm.theForm.Controls.GetChildIndex(this);
                _theMainForm.theForm.Controls.SetChildIndex(this, 0);
            }
            else
            {
                // Restores the saved slot. If this runs before any call with true, _iChildIndex is
                // still 0, so the form goes to the front instead.
                _theMainForm.theForm.Controls.SetChildIndex(this, _iChildIndex);
            }
        }


        #endregion Help functions

        #region show_hide_panel_with_buttons

        /// <summary>
        /// Rebuilds the key list from the current configuration, then raises the panel and makes it
        /// visible.
        /// </summary>
        private void ShowFKeyInfo()
        {
            StringBuilder strBuilder = new StringBuilder();

            // Only CommunicationException is caught and logged, and the overlay is still shown
            // after it. Any other exception leaves the method before the overlay is raised.
            try
            {
                if (_theFKeys != null)
                {
                    // For example, a Count of 12 gives rows 1 to 11, one for each numbered
                    // position label.
                    int iCount = _theFKeys.Keys.Count;

                    // reset the events label
                    this.labelInfo.Text = "";

                    string fkeyname;
                    // Index 0 is skipped, so only Keys[1]..Keys[Count-1] are listed; this matches
                    // the "i" position label plus keys 1 to 11. With fewer than two keys the list
                    // stays empty.
                    for (int i = 1; i < iCount; i++)
                    {
                        fkeyname = _theFKeys.Keys[i].Config.Name;
                        // A leading space pads one-digit numbers so single- and double-digit rows
                        // line up, e.g. " 9  -  " and "10  -  ".
                        if (i < 10)
                        {
                            strBuilder.Append(" ");
                        }
                        // For example, i = 3 gives " 3  -  " followed by the name or a blank.
                        strBuilder.Append(i.ToString());
                        strBuilder.Append("  -  ");
                        // A key whose ExternalKey is empty shows only its number and a blank, not
                        // its configured name.
                        if (_theFKeys.Keys[i].Config.ExternalKey != "")
                        {
                            strBuilder.Append(fkeyname);
                        }
                        else
                        {
                            strBuilder.Append(" ");
                        }
                        strBuilder.Append("\n");
                    }
                    // Each row ends in "\n", so the label draws one key per line from the top
                    // left.
                    labelInfo.Text = strBuilder.ToString();
                }
            }
            catch (CommunicationException exc)
            {
                // log exception
                Global.Log.WriteLine(exc, "catch CommunicationException");
            }


            // The panel is raised before it is shown, so it is drawn above its siblings on the
            // main form.
            SetControlTopmost(true);
            this.Visible = true;
        }

        #endregion show_hide_panel_with_buttons

        #region Eventhandler


        /// <summary>
        /// Closing first restores the saved z-order and then hides the panel. The order mirrors
        /// ShowFKeyInfo.
        /// </summary>
        private void bravozaMiniButton1_Click(object sender, EventArgs e)
        {
            SetControlTopmost(false);
            this.Visible = false;
        }

        private void OntheMainFormKeyDown(object sender, KeyEventArgs e)
        {
            // Only W opens the overlay. No key here closes it; only the X button hides it.
            if (e.KeyCode == Keys.W)
            {
                ShowFKeyInfo();
            }
        }

        /// <summary>
        /// Will be called by undelying stuff on function key event.
        /// </summary>
        /// <param name="theUnit">The microscop object, which throws the event.</param>
        /// <param name="fkey">The function key that changed.</param>
        /// <param name="iValue">The value of the function key </param>
        private void OnFKeyEvent(Unit theUnit, FunctionKey fkey, int iValue)
        {
            // When called off the UI thread, InvokeSelf re-posts this handler and returns true, so
            // the rest only runs on the UI thread.
            if (InvokeSelf(new FunctionKeyChanged(OnFKeyEvent), theUnit, fkey, iValue))
                return;

            // Any function-key event, whatever its key or value, rebuilds and shows the list. A
            // repeat event while the overlay is open calls SetControlTopmost(true) again.
            if (_theFKeys != null)
            {
                ShowFKeyInfo();
            }
        }

        private void BravozaSmallButtonDetails_Click(object sender, EventArgs e)
        {
            // The detail control is filled before it is made visible, so it shows the current
            // layout as it appears above the list.
            _detailInfoCtrl.ShowCurrentLayout();
            _detailInfoCtrl.Visible = true;
        }

        #endregion Eventhandler

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // components is disposed only on the explicit Dispose path, while base.Dispose
                // runs in both cases.
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private IContainer components;

        private MainMenu mainMenu1;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton bravozaMiniButton1;
        private System.Windows.Forms.Label labelDelimitter;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelPos1;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelPos2;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelPos3;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelPos4;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelPos5;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelPos6;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelPos7;
        private System.Windows.Forms.Panel panelButtonLayoutMain;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelInfo;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton bravozaSmallButton1;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelPos8;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelPos9;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelPos10;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelPos11;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel labelPos12;

        #endregion

        /// <summary>
        /// Lays out a 640 by 480 surface. labelInfo on the left holds the key list, the X button is
        /// at the top right with the Details button below it, and the position labels sit in the
        /// bottom panel and in two rows on the right.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.bravozaMiniButton1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
            this.labelDelimitter = new System.Windows.Forms.Label();
            this.labelPos1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.labelPos2 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.labelPos3 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.labelPos4 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.labelPos5 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.labelPos6 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.labelPos7 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.panelButtonLayoutMain = new System.Windows.Forms.Panel();
            this.labelInfo = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.bravozaSmallButton1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.labelPos8 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.labelPos9 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.labelPos10 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.labelPos11 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.labelPos12 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
            this.panelButtonLayoutMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // bravozaMiniButton1
            // 
            this.bravozaMiniButton1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaMiniButton1.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaMiniButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.bravozaMiniButton1.ImageList = null;
            this.bravozaMiniButton1.Location = new System.Drawing.Point(542, 19);
            this.bravozaMiniButton1.Name = "bravozaMiniButton1";
            this.bravozaMiniButton1.Size = new System.Drawing.Size(78, 60);
            this.bravozaMiniButton1.Text = "X";
            this.bravozaMiniButton1.Click += new System.EventHandler(this.bravozaMiniButton1_Click);
            // 
            // labelDelimitter
            // 
            this.labelDelimitter.BackColor = System.Drawing.Color.Black;
            this.labelDelimitter.Location = new System.Drawing.Point(-2, 23);
            this.labelDelimitter.Name = "labelDelimitter";
            this.labelDelimitter.Size = new System.Drawing.Size(640, 2);
            // 
            // labelPos1
            // 
            this.labelPos1.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.labelPos1.LargeRoundings = false;
            this.labelPos1.Location = new System.Drawing.Point(18, 31);
            this.labelPos1.Name = "labelPos1";
            this.labelPos1.Size = new System.Drawing.Size(52, 40);
            this.labelPos1.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos1.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos2
            // 
            this.labelPos2.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelPos2.LargeRoundings = false;
            this.labelPos2.Location = new System.Drawing.Point(110, 31);
            this.labelPos2.Name = "labelPos2";
            this.labelPos2.Size = new System.Drawing.Size(52, 40);
            this.labelPos2.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos2.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos3
            // 
            this.labelPos3.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelPos3.LargeRoundings = false;
            this.labelPos3.Location = new System.Drawing.Point(202, 31);
            this.labelPos3.Name = "labelPos3";
            this.labelPos3.Size = new System.Drawing.Size(52, 40);
            this.labelPos3.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos3.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos4
            // 
            this.labelPos4.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelPos4.LargeRoundings = false;
            this.labelPos4.Location = new System.Drawing.Point(294, 31);
            this.labelPos4.Name = "labelPos4";
            this.labelPos4.Size = new System.Drawing.Size(52, 40);
            this.labelPos4.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos4.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos5
            // 
            this.labelPos5.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelPos5.LargeRoundings = false;
            this.labelPos5.Location = new System.Drawing.Point(386, 31);
            this.labelPos5.Name = "labelPos5";
            this.labelPos5.Size = new System.Drawing.Size(52, 40);
            this.labelPos5.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos5.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos6
            // 
            this.labelPos6.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelPos6.LargeRoundings = false;
            this.labelPos6.Location = new System.Drawing.Point(478, 31);
            this.labelPos6.Name = "labelPos6";
            this.labelPos6.Size = new System.Drawing.Size(52, 40);
            this.labelPos6.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos6.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos7
            // 
            this.labelPos7.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelPos7.LargeRoundings = false;
            this.labelPos7.Location = new System.Drawing.Point(563, 31);
            this.labelPos7.Name = "labelPos7";
            this.labelPos7.Size = new System.Drawing.Size(52, 40);
            this.labelPos7.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos7.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // panelButtonLayoutMain
            // 
            this.panelButtonLayoutMain.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.panelButtonLayoutMain.Controls.Add(this.labelPos1);
            this.panelButtonLayoutMain.Controls.Add(this.labelDelimitter);
            this.panelButtonLayoutMain.Controls.Add(this.labelPos2);
            this.panelButtonLayoutMain.Controls.Add(this.labelPos3);
            this.panelButtonLayoutMain.Controls.Add(this.labelPos4);
            this.panelButtonLayoutMain.Controls.Add(this.labelPos5);
            this.panelButtonLayoutMain.Controls.Add(this.labelPos6);
            this.panelButtonLayoutMain.Controls.Add(this.labelPos7);
            this.panelButtonLayoutMain.Location = new System.Drawing.Point(2, 393);
            this.panelButtonLayoutMain.Name = "panelButtonLayoutMain";
            this.panelButtonLayoutMain.Size = new System.Drawing.Size(638, 78);
            // 
            // labelInfo
            // 
            this.labelInfo.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelInfo.LargeRoundings = true;
            this.labelInfo.Location = new System.Drawing.Point(18, 17);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(334, 380);
            this.labelInfo.TextAlignHorizontal = System.Drawing.StringAlignment.Near;
            this.labelInfo.TextAlignVertical = System.Drawing.StringAlignment.Near;
            // 
            // bravozaSmallButton1
            // 
            this.bravozaSmallButton1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaSmallButton1.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaSmallButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.bravozaSmallButton1.iLeftImageIndex = -1;
            this.bravozaSmallButton1.ImageList = null;
            this.bravozaSmallButton1.iRightImageIndex = -1;
            this.bravozaSmallButton1.Location = new System.Drawing.Point(451, 97);
            this.bravozaSmallButton1.Name = "bravozaSmallButton1";
            this.bravozaSmallButton1.Size = new System.Drawing.Size(169, 44);
            this.bravozaSmallButton1.TabIndex = 2;
            this.bravozaSmallButton1.Text = "Details...";
            this.bravozaSmallButton1.Click += new System.EventHandler(this.BravozaSmallButtonDetails_Click);
            // 
            // labelPos8
            // 
            this.labelPos8.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelPos8.LargeRoundings = false;
            this.labelPos8.Location = new System.Drawing.Point(388, 209);
            this.labelPos8.Name = "labelPos8";
            this.labelPos8.Size = new System.Drawing.Size(52, 40);
            this.labelPos8.TabIndex = 37;
            this.labelPos8.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos8.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos9
            // 
            this.labelPos9.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelPos9.LargeRoundings = false;
            this.labelPos9.Location = new System.Drawing.Point(480, 209);
            this.labelPos9.Name = "labelPos9";
            this.labelPos9.Size = new System.Drawing.Size(52, 40);
            this.labelPos9.TabIndex = 36;
            this.labelPos9.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos9.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos10
            // 
            this.labelPos10.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelPos10.LargeRoundings = false;
            this.labelPos10.Location = new System.Drawing.Point(565, 209);
            this.labelPos10.Name = "labelPos10";
            this.labelPos10.Size = new System.Drawing.Size(52, 40);
            this.labelPos10.TabIndex = 35;
            this.labelPos10.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos10.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos11
            // 
            this.labelPos11.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelPos11.LargeRoundings = false;
            this.labelPos11.Location = new System.Drawing.Point(480, 276);
            this.labelPos11.Name = "labelPos11";
            this.labelPos11.Size = new System.Drawing.Size(52, 40);
            this.labelPos11.TabIndex = 39;
            this.labelPos11.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos11.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos12
            // 
            this.labelPos12.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelPos12.LargeRoundings = false;
            this.labelPos12.Location = new System.Drawing.Point(565, 276);
            this.labelPos12.Name = "labelPos12";
            this.labelPos12.Size = new System.Drawing.Size(52, 40);
            this.labelPos12.TabIndex = 38;
            this.labelPos12.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos12.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // FKeyInfoForm2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.labelPos11);
            this.Controls.Add(this.labelPos12);
            this.Controls.Add(this.labelPos8);
            this.Controls.Add(this.labelPos9);
            this.Controls.Add(this.labelPos10);
            this.Controls.Add(this.bravozaSmallButton1);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.bravozaMiniButton1);
            this.Controls.Add(this.panelButtonLayoutMain);
            this.Name = "FKeyInfoForm2";
            this.Size = new System.Drawing.Size(640, 480);
            this.panelButtonLayoutMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }

    }
}
