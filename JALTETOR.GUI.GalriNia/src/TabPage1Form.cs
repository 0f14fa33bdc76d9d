/*
 * A tab page that hosts sub-controls and switches between them with a horizontal toolbar that has
 * one button per sub-control. BuildGUILayout adds the axis control and, with the memory function
 * or in demo mode, the memory control; each is built hidden and paired with two toolbar images. It
 * then sizes the toolbar to the button count and shows sub-control 0. _activeSubControlIndex links
 * the switching, activation and caption code. A toolbar click switches to the selected index, and
 * page activation is passed on only to the sub-control shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;

namespace JALTETOR.GUI.GalriNia
{
    /// <summary>
    /// The first page: the illumination axis (TabPage1_UserControl1) and, where the stand has a
    /// memory function, the memory positions (TabPage1_UserControl2), switched by the toolbar.
    /// </summary>
    public class TabPage1Form : LASSubControlClass, ITabPageForm
    {
        #region private members

        /// <summary>
        /// List position equals toolbar button index.
        /// </summary>
        private List<LASSubControlClass> _standardControls = new List<LASSubControlClass>();
        /// <summary>
        /// -1 means none is shown; every use is bounds-checked because it comes straight from the
        /// toolbar's selected index.
        /// </summary>
        private int _activeSubControlIndex = -1;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelSubPanelDescription;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar bravozaHorizontalToolbar1;

        #endregion

        #region constructor and destructor

        public TabPage1Form(IMainForm mainForm)
        {
            InitializeComponent();
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                labelSubPanelDescription.ForeColor = CurrentStyleAssemblyName.LineBackColor;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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

        public override void BuildGUILayout()
        {
            bravozaHorizontalToolbar1.ToolbarImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);
            // The designer sets two buttons, and resetting to zero lets AddSubControl's increments
            // make the count equal the list count, which is 1 or 2.
            bravozaHorizontalToolbar1.NoOfButtons = 0;

            AddSubControl(new TabPage1_UserControl1());
            if (Helper.IsMemoryFunctionSupported() || Global.DemoMode)
            {
                AddSubControl(new TabPage1_UserControl2());
            }

            // Toolbar item i shows the caption images of sub-control i.
            for (int i = 0; i < _standardControls.Count; i++)
            {
                // Images go in pairs, so sub-control 1 uses image 2 as standard and image 3 as
                // selected; this assumes the image list starts empty.
                bravozaHorizontalToolbar1.ToolbarImageList.Images.Add(_standardControls[i].CaptionImages.StandardImage);
                bravozaHorizontalToolbar1.ToolbarImageList.Images.Add(_standardControls[i].CaptionImages.SelectedImage);
                bravozaHorizontalToolbar1.Items[i].ImageIndex = i * 2;
                bravozaHorizontalToolbar1.Items[i].ImageIndexSelected = i * 2 + 1;
            }

            // Runs after all sub-controls are added, because the width depends on the final button
            // count.
            ResizeToolbar();
            ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
            // Index 0 is the axis control, which is always added.
            SwitchToSubcontrol(0);
        }

        public override void UpdateData()
        {
        }

        #endregion

        #region private methods

        private void AddSubControl(LASSubControlClass subControl)
        {
            // Incremented before the loop reads Items[i], so that each sub-control has its button.
            bravozaHorizontalToolbar1.NoOfButtons++;
            _standardControls.Add(subControl);
            subControl.Visible = false;
            // Built while hidden; only SwitchToSubcontrol makes it visible.
            subControl.BuildGUILayout();
            this.Controls.Add(subControl);
        }

        private void ResizeToolbar()
        {
            if (CurrentStyleAssemblyName.IsNewStyle)
            {
                // New style with two buttons gives a width of 149 and x = 531 - 149 = 382; the old
                // style gives 155 and x = 529 - 155 = 374. The label ends 5 px left of the
                // toolbar.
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

        protected override void ActivateSubControls()
        {
            // Only the sub-control shown is activated.
            if (_activeSubControlIndex >= 0 && _activeSubControlIndex < _standardControls.Count)
            {
                _standardControls[_activeSubControlIndex].Activate();
            }
        }

        protected override void DeactivateSubControls()
        {
            if (_activeSubControlIndex >= 0 && _activeSubControlIndex < _standardControls.Count)
            {
                _standardControls[_activeSubControlIndex].Deactivate();
            }
        }

        /// <summary>
        /// Shows sub-control subControlIndex at the bottom of the page; it is activated only while
        /// the page is.
        /// </summary>
        private void SwitchToSubcontrol(int subControlIndex)
        {
            // The previous sub-control is deactivated and hidden first, so at most one is visible
            // or active.
            if (_activeSubControlIndex >= 0 && _activeSubControlIndex < _standardControls.Count)
            {
                _standardControls[_activeSubControlIndex].Deactivate();
                _standardControls[_activeSubControlIndex].Visible = false;
            }

            _activeSubControlIndex = subControlIndex;
            // Keeps the toolbar highlight in step when the switch comes from code, as in
            // BuildGUILayout.
            bravozaHorizontalToolbar1.SelectedButtonIndex = subControlIndex;

            if (subControlIndex >= 0 && subControlIndex < _standardControls.Count)
            {
                // Aligned to the bottom of the page: with a height of 480 and a sub-control 300
                // high, y is 180.
                _standardControls[subControlIndex].Location = new Point(this.Left, this.Height - _standardControls[subControlIndex].Height);
                _standardControls[subControlIndex].Visible = true;
                // If the page is inactive, ActivateSubControls handles the index stored above.
                if (Activated)
                {
                    _standardControls[subControlIndex].Activate();
                }
            }
            SetStatusText(subControlIndex);
        }

        /// <summary>
        /// Sets the tabpage caption
        /// </summary>
        private void SetStatusText(int subControlIndex)
        {
            if ((subControlIndex >= 0) && subControlIndex < _standardControls.Count)
            {
                // The caption is read again on each call, so a culture change shows the new text.
                labelSubPanelDescription.Text = _standardControls[subControlIndex].Caption;
            }
            else
            {
                labelSubPanelDescription.Text = "";
            }
        }

        void Instance_CultureChanged(object sender, EventArgs e)
        {
            SetStatusText(_activeSubControlIndex);
        }

        void Toolbar_Click(object sender, EventArgs e)
        {
            // The toolbar has already updated SelectedButtonIndex to the button clicked.
            SwitchToSubcontrol(bravozaHorizontalToolbar1.SelectedButtonIndex);
        }

        #endregion

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.labelSubPanelDescription = new System.Windows.Forms.Label();
            this.bravozaHorizontalToolbar1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar();
            this.SuspendLayout();
            // 
            // labelSubPanelDescription
            // 
            this.labelSubPanelDescription.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelSubPanelDescription.ForeColor = CurrentStyleAssemblyName.LineBackColor;
            this.labelSubPanelDescription.Location = new System.Drawing.Point(11, 20);
            this.labelSubPanelDescription.Name = "labelSubPanelDescription";
            this.labelSubPanelDescription.Size = new System.Drawing.Size(292, 25);
            this.labelSubPanelDescription.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // bravozaHorizontalToolbar1
            // 
            this.bravozaHorizontalToolbar1.AllowAllOff = false;
            this.bravozaHorizontalToolbar1.AutoSize = false;
            this.bravozaHorizontalToolbar1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaHorizontalToolbar1.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.bravozaHorizontalToolbar1.EnableRGBLine = false;
            this.bravozaHorizontalToolbar1.Location = new System.Drawing.Point(386, 5);
            this.bravozaHorizontalToolbar1.Name = "bravozaHorizontalToolbar1";
            this.bravozaHorizontalToolbar1.NoOfButtons = 2;
            this.bravozaHorizontalToolbar1.SelectedButtonIndex = -1;
            this.bravozaHorizontalToolbar1.Size = new System.Drawing.Size(149, 68);
            this.bravozaHorizontalToolbar1.TabIndex = 1;
            this.bravozaHorizontalToolbar1.Click += new System.EventHandler(this.Toolbar_Click);
            // 
            // TabPage1Form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.bravozaHorizontalToolbar1);
            this.Controls.Add(this.labelSubPanelDescription);
            this.Name = "TabPage1Form";
            this.Size = new System.Drawing.Size(540, 480);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
