/*
 * Shows and sets the aperture diaphragm position through a counter button with a caption label.
 * BuildGUILayout first fetches the microscope, aperture diaphragm, contrasting methods and
 * nosepiece from Global.theHAL, and later steps test those fields for null before touching
 * hardware. Presses on the counter send the displayed value plus or minus one to the diaphragm.
 * The display is refreshed from the diaphragm's change event or from UpdateData, which rereads the
 * range, the position and the enable state. Objective and contrasting-method changes recompute
 * whether the counter is enabled, and in demo mode UpdateData returns at once.
 */
using System;
using System.Text;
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
    public class TLApertureDiaphragmControl : LASSubControlClass
    {
        /// <summary>
        /// Holds the localized caption between LoadLocalizedStrings and SetLocalizedStrings; it
        /// stays empty until the first load.
        /// </summary>
        private string _slabelApertureText = "";

        public TLApertureDiaphragmControl()
        {
            InitializeComponent();
            // The older style places the counter one pixel lower than the designer layout (y 39
            // instead of 38); the label keeps the designer position.
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                this.ApertureControl.Location = new System.Drawing.Point( 5, 39 );
                this.labelAperture.Location = new System.Drawing.Point( 13, 5 );
            }
            // Presses reach the diaphragm through the DataValueDecreased and DataValueIncreased
            // handlers, and the shown value is set only through ShowValue.
            this.ApertureControl.AutomaticallyChangeDataValue = false;
        }

        #region implementation of MsgLASSubControl members

        public override void BuildGUILayout()
        {
            // Must run first, because UpdateVisibility, SubscribeEventhandlers and GetRange all
            // test the fields it fills. With those fields still null, the controls would be
            // hidden, nothing would be subscribed and the designer range 1 to 16 would stay.
            InternalMapMicroscopeComponents();
            LoadResources();
            UpdateVisibility();
            SubscribeEventhandlers();
            GetRange();
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        private void UpdateVisibility()
        {
            // Demo mode shows both controls even when no diaphragm was mapped.
            if ( Global.DemoMode )
            {
                this.ApertureControl.Visible = true;
                this.labelAperture.Visible = true;
            }
            else
            {
                // Outside demo mode the label and the counter are hidden together when the stand
                // reports no aperture diaphragm.
                bool bControlAvailable = _theTLApertureDiaphragm != null;
                this.ApertureControl.Visible = bControlAvailable;
                this.labelAperture.Visible = bControlAvailable;
            }
        }

        public override void UpdateData()
        {
            if ( Global.DemoMode == true )
            {
                return;
            }
            // GetRange runs before UpdateCurrentValue so that ShowValue compares the position
            // against the freshly read maximum. This also resets any DataMax that ShowValue raised
            // earlier.
            GetRange();
            UpdateCurrentValue();
            UpdateCapabilities();
        }

        #endregion

        #region maintenance

        private void UpdateCurrentValue()
        {
            if ( _theTLApertureDiaphragm == null )
            {
                return;
            }

            // The 999 start value is never shown, because a failed read logs the exception and
            // returns, leaving the previous display unchanged.
            int newValue = 999;
            try
            {
                newValue = _theTLApertureDiaphragm.Current;
            }
            catch ( CommunicationException ece )
            {
                VelmeTro.WinCE.HelperClasses.Global.Log.WriteLine( ece, "catch CommunicationException" );
                return;
            }
            ShowValue( newValue );
        }

        private void UpdateCapabilities()
        {
            if ( _theMethods == null )
            {
                return;
            }

            if ( _theNosepiece == null )
            {
                return;
            }

            // Each read fails on its own: a failed method read leaves UNDEF and a failed nosepiece
            // read leaves position 0. ShowCapability still runs with those values, and UNDEF falls
            // to the default case, so the counter ends up enabled.
            Method currentMethod = Method.UNDEF;
            int currentObjective = 0;
            try
            {
                currentMethod = _theMethods.Current;
            }
            catch ( CommunicationException ece )
            {
                VelmeTro.WinCE.HelperClasses.Global.Log.WriteLine( ece, "catch CommunicationException" );
            }
            try
            {
                currentObjective = _theNosepiece.Current;
            }
            catch ( CommunicationException ece )
            {
                VelmeTro.WinCE.HelperClasses.Global.Log.WriteLine( ece, "catch CommunicationException" );
            }

            ShowCapability(currentMethod, currentObjective);
        }

        private void SubscribeEventhandlers()
        {
            if ( Global.DemoMode )
            {
                ResourceManager.Instance.CultureChanged += new System.EventHandler( Instance_CultureChanged );
            }
            else
            {
                // The culture subscription is made in both branches, while hardware events are
                // added only outside demo mode and only for units that were mapped.
                ResourceManager.Instance.CultureChanged += new System.EventHandler( Instance_CultureChanged );

                if ( _theMicroscope != null )
                {
                    if ( _theTLApertureDiaphragm != null )
                    {
                        // Diaphragm position changes arrive in TLApertureDiaphragm_Changed and
                        // update the counter through ShowValue.
                        _theTLApertureDiaphragm.Subscribe( new ControlChanged( TLApertureDiaphragm_Changed ) );
                    }
                    if ( _theNosepiece != null )
                    {
                        _theMicroscope.SubscribeNosepieceControlEvent( new ControlChanged( Nosepiece_Changed ) );
                    }		    
                    if ( _theMicroscope != null )
                    {
                        _theMicroscope.SubscribeMethodsEvent( new ContrastingMethodChanged( ContrastingMethod_Changed ) );
                    }
                }
            }//else of Demo Mode
        }

        

        private void InternalMapMicroscopeComponents()
        {
            // Global.theHAL.Microscope may be null; then all four unit fields stay null and the
            // hardware reads and writes in this class return early or do nothing.
            _theMicroscope = Global.theHAL.Microscope;
            if ( _theMicroscope != null )
            {
                _theTLApertureDiaphragm = _theMicroscope.TLApertureDiaphragm;
                _theMethods = _theMicroscope.Methods;
                _theNosepiece = _theMicroscope.Nosepiece;
            }

            return;
        }

        private void GetRange()
        {
            if ( _theTLApertureDiaphragm == null )
            {
                return;
            }
            try
            {
                // The hardware limits replace the designer range of 1 to 16. If the Max read
                // throws after Min succeeded, DataMin is already updated and DataMax keeps its old
                // value; the exception is logged.
                this.ApertureControl.DataMin = _theTLApertureDiaphragm.Min;
                this.ApertureControl.DataMax = _theTLApertureDiaphragm.Max;
                // enable counter tick acceleration only if count lines are more than 30
                if ( ( this.ApertureControl.DataMax - 
                       this.ApertureControl.DataMin ) > 30 )
                {
                    // A span of 31 or more, such as Min 0 and Max 100, turns acceleration on. Min
                    // 1 and Max 16 give 15 and take the else branch.
                    this.ApertureControl.CounterTickAccelerationEnable = true;
                }
                else
                {
                    this.ApertureControl.CounterTickAccelerationEnable = false;
                }
            }
            catch ( CommunicationException ece )
            {
                VelmeTro.WinCE.HelperClasses.Global.Log.WriteLine( ece, "catch CommunicationException" );
            }
        }

        private void LoadResources()
        {
        }

        private void LoadLocalizedStrings()
        {
            _slabelApertureText = ResourceManager.Instance.GetString( "TabPage1_UserControl1_labelAperture" );
        }

        private void SetLocalizedStrings()
        {
            this.labelAperture.Text = _slabelApertureText;
        }

        private void ShowValue( int iValue )
        {
            // A value above the current maximum raises DataMax to it so the counter can show it;
            // for example, a reported 20 with DataMax 16 makes DataMax 20. Values below DataMin
            // are passed on unchanged, and the raised maximum lasts until GetRange runs again.
            if ( iValue > ApertureControl.DataMax )
            {
                this.ApertureControl.DataMax = iValue;
            }
            this.ApertureControl.DataValue = iValue;
        }

        private void SetApertureValue( int iNewValue )
        {
            try
            {
                // Writing Current sends the position to the diaphragm, and the counter is not
                // touched here. A failed write only logs the exception, and the display keeps its
                // old value.
                if ( _theMicroscope != null )
                {
                    if ( _theTLApertureDiaphragm != null )
                    {
                        _theTLApertureDiaphragm.Current = iNewValue;
                    }
                }
            }
            catch ( CommunicationException ece )
            {
                VelmeTro.WinCE.HelperClasses.Global.Log.WriteLine( ece, "catch CommunicationException" );
            }
        }

        private void ShowCapability( Method m, int objpos )
        {
            bool enableControl;
            // Only APOTOME, DMSTOP and DFC can lead to a disabled counter. Any other method,
            // including UNDEF, skips the nosepiece query because && short-circuits.
            switch ( m )
            {
                case Method.APOTOME: 
                case Method.DMSTOP: 
                case Method.DFC:
                    enableControl = true;
                    break;
                default:
                    enableControl = false;
                    break;
            }

            bool enableCondition = enableControl
                && _theNosepiece.ObjectiveSupportsMethod( objpos, m );

            // The counter is disabled exactly when the method is one of those three and the
            // objective at objpos supports it. For example, DFC with a supporting objective gives
            // enableCondition true and Enabled false, while DFC with a non-supporting objective
            // leaves the counter enabled.
            this.ApertureControl.Enabled = !enableCondition;
        }

        #endregion

        #region eventhandling
        private void Instance_CultureChanged( object sender, System.EventArgs e )
        {
            LoadLocalizedStrings();
            SetLocalizedStrings();
        }

        private void TLApertureDiaphragm_Changed( Unit theUnit, int iValue )
        {
            // Events that arrive while the control is not active are dropped, and no value is
            // stored for later.
            if ( !Activated ) return;

            // if there is an Invoking use it and return
            if ( this.InvokeSelf( new ControlChanged( TLApertureDiaphragm_Changed ), new object[] { theUnit, iValue } ) ) return;

            // update the GUI/Control with the iValue
            if ( iValue > -1 )
            {
                // Negative values are ignored, so the counter keeps its previous value.
                ShowValue( iValue );
            }
        }

        /// <summary>
        /// iValue is the new objective position. The range is read again and the method is fetched
        /// (UNDEF on a stand without contrasting methods), so the enable state matches the new
        /// objective.
        /// </summary>
        private void Nosepiece_Changed( Unit theUnit, int iValue )
        {
            if ( !Activated ) return;

            // if there is an Invoking use it and return
            if ( this.InvokeSelf( new ControlChanged( Nosepiece_Changed ), new object[] { theUnit, iValue } ) ) return;

            GetRange();
            Method currentMethod = Method.UNDEF;
            try
            {
                if ( _theMethods != null )
                    currentMethod = _theMethods.Current;
            }
            catch ( CommunicationException ece )
            {
                VelmeTro.WinCE.HelperClasses.Global.Log.WriteLine( ece, "catch CommunicationException" );
            }
            // iValue is passed straight to ShowCapability, so the nosepiece position is not read
            // back here.
            ShowCapability( currentMethod, iValue );
        }

        private void ContrastingMethod_Changed( Unit u, Method m )
        {
            // This is checked before the Activated test and the re-dispatch because ShowCapability
            // may query _theNosepiece.
            if ( _theNosepiece == null )
                return;

            if ( !Activated )
                return;

            // if there is an Invoking use it and return
            if ( this.InvokeSelf( new ContrastingMethodChanged( ContrastingMethod_Changed ), new object[] { u, m } ) ) return;

            int currentObjective = 0;
            try
            {
                currentObjective = _theNosepiece.Current;
            }
            catch ( CommunicationException ece )
            {
                VelmeTro.WinCE.HelperClasses.Global.Log.WriteLine( ece, "catch CommunicationException" );
            }
            // The method comes from the event argument rather than from _theMethods.Current, and a
            // failed nosepiece read falls back to position 0.
            ShowCapability( m, currentObjective );
        }

        private void ApertureControl_DataValueDecreased( object sender, System.EventArgs e )
        {
            // The target is computed from the displayed DataValue, so 7 sends 6. The counter is
            // updated from the diaphragm's change event, not here.
            SetApertureValue( this.ApertureControl.DataValue - 1 );
        }

        private void ApertureControl_DataValueIncreased( object sender, System.EventArgs e )
        {
            // Works like the decrease handler with +1, so 7 sends 8. Values past DataMax are not
            // checked here and go to the diaphragm unchanged.
            SetApertureValue( this.ApertureControl.DataValue + 1 );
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

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelAperture = new System.Windows.Forms.Label();
            this.ApertureControl = new BRAVOZACounterLargeButton();
            this.SuspendLayout();
            // 
            // labelAperture
            // 
            this.labelAperture.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelAperture.Font = new System.Drawing.Font( "Tahoma", 16F, System.Drawing.FontStyle.Regular );
            this.labelAperture.Location = new System.Drawing.Point( 13, 5 );
            this.labelAperture.Name = "labelAperture";
            this.labelAperture.Size = new System.Drawing.Size( 147, 28 );
            this.labelAperture.Text = "Aperture";
            // 
            // ApertureControl
            // 
            this.ApertureControl.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.ApertureControl.CounterTickAccelerationEnable = false;
            this.ApertureControl.CounterTickAccelerationIncrease = 2;
            this.ApertureControl.CounterTickAccelerationMax = 255;
            this.ApertureControl.CounterTickAccelerationNoLinear = false;
            this.ApertureControl.CounterTickAccelerationThreshold = 4;
            this.ApertureControl.DataLargeStep = 10;
            this.ApertureControl.DataMax = 16;
            this.ApertureControl.DataMin = 1;
            this.ApertureControl.DataSmallStep = 1;
            this.ApertureControl.DataStepMode = VelmeTro.WinCE.QVGACompactGUI.eDataStepMode.Fine;
            this.ApertureControl.DataValue = 16;
            this.ApertureControl.DisplayOverlayText = "";
            this.ApertureControl.EnableDataStepModeSwitching = true;
            this.ApertureControl.Location = new System.Drawing.Point( 5, 38 );
            this.ApertureControl.Name = "ApertureControl";
            this.ApertureControl.Size = new System.Drawing.Size( 208, 44 );
            this.ApertureControl.TabIndex = 12;
            this.ApertureControl.TimerInterval = 300;
            this.ApertureControl.Units = "";
            this.ApertureControl.UserImageIndex = -1;
            this.ApertureControl.DataValueDecreased += new System.EventHandler( ApertureControl_DataValueDecreased );
            this.ApertureControl.DataValueIncreased += new System.EventHandler( ApertureControl_DataValueIncreased );
            // 
            // TLApertureDiaphragmControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 96F, 96F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add( this.labelAperture );
            this.Controls.Add( this.ApertureControl );
            this.Name = "TLApertureDiaphragmControl";
            this.Size = new System.Drawing.Size( 224, 108 );
            this.ResumeLayout( false );

        }

        #endregion

        #region class member variables

        /// <summary>
        /// These are set only in InternalMapMicroscopeComponents and are null when there is no
        /// microscope or the stand lacks that unit. Code that uses them either checks for null or
        /// runs only after such a check.
        /// </summary>
        private VelmeTro.Embedded.Hal.EHALMicroscope _theMicroscope;
        private VelmeTro.Embedded.TLApertureDiaphragm _theTLApertureDiaphragm;
        private VelmeTro.Embedded.ContrastingMethods _theMethods;
        private VelmeTro.Embedded.Nosepiece _theNosepiece;


        #endregion class member variables

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label labelAperture;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton ApertureControl;
    }
}
