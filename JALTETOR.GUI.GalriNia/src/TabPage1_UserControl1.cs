/*
 * Shows one of two sub-controls, a TL one or an IL one, and keeps the TL and IL check buttons and
 * the axis label in step with the microscope hardware. BuildGUILayout runs the setup in order: it
 * maps the hardware objects, creates both sub-controls, shows TL, subscribes to events and applies
 * localized text. Both polling (UpdateData) and hardware events go through UpdateSwitcher or
 * ShowCurrentAxisSwitcherValue. These read the current contrasting method, choose the lamp switch
 * for methods numbered 300 or higher and the axis switcher otherwise, and show the matching
 * sub-control. _currentControl holds the sub-control now shown, or null, and every show or hide
 * path updates it.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.QVGACompactGUI;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;


namespace JALTETOR.GUI.GalriNia
{
    /// <summary>
    /// Tab page for axis switching.
    /// </summary>
    public class TabPage1_UserControl1 : LASSubControlClass
    {
        /// <summary>
        /// Lays out the page for the current style and stand type. For example, new style on a
        /// Viper or Orion stand gives labelAxis (459, 208), new style on other stands (463, 206),
        /// and old style on Viper or Orion (463, 208).
        /// </summary>
        public TabPage1_UserControl1()
        {
            InitializeComponent();
            // Old style moves both buttons and the info panel, then pushes the buttons to the back
            // of the z-order.
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                infoControl1.Size = new System.Drawing.Size(519, 156);
                TLButton.Location = new System.Drawing.Point(455, 240);
                ILButton.Location = new System.Drawing.Point(455, 337);
                infoControl1.Location = new System.Drawing.Point(11, 23);
                this.ILButton.SendToBack();
                this.TLButton.SendToBack();

            }
            // Set for every style first; the new-style block below can still replace the X value
            // for Viper and Orion stands.
            this.labelAxis.Location = (Helper.IsViperStative() || (Global.theInitStatus.DemoStandType == StandType.Orion)) ? new System.Drawing.Point(463, 208) : new System.Drawing.Point(463, 206);
            if (CurrentStyleAssemblyName.IsNewStyle)
            {
                if (Helper.IsViperStative() || (Global.theInitStatus.DemoStandType == StandType.Orion))
                {
                    labelAxis.Location = new System.Drawing.Point(459, 208);
                }
            }
        }


        #region LASSubControlClass Members

        ///<summary>	Builds the gui layout.	</summary>
        public override void BuildGUILayout()
        {
            // Must run before SubscribeEventhandlers, which reads these references. If the HAL has
            // no microscope, all of them stay null and every hardware path below returns early.
            InternalMapMicroscopeComponents();
            //Load the StandardImage for the button for pageselection at the bottom
            Assembly a = (typeof(BRAVOZA2TextLinesButton)).Module.Assembly;
            // The resource name is the current style assembly name plus the file name. It is read
            // from the assembly that holds BRAVOZA2TextLinesButton.
            System.Drawing.Image image = new System.Drawing.Bitmap(a.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Page1_Toolbar1_Icon1.png"));
            CaptionImages.StandardImage = image;
            image = new System.Drawing.Bitmap(a.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Page1_Toolbar1_Icon1_selected.png"));
            CaptionImages.SelectedImage = image;
            infoControl1.BuildGUILayout();
            // The sub-controls are created here, not in the designer code, and both sit at the
            // bottom-left corner. Their Y is Height minus their own height: with a page height of
            // 420 and a control 180 high, Y is 240. Only one is made visible at a time.
            tlControl = new JALTETOR.GUI.GalriNia.TabPage1.TLControl();
            tlControl.Location = new System.Drawing.Point(2, this.Height - tlControl.Height);
            tlControl.BuildGUILayout();
            Controls.Add(tlControl);
            ilControl = new JALTETOR.GUI.GalriNia.TabPage1.ILControl();
            ilControl.Location = new System.Drawing.Point(2, this.Height - ilControl.Height);
            ilControl.BuildGUILayout();
            Controls.Add(ilControl);

            // update title lever with current value
            ShowCurrentAxisSwitcherValue(Axis.TL);

            // Comes after both sub-controls exist, because every handler ends in
            // ShowCurrentAxisSwitcherValue, which uses them. Loading must come before setting,
            // since SetLocalizedStrings copies the loaded fields.
            SubscribeEventhandlers();
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        ///<summary>	Sets the SubControls to activate state.
        /// Is called indirectly by the Activate() Method. </summary>
        protected override void ActivateSubControls()
        {
            infoControl1.Activate();

            // _currentControl is null after DeactivateControls or after an axis value that matches
            // no branch.
            if (_currentControl != null)
            {
                _currentControl.Activate();
            }
        }


        ///<summary>	Sets the SubControls to deactivate state.
        /// Is called indirectly by the Deactivate() Method. </summary>
        protected override void DeactivateSubControls()
        {
            infoControl1.Deactivate();

            if (_currentControl != null)
            {
                _currentControl.Deactivate();
            }
        }


        public override void UpdateData()
        {
            // In demo mode nothing is polled, so the display changes only through button clicks.
            if (Global.DemoMode)
            {
                return;
            }
            UpdateSwitcher();
        }

        #endregion

        #region internal methods
        /// <summary>
        /// If Microscope is null, the three part references keep their earlier values (null on
        /// first call).
        /// </summary>
        private void InternalMapMicroscopeComponents()
        {
            _theMicroscope = Global.theHAL.Microscope;
            if (_theMicroscope != null)
            {
                _theLampSwitch = _theMicroscope.LampSwitch;
                _theAxisSwitcher = _theMicroscope.AxisSwitcher;
                _theMethods = _theMicroscope.Methods;
            }
        }

        ///<summary>	Subscribes the eventhandlers. </summary>
        private void SubscribeEventhandlers()
        {
            // Demo mode only needs culture changes; no hardware handlers are attached.
            if (Global.DemoMode)
            {
                ResourceManager.Instance.CultureChanged += Instance_CultureChanged;
                return;
            }
            ResourceManager.Instance.CultureChanged += Instance_CultureChanged;

            if (_theMicroscope != null)
            {
                if (_theAxisSwitcher != null)
                {
                    // The axis switcher and methods events are subscribed through the microscope
                    // object, while the lamp switch is subscribed directly.
                    _theMicroscope.SubscribeAxisSwitcherControlEvent(new ControlChanged(AxisSwitcher_AxisChanged));
                }
                if (_theLampSwitch != null)
                {
                    _theLampSwitch.Subscribe(new ControlChanged(LampSwitch_LampKeysChanged));
                }

                if (_theMethods != null)
                {
                    _theMicroscope.SubscribeMethodsEvent(new ContrastingMethodChanged(ContrastingMethod_MethodChanged));
                }
            }
        }

        ///<summary>	Loads the localized strings. </summary>
        private void LoadLocalizedStrings()
        {
            // Caption is also the text of the page-selection tab.
            Caption = ResourceManager.Instance.GetString("TabPage1_UserControl1_Description");
            _sButtonAxisTLText = ResourceManager.Instance.GetString("TabPage1_UserControl1_ButtonAxisTL");
            _sButtonAxisILText = ResourceManager.Instance.GetString("TabPage1_UserControl1_ButtonAxisIL");
            _sButtonAxisUVText = ResourceManager.Instance.GetString("TabPage1_UserControl1_ButtonAxisUV");
            _sLabelAxisTextAxis = ResourceManager.Instance.GetString("TabPage1_UserControl1_AxisAxis");
            _sLabelAxisTextLamp = ResourceManager.Instance.GetString("TabPage1_UserControl1_AxisLamp");
        }

        ///<summary>	Sets the localized strings. </summary>
        private void SetLocalizedStrings()
        {
            // labelAxis always gets the axis text here, even when AdjustAxisLabel had set the lamp
            // text.
            TLButton.Text = _sButtonAxisTLText;
            ILButton.Text = _sButtonAxisILText;
            labelAxis.Text = _sLabelAxisTextAxis;
        }


        private void UpdateSwitcher()
        {
            if (_theMethods == null)
            {
                return;
            }
            // If the read below fails, -1 is passed on, so the axis switcher is shown, the button
            // gets the TL text and UV mode is switched off.
            Method theMethod = (Method)(-1);
            try
            {
                // Reading Current may throw CommunicationException. It is logged and the -1
                // default is kept.
                theMethod = _theMethods.Current;
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
            // The switch matching the method is shown first, and UpdateUVShutter then sets UV
            // mode from the method.
            if (IsCombiMethod(theMethod))
            {
                // Combi methods take their axis from the lamp switch, all others from the axis
                // switcher. A failed read (-1) counts as not combi.
                UpdateLampSwitch();
            }
            else
            {
                UpdateAxisSwitcher();
            }
            ShowAxisButtonText(theMethod);
            UpdateUVShutter(theMethod);
        }

        /// <summary>
        /// Only sets the UV flag; it neither shows nor activates anything. Because UpdateSwitcher
        /// calls it last, it overrides the flag that ShowCurrentAxisSwitcherValue set. For example,
        /// a UV axis reading sets it true, then a method other than IL_UV sets it false.
        /// </summary>
        private void UpdateUVShutter(Method method)
            {
            if ((method == Method.IL_UV))
            {
                ilControl.IsUVControl = true;
            }
            else
            {
                ilControl.IsUVControl = false;
            }
        }

        private void UpdateAxisSwitcher()
        {
            if (_theAxisSwitcher == null)
            {
                return;
            }
            try
            {
                // The switcher's integer is cast to Axis. A value that is not TL, IL or UV falls
                // into the final branch of ShowCurrentAxisSwitcherValue and hides both
                // sub-controls.
                Axis axis = (Axis)_theAxisSwitcher.Current;
                ShowCurrentAxisSwitcherValue(axis);
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }

        private void UpdateLampSwitch()
        {
            if (_theLampSwitch == null)
            {
                return;
            }
            try
            {
                Axis axis = (Axis)_theLampSwitch.Current;
                ShowCurrentAxisSwitcherValue(axis);
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }

        /// <summary>
        /// Shows the sub-control and checks the button for the given axis. The early returns stop
        /// repeated polls with the same value from deactivating and reactivating the control.
        /// </summary>
        private void ShowCurrentAxisSwitcherValue(Axis axis)
        {
            if (axis == Axis.TL)
            {
                if (_currentControl == tlControl)
                {
                    return;
                }
                DeactivateControls();
                TLButton.Checked = true;
                tlControl.Activate();
                tlControl.Visible = true;
                _currentControl = tlControl;
            }
            else if (axis == Axis.IL)
            {
                // IL returns early only when the IL control is already shown in non-UV mode, so a
                // switch from UV to IL runs again.
                if (_currentControl == ilControl && !ilControl.IsUVControl)
                {
                    return;
                }
                ilControl.IsUVControl = false;
                DeactivateControls();
               ILButton.Checked = true;
                ilControl.Activate();
                ilControl.Visible = true;
                tlControl.Visible = false;
                _currentControl = ilControl;
            }
            else if (axis == Axis.UV)
            {
                ilControl.IsUVControl = true;
                DeactivateControls();

                // UV always runs again and reads the method from hardware here. A
                // CommunicationException is caught by the calling method's handler, where it has
                // one.
                if (_theMethods.Current == Method.IL_UV)
                {
                    ILButton.Checked = true;
                }
                else
                {
                    // For UV with any method other than IL_UV, the TL button is checked while the
                    // IL control is shown.
                    TLButton.Checked = true;
                }
                ilControl.Activate();
                ilControl.Visible = true;
                _currentControl = ilControl;
            }
            else
            {
                DeactivateControls();
            }
        }

        /// <summary>
        /// Resets to the no-selection state: both buttons unchecked, both sub-controls hidden, the
        /// active one deactivated and _currentControl cleared.
        /// </summary>
        private void DeactivateControls()
        {
            TLButton.Checked = false;
            ILButton.Checked = false;
            ilControl.Visible = false;
            tlControl.Visible = false;
            if (_currentControl != null)
            {
                _currentControl.Deactivate();
            }
            _currentControl = null;
        }

        /// <summary>
        /// Only writes the axis to hardware. The display follows later through
        /// AxisSwitcher_AxisChanged or the next UpdateData.
        /// </summary>
        private void SwitchAxis(Axis axis)
        {
            if (_theAxisSwitcher == null)
            {
                return;
            }
            try
            {
                _theAxisSwitcher.Current = (int)axis;
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }

        private void SwitchLamp(Axis axis)
        {
            if (_theLampSwitch == null)
            {
                return;
            }
            try
            {
                // The display is updated right after the write, without waiting for an event.
                _theLampSwitch.Current = (int)axis;
                ShowCurrentAxisSwitcherValue(axis);
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }

        ///<summary>	Adjusts the buttons and labels. </summary>
        private void AdjustButtonsAndLabels(Method theMethod)
        {
            // Combi methods label the axis area with the lamp text, all others with the axis text.
            if (IsCombiMethod(theMethod))
            {
                AdjustAxisLabel(1);
            }
            else
            {
                AdjustAxisLabel(0);
            }
        }

        // Toggle between lamp switching and lamp management
        private void AdjustAxisLabel(int iMode)
        {
            if (iMode == 1)
                labelAxis.Text = _sLabelAxisTextLamp;
            else
                labelAxis.Text = _sLabelAxisTextAxis;
        }


        /// <summary>
        /// Methods that decides what text has to be displayed in the button
        /// </summary>
        /// <param name="method"></param>
        private void ShowAxisButtonText(Method method)
        {
            if (_theMethods == null)
            {
                return;
            }
            // Only BF_UV relabels the TL button. Every other method, including -1 from a failed
            // read, restores the TL text.
            if (method == Method.BF_UV) //CR169238
            {
                TLButton.Text = _sButtonAxisUVText;
            }
            else
            {
                TLButton.Text = _sButtonAxisTLText;
            }
        }

        ///<summary>	Is combi method. </summary>
        private static bool IsCombiMethod(Method theMethod)
        {
            // Any method value of 300 or more counts as combi. For example, 305 gives true, while
            // 120 and -1 give false.
            if ((int)theMethod >= 300)
            {
                return true;
            }
            return false;
        }

        #endregion

        #region GUI Control event handlers
        private void TLButton_Click(object sender, EventArgs e)
        {
            // In demo mode the click only changes the display. Otherwise it writes to the axis
            // switcher and waits for feedback.
            if (Global.DemoMode)
            {
                ShowCurrentAxisSwitcherValue(Axis.TL);
                return;
            }
            SwitchAxis(Axis.TL);
        }


        private void ILButton_Click(object sender, EventArgs e)
        {
            if (Global.DemoMode)
            {
                ShowCurrentAxisSwitcherValue(Axis.IL);
                return;
            }
            SwitchAxis(Axis.IL);
        }

        #endregion	//GUI Event Handlers

        #region custom Event Handlers


        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            // Reloads and reapplies the strings for the new culture. The TL button gets its TL
            // text back, even during BF_UV.
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        private void AxisSwitcher_AxisChanged(Unit theUnit, int iValue)
        {
            // Events are ignored while the page is not activated; the next UpdateData brings the
            // display up to date.
            if (!Activated)
            {
                return;
            }
            if (_theMethods == null)
            {
                return;
            }
            try
            {
                // Axis switcher events count only for non-combi methods. For combi methods the
                // lamp switch handlers drive the display.
                if (!IsCombiMethod(_theMethods.Current))
                {
                    // InvokeSelf receives this same handler and its arguments. When it returns
                    // true, this call ends and the display update does not run here.
                    if (InvokeSelf(new ControlChanged(AxisSwitcher_AxisChanged), theUnit, (int)iValue))
                    {
                        return;
                    }
                    ShowCurrentAxisSwitcherValue((Axis)iValue);
                }
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }


        private void LampSwitch_LampChanged(Unit theUnit, int iValue)
        {
            if (!Activated)
            {
                return;
            }
            if (_theMethods == null)
            {
                return;
            }
            try
            {
                // Mirror image of AxisSwitcher_AxisChanged: it acts only while a combi method is
                // current.
                if (IsCombiMethod(_theMethods.Current))
                {
                    if (InvokeSelf(new ControlChanged(LampSwitch_LampChanged), theUnit, (int)iValue))
                    {
                        return;
                    }
                    ShowCurrentAxisSwitcherValue((Axis)iValue);
                }
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }


        private void LampSwitch_LampKeysChanged(Unit theUnit, int iValue)
        {
            if (!Activated)
            {
                return;
            }
            if (_theMethods == null)
            {
                return;
            }
            try
            {
                if (IsCombiMethod(_theMethods.Current))
                {
                    if (InvokeSelf(new ControlChanged(LampSwitch_LampKeysChanged), theUnit, (int)iValue))
                    {
                        return;
                    }
                    ShowCurrentAxisSwitcherValue((Axis)iValue);
                    // Also refreshes the TL button text, because the method may be BF_UV. This
                    // reads the method from hardware a second time.
                    ShowAxisButtonText(_theMethods.Current);
                }
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
        }

        ///<summary>	Activates correct axis when methodswitch is used externally.</summary>
        private void ContrastingMethod_MethodChanged(Unit theUnit, Method theMethod)
        {
            if (Activated == false)
            {
                return;
            }

            // Same InvokeSelf pattern as the switch handlers, with the method-change delegate.
            if (InvokeSelf(new ContrastingMethodChanged(ContrastingMethod_MethodChanged), theUnit, theMethod))
            {
                return;
            }

            // The label follows the method passed in the event. UpdateSwitcher then reads the
            // current method from hardware again instead of using that argument.
            AdjustButtonsAndLabels(theMethod);
            UpdateSwitcher();
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is never assigned in InitializeComponent, so the null check keeps Dispose
            // from throwing.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// TLButton starts checked and ILButton unchecked. After that, the check states are set
        /// only by ShowCurrentAxisSwitcherValue and DeactivateControls.
        /// </summary>
        private void InitializeComponent()
        {
            this.TLButton = new BRAVOZAMiniButton();
            this.ILButton = new BRAVOZAMiniButton();
            this.labelAxis = new System.Windows.Forms.Label();
            this.infoControl1 = new JALTETOR.GUI.GalriNia.TabPage1.InfoControl();
            this.SuspendLayout();
            // TLButton
            // 
            this.TLButton.AutoCheck = false;
            this.TLButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.TLButton.BlackSelectedBackground = false;
            this.TLButton.Blinking = false;
            this.TLButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.TLButton.Checked = true;
            this.TLButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular);
            this.TLButton.ImageIndex = -1;
            this.TLButton.ImageIndexDisabled = -1;
            this.TLButton.ImageIndexSelected = -1;
            this.TLButton.Location = new System.Drawing.Point(451, 240);
            this.TLButton.Name = "TLButton";
            this.TLButton.Size = new System.Drawing.Size(78, 60);
            this.TLButton.TabIndex = 7;
            this.TLButton.Text = "TL";
            this.TLButton.Click += new System.EventHandler(this.TLButton_Click);
            // 
            // ILButton
            // 
            this.ILButton.AutoCheck = false;
            this.ILButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.ILButton.BlackSelectedBackground = false;
            this.ILButton.Blinking = false;
            this.ILButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.ILButton.Checked = false;
            this.ILButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Regular);
            this.ILButton.ImageIndex = -1;
            this.ILButton.ImageIndexDisabled = -1;
            this.ILButton.ImageIndexSelected = -1;
            this.ILButton.Location = new System.Drawing.Point(451, 337);
            this.ILButton.Name = "ILButton";
            this.ILButton.Size = new System.Drawing.Size(78, 60);
            this.ILButton.TabIndex = 8;
            this.ILButton.Text = "IL";
            this.ILButton.Click += new System.EventHandler(this.ILButton_Click);
            // 
            // labelAxis
            // 
            this.labelAxis.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelAxis.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelAxis.Location = new System.Drawing.Point(459, 206);
            this.labelAxis.Name = "labelAxis";
            this.labelAxis.Size = new System.Drawing.Size(95, 28);
            this.labelAxis.Text = "Axis";
            this.labelAxis.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            // 
            // infoControl1
            // 
            this.infoControl1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.infoControl1.Caption = "";
            this.infoControl1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.infoControl1.Location = new System.Drawing.Point(13, 23);
            this.infoControl1.Name = "infoControl1";
            this.infoControl1.Size = new System.Drawing.Size(516, 156);
            this.infoControl1.TabIndex = 9;
            // 
            // TabPage1_UserControl1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.infoControl1);
            this.Controls.Add(this.ILButton);
            this.Controls.Add(this.TLButton);
            this.Controls.Add(this.labelAxis);
            this.Name = "TabPage1_UserControl1";
            this.Size = new System.Drawing.Size(540, 420);
            this.ResumeLayout(false);
        }
        #endregion


        #region members

        //Strings
        private string _sButtonAxisTLText = "";
        /// <summary>
        /// Localized texts filled by LoadLocalizedStrings; they stay empty until BuildGUILayout
        /// runs.
        /// </summary>
        private string _sButtonAxisILText = "";
        private string _sLabelAxisTextAxis = "";
        private string _sLabelAxisTextLamp = "";
        private string _sButtonAxisUVText = "";

        /// <summary>
        /// Hardware references set by InternalMapMicroscopeComponents; any of them may be null.
        /// </summary>
        private EHALMicroscope _theMicroscope;
        private TLILLampSwitch _theLampSwitch;
        private JALTETOR.GUI.GalriNia.TabPage1.ILControl ilControl;
        private JALTETOR.GUI.GalriNia.TabPage1.TLControl tlControl;
        private TLILAxisSwitcher _theAxisSwitcher;
        private ContrastingMethods _theMethods;
        /// <summary>
        /// The sub-control now shown and activated (tlControl or ilControl), or null when neither
        /// is shown.
        /// </summary>
        private LASSubControlClass _currentControl;
        /// <summary>
        /// Never assigned here, which is why Dispose checks it for null.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private BRAVOZAMiniButton TLButton;
        private BRAVOZAMiniButton ILButton;
        private System.Windows.Forms.Label labelAxis;
        private JALTETOR.GUI.GalriNia.TabPage1.InfoControl infoControl1;
        #endregion
    }
}
