/*
 * Runs a per-side calibration of the objectives on a two-turret microscope: a start button gathers
 * that side's objectives that have a magnification, sorts them from highest to lowest and walks
 * through them one at a time. For each objective the user turns the turret to the expected
 * position, and turret events or direct reads enable OK only when the side and the position match.
 * OK stores the stage X/Y of that side, in nm, into the current objective, then moves on and skips
 * entries without an article number until the list is used up. Cancel, deactivation or the end of
 * the list reset the shared index, position and side fields to idle. BuildGUILayout must run
 * before use, because it loads the texts, maps the hardware and subscribes the events.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using VelmeTro.Embedded; //Hardware Access
using VelmeTro.Embedded.Hal; //Hardware Access
using VelmeTro.WinCE.Interfaces.GUI; // Reference to QGlobal.Instance.theMainForm
using VelmeTro.WinCE.HelperClasses; // for Demomode
using static VelmeTro.Embedded.HardwareModel; //Hardware Access
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.QVGACompactGUI;
using System.Drawing.Imaging;

using System.Xml.Serialization;
using System.Drawing;

namespace JALTETOR.GUI.Janus.TabPage5
{
    public partial class TabPage5_FSCParzentrizitaet : LASSubControlClass
    {
        #region Members

        private IMainForm _theMainForm = null;
        /// <summary>
        /// These hardware handles start null and are filled by InternalMapMicroscopeComponents
        /// during BuildGUILayout. They stay null if the HAL reports no microscope.
        /// </summary>
        private EHALMicroscope _theMicroscope = null;
        private NosepieceJanus _theNosepieceLeft = null;
        private NosepieceJanus _theNosepieceRight = null;
        private Stage _theStageLeft = null;
        private Stage _theStageRight = null;
        private Simultanfunction _theSimultanfunction = null;

        //Data
        private List<ObjectiveJanus> _objectiveList = new List<ObjectiveJanus>();
        /// <summary>
        /// This is a 1-based index into _objectiveList for the objective being calibrated, and
        /// every access subtracts one. It goes past Count when the run is complete, and
        /// EndParzentrizitaet sets it back to 1.
        /// </summary>
        private int _objectiveListIndex = 1;
        /// <summary>
        /// This is the turret position of the current objective, copied from its Position. The
        /// turret must report this value before OK is enabled. It is reset to 1 when a run ends.
        /// </summary>
        private int _objectivePosition = 1;
        /// <summary>
        /// None means no calibration is running; the handlers use it to ignore turret events.
        /// </summary>
        private SyncModus _parzentrizitaetSide = SyncModus.None;


        // Local Strings
        string _labelButtonStartLeft = null;
        string _labelButtonStartRight = null;
        string _labelButtonOK = null;
        string _labelButtonCancel = null;
        /// <summary>
        /// SetParzentriziaetLabel joins these prompt parts around the turret position for status 1.
        /// </summary>
        string _textParzentrizitaet1 = null;
        string _textParzentrizitaet2 = null;
        string _textObjective = null;
        string _textParzentrizitaetStart = null;
        string _textParzentrizitaerEnd = null;
        string _textParzentrizitaetAbort = null;
        #endregion Members

        #region Class_Constructor

        /// <summary>
        /// The designer layout is built first, so the old-style branch can move, resize and recolor
        /// controls that already exist and swap in the old-style picture. Hardware is not touched
        /// here; that waits for BuildGUILayout.
        /// </summary>
        public TabPage5_FSCParzentrizitaet(IMainForm mainForm)
        {
            InitializeComponent();
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {

                System.ComponentModel.ComponentResourceManager resourceLogo = new System.ComponentModel.ComponentResourceManager(typeof(TabPage5_FSCParzentrizitaet));
                this.bravozaPanel1.Location = new System.Drawing.Point(11, 105);
                this.pictureBox1.Location = new System.Drawing.Point(15, 34);
                this.labelObjectiveMag.Location = new System.Drawing.Point(102, 65);
                this.labelParzentrizitaet.Location = new System.Drawing.Point(102, 7);
                this.ButtonParzentrizitaetOk.Location = new System.Drawing.Point(187, 258);
                this.ButtonParzentrizitaetStartLeft.Location = new System.Drawing.Point(8, 24);
                this.ButtonParzentrizitaetCancel.Location = new System.Drawing.Point(363,258);
                this.ButtonParzentrizitartStartRight.Location = new System.Drawing.Point(363,24);

                this.bravozaPanel1.Size = new System.Drawing.Size(518, 124);
                this.labelObjectiveMag.Size = new System.Drawing.Size(401, 52);
                this.labelParzentrizitaet.Size = new System.Drawing.Size(401, 52);

                this.labelObjectiveMag.BackColor = CurrentStyleAssemblyName.PanelBackColor;
                this.labelParzentrizitaet.BackColor = CurrentStyleAssemblyName.PanelBackColor;

                this.pictureBox1.Image = ((System.Drawing.Image)(resourceLogo.GetObject("OldStylePictureBox1.Image")));


            }
            _theMainForm = mainForm;
        }


        #endregion Class_Constructor

        #region public Functions

        /// <summary>
        /// The order matters. Strings are loaded before they are applied, and hardware is mapped
        /// before the settings step tests the nosepieces. Events are subscribed last because the
        /// turret subscriptions go through _theMicroscope.
        /// </summary>
        public override void BuildGUILayout()
        {

            LoadLocalizedStrings();
            SetLocalizedStrings();
            LoadIcons();
            InternalMapMicroscopeComponents();
            BuildGUIFSCParzentrizitaetSettings();

            SubscribeEventhandlers();
        }

        private void BuildGUIFSCParzentrizitaetSettings()
        {
            // With no turret on either side, OK and Cancel are left as InitializeComponent created
            // them.
            if (_theNosepieceLeft == null && _theNosepieceRight == null)
                return;

            // Disable Buttons
            ButtonParzentrizitaetOk.Enabled = false;
            ButtonParzentrizitaetCancel.Enabled = false;

        }

        public override void UpdateData()
        {
            // Shows the start text; the position argument matters only for status 1.
            SetParzentriziaetLabel(0, 0);
        }

        public override void Deactivate()
        {
            base.Deactivate();
            // Leaving the page aborts any run in progress and shows the abort text, even when no
            // run was active.
            EndParzentrizitaet(3);
        }

        #endregion public Functions

        #region local helper functions

        private void StartParzentrizitaet(SyncModus objectiveSide)
        {
            // Without both turrets nothing changes: the side and the list keep their earlier
            // state.
            if ((_theNosepieceLeft == null) || (_theNosepieceRight == null))
                return;

            _objectiveList.Clear();

            if (objectiveSide == SyncModus.Left)
            {
                _parzentrizitaetSide = SyncModus.Left;
                for (int i = 0; i < _theNosepieceLeft.ObjecrivesJanus.Count; i++)
                {
                    if (_theNosepieceLeft.ObjecrivesJanus[i].Magnification != null)
                    {
                        _objectiveList.Add(_theNosepieceLeft.ObjecrivesJanus[i]);
                    }
                }
            }
            if (objectiveSide == SyncModus.Right)
            {
                _parzentrizitaetSide = SyncModus.Right;
                for (int i = 0; i < _theNosepieceRight.ObjecrivesJanus.Count; i++)
                {
                    if (_theNosepieceRight.ObjecrivesJanus[i].Magnification != null)
                    {
                        _objectiveList.Add(_theNosepieceRight.ObjecrivesJanus[i]);
                    }
                }
            }
            // Sort the list in descending magnification
            _objectiveList.Sort(delegate(ObjectiveJanus x, ObjectiveJanus y) // Descending order
            {
                // Comparing y to x gives descending order, so 10x, 100x and 40x sort to 100x, 40x,
                // 10x. List.Sort is not stable, so equal magnifications may come out in either
                // order.
                return y.Magnification.ToDouble().CompareTo(x.Magnification.ToDouble());
            }
            );
            

            // The index is 1 at start, so this normally picks the turret position of the highest
            // magnification. With an empty list the position keeps its old value.
            if ((_objectiveListIndex > 0) && (_objectiveListIndex <= _objectiveList.Count))
            {
                _objectivePosition = _objectiveList[_objectiveListIndex-1].Position;
            }
        }

        private void SetMagnificationLabel(int idx)
        {
            // idx is 1-based like _objectiveListIndex, and out-of-range values leave the label
            // unchanged.
            if (_theNosepieceLeft == null || _theNosepieceRight == null)
                return;
            if (idx > _objectiveList.Count || idx < 1)
                return;

            labelObjectiveMag.Text = _objectiveList[idx-1].Magnification.ToString() + " X";
        }

        private void SetParzentriziaetLabel(int position, int status)
        {
            // Status 0 shows the start text, 1 the prompt, 2 the end text and 3 the abort text,
            // and any other value clears the label. For status 1 with position 3, the text is
            // Text1 + the objective word + " 3 " + Text2.
            switch (status)
            {
                case 0:
                    labelParzentrizitaet.Text = _textParzentrizitaetStart;
                    return;
                case 1:
                    labelParzentrizitaet.Text = _textParzentrizitaet1 + _textObjective + " " + position + " " + _textParzentrizitaet2;
                    return;
                case 2:
                    labelParzentrizitaet.Text = _textParzentrizitaerEnd;
                    return;
                case 3:
                    labelParzentrizitaet.Text = _textParzentrizitaetAbort;
                    return;
            }
            labelParzentrizitaet.Text = "";
        }

        /// <summary>
        /// Returns the page to idle: the index and position go back to 1, the side to None, and
        /// only the start buttons stay enabled. The status picks the text shown, 2 for end and 3
        /// for abort.
        /// </summary>
        private void EndParzentrizitaet(int status)
        {
            // Reset Parzentrizitaet
            ButtonParzentrizitaetStartLeft.Enabled = true;
            ButtonParzentrizitartStartRight.Enabled = true;

            _objectiveListIndex = 1;
            _objectivePosition = 1;
            _parzentrizitaetSide = SyncModus.None;

            // The magnification text is cleared and the status text replaces the prompt. Position
            // 0 is passed because only status 1 uses it.
            labelObjectiveMag.Text = string.Empty;
            SetParzentriziaetLabel(0, status);

            // Disable Buttons
            ButtonParzentrizitaetOk.Enabled = false;
            // OK is unchecked as well as disabled, so the next run starts with it cleared.
            ButtonParzentrizitaetOk.Checked = false;
            ButtonParzentrizitaetCancel.Enabled = false;
        }

        private void LoadIcons()
        {
            // Images come from the style assembly that contains BRAVOZA2TextLinesButton, named by
            // CurrentAssemblyName.
            Assembly assembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;
            // One bitmap serves as both the standard and the disabled caption image. The second
            // resource is used only as the selected image.
            Image btnImage = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Parzentrizitaet_BG.png"));
            this.CaptionImages.DisabledImage = btnImage;
            this.CaptionImages.StandardImage = btnImage;

            btnImage = new Bitmap(assembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Parzentrizitaet_BG_a.png"));
            this.CaptionImages.SelectedImage = btnImage;
        }

        /// <summary>
        /// Must run after StartParzentrizitaet has set the side, because SetParzentrizitaet writes
        /// nothing while the side is None. Zero is written for positions 1 to 6 of the current
        /// objective.
        /// </summary>
        private void ClearParzentrizitaet()
        {
            //Fine Parzentrizität erst mal auf 0,0 setzen
            for (int i = 1; i <= 6; i++)
            {
                SetParzentrizitaet(0.0, 0.0, i);
            }
        }

        #endregion local helper functions

        #region event handler functions

        private void SubscribeEventhandlers()
        {
            // In demo mode only the culture event is subscribed. Because
            // ReadandCheckNosepieceObjective also returns early there, OK is never enabled during
            // a demo run.
            if (Global.DemoMode == true)
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
                return;
            }
            // Subscribe to the culturechanged event
            ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);

            //Subscribe ControlChanged Event to detect manual object. change
            if (_theNosepieceLeft != null)
            {
                // Each turret gets its own handler, so the side is known when an event arrives. A
                // side without a turret gets no handler.
                _theMicroscope.SubscribeNosepieceLeftControlEvent(new VelmeTro.Embedded.HardwareModel.ControlChanged(NosepieceLeft_PositionChanged));
            }
            if (_theNosepieceRight != null)
            {
                _theMicroscope.SubscribeNosepieceRightControlEvent(new VelmeTro.Embedded.HardwareModel.ControlChanged(NosepieceRight_PositionChanged));
            }
        }

        private void NosepieceLeft_PositionChanged(Unit theUnit, int pos)
        {
            // Turret events are ignored while the page is not active.
            if (base.Activated == false)
                return;

            // When InvokeSelf returns true, the same call has been handed on with the same
            // arguments and this pass stops. The check below runs only on the pass where it
            // returns false.
            if (base.InvokeSelf(new VelmeTro.Embedded.HardwareModel.ControlChanged(NosepieceLeft_PositionChanged), theUnit, pos))
                return;

            CheckNosepieceObjective(pos, SyncModus.Left);
        }
        private void NosepieceRight_PositionChanged(Unit theUnit, int pos)
        {
            if (base.Activated == false)
                return;

            if (base.InvokeSelf(new VelmeTro.Embedded.HardwareModel.ControlChanged(NosepieceRight_PositionChanged), theUnit, pos))
                return;

            CheckNosepieceObjective(pos, SyncModus.Right);
        }
        /// <summary>
        /// Enables OK only when the event's side is the running side and pos equals
        /// _objectivePosition, and disables it when the position differs. While the side is None,
        /// or for the other turret, OK is left untouched. For example, with 4 expected, a report of
        /// 4 enables OK and a report of 2 disables it.
        /// </summary>
        private void CheckNosepieceObjective(int pos, SyncModus side)
        {
            if (_theNosepieceLeft == null || _theNosepieceRight == null)
                return;

            if (side == _parzentrizitaetSide && side == SyncModus.Left)
            {
                // Check if the actual Objective fits the index
                if (pos == _objectivePosition)
                {
                    ButtonParzentrizitaetOk.Enabled = true;
                }
                else
                {
                    ButtonParzentrizitaetOk.Enabled = false;
                }
            }
            if (side == _parzentrizitaetSide && side == SyncModus.Right)
            {
                // Check if the actual Objective fits the index
                if (pos == _objectivePosition)
                {
                    ButtonParzentrizitaetOk.Enabled = true;
                }
                else
                {
                    ButtonParzentrizitaetOk.Enabled = false;
                }
            }

        }

        /// <summary>
        /// Ends the run with status 2 once the index passes the list. Otherwise it recurses forward
        /// past entries whose ArticleNo is null or "-". With three entries, if entries 2 and 3 both
        /// have "-", index 2 moves to 3, then to 4, and the run ends.
        /// </summary>
        private void CheckObjectiveIndex()
        {
            if ((_objectiveListIndex > _objectiveList.Count) || (_objectiveListIndex < 0))
            {
                EndParzentrizitaet(2);
                return;
            }
            if (((_objectiveList[_objectiveListIndex-1].ArticleNo == null) || (_objectiveList[_objectiveListIndex-1].ArticleNo == "-")))
            {
                IncrementObjectiveListIndex();
                CheckObjectiveIndex();
            }
        }

        private void InternalMapMicroscopeComponents()
        {
            // Global.theHAL is read each time BuildGUILayout runs. If no microscope is present,
            // all handles keep their previous values.
            _theMicroscope = Global.theHAL.Microscope;
            if (_theMicroscope != null)
            {
                _theNosepieceLeft = _theMicroscope.NosepieceLeft;
                _theNosepieceRight = _theMicroscope.NosepieceRight;
                _theStageLeft = _theMicroscope.Stage;
                _theStageRight = _theMicroscope.StageRight;
                _theSimultanfunction = _theMicroscope.Simultanfunction;
            }
        }

        // here we set the localized strings to all GUI controls.
        private void SetLocalizedStrings()
        {
            ButtonParzentrizitartStartRight.Text = _labelButtonStartRight;
            ButtonParzentrizitaetStartLeft.Text = _labelButtonStartLeft;
            ButtonParzentrizitaetOk.Text = _labelButtonOK;
            ButtonParzentrizitaetCancel.Text = _labelButtonCancel;
        }

        // here we write the local variables
        private void LoadLocalizedStrings()
        {
            // Caption is the page title. The other strings are cached so that culture changes and
            // status updates can reuse them.
            Caption = ResourceManager.Instance.GetString("TabPage5_FSCParzentrizitaet");
            _labelButtonStartLeft = ResourceManager.Instance.GetString("TabPage5_FSCParzentrizitaet_StartLeft");
            _labelButtonStartRight = ResourceManager.Instance.GetString("TabPage5_FSCParzentrizitaet_StartRight");
            _labelButtonOK = ResourceManager.Instance.GetString("TabPage5_FSCParzentrizitaet_OK");
            _labelButtonCancel = ResourceManager.Instance.GetString("TabPage5_FSCParzentrizitaet_Cancel");
            _textParzentrizitaet1 = ResourceManager.Instance.GetString("TabPage5_FSCParzentrizitaet_Text1");
            _textParzentrizitaet2 = ResourceManager.Instance.GetString("TabPage5_FSCParzentrizitaet_Text2");
            _textObjective = ResourceManager.Instance.GetString("General_Objective");
            _textParzentrizitaetStart = ResourceManager.Instance.GetString("TabPage5_FSCParzentrizitaet_Start");
            _textParzentrizitaerEnd = ResourceManager.Instance.GetString("TabPage5_FSCParzentrizitaet_End");
            _textParzentrizitaetAbort = ResourceManager.Instance.GetString("TabPage5_FSCParzentrizitaet_Abort");
        }

        /// <summary>
        /// Polls the turret once instead of waiting for an event, so OK matches the current
        /// position right after a start and again before storing. With side None, or in demo mode,
        /// it does nothing.
        /// </summary>
        private void ReadandCheckNosepieceObjective(SyncModus nosepieceSide)
        {
            if (Global.DemoMode == true)
                return;

            if (nosepieceSide == SyncModus.Left)
            {
                int pos = _theNosepieceLeft.Current;
                CheckNosepieceObjective(pos, SyncModus.Left);
            }
            if (nosepieceSide == SyncModus.Right)
            {
                int pos = _theNosepieceRight.Current;
                CheckNosepieceObjective(pos, SyncModus.Right);
            }
        }

        /// <summary>
        /// The stage reports µm and the stored values are whole nm, so 12.5 µm becomes 12500.
        /// Nothing is stored while the side is None or the stage for that side is missing.
        /// </summary>
        private void CalculateParzentrizitaet()
        {
            double Px = 0;
            double Py = 0;

            if (_parzentrizitaetSide == SyncModus.Left)
            {
                if (_theStageLeft == null)
                    return;

                Px = _theStageLeft.Current.Xµm * 1000.0;
                Py = _theStageLeft.Current.Yµm * 1000.0;

                // The values go under the turret position of the current objective, not under
                // positions 1 to 6 as in ClearParzentrizitaet.
                SetParzentrizitaet(Px , Py , _objectivePosition);
            }
            if (_parzentrizitaetSide == SyncModus.Right)
            {
                if (_theStageRight == null)
                    return;

                Px = _theStageRight.Current.Xµm * 1000.0;
                Py = _theStageRight.Current.Yµm * 1000.0;

                SetParzentrizitaet(Px, Py, _objectivePosition);
            }
        }
        
        /// <summary>
        /// idx is passed on as the position argument of the setters, while the objective is picked
        /// by _objectiveListIndex from the sorted list. Convert.ToInt32 rounds to the nearest
        /// integer, with halves going to even, and throws OverflowException outside the int range.
        /// </summary>
        private void SetParzentrizitaet(double parzentrizitaetXnm, double parzentrizitaetYnm, int idx )
        {
            if (_parzentrizitaetSide == SyncModus.Left)
            {
                // The index check keeps the list access in range, so a finished or empty list
                // writes nothing.
                if (_theNosepieceLeft == null || _objectiveListIndex > _objectiveList.Count || _objectiveListIndex < 1)
                    return;

                _objectiveList[_objectiveListIndex-1].SetParzentrizitaetX(idx, Convert.ToInt32(parzentrizitaetXnm));
                _objectiveList[_objectiveListIndex-1].SetParzentrizitaetY(idx, Convert.ToInt32(parzentrizitaetYnm));
            }
            if (_parzentrizitaetSide == SyncModus.Right)
            {
                if (_theNosepieceRight == null || _objectiveListIndex > _objectiveList.Count || _objectiveListIndex < 1)
                    return;

                _objectiveList[_objectiveListIndex-1].SetParzentrizitaetX(idx, Convert.ToInt32(parzentrizitaetXnm));
                _objectiveList[_objectiveListIndex-1].SetParzentrizitaetY(idx, Convert.ToInt32(parzentrizitaetYnm));
            }

        }

        /// <summary>
        /// Re-applies Caption and the button texts. labelParzentrizitaet keeps its current text
        /// until the next status call sets it again.
        /// </summary>
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        /// <summary>
        /// The order matters: the turret is read again so the OK state matches the hardware, the
        /// stage position is stored under the current index, and only then does the index move on
        /// and skip empty entries. If that ends the run, the side is None and the prompt below
        /// is skipped, so the end text stays.
        /// </summary>
        private void ButtonParzentrizitaetOk_Click(object sender, EventArgs e)
        {
            ReadandCheckNosepieceObjective(_parzentrizitaetSide);
            CalculateParzentrizitaet();
            IncrementObjectiveListIndex();
            CheckObjectiveIndex();

            if (_parzentrizitaetSide != SyncModus.None)
            {
                // OK is disabled after each step. A turret event or read that reports the new
                // _objectivePosition enables it again.
                SetMagnificationLabel(_objectiveListIndex);
                SetParzentriziaetLabel(_objectivePosition, 1);

                ButtonParzentrizitaetOk.Checked = false;
                ButtonParzentrizitaetOk.Enabled = false;
            }
        }

        /// <summary>
        /// Past the end of the list, the position keeps the last objective's value, and
        /// CheckObjectiveIndex then ends the run.
        /// </summary>
        private void IncrementObjectiveListIndex()
        {
            _objectiveListIndex++;
            if ((_objectiveListIndex < 1) || (_objectiveListIndex > _objectiveList.Count))
                return;

            _objectivePosition = _objectiveList[_objectiveListIndex-1].Position;

        }
        /// <summary>
        /// Cancel resets only the page state; values already stored for earlier objectives stay in
        /// place.
        /// </summary>
        private void ButtonParzentrizitaetCancel_Click(object sender, EventArgs e)
        {
            EndParzentrizitaet(3);
            ButtonParzentrizitaetCancel.Checked = false;
        }

        /// <summary>
        /// The list and side are set first, then the current objective's positions are zeroed.
        /// Entries without an article number are skipped before the labels and the turret check use
        /// the index.
        /// </summary>
        private void ButtonParzentrizitartStartRight_Click(object sender, EventArgs e)
        {
            StartParzentrizitaet(SyncModus.Right);
            ClearParzentrizitaet();
            CheckObjectiveIndex();

            //Simultanmode einstelle
            if (_theMicroscope != null)
            {
                // Selects the calibrated side as the sync mode and sets SimuXYZ to 0 before the
                // user moves anything.
                _theMicroscope.SelectedSyncModus = SyncModus.Right;
                _theSimultanfunction.SimuXYZ = 0;
            }

            SetParzentriziaetLabel(_objectivePosition, 1);
            SetMagnificationLabel(_objectiveListIndex);
            ReadandCheckNosepieceObjective(SyncModus.Right);

            // Disable Buttons
            ButtonParzentrizitaetStartLeft.Enabled = false;
            // Both start buttons stay disabled until EndParzentrizitaet enables them again, so
            // only one side runs at a time.
            ButtonParzentrizitartStartRight.Enabled = false;
            ButtonParzentrizitartStartRight.Checked = false;

            // Enable Buttons
            ButtonParzentrizitaetCancel.Enabled = true;

        }
        /// <summary>
        /// Follows the same steps as the right-side start, but with SyncModus.Left. The two label
        /// calls come in the other order here, which does not change the result.
        /// </summary>
        private void ButtonParzentrizitaetStartLeft_Click(object sender, EventArgs e)
        {
            StartParzentrizitaet(SyncModus.Left);
            ClearParzentrizitaet();
            CheckObjectiveIndex();

            //Simultanmode einstellen
            if (_theMicroscope != null)
            {
                _theMicroscope.SelectedSyncModus = SyncModus.Left;
                _theSimultanfunction.SimuXYZ = 0;
            }
                
            SetMagnificationLabel(_objectiveListIndex);
            SetParzentriziaetLabel(_objectivePosition, 1);
            ReadandCheckNosepieceObjective(SyncModus.Left);

            // Disable Buttons
            ButtonParzentrizitaetStartLeft.Enabled = false;
            ButtonParzentrizitartStartRight.Enabled = false;
            ButtonParzentrizitaetStartLeft.Checked = false;

            // Enable Buttons
            ButtonParzentrizitaetCancel.Enabled = true;

        }
        #endregion event handler functions
    }
}
