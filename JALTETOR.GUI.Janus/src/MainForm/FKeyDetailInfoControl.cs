/*
 * Lists function keys by number and name and shows the description of whichever entry the user
 * clicks. The constructor builds the designer layout, applies the older-style size overrides,
 * stores the key set and fills the label and button text from resources. ShowCurrentLayout reloads
 * those strings and rebuilds the list from the stored key set. The click handler reads each item's
 * ID back to find its key, and the Close button only hides the control.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.QVGACompactGUI;
using VelmeTro.Embedded;
using VelmeTro.WinCE.HelperClasses;

namespace JALTETOR.GUI.Janus.MainForm
{
    public class FKeyDetailInfoControl : UserControl
    {
        /// <summary>
        /// Set only by the constructor; both the list builder and the click handler check it for
        /// null before use.
        /// </summary>
        private FunctionKeys _theFKeys;

        /// <summary>
        /// Filled by LoadLocalizedStrings and copied onto the controls by SetLocalizedStrings;
        /// empty until the first load.
        /// </summary>
        private string _sLabelDetailInfo = "";
        private string _sButtonClose = "";

        /// <summary>
        /// Initializes a new instance of the <see cref="FKeyDetailInfoControl"/> class.
        /// </summary>
        public FKeyDetailInfoControl(FunctionKeys theFKeys)
        {
            InitializeComponent();

            // The older style overrides the designer's list height and the Close button position.
            // This must run after InitializeComponent or the designer values would win.
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                bravozaListbox1.Size = new System.Drawing.Size(280, 280);
                bravozaSmallButton1.Location = new System.Drawing.Point(462, 395);
            }
            _theFKeys = theFKeys;
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        public void ShowCurrentLayout()
        {
            int i = 0;
            int nFKeyCount = 0;
            string sFKText = "";

            //Read localized strings
            LoadLocalizedStrings();
            SetLocalizedStrings();

            // The selection is cleared even when the key set is null, so a later click does
            // nothing until an item is picked again.
            bravozaListbox1.SelectedIndex = -1;

            if (_theFKeys != null)
            {
                // If the key set is null, the previous list contents remain.
                bravozaListbox1.Items.Clear();
                // With 5 keys, Count is 5 and the list shows items 1 to 4.
                nFKeyCount = _theFKeys.Keys.Count; // Maximum range of FKeys

                // The loop starts at 1, so the list numbers keys from 1 and key 0 is never listed.
                // Each item's ID is its key index, which the click handler uses to look the key up
                // again.
                i = 1;
                for (; i < nFKeyCount; i++)
                {
                    // Build the FKey Pseudo ( e.g. '1 - MoveXYStage' )
                    sFKText = i.ToString() + " - " + _theFKeys.Keys[i].Config.Name;

                    bravozaListbox1.Items.Add(i, sFKText);
                }
            }

        }

        #region Private

        private void SetLocalizedStrings()
        {
            label1.Text = _sLabelDetailInfo;
            bravozaSmallButton1.Text = _sButtonClose;
        }

        private void LoadLocalizedStrings()
        {
            _sLabelDetailInfo = ResourceManager.Instance.GetString("FKeyInfoForm_LabelDetailInfo");
            _sButtonClose = ResourceManager.Instance.GetString("General_ButtonClose_Text");
        }

        private void bravozaListbox1_Click(object sender, EventArgs e)
        {
            int nIndex = bravozaListbox1.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected, so such a click leaves the description
            // unchanged.
            if (nIndex > -1)
            {
                // The item ID, not the list position, indexes into Keys.
                int nID = bravozaListbox1.Items[nIndex].ID;
                if (_theFKeys != null)
                {
                    // With a null key set, the description label keeps whatever text it had
                    // before.
                    string sDescription = _theFKeys.Keys[nID].Config.Description;

                    labelFKDescValue.Text = sDescription;
                }
            }
        }
        private void BravozaSmallButtonClose_Click(object sender, EventArgs e)
        {
            // The control is hidden, not disposed, so the same instance can be shown again after
            // another ShowCurrentLayout.
            this.Hide();
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        private BRAVOZALabel labelFKDescValue;
        private System.Windows.Forms.Label label1;
        private BRAVOZAListbox bravozaListbox1;
        private BRAVOZASmallButton bravozaSmallButton1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a 640x480 control; the constructor may then shrink the list and move the Close
        /// button for the older style.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelFKDescValue = new BRAVOZALabel();
            this.label1 = new System.Windows.Forms.Label();
            this.bravozaListbox1 = new BRAVOZAListbox();
            this.bravozaSmallButton1 = new BRAVOZASmallButton();
            this.SuspendLayout();
            // 
            // labelFKDescValue
            // 
            this.labelFKDescValue.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelFKDescValue.LargeRoundings = true;
            this.labelFKDescValue.ForeColor = System.Drawing.Color.Black;
            this.labelFKDescValue.Location = new System.Drawing.Point(13, 38);
            this.labelFKDescValue.Name = "labelFKDescValue";
            this.labelFKDescValue.Size = new System.Drawing.Size(616, 120);
            this.labelFKDescValue.TextAlignHorizontal = System.Drawing.StringAlignment.Near;
            this.labelFKDescValue.TextAlignVertical = System.Drawing.StringAlignment.Near;
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.label1.Location = new System.Drawing.Point(9, 1);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(307, 28);
            this.label1.Text = "Detailed Information:";
            // 
            // bravozaListbox1
            // 
            this.bravozaListbox1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaListbox1.Location = new System.Drawing.Point(13, 169);
            this.bravozaListbox1.Name = "bravozaListbox1";
            this.bravozaListbox1.SelectedIndex = -1;
            this.bravozaListbox1.Size = new System.Drawing.Size(280, 286);
            this.bravozaListbox1.Click += new System.EventHandler(this.bravozaListbox1_Click);
            // 
            // bravozaSmallButton1
            // 
            this.bravozaSmallButton1.AutoCheck = true;
            this.bravozaSmallButton1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaSmallButton1.ButtonType = ButtonType.PushButton;
            this.bravozaSmallButton1.BlackSelectedBackground = false;
            this.bravozaSmallButton1.Blinking = false;
            this.bravozaSmallButton1.iLeftImageIndex = -1;
            this.bravozaSmallButton1.ImageIndex = -1;
            this.bravozaSmallButton1.Checked = false;
            this.bravozaSmallButton1.ImageIndexDisabled = -1;
            this.bravozaSmallButton1.ImageIndexSelected = -1;
            this.bravozaSmallButton1.ImageList = null;
            this.bravozaSmallButton1.iRightImageIndex = -1;
            this.bravozaSmallButton1.Location = new System.Drawing.Point(463, 411);
            this.bravozaSmallButton1.Name = "bravozaSmallButton1";
            this.bravozaSmallButton1.Size = new System.Drawing.Size(169, 44);
            this.bravozaSmallButton1.Text = "Close";
            this.bravozaSmallButton1.Click += new System.EventHandler(this.BravozaSmallButtonClose_Click);
            // 
            // FKeyDetailInfoControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.bravozaSmallButton1);
            this.Controls.Add(this.bravozaListbox1);
            this.Controls.Add(this.labelFKDescValue);
            this.Controls.Add(this.label1);
            this.Name = "FKeyDetailInfoControl";
            this.Size = new System.Drawing.Size(640, 480);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
