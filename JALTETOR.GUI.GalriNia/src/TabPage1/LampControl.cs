/*
 * Shows and sets the intensity of one lamp of the stand through a counter with a label.
 * BuildGUILayout picks the lamp from the HAL microscope by LampType, shows or hides the controls,
 * subscribes to culture changes and (outside demo mode) to the lamp, then reads the range and the
 * label text. A counter click writes the shown value plus or minus one to the lamp, and the
 * counter is set by ShowValue from values read by UpdateData or reported through Lamp_Changed.
 * Every hardware step returns early when no lamp was found, and a CommunicationException is logged
 * and dropped.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.QVGACompactGUI;
using VelmeTro.Embedded;
using VelmeTro.WinCE.QVGACompactGUI;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.Embedded.Hal;
using VelmeTro.WinCE.HelperClasses;

namespace JALTETOR.GUI.GalriNia.TabPage1
{
    /// <summary>
    /// Intensity of one lamp: LampType chooses the lamp (the transmitted lamp or the UV lamp), the
    /// counter writes its position.
    /// </summary>
    public class LampControl : LASSubControlClass
    {
        /// <summary>
        /// Cached by LoadLocalizedStrings so that SetLocalizedStrings can apply it; it stays empty
        /// until BuildGUILayout runs.
        /// </summary>
        private string _slabelLampText = "";
        private LampType _lampType = LampType.ILT_Lamp;
        /// <summary>
        /// Lamps that already hold a Lamp_Changed subscription, so switching LampType back to a
        /// lamp does not subscribe it a second time.
        /// </summary>
        private List<Lamp> _subscribedLamps = new List<Lamp>();

        public LampControl()
        {
            InitializeComponent();
            // The old style moves the counter one pixel below the designer position, from (5,38)
            // to (5,39).
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                this.IntensityControl.Location = new System.Drawing.Point( 5, 39 );
                this.labelLamp.Location = new System.Drawing.Point( 13, 5 );
            }
            // With this off, the counter's DataValue is set only by ShowValue.
            this.IntensityControl.AutomaticallyChangeDataValue = false;
        }

        /// <summary>
        /// The lamp shown; a change after BuildGUILayout maps and reads the new lamp.
        /// </summary>
        public LampType LampType
        {
            get { return _lampType; }
            set
            {
                _lampType = value;
                // The microscope is still null before BuildGUILayout, so an early assignment only
                // stores the type and BuildGUILayout maps it later. Mapping runs first because the
                // subscription, the range and the value all read the new _theLamp.
                if ( _theMicroscope != null )
                {
                    InternalMapMicroscopeComponents();
                    SubscribeLamp();
                    GetRange();
                    UpdateCurrentValue();
                }
            }
        }

        #region implementation of MsgLASSubControl members

        public override void BuildGUILayout()
        {
            // Must run first: the visibility, the subscription and the range all depend on
            // _theLamp.
            InternalMapMicroscopeComponents();
            UpdateVisibility();
            SubscribeEventhandlers();
            GetRange();
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        public override void UpdateData()
        {
            // In demo mode there is no hardware to read, so the counter keeps its range and value.
            if ( Global.DemoMode == true )
            {
                return;
            }
            GetRange();
            UpdateCurrentValue();
        }

        #endregion

        #region maintenance

        private void UpdateVisibility()
        {
            if ( Global.DemoMode )
            {
                this.IntensityControl.Visible = true;
                this.labelLamp.Visible = true;
            }
            else
            {
                // The controls are hidden when the stand lacks the lamp, for example when no UV
                // unit is found.
                bool bControlAvailable = _theLamp != null;
                this.IntensityControl.Visible = bControlAvailable;
                this.labelLamp.Visible = bControlAvailable;
            }
        }

        private void UpdateCurrentValue()
        {
            if ( _theLamp == null )
            {
                return;
            }

            int newValue;
            try
            {
                // If this read throws, the counter keeps the value it had.
                newValue = _theLamp.Current;
            }
            catch ( CommunicationException ece )
            {
                VelmeTro.WinCE.HelperClasses.Global.Log.WriteLine( ece, "catch CommunicationException" );
                return;
            }
            ShowValue( newValue );
        }

        private void SubscribeEventhandlers()
        {
            ResourceManager.Instance.CultureChanged += new System.EventHandler( Instance_CultureChanged );
            if ( !Global.DemoMode )
            {
                SubscribeLamp();
            }
        }

        /// <summary>
        /// Each lamp the control shows is subscribed once; Lamp_Changed ignores the others.
        /// </summary>
        private void SubscribeLamp()
        {
            // If there is no lamp, nothing is subscribed.
            if ( _theLamp != null && !_subscribedLamps.Contains( _theLamp ) )
            {
                _theLamp.Subscribe( new ControlChanged( Lamp_Changed ) );
                _subscribedLamps.Add( _theLamp );
            }
        }

        private void InternalMapMicroscopeComponents()
        {
            _theMicroscope = Global.theHAL.Microscope;
            _theLamp = null;
            if ( _theMicroscope != null )
            {
                // A UV lamp is looked up by unit type, and the `as` cast gives null if the unit
                // found is not a Lamp. Every other type, ILT_Lamp included, uses the microscope's
                // main lamp.
                switch ( _lampType )
                {
                    case LampType.UV_Lamp:
                        _theLamp = _theMicroscope.FindUnit( TypeId.UV_LAMP ) as Lamp;
                        break;
                    default:
                        _theLamp = _theMicroscope.Lamp;
                        break;
                }
            }
        }

        private void GetRange()
        {
            if ( _theLamp == null )
            {
                return;
            }
            try
            {
                // If reading Min throws, Max is not read and the counter keeps its old maximum.
                // For a 0..255 lamp the span is 255, so acceleration is on; for a 0..20 lamp it is
                // off.
                this.IntensityControl.DataMin = _theLamp.Min;
                this.IntensityControl.DataMax = _theLamp.Max;
                // enable counter tick acceleration only if count lines are more than 30
                this.IntensityControl.CounterTickAccelerationEnable = ( this.IntensityControl.DataMax - this.IntensityControl.DataMin ) > 30;
            }
            catch ( CommunicationException ece )
            {
                VelmeTro.WinCE.HelperClasses.Global.Log.WriteLine( ece, "catch CommunicationException" );
            }
        }

        private void LoadLocalizedStrings()
        {
            _slabelLampText = ResourceManager.Instance.GetString( "TabPage1_UserControl1_AxisLamp" );
        }

        private void SetLocalizedStrings()
        {
            this.labelLamp.Text = _slabelLampText;
        }

        private void ShowValue( int iValue )
        {
            // A value above the range widens it so that it can still be shown: with DataMax 255, a
            // report of 300 raises DataMax to 300.
            if ( iValue > IntensityControl.DataMax )
            {
                this.IntensityControl.DataMax = iValue;
            }
            this.IntensityControl.DataValue = iValue;
        }

        /// <summary>
        /// Writes the target intensity; the shown value follows when the lamp reports it.
        /// </summary>
        private void SetIntensityValue( int iNewValue )
        {
            if ( _theLamp == null )
            {
                return;
            }
            try
            {
                // Only the lamp is written here; the counter moves when the lamp reports the new
                // value.
                _theLamp.Current = iNewValue;
            }
            catch ( CommunicationException ece )
            {
                VelmeTro.WinCE.HelperClasses.Global.Log.WriteLine( ece, "catch CommunicationException" );
            }
        }

        #endregion

        #region eventhandling
        private void Instance_CultureChanged( object sender, System.EventArgs e )
        {
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        private void Lamp_Changed( Unit theUnit, int iValue )
        {
            // Reports that arrive while the control is inactive are dropped, so the counter keeps
            // whatever was shown last.
            if ( !Activated ) return;

            // if there is an Invoking use it and return
            if ( this.InvokeSelf( new ControlChanged( Lamp_Changed ), new object[] { theUnit, iValue } ) ) return;

            // Reports from lamps subscribed under an earlier LampType, and negative values, are
            // ignored.
            if ( theUnit == _theLamp && iValue > -1 )
            {
                ShowValue( iValue );
            }
        }

        private void IntensityControl_DataValueDecreased( object sender, System.EventArgs e )
        {
            // Steps from the shown value: with 100 shown, 99 is written.
            SetIntensityValue( this.IntensityControl.DataValue - 1 );
        }

        private void IntensityControl_DataValueIncreased( object sender, System.EventArgs e )
        {
            SetIntensityValue( this.IntensityControl.DataValue + 1 );
        }

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.labelLamp = new System.Windows.Forms.Label();
            this.IntensityControl = new BRAVOZACounterLargeButton();
            this.SuspendLayout();
            // 
            // labelLamp
            // 
            this.labelLamp.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelLamp.Font = new System.Drawing.Font( "Tahoma", 16F, System.Drawing.FontStyle.Regular );
            this.labelLamp.Location = new System.Drawing.Point( 13, 5 );
            this.labelLamp.Name = "labelLamp";
            this.labelLamp.Size = new System.Drawing.Size( 147, 28 );
            this.labelLamp.Text = "Lamp";
            // 
            // IntensityControl
            // 
            this.IntensityControl.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.IntensityControl.CounterTickAccelerationEnable = false;
            this.IntensityControl.CounterTickAccelerationIncrease = 2;
            this.IntensityControl.CounterTickAccelerationMax = 255;
            this.IntensityControl.CounterTickAccelerationNoLinear = false;
            this.IntensityControl.CounterTickAccelerationThreshold = 4;
            this.IntensityControl.DataLargeStep = 10;
            this.IntensityControl.DataMax = 255;
            this.IntensityControl.DataMin = 0;
            this.IntensityControl.DataSmallStep = 1;
            this.IntensityControl.DataStepMode = VelmeTro.WinCE.QVGACompactGUI.eDataStepMode.Fine;
            this.IntensityControl.DataValue = 0;
            this.IntensityControl.DisplayOverlayText = "";
            this.IntensityControl.EnableDataStepModeSwitching = true;
            this.IntensityControl.Location = new System.Drawing.Point( 5, 38 );
            this.IntensityControl.Name = "IntensityControl";
            this.IntensityControl.Size = new System.Drawing.Size( 208, 44 );
            this.IntensityControl.TabIndex = 12;
            this.IntensityControl.TimerInterval = 300;
            this.IntensityControl.Units = "";
            this.IntensityControl.UserImageIndex = -1;
            this.IntensityControl.DataValueDecreased += new System.EventHandler( IntensityControl_DataValueDecreased );
            this.IntensityControl.DataValueIncreased += new System.EventHandler( IntensityControl_DataValueIncreased );
            // 
            // LampControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add( this.labelLamp );
            this.Controls.Add( this.IntensityControl );
            this.Name = "LampControl";
            this.Size = new System.Drawing.Size( 224, 108 );
            this.ResumeLayout( false );

        }

        #endregion

        #region class member variables

        /// <summary>
        /// Null until the components are mapped.
        /// </summary>
        private VelmeTro.Embedded.Hal.EHALMicroscope _theMicroscope;
        /// <summary>
        /// Null when the stand has no lamp of the chosen type; every hardware method checks for
        /// this.
        /// </summary>
        private VelmeTro.Embedded.Lamp _theLamp;

        #endregion class member variables

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelLamp;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton IntensityControl;
    }
}
