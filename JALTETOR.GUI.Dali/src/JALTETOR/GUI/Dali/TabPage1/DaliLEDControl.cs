/*
 * Builds and runs a tab-page subcontrol with one vertical slider and one shutter toggle button per
 * LED module of the microscope's DaliLED unit, plus, on pathology stands, one extra shutter button
 * on the main form's vertical panel. BuildGUILayout first maps the HAL components, then either
 * creates five fixed demo sliders and shutters or creates them from DaliLED.LEDs, subscribing to
 * the DaliLED and illumination-turret callbacks. Slider moves write the LED current back by module
 * number; shutter clicks toggle the LED shutter whose module number is kept in the button's Name.
 * Hardware callbacks and UpdateData enable, activate and refresh sliders and shutters from the
 * cached shutter status and the current turret cube, and only while the control is Activated. The
 * main-form button switches all LEDs on and later restores the saved shutter pattern.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using VelmeTro.Embedded;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.Embedded.Hal;
using System.Windows.Forms;
using VelmeTro.WinCE.HelperClasses;
using static VelmeTro.Embedded.HardwareModel;
using System.Reflection;
using System.Drawing;

namespace JALTETOR.GUI.Dali.TabPage1
{
    /// <summary>
    /// This is the subcontrol from DaliLED in the main form
    /// </summary>
    public class DaliLEDControl : LASSubControlClass, ITabPageForm
    {
        private IMainForm _theMainForm;
        private Panel _theMainFormVerticalPanel;
        private EHALMicroscope _theMicroscope;
        private DaliLED _theDaliLED;
        private ILTurret _theILTurret;
        /// <summary>
        /// One slider per LED module, in the same order as DaliLED.LEDs. Each slider's
        /// LEDModuleNumber ties it to its module, and GetLEDIndex finds a slider by that number.
        /// </summary>
        private List<BRAVOZAVerticalSlider> _theLedSlider = new List<BRAVOZAVerticalSlider>();
        /// <summary>
        /// Shutter buttons in the same order as the sliders. Each button's Name holds its LED
        /// module number as text, which GetShutterLEDModuleIndex parses back.
        /// </summary>
        private List<BRAVOZAMicroButton> _theShutter = new List<BRAVOZAMicroButton>();
        /// <summary>
        /// Shutter button placed on the main form's vertical panel. BuildMainFormPanelShutter adds
        /// it to the panel only on pathology stands. Activate and Deactivate show and hide it
        /// because it sits outside this control.
        /// </summary>
        private BRAVOZAMiniButton _theShutterMainForm = new BRAVOZAMiniButton(true);

        /// <summary>
        /// The "16" images go to the per-module shutters and the "24" images to the main-form
        /// shutter. LoadIcons fills both sets from the same 24-pixel resources.
        /// </summary>
        private Image _shutter_Standard16;
        private Image _shutter_Selected16;
        private Image _shutter_Disabled16;
        private Image _shutter_Standard24;
        private Image _shutter_Selected24;
        private Image _shutter_Disabled24;
        /// <summary>
        /// Assembly whose embedded resources supply the shutter PNG files.
        /// </summary>
        private Assembly asm = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

        /// <summary>
        /// Height reserved for a toolbar on the DaliSLIDE layout. It is subtracted from the slider
        /// height and added to the slider row's y position.
        /// </summary>
        private int _hightSubPanelToolbar = 42;
        /// <summary>
        /// Last known shutter state per LED. Entry k belongs to module number k + 1 (see
        /// DisableLEDSlider and ShowShutterAll).
        /// </summary>
        private bool[] _ShutterStatus;
        /// <summary>
        /// Chooses what the next main-form shutter click does. When false, the click saves the
        /// status and switches all LEDs on. When true, it restores the saved status. The on/off
        /// callback also sets it to true when its first five entries are all false.
        /// </summary>
        private bool _RestoreSavedLEDStatus;
        /// <summary>
        /// Shutter pattern saved by one main-form click and sent back to the hardware by the next
        /// one.
        /// </summary>
        private bool[] _OldLEDShutterStatus;
        /// <summary>
        /// Selects the DaliSTAND geometry instead of the DaliSLIDE one, and is part of the
        /// condition for building the main-form shutter.
        /// </summary>
        private bool _isDaliStand;

        private IContainer components = null;

        /// <summary>
        /// Dali Control GUI
        /// </summary>
        /// <param name="mainForm">The main form</param>
        /// <param name="isDaliStand">False if DaliSLIDE, true if DaliSTAND</param>
        public DaliLEDControl(IMainForm mainForm, bool isDaliStand)
        {
            _isDaliStand = isDaliStand;
            this.InitializeComponent();
            _theMainForm = mainForm;
            // Without a main form, the vertical panel stays unset.
            if (_theMainForm != null)
            {
                _theMainFormVerticalPanel = _theMainForm.VerticalButtonPanel;
            }
        }

        /// <summary>
        /// Gui maped to subcontrol
        /// </summary>
        public override void BuildGUILayout()
        {
            // Mapping must come first, because the hardware branch below returns early when no
            // DaliLED was found.
            this.InternalMapMicroscopeComponents();

            // Demo mode builds five fixed sliders and shutters with made-up values. It subscribes
            // only to culture changes, not to hardware callbacks.
            if (Global.DemoMode)
            {
                LoadIcons();
                SubscribeEventhandlers();

                // Five entries, matching the five demo modules.
                _OldLEDShutterStatus = new bool[5];

                //Add Slider to Form Controls
                for (int i = 0; i < 5; i++)
                {
                    _theLedSlider.Add(new BRAVOZAVerticalSlider());
                }

                for (int i = 0; i < _theLedSlider.Count; i++)
                {
                    // Demo wavelengths step by 20: slider 0 gets 380 and slider 4 gets 460.
                    _theLedSlider[i].WaveLength = 380 + i * 20;
                    // Each demo slider gets a different colour by adding i * 0x200000 to the
                    // packed ARGB value.
                    _theLedSlider[i].SliderColor = Color.FromArgb(0x7880C0A0 + i * 0x200000);
                    // Demo start values are 0, 20, 40, 60 and 80.
                    _theLedSlider[i].Current = i * 20;
                    _theLedSlider[i].SliderValueMax = 100;
                    _theLedSlider[i].SliderValueMin = 0;
                    // Demo module numbers run from 0 to 4 and match the shutter Names set below.
                    _theLedSlider[i].LEDModuleNumber = i;
                    _theLedSlider[i].SliderScrollMode = VelmeTro.WinCE.QVGACompactGUI.ScrollMode.Off;
                    _theLedSlider[i].BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
                    _theLedSlider[i].SliderValueStepSize = 1;
                    _theLedSlider[i].TimerInterval = 200;
                    _theLedSlider[i].Enabled = true;
                    _theLedSlider[i].Visible = true;
                    _theLedSlider[i].Activated = true;
                    _theLedSlider[i].BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
                    if (Helper.IsDaliLED4000())
                    {
                        _theLedSlider[i].EnableDeactivatedValueSet = true;
                    }
                }

                // Size is set before location because SetSliderLocation centres each slider using
                // its Width. Events and form registration follow once the geometry is fixed.
                this.SetSliderSize();
                this.SetSliderLocation();
                this.AddSliderEvents();
                this.AddSliderToFormControls();
                for (int i = 0; i < 5; i++)
                {
                    _theShutter.Add(new BRAVOZAMicroButton());
                }

                for (int i = 0; i < _theShutter.Count; i++)
                {
                    _theShutter[i].Enabled = true;
                    _theShutter[i].Visible = true;
                    _theShutter[i].BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
                    _theShutter[i].ForeColor = Color.FromArgb(41, 41, 41);
                    // The Name carries the module number; GetShutterLEDModuleIndex parses it back
                    // when the button is clicked.
                    _theShutter[i].Name = i.ToString(); // LEDModuleNumber 
                    _theShutter[i].BlackSelectedBackground = true;
                    // Each button gets its own three-image list: index 0 standard, index 1
                    // selected, index 2 disabled. If any icon is missing, no images are assigned
                    // and the indices stay at their defaults.
                    _theShutter[i].ImageList = new ImageList();
                    _theShutter[i].ImageList.ImageSize = new Size(24, 24);
                    if ((_shutter_Standard16 != null) && (_shutter_Selected16 != null) && (_shutter_Disabled16 != null))
                    {
                        _theShutter[i].ImageList.Images.Add(_shutter_Standard16);
                        _theShutter[i].ImageList.Images.Add(_shutter_Selected16);
                        _theShutter[i].ImageList.Images.Add(_shutter_Disabled16);

                        _theShutter[i].ImageIndex = 0;
                        _theShutter[i].ImageIndexSelected = 1;
                        _theShutter[i].ImageIndexDisabled = 2;
                    }
                }
                // Fixed demo states: slider 1 is disabled and deactivated, and its shutter is
                // disabled. Slider 2 stays enabled but deactivated.
                _theLedSlider[1].Enabled = false;
                _theLedSlider[1].Activated = false;
                _theLedSlider[2].Enabled = true;
                _theLedSlider[2].Activated = false;

                _theShutter[1].Enabled = false;

                // Location needs the buttons' Width and Height, so it runs after they exist. The
                // main-form shutter is added only when the demo stand type is Pathology.
                this.SetShutterLocation();
                this.AddShutterToFormControl();
                this.AddShutterEvents();
                this.BuildMainFormPanelShutter();

                // Ends here so the hardware branch below is not run in demo mode.
                return;
            }
            else
            {
                // Without a DaliLED, no sliders or shutters are created and the control stays
                // empty.
                if (_theDaliLED == null)
                {
                    return;
                }

                this.LoadIcons();
                // One entry per possible LED. The first main-form click replaces this array with
                // the hardware's current status.
                this._OldLEDShutterStatus = new bool[_theDaliLED.MaxLEDs];

                this.SetLocalizedStrings();
                this.LoadLocalizedStrings();

                this.SubscribeEventhandlers();

                // Sliders are built before shutters. Both lists are filled in DaliLED.LEDs order,
                // so index i in each refers to the same module.
                this.BuildLEDSlider();

                this.BuildShutter();
            }
        }

        public override void Deactivate()
        {
            base.Deactivate();
            // The main-form button lives on the shared vertical panel, so it is hidden and
            // disabled whenever this tab is not shown.
            this._theShutterMainForm.Visible = false;
            this._theShutterMainForm.Enabled = false;
        }

        public override void Activate()
        {
            base.Activate();
            // Shows the main-form button again; it appears only if BuildMainFormPanelShutter added
            // it to the panel.
            this._theShutterMainForm.Visible = true;
            this._theShutterMainForm.Enabled = true;
        }

        #region ITabPageForm-Interface Implementations
        public override void CultureChangePlugin()
        {
            this.LoadLocalizedStrings();
            this.SetLocalizedStrings();
        }
        #endregion

        private void LoadIcons()
        {
            //Load from StyleNamedAssembly
            _shutter_Standard16 = new Bitmap(asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterStandard24.png"));
            _shutter_Selected16 = new Bitmap(asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterSelectedBlack24.png"));
            _shutter_Disabled16 = new Bitmap(asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterDisabled24.png"));

            _shutter_Standard24 = new Bitmap(asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterStandard24.png"));
            _shutter_Selected24 = new Bitmap(asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterSelectedBlack24.png"));
            _shutter_Disabled24 = new Bitmap(asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterDisabled24.png"));
        }

        /// <summary>
        /// Update GUI Items of Masterpage
        /// </summary>
        public override void UpdateData()
        {
            if (_theDaliLED == null)
            {
                return;
            }
            //Update Shutter Status first
            _ShutterStatus = new bool[_theDaliLED.MaxLEDs];
            // The shutter status is fetched first because both UpdateLEDSlider and UpdateShutter
            // read _ShutterStatus.
            _ShutterStatus = _theDaliLED.GetAllShutterStatus();

            //Enable/Disable Slider
            this.UpdateLEDSlider();
            //Update value of Slider and shutter status

            if (Helper.IsDaliLED4000())
            {
                // On DaliLED4000 hardware, the shutter buttons are refreshed from the status
                // directly. On other hardware, the cube matching in UpdateLEDSlider refreshes
                // them, but only when the LED slider position is LED or LED_EL.
                this.UpdateShutter();
            }
        }

        /// <summary>
        /// Map Microscope Components to internal Microscope Components
        /// </summary>
        private void InternalMapMicroscopeComponents()
        {
            // Reads the HAL again on each call. If no microscope is present, the DaliLED and
            // turret fields keep their previous values.
            _theMicroscope = Global.theHAL.Microscope;
            if (_theMicroscope != null)
            {
                this._theDaliLED = Global.theHAL.Microscope.DaliLED;
                this._theILTurret = Global.theHAL.Microscope.ILTurret;
            }
        }

        private void SubscribeEventhandlers()
        {
            // Both branches listen for culture changes. Hardware callbacks are wired only outside
            // demo mode, and only for components that were found.
            if (Global.DemoMode)
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
            }
            else
            {
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
                if (_theMicroscope != null)
                {
                    if (_theDaliLED != null)
                    {
                        // Three DaliLED callbacks: a single LED value change, the shutter on/off
                        // pattern, and the LED slider position. Each is handled below.
                        _theMicroscope.DaliLED.SubscribeLEDControlChanged(new LEDControlChanged(DaliLEDControlChanged));
                        _theMicroscope.DaliLED.SubscribeLEDChangeOnOff(new LEDChangedOnOff(this.DaliLedControlChangeOnOff));
                        _theMicroscope.DaliLED.SubscribeLEDSliderChanged(new LEDSliderChanged(DaliLEDSliderChanged));

                    }
                    if (_theILTurret != null)
                    {
                        // Turret moves re-run the cube-to-LED matching with the new cube position.
                        _theMicroscope.SubscribeILTurretControlEvent(new ControlChanged(ILTurretChanged));
                    }
                }
            }
        }

        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            this.LoadLocalizedStrings();
            this.SetLocalizedStrings();
        }

        /// <summary>
        /// Set text resources
        /// </summary>
        private void SetLocalizedStrings()
        {
        }

        /// <summary>
        /// Load text resource ids
        /// </summary>
        private void LoadLocalizedStrings()
        {
        }

        /// <summary>
        /// CallBack Shutter Changed
        /// </summary>
        /// <param name="u"></param>
        /// <param name="value"></param>
        private void DaliLedControlChangeOnOff(VelmeTro.Embedded.Unit u, bool[] value)
        {
            // Callbacks are ignored while the tab is not activated.
            if (this.Activated == true)
            {
                // InvokeSelf receives the same delegate and arguments. When it returns true, this
                // pass stops and the work is left to that invocation; otherwise the body runs
                // here.
                if (this.InvokeSelf(new LEDChangedOnOff(DaliLedControlChangeOnOff), u, value))
                {
                    return;
                }
                _ShutterStatus = value;
                // Enables each slider according to its module's shutter state and refreshes the
                // shutter buttons.
                this.DisableLEDSlider(value);
                //Shutter Always Open -> restore last illu status
                if (!value[0] && !value[1] && !value[2] && !value[3] && !value[4])
                {
                    _RestoreSavedLEDStatus = true;
                }
                else
                {
                    _RestoreSavedLEDStatus = false;
                }
            }
        }

        /// <summary>
        /// CallBack LED has changed
        /// </summary>
        /// <param name="u"></param>
        /// <param name="led"></param>
        /// <param name="pos"></param>
        private void DaliLEDControlChanged(VelmeTro.Embedded.Unit u, int led, int pos)
        {
            if (this.Activated == true)
            {
                if (this.InvokeSelf(new LEDControlChanged(this.DaliLEDControlChanged), u, led, pos))
                {
                    return;
                }
                // led is a module number; ShowLEDSlider maps it to the slider and checks the
                // range.
                this.ShowLEDSlider(led, pos);
            }
        }

        private void DaliLEDSliderChanged(VelmeTro.Embedded.Unit u, VelmeTro.Embedded.HardwareModel.LEDSlider pos)
        {
            if (this.Activated == true)
            {
                if (this.InvokeSelf(new LEDSliderChanged(this.DaliLEDSliderChanged), u, pos))
                {
                    return;
                }
                // Matching needs the turret's current cube, so nothing happens without a turret.
                if (_theILTurret == null)
                {
                    return;
                }
                // The new slider position is not used here; ActivateLEDSliderByCubeWavelenght
                // reads DaliLED.SliderLED itself.
                this.ActivateLEDSliderByCubeWavelenght(_theILTurret.Current);
            }
        }

        private void ILTurretChanged(VelmeTro.Embedded.Unit u, int iValue)
        {
            if (this.Activated == true)
            {
                if (this.InvokeSelf(new ControlChanged(this.ILTurretChanged), u, iValue))
                {
                    return;
                }
                // iValue is the turret's cube position, which is 1-based.
                this.ActivateLEDSliderByCubeWavelenght(iValue);
            }
        }

        /// <summary>
        /// Check the cubewavelength with the led wavelenght. Find the right led module to cube
        /// </summary>
        /// <param name="value"></param>
        private void ActivateLEDSliderByCubeWavelenght(int value)
        {
            if (_theILTurret == null || _theDaliLED == null)
            {
                return;
            }

            string[] cubeWL = null;
            // The LED slider position decides below whether matching shutters are enabled again.
            VelmeTro.Embedded.HardwareModel.LEDSlider sliderPos = _theDaliLED.SliderLED;
            try
            {
                // Cube positions are 1-based. With 3 cubes, value 3 reads Cubes[2], while value 0
                // or 4 skips everything and leaves sliders and shutters unchanged.
                if ((value <= _theILTurret.Cubes.Count) && (value > 0))
                {
                    ILTurretCube turretcube = this._theILTurret.Cubes[value - 1];
                    if (turretcube != null)
                    {
                        // Wavelengths are kept as strings and parsed as integers in
                        // CompareCubeandLEDWavelength.
                        cubeWL = turretcube.LEDWavelength;

                    }
                    // A cube without LED wavelengths leaves the current slider and shutter states
                    // untouched.
                    if (cubeWL != null && cubeWL.Length > 0)
                    {
                        // EL always falls into the case that deactivates everything. Every
                        // slider and shutter is cleared first, and only those whose wavelength
                        // matches the cube are turned back on.
                        DeaktivateAllLEDSlider(VelmeTro.Embedded.HardwareModel.LEDSlider.EL);

                        foreach (BRAVOZAMicroButton ledshutter in _theShutter)
                        {
                            ledshutter.Checked = false;
                            ledshutter.Enabled = false;
                        }

                        // Slider i is tested against every wavelength of the cube.
                        for (int i = 0; i < _theLedSlider.Count; i++)
                        {
                            if (this.CompareCubeandLEDWavelength(cubeWL, i))
                            {
                                this._theLedSlider[i].Activated = true;
                                if (_theShutter != null)
                                    if (_theShutter.Count > i)
                                    {
                                        // Shutters are enabled again only while the LED slider
                                        // position is LED or LED_EL. In other positions a
                                        // matching slider is activated but its shutter stays
                                        // disabled.
                                        if (sliderPos == VelmeTro.Embedded.HardwareModel.LEDSlider.LED_EL || sliderPos == VelmeTro.Embedded.HardwareModel.LEDSlider.LED)
                                        {
                                            ShowShutterAll(_ShutterStatus);
                                            _theShutter[i].Enabled = true;
                                            if (_theShutter[i].Checked == true)
                                            {
                                                // A matching slider becomes movable only when its
                                                // shutter is checked; otherwise it stays activated
                                                // but disabled.
                                                this._theLedSlider[i].Enabled = true;
                                            }
                                        }
                                    }
                            }
                        }

                    }
                }
            }
            catch (System.Exception ex)
            {
                // A failed parse or a failed lookup is logged and stops the loop. Sliders not yet
                // reached stay deactivated, with their shutters unchecked and disabled.
                Global.Log.WriteLine(ex, "Ignored Exception ActivateLEDSliderByCubeWavelenght");
            }
        }

        /// <summary>
        /// Compare the wavelenght of the cube with the wavelenght of the LED Module
        /// </summary>
        /// <param name="cubeWL"></param>
        /// <param name="LEDSliderWL"></param>
        /// <returns></returns>
        private bool CompareCubeandLEDWavelength(string[] cubeWL, int LEDSliderWL)
        {
            bool blit = false;
            for (int j = 0; j < cubeWL.Length; j++)
            {
                // Example: the cube lists {"405", "470"} and the slider's wavelength is 470, so
                // the match is found at j = 1. A non-numeric entry makes Int32.Parse throw, which
                // the caller catches.
                if (_theLedSlider[LEDSliderWL].WaveLength == Int32.Parse(cubeWL[j]))
                {
                    blit = true;
                    break;
                }
            }
            return blit;
        }

        /// <summary>
        /// Inactivate all Led Slider
        /// </summary>
        private void DeaktivateAllLEDSlider(VelmeTro.Embedded.HardwareModel.LEDSlider sliderPos)
        {
            // Only Undef and EL clear the controls; every other position leaves them as they are.
            // The only caller passes EL.
            switch (sliderPos)
            {
                case VelmeTro.Embedded.HardwareModel.LEDSlider.Undef:
                case VelmeTro.Embedded.HardwareModel.LEDSlider.EL:
                    for (int i = 0; i < _theLedSlider.Count; i++)
                    {
                        this._theLedSlider[i].Activated = false;
                        this._theLedSlider[i].Enabled = false;
                    }
                    foreach (BRAVOZAButtonBase ledShut in _theShutter)
                    {
                        ledShut.Enabled = false;
                        ledShut.Checked = false;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Build the LED Slider depending on the number of leds in DaliDoc.xml
        /// </summary>
        private void BuildLEDSlider()
        {
            if (_theDaliLED == null)
            {
                return;
            }
            //Add the LED Sliders
            for (int i = 0; i < _theDaliLED.LEDs.Count; i++)
            {
                _theLedSlider.Add(new BRAVOZAVerticalSlider());
            }

            // Properties come first, then size, then location, because location uses the slider
            // width set by SetSliderSize.
            this.SetSliderProperties();
            this.SetSliderSize();
            this.SetSliderLocation();
            this.AddSliderEvents();
            this.AddSliderToFormControls();
        }

        /// <summary>
        /// Connect Led Slider to SliderValueChanged-Event
        /// </summary>
        private void AddSliderEvents()
        {
            for (int i = 0; i < _theLedSlider.Count; i++)
            {
                // The slider reports its own LEDModuleNumber with each value change.
                _theLedSlider[i].SliderValueChanged += new CGUILEDControlChanged(this.SliderValueChanged);
            }
        }

        /// <summary>
        /// Sets the Value depending on the value in the DaliDoc
        /// </summary>
        /// <param name="control">control number</param>
        /// <param name="LEDModuleNumber">module number in _theLEDSliderArray</param>
        /// <param name="pos">Value from 0-100 %</param>
        private void SliderValueChanged(UIControl control, int LEDModuleNumber, int pos)
        {
            this.SetLEDValue(LEDModuleNumber, pos);
        }

        /// <summary>
        /// Set a LED Value
        /// </summary>
        /// <param name="LEDModuleNumber"></param>
        /// <param name="pos"></param>
        private void SetLEDValue(int LEDModuleNumber, int pos)
        {
            if (_theDaliLED == null)
            {
                return;
            }
            // The slider's list index is also used as the index into DaliLED.LEDs. This works
            // because both lists share the same order.
            int index = GetLEDIndex(LEDModuleNumber);
            // A negative index means no slider carries this module number, so the value is
            // dropped.
            if ((index < 0) || (index > _theDaliLED.LEDs.Count))
                return;
            this._theDaliLED.LEDs[index].Current = pos;
        }

        /// <summary>
        /// Add LEDSlider to the Form Controls
        /// </summary>
        private void AddSliderToFormControls()
        {
            for (int i = 0; i < _theLedSlider.Count; i++)
            {
                this.Controls.Add(this._theLedSlider[i]);
            }
        }

        /// <summary>
        /// SliderSize is calculated so that it fits perfectly to the LED Module Size Properties
        /// </summary>
        private void SetSliderSize()
        {
            // Worked height for a 480-pixel control: DaliSTAND gives 480 - 4 - 80 = 396 (new
            // style) or 413 (old style). DaliSLIDE gives 480 - 4 - 80 - 42 = 354.
            if (_isDaliStand)
            {
                for (int i = 0; i < _theLedSlider.Count; i++)
                {
                    if (CurrentStyleAssemblyName.IsNewStyle) //HiTech
                    {
                        _theLedSlider[i].Size = new Size(80, this.Height - 4 - 80);//40 -> Softkey Height + 40 -> Shutter Height
                    }
                    else
                    {
                        _theLedSlider[i].Size = new Size(80, this.Height - 4 - 63);
                    }
                }
            }
            else
            {
                for (int i = 0; i < _theLedSlider.Count; i++)
                {
                    _theLedSlider[i].Size = new Size(78, this.Height - 4 - 80 - _hightSubPanelToolbar);
                }
            }
        }

        /// <summary>
        /// SliderLocation is calculated so that it fits perfectly to the LED Module Size Properties
        /// </summary>
        private void SetSliderLocation()
        {
            int xPos = 0;
            int yPos = 22; // Init Row of Sliders

            int sliderAmount = _theLedSlider.Count;
            // With no sliders, nothing is placed; this also avoids dividing by zero below.
            if (sliderAmount < 1)
                return;

            // The width is split into equal columns, and each slider is centred in its column.
            int step = this.Width / sliderAmount;

            // Example: width 540, 5 sliders of width 80 give step = 108 and xPos = 54 - 40 = 14.
            // New style then gives x = 13, 121, 229, 337, 445. Old style gives step = 110, and x =
            // 10, 120, 230, 340 and, with the extra 2, 452.
            xPos = (int)(step / 2f - _theLedSlider[0].Width / 2f);

            if (CurrentStyleAssemblyName.IsNewStyle)
            {
                xPos -= 1;
            }
            else
            {
                xPos -= 4;
                step += 2;
            }

            if (_isDaliStand)
            {

                for (int i = 0; i < sliderAmount; i++)
                {
                    if (CurrentStyleAssemblyName.IsNewStyle)
                    {
                        _theLedSlider[i].Location = new Point(xPos, yPos);//xPos,yPos
                    }
                    else
                    {
                        // The old style shifts only the last slider 2 more pixels to the right.
                        if (i == sliderAmount - 1)
                        {
                            xPos += 2;
                        }
                        // The old-style DaliSTAND row sits 24 pixels higher, at y = -2.
                        _theLedSlider[i].Location = new Point(xPos, yPos - 24);//xPos,yPos
                    }
                    xPos += step;
                }
            }
            else
            {
                // DaliSLIDE moves the row below the toolbar: y = 64, or 72 in the old style.
                yPos += _hightSubPanelToolbar;
                for (int i = 0; i < sliderAmount; i++)
                {
                    if (CurrentStyleAssemblyName.IsNewStyle)
                    {
                        _theLedSlider[i].Location = new Point(xPos, yPos);//xPos,yPos
                    }
                    else
                    {
                        if (i == sliderAmount - 1)
                        {
                            xPos += 2;
                        }
                        _theLedSlider[i].Location = new Point(xPos, yPos + 8);
                    }
                    xPos += step;
                }
            }
        }

        /// <summary>
        /// Set Slider Properties
        /// </summary>
        private void SetSliderProperties()
        {
            for (int i = 0; i < _theLedSlider.Count; i++)
            {
                // Requires DaliLED.LEDs to hold at least as many entries as there are sliders,
                // which holds when BuildLEDSlider sized the list.
                _theLedSlider[i].WaveLength = _theDaliLED.LEDs[i].Wavelength;
                _theLedSlider[i].SliderColor = Color.FromArgb(_theDaliLED.LEDs[i].ARGBSliderColor);
                _theLedSlider[i].Current = _theDaliLED.LEDs[i].Current;
                // All sliders share DaliLED's Min and Max range.
                _theLedSlider[i].SliderValueMax = _theDaliLED.Max;
                _theLedSlider[i].SliderValueMin = _theDaliLED.Min;
                _theLedSlider[i].LEDModuleNumber = _theDaliLED.LEDs[i].LEDModuleNumber;
                _theLedSlider[i].SliderScrollMode = VelmeTro.WinCE.QVGACompactGUI.ScrollMode.Off;
                _theLedSlider[i].BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
                _theLedSlider[i].SliderValueStepSize = 1;
                _theLedSlider[i].TimerInterval = 200;
                _theLedSlider[i].Enabled = true;
                _theLedSlider[i].Visible = true;
                _theLedSlider[i].Activated = true;
                if (Helper.IsDaliLED4000())
                {
                    _theLedSlider[i].EnableDeactivatedValueSet = true;
                }
            }
        }

        /// <summary>
        /// Update GUI Items
        /// </summary>
        private void UpdateLEDSlider()
        {
            // Without DaliLED4000, slider activation follows the cube in the turret. With it, each
            // slider's enabled state follows its shutter state.
            if (!Helper.IsDaliLED4000())
            {
                try
                {
                    if (_theILTurret != null)
                        this.ActivateLEDSliderByCubeWavelenght(_theILTurret.Current);
                }
                catch (System.Exception e)
                {
                    Global.Log.WriteLine(e, "Ignored Exception");
                }
            }
            else
            {
                this.DisableLEDSlider(_ShutterStatus);
            }
            // Values are refreshed from the hardware in both cases.
            ShowLEDSliderAll();
        }

        /// <summary>
        /// Show the values of the LED sliders
        /// </summary>
        private void ShowLEDSliderAll()
        {
            if (_theDaliLED == null || _theDaliLED.LEDs == null)
            {
                return;
            }
            int index = -1;
            for (int i = 0; i < _theLedSlider.Count; i++)
            {
                // The slider is looked up by module number, so the slider found and LEDs[index]
                // refer to the same module.
                index = this.GetLEDIndex(_theLedSlider[i].LEDModuleNumber);
                // Stops at the first module number that has no slider, so the remaining sliders
                // are not refreshed in that pass.
                if ((index < 0) || (index > _theLedSlider.Count))
                    return;
                _theLedSlider[index].Current = _theDaliLED.LEDs[index].Current;
            }
        }

        /// <summary>
        /// Show the value of a LED slider
        /// </summary>
        /// <param name="ledNumber"></param>
        /// <param name="value"></param>
        private void ShowLEDSlider(int ledNumber, int value)
        {
            if (_theDaliLED == null || _theDaliLED.LEDs == null)
            {
                return;
            }
            // Unknown module numbers are ignored.
            if (GetLEDIndex(ledNumber) < 0)
            {
                return;
            }
            // Values outside DaliLED's range are ignored; with Min 0 and Max 100, a value of 120
            // changes nothing.
            if ((value > _theDaliLED.Max) || (value < _theDaliLED.Min))
            {
                return;
            }
            // The LED number from the callback is the module number; the slider of that module
            // shows the value.
            this._theLedSlider[GetLEDIndex(ledNumber)].Current = value;
        }

        private void DisableLEDSlider(bool[] ledNumber)
        {
            if (_theDaliLED == null || _theDaliLED.LEDs == null || this._theLedSlider == null)
            {
                return;
            }
            // Does nothing if there are more LEDs than sliders, so LEDs[i] below always has a
            // slider at i.
            if (_theDaliLED.LEDs.Count > this._theLedSlider.Count)
            {
                return;
            }
            if (this._theShutter == null)
            {
                return;
            }
            for (int i = 0; i < this._theLedSlider.Count; i++)
            {
                // Module numbers are treated as 1-based: module 3 reads entry 2 of the status
                // array, and slider i is paired with LEDs[i].
                this._theLedSlider[i].Enabled = ledNumber[_theDaliLED.LEDs[i].LEDModuleNumber - 1];
            }
            //Update the Shutter Buttons
            this.ShowShutterAll(ledNumber);
        }

        private int GetLEDIndex(int ledModuleNumber)
        {
            int index = -1;
            // FindIndex returns the first slider with this module number, or -1 if none has it.
            index = this._theLedSlider.FindIndex(delegate(BRAVOZAVerticalSlider slider)
            {
                if (slider.LEDModuleNumber == ledModuleNumber)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            });

            return index;
        }

        #region Shutter-Functions

        private void UpdateShutter()
        {
            this.ShowShutterAll(this._ShutterStatus);
        }

        /// <summary>
        /// Show Shutter Status
        /// </summary>
        /// <param name="ShutterStatus"></param>
        private void ShowShutterAll(bool[] ShutterStatus)
        {
            if (_theDaliLED == null)
            {
                return;
            }
            int counter = 0;
            int index;
            for (int i = 0; i < _theShutter.Count; i++)
            {
                // Converts the button's position into its module number, which is parsed from the
                // button's Name.
                index = this.GetShutterLEDModuleIndex(i);
                if ((index > -1) && (index <= ShutterStatus.Length))
                {
                    // Example: Name "2" reads ShutterStatus[1].
                    _theShutter[i].Checked = ShutterStatus[index - 1];
                }

                //Counter for Main Form Image Shutter
                if (!ShutterStatus[index - 1])
                {
                    counter += 1;
                }
            }

            //Update Main Form Image Shutter
            if (counter == _theLedSlider.Count)
            {
                _theShutterMainForm.Checked = false;
            }
            else
            {
                _theShutterMainForm.Checked = true;
            }
        }

        /// <summary>
        /// Add Shutter
        /// </summary>
        private void BuildShutter()
        {
            if (_theDaliLED == null)
            {
                return;
            }
            // One button per LED, in LEDs order, so Name i comes from LEDs[i].
            for (int i = 0; i < _theDaliLED.LEDs.Count; i++)
            {
                _theShutter.Add(new BRAVOZAMicroButton());
            }

            // Names and images are set before location, and click events are wired last.
            this.SetShutterProperties();
            this.SetShutterLocation();
            this.AddShutterToFormControl();
            this.AddShutterEvents();
            this.BuildMainFormPanelShutter();
        }

        /// <summary>
        /// Setup LockShutterButton
        /// </summary>
        private void BuildMainFormPanelShutter()
        {
            // Built only for a real DaliLED4000 stand of type Pathology, or in demo mode with a
            // Pathology demo stand type. Otherwise the button is never added to the panel and has
            // no click handler.
            if ((_theDaliLED != null && _isDaliStand && _theMicroscope.DaliLED4000Stand.StandType == StandType.Pathology) || (Global.DemoMode && Global.theInitStatus.DemoStandType == StandType.Pathology))
            {
                _theMainFormVerticalPanel.Controls.Add(_theShutterMainForm);
                if (CurrentStyleAssemblyName.IsNewStyle) //HiTech
                {
                    // Placed 6 pixels right of the panel's left edge and near its bottom, with a
                    // 2-pixel (new style) or 6-pixel (old style) gap.
                    _theShutterMainForm.Location = new Point(_theMainFormVerticalPanel.Left + 6, _theMainFormVerticalPanel.Bottom - 2 - _theShutterMainForm.Height);
                }
                else
                {
                    _theShutterMainForm.Location = new Point(_theMainFormVerticalPanel.Left + 6, _theMainFormVerticalPanel.Bottom - 6 - _theShutterMainForm.Height);
                }

                this._theShutterMainForm.Enabled = true;
                this._theShutterMainForm.Visible = true;
                // Uses the panel's colour, not the style colour, so the button blends into the
                // panel.
                this._theShutterMainForm.BackColor = _theMainFormVerticalPanel.BackColor;
                this._theShutterMainForm.BlackSelectedBackground = true;
                this._theShutterMainForm.MouseDown += new MouseEventHandler(ShutterChangedMainForm);
                this._theShutterMainForm.ImageList = new ImageList();
                this._theShutterMainForm.ImageList.ImageSize = new Size(24, 24);
                if ((_shutter_Standard24 != null) && (_shutter_Selected24 != null) && (_shutter_Disabled24 != null))
                {
                    _theShutterMainForm.ImageList.Images.Add(_shutter_Standard24);
                    _theShutterMainForm.ImageList.Images.Add(_shutter_Selected24);
                    _theShutterMainForm.ImageList.Images.Add(_shutter_Disabled24);

                    _theShutterMainForm.ImageIndex = 0;
                    _theShutterMainForm.ImageIndexSelected = 1;
                    _theShutterMainForm.ImageIndexDisabled = 2;
                }
            }
        }

        /// <summary>
        /// Switch all LEDs on, or restore the saved LED shutter status
        /// </summary>
        private void ShutterChangedMainForm(object sender, MouseEventArgs e)
        {
            if (_theDaliLED == null)
            {
                return;
            }
            // The clicks alternate. One click saves the current shutter pattern and switches all
            // LEDs on; the next sends the saved pattern back.
            if (!_RestoreSavedLEDStatus)
            {
                _RestoreSavedLEDStatus = true;
                _OldLEDShutterStatus = _theDaliLED.GetAllShutterStatus();
                _theDaliLED.SetAllLEDOnOff();
            }
            else
            {
                _RestoreSavedLEDStatus = false;
                _theDaliLED.SetDefineLedsOnOff(_OldLEDShutterStatus);
            }
            // Left unchecked after each click; ShowShutterAll sets it again from the shutter
            // status when it next runs.
            this._theShutterMainForm.Checked = false;
        }

        /// <summary>
        /// Setup location for each shutter button
        /// </summary>
        private void SetShutterLocation()
        {
            int xPos = 0;
            if (_theShutter.Count < 1)
                return;

            // The shutter row sits 15 pixels above the control's bottom edge, measured with the
            // first button's height.
            int yPos = this.Bottom - _theShutter[0].Height - 15; // Init Row of Shutter

            int sliderAmount = _theShutter.Count;
            // Uses the same column split as SetSliderLocation, so each shutter sits under its
            // slider. With width 540 and 5 buttons, step = 108, or 110 in the old style.
            int step = this.Width / sliderAmount;

            // Centres the first button in its column, one extra pixel to the left. The old style
            // moves it 5 more pixels left.
            xPos = (int)(step / 2f - ((_theShutter[0].Width) / 2f + 1));
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                xPos -= 5;
                step += 2;
            }

            for (int i = 0; i < sliderAmount; i++)
            {
                if (CurrentStyleAssemblyName.IsNewStyle)
                {
                    _theShutter[i].Location = new Point(xPos + 2, yPos);
                }
                else
                {
                    // As with the sliders, the old style shifts only the last button 2 more
                    // pixels.
                    if (i == sliderAmount - 1)
                    {
                        xPos += 2;
                    }
                    if (_isDaliStand)
                    {
                        _theShutter[i].Location = new Point(xPos, yPos + 3);
                    }
                    else
                    {
                        _theShutter[i].Location = new Point(xPos, yPos + 6);
                    }
                }
                xPos += step;
            }
        }

        /// <summary>
        /// Add the LEDButtons to the Form Control
        /// </summary>
        private void AddShutterToFormControl()
        {
            for (int i = 0; i < _theShutter.Count; i++)
            {
                this.Controls.Add(this._theShutter[i]);
            }
        }

        /// <summary>
        /// Setup of Properties for Shutter Item
        /// </summary>
        private void SetShutterProperties()
        {
            for (int i = 0; i < _theShutter.Count; i++)
            {
                _theShutter[i].Enabled = true;
                _theShutter[i].Visible = true;
                _theShutter[i].BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
                _theShutter[i].ForeColor = Color.FromArgb(41, 41, 41);
                _theShutter[i].Name = _theDaliLED.LEDs[i].LEDModuleNumber.ToString();
                _theShutter[i].BlackSelectedBackground = true;
                _theShutter[i].ImageList = new ImageList();
                _theShutter[i].ImageList.ImageSize = new Size(24, 24);
                if ((_shutter_Standard16 != null) && (_shutter_Selected16 != null) && (_shutter_Disabled16 != null))
                {
                    _theShutter[i].ImageList.Images.Add(_shutter_Standard16);
                    _theShutter[i].ImageList.Images.Add(_shutter_Selected16);
                    _theShutter[i].ImageList.Images.Add(_shutter_Disabled16);

                    _theShutter[i].ImageIndex = 0;
                    _theShutter[i].ImageIndexSelected = 1;
                    _theShutter[i].ImageIndexDisabled = 2;
                }
            }
        }

        /// <summary>
        /// Add events to the Buttons
        /// </summary>
        private void AddShutterEvents()
        {
            for (int i = 0; i < _theShutter.Count; i++)
            {
                this._theShutter[i].MouseDown += new MouseEventHandler(ShutterChanged);
            }
        }

        private void ShutterChanged(object sender, MouseEventArgs e)
        {
            // The button's position in the list is turned into a module number by SetShutter.
            int shutterArrayIndex = FindClickedShutterIndex(sender);
            SetShutter(shutterArrayIndex);
        }

        private int FindClickedShutterIndex(object sender)
        {
            int index = -1;
            for (int i = 0; i < _theShutter.Count; i++)
            {
                if (sender.Equals(_theShutter[i]))
                {
                    index = i;
                    // Setting i to Count ends the loop at the first match. The result stays -1 if
                    // the sender is not one of the shutter buttons.
                    i = _theShutter.Count;
                }
            }

            return index;
        }

        private void SetShutter(int index)
        {
            if (_theDaliLED == null)
            {
                return;
            }
            // The hardware toggles by module number, not by list position, so the position is
            // mapped through the button's Name.
            int ledModuleNumber = GetShutterLEDModuleIndex(index);
            _theDaliLED.ToggleLEDShutterByIndex(ledModuleNumber);
        }

        /// <summary>
        ///  Returns ShutterNumber
        /// </summary>
        /// <param name="index">Index of Shutter, e.g. 0</param>
        /// <returns></returns>
        private int GetShutterLEDModuleIndex(int index)
        {
            // Positions outside the list give -1.
            if ((index < 0) || (index >= _theShutter.Count))
                return -1;

            int ledModuleNumber = -1;
            try
            {
                // Example: Name "3" gives 3. A Name that is not a number is logged, and the method
                // returns -1.
                ledModuleNumber = Int32.Parse(this._theShutter[index].Name);
            }
            catch (System.Exception e)
            {
                Global.Log.WriteLine(e, "Exception ParseInt32");
            }

            return ledModuleNumber;
        }

        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; everything else is left to the base
            // class.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // DaliLEDControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Name = "DaliLEDControl";
            this.Size = new System.Drawing.Size(540, 480);
            this.ResumeLayout(false);

        }

    }
}
