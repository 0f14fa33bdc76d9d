/*
 * Shows a panel that lists what each hardware function key does and numbers the key positions in a
 * layout of labels. The constructor takes the function-key set from the microscope HAL and places
 * a hidden detail control in front of this control's own children. BuildGUILayout must then be
 * called to subscribe to key events and fill the labels. A key event rebuilds the list, moves this
 * control to the front of the main form's controls and shows it. The close button restores the
 * earlier child position and hides it, and the details button shows the detail control.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Text;
using System.Reflection.Emit;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.Embedded;
using static VelmeTro.Embedded.HardwareModel;


namespace JALTETOR.GUI.Janus.MainForm
{
    public class FKeyInfoForm2 : LASSubControlClass
    {
        private IMainForm _theMainForm;
        /// <summary>
        /// Position of this control in the main form's Controls, saved before it is moved to the
        /// front and restored on hide; it stays 0 until ShowFKeyInfo first saves it.
        /// </summary>
        private int _iChildIndex;
        /// <summary>
        /// Stays null when no microscope is present; the detail control is then built with null,
        /// and ShowFKeyInfo leaves labelInfo as it is.
        /// </summary>
        private FunctionKeys _theFKeys;
        private FKeyDetailInfoControl _detailInfoCtrl;


        private List<BRAVOZALabel> _labelFunctionList = new List<BRAVOZALabel>(6);
        private List<BRAVOZALabel> _labelPosList = new List<BRAVOZALabel>(6);
        private List<BRAVOZAMicroButton> _detailButtonList = new List<BRAVOZAMicroButton>(6);

        /// <summary>
        /// Holds the localized caption that BuildGUILayout also writes to the details button.
        /// </summary>
        private string _sLabelDetailsButton;

        public FKeyInfoForm2(IMainForm theMainForm)
        {
            _theMainForm = theMainForm;
            _sLabelDetailsButton = "";

            // Required for Windows Form Designer support
            InitializeComponent();

            // Install alternative style
            if (!VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
            {
                // For the older style, the designer positions of both buttons and the delimiter
                // colour are overridden here.
                this.bravozaMiniButton1.Location = new Point(543, 19);
                this.bravozaSmallButton1.Location = new Point(450, 97);
                this.labelDelimitter.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.LineBackColor;
            }



            // Init
            if (Global.theHAL.Microscope != null)
            {
                _theFKeys = Global.theHAL.Microscope.FKeys;
            }

            _detailInfoCtrl = new FKeyDetailInfoControl(_theFKeys);
            _detailInfoCtrl.Visible = false;

            this.Controls.Add(_detailInfoCtrl);
            // Index 0 puts the detail control in front of this control's other children, so when
            // visible it covers them.
            this.Controls.SetChildIndex(_detailInfoCtrl, 0);
        }

        /// <summary>
        /// Adding a eventhandler
        /// </summary>
        private void SubscribeEventhandlers()
        {
            // Subscription to HAL events
            if (Global.theHAL.Microscope != null)
            {
                if (Global.theHAL.Microscope.FKeys != null)
                {
                    // Subscribes only when both Microscope and FKeys exist; with a microscope but
                    // no FKeys, neither this handler nor the keyboard fallback is attached.
                    Global.theHAL.Microscope.SubscribeFKeyInfoEvent(
                        new VelmeTro.Embedded.HardwareModel.FunctionKeyChanged(
                        OnFKeyInfoEvent));
                }
            }
            else
            {
                // To check the GUI without HAL 
                _theMainForm.theForm.KeyDown += new KeyEventHandler(OntheMainFormKeyDown);
            }

        }

        /// <summary>
        /// builds the layout
        /// </summary>
        public override void BuildGUILayout()
        {
            // Each call adds another handler, so a second call would make every key event run
            // ShowFKeyInfo twice.
            SubscribeEventhandlers();

            // Labels of the function keys
            _sLabelDetailsButton = ResourceManager.Instance.GetString("FKeyDetailButten");
            this.bravozaSmallButton1.Text = _sLabelDetailsButton;

            // DialogBox as default content of the Panel 
            if (_theFKeys == null)
            {
                // Without function keys, a fixed list is shown, and ShowFKeyInfo later leaves it
                // unchanged.
                StringBuilder txtTemp = new StringBuilder();
                txtTemp.Append(" 1  -  BTP_On/Off\n");
                txtTemp.Append(" 2  -  Change_RL\n");
                txtTemp.Append(" 3  -  CUBE_CW\n");
                txtTemp.Append(" 4  -  IL<->TL\n");
                txtTemp.Append(" 5  -  Change_TL\n");
                txtTemp.Append(" 6  -  Shutter_TL\n");
                txtTemp.Append(" 7  -  Z_fine/co\n");
                txtTemp.Append(" 8  -  Int_RL_Up\n");
                txtTemp.Append(" 9  -  Int_RL_Dow\n");
                txtTemp.Append("10  -  Lower_Z_PO\n");
                txtTemp.Append("11  -  Focus_POS\n");

                labelInfo.Text = txtTemp.ToString();
            }


            // Identifier between Button and FKeyNumber
            labelPos1.Text = "i";
            // The numbers match the line numbers ShowFKeyInfo writes, which start at 1.
            labelPos2.Text = "1";
            labelPos3.Text = "2";
            labelPos4.Text = "3";
            labelPos5.Text = "4";
            labelPos6.Text = "5";
            labelPos7.Text = "6";
            labelPos8.Text = "7";
            labelPos9.Text = "8";
            labelPos10.Text = "9";
            labelPos11.Text = "10";
            labelPos12.Text = "11";
        }

        /// <summary>
        /// Enables to put the control to the end or first position of the child collection.
        /// Get more informations on http://www.geekzone.co.nz/content.asp?contentid=1371.
        /// Modifies the order of the controls in display. -> BringToFront(),SendToBack().
        /// </summary>
        /// <param name="bState"></param>
        private void SetControlTopmost(bool bState)
        {
            if (bState)
            {
                // Index 0 is the front of the z-order, so the panel is drawn above the main form's
                // other controls.
                _iChildIndex = _theMainForm.theForm.Controls.GetChildIndex(this);
                _theMainForm.theForm.Controls.SetChildIndex(this, 0);
            }
            else
            {
                // Returns the control to the position saved when it was last brought to the front.
                _theMainForm.theForm.Controls.SetChildIndex(this, _iChildIndex);
            }
        }

        /// <summary>
        /// Shows the function keys without details and arranges the controls to the top of the childcontrollist.
        /// </summary>
        private void ShowFKeyInfo()
        {
            int iPos = 0;
            int i = 0;
            string szDesc = "";
            StringBuilder strContent = new StringBuilder();

            try
            {
                if (_theFKeys != null)
                {
                    i = _theFKeys.Keys.Count;
                    // The label is cleared before the loop and only filled after it, so an
                    // exception during the loop leaves it empty.
                    labelInfo.Text = "";
                    // Key order like on the panel, begin with "1"
                    for (iPos = 1; iPos < i; iPos++)
                    {
                        szDesc = _theFKeys.Keys[iPos].Config.Name;

                        // Pads one-digit numbers with a space, so " 9" and "10" line up.
                        if (iPos < 10)
                        {
                            strContent.Append(" ");
                        }
                        strContent.Append(iPos.ToString());
                        strContent.Append("  -  ");
                        // A key with an empty ExternalKey still gets its number, followed by a
                        // blank instead of its name.
                        if (_theFKeys.Keys[iPos].Config.ExternalKey != "")
                        {
                            strContent.Append(szDesc);
                        }
                        else
                        {
                            strContent.Append(" ");
                        }
                        strContent.Append("\n");
                    }
                    labelInfo.Text = strContent.ToString();
                }


            }
            catch (CommunicationException exCE)
            {
                // Only a CommunicationException is caught and logged; the panel is still shown
                // afterwards with whatever text the label holds.
                Global.Log.WriteLine(exCE, "catch CommunicationException");
            }

            SetControlTopmost(true);
            this.Visible = true;
        }

        /// <summary>
        /// Hide control 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void bravozaMiniButton1_Click(object sender, System.EventArgs e)
        {
            // Restores the z-order before hiding, which undoes the move made in ShowFKeyInfo.
            SetControlTopmost(false);
            this.Visible = false;
        }

        /// <summary>
        /// Check on WinForms Event.
        /// As WinForms specified event, enable to check the GUI
        /// without HAL. 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OntheMainFormKeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if ((Keys)e.KeyCode == Keys.W)
            {
                ShowFKeyInfo();
            }
        }

        /// <summary>
        /// Check on HAL event
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="fkey"></param>
        /// <param name="iValue"></param>
        private void OnFKeyInfoEvent(Unit theUnit, FunctionKey fkey, int iValue)
        {
            // Passes itself with the same arguments to InvokeSelf; when that returns true, this
            // call stops, so ShowFKeyInfo runs only on a call where it returns false.
            if (this.InvokeSelf(new FunctionKeyChanged(OnFKeyInfoEvent), theUnit, fkey, iValue))
            {
                return;
            }
            ShowFKeyInfo();
        }

        /// <summary>
        /// Starts the detail sub-modul 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BravozaSmallButtonDetails_Click(object sender, System.EventArgs e)
        {
            // Refreshes the detail layout before making it visible, so it shows the current key
            // assignment.
            _detailInfoCtrl.ShowCurrentLayout();
            _detailInfoCtrl.Visible = true;
        }


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit dispose, not from a finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

            }
            base.Dispose(disposing);
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private MainMenu mainMenu1;
        private BRAVOZAMiniButton bravozaMiniButton1;
        private System.Windows.Forms.Label labelDelimitter;
        private BRAVOZALabel labelPos1;
        private BRAVOZALabel labelPos2;
        private BRAVOZALabel labelPos3;
        private BRAVOZALabel labelPos4;
        private BRAVOZALabel labelPos5;
        private BRAVOZALabel labelPos6;
        private BRAVOZALabel labelPos7;
        /// <summary>
        /// Holds labelPos1 to labelPos7 and the delimiter as the bottom row of the key layout;
        /// labelPos8 to labelPos12 sit directly on the form at the right.
        /// </summary>
        private Panel panelButtonLayoutMain;
        /// <summary>
        /// Receives the multi-line key list, either the fixed list or the one built in
        /// ShowFKeyInfo.
        /// </summary>
        private BRAVOZALabel labelInfo;
        private BRAVOZASmallButton bravozaSmallButton1;
        private BRAVOZALabel labelPos8;
        private BRAVOZALabel labelPos9;
        private BRAVOZALabel labelPos10;
        private BRAVOZALabel labelPos11;
        private BRAVOZALabel labelPos12;
        

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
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
            this.labelPos1.LargeRoundings = false;
            this.labelPos1.Location = new System.Drawing.Point(18, 31);
            this.labelPos1.Name = "labelPos1";
            this.labelPos1.Size = new System.Drawing.Size(52, 40);
            this.labelPos1.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos1.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos2
            // 
            this.labelPos2.LargeRoundings = false;
            this.labelPos2.Location = new System.Drawing.Point(110, 31);
            this.labelPos2.Name = "labelPos2";
            this.labelPos2.Size = new System.Drawing.Size(52, 40);
            this.labelPos2.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos2.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos3
            // 
            this.labelPos3.LargeRoundings = false;
            this.labelPos3.Location = new System.Drawing.Point(202, 31);
            this.labelPos3.Name = "labelPos3";
            this.labelPos3.Size = new System.Drawing.Size(52, 40);
            this.labelPos3.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos3.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos4
            // 
            this.labelPos4.LargeRoundings = false;
            this.labelPos4.Location = new System.Drawing.Point(294, 31);
            this.labelPos4.Name = "labelPos4";
            this.labelPos4.Size = new System.Drawing.Size(52, 40);
            this.labelPos4.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos4.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos5
            // 
            this.labelPos5.LargeRoundings = false;
            this.labelPos5.Location = new System.Drawing.Point(386, 31);
            this.labelPos5.Name = "labelPos5";
            this.labelPos5.Size = new System.Drawing.Size(52, 40);
            this.labelPos5.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos5.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos6
            // 
            this.labelPos6.LargeRoundings = false;
            this.labelPos6.Location = new System.Drawing.Point(478, 31);
            this.labelPos6.Name = "labelPos6";
            this.labelPos6.Size = new System.Drawing.Size(52, 40);
            this.labelPos6.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos6.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos7
            // 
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
            this.labelInfo.LargeRoundings = true;
            this.labelInfo.Location = new System.Drawing.Point(18, 17);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(334, 380);
            this.labelInfo.Font = new Font("Arial", 12, FontStyle.Regular);
            this.labelInfo.TextAlignHorizontal = System.Drawing.StringAlignment.Near;
            this.labelInfo.TextAlignVertical = System.Drawing.StringAlignment.Near;
            // 
            // bravozaSmallButton1
            // 
            this.bravozaSmallButton1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(165)))), ((int)(((byte)(166)))), ((int)(((byte)(161)))));
            this.bravozaSmallButton1.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.bravozaSmallButton1.iLeftImageIndex = -1;
            this.bravozaSmallButton1.ImageList = null;
            this.bravozaSmallButton1.iRightImageIndex = -1;
            this.bravozaSmallButton1.Location = new System.Drawing.Point(451, 97);
            this.bravozaSmallButton1.Name = "bravozaSmallButton1";
            this.bravozaSmallButton1.Size = new System.Drawing.Size(169, 44);
            this.bravozaSmallButton1.Text = "Details...";
            this.bravozaSmallButton1.Click += new System.EventHandler(this.BravozaSmallButtonDetails_Click);
            // 
            // labelPos8
            // 
            this.labelPos8.LargeRoundings = false;
            this.labelPos8.Location = new System.Drawing.Point(388, 209);
            this.labelPos8.Name = "labelPos8";
            this.labelPos8.Size = new System.Drawing.Size(52, 40);
            this.labelPos8.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos8.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos9
            // 
            this.labelPos9.LargeRoundings = false;
            this.labelPos9.Location = new System.Drawing.Point(480, 209);
            this.labelPos9.Name = "labelPos9";
            this.labelPos9.Size = new System.Drawing.Size(54, 40);
            this.labelPos9.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos9.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos10
            // 
            this.labelPos10.LargeRoundings = false;
            this.labelPos10.Location = new System.Drawing.Point(565, 209);
            this.labelPos10.Name = "labelPos10";
            this.labelPos10.Size = new System.Drawing.Size(52, 40);
            this.labelPos10.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos10.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos11
            // 
            this.labelPos11.LargeRoundings = false;
            this.labelPos11.Location = new System.Drawing.Point(480, 276);
            this.labelPos11.Name = "labelPos11";
            this.labelPos11.Size = new System.Drawing.Size(52, 40);
            this.labelPos11.TextAlignHorizontal = System.Drawing.StringAlignment.Center;
            this.labelPos11.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // labelPos12
            // 
            this.labelPos12.LargeRoundings = false;
            this.labelPos12.Location = new System.Drawing.Point(565, 276);
            this.labelPos12.Name = "labelPos12";
            this.labelPos12.Size = new System.Drawing.Size(52, 40);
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
            this.Controls.Add(this.panelButtonLayoutMain);
            this.Controls.Add(this.bravozaMiniButton1);
            this.Name = "FKeyInfoForm2";
            this.Size = new System.Drawing.Size(640, 480);
            this.panelButtonLayoutMain.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
