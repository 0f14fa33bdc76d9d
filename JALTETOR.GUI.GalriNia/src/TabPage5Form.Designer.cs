using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using JALTETOR.GUI.GalriNia.TabPage5;
using VelmeTro.Embedded;

namespace JALTETOR.GUI.GalriNia
{
    public class TabPage5Form : LASSubControlClass, ITabPageForm
    {
        #region private members

        private VelmeTro.WinCE.Interfaces.GUI.IMainForm _theMainForm;
        private List<LASSubControlClass> _standardControls = new List<LASSubControlClass>();
        private VelmeTro.Embedded.LEDAutofocus _theLEDAF;
        private VelmeTro.Embedded.Hal.EHALMicroscope _theMicroscope;
        private int _activeSubControlIndex;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelSubPanelDescription;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar bravozaHorizontalToolbar1;
        private System.Windows.Forms.Panel panel1;


        #endregion

        #region constructor and destructor

        public TabPage5Form(IMainForm mainForm)
        {
            InitializeComponent();
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                labelSubPanelDescription.Location = new Point(11, 24);
                bravozaHorizontalToolbar1.Size = new Size(380, 70);
            }
            _theMainForm = mainForm;
        }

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
        #endregion
        #region public methods

        /// <summary>
        /// Method for building the GUI layout.
        /// </summary>
        public override void BuildGUILayout()
        {
            InternalMapMicroscopeComponents();
            LoadIcons();
            LoadLocalizedStrings();
            

            bravozaHorizontalToolbar1.NoOfButtons = 0;
            bravozaHorizontalToolbar1.SelectedButtonIndex = -1;

            if (Global.DemoMode || (Helper.IsExternalDisplay() && Helper.HasFunctionKeys()) )
            {
                /////////////////////////////////////////////////////////////////////////////
                int i = bravozaHorizontalToolbar1.NoOfButtons;
                bravozaHorizontalToolbar1.NoOfButtons++;
                JALTETOR.GUI.GalriNia.TabPage5.TabPage5_UserControl4 Usercontrol = new JALTETOR.GUI.GalriNia.TabPage5.TabPage5_UserControl4(_theMainForm);
                _standardControls.Add(Usercontrol);
                Usercontrol.Visible = false;
                Usercontrol.BuildGUILayout();
                this.Controls.Add(_standardControls[i]);

                /////////////////////////////////////////////////////////////////////////////
                SubscribeEventhandlers();
                for (int i2 = 0; i2 < bravozaHorizontalToolbar1.Items.Count; i2++)
                {
                    bravozaHorizontalToolbar1.ToolbarImageList.Images.Add(_standardControls[i2].CaptionImages.StandardImage);
                    bravozaHorizontalToolbar1.ToolbarImageList.Images.Add(_standardControls[i2].CaptionImages.SelectedImage);
                    bravozaHorizontalToolbar1.ToolbarImageList.Images.Add(_standardControls[i2].CaptionImages.DisabledImage);
                    bravozaHorizontalToolbar1.Items[i2].Position = i2;
                    bravozaHorizontalToolbar1.Items[i2].ImageIndex = (i2 * 3);
                    bravozaHorizontalToolbar1.Items[i2].ImageIndexSelected = (i2 * 3) + 1;
                }
            }

            if ((_standardControls.Count > 0) && (bravozaHorizontalToolbar1.Items[_activeSubControlIndex].Position < 1000))
            {
                bravozaHorizontalToolbar1.SelectedButtonIndex = 0;
                _activeSubControlIndex = -1;
                SwitchToSubcontrol(0);
            }
            else
            {
                _activeSubControlIndex = -1;
                bravozaHorizontalToolbar1.SelectedButtonIndex = -1;
                SwitchToSubcontrol(_activeSubControlIndex);
            }

            ResizeToolbar();
            SetLocalizedStrings();
        }

        private void ResizeToolbar()
        {
            if (CurrentStyleAssemblyName.IsNewStyle)
            {
                bravozaHorizontalToolbar1.Size = new Size(bravozaHorizontalToolbar1.NoOfButtons * 74 + 1, 68);
                bravozaHorizontalToolbar1.Location = new Point(531 - bravozaHorizontalToolbar1.Width, 5);
                labelSubPanelDescription.Location = new Point(bravozaHorizontalToolbar1.Left - labelSubPanelDescription.Width - 5, 20);
  
            }
            else
            {
                bravozaHorizontalToolbar1.Size = new Size(bravozaHorizontalToolbar1.NoOfButtons * 74 + 7, 72);
                bravozaHorizontalToolbar1.Location = new Point(529 - bravozaHorizontalToolbar1.Width, 5);
                labelSubPanelDescription.Location = new Point(bravozaHorizontalToolbar1.Left - labelSubPanelDescription.Width - 5, 24);   
            }
            
        }

        /// <summary>
        /// Activate method that is called by the GUIManager when the tab page is activated 
        /// provided that this tab page class is has the defined PageFormAttribute 
        /// and is registered in the GUIManager
        /// </summary>
        public override void Activate()
        {
            base.Activate();
            SwitchToSubcontrol(_activeSubControlIndex);
        }

        /// <summary>
        /// Deactivate method that is called by the GUIManager when the tab page is deactivated 
        /// provided that this tab page class is has the defined PageFormAttribute 
        /// and is registered in the GUIManager
        /// </summary>
        public override void Deactivate()
        {
            base.Deactivate();
            DeactivateSubcontrol(_activeSubControlIndex);
        }

        /// <summary>
        /// This method is called by the GUIManager each second while the tab page is active
        /// </summary>
        public override void UpdateData()
        {

        }
        #endregion
        #region private methods

        /// <summary>
        /// Internal method for mapping microscope components
        /// </summary>
        private void InternalMapMicroscopeComponents()
        {
            _theMicroscope = Global.theHAL.Microscope; 
            if (_theMicroscope != null)
            {
                _theLEDAF = _theMicroscope.LEDAutofocus;
            }
        }



        /// <summary>
        /// Helper method for supporting changing language during run time
        /// </summary>
        void SetLocalizedStrings()
        {
            SetStatusText(_activeSubControlIndex);
        }

        /// <summary>
        /// Internal method for loading localized strings
        /// </summary>
        void LoadLocalizedStrings()
        {
        }


        /// <summary>
        /// Internal method for loading icons from ImageBank
        /// </summary>
        void LoadIcons()
        {

            bravozaHorizontalToolbar1.ToolbarImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
        }

        /// <summary>
        /// Method for deactivating control
        /// </summary>
        /// <param name="subControlIndex"></param>
        private void DeactivateSubcontrol(int subControlIndex)
        {
            if (subControlIndex >= 0 && subControlIndex < _standardControls.Count)
            {
                _standardControls[subControlIndex].Deactivate();
            }
        }

        /// <summary>
        /// Method for activating SubcontrolClass
        /// </summary>
        /// <param name="subControlIndex"></param>
        private void ActivateSubcontrol(int subControlIndex)
        {
            if (subControlIndex >= 0 && subControlIndex < _standardControls.Count)
            {
                _standardControls[subControlIndex].Activate();
            }
        }

        /// <summary>
        /// Method to switch between different SubcontrolClasses an Toolbar.Click event
        /// </summary>
        /// <param name="subControlIndex"></param>
        private void SwitchToSubcontrol(int subControlIndex)
        {
            if (_activeSubControlIndex == subControlIndex)
                return;

            //Remove all SubControls from Panel
            RemoveAllUserControls();


            if (subControlIndex < 0 || subControlIndex >= _standardControls.Count)
                return;

            _activeSubControlIndex = subControlIndex;

            if ((subControlIndex >= 0) && (subControlIndex < _standardControls.Count))
            {
                _standardControls[subControlIndex].Location = new Point(this.Left, this.Height - _standardControls[subControlIndex].Height);
                _standardControls[subControlIndex].Visible = true;
            }


            ActivateSubcontrol(subControlIndex);
            SetStatusText(subControlIndex);
        }

        /// <summary>
        /// Sets the tabpage caption
        /// </summary>
        /// <param name="subControlIndex"></param>
        private void SetStatusText(int subControlIndex)
        {
            if ((subControlIndex >= 0) && subControlIndex < _standardControls.Count)
            {
                labelSubPanelDescription.Text = _standardControls[subControlIndex].Caption;
            }
            else
            {
                labelSubPanelDescription.Text = "";
            }
        }

        /// <summary>
        /// Internal method for removing all UserControls in respective Panel
        /// </summary>
        private void RemoveAllUserControls()
        {
            int iLast = this.Controls.Count - 1;
            for (int i = iLast; i > -1; i--)
            {

                if (this.Controls[i].GetType().BaseType.ToString() == "VelmeTro.WinCE.QVGACompactGUI.LASSubControlClass")
                {
                    ((LASSubControlClass)this.Controls[i]).Deactivate();
                    this.Controls[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Internal method for subscribing events
        /// </summary>
        void SubscribeEventhandlers()
        {
            if (Global.DemoMode)
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
            }
            else
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);

            }
        }

        void Instance_CultureChanged(object sender, EventArgs e)
        {
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }
        void Toolbar_Click(object sender, EventArgs e)
        {
            int index = bravozaHorizontalToolbar1.SelectedButtonIndex;
            SwitchToSubcontrol(index);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelSubPanelDescription = new System.Windows.Forms.Label();
            this.bravozaHorizontalToolbar1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // labelSubPanelDescription
            // 
            this.labelSubPanelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSubPanelDescription.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelSubPanelDescription.ForeColor = CurrentStyleAssemblyName.LineBackColor;
            this.labelSubPanelDescription.Location = new System.Drawing.Point(11, 20);
            this.labelSubPanelDescription.Name = "labelSubPanelDescription";
            this.labelSubPanelDescription.Size = new System.Drawing.Size(292, 25);
            this.labelSubPanelDescription.Text = "Setup";
            this.labelSubPanelDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // bravozaHorizontalToolbar1
            // 
            this.bravozaHorizontalToolbar1.AllowAllOff = false;
            this.bravozaHorizontalToolbar1.AutoSize = false;
            this.bravozaHorizontalToolbar1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaHorizontalToolbar1.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.bravozaHorizontalToolbar1.EnableRGBLine = false;
            this.bravozaHorizontalToolbar1.Location = new System.Drawing.Point(158, 6);
            this.bravozaHorizontalToolbar1.Name = "bravozaHorizontalToolbar1";
            this.bravozaHorizontalToolbar1.NoOfButtons = 4;
            this.bravozaHorizontalToolbar1.SelectedButtonIndex = -1;
            this.bravozaHorizontalToolbar1.Size = new System.Drawing.Size(380, 60);
            this.bravozaHorizontalToolbar1.TabIndex = 1;
            this.bravozaHorizontalToolbar1.Text = "bravozaHorizontalToolbar1";
            this.bravozaHorizontalToolbar1.Click += new System.EventHandler(this.Toolbar_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(11, 75);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(518, 2);
            this.panel1.Visible = false;
            // 
            // TabPage5Form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bravozaHorizontalToolbar1);
            this.Controls.Add(this.labelSubPanelDescription);
            this.Name = "TabPage5Form";
            this.Size = new System.Drawing.Size(540, 480);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
