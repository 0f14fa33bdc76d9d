/*
 * Shows and sets the shared nosepiece step size and the left, both or right stage selection of a
 * dual-stage microscope. BuildGUILayout maps the hardware units from the global HAL, loads the
 * toolbar icons, subscribes to culture and hardware events, then reads the current mode. Hardware
 * reports come in through SyncMode_Changed and the nosepiece step handlers, which move to the UI
 * thread and then refresh the toolbar and counter. User input goes the other way, from
 * SyncModeToolbar_Click and the counter events into SetSyncMode and SetStepSize. SimuXYZ cannot
 * tell left-only from right-only, so _isRightStageSelected and the microscope's SelectedSyncModus
 * carry that distinction between calls.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

using VelmeTro.WinCE;
using VelmeTro.WinCE.Interfaces;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.QVGACompactGUI;

using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;

namespace JALTETOR.GUI.Janus.TabPage3
{
    /// <summary>
    /// Toolbar to pick left, both or right stage, plus a counter for the nosepiece step size, kept
    /// in step with the hardware.
    /// </summary>
    public class StepsizeSyncModeControl : LASSubControlClass
    {
        /// <summary>
        /// Its DataValue mirrors the shown step size, and its increase and decrease events send
        /// that value to both nosepieces.
        /// </summary>
        private BRAVOZACounterLargeButton StepSizeCounterButton;

        private IMainForm _theMainForm = null;
        private bool _zStageParent;

        /// <summary>
        /// Taken from the global HAL in InternalMapMicroscopeComponents and stays null until
        /// BuildGUILayout runs; every unit field below is read from it.
        /// </summary>
        private EHALMicroscope _theMicroscope;
        /// <summary>
        /// Owns the SimuXYZ value. When it is null, the toolbar stays hidden outside demo mode and
        /// UpdateSyncMode returns at once.
        /// </summary>
        private Simultanfunction _theSimultanfunction = null;
        /// <summary>
        /// Filled with an "as" cast, so a nosepiece of another type leaves the field null and its
        /// events are never subscribed.
        /// </summary>
        private NosepieceJanus _theNosepieceLeft = null;
        private NosepieceJanus _theNosepieceRight = null;
        private ZDrive _theZDriveRight = null;
        private ZDrive _theZDriveLeft = null;
        private Stage _theStageLeft = null;
        private Stage _theStageRight = null;
        /// <summary>
        /// Buttons 0, 1 and 2 stand for Left, Both and Right, as ConvertSyncModeToolbartoSyncModus
        /// and SetSyncMode read them.
        /// </summary>
        private BRAVOZAHorizontalToolbar SyncModeToolbar;

        /// <summary>
        /// Set by SetSyncMode and UpdateSyncMode. SyncMode_Changed reads it to turn a hardware 0
        /// into the right-only index.
        /// </summary>
        private bool _isRightStageSelected = false;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only lays out the controls and stores the arguments; nothing is read from the hardware
        /// until BuildGUILayout.
        /// </summary>
        public StepsizeSyncModeControl(IMainForm theMainForm, bool zStageParent)
        {
            InitializeComponent();

            // For the old style, the designer height of 74 and the designer positions are replaced
            // by a taller layout.
            if (CurrentStyleAssemblyName.IsNewStyle == false)
            {
                this.Size = new Size(540, 85);
                SyncModeToolbar.Location = new Point(305, 5);
                StepSizeCounterButton.Location = new Point(8, 14);
            }

            _theMainForm = theMainForm;
            _zStageParent = zStageParent;
        }

        #region Public Methods

        public override void BuildGUILayout()
        {
            // Must come first, because SubscribeEventhandlers and BuildSyncModeToolbar decide what
            // to do by testing these unit fields for null.
            InternalMapMicroscopeComponents();


            //load icons
            Assembly execAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

            // Icons are read from the resources of the assembly that holds
            // BRAVOZA2TextLinesButton, under the current style's name prefix, and sized square at
            // the style's IconSize.
            SyncModeToolbar.ToolbarImageList.ImageSize = new Size(CurrentStyleAssemblyName.IconSize,CurrentStyleAssemblyName.IconSize);
            // Three buttons are set before Items[0] to Items[2] are given their images below.
            SyncModeToolbar.NoOfButtons = 3;
            Image iconStageLeft = new Bitmap(execAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + @".Stage_left.png"));
            SyncModeToolbar.ToolbarImageList.Images.Add(iconStageLeft);
            iconStageLeft = new Bitmap(execAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + @".Stage_left_a.png"));
            SyncModeToolbar.ToolbarImageList.Images.Add(iconStageLeft);
            iconStageLeft = new Bitmap(execAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + @".Stage_sync.png"));
            SyncModeToolbar.ToolbarImageList.Images.Add(iconStageLeft);
            iconStageLeft = new Bitmap(execAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + @".Stage_sync_a.png"));
            SyncModeToolbar.ToolbarImageList.Images.Add(iconStageLeft);
            iconStageLeft = new Bitmap(execAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + @".Stage_right.png"));
            SyncModeToolbar.ToolbarImageList.Images.Add(iconStageLeft);
            iconStageLeft = new Bitmap(execAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + @".Stage_right_a.png"));
            SyncModeToolbar.ToolbarImageList.Images.Add(iconStageLeft);

            // Each button's image pair is (normal, selected) in the order added above: left 0/1,
            // both 2/3, right 4/5.
            SyncModeToolbar.Items[0].ImageIndex = 0;
            SyncModeToolbar.Items[0].ImageIndexSelected = 1;
            SyncModeToolbar.Items[1].ImageIndex = 2;
            SyncModeToolbar.Items[1].ImageIndexSelected = 3;
            SyncModeToolbar.Items[2].ImageIndex = 4;
            SyncModeToolbar.Items[2].ImageIndexSelected = 5;


            // Both localization methods have empty bodies here, so these calls change nothing.
            SetLocalizedStrings();
            LoadLocalizedStrings();
            // In demo mode only the culture event is hooked, so no hardware event ever reaches
            // this control.
            SubscribeEventhandlers();

            // Must follow SubscribeEventhandlers and precede UpdateSyncMode, so the toolbar is
            // visible before its selection is set.
            BuildSyncModeToolbar();

            // Reads SimuXYZ, forces a mode if none is selected yet, and marks the matching toolbar
            // button.
            UpdateSyncMode();
        }

        /// <summary>
        /// The mode is refreshed first so that GetStepSize, called from UpdateStepSize, reads the
        /// nosepiece that belongs to the mode just shown.
        /// </summary>
        public override void UpdateData()
        {
            UpdateSyncMode();
            UpdateStepSize();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// When the microscope is null, every unit field keeps its earlier value, which is null on
        /// the first call.
        /// </summary>
        private void InternalMapMicroscopeComponents()
        {
            _theMicroscope = Global.theHAL.Microscope;

            if (_theMicroscope != null)
            {
                _theNosepieceLeft = _theMicroscope.NosepieceLeft as NosepieceJanus;
                _theNosepieceRight = _theMicroscope.NosepieceRight as NosepieceJanus;
                _theSimultanfunction = _theMicroscope.Simultanfunction;
                _theZDriveLeft = _theMicroscope.ZDrive;
                _theZDriveRight = _theMicroscope.ZDriveRight;
                _theStageLeft = _theMicroscope.Stage as Stage;
                _theStageRight = _theMicroscope.StageRight as Stage;
            }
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
                if (_theSimultanfunction != null)
                {
                    // Each subscription is made only when its unit was mapped, so a missing unit
                    // simply produces no events.
                    _theMicroscope.SubscribeSimultanfunctionControlEvent(new ControlChanged(SyncMode_Changed));

                }
                if (_theNosepieceLeft != null)
                {
                    _theMicroscope.SubscribeNosepieceLeftControlEvent(new ControlChanged(NosepieceLeft_Changed));
                    _theMicroscope.SubscribeNosePieceLeftStepModeControlEvent(new ControlChanged(NosepieceLeftStepSize_Changed));
                   
                }
                if (_theNosepieceRight != null)
                {
                    _theMicroscope.SubscribeNosepieceRightControlEvent(new ControlChanged(NosepieceRight_Changed));
                    _theMicroscope.SubscribeNosePieceRightStepModeControlEvent(new ControlChanged(NosepieceRightStepSize_Changed));
                    
                }
                    
            }
        }

        /// <summary>
        /// The mode is shown again after the strings are reloaded, so the toolbar selection is
        /// restored.
        /// </summary>
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            LoadLocalizedStrings();
            SetLocalizedStrings();
            UpdateSyncMode();
        }


        private void SetLocalizedStrings()
        {
        }
        private void LoadLocalizedStrings()
        {
        }
        
        /// <summary>
        /// The counter has already changed DataValue when this fires. Any exception from the write
        /// is logged and swallowed, so the counter can keep a value the hardware did not take.
        /// </summary>
        void StepSizeCounterButton_DataValueDecreased(object sender, EventArgs e)
        {
            try
            {
                SetStepSize(StepSizeCounterButton.DataValue);
            }
            catch (Exception ex)
            {
                Global.Log.WriteLine(ex, "catch Exception");
            }
        }

        /// <summary>
        /// Same path as a decrease: the new DataValue is written to both nosepieces.
        /// </summary>
        void StepSizeCounterButton_DataValueIncreased(object sender, EventArgs e)
        {
            try
            {
                SetStepSize(StepSizeCounterButton.DataValue);
            }
            catch (Exception ex)
            {
                Global.Log.WriteLine(ex, "catch Exception");
            }
        }

        /// <summary>
        /// Reports from the right nosepiece are shown only when Right or Both is selected, which
        /// ShowStepSize checks.
        /// </summary>
        void NosepieceRightStepSize_Changed(Unit theUnit, int pos)
        {
            if (this.Activated)
            {
                // Hardware events may arrive on another thread; InvokeSelf re-posts the call to
                // the UI thread and the original call returns here.
                if (InvokeSelf(new ControlChanged(NosepieceRightStepSize_Changed), theUnit, pos))
                    return;
                
                ShowStepSize(pos, SyncModus.Right);
            }
        }
        /// <summary>
        /// Reports from the left nosepiece are shown only when Left or Both is selected.
        /// </summary>
        void NosepieceLeftStepSize_Changed(Unit theUnit, int pos)
        {
            if (this.Activated)
            {
                if (InvokeSelf(new ControlChanged(NosepieceLeftStepSize_Changed), theUnit, pos))
                    return;
                ShowStepSize(pos, SyncModus.Left);
            }
        }

        /// <summary>
        /// Copies the microscope's selected mode into the Simultanfunction unit and does nothing
        /// when that unit is missing.
        /// </summary>
        private void ConfigureDecoders()
        {
            if (_theSimultanfunction == null)
                return;
            _theSimultanfunction.ConfigureDecoders = _theMicroscope.SelectedSyncModus;
        }

        /// <summary>
        /// Nosepiece position events are only moved to the UI thread; a change of objective does
        /// not refresh the step size here.
        /// </summary>
        void NosepieceRight_Changed(Unit theUnit, int pos)
        {
            if (this.Activated)
            {
                // Only marshals the call; nothing is done with the nosepiece position itself.
                InvokeSelf(new ControlChanged(NosepieceRight_Changed), theUnit, pos);
            }

        }
        void NosepieceLeft_Changed(Unit theUnit, int pos)
        {
            if (this.Activated)
            {
                InvokeSelf(new ControlChanged(NosepieceLeft_Changed), theUnit, pos);
            }
        }
        
        /// <summary>
        /// The right nosepiece is written first. If that write throws, the left one keeps its old
        /// value, and the exception goes back to the counter handler, which logs it.
        /// </summary>
        private void SetStepSize(int value)
        {
            // Both nosepieces get the same step size, and nothing is sent unless both are present.
            if (_theNosepieceLeft != null && _theNosepieceRight != null)
            {
                _theNosepieceRight.CurrentStepSize = value;
                _theNosepieceLeft.CurrentStepSize = value;
            }
        }
        /// <summary>
        /// The limits are fixed values, not read from the hardware, and they are set only when a
        /// microscope is mapped.
        /// </summary>
        private void GetAllRanges()
        {
            if (_theMicroscope != null)
            {
                try
                {
                    // Range 0 to 5 replaces the 0 to 1 range set when the control was built.
                    StepSizeCounterButton.DataMax = 5;
                    StepSizeCounterButton.DataMin = 0;
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }
        }
        /// <summary>
        /// Example: with Left selected, a report tagged Right is dropped, while with Both selected
        /// a report from either side is shown. An accepted value is also stored on the microscope.
        /// </summary>
        private void ShowStepSize(int stepSize, SyncModus mode)
        {
            //only update gui for positive step sizes and for combined modus
            if (_theMicroscope.SelectedSyncModus == mode || _theMicroscope.SelectedSyncModus == SyncModus.Both)
            {
                // GetStepSize returns -1 when no value could be read; such values are not shown or
                // stored.
                if ((StepSizeCounterButton != null) && (stepSize > -1))
                {
                    // For a step size of 3 the overlay reads "S 3". Invalidate makes the counter
                    // redraw with the new overlay.
                    StepSizeCounterButton.DisplayOverlayText = "S " + stepSize;
                    StepSizeCounterButton.Invalidate();
                    // The hardware value becomes the counter's base, so the next increase or
                    // decrease steps from it.
                    StepSizeCounterButton.DataValue = stepSize;

                    // JanusStepSize holds the last step size shown, so other code using the
                    // microscope object can read it.
                    if (_theMicroscope != null)
                        _theMicroscope.JanusStepSize = stepSize;
                }
            }
        }
        /// <summary>
        /// Toolbar index to mode: 0 left, 1 both, 2 right; any other index gives None.
        /// </summary>
        private SyncModus ConvertSyncModeToolbartoSyncModus(int idx)
        {
            SyncModus mode = SyncModus.None;
            switch (idx)
            {
                case 0:
                    mode = SyncModus.Left;
                    break;
                case 1:
                    mode = SyncModus.Both;
                    break;
                case 2:
                    mode = SyncModus.Right;
                    break;
                default:
                    mode = SyncModus.None;
                    break;
            }
            return mode;
        }

        /// <summary>
        /// The ranges are set before the value so the counter accepts values up to 5. The counter
        /// gets the raw read, -1 included, and only ShowStepSize filters out the -1.
        /// </summary>
        private void UpdateStepSize()
        {
            GetAllRanges();
            int stepSize = GetStepSize();
            StepSizeCounterButton.DataValue = stepSize;


            if (_theMicroscope != null)
                ShowStepSize(stepSize, _theMicroscope.SelectedSyncModus);
        }
        private int GetStepSize()
        {
            // Stays -1 when the needed nosepiece is missing, the read fails or the mode is None.
            int temp = -1;
            // In Both mode the left nosepiece is read as the shared step size.
            if (_theMicroscope.SelectedSyncModus == SyncModus.Left || _theMicroscope.SelectedSyncModus == SyncModus.Both)
            {
                if (_theNosepieceLeft != null)
                {
                    try
                    {
                        // Only CommunicationException is caught; any other exception from the read
                        // goes to the caller.
                        temp = _theNosepieceLeft.CurrentStepSize;
                    }
                    catch (CommunicationException ex)
                    {
                        Global.Log.WriteLine(ex, "catch CommunicationException");
                    }
                }
            }
            if (_theMicroscope.SelectedSyncModus == SyncModus.Right)
            {
                if (_theNosepieceRight != null)
                {
                    try
                    {
                        temp = _theNosepieceRight.CurrentStepSize;
                    }
                    catch (CommunicationException ex)
                    {
                        Global.Log.WriteLine(ex, "catch CommunicationException");
                    }
                }
            }

            return temp;
        }
        /// <summary>
        /// Example: clicking button 2 selects Right, writes 0 to SimuXYZ, and UpdateStepSize then
        /// reads the right nosepiece.
        /// </summary>
        private void SyncModeToolbar_Click(object sender, EventArgs e)
        {
            // In demo mode the toolbar click changes nothing on the hardware.
            if (Global.DemoMode)
                return;

            int idx = SyncModeToolbar.SelectedButtonIndex;
            SetSyncMode(idx);
            UpdateStepSize();
        }
        private void BuildSyncModeToolbar()
        {
            // Hidden first, so that returning early for a missing unit leaves the toolbar hidden.
            SyncModeToolbar.Visible = false;
            // Hidden when there is no Simultanfunction unit, except in demo mode.
            if ((_theSimultanfunction == null) && (!Global.DemoMode))
                return;

            SyncModeToolbar.NoOfButtons = 3;

            SyncModeToolbar.Visible = true;
        }

        /// <summary>
        /// pos is the raw SimuXYZ value reported by the hardware, so 0 stands for both left-only
        /// and right-only.
        /// </summary>
        private void SyncMode_Changed(Unit theUnit, int pos)
        {
            if (this.Activated)
            {
                if (InvokeSelf(new ControlChanged(SyncMode_Changed), theUnit, pos))
                    return;
                // A hardware report of 0 while the right stage is selected is treated as
                // right-stage mode (2), so the toolbar does not jump back to the left button.
                if (_isRightStageSelected && pos == 0)//ignore SyncModus_Left when right stage is selected
                {
                    pos = 2;
                }
                
                // ShowSyncMode runs before SetSyncMode, so the step size it shows still uses the
                // old SelectedSyncModus. The UpdateStepSize call below redoes it with the new
                // mode.
                ShowSyncMode(pos);
                // Writes SimuXYZ only when the selection actually changes, so the hardware is not
                // sent back the value it just reported.
                SetSyncMode(pos);

                UpdateStepSize();
            }
        }

        /// <summary>
        /// Marks the toolbar button for a 0, 1 or 2 index and then shows the step size for the mode
        /// currently selected on the microscope.
        /// </summary>
        private void ShowSyncMode(int pos)
        {
            //use 0 based index, which is not an enum!
            int idx = -1;

            switch (pos)
            {

                //assume left stage only
                case 0:
                    idx = 0;
                    break;

                //assume combined
                case 1:
                    idx = 1;
                    break;

                //assume right stage only
                case 2:
                    idx = 2;
                    break;
            }

            // Any pos other than 0, 1 or 2 gives -1, which shows no toolbar button as selected.
            SyncModeToolbar.SelectedButtonIndex = idx;
            if (_theMicroscope!=null)
                ShowStepSize(GetStepSize(), _theMicroscope.SelectedSyncModus);
        }

        /// <summary>
        /// pos is a toolbar index, 0 left, 1 both or 2 right. The value written to SimuXYZ is 0, 1
        /// and 0 in turn.
        /// </summary>
        private void SetSyncMode(int pos)
        {
            int mode = -1;

            switch (pos)
            {
                //select left stage only
                case 0:
                    if (_theMicroscope.SelectedSyncModus != SyncModus.Left)
                    {
                        _theMicroscope.SelectedSyncModus = SyncModus.Left;
                        mode = 0;
                        // _isRightStageSelected changes only when the selection changes; choosing
                        // the current mode again leaves it as it is.
                        _isRightStageSelected = false;
                    }
                    break;

                //select both stages
                case 1:
                    if (_theMicroscope.SelectedSyncModus != SyncModus.Both)
                    {
                        _theMicroscope.SelectedSyncModus = SyncModus.Both;
                        mode = 1;
                        _isRightStageSelected = false;
                    }
                    break;

                //select right stage only
                case 2:
                    if (_theMicroscope.SelectedSyncModus != SyncModus.Right)
                    {
                        _theMicroscope.SelectedSyncModus = SyncModus.Right;
                        // SimuXYZ is written as 0 for right-only as well as for left-only, so the
                        // hardware value alone does not tell left from right;
                        // _isRightStageSelected keeps that distinction.
                        mode = 0;
                        _isRightStageSelected = true; 
                    }
                    break;

                //select none
                default:
                    // An unknown index clears the selection to None but leaves mode at -1, so
                    // SimuXYZ is not written.
                    _theMicroscope.SelectedSyncModus = SyncModus.None;
                    break;
            }

            try
            {
                // Only written when the selection actually changed; choosing the mode already
                // selected sends nothing to the hardware.
                if (mode!=-1)
                    _theSimultanfunction.SimuXYZ = mode;
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }

        /// <summary>
        /// Example: SimuXYZ reads 0 and Right is selected, so syncmode becomes 2 and the right
        /// button is shown. If the read failed, syncmode stays -1, and ShowSyncMode(-1) marks no
        /// button.
        /// </summary>
        private void UpdateSyncMode()
        {
            if (_theSimultanfunction == null)
                return;

            int syncmode = -1;

            try
            {
                syncmode = _theSimultanfunction.SimuXYZ;
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
            // SelectedSyncModus wins over the hardware value for right-only, because SimuXYZ reads
            // 0 for both left-only and right-only.
            if (_theMicroscope.SelectedSyncModus == SyncModus.Right)
            {   
                syncmode = 2;
                _isRightStageSelected = true;
            }
            else
                _isRightStageSelected = false;
        
            //force sync mode, if it was none
            if (_theMicroscope.SelectedSyncModus == SyncModus.None)
            {
                
                // With no mode yet, the hardware value picks one. For example, a read of 1 selects
                // Both and writes 1 back, while -1 leaves None and writes nothing.
                SetSyncMode(syncmode);
            }

            ShowSyncMode(syncmode);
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

        /// <summary>
        /// The counter starts at 0 with a range of 0 to 1 until GetAllRanges widens it. The toolbar
        /// starts with no button selected, and AllowAllOff is false.
        /// </summary>
        private void InitializeComponent()
        {
            this.StepSizeCounterButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton();
            this.SyncModeToolbar = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar();
            this.SuspendLayout();
            // 
            // StepSizeCounterButton
            // 
            this.StepSizeCounterButton.DataLargeStep = 10;
            this.StepSizeCounterButton.DataMax = 1;
            this.StepSizeCounterButton.DataMin = 0;
            this.StepSizeCounterButton.DataSmallStep = 1;
            this.StepSizeCounterButton.DataStepMode = VelmeTro.WinCE.QVGACompactGUI.eDataStepMode.Fine;
            this.StepSizeCounterButton.DataValue = 0;
            this.StepSizeCounterButton.DisplayOverlayText = "";
            this.StepSizeCounterButton.EnableDataStepModeSwitching = false;
            this.StepSizeCounterButton.Location = new System.Drawing.Point(8, 19);
            this.StepSizeCounterButton.Name = "StepSizeCounterButton";
            this.StepSizeCounterButton.Size = new System.Drawing.Size(203, 39);
            this.StepSizeCounterButton.TabIndex = 50;
            this.StepSizeCounterButton.Text = "bravozaCounterLargeButton1";
            this.StepSizeCounterButton.TimerInterval = 300;
            this.StepSizeCounterButton.Units = "";
            this.StepSizeCounterButton.UserImageIndex = -1;
            this.StepSizeCounterButton.DataValueDecreased += new System.EventHandler(this.StepSizeCounterButton_DataValueDecreased);
            this.StepSizeCounterButton.DataValueIncreased += new System.EventHandler(this.StepSizeCounterButton_DataValueIncreased);
            // 
            // SyncModeToolbar
            // 
            this.SyncModeToolbar.AllowAllOff = false;
            this.SyncModeToolbar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SyncModeToolbar.AutoSize = false;
            this.SyncModeToolbar.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.SyncModeToolbar.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.SyncModeToolbar.EnableRGBLine = false;
            this.SyncModeToolbar.Location = new System.Drawing.Point(308, 11);
            this.SyncModeToolbar.Name = "SyncModeToolbar";
            this.SyncModeToolbar.NoOfButtons = 3;
            this.SyncModeToolbar.SelectedButtonIndex = -1;
            this.SyncModeToolbar.Size = new System.Drawing.Size(230, 72);
            this.SyncModeToolbar.TabIndex = 49;
            this.SyncModeToolbar.Text = "bravozaHorizontalToolbar1";
            this.SyncModeToolbar.Click += new System.EventHandler(this.SyncModeToolbar_Click);
            // 
            // StepsizeSyncModeControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.StepSizeCounterButton);
            this.Controls.Add(this.SyncModeToolbar);
            this.Name = "StepsizeSyncModeControl";
            this.Size = new System.Drawing.Size(540, 74);
            this.ResumeLayout(false);

        }
    }
}
