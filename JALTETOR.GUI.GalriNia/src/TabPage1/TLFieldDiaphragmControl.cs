/*
 * Shows the microscope's transmitted-light field diaphragm value in a counter button and sends
 * one-step changes back to the hardware. BuildGUILayout must run first: it fetches the hardware
 * units into fields that every later step reads, then sets visibility, subscribes events, copies
 * the value range and applies localized text. After that, values reach the display in two ways:
 * UpdateData polls them, and change events from the hardware push them. The button is disabled
 * while the polarization method is active and the current objective supports it. In demo mode the
 * controls are shown, but no hardware is read or subscribed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.QVGACompactGUI;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;

namespace JALTETOR.GUI.GalriNia.TabPage1
{
    /// <summary>
    /// Summary description for TLFieldDiaphragmControl.
    /// </summary>
    public class TLFieldDiaphragmControl : LASSubControlClass
    {
        // definition of microscope components

        EHALMicroscope _theMicroscope;                                      // microscope object
        /// <summary>
        /// Stays null when the microscope or this unit is absent; the update and event methods
        /// check for null and do nothing in that case.
        /// </summary>
        TLFieldDiaphragm _theTLFieldDiaphragm = null;                       // the TLFieldDiaphragm 
        Nosepiece _theNosepiece = null;                                     // the nosepiece
        /// <summary>
        /// Read for the current contrasting method; UpdateFieldControl and Nosepiece_Changed return
        /// early when this is null.
        /// </summary>
        ContrastingMethods _theMethods = null;

        // gui controls definition
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelField;

        // localized strings
        private string _slabelFieldText = "";
 
        /// <summary>
        /// Counter button whose presses are turned into hardware writes; its displayed value only
        /// changes when the hardware reports a value back.
        /// </summary>
        private BRAVOZACounterLargeButton FieldControl;

///////////////////////////////////// Initialization

        public TLFieldDiaphragmControl()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The designer positions are for the new style; older styles move both controls
            // slightly to fit their layout.
            if (!VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
            {
                this.FieldControl.Location = new System.Drawing.Point(3, 39);
                this.labelField.Location = new System.Drawing.Point(9, 5);
            }
            // With automatic change off, a press does not move DataValue itself. The increase and
            // decrease handlers compute the target from the last shown value, so the display
            // always mirrors the hardware.
            FieldControl.AutomaticallyChangeDataValue = false;
        }


        /// <summary>
        /// Loads dynamic content, retrieves system states, subscibe to their events, translates text, ...
        /// must be called before UpdateData() is called for the first time
        /// </summary>
        public override void BuildGUILayout()
        {
            // Must come first, because the visibility, subscription and range steps all test the
            // fields filled here.
            InternalMapMicroscopeComponents();  // map hal components            
            LoadResources();                    // load images
            UpdateVisibility();                 // check visiblity of components
            SubscribeEventhandlers();
            // Replaces the designer range of 1 to 6 with the hardware limits when the diaphragm
            // exists.
            GetAllRanges();                     // get available range of FIELD
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        private void UpdateVisibility()
        {
            // Demo mode shows the controls even without a diaphragm, so the layout can be seen
            // with no hardware.
            if (Global.DemoMode)
            {
                FieldControl.Visible = true;
                labelField.Visible = true;
            }
            else
            {
                bool bTLFieldDiaphragmExists = (_theTLFieldDiaphragm != null);
                FieldControl.Visible = bTLFieldDiaphragmExists;
                labelField.Visible = bTLFieldDiaphragmExists;
            }
        }
        /// <summary>
        /// Called by OCCASIONALLY, update values or redraw controls while this screen is activated
        /// </summary>
        public override void UpdateData()
        {
            if (Global.DemoMode)
            {
                return;
            }
            UpdateTLFieldDiaphragm();               // update field value
            UpdateFieldControl();                     // update enabled state of the field control
        }

        private void SubscribeEventhandlers()
        {
            if (Global.DemoMode)
            {
                // Culture changes are subscribed in both modes; the demo path stops here, before
                // any hardware subscriptions.
                VelmeTro.WinCE.QVGACompactGUI.ResourceManager.Instance.CultureChanged +=
                    new EventHandler(Instance_CultureChanged);
                return;
            }
            VelmeTro.WinCE.QVGACompactGUI.ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);

            if (_theMicroscope != null)
            {
                if (_theTLFieldDiaphragm != null)
                {
                    _theTLFieldDiaphragm.Subscribe(new ControlChanged(TLFieldDiaphragm_Changed));
                }

                if (_theMicroscope != null)
                {
                    _theMicroscope.SubscribeMethodsEvent(new ContrastingMethodChanged(ContrastingMethod_Changed));
                }
                if (_theNosepiece != null)
                {
                    // Subscribed through the microscope rather than the nosepiece object, but only
                    // when a nosepiece was mapped, so Nosepiece_Changed can use the position
                    // without a nosepiece null check.
                    _theMicroscope.SubscribeNosepieceControlEvent(new ControlChanged(Nosepiece_Changed));
                }
            }
        }


        private void InternalMapMicroscopeComponents()
        {
            _theMicroscope = (EHALMicroscope)Global.theHAL.Microscope;
            if (_theMicroscope != null)
            {
                _theTLFieldDiaphragm = (TLFieldDiaphragm)_theMicroscope.TLFieldDiaphragm;
                _theNosepiece = (Nosepiece)_theMicroscope.Nosepiece;
                _theMethods = (ContrastingMethods)_theMicroscope.Methods;
            }
        }



        private void GetAllRanges()
        {
            if (_theMicroscope == null)
            {
                return;
            }

            GetTLFieldRange();       // Field diaphragm min and max value
        }


        private void GetTLFieldRange()
        {
            if (_theTLFieldDiaphragm == null)
            {
                return;
            }
            // If reading Min or Max fails, the exception is logged and the limits not yet assigned
            // keep their previous values.
            try
            {
                FieldControl.DataMin = _theTLFieldDiaphragm.Min;
                FieldControl.DataMax = _theTLFieldDiaphragm.Max;
            }
            catch (CommunicationException e)
            {
                Global.Log.WriteLine(e, "catch CommunicationException");
            }
        }

        private void LoadResources()
        {

            System.Reflection.Assembly resAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;
            // Image slots are 10 by 14 pixels; the rectangle icon gets index 0 and the round icon
            // index 1.
            this.FieldControl.UserImageList.ImageSize = new System.Drawing.Size(10, 14);
            // The resource name is the current style assembly name plus the file name, so each
            // style supplies its own icons.
            System.Drawing.Image img = new System.Drawing.Bitmap(resAssembly.GetManifestResourceStream(
                VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_rect.png"));
            this.FieldControl.UserImageList.Images.Add(img);
            img = new System.Drawing.Bitmap(resAssembly.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_round.png"));
            this.FieldControl.UserImageList.Images.Add(img);
        }

        private void LoadLocalizedStrings()
        {
            _slabelFieldText = VelmeTro.WinCE.QVGACompactGUI.ResourceManager.Instance.GetString("TabPage1_UserControl1_labelField");
        }

        private void SetLocalizedStrings()
        {
            labelField.Text = _slabelFieldText;
        }



////////////////////////// Updating

        private void UpdateTLFieldDiaphragm()
        {
            if (_theTLFieldDiaphragm == null)
            {
                return;
            }
            try
            {
                ShowCurrentTLFieldDiaphragmValue(_theTLFieldDiaphragm.Current);
            }
            catch (CommunicationException e)
            {
                Global.Log.WriteLine(e, "catch CommunicationException");
            }
        }


        /// <summary>
        /// Set new values FIELD Control, Texts and Images
        /// </summary>		
        private void ShowCurrentTLFieldDiaphragmValue(int iValue)
        {
            // Clears any overlay text and sets the image index to -1, so only the numeric value is
            // shown.
            FieldControl.DisplayOverlayText = "";
            FieldControl.DataValue = iValue;
            FieldControl.UserImageIndex = -1;
        }


        /// <summary>
        /// Sets a new value in the Control Manager
        /// </summary>
        private void SetFieldValue(int iNewValue)
        {
            try
            {
                if (_theMicroscope != null && _theTLFieldDiaphragm != null)
                {
                    // The display is not updated here; the new value is shown when the hardware's
                    // change event or the next UpdateData reports it.
                    _theTLFieldDiaphragm.Current = iNewValue;
                }
            }
            catch (CommunicationException e)
            {
                Global.Log.WriteLine(e, "catch CommunicationException");
            }
        }

        /// <summary>
        /// updates the enabled state of the FIELD control
        /// </summary>
        private void UpdateFieldControl()
        {
            if (_theMethods == null)
            {
                return;
            }
            if (_theNosepiece == null)
            {
                return;
            }

            // Fallbacks used when a read fails: bright-field and position 0. Since bright-field is
            // not TL_POL, a failed method read leaves the button enabled.
            Method method = Method.TL_BF;
            int objpos = 0;
            try
            {
                method = _theMethods.Current;
            }
            catch (CommunicationException e)
            {
                Global.Log.WriteLine(e, "catch CommunicationException");
            }
            try
            {
                objpos = _theNosepiece.Current;
            }
            catch (CommunicationException e)
            {
                Global.Log.WriteLine(e, "catch CommunicationException");
            }
            ShowFieldControl(method, objpos);
        }


        private void ShowFieldControl(Method m, int objpos)
        {
            // The button is disabled only when both hold. For example, with method TL_POL and an
            // objective at the current position that supports TL_POL, bIsEnabled is true and
            // Enabled becomes false; any other method leaves the button enabled.
            bool bIsEnabled = ((m == Method.TL_POL) && _theNosepiece.ObjectiveSupportsMethod(objpos, Method.TL_POL));

            FieldControl.Enabled = !bIsEnabled;
        }


//////////////////////////////// Notification Events

        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        private void TLFieldDiaphragm_Changed(Unit theUnit, int iValue)
        {
            // Events that arrive while this screen is not active are ignored; UpdateData refreshes
            // the value once the screen is shown again.
            if (!Activated)
            {
                return;
            }
            // InvokeSelf gets this same handler with the same arguments; when it returns true,
            // that call does the work and this one stops.
            if (InvokeSelf(new ControlChanged(this.TLFieldDiaphragm_Changed), new object[] { theUnit, iValue }))
            {
                return;
            }
            // Negative values are not shown; the display keeps the last valid value.
            if (iValue > -1)
            {
                ShowCurrentTLFieldDiaphragmValue(iValue);
            }
        }

        private void ContrastingMethod_Changed(Unit u, Method m)
        {
            if (_theNosepiece == null)
            {
                return;
            }
            if (!Activated)
            {
                return;
            }
            if (InvokeSelf(new ContrastingMethodChanged(this.ContrastingMethod_Changed), new object[] { u, m }))
            {
                return;
            }
            // The objective position is read again here because the event carries only the new
            // method; if the read fails, position 0 is used.
            int iPos = 0;
            try
            {
                iPos = _theNosepiece.Current;
            }
            catch (CommunicationException e)
            {
                Global.Log.WriteLine(e, "catch CommunicationException");
            }
            ShowFieldControl(m, iPos);
        }

        private void Nosepiece_Changed(Unit theUnit, int iValue)
        {
            if (_theMethods == null)
            {
                return;
            }
            if (!Activated)
            {
                return;
            }
            if (InvokeSelf(new ControlChanged(this.Nosepiece_Changed), new object[] { theUnit, iValue }))
            {
                return;
            }
            Method m = Method.TL_BF;
            try
            {
                m = _theMethods.Current;
            }
            catch (CommunicationException e)
            {
                Global.Log.WriteLine(e, "catch CommunicationException");
            }
            // The event value is used directly as the objective position, and only the method is
            // read from the hardware.
            ShowFieldControl(m, iValue);
        }


        private void FieldControl_DataValueDecreased(object sender, EventArgs e)
        {
            // Takes the step from the last shown value; for example, a display of 3 requests 2.
            // The new value appears only once the hardware reports it back.
            SetFieldValue(FieldControl.DataValue - 1);
        }

        private void FieldControl_DataValueIncreased(object sender, EventArgs e)
        {
            // Mirrors the decrease handler: a display of 3 requests 4 from the hardware.
            SetFieldValue(FieldControl.DataValue + 1);
        }

//////////////////////////////// Initialisation of the component        
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            // The base class disposes the child controls; here only the optional component
            // container is released first.
            base.Dispose(disposing);
        }

        /// <summary>
        /// These designer values are defaults: GetTLFieldRange overrides the range, the constructor
        /// moves the controls for older styles, and LoadResources adds the images.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelField = new System.Windows.Forms.Label();
            this.FieldControl = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton();
            this.SuspendLayout();
            // 
            // labelField
            // 
            this.labelField.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelField.Font = new System.Drawing.Font("Tahoma", (float)(16F), ((System.Drawing.FontStyle)(System.Drawing.FontStyle.Regular)));
            this.labelField.Location = new System.Drawing.Point(11, 5);
            this.labelField.Name = "labelField";
            this.labelField.Size = new System.Drawing.Size(200, 28);
            this.labelField.Text = "Field";
            // 
            // FieldControl
            // 
            this.FieldControl.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.FieldControl.CounterTickAccelerationEnable = false;
            this.FieldControl.CounterTickAccelerationIncrease = 2;
            this.FieldControl.CounterTickAccelerationMax = 255;
            this.FieldControl.CounterTickAccelerationNoLinear = false;
            this.FieldControl.CounterTickAccelerationThreshold = 4;
            this.FieldControl.DataLargeStep = 10;
            this.FieldControl.DataMax = 6;
            this.FieldControl.DataMin = 1;
            this.FieldControl.DataSmallStep = 1;
            this.FieldControl.DataStepMode = VelmeTro.WinCE.QVGACompactGUI.eDataStepMode.Fine;
            this.FieldControl.DataValue = 1;
            this.FieldControl.DisplayOverlayText = "";
            this.FieldControl.EnableDataStepModeSwitching = true;
            this.FieldControl.Location = new System.Drawing.Point(5, 38);
            this.FieldControl.Name = "FieldControl";
            this.FieldControl.Size = new System.Drawing.Size(208, 44);
            this.FieldControl.TabIndex = 12;
            this.FieldControl.TimerInterval = 300;
            this.FieldControl.Units = "";
            this.FieldControl.UserImageIndex = -1;
            this.FieldControl.DataValueDecreased += new System.EventHandler(this.FieldControl_DataValueDecreased);
            this.FieldControl.DataValueIncreased += new System.EventHandler(this.FieldControl_DataValueIncreased);
            // 
            // TLFieldDiaphragmControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.FieldControl);
            this.Controls.Add(this.labelField);
            this.Name = "TLFieldDiaphragmControl";
            this.Size = new System.Drawing.Size(224, 108);
            this.ResumeLayout(false);

        }
    }
}
