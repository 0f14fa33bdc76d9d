/*
 * Builds a setup page whose toolbar buttons each select one subcontrol, with that subcontrol's
 * caption shown in a label beside the toolbar. BuildGUILayout fills _standardControls and the
 * toolbar in step, so a toolbar button index is also a list index; controls and buttons are
 * created only in demo mode or with an external display. SwitchToSubcontrol hides every
 * subcontrol, then places, activates and labels the chosen one. The toolbar click, page activation
 * and the initial build all go through it, sharing the index kept in _activeSubControlIndex, where
 * -1 means none.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.Embedded;
using JALTETOR.GUI.Janus.TabPage5;
using VelmeTro.Embedded.Hal;

namespace JALTETOR.GUI.Janus
{
    /// <summary>
    ///     Setup page with scene control, FSC settings
    ///     and FSC parcentricity
    /// </summary>
    public class TabPage5FormJ : LASSubControlClass, ITabPageForm
    {
        # region - Field

        /// <summary>
        /// Index i here matches toolbar button i; entries are only ever added.
        /// </summary>
        private List<LASSubControlClass> _standardControls = new List<LASSubControlClass>();
        private IMainForm _theMainForm;
        /// <summary>
        /// Index of the shown subcontrol, -1 for none; it holds its default 0 until BuildGUILayout
        /// sets it.
        /// </summary>
        private int _activeSubControlIndex;

        /// <summary>
        /// Outside demo mode, both stages must exist for the parcentricity control to be added.
        /// </summary>
        private Stage _theStageLeft;
        private Stage _theStageRight;
        private EHALMicroscope _theMicroscope;

        # endregion

        # region - Constructor
        /// <summary>
        /// TabPage5FormJ Constructor
        /// </summary>
        public TabPage5FormJ( IMainForm mainForm )
        {
            InitializeComponent();
            
            # region - AP new Style
            // The old style moves the divider up to y = 80, recolours it, and lowers the caption
            // label to y = 27.
            if (VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle == false)
            { 
                this.panel1.Location = new System.Drawing.Point(11, 80);
                this.panel1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.LineBackColor;
                this.labelSubPanelDescription.Location = new System.Drawing.Point(4, 27);
            }
            # endregion

            _theMainForm = mainForm;
         } 
        # endregion

        # region - Methods

        public override void BuildGUILayout()
        {
            // Stages must be mapped before the toolbar is filled, since they decide whether the
            // parcentricity control is added.
            InternalMapMicroscopeComponents();
            LoadIcons();
            LoadLocalizedStrings();


            // Replaces the designer's five buttons with none; each control added below adds
            // exactly one button.
            this.bravozaHorizontalToolbar1.NoOfButtons = 0;
            bravozaHorizontalToolbar1.SelectedButtonIndex = -1;

            if (VelmeTro.WinCE.HelperClasses.Global.DemoMode == true ||
                Helper.IsExternalDisplay() == true)
            {
                // ==> Always load scene control (alternative to color tracking calibration on Software-Image-Analysis)
                int lTempIndex = this.bravozaHorizontalToolbar1.NoOfButtons;
                this.bravozaHorizontalToolbar1.NoOfButtons++;

                GalriNia.TabPage5.TabPage5_UserControl4 tabpage5_UserControl4J = new GalriNia.TabPage5.TabPage5_UserControl4(_theMainForm);
                _standardControls.Add(tabpage5_UserControl4J);
                // Hidden before its layout is built, so it only appears through
                // SwitchToSubcontrol.
                tabpage5_UserControl4J.Visible = false;
                tabpage5_UserControl4J.BuildGUILayout();
                Controls.Add(_standardControls[lTempIndex]);
                // <==

                // ==> Always load FSC settings (Übertragung vom einen auf andere ScHalterseite)
                lTempIndex = this.bravozaHorizontalToolbar1.NoOfButtons;
                this.bravozaHorizontalToolbar1.NoOfButtons++;

                TabPage5_FSCSettings FSCSettings = new TabPage5_FSCSettings(_theMainForm);
                _standardControls.Add(FSCSettings);
                FSCSettings.Visible = false;
                FSCSettings.BuildGUILayout();
                Controls.Add(_standardControls[lTempIndex]);
                // <==

                if (((_theStageLeft != null) && (_theStageRight != null)) ||
                     (Global.DemoMode == true))
                {
                    // ==> FSC - Parzentrizität 10x Objektiv
                    lTempIndex = this.bravozaHorizontalToolbar1.NoOfButtons;
                    this.bravozaHorizontalToolbar1.NoOfButtons++;

                    TabPage5_FSCParzentrizitaet fscParzentrizitaet = new TabPage5_FSCParzentrizitaet(_theMainForm);
                    _standardControls.Add(fscParzentrizitaet);
                    fscParzentrizitaet.Visible = false;
                    fscParzentrizitaet.BuildGUILayout();
                    Controls.Add(_standardControls[lTempIndex]);
                    // <==
                } 

                // ==> toolbar settings
                for (int i = 0; i < this.bravozaHorizontalToolbar1.Items.Count; i++)
                {
                    bravozaHorizontalToolbar1.ToolbarImageList.Images.Add(_standardControls[i].CaptionImages.StandardImage);
                    bravozaHorizontalToolbar1.ToolbarImageList.Images.Add(_standardControls[i].CaptionImages.SelectedImage);
                    bravozaHorizontalToolbar1.ToolbarImageList.Images.Add(_standardControls[i].CaptionImages.DisabledImage);
                    bravozaHorizontalToolbar1.Items[i].Position = i;
                    bravozaHorizontalToolbar1.Items[i].ImageIndex = i*3;
                    bravozaHorizontalToolbar1.Items[i].ImageIndexSelected = (i * 3) + 1;
                }
            }

            SubscribeEventhandlers();

            // The && keeps Items from being read when no control exists; _activeSubControlIndex
            // still holds its initial 0 here, so the test looks at the first button's Position.
            if ((_standardControls.Count > 0) && 
                 (this.bravozaHorizontalToolbar1.Items[_activeSubControlIndex].Position < 1000))
            {
                this.bravozaHorizontalToolbar1.SelectedButtonIndex = 0;
                // Reset to -1 so that SwitchToSubcontrol(0) does not stop at its equal-index
                // check.
                _activeSubControlIndex = -1;
                SwitchToSubcontrol(0);
            }
            else
            {
                // With -1 both stored and passed, SwitchToSubcontrol returns at once and no
                // subcontrol is shown.
                this._activeSubControlIndex = -1;
                this.bravozaHorizontalToolbar1.SelectedButtonIndex = -1;
                SwitchToSubcontrol(_activeSubControlIndex);
            }

            SetLocalizedStrings();

            # region - AP new Style
            // Runs last so the width uses the final button count.
            this.ResizeToolbar();
            # endregion
        }

        private void ResizeToolbar()
        {
            # region - AP new Style
            if (VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle == true)
            { 
                // Each button takes 74 px; the toolbar's right edge is pinned at x = 531 and the
                // label ends 5 px left of the toolbar, e.g. three buttons give a 223 px toolbar
                // starting at x = 308.
                this.bravozaHorizontalToolbar1.Size = new System.Drawing.Size(this.bravozaHorizontalToolbar1.NoOfButtons * 74 + 1, 68);
                this.bravozaHorizontalToolbar1.Location = new System.Drawing.Point(531 - this.bravozaHorizontalToolbar1.Width, 5);
                this.labelSubPanelDescription.Location = new System.Drawing.Point(this.bravozaHorizontalToolbar1.Left - this.labelSubPanelDescription.Width - 5, 22);
            }
            else
            {
                // The old style adds 6 px more width and 4 px more height, pins the right edge at
                // x = 529 and puts the label at y = 27.
                this.bravozaHorizontalToolbar1.Size = new System.Drawing.Size(this.bravozaHorizontalToolbar1.NoOfButtons * 74 + 7, 72);
                this.bravozaHorizontalToolbar1.Location = new System.Drawing.Point(529 - this.bravozaHorizontalToolbar1.Width, 5);
                this.labelSubPanelDescription.Location = new System.Drawing.Point(this.bravozaHorizontalToolbar1.Left - this.labelSubPanelDescription.Width - 5, 27);
            }
            # endregion
        }

        public override void Activate()
        {
            base.Activate();
            SwitchToSubcontrol(_activeSubControlIndex);
        }

        public override void Deactivate()
        {
            base.Deactivate();
            // DeactivateSubcontrol does nothing for -1 or any other out-of-range index.
            DeactivateSubcontrol(_activeSubControlIndex);        
        }

        public override void UpdateData()
        {
        }

        #region - InternalMethods
        private void InternalMapMicroscopeComponents()
        {
            _theMicroscope = VelmeTro.WinCE.HelperClasses.Global.theHAL.Microscope;
            if (_theMicroscope != null)
            {
                // Both stay null without a microscope, which keeps the parcentricity control out
                // unless demo mode is on.
                _theStageLeft  = _theMicroscope.Stage;
                _theStageRight = _theMicroscope.StageRight;
            }
        } 
        #endregion

        #region - Localization
        private void SetLocalizedStrings()
        {
            // Shows the active subcontrol's caption, or clears the label when none is active.
            SetStatusText(_activeSubControlIndex); 
        }

        private void LoadLocalizedStrings()
        {    
        } 
        #endregion

        #region - Icons

        private void LoadIcons()
        {
            // Sets the toolbar image size to the style's square icon size before BuildGUILayout
            // appends any image.
            this.bravozaHorizontalToolbar1.ToolbarImageList.ImageSize = new System.Drawing.Size(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IconSize, VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IconSize); 
        }

        #endregion

        private void DeactivateSubcontrol(int subControlIndex)
        {
            if ((subControlIndex >= 0) && (subControlIndex < _standardControls.Count))
            {
                _standardControls[subControlIndex].Deactivate();
            }
        }

        private void ActivateSubcontrol(int subControlIndex)
        {
            if ((subControlIndex >= 0) && (subControlIndex < _standardControls.Count))
            {
                _standardControls[subControlIndex].Activate();
            }
        }

        private void SwitchToSubcontrol(int subControlIndex)
        {
            // Selecting the already active index does nothing; callers that need a fresh switch
            // set the index to -1 first.
            if (_activeSubControlIndex == subControlIndex) return;

            // Every subcontrol is hidden before the bound check, so an invalid index leaves none
            // shown.
            RemoveAllUserControls();
            if ((subControlIndex < 0)||(subControlIndex >= _standardControls.Count))
            {
                return;
            }
            else
            {
                _activeSubControlIndex = subControlIndex;

                if ((subControlIndex >= 0) && (subControlIndex < _standardControls.Count))
                {
                    // Bottom-aligns the control on the page: e.g. a 400 px high control on the 480
                    // px page lands at y = 80.
                    this._standardControls[subControlIndex].Location = new System.Drawing.Point(this.Left, this.Height - _standardControls[subControlIndex].Height);
                    ((LASSubControlClass)_standardControls[subControlIndex]).Visible = true;
                }

                ActivateSubcontrol(subControlIndex);
                SetStatusText(subControlIndex);
            }
        }

        private void SetStatusText(int subControlIndex)
        {
            if ((subControlIndex >= 0) && (subControlIndex < _standardControls.Count))
            {
                // The label text comes from the subcontrol's Caption, so it follows whatever that
                // subcontrol reports.
                labelSubPanelDescription.Text = _standardControls[subControlIndex].Caption;
            }
            else
            {
                labelSubPanelDescription.Text = "";
            }
        }

        private void RemoveAllUserControls()
        {
            // Runs backwards over Controls, but it only deactivates and hides, leaving every
            // control in the collection.
            for (int j = this.Controls.Count - 1; j > -1; j--)
            {
                // Matches the name of the immediate base type, so only controls deriving directly
                // from LASSubControlClass are affected; the panel and label are skipped.
                if (this.Controls[j].GetType().BaseType.ToString() == "VelmeTro.WinCE.QVGACompactGUI.LASSubControlClass")
                {
                    (this.Controls[j] as LASSubControlClass).Deactivate();
                    this.Controls[j].Visible = false;
                }
            }
        }

        #region - EventHandler
        private void SubscribeEventhandlers()
        {
            // Both branches subscribe to the resource manager's culture event; only outside demo
            // mode is the global culture event subscribed as well.
            if (VelmeTro.WinCE.HelperClasses.Global.DemoMode == true)
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
            }
            else
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
                Global.CultureChanged += new EventHandler(Global_CultureChanged);
            }
        }

        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            LoadLocalizedStrings();
            SetLocalizedStrings();
            SetLocalizedStrings();
        }

        private void Global_CultureChanged(object sender, EventArgs e)
        {
            SetLocalizedStrings();
        }

        private void Toolbar_Click(object sender, EventArgs e)
        {
            // Uses the selected button index as the list index, which relies on button i having
            // been built for control i.
            int lSubControlIndex = this.bravozaHorizontalToolbar1.SelectedButtonIndex;
            SwitchToSubcontrol(lSubControlIndex);
        }
        #endregion

        # endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelSubPanelDescription;
        private BRAVOZAHorizontalToolbar bravozaHorizontalToolbar1;
        private System.Windows.Forms.Panel panel1;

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

        private void InitializeComponent()
        {
            this.labelSubPanelDescription = new System.Windows.Forms.Label();
            this.bravozaHorizontalToolbar1 = new BRAVOZAHorizontalToolbar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // labelSubPanelDescription
            // 
            this.labelSubPanelDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSubPanelDescription.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelSubPanelDescription.ForeColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.LineBackColor;
            this.labelSubPanelDescription.Location = new System.Drawing.Point(4, 22);
            this.labelSubPanelDescription.Name = "labelSubPanelDescription";
            this.labelSubPanelDescription.Size = new System.Drawing.Size(292, 28);
            this.labelSubPanelDescription.Text = "Setup";
            this.labelSubPanelDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // bravozaHorizontalToolbar1
            // 
            this.bravozaHorizontalToolbar1.AllowAllOff = false;
            this.bravozaHorizontalToolbar1.AutoSize = false;
            this.bravozaHorizontalToolbar1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaHorizontalToolbar1.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.bravozaHorizontalToolbar1.EnableRGBLine = false;
            this.bravozaHorizontalToolbar1.Location = new System.Drawing.Point(158, 5);
            this.bravozaHorizontalToolbar1.Name = "bravozaHorizontalToolbar1";
            this.bravozaHorizontalToolbar1.NoOfButtons = 5;
            this.bravozaHorizontalToolbar1.SelectedButtonIndex = -1;
            this.bravozaHorizontalToolbar1.Size = new System.Drawing.Size(380, 72);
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
            // 
            // TabPage5FormJ
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.bravozaHorizontalToolbar1);
            this.Controls.Add(this.labelSubPanelDescription);
            this.Name = "TabPage5FormJ";
            this.Size = new System.Drawing.Size(540, 480);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
