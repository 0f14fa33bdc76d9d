/*
 * Tab page that shows the step and sync control at the top and a Z-drive control below it,
 * switching between a left and a right Z control to follow the microscope's selected sync mode.
 * BuildGUILayout maps the microscope, creates the sub-controls in a fixed list order and
 * subscribes to SelectedSyncModusChanged. UpdateData and that event both choose a list index and
 * call SwitchSubControlZDrive, which deactivates and hides the current entry before activating and
 * showing the new one. _iActiveSubControl records which entry is shown. In demo mode UpdateData
 * returns at once and the sync-mode event is not subscribed.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows.Forms;

using VelmeTro.WinCE.Interfaces;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.QVGACompactGUI;

using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;

namespace JALTETOR.GUI.Janus.TabPage3
{
    public class TabPage3FormJ : LASSubControlClass
    {
        readonly private IMainForm _theMainForm = null;

        private EHALMicroscope _theMicroscope;

        /// <summary>
        /// Filled once by CreateSubControls; the order it is filled in is the index every other
        /// method uses.
        /// </summary>
        private readonly List<LASSubControlClass> _subControls = new List<LASSubControlClass>();
        private LASSubControlClass controlZLeft = null;
        private LASSubControlClass controlZRight = null;

        /// <summary>
        /// List index of the sub-control currently shown below the step control; -1 means there is
        /// none.
        /// </summary>
        private int _iActiveSubControl;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel2;

        public TabPage3FormJ(IMainForm theMainForm)
        {
            InitializeComponent();

            // For the old style, the separator line moves down 5 pixels and takes the style's line
            // color.
            if (CurrentStyleAssemblyName.IsNewStyle == false)
            {
                panel2.Location = new Point(11, 85);
                panel2.BackColor = CurrentStyleAssemblyName.LineBackColor;
            }
            _theMainForm = theMainForm;
        }

        #region Public Methods
        public override void BuildGUILayout()
        {
            LoadIcons();

            LoadLocalizedStrings();
            SetLocalizedStrings();

            // The microscope must be mapped before CreateSubControls, which checks it to decide
            // whether to build the right Z control.
            InternalMapMicroscopeComponents();

            CreateSubControls();

            SubscribeEventhandlers();
        }

        public override void UpdateData()
        {
            if (Global.DemoMode)
                return;

            // UpdateZDrive picks the Z control first; then the step control, entry 0, is activated
            // and made visible as well.
            UpdateZDrive();
            ActivateStandardSubControls();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Each sub-control builds its own layout before it is added to Controls hidden.
        /// </summary>
        private void CreateSubControls()
        {
            LASSubControlClass controlStepMode = new StepsizeSyncModeControl(_theMainForm, true);

            _subControls.Add(controlStepMode);

            controlStepMode.BuildGUILayout();
            controlStepMode.Visible = false;
            Controls.Add(controlStepMode);

            controlZLeft = new TabPage3_ZControlJ(_theMainForm);
            _subControls.Add(controlZLeft);
            controlZLeft.BuildGUILayout();
            controlZLeft.Visible = false;
            Controls.Add(controlZLeft);

            // List order is fixed: 0 step/sync control, 1 left Z drive, 2 right Z drive; other
            // methods index it directly.
            if (_theMicroscope != null)//construct the second Z drive
            {
                // The flag is set only while the second Z control builds, so it binds to the right
                // drive; it is cleared again so later controls see the left side.
                _theMicroscope.IsRightFSCSide = true;
                controlZRight = new TabPage3_ZControlJ(_theMainForm);
                _subControls.Add(controlZRight);//add right Z-drive
                controlZRight.BuildGUILayout();
                controlZRight.Visible = false;
                Controls.Add(controlZRight);
                _theMicroscope.IsRightFSCSide = false;
            }
            //always create Z-Drive for demo mode
            if (Global.DemoMode)
            {
                controlZRight = new TabPage3_ZControlJ(_theMainForm);
                _subControls.Add(controlZRight);
                controlZRight.BuildGUILayout();
                controlZLeft.Visible = false;
                Controls.Add(controlZRight);
                controlStepMode.Visible = true;
            }
            // The step control sits at this page's own Left and Top, and the Z controls start 7
            // pixels below its height.
            _subControls[0].Location = new Point(this.Left, this.Top);
            // Both Z controls sit in the same place below the step control; only one is visible at
            // a time.
            _subControls[1].Location = new Point(this.Left, controlStepMode.Height+7);
            if (_subControls.Count > 2)
                _subControls[2].Location = new Point(this.Left, controlStepMode.Height+7);

            // The list always holds at least the step control and the left Z control here, so
            // index 1 is chosen.
            if (_subControls.Count > 0)
                _iActiveSubControl = 1;
            else
                _iActiveSubControl = -1;
        }
        /// <summary>
        /// Activates only the current Z entry; an index outside the list is ignored.
        /// </summary>
        protected override void ActivateSubControls()
        {
            if (_iActiveSubControl < 0 || _iActiveSubControl >= _subControls.Count)
                return;

            _subControls[_iActiveSubControl].Activate();
        }

        private void SwitchSubControlZDrive(int idx)
        {
            // Assumes _iActiveSubControl and idx are valid list indices; a right-only switch needs
            // the list to hold index 2.
            _subControls[_iActiveSubControl].Deactivate();
            _subControls[_iActiveSubControl].Visible = false;

            _iActiveSubControl = idx;

            _subControls[_iActiveSubControl].Activate();
            _subControls[_iActiveSubControl].Visible = true;
        }

        /// <summary>
        /// The index check only makes sure some entry exists; entry 0 is the one activated,
        /// whatever the index is.
        /// </summary>
        private void ActivateStandardSubControls()
        {
            if (_iActiveSubControl < 0 || _iActiveSubControl >= _subControls.Count)
                return;

            //StepsizeControlClass (_subControls[0]) has to update too
            _subControls[0].Activate();
            _subControls[0].Visible = true;
        }


        /// <summary>
        /// Example: Right selects index 2. With None, SwitchSubControlZDrive(0) hides the Z control
        /// and makes the step control the active entry.
        /// </summary>
        private void UpdateZDrive()
        {
            if (_theMicroscope != null)
            {
                int iSelectSubControl = 0;

                // Left and Both show the left Z drive; None also falls back to index 0, the
                // step/sync control.
                switch (_theMicroscope.SelectedSyncModus)
                {
                    case SyncModus.Left:
                        iSelectSubControl = 1;
                        break;
                    case SyncModus.Both:
                        iSelectSubControl = 1;
                        break;
                    case SyncModus.Right:
                        iSelectSubControl = 2;
                        break;
                    default:
                        break;
                }

                SwitchSubControlZDrive(iSelectSubControl);
            }
        }

        private void LoadIcons()
        {
        }
       
        private void InternalMapMicroscopeComponents()
        {
            // The "as" cast leaves the field null when the HAL's microscope is not an
            // EHALMicroscope, which skips the right Z control and the sync-mode subscription.
            _theMicroscope = Global.theHAL.Microscope as EHALMicroscope;
        }

        private void SubscribeEventhandlers()
        {
            if (Global.DemoMode)
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
                return;
            }

            ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);

            if (_theMicroscope != null)
            {
                _theMicroscope.SelectedSyncModusChanged += new EventHandler(Microscope_SelectedSyncModusChanged);
            }
        }

        private void SetLocalizedStrings()
        {
        }
        private void LoadLocalizedStrings()
        {
        }
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }
        /// <summary>
        /// The handler runs again on the UI thread through InvokeSelf, and the mode is checked
        /// there before the Z control is switched.
        /// </summary>
        private void Microscope_SelectedSyncModusChanged(object sender, EventArgs e)
        {
            if (this.Activated)
            {
                if (InvokeSelf(new EventHandler(Microscope_SelectedSyncModusChanged)))
                    return;

                // Only right-only mode shows the right Z drive; every other mode shows the left
                // one.
                if (_theMicroscope.SelectedSyncModus == SyncModus.Right)
                {
                    SwitchSubControlZDrive(2);
                }
                else
                {
                    SwitchSubControlZDrive(1);
                }
            }
        }
        #endregion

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
            this.panel2 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Location = new System.Drawing.Point(11, 80);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(518, 2);
            // 
            // TabPage3FormJ
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.panel2);
            this.Name = "TabPage3FormJ";
            this.Size = new System.Drawing.Size(540, 480);
            this.ResumeLayout(false);

        }
    }
}
