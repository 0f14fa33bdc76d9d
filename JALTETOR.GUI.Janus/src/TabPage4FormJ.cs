/*
 * Builds a stage page from several subcontrols and shows the one that matches the microscope's
 * selected sync mode. BuildGUILayout must run first: it reads the microscope from the global HAL,
 * then subscribes to the microscope's sync-mode event, then creates the controls, and both later
 * steps depend on that microscope reference. The subcontrols sit in _subControls in a fixed order
 * (step-size control, left XY, right XY when built, sync XY). UpdateData and the sync-mode handler
 * choose among them by that index. SwitchSubControlStage deactivates and hides the current entry
 * before it activates and shows the next one.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.Embedded.Hal;
using VelmeTro.WinCE.HelperClasses;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.Embedded;
using VelmeTro;


namespace JALTETOR.GUI.Janus
{
    /// <summary>
    ///     Page with all functions for stage (Sync Mode), 
    ///     but without button for calibration
    /// </summary>
    public class TabPage4FormJ : LASSubControlClass, ITabPageForm
    {
        # region - Field

        /// <summary>
        /// Main form handed to every subcontrol built in CreateSubControls.
        /// </summary>
        private IMainForm _theMainForm;
        /// <summary>
        /// The order fixes the indices used by UpdateStage and the sync-mode handler: 0 step-size,
        /// 1 left, 2 right, 3 sync; when no right control is built, the sync control falls to index
        /// 2.
        /// </summary>
        private readonly List<LASSubControlClass> _subControls = new List<LASSubControlClass>();

        /// <summary>
        /// This variable contains the used MicroscopeClass.
        /// </summary>
        private EHALMicroscope _theMicroscope;

        // => buttons and subcontrols
        private LASSubControlClass control;
        private LASSubControlClass controlXYLeft;
        private LASSubControlClass controlXYRight;
        /// <summary>
        /// Index into _subControls of the shown stage control; CreateSubControls sets it to 1, the
        /// left XY control.
        /// </summary>
        private int _iActiveSubControl;
        private TabPage4.StageXYControl controlXYSync;
        # endregion

        # region - Constructor
        /// <summary>
        /// TabPage4FormJ Konstruktor
        /// </summary>
        /// <param name="mainForm"></param>
        public TabPage4FormJ( IMainForm mainForm )
        {
            InitializeComponent();

            # region - AP new Style
            // The old style keeps the designer's divider line but recolours it and moves it to
            // (10, 90) at 520 px wide.
            if (VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle == false)
            { 
                this.panel1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.LineBackColor;
                this.panel1.Location = new System.Drawing.Point(10, 90);
                this.panel1.Size = new System.Drawing.Size(520, 2);
            }
            # endregion

            _theMainForm = mainForm;
          } 
        # endregion

        # region - Methods

        /// <summary>
        /// BuildGUILayout IHMITabPageForm
        /// </summary>
        public override void BuildGUILayout()
        {
            // The microscope must be mapped before the other two calls, since both skip
            // microscope-dependent work when it is null.
            InternalMapMicroscopesComponents();
            SubscribeEventhandlers();
            CreateSubControls();            
        }

        /// <summary>
        /// Update the information of the user control
        /// </summary>
        public override void UpdateData()
        {
            // Without a microscope there is no sync mode to read, so nothing is switched or shown.
            if (_theMicroscope == null) return;

            // UpdateStage switches the XY control first; the step-size control at index 0 is then
            // activated as well.
            UpdateStage();
            // --- for StageXY - Control

            ActivateStandardSubControls();
            // --- for StageXY - Control
        }

        /// <summary>
        /// integrate all subcontrols in the content area
        /// </summary>
        private void CreateSubControls()
        {
            // Each subcontrol is built while hidden and then added, so nothing shows until a
            // switch or demo mode makes it visible.
            control = new JALTETOR.GUI.Janus.TabPage3.StepsizeSyncModeControl(_theMainForm, false);
            _subControls.Add(control);
            control.BuildGUILayout();
            control.Visible = false;
            Controls.Add(control);

            // Steps for StageXY - Control
            controlXYLeft = new JALTETOR.GUI.Janus.TabPage4.StageXYControl(_theMainForm, SyncModus.Left);
            _subControls.Add(controlXYLeft);
            controlXYLeft.BuildGUILayout();
            controlXYLeft.Visible = false;
            Controls.Add(controlXYLeft);
            if (_theMicroscope != null)
            {
                // IsRightFSCSide is true only while the right control is created and built, and
                // returns to false afterwards.
                _theMicroscope.IsRightFSCSide = true;
                controlXYRight = new JALTETOR.GUI.Janus.TabPage4.StageXYControl(_theMainForm, SyncModus.Right);
                _subControls.Add(controlXYRight);
                controlXYRight.BuildGUILayout();
                controlXYRight.Visible = false;
                Controls.Add(controlXYRight);
                _theMicroscope.IsRightFSCSide = false;
            }
            if (VelmeTro.WinCE.HelperClasses.Global.DemoMode == true)
            {
                // In demo mode the right control is added here only when no microscope built it
                // above, so the sync control stays at index 3.
                if (_theMicroscope == null)
                {
                    controlXYRight = new JALTETOR.GUI.Janus.TabPage4.StageXYControl(_theMainForm, SyncModus.Right);
                    _subControls.Add(controlXYRight);
                    controlXYRight.BuildGUILayout();
                    controlXYRight.Visible = false;
                    Controls.Add(controlXYRight);
                }
                // In demo mode the step-size and right controls are made visible at once, without
                // any sync-mode switch.
                control.Visible = true;
                controlXYRight.Visible = true;
            }

            controlXYSync = new JALTETOR.GUI.Janus.TabPage4.StageXYControl(_theMainForm, SyncModus.Both);
            _subControls.Add(controlXYSync);
            controlXYSync.BuildGUILayout();
            controlXYSync.Visible = false;
            Controls.Add(controlXYSync);
            // STEP 2

            _subControls[0].Location = new System.Drawing.Point(Left, Top);
            // The step-size control sits at the page's own Left/Top; every other control is
            // stacked at one spot 7 px below the step-size control's height, e.g. a 60 px high
            // step-size control puts them at y = 67.
            for (int i = 1; i < _subControls.Count; i++)
            {
                _subControls[i].Location = new System.Drawing.Point(Left, control.Height+7);
            }
            
            // At least three controls have been added unconditionally by now, so index 1, the left
            // XY control, becomes the active one.
            if (_subControls.Count > 0) 
                _iActiveSubControl = 1; 
            else 
                _iActiveSubControl = -1;
        }

        /// <summary>
        /// Activate Methode aufrufen, wenn SubControlClass aktiv ist
        /// </summary>
        protected override void ActivateSubControls()
        {            
                // Ignores an index outside the list, such as -1.
                if (_iActiveSubControl < 0 || _iActiveSubControl >= _subControls.Count) return;
                _subControls[_iActiveSubControl].Activate();            
        }

        /// <summary>
        /// wechselt am Stage die SubControlClass
        /// </summary>
        /// <param name="idx"></param>
        private void SwitchSubControlStage(int idx)
        {
            // Neither index is range-checked here: both the current and the requested index must
            // already be valid positions in _subControls.
            _subControls[_iActiveSubControl].Deactivate();
                _subControls[_iActiveSubControl].Visible = false;                            
                _iActiveSubControl = idx;                            
                _subControls[_iActiveSubControl].Activate();
                _subControls[_iActiveSubControl].Visible = true;            
        }

        # region - EventHandlers

        private void SubscribeEventhandlers()
        {
            // The sync-mode event is subscribed only outside demo mode and only when a microscope
            // exists; demo mode subscribes just the culture event, whose handler is empty.
            if (VelmeTro.WinCE.HelperClasses.Global.DemoMode == true)
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
            }
            else
        {
                if (_theMicroscope != null)
                {
                    _theMicroscope.SelectedSyncModusChanged += new EventHandler(Microscope_SelectedSyncModusChanged);
                }
            }
        }

        /// <summary>
        /// Update links for StageControlSyncMode
        /// </summary>
        private void UpdateStage()
        {
            // A mode outside the three cases leaves index 0 and switches to the step-size control;
            // e.g. Right maps to 2 and Both to 3.
            int index = 0;
            switch (_theMicroscope.SelectedSyncModus)
            {
                case SyncModus.Left:
                    index = 1;
                    break;
                case SyncModus.Both:
                    index = 3;
                    break;
                case SyncModus.Right:
                    index = 2;
                    break;
            }
            SwitchSubControlStage(index);
       }

        /// <summary>
        /// Activate standard subcontrols and icons, not the stepsize sync mode!
        /// </summary>
        private void ActivateStandardSubControls()
        {
            // Guards on the active index but always shows entry 0, the step-size control, next to
            // whatever XY control is active.
            if (_iActiveSubControl < 0 || _iActiveSubControl >= _subControls.Count) return;
            _subControls[0].Activate();
            _subControls[0].Visible = true;
        }


        /// <summary>
        /// Eventhandler Microscope_SelectedSyncModusChanged
        /// </summary>
        private void Microscope_SelectedSyncModusChanged(object sender, EventArgs e)
        {
            // Ignored unless the page is activated; UpdateData's call to UpdateStage reads the
            // same mode from the microscope.
            if (Activated)
            {
            // The handler passes itself to InvokeSelf; when that returns true this call ends, so
            // the switch runs only in the call where it returns false.
            if (InvokeSelf(new EventHandler(Microscope_SelectedSyncModusChanged), new object[] { })) return;

            // Same mapping as UpdateStage, except that an unknown mode switches nothing.
            switch (_theMicroscope.SelectedSyncModus)
            {
                case SyncModus.Left:
                    SwitchSubControlStage(1);
                    break;
                case SyncModus.Right:
                    SwitchSubControlStage(2);
                    break;
                case SyncModus.Both:
                    SwitchSubControlStage(3);
                    break;
            }
        } 
        }

        private void InternalMapMicroscopesComponents()
        {
            // May be null; UpdateData, SubscribeEventhandlers and CreateSubControls check for that
            // before using it.
            _theMicroscope = VelmeTro.WinCE.HelperClasses.Global.theHAL.Microscope;
        }

        private void Instance_CultureChanged(object sender, EventArgs e)
        {
        }

        # endregion

        # endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the subcontrols are in Controls and go
            // through base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(11, 97);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(518, 2);
            // 
            // TabPage4FormJ
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.panel1);
            this.Name = "TabPage4FormJ";
            this.Size = new System.Drawing.Size(540, 480);
            this.ResumeLayout(false);
        }

        #endregion

    }
}
