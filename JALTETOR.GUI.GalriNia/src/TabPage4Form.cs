/*
 * Builds a tab page that hosts up to three sub-panels, each created only when its Helper support
 * check passes or Global.DemoMode is set, with one toolbar button per panel. BuildGUILayout must
 * run after construction. It loads the toolbar icons in the same order the panels are created, so
 * panel i pairs with images 2i and 2i+1, and then shows the first panel. A toolbar click calls
 * SwitchSubControl, which hides and deactivates every sub-control child, activates the chosen one
 * and updates the status label. _iActiveSubControl is the shared index read by activation,
 * deactivation and the status text, and -1 means no panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.QVGACompactGUI;

using JALTETOR.GUI.GalriNia.TabPage4;


namespace JALTETOR.GUI.GalriNia
{
    public class TabPage4Form : LASSubControlClass, ITabPageForm
    {

        #region variable declarations
        /// <summary>
        /// Main form passed on to each sub-control's constructor.
        /// </summary>
        private IMainForm _theMainForm;
        /// <summary>
        /// Sub-controls in creation order; a list index is also the toolbar button index and the
        /// image-pair index.
        /// </summary>
        private List<LASSubControlClass> _subControls = new List<LASSubControlClass>();
        /// <summary>
        /// Index into _subControls of the shown panel, or -1 when none exist; every reader checks
        /// the range first.
        /// </summary>
        private int _iActiveSubControl;
        #endregion


        #region constructor

        public TabPage4Form(IMainForm mainForm)
        {
            // Required for Windows Form Designer support
            InitializeComponent();
            // In the old style the separator panel takes the line color instead of the designer's
            // black, matching the label.
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                label1.ForeColor = CurrentStyleAssemblyName.LineBackColor;
                panel1.BackColor = CurrentStyleAssemblyName.LineBackColor;
            }
            _theMainForm = mainForm;
        }
        #endregion

        #region overrides
        public override void BuildGUILayout()
        {
            Int32 iButtonIndex = -1;


            // Icons must be in the image list before the loop below assigns image indices.
            // LoadIcons uses the same conditions in the same order, so the image pairs line up
            // with the panels.
            this.LoadIcons();
            this.SubscribeEventhandlers();

            // Replaces the designer's count of 2 so it ends equal to the number of panels added;
            // for example, with only the stage supported it ends at 1.
            this.StageToolbar.NoOfButtons = 0;

       
            if (Helper.IsZDriveSupported() || Global.DemoMode)
            {
                this.StageToolbar.NoOfButtons++;
                iButtonIndex++;

                LASSubControlClass subCtrl = new TabPage4_SubControl1(_theMainForm);
                _subControls.Add(subCtrl);
                subCtrl.BuildGUILayout();
                subCtrl.Visible = false;
                this.Controls.Add(subCtrl);
            }

            if (Helper.IsStageSupported() || Global.DemoMode)
            {
                this.StageToolbar.NoOfButtons++;
                iButtonIndex++;

                LASSubControlClass subCtrl = new StageXYControl(_theMainForm);
                _subControls.Add(subCtrl);
                // Initial spot below the separator; SwitchSubControl moves a panel to the bottom
                // edge whenever it is shown.
                subCtrl.Location = new System.Drawing.Point(0, 88);
                subCtrl.BuildGUILayout();
                subCtrl.Visible = false;
                this.Controls.Add(subCtrl);
            }

            if (Helper.IsLEDAFSupported() || Global.DemoMode)
            {
                this.StageToolbar.NoOfButtons++;
                iButtonIndex++;

                LASSubControlClass subCtrl = new LED_AF(_theMainForm);
                _subControls.Add(subCtrl);
                subCtrl.Location = new System.Drawing.Point(0, 88);
                subCtrl.BuildGUILayout();
                subCtrl.Visible = false;
                this.Controls.Add(subCtrl);

                this.StageToolbar.Location = new System.Drawing.Point(120, 10);
            }

            // Must follow the panel blocks because the toolbar width is computed from the final
            // NoOfButtons.
            ResizeToolbar();

            // connect toolbar buttons with TabPage4SubControls 
            for (Int32 i = 0; i < _subControls.Count; i++)
            {
                // Button i shows image 2i normally and 2i+1 when selected; for example, the second
                // button uses images 2 and 3.
                this.StageToolbar.Items[i].ImageIndex = i * 2;
                this.StageToolbar.Items[i].ImageIndexSelected = i * 2 + 1;
            }

            // With no supported panel and no demo mode, -1 makes SwitchSubControl show nothing and
            // leave the label blank.
            if (_subControls.Count > 0)
                _iActiveSubControl = 0;
            else
                _iActiveSubControl = -1;

           this.SwitchSubControl(_iActiveSubControl);

           // SwitchSubControl already set the label while the strings were still empty, so the
           // strings are loaded here and the label is written again.
           LoadLocalizedStrings();
           SetLocalizedStrings();
        }


        protected override void ActivateSubControls()
        {
            // Does nothing for -1 or a stale index.
            if (_iActiveSubControl < 0 || _iActiveSubControl >= _subControls.Count) return;

            _subControls[_iActiveSubControl].Activate();
        }


        protected override void DeactivateSubControls()
        {
            if (_iActiveSubControl < 0 || _iActiveSubControl >= _subControls.Count) return;

            _subControls[_iActiveSubControl].Deactivate();
        }



        public override void UpdateData()
        {
            
        }

        #endregion


        #region private function
        /// <summary>
        /// Subscribes to culture changes on the shared ResourceManager so the status text follows
        /// language switches.
        /// </summary>
        private void SubscribeEventhandlers()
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


        private void SetLocalizedStrings()
        {
            SetStatusText(_iActiveSubControl);
        }


        private void LoadLocalizedStrings()
        {
            _sTextFocus = ResourceManager.Instance.GetString("TabPage4_TextFocus");
            _sTextStage = ResourceManager.Instance.GetString("TabPage4_TextStage");
        }


        private void LoadIcons()
        {
            // Icons are manifest resources in the assembly that defines BRAVOZA2TextLinesButton,
            // prefixed with the current style's assembly name so each style supplies its own set.
            Assembly myAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;
            Image img;

            this.StageToolbar.ToolbarImageList.ImageSize = new System.Drawing.Size(CurrentStyleAssemblyName.IconSize, CurrentStyleAssemblyName.IconSize);

            // Each included panel adds its normal image, then its selected image.
            if (Helper.IsZDriveSupported() || Global.DemoMode)
            {
                img = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".XYZToolbar_Icon1.png"));
                this.StageToolbar.ToolbarImageList.Images.Add(img);
                img = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".XYZToolbar_Icon1_selected.png"));
                this.StageToolbar.ToolbarImageList.Images.Add(img);
            }

            if (Helper.IsStageSupported() || Global.DemoMode)
            {
                img = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".XYZToolbar_Icon2.png"));
                this.StageToolbar.ToolbarImageList.Images.Add(img);
                img = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".XYZToolbar_Icon2_selected.png"));
                this.StageToolbar.ToolbarImageList.Images.Add(img);
            }

            if (Helper.IsLEDAFSupported() || Global.DemoMode)
            {
                img = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Z_AFC.png"));
                this.StageToolbar.ToolbarImageList.Images.Add(img);
                img = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Z_AFC_a.png"));
                this.StageToolbar.ToolbarImageList.Images.Add(img);
            }
        }

        /// <summary>
        /// Switches to the chosen subcontrol
        /// </summary>
        /// <param name="idx">index of the subcontrol, -1 hides all subcontrols</param>
        private void SwitchSubControl(Int32 idx)
        {
            // Hiding first leaves at most one panel visible; HideAllSubControls also deactivates
            // each one.
            this.HideAllSubControls();

            this._iActiveSubControl = idx;
            // Activation reads the new index, so the field must be set first.
            this.ActivateSubControls();

            if (idx >= 0)
            {
                // Bottom-aligns the panel: with the page height of 480 and a panel 200 high, its
                // top is at 280.
                this._subControls[idx].Location = new System.Drawing.Point(this.Left, this.Height - this._subControls[idx].Height);
                this._subControls[idx].Visible = true;
            }

            // Keeps the toolbar highlight in step with the shown panel, including -1.
            this.StageToolbar.SelectedButtonIndex = this._iActiveSubControl;

            this.SetStatusText(_iActiveSubControl);
        }


        /// <summary>
        /// Sets the statusbar according to the active subcontrol
        /// </summary>
        /// <param name="iActiveSubControl"></param>
        private void SetStatusText(int iActiveSubControl)
        {
            // Cleared first so an out-of-range index leaves the label blank.
            label1.Text = "";
            if (iActiveSubControl < 0 || iActiveSubControl >= _subControls.Count) return;
           
            // The stage and TabPage4_SubControl1 panels use the localized strings; any other panel
            // type, such as LED_AF, supplies its own Caption.
            if (_subControls[iActiveSubControl] is StageXYControl)
            {
                label1.Text = this._sTextStage;
            }
            else if (_subControls[iActiveSubControl] is TabPage4_SubControl1)
            {
                label1.Text = this._sTextFocus;
            }
            else
            {
                label1.Text = _subControls[iActiveSubControl].Caption;
            }
        }


        private void HideAllSubControls()
        {
            // Walks all children, matching only those whose direct base type has the full name of
            // LASSubControlClass, so the label, toolbar and separator are skipped.
            for (Int32 i = this.Controls.Count - 1; i >= 0; i--)
            {
                if (this.Controls[i].GetType().BaseType.ToString() == "VelmeTro.WinCE.QVGACompactGUI.LASSubControlClass")
                {
                    ((LASSubControlClass)this.Controls[i]).Deactivate();
                    if (this.Controls[i].Visible)
                    {
                        this.Controls[i].Visible = false;
                    }

                }
            }
        }


        private void ResizeToolbar()
        {
            if (CurrentStyleAssemblyName.IsNewStyle)
            {
                // Each button takes 74 pixels: three buttons in the new style give 3*74+1 = 223,
                // placed at x = 531-223 = 308, with the label ending 5 pixels left of it.
                StageToolbar.Size = new System.Drawing.Size(StageToolbar.NoOfButtons * 74 + 1, 68);
                StageToolbar.Location = new System.Drawing.Point(531 - StageToolbar.Width, 5);
                label1.Location = new System.Drawing.Point(StageToolbar.Left - label1.Width - 5, 22);
            }
            else
            {
                // The old style adds 6 more pixels of width and anchors the right edge at 529.
                StageToolbar.Size = new System.Drawing.Size(StageToolbar.NoOfButtons * 74 + 7, 72);
                StageToolbar.Location = new System.Drawing.Point(529 - StageToolbar.Width, 5);
                label1.Location = new System.Drawing.Point(StageToolbar.Left - label1.Width - 5, 27);
            }
        }
        #endregion


        #region events

        /// <summary>
        /// Reloads both strings and rewrites the label for the active panel.
        /// </summary>
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }


        /// <summary>
        /// Uses the toolbar's selected button index as the panel index, which relies on buttons and
        /// _subControls sharing one order.
        /// </summary>
        private void Toolbar_Click(object sender, EventArgs e)
        {
            this.SwitchSubControl(this.StageToolbar.SelectedButtonIndex);
        }


        #endregion

        /// <summary>
        /// Status texts for the stage and focus panels; empty until LoadLocalizedStrings runs.
        /// </summary>
        private string _sTextFocus = "";
        private string _sTextStage = "";


        #region very ugly stuff !?
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes designer components only on an explicit dispose, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;
        private Label label1;
        private BRAVOZAHorizontalToolbar StageToolbar;
        #endregion

        /// <summary>
        /// Designer layout; BuildGUILayout later overwrites the toolbar's button count, location
        /// and size.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.StageToolbar = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.label1.ForeColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.LineBackColor;
            this.label1.Location = new System.Drawing.Point(47, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(333, 25);
            this.label1.Text = "Stage";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // StageToolbar
            // 
            this.StageToolbar.AllowAllOff = false;
            this.StageToolbar.AutoSize = false;
            this.StageToolbar.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.StageToolbar.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.StageToolbar.EnableRGBLine = false;
            this.StageToolbar.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.StageToolbar.Location = new System.Drawing.Point(386, 8);
            this.StageToolbar.Name = "StageToolbar";
            this.StageToolbar.NoOfButtons = 2;
            this.StageToolbar.SelectedButtonIndex = -1;
            this.StageToolbar.Size = new System.Drawing.Size(158, 70);
            this.StageToolbar.TabIndex = 1;
            this.StageToolbar.Text = "bravozaHorizontalToolbar1";
            this.StageToolbar.Click += new System.EventHandler(this.Toolbar_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(11, 80);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(518, 2);
            // 
            // TabPage4Form
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.StageToolbar);
            this.Controls.Add(this.label1);
            this.Name = "TabPage4Form";
            this.Size = new System.Drawing.Size(540, 480);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Thin separator drawn under the toolbar and label.
        /// </summary>
        private Panel panel1;
    }
}
