/*
 * Drives a touch page of six memory-position buttons for a microscope's memory function, with Set,
 * Clear and GoTo commands that act on the selected position. After construction, BuildGUILayout
 * loads the caption icons, takes the memory function, contrasting methods, nosepiece and IL turret
 * from Global.theHAL, subscribes to their change events and applies localized strings. UpdateData
 * then rewrites both text lines of every button and works out which commands are enabled. The
 * methods share three pieces of state: _iSelectedPosition, which is 1-based; each button's Tag,
 * which holds its MemoryPosition; and _isBlinking, which marks a GoTo waiting after an
 * immersion/dry mode switch. Hardware events are moved onto the UI thread through InvokeSelf, and
 * most of them clear the selection; in demo mode no hardware is mapped and only culture changes
 * are handled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Globalization;
using VelmeTro;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using static VelmeTro.Embedded.HardwareModel;
using System.Reflection;

namespace JALTETOR.GUI.GalriNia
{
    /// <summary>
    /// One sub-page of a larger tabbed GUI; InvokeSelf, used by the event handlers below, is
    /// reached through the LASSubControlClass base.
    /// </summary>
    public class TabPage1_UserControl2 : LASSubControlClass
    {
        // The HA(R)L Microscope instance
        private EHALMicroscope _theMicroscope;

        // The Memory Function
        private MemoryFunction _theMemoryFunction;
        // The Methods (Contrasting Methods)
        private ContrastingMethods _theCM;
        // The Nosepiece
        private Nosepiece _theNosepiece;
        // The IL Turret
        private ILTurret _theILTurret;

        // contain references to all buttons
        private List<BRAVOZA2TextLinesButton> _buttonList;

        // Blinking
        private bool _isBlinking = false;

        // designer controls
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// The three command buttons work on whichever memory position _iSelectedPosition names;
        /// UpdateCommandButtons sets whether each is enabled.
        /// </summary>
        private BRAVOZASmallButton GotoPositionButton;
        private BRAVOZASmallButton ClearPositionButton;
        private BRAVOZASmallButton SetPositionButton;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// The six memory buttons are check buttons; the constructor collects them in _buttonList
        /// in position order.
        /// </summary>
        private BRAVOZA2TextLinesButton MemoryFunctionButton1;
        private BRAVOZA2TextLinesButton MemoryFunctionButton2;
        private BRAVOZA2TextLinesButton MemoryFunctionButton3;
        private BRAVOZA2TextLinesButton MemoryFunctionButton4;
        private BRAVOZA2TextLinesButton MemoryFunctionButton5;
        private BRAVOZA2TextLinesButton MemoryFunctionButton6;
        /// <summary>
        /// Shows the details of the selected position, as built by ShowSelectedPosInfo, and is
        /// emptied at the start of every memory button click.
        /// </summary>
        internal BRAVOZALabel labelInfo;

        /// <summary>
        /// 1-based number of the selected memory button; -1 before any selection and 0 after a
        /// deselect, and UpdateCommandButtons treats both as no selection through its &lt;= 0 test.
        /// </summary>
        private int _iSelectedPosition = -1;

        // localized strings
        private string _locBtnSet = "";
        /// <summary>
        /// These hold empty strings until LoadLocalizedStrings runs from BuildGUILayout or from a
        /// culture change.
        /// </summary>
        private string _locBtnClear = "";
        private string _locBtnGoto = "";

        /// <summary>
        /// Labels and notices that ShowSelectedPosInfo puts together into the info text.
        /// </summary>
        private string _locText_ContrastMethod = "";
        private string _locText_Filtercube = "";
        private string _locText_Objective = "";
        private string _locText_Unused = "";
        /// <summary>
        /// Line appended to the info label while the GoTo button blinks for a pending mode change.
        /// </summary>
        private string _locText_ChangingMode = "";

        /// <summary>
        /// Builds the designer controls first, because the list and layout code below use the
        /// button references InitializeComponent creates.
        /// </summary>
        public TabPage1_UserControl2()
        {
            // Constructor
            this.InitializeComponent();

            // List order is the mapping rule: entry i is the button for memory position i+1, which
            // ShowMemPosSettingsOnButton and UpdateSelectedMemoryFunction depend on.
            _buttonList = new List<BRAVOZA2TextLinesButton>(6);
            _buttonList.Add(this.MemoryFunctionButton1);
            _buttonList.Add(this.MemoryFunctionButton2);
            _buttonList.Add(this.MemoryFunctionButton3);
            _buttonList.Add(this.MemoryFunctionButton4);
            _buttonList.Add(this.MemoryFunctionButton5);
            _buttonList.Add(this.MemoryFunctionButton6);

            // arrange the optimized layout
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                // Old style only: replaces the designer geometry with a 518-wide info label and
                // two rows of three buttons at x 8, 186 and 363, on rows y 188 and 266, with the
                // command row at y 359.
                this.labelInfo.BackColor = CurrentStyleAssemblyName.PanelBackColor;
                this.labelInfo.Location = new System.Drawing.Point(11, 23);
                this.labelInfo.Size = new System.Drawing.Size(518, 156);

                this.MemoryFunctionButton1.Location = new Point(8, 188);
                this.MemoryFunctionButton2.Location = new Point(186, 188);
                this.MemoryFunctionButton3.Location = new Point(363, 188);
                this.MemoryFunctionButton4.Location = new Point(8, 266);
                this.MemoryFunctionButton5.Location = new Point(186, 266);
                this.MemoryFunctionButton6.Location = new Point(363, 266);

                this.SetPositionButton.Location = new Point(8, 359);
                this.ClearPositionButton.Location = new Point(186, 359);
                this.GotoPositionButton.Location = new System.Drawing.Point(363, 359);

                // the following is just a normal panel initially set and located by the designer that should just get positioned within this method
                this.panel1.Location = new System.Drawing.Point(11, 347);
                // The panel is used as a 2-pixel separator line between the memory rows and the
                // command row.
                this.panel1.Size = new System.Drawing.Size(518, 2);
                this.panel1.BackColor = CurrentStyleAssemblyName.LineBackColor;
            }

        }

        /// <summary>
        /// Order matters here: components are mapped before SubscribeEventhandlers so its null
        /// checks see them, and strings are loaded before SetLocalizedStrings copies them onto the
        /// buttons.
        /// </summary>
        public override void BuildGUILayout()
        {
            System.Reflection.Assembly _thisAssembly;

            // Icons come from the assembly that defines BRAVOZA2TextLinesButton, under a resource
            // name prefixed with the current style assembly name, so the active style picks the
            // icon set.
            _thisAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

            // set black and white icons
            Image image = new Bitmap(_thisAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Page1_Toolbar1_Icon2.png"));
            this.CaptionImages.StandardImage = image;

            image = new Bitmap(_thisAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Page1_Toolbar1_Icon2_selected.png"));
            this.CaptionImages.SelectedImage = image;

            // map microscope components
            InternalMapMicroscopeComponents();
            // subscribe event handlers to the microscope
            SubscribeEventhandlers();

            // load localized strings
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        /// <summary>
        /// Skipped in demo mode because no hardware objects exist; otherwise it repaints all button
        /// texts and then rechecks Set/Clear/GoTo for the current selection.
        /// </summary>
        public override void UpdateData()
        {
            if (Global.DemoMode)
                return;

            // update memory height and button states
            UpdateMemoryFunction();
            UpdateCommandButtons();
        }

        /// <summary>
        /// Attaches the handlers in the event handler region, each one only when the component it
        /// listens to was mapped.
        /// </summary>
        private void SubscribeEventhandlers()
        {
            // Culture changes are wired on both paths, so the captions follow a language switch
            // even without hardware.
            if (Global.DemoMode)
            {
                // subscribe culture changed handler even in demo mode
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
                return;
            }

            // In hardware mode the same culture handler is attached here, because the demo branch
            // returned before reaching this line.
            ResourceManager.Instance.CultureChanged += new System.EventHandler(Instance_CultureChanged);
            // subscribe event when memory position changed
            if (_theMemoryFunction != null)
                _theMemoryFunction.Changed += new ControlChanged(this.MemoryFunction_Changed);

            // subscribe event when turret position changed
            if (_theILTurret != null)
            {
                // Turret position and turret configuration changes both end in
                // UpdateSelectedMemoryFunction(0), which clears the selection.
                _theILTurret.Subscribe(new ControlChanged(this.ILTurret_PositionChanged));
                _theILTurret.SubscribeConfigChanged(new ControlChanged(this.ILTurret_ConfigurationChanged));
            }

            // subscribe event when contrasting method changed
            if (_theCM != null)
                _theMicroscope.SubscribeMethodsEvent(new ContrastingMethodChanged(ContrastingMethod_Changed));

            // subscribe event when nosepiece position changed
            if (_theNosepiece != null)
                _theNosepiece.Subscribe(new ControlChanged(this.Nosepiece_PositionChanged));
        }

        /// <summary>
        /// In demo mode, or when the HAL has no microscope, all component fields stay null; the
        /// methods below test the field they need before using it.
        /// </summary>
        private void InternalMapMicroscopeComponents()
        {
            if (Global.DemoMode)
                return;

            // A non-null microscope is needed for _theCM to be set, which the method-event
            // subscription in SubscribeEventhandlers relies on.
            _theMicroscope = Global.theHAL.Microscope;
            if (_theMicroscope != null)
            {
                _theMemoryFunction = _theMicroscope.MemoryFunction;
                _theCM = _theMicroscope.Methods;
                _theNosepiece = _theMicroscope.Nosepiece;
                _theILTurret = _theMicroscope.ILTurret;

            }
        }

        /// <summary>
        /// Touches only the three command buttons; memory button texts and the info label take the
        /// new language on their next refresh or selection.
        /// </summary>
        private void SetLocalizedStrings()
        {
            SetPositionButton.Text = _locBtnSet;
            ClearPositionButton.Text = _locBtnClear;
            GotoPositionButton.Text = _locBtnGoto;
        }

        /// <summary>
        /// Sets the page Caption and caches every text that SetLocalizedStrings and
        /// ShowSelectedPosInfo use later.
        /// </summary>
        private void LoadLocalizedStrings()
        {
            // load locallized string from resource manager
            Caption = ResourceManager.Instance.GetString("TabPage1_UserControl2_Description");

            // load localized label strings from resource manager
            _locBtnSet = ResourceManager.Instance.GetString("TabPage1_UserControl2_BtnSet");
            _locBtnClear = ResourceManager.Instance.GetString("TabPage1_UserControl2_BtnClear");
            _locBtnGoto = ResourceManager.Instance.GetString("TabPage1_UserControl2_BtnGoto");

            _locText_ContrastMethod = ResourceManager.Instance.GetString("General_ContrastMethod");
            _locText_Filtercube = ResourceManager.Instance.GetString("General_Filtercube");
            _locText_Objective = ResourceManager.Instance.GetString("General_Objective");
            _locText_Unused = ResourceManager.Instance.GetString("General_Unused");

            _locText_ChangingMode = ResourceManager.Instance.GetString("TabPage1_UserControl2_ChangingMode");
        }

        /// <summary>
        /// Reads Max once; on a communication failure it logs and leaves every button as it was.
        /// Otherwise it hands positions 1..Max to ShowMemPosSettingsOnButton, which skips any
        /// position with no matching entry in MemoryPositions.
        /// </summary>
        private void UpdateMemoryFunction()
        {
            if (_theMemoryFunction == null)
                return;

            int iMax = -1;
            try
            {
                iMax = _theMemoryFunction.Max;
            }
            catch (CommunicationException exc)
            {
                Global.Log.WriteLine(exc, "catch CommunicationException");
                return;
            }

            // Example: Max 6 gives i 0..5, so positions 1..6 fill buttons 0..5.
            for (int i = 0; i < iMax; i++)
            {
                int iPosition = i + 1; // iMemFuncPosition zero based

                // get the mem. pos. data
                ShowMemPosSettingsOnButton(iPosition);

            } // for loop
        }

        /// <summary>
        /// Refreshes one button and, only if that position is the current selection, also the info
        /// label and command states.
        /// </summary>
        private void UpdateMemoryPosition(int iPosition)
        {
            if (_theMemoryFunction == null)
                return;

            // Positions are 1-based; 0, negatives and values above Max are ignored.
            if (iPosition < 1 || iPosition > _theMemoryFunction.Max)
                return;

            // get the mem. pos. data
            ShowMemPosSettingsOnButton(iPosition);

            // if the position is selected, then set the button
            if (_iSelectedPosition == iPosition)
            {
                ShowSelectedPosInfo(iPosition);
                UpdateCommandButtons();
            }
        }


        private void ShowMemPosSettingsOnButton(int iPos)
        {
            if (_theMemoryFunction == null)
                return;

            if (iPos < 1 || iPos > _theMemoryFunction.Max)
                return;

            string sLine1 = "";
            string sLine2 = "";
            string sLine3 = "";

            try
            {
                int iArrayIdx = iPos - 1;
                // MemoryPositions.Count is checked separately from Max, so a position with no list
                // entry leaves its button unchanged.
                int iPosCount = _theMemoryFunction.MemoryPositions.Count;
                if (iArrayIdx > -1 && iArrayIdx < iPosCount)
                {
                    MemoryPosition MemPos = _theMemoryFunction.MemoryPositions[iArrayIdx];
                    if (MemPos != null)
                    {
                        CalcMemPosText(MemPos, ref sLine1, ref sLine2, ref sLine3);
                        if (sLine3 != "" && sLine1.StartsWith("FLUO"))
                        {
                            _buttonList[iArrayIdx].Text = sLine1.Replace("FLUO", sLine3);
                        }
                        else
                        {
                            _buttonList[iArrayIdx].Text = sLine1;
                        }
                        // The Tag is assigned only while it is still null, so later refreshes keep
                        // the first MemoryPosition object, which the click handlers cast back to
                        // show details.
                        _buttonList[iArrayIdx].Text2 = sLine2;

                        // assigned memory position
                        if (_buttonList[iArrayIdx].Tag == null)
                            _buttonList[iArrayIdx].Tag = MemPos;
                    }
                }
            }
            catch (CommunicationException exc)
            {
                // A communication failure midway can leave a button half updated; it is logged and
                // not rethrown.
                Global.Log.WriteLine(exc, "catch CommunicationException");
                return;
            }
        }

        /// <summary>
        /// Turns a 1-based position into its list entry; when the position is out of range it
        /// returns without touching the label, whereas the overload below clears the label for a
        /// null entry.
        /// </summary>
        private void ShowSelectedPosInfo(int iPos)
        {
            if (_theMemoryFunction == null)
                return;


            if (iPos < 1)
                return;

            int iArrayIdx = iPos - 1;
            if (iArrayIdx < 0 || iArrayIdx >= _theMemoryFunction.MemoryPositions.Count)
                return;

            MemoryPosition mempos = _theMemoryFunction.MemoryPositions[iArrayIdx];
            ShowSelectedPosInfo(mempos);
        }

        /// <summary>
        /// Builds the info text as labelled lines, each shown only when it has content, for example
        /// "ContrastMethod: X", then "Filtercube: Y", then "Objective: 10x/0.25". A position with
        /// method "-" shows only the unused text, and a pending mode change adds one more line.
        /// </summary>
        private void ShowSelectedPosInfo(MemoryPosition memoryPosition)
        {
            if (memoryPosition == null)
            {
                labelInfo.Text = "";
                return;
            }

            string sLine1 = "";
            string sLine2 = "";
            string sLine3 = "";

            CalcMemPosText(memoryPosition, ref sLine1, ref sLine2, ref sLine3);
            StringBuilder sBuilder = new StringBuilder();

            // contast method
            if (sLine1 != "-")
            {
                sBuilder.Append(_locText_ContrastMethod);
                sBuilder.Append(": ");
                sBuilder.Append(sLine1);

                if (sLine3 != "")
                {
                    // filter cube
                    sBuilder.Append("\n");
                    sBuilder.Append(_locText_Filtercube);
                    sBuilder.Append(": ");
                    sBuilder.Append(sLine3);
                }

                if (sLine2 != "")
                {
                    // objective
                    sBuilder.Append("\n");
                    sBuilder.Append(_locText_Objective);
                    sBuilder.Append(": ");
                    sBuilder.Append(sLine2);
                }
            }
            else
            {
                sBuilder.Append(_locText_Unused);
            }

            // While a GoTo waits after a mode switch, the notice tells the user that a second
            // press is needed.
            if (_isBlinking)
            {
                sBuilder.Append("\r\n" + _locText_ChangingMode);
            }

            labelInfo.Text = sBuilder.ToString();
        }


        /// <summary>
        /// Fills three caller-owned strings: method, objective and cube. A string is written only
        /// when its component is present; otherwise it keeps the caller's starting value of "". On
        /// a communication failure the strings written so far stay as they are.
        /// </summary>
        private void CalcMemPosText(MemoryPosition mempos, ref string sLine1, ref string sLine2, ref string sLine3)
        {
            // Starting value is overwritten before each use.
            int iIndex = 1;
            try
            {
                // 1) contrast method
                if (_theCM != null)
                {
                    if (mempos.Method != Method.UNDEF)
                    {
                        // Underscores in the enum name become hyphens; for example a value named
                        // A_B is shown as A-B.
                        string sValue = mempos.Method.ToString();
                        sLine1 = sValue.Replace("_", "-");
                    }
                    else
                    {
                        sLine1 = "-";
                    }
                }

                // 2) objective
                if (_theNosepiece != null)
                {
                    if (mempos.ObjectivePos > 0)
                    {
                        // Objective positions are 1-based; for example ObjectivePos 3 reads
                        // Objectives[2].
                        iIndex = mempos.ObjectivePos - 1;
                        if (iIndex > -1 && iIndex < _theNosepiece.Objectives.Count)
                        {
                            // Formats the numeric aperture with en-US culture so it always uses a
                            // decimal point; for example magnification 10 and aperture 0.25 give
                            // 10x/0.25.
                            sLine2 = _theNosepiece.Objectives[iIndex].Magnification.ToString() + "x/" + _theNosepiece.Objectives[iIndex].NumericAperture.ToString(new CultureInfo("en-us"));
                        }
                        else
                        {
                            // A stored objective position beyond the configured objectives is
                            // shown as "?".
                            sLine2 = "?";
                        }
                    }
                    else
                    {
                        sLine2 = "";
                    }

                    // An unused position shows no objective text, even if an objective position
                    // was stored with it.
                    if (sLine2 != "" && sLine1 == "-")
                    {
                        sLine2 = "";
                    }
                }

                // 3) filter cube
                if (_theILTurret != null)
                {
                    // Cube position 0 or below means no cube was stored; positive values are
                    // 1-based into Cubes.
                    if (mempos.ILTurretPos > 0)
                    {
                        iIndex = mempos.ILTurretPos - 1;
                        sLine3 = _theILTurret.Cubes[iIndex].Name;
                    }
                    else
                    {
                        sLine3 = "";
                    }
                }
            }
            catch (CommunicationException exc)
            {
                Global.Log.WriteLine(exc, "catch CommunicationException");
            }
        }


        /// <summary>
        /// Makes the check buttons act as a radio group by unchecking all except selectedNewButton;
        /// passing null unchecks every button. It also cancels any pending GoTo blink, since
        /// changing the selection drops the mode-change step.
        /// </summary>
        private void UncheckAllPositionButtons(BRAVOZA2TextLinesButton selectedNewButton)
        {
            int iBtnCnt = this._buttonList.Count;
            for (int i = 0; i < iBtnCnt; i++)
            {
                if (this._buttonList[i].Checked == true && this._buttonList[i] != selectedNewButton)
                {
                    this._buttonList[i].Checked = false;
                }
            }

            if (_isBlinking)
                StopObjectiveButtonBlinking();
        }

        /// <summary>
        /// Clears Checked on the auto-check push buttons first, then applies the rules. With no
        /// selection, all three are disabled. With an empty position, only Set is enabled. With a
        /// stored position, Set and Clear are enabled, and GoTo is enabled only if the stored
        /// method is supported.
        /// </summary>
        private void UpdateCommandButtons()
        {
            this.SetPositionButton.Checked = false;
            this.ClearPositionButton.Checked = false;
            this.GotoPositionButton.Checked = false;

            // no memory position selected ?
            if (_iSelectedPosition <= 0)
            {
                this.SetPositionButton.Enabled = false;
                this.ClearPositionButton.Enabled = false;
                this.GotoPositionButton.Enabled = false;
                return;
            }

            // SET always enabled
            if (IsMemPosEmpty(_iSelectedPosition))
            {
                this.SetPositionButton.Enabled = true;
                this.ClearPositionButton.Enabled = false;
                this.GotoPositionButton.Enabled = false;

            }
            else
            {
                this.SetPositionButton.Enabled = true;
                this.ClearPositionButton.Enabled = true;

                if (IsMemPosValid(_iSelectedPosition))
                {
                    this.GotoPositionButton.Enabled = true;
                }
                else
                {
                    this.GotoPositionButton.Enabled = false;
                }
            }
        }

        /// <summary>
        /// GoTo may take two presses on a motorized nosepiece. If the stored objective needs an
        /// immersion/dry switch, the first press makes the switch, starts the GoTo blink, shows the
        /// notice and returns without recalling. A later press on which ChangeTurretMode returns
        /// false, or returns true while already blinking, stops the blink and recalls the position.
        /// </summary>
        private void RecallMemoryPosition(int iPosition)
        {
            if (_theMemoryFunction == null)
                return;

            if (_theNosepiece == null)
                return;

            // Position must be 1..Max; it indexes MemoryPositions as iPosition-1.
            if (iPosition <= 0 || iPosition > _theMemoryFunction.Max)
                return;

            if (_theNosepiece.Motorization == MotorizationType.Motorized)
            {
                // The && chain short-circuits, so ChangeTurretMode runs only for an objective
                // position inside 1..Objectives.Count; for any other value modeChanged is false.
                int objPos = _theMemoryFunction.MemoryPositions[iPosition - 1].ObjectivePos;
                bool modeChanged = objPos > 0 && objPos <= _theNosepiece.Objectives.Count
                    && ChangeTurretMode(_theNosepiece.Objectives[objPos - 1]);

                if (modeChanged == false)
                {
                    if (_isBlinking)
                        StopObjectiveButtonBlinking();
                }
                else
                {
                    if (!_isBlinking)
                    {
                        // start blinking of goto button
                        this.StartObjectiveButtonBlinking(iPosition - 1);
                        ShowSelectedPosInfo(iPosition);
                        return;
                    }
                    else
                    {
                        // GoTo button on the same memory position pressed
                        this.StopObjectiveButtonBlinking();
                    }
                }
            }

            // Setting Current asks the hardware to move to the stored position; a communication
            // failure is logged and the UI is left as it is.
            try
            {
                // call the memory position
                _theMemoryFunction.Current = iPosition;
            }
            catch (CommunicationException exc)
            {
                Global.Log.WriteLine(exc, "catch CommunicationException");
            }
        }

        /// <summary>
        /// No range check here; its only caller passes _iSelectedPosition after testing it is above
        /// 0.
        /// </summary>
        private void ClearMemoryPosition(int iPosition)
        {
            if (_theMemoryFunction == null)
                return;

            try
            {

                _theMemoryFunction.ClearPosition(iPosition);

            } // try
            catch (CommunicationException exc)
            {
                Global.Log.WriteLine(exc, "catch CommunicationException");
            }
        }

        /// <summary>
        /// Stores the microscope's present settings under iPosition; failures are logged only, so
        /// the button texts change only through later refreshes.
        /// </summary>
        private void StoreMemoryPosition(int iPosition)
        {
            if (_theMemoryFunction == null)
                return;

            try
            {

                _theMemoryFunction.StorePosition(iPosition);

            } // try
            catch (CommunicationException exc)
            {
                Global.Log.WriteLine(exc, "catch CommunicationException");
            }
        }

        /// <summary>
        /// ChangeTurretMode changes the turret mode best for objective being recalled
        /// if objective is combi objective, no mode change, returns false;
        /// if objective has imm mode and turret mode is dry, then change turret mode to imm and returns true.
        /// if objective has dry mode and turret mode is imm, then change turret mode to dry and returns true; 
        /// </summary>
        private bool ChangeTurretMode(Objective newObjective)
        {
            // Writing the nosepiece ImmDryMode is a hardware call; if it fails, the method returns
            // false and RecallMemoryPosition goes straight on to recall.
            try
            {

                if (newObjective.ImmDryMode.Combi)
                {
                    return false;
                }

                // if objective has imm mode and turret mode is dry, then change turret mode to imm
                if (_theNosepiece.ImmDryMode == ImmDryMode.Dry &&
                    newObjective.ImmDryMode.Imm)
                {
                    this._theNosepiece.ImmDryMode = ImmDryMode.Imm;
                    return true;

                }
                // if objective has dry mode and turret mode is imm, then change turret mode to dry
                else if (_theNosepiece.ImmDryMode == ImmDryMode.Imm &&
                    newObjective.ImmDryMode.Dry)
                {
                    this._theNosepiece.ImmDryMode = ImmDryMode.Dry;
                    return true;
                }
            }
            catch (CommunicationException exc)
            {
                Global.Log.WriteLine(exc, "catch CommunicationException");
                return false;
            }

            return false;
        }

        /// <summary>
        /// Makes the GoTo command blink and sets _isBlinking, which changes what the next GoTo
        /// press does and adds the changing-mode line to the info label.
        /// </summary>
        private void StartObjectiveButtonBlinking(int iButtonIndex)
        {
            // start blinking
            this.GotoPositionButton.Blinking = true;

            _isBlinking = true;
        }

        /// <summary>
        /// Does nothing when no blink is active, so callers may call it without checking first.
        /// </summary>
        private void StopObjectiveButtonBlinking()
        {
            if (!_isBlinking)
                return;

            this.GotoPositionButton.Blinking = false;
            _isBlinking = false;
        }

        // change current selected memory position
        private void UpdateSelectedMemoryFunction(int position)
        {
            // keep current selected memory position
            this._iSelectedPosition = position;

            // update button state
            UpdateCommandButtons();

            // update local button checked state
            int iIndex = position - 1;
            // Positions 1..6 select a button. 0, which the hardware event handlers pass, or any
            // other out-of-range value goes to the else branch, which empties the label and
            // unchecks every button.
            if (iIndex >= 0 && iIndex < this._buttonList.Count)
            {
                // A button whose Tag was never filled is not checked, and the label keeps its
                // text.
                if (_buttonList[iIndex].Tag != null)
                {
                    ShowSelectedPosInfo((MemoryPosition)_buttonList[iIndex].Tag);

                    // update button checked state
                    _buttonList[iIndex].Checked = true;
                    // The target is checked before the others are cleared, and it is passed in so
                    // it survives the sweep.
                    UncheckAllPositionButtons(_buttonList[iIndex]);
                }
            }
            else
            {
                // The cast picks the MemoryPosition overload, which empties the label for null.
                ShowSelectedPosInfo((MemoryPosition)null);
                UncheckAllPositionButtons(null);
            }
        }

        /// <summary>
        /// Counts a position as empty when there is no memory function, the position has no list
        /// entry (for example position 7 with six entries), or its method is UNDEF.
        /// </summary>
        private bool IsMemPosEmpty(int iPosition)
        {
            if (this._theMemoryFunction == null)
                return true;

            int iIndex = iPosition - 1;
            if (iIndex < 0 || iIndex >= this._theMemoryFunction.MemoryPositions.Count)
                return true;

            if (this._theMemoryFunction.MemoryPositions[iIndex].Method == Method.UNDEF)
                return true;

            return false;
        }

        /// <summary>
        /// Valid means the stored method gives a non-null result from _theCM.Supported.Find; this
        /// alone enables GoTo for a stored position.
        /// </summary>
        private bool IsMemPosValid(int iPosition)
        {
            if (this._theMemoryFunction == null)
                return false;

            if (this._theCM == null)
                return false;

            int iIndex = iPosition - 1;
            if (iIndex >= 0 && iIndex < this._theMemoryFunction.MemoryPositions.Count)
            {
                if (this._theCM.Supported.Find(this._theMemoryFunction.MemoryPositions[iIndex].Method) != null)
                {
                    return true;
                }
            }
            return false;
        }

        // Instance_CultureChanged
        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            // Reloads the caption and command texts in the new language; memory button texts are
            // only rebuilt by later refreshes.
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        #region event handler

        //
        // when memory position changed
        //
        private void MemoryFunction_Changed(Unit theUnit, int iValue)
        {
            // Events that arrive while the page is not activated are dropped, not queued.
            if (!Activated)
                return;

            // queue the call to update the GUI if not called from right thread
            if (base.InvokeSelf(new ControlChanged(this.MemoryFunction_Changed), theUnit, iValue))
                return;

            // A memory change reported by the hardware cancels any pending mode-change GoTo.
            if (_isBlinking)
                StopObjectiveButtonBlinking();

            // Selects the reported position, then rewrites its button text; for example iValue 3
            // checks button 3 and shows its details.
            UpdateSelectedMemoryFunction(iValue);
            ShowMemPosSettingsOnButton(iValue);
            return;
        }

        /// <summary>
        /// Routes its arguments to MemoryFunction_Changed through InvokeSelf, using the same
        /// activation check.
        /// </summary>
        private void MemoryFunction_Called(Unit u, int pos)
        {
            if (!Activated)
                return;

            // queue the call to update the GUI if not called from right thread
            base.InvokeSelf(new ControlChanged(this.MemoryFunction_Changed), u, pos);
        }

        //
        // when nosepiece position changed
        //
        private void Nosepiece_PositionChanged(Unit u, int pos)
        {
            if (!Activated)
                return;

            // queue the call to update the GUI if not called from right thread
            if (base.InvokeSelf(new ControlChanged(this.Nosepiece_PositionChanged), u, pos))
                return;

            // A new objective makes the shown selection out of date, so the selection, the checks
            // and the label are cleared.
            UpdateSelectedMemoryFunction(0);
        }

        //
        // when contrasting method changed
        //
        private void ContrastingMethod_Changed(Unit u, Method m)
        {
            if (!Activated)
                return;

            // queue the call to update the GUI if not called from right thread
            if (base.InvokeSelf(new ContrastingMethodChanged(this.ContrastingMethod_Changed), u, m))
                return;

            // A contrasting method change clears the selection the same way.
            UpdateSelectedMemoryFunction(0);
        }

        private void ILTurret_PositionChanged(Unit u, int pos)
        {
            if (!Activated)
                return;

            // queue the call to update the GUI if not called from right thread
            if (base.InvokeSelf(new ControlChanged(this.ILTurret_PositionChanged), u, pos))
                return;

            // A turret position change clears the selection the same way.
            UpdateSelectedMemoryFunction(0);
        }

        private void ILTurret_ConfigurationChanged(Unit u, int pos)
        {
            if (!Activated)
                return;

            // queue the call to update the GUI if not called from right thread
            if (base.InvokeSelf(new ControlChanged(this.ILTurret_ConfigurationChanged), u, pos))
                return;

            // A turret configuration change can alter cube names, so the selection is cleared here
            // too.
            UpdateSelectedMemoryFunction(0);
        }
        #endregion

        #region GUI callbacks

        /// <summary>
        /// The label is emptied first, so a position with no Tag shows nothing. When the button is
        /// checked, position 1 becomes the selection, its details are shown and the others are
        /// unchecked. When it is unchecked, the selection becomes 0 and any blink stops. In both
        /// cases the command states are recomputed.
        /// </summary>
        private void bravoZa2TextLinesButton1_Click(object sender, EventArgs e)
        {
            this.labelInfo.Text = "";
            if (MemoryFunctionButton1.Checked)
            {
                // set selected position
                this._iSelectedPosition = 1;
                // show the attributes
                if (this.MemoryFunctionButton1.Tag != null)
                {
                    ShowSelectedPosInfo((MemoryPosition)this.MemoryFunctionButton1.Tag);
                }
                UncheckAllPositionButtons(this.MemoryFunctionButton1);
            }
            else
            {
                // unselect the localized button
                this._iSelectedPosition = 0;
                if (_isBlinking)
                    StopObjectiveButtonBlinking();
            }
            UpdateCommandButtons();
        }

        /// <summary>
        /// Same pattern as the first button, for position 2.
        /// </summary>
        private void bravoZa2TextLinesButton2_Click(object sender, EventArgs e)
        {
            this.labelInfo.Text = "";
            if (MemoryFunctionButton2.Checked)
            {
                // set selected position
                this._iSelectedPosition = 2;
                // show the attributes
                if (this.MemoryFunctionButton2.Tag != null)
                {
                    ShowSelectedPosInfo((MemoryPosition)this.MemoryFunctionButton2.Tag);
                }
                UncheckAllPositionButtons(this.MemoryFunctionButton2);
            }
            else
            {
                // unselect the localized button
                this._iSelectedPosition = 0;
                if (_isBlinking)
                    StopObjectiveButtonBlinking();
            }
            UpdateCommandButtons();
        }

        /// <summary>
        /// Same pattern as the first button, for position 3.
        /// </summary>
        private void bravoZa2TextLinesButton3_Click(object sender, EventArgs e)
        {
            this.labelInfo.Text = "";
            if (MemoryFunctionButton3.Checked)
            {
                // set selected position
                this._iSelectedPosition = 3;
                // show the attributes
                if (this.MemoryFunctionButton3.Tag != null)
                {
                    ShowSelectedPosInfo((MemoryPosition)this.MemoryFunctionButton3.Tag);
                }
                UncheckAllPositionButtons(this.MemoryFunctionButton3);
            }
            else
            {
                // unselect the localized button
                this._iSelectedPosition = 0;
                if (_isBlinking)
                    StopObjectiveButtonBlinking();
            }
            UpdateCommandButtons();
        }

        /// <summary>
        /// Same pattern as the first button, for position 4.
        /// </summary>
        private void bravoZa2TextLinesButton4_Click(object sender, EventArgs e)
        {
            this.labelInfo.Text = "";
            if (MemoryFunctionButton4.Checked)
            {
                // set selected position
                this._iSelectedPosition = 4;
                // show the attributes
                if (this.MemoryFunctionButton4.Tag != null)
                {
                    ShowSelectedPosInfo((MemoryPosition)this.MemoryFunctionButton4.Tag);
                }
                UncheckAllPositionButtons(this.MemoryFunctionButton4);
            }
            else
            {
                // unselect the localized button
                this._iSelectedPosition = 0;
                if (_isBlinking)
                    StopObjectiveButtonBlinking();
            }
            UpdateCommandButtons();
        }

        /// <summary>
        /// Position 5 is selected through UpdateSelectedMemoryFunction, which also updates
        /// commands, shows the Tag details, checks this button and unchecks the others; the call
        /// after it then finds nothing left to uncheck.
        /// </summary>
        private void bravoZa2TextLinesButton5_Click(object sender, EventArgs e)
        {
            this.labelInfo.Text = "";
            if (MemoryFunctionButton5.Checked)
            {
                // set selected position
                this._iSelectedPosition = 5;
                UpdateSelectedMemoryFunction(_iSelectedPosition);
                UncheckAllPositionButtons(this.MemoryFunctionButton5);
            }
            else
            {
                // unselect the localized button
                this._iSelectedPosition = 0;
                if (_isBlinking)
                    StopObjectiveButtonBlinking();
            }
            UpdateCommandButtons();
        }

        /// <summary>
        /// Same pattern as the first button, for position 6.
        /// </summary>
        private void bravoZa2TextLinesButton6_Click(object sender, EventArgs e)
        {
            this.labelInfo.Text = "";
            if (MemoryFunctionButton6.Checked)
            {
                // set selected position
                this._iSelectedPosition = 6;
                if (this.MemoryFunctionButton6.Tag != null)
                {
                    ShowSelectedPosInfo((MemoryPosition)this.MemoryFunctionButton6.Tag);
                }
                UncheckAllPositionButtons(this.MemoryFunctionButton6);
            }
            else
            {
                // unselect the localized button
                this._iSelectedPosition = 0;
                if (_isBlinking)
                    StopObjectiveButtonBlinking();
            }
            UpdateCommandButtons();
        }

        /// <summary>
        /// Stores the current microscope state only when a position is selected.
        /// </summary>
        private void SetButton_Click(object sender, EventArgs e)
        {
            if (this._iSelectedPosition > 0)
            {
                this.StoreMemoryPosition(this._iSelectedPosition);
            }
        }

        /// <summary>
        /// Stops the blink before clearing, so no pending GoTo stays tied to a position that is now
        /// empty.
        /// </summary>
        private void ClearButton_Click(object sender, EventArgs e)
        {
            if (this._iSelectedPosition > 0)
            {
                this.StopObjectiveButtonBlinking();
                this.ClearMemoryPosition(this._iSelectedPosition);
            }
        }

        /// <summary>
        /// Hands over to RecallMemoryPosition, which may use this press only to switch the
        /// nosepiece mode.
        /// </summary>
        private void GoToButton_Click(object sender, EventArgs e)
        {
            if (this._iSelectedPosition > 0)
            {
                this.RecallMemoryPosition(this._iSelectedPosition);
            }
        }

        #endregion

        /// <summary>
        /// Disposes the designer component container before the base class disposes the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the default geometry, fonts and texts; the constructor later moves these controls
        /// when the old style is active, and buttons start with "-" until a refresh fills them.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelInfo = new BRAVOZALabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.MemoryFunctionButton6 = new BRAVOZA2TextLinesButton();
            this.MemoryFunctionButton5 = new BRAVOZA2TextLinesButton();
            this.MemoryFunctionButton4 = new BRAVOZA2TextLinesButton();
            this.MemoryFunctionButton3 = new BRAVOZA2TextLinesButton();
            this.MemoryFunctionButton2 = new BRAVOZA2TextLinesButton();
            this.MemoryFunctionButton1 = new BRAVOZA2TextLinesButton();
            this.GotoPositionButton = new BRAVOZASmallButton();
            this.ClearPositionButton = new BRAVOZASmallButton();
            this.SetPositionButton = new BRAVOZASmallButton();
            this.SuspendLayout();
            // 
            // labelInfo
            // 
            this.labelInfo.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelInfo.Font = new System.Drawing.Font("Tahoma", 18F, System.Drawing.FontStyle.Regular);
            this.labelInfo.ForeColor = System.Drawing.Color.Black;
            this.labelInfo.LargeRoundings = true;
            this.labelInfo.Location = new System.Drawing.Point(13, 23);
            this.labelInfo.Name = "labelInfo";
            this.labelInfo.Size = new System.Drawing.Size(513, 156);
            this.labelInfo.TabIndex = 16;
            this.labelInfo.TextAlignHorizontal = System.Drawing.StringAlignment.Near;
            this.labelInfo.TextAlignVertical = System.Drawing.StringAlignment.Near;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(13, 350);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(513, 2);
            // 
            // MemoryFunctionButton6
            // 
            this.MemoryFunctionButton6.AutoCheck = true;
            this.MemoryFunctionButton6.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.MemoryFunctionButton6.BlackSelectedBackground = false;
            this.MemoryFunctionButton6.Blinking = false;
            this.MemoryFunctionButton6.ButtonType = ButtonType.CheckButton;
            this.MemoryFunctionButton6.Checked = false;
            this.MemoryFunctionButton6.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.MemoryFunctionButton6.ImageIndex = -1;
            this.MemoryFunctionButton6.ImageIndexDisabled = -1;
            this.MemoryFunctionButton6.ImageIndexSelected = -1;
            this.MemoryFunctionButton6.ImageList = null;
            this.MemoryFunctionButton6.Location = new System.Drawing.Point(363, 272);
            this.MemoryFunctionButton6.Name = "MemoryFunctionButton6";
            this.MemoryFunctionButton6.Size = new System.Drawing.Size(166, 60);
            this.MemoryFunctionButton6.TabIndex = 14;
            this.MemoryFunctionButton6.Text = "-";
            this.MemoryFunctionButton6.Text2 = "";
            this.MemoryFunctionButton6.Click += new System.EventHandler(this.bravoZa2TextLinesButton6_Click);
            // 
            // MemoryFunctionButton5
            // 
            this.MemoryFunctionButton5.AutoCheck = true;
            this.MemoryFunctionButton5.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.MemoryFunctionButton5.BlackSelectedBackground = false;
            this.MemoryFunctionButton5.Blinking = false;
            this.MemoryFunctionButton5.ButtonType = ButtonType.CheckButton;
            this.MemoryFunctionButton5.Checked = false;
            this.MemoryFunctionButton5.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.MemoryFunctionButton5.ImageIndex = -1;
            this.MemoryFunctionButton5.ImageIndexDisabled = -1;
            this.MemoryFunctionButton5.ImageIndexSelected = -1;
            this.MemoryFunctionButton5.ImageList = null;
            this.MemoryFunctionButton5.Location = new System.Drawing.Point(187, 272);
            this.MemoryFunctionButton5.Name = "MemoryFunctionButton5";
            this.MemoryFunctionButton5.Size = new System.Drawing.Size(166, 60);
            this.MemoryFunctionButton5.TabIndex = 13;
            this.MemoryFunctionButton5.Text = "-";
            this.MemoryFunctionButton5.Text2 = "";
            this.MemoryFunctionButton5.Click += new System.EventHandler(this.bravoZa2TextLinesButton5_Click);
            // 
            // MemoryFunctionButton4
            // 
            this.MemoryFunctionButton4.AutoCheck = true;
            this.MemoryFunctionButton4.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.MemoryFunctionButton4.BlackSelectedBackground = false;
            this.MemoryFunctionButton4.Blinking = false;
            this.MemoryFunctionButton4.ButtonType = ButtonType.CheckButton;
            this.MemoryFunctionButton4.Checked = false;
            this.MemoryFunctionButton4.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.MemoryFunctionButton4.ImageIndex = -1;
            this.MemoryFunctionButton4.ImageIndexDisabled = -1;
            this.MemoryFunctionButton4.ImageIndexSelected = -1;
            this.MemoryFunctionButton4.ImageList = null;
            this.MemoryFunctionButton4.Location = new System.Drawing.Point(10, 272);
            this.MemoryFunctionButton4.Name = "MemoryFunctionButton4";
            this.MemoryFunctionButton4.Size = new System.Drawing.Size(166, 60);
            this.MemoryFunctionButton4.TabIndex = 12;
            this.MemoryFunctionButton4.Text = "-";
            this.MemoryFunctionButton4.Text2 = "";
            this.MemoryFunctionButton4.Click += new System.EventHandler(this.bravoZa2TextLinesButton4_Click);
            // 
            // MemoryFunctionButton3
            // 
            this.MemoryFunctionButton3.AutoCheck = true;
            this.MemoryFunctionButton3.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.MemoryFunctionButton3.BlackSelectedBackground = false;
            this.MemoryFunctionButton3.Blinking = false;
            this.MemoryFunctionButton3.ButtonType = ButtonType.CheckButton;
            this.MemoryFunctionButton3.Checked = false;
            this.MemoryFunctionButton3.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.MemoryFunctionButton3.ImageIndex = -1;
            this.MemoryFunctionButton3.ImageIndexDisabled = -1;
            this.MemoryFunctionButton3.ImageIndexSelected = -1;
            this.MemoryFunctionButton3.ImageList = null;
            this.MemoryFunctionButton3.Location = new System.Drawing.Point(363, 197);
            this.MemoryFunctionButton3.Name = "MemoryFunctionButton3";
            this.MemoryFunctionButton3.Size = new System.Drawing.Size(166, 60);
            this.MemoryFunctionButton3.TabIndex = 11;
            this.MemoryFunctionButton3.Text = "-";
            this.MemoryFunctionButton3.Text2 = "";
            this.MemoryFunctionButton3.Click += new System.EventHandler(this.bravoZa2TextLinesButton3_Click);
            // 
            // MemoryFunctionButton2
            // 
            this.MemoryFunctionButton2.AutoCheck = true;
            this.MemoryFunctionButton2.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.MemoryFunctionButton2.BlackSelectedBackground = false;
            this.MemoryFunctionButton2.Blinking = false;
            this.MemoryFunctionButton2.ButtonType = ButtonType.CheckButton;
            this.MemoryFunctionButton2.Checked = false;
            this.MemoryFunctionButton2.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.MemoryFunctionButton2.ImageIndex = -1;
            this.MemoryFunctionButton2.ImageIndexDisabled = -1;
            this.MemoryFunctionButton2.ImageIndexSelected = -1;
            this.MemoryFunctionButton2.ImageList = null;
            this.MemoryFunctionButton2.Location = new System.Drawing.Point(187, 197);
            this.MemoryFunctionButton2.Name = "MemoryFunctionButton2";
            this.MemoryFunctionButton2.Size = new System.Drawing.Size(166, 60);
            this.MemoryFunctionButton2.TabIndex = 10;
            this.MemoryFunctionButton2.Text = "-";
            this.MemoryFunctionButton2.Text2 = "";
            this.MemoryFunctionButton2.Click += new System.EventHandler(this.bravoZa2TextLinesButton2_Click);
            // 
            // MemoryFunctionButton1
            // 
            this.MemoryFunctionButton1.AutoCheck = true;
            this.MemoryFunctionButton1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.MemoryFunctionButton1.BlackSelectedBackground = false;
            this.MemoryFunctionButton1.Blinking = false;
            this.MemoryFunctionButton1.ButtonType = ButtonType.CheckButton;
            this.MemoryFunctionButton1.Checked = false;
            this.MemoryFunctionButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.MemoryFunctionButton1.ImageIndex = -1;
            this.MemoryFunctionButton1.ImageIndexDisabled = -1;
            this.MemoryFunctionButton1.ImageIndexSelected = -1;
            this.MemoryFunctionButton1.ImageList = null;
            this.MemoryFunctionButton1.Location = new System.Drawing.Point(10, 197);
            this.MemoryFunctionButton1.Name = "MemoryFunctionButton1";
            this.MemoryFunctionButton1.Size = new System.Drawing.Size(166, 60);
            this.MemoryFunctionButton1.TabIndex = 9;
            this.MemoryFunctionButton1.Text = "TL-BF";
            this.MemoryFunctionButton1.Text2 = "5x";
            this.MemoryFunctionButton1.Click += new System.EventHandler(this.bravoZa2TextLinesButton1_Click);
            // 
            // GotoPositionButton
            // 
            this.GotoPositionButton.AutoCheck = true;
            this.GotoPositionButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.GotoPositionButton.BlackSelectedBackground = false;
            this.GotoPositionButton.Blinking = false;
            this.GotoPositionButton.ButtonType = ButtonType.PushButton;
            this.GotoPositionButton.Checked = false;
            this.GotoPositionButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.GotoPositionButton.iLeftImageIndex = -1;
            this.GotoPositionButton.ImageIndex = -1;
            this.GotoPositionButton.ImageIndexDisabled = -1;
            this.GotoPositionButton.ImageIndexSelected = -1;
            this.GotoPositionButton.ImageList = null;
            this.GotoPositionButton.iRightImageIndex = -1;
            this.GotoPositionButton.Location = new System.Drawing.Point(360, 370);
            this.GotoPositionButton.Name = "GotoPositionButton";
            this.GotoPositionButton.Size = new System.Drawing.Size(169, 44);
            this.GotoPositionButton.TabIndex = 8;
            this.GotoPositionButton.Text = "GoTo";
            this.GotoPositionButton.Click += new System.EventHandler(this.GoToButton_Click);
            // 
            // ClearPositionButton
            // 
            this.ClearPositionButton.AutoCheck = true;
            this.ClearPositionButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.ClearPositionButton.BlackSelectedBackground = false;
            this.ClearPositionButton.Blinking = false;
            this.ClearPositionButton.ButtonType = ButtonType.PushButton;
            this.ClearPositionButton.Checked = false;
            this.ClearPositionButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.ClearPositionButton.iLeftImageIndex = -1;
            this.ClearPositionButton.ImageIndex = -1;
            this.ClearPositionButton.ImageIndexDisabled = -1;
            this.ClearPositionButton.ImageIndexSelected = -1;
            this.ClearPositionButton.ImageList = null;
            this.ClearPositionButton.iRightImageIndex = -1;
            this.ClearPositionButton.Location = new System.Drawing.Point(186, 370);
            this.ClearPositionButton.Name = "ClearPositionButton";
            this.ClearPositionButton.Size = new System.Drawing.Size(169, 44);
            this.ClearPositionButton.TabIndex = 7;
            this.ClearPositionButton.Text = "Clear";
            this.ClearPositionButton.Click += new System.EventHandler(this.ClearButton_Click);
            // 
            // SetPositionButton
            // 
            this.SetPositionButton.AutoCheck = true;
            this.SetPositionButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.SetPositionButton.BlackSelectedBackground = false;
            this.SetPositionButton.Blinking = false;
            this.SetPositionButton.ButtonType = ButtonType.PushButton;
            this.SetPositionButton.Checked = false;
            this.SetPositionButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular);
            this.SetPositionButton.iLeftImageIndex = -1;
            this.SetPositionButton.ImageIndex = -1;
            this.SetPositionButton.ImageIndexDisabled = -1;
            this.SetPositionButton.ImageIndexSelected = -1;
            this.SetPositionButton.ImageList = null;
            this.SetPositionButton.iRightImageIndex = -1;
            this.SetPositionButton.Location = new System.Drawing.Point(10, 370);
            this.SetPositionButton.Name = "SetPositionButton";
            this.SetPositionButton.Size = new System.Drawing.Size(169, 44);
            this.SetPositionButton.TabIndex = 6;
            this.SetPositionButton.Text = "Set";
            this.SetPositionButton.Click += new System.EventHandler(this.SetButton_Click);
            // 
            // TabPage1_UserControl2
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.MemoryFunctionButton6);
            this.Controls.Add(this.MemoryFunctionButton5);
            this.Controls.Add(this.MemoryFunctionButton4);
            this.Controls.Add(this.MemoryFunctionButton3);
            this.Controls.Add(this.MemoryFunctionButton2);
            this.Controls.Add(this.MemoryFunctionButton1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.labelInfo);
            this.Controls.Add(this.GotoPositionButton);
            this.Controls.Add(this.ClearPositionButton);
            this.Controls.Add(this.SetPositionButton);
            this.ForeColor = System.Drawing.Color.Black;
            this.Name = "TabPage1_UserControl2";
            this.Size = new System.Drawing.Size(540, 420);
            this.ResumeLayout(false);
        }
    }
}
