/*
 * Lets the user pick a DIC prism (for transmitted light, paired with a condenser position) and set
 * the DIC turret's fine-adjustment value, with canned values in demo mode. BuildGUILayout must run
 * first: it maps the hardware units into fields, loads captions and icons, sets the counter range,
 * fills the prism toolbar and then subscribes to hardware change callbacks. UpdateData and those
 * callbacks do nothing while the control is not Activated, move themselves onto the UI thread
 * through InvokeSelf, and rebuild the toolbar from the microscope's per-objective shearing tables,
 * the counter from the hardware value, and visibility from the current contrasting method. User
 * input goes the other way: counter steps write FineAdjustment.Current, and toolbar clicks call
 * SetDICShearing. When the contrasting method leaves the DIC set, the control raises
 * ReturnFromExtended so its host can leave this view.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.QVGACompactGUI;

namespace JALTETOR.GUI.GalriNia
{
    public class DicFineAdjustmentControl : LASSubControlClass
    {

        #region ( Class Data Members )

        /// <summary>
        /// The hardware unit fields are filled only by InternalMapMicroscopeComponents. They stay
        /// null in demo mode or when the HAL has no microscope, which is why most methods test them
        /// for null before use.
        /// </summary>
        private EHALMicroscope _theMicroscope;
        private Nosepiece _theNosepiece;
        private DICTurret _theDIC;
        /// <summary>
        /// This field comes from a FindUnit lookup and may be null. Its current position is
        /// compared with each shearing pair's condenser position to mark mismatches and to look up
        /// the selected pair.
        /// </summary>
        private CondenserTurret _theCondenserTurret;
        private ContrastingMethods _theMethods;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Each toolbar item carries Position, the shearing-table number (-1 when the button is not
        /// tied to a shearing entry), and Position2, the DIC turret position it stands for.
        /// </summary>
        private BRAVOZAHorizontalToolbar PrismToolbar;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// The counter's DataValue mirrors FineAdjustment.Current. Its designer range is replaced
        /// by the hardware range in BuildGUILayout.
        /// </summary>
        private BRAVOZACounterLargeButton DicFineAdjustmentUpDown;
        private System.Windows.Forms.Label label2;

        #endregion

        #region Delegates

        public delegate void FCubeSelected( object sender, string sFCube );

        #endregion

        #region ( Class Events )

        /// <summary>
        /// This is the backing delegate for ReturnFromExtended. The custom add and remove accessors
        /// lock on this instance so that subscribing and unsubscribing from different threads do
        /// not lose handlers.
        /// </summary>
        private EventHandler returnFromExtendedHandler;

        public event EventHandler ReturnFromExtended
        {
            add
            {
                lock( this )
                {
                    returnFromExtendedHandler += value;
                }
            }
            remove
            {
                lock( this )
                {
                    returnFromExtendedHandler -= value;
                }
            }
        }
        /// <summary>
        /// Raises ReturnFromExtended with null event args, and does nothing when there is no
        /// subscriber. UpdatePrismApplicable and UpdateGUI call it whenever the current method is
        /// not one of the DIC methods.
        /// </summary>
        protected void OnReturnFromExtended()
        {
            if( returnFromExtendedHandler != null )
            {
                returnFromExtendedHandler( this, null );

            }

        }

        #endregion

        #region ( Constructors and Destructor )

        public DicFineAdjustmentControl()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();


            // The old visual style uses a different geometry, so these values override the
            // designer positions. A label Y of -3 places the captions slightly above the control's
            // top edge.
            if (!VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
            {
                this.PrismToolbar.Size = new System.Drawing.Size(229, 70);
                this.PrismToolbar.Location = new System.Drawing.Point(313, 23);
                this.label1.Location = new System.Drawing.Point(17, -3);
                this.DicFineAdjustmentUpDown.Location = new System.Drawing.Point(11, 33);
                this.label2.Location = new System.Drawing.Point(319, -3);
            }

            // The designer sets Coarse, but the control starts in Fine mode. ShowStepMode sets the
            // matching icon index; the image list itself is filled later by LoadResources.
            DicFineAdjustmentUpDown.DataStepMode = eDataStepMode.Fine;
            ShowStepMode(eDataStepMode.Fine);
        }

        /// <summary>
        /// Only the designer component container is released here. The hardware subscriptions made
        /// in SubscribeEventhandlers are not touched.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// These are designer defaults: a range of -5000 to 5000 with small step 25 and large step
        /// 250, and four toolbar buttons. BuildGUILayout replaces the range and the buttons with
        /// hardware-derived values.
        /// </summary>
        private void InitializeComponent()
        {
            this.PrismToolbar = new BRAVOZAHorizontalToolbar();
            this.label1 = new System.Windows.Forms.Label();
            this.DicFineAdjustmentUpDown = new BRAVOZACounterLargeButton( true );
            this.label2 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // PrismToolbar
            // 
            this.PrismToolbar.AllowAllOff = false;
            this.PrismToolbar.AutoSize = false;
            this.PrismToolbar.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.PrismToolbar.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
            this.PrismToolbar.EnableRGBLine = false;
            this.PrismToolbar.Font = new System.Drawing.Font( "Microsoft Sans Serif", 16F, System.Drawing.FontStyle.Regular );
            this.PrismToolbar.Location = new System.Drawing.Point( 322, 32 );
            this.PrismToolbar.Name = "PrismToolbar";
            this.PrismToolbar.NoOfButtons = 4;
            this.PrismToolbar.SelectedButtonIndex = 0;
            this.PrismToolbar.Size = new System.Drawing.Size( 225, 58 );
            this.PrismToolbar.TabIndex = 0;
            this.PrismToolbar.Text = "bravozaHorizontalToolbar1";
            this.PrismToolbar.Click += new System.EventHandler( this.PrismToolbar_Click );
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font( "Tahoma", 16F, System.Drawing.FontStyle.Regular );
            this.label1.Location = new System.Drawing.Point( 17, 5 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 214, 28 );
            this.label1.Text = "DIC-FineAdjustment";
            // 
            // DicFineAdjustmentUpDown
            // 
            this.DicFineAdjustmentUpDown.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.DicFineAdjustmentUpDown.CounterTickAccelerationEnable = false;
            this.DicFineAdjustmentUpDown.CounterTickAccelerationIncrease = 2;
            this.DicFineAdjustmentUpDown.CounterTickAccelerationMax = 255;
            this.DicFineAdjustmentUpDown.CounterTickAccelerationNoLinear = false;
            this.DicFineAdjustmentUpDown.CounterTickAccelerationThreshold = 4;
            this.DicFineAdjustmentUpDown.DataLargeStep = 250;
            this.DicFineAdjustmentUpDown.DataMax = 5000;
            this.DicFineAdjustmentUpDown.DataMin = -5000;
            this.DicFineAdjustmentUpDown.DataSmallStep = 25;
            this.DicFineAdjustmentUpDown.DataStepMode = eDataStepMode.Coarse;
            this.DicFineAdjustmentUpDown.DataValue = 0;
            this.DicFineAdjustmentUpDown.DisplayOverlayText = "";
            this.DicFineAdjustmentUpDown.EnableDataStepModeSwitching = true;
            this.DicFineAdjustmentUpDown.Location = new System.Drawing.Point( 11, 40 );
            this.DicFineAdjustmentUpDown.Name = "DicFineAdjustmentUpDown";
            this.DicFineAdjustmentUpDown.Size = new System.Drawing.Size( 208, 44 );
            this.DicFineAdjustmentUpDown.TabIndex = 1;
            this.DicFineAdjustmentUpDown.Text = "bravozaCounterLargeButton1";
            this.DicFineAdjustmentUpDown.TimerInterval = 100;
            this.DicFineAdjustmentUpDown.Units = "";
            this.DicFineAdjustmentUpDown.UserImageIndex = -1;
            this.DicFineAdjustmentUpDown.DataValueDecreased += new System.EventHandler( this.DicFineAdjustmentControl_DataValueDecreased );
            this.DicFineAdjustmentUpDown.DataValueIncreased += new System.EventHandler( this.DicFineAdjustmentControl_DataValueIncreased );
            this.DicFineAdjustmentUpDown.OnDataStepModeChanged += new BRAVOZACounterLargeButton.DataStepModeChangedHandler( this.DicFineAdjustmentControl_DataStepModeChanged );
            // 
            // label2
            // 
            this.label2.Font = new System.Drawing.Font( "Tahoma", 16F, System.Drawing.FontStyle.Regular );
            this.label2.Location = new System.Drawing.Point( 328, 5 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 129, 28 );
            this.label2.Text = "Prism";
            // 
            // DicFineAdjustmentControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.DicFineAdjustmentUpDown );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.PrismToolbar );
            this.Name = "DicFineAdjustmentControl";
            this.Size = new System.Drawing.Size( 540, 100 );
            this.ResumeLayout( false );
        }

        #endregion

        #region ( Class Methods )

        /// <summary>
        /// Initialises the control once the HAL is available. Units are mapped first because every
        /// later step reads the fields, and subscriptions come last so callbacks cannot fire
        /// against a half-built toolbar.
        /// </summary>
        public override void BuildGUILayout()
        {
            //#####
            //# Retrieve access to microscope components in case we are not in demo mode.
            //###

            InternalMapMicroscopeComponents();

            // Captions and icons are loaded before the applicability check, so they are in place
            // even if the control is hidden.
            LoadResources();
            // With no DIC turret outside demo mode, both parts are hidden and the method returns
            // before SubscribeEventhandlers. No hardware or culture callbacks are registered for
            // this control in that case.
            if( IsApplicable == false )
            {
                ShowVisibilityDICShearing( false, false );
                ShowVisibilityFineAdjustment( false, false );

                return;
            }

            // The counter takes the hardware range, and its value starts at 0 until UpdateData
            // reads the real value through UpdateFineAdjustment.
            if(_theDIC != null && _theDIC.FineAdjustment != null)
            {
                DicFineAdjustmentUpDown.DataMin =_theDIC.FineAdjustment.Min;
                DicFineAdjustmentUpDown.DataMax = _theDIC.FineAdjustment.Max;
                DicFineAdjustmentUpDown.DataValue = 0;
            }
            else if( Global.DemoMode )
            {
                DicFineAdjustmentUpDown.DataMin = -5000;
                DicFineAdjustmentUpDown.DataMax = +5000;
                DicFineAdjustmentUpDown.DataValue = 0;
            }
            else
                DicFineAdjustmentUpDown.Enabled = false;

            // Builds one button per named turret position. NoOfButtons is reset first so that
            // rebuilding does not append to an old list.
            if( _theDIC != null )
            {
                PrismToolbar.AutoSize = false;
                PrismToolbar.NoOfButtons = 0;
                // The loop bound is inclusive. For example, with Min 1 and Max 4, where position 2
                // reports "-" and position 3 throws, the result is two buttons whose Position2
                // values are 1 and 4.
                for( int i = _theDIC.Min; i <= _theDIC.Max; i++ )
                {
                    string sName = null;
                    // A failed name lookup is treated as no name, so that position gets no button
                    // instead of aborting the layout.
                    try
                    {
                        sName = _theDIC.GetPrismName( i );
                    }
                    catch {  }

                    if( sName != null && sName.Length > 0 && sName != "-" )
                    {
                        PrismToolbar.NoOfButtons++;
                        PrismToolbar.Items[PrismToolbar.NoOfButtons - 1].Text = sName;
                        // A Position of -1 ties the button to no shearing entry, so
                        // PrismToolbar_Click ignores it until UpdatePrism rebuilds the list from
                        // the shearing tables.
                        PrismToolbar.Items[PrismToolbar.NoOfButtons - 1].Position = -1;
                        PrismToolbar.Items[PrismToolbar.NoOfButtons - 1].Position2 = i;
                    }

                }

            }
            else if( Global.DemoMode )
            {
                PrismToolbar.AutoSize = false;
                PrismToolbar.NoOfButtons = 4;
                PrismToolbar.Items[0].Text = "1";
                PrismToolbar.Items[1].Text = "2";
                PrismToolbar.Items[2].Text = "3";
                PrismToolbar.Items[3].Text = "4";
            }
            else
                PrismToolbar.Enabled = false;

            SubscribeEventhandlers();


        }

        /// <summary>
        /// Refreshes the visualization of the control.
        /// </summary>
        public override void UpdateData()
        {
            // In demo mode the static layout from BuildGUILayout stays as it is.
            if( Global.DemoMode == true )
            {
                //#####
                //# In demo mode we do not update so much.
                //#####
                return;
            }

            // Every update step reads both the turret and the nosepiece, so nothing is refreshed
            // unless both are mapped.
            if( _theDIC == null || _theNosepiece == null )
            {
                return;
            }
            if( !Activated )
            {
                return;
            }
            // When called off the UI thread, InvokeSelf re-posts UpdateData and returns true. The
            // real work then happens in that second call on the UI thread.
            if( InvokeSelf( new System.Threading.ThreadStart( UpdateData ) ) )
            {
                return;
            }
            // The order is prism list, then the counter value read from the hardware (update =
            // true), then visibility. A CommunicationException is logged, and the steps after the
            // failing one are skipped for this refresh.
            try
            {
                UpdatePrism();
                UpdateFineAdjustment( true, 0 );
                UpdateVisibility();
            }
            catch( CommunicationException ex )
            {
                Global.Log.WriteLine( ex, "catch CommunicationException" );
            }
        }

        /// <summary>
        /// This is only called from UpdateData, which has already returned if _theDIC is null, so
        /// the Motorization read below has a turret to work with.
        /// </summary>
        private void UpdateVisibility()
        {
            if(Global.DemoMode)
            {
                ShowVisibilityDICShearing( true, true );
                ShowVisibilityFineAdjustment( true, true );
                return;
            }

            // When the control is not applicable the parts are hidden here. The calls further down
            // pass bEnable as the visibility flag, so they keep those parts hidden.
            bool bEnable = this.IsApplicable;
            if( bEnable == false )
            {
                ShowVisibilityDICShearing( false, false );
                ShowVisibilityFineAdjustment( false, false );
            }

            // A motorized turret is enabled only when the method is a DIC method and the current
            // objective supports it. For example, TL_DIC on an objective that supports TL_DIC
            // enables both parts, while BF leaves prismApplicable false.
            if( _theDIC.Motorization == MotorizationType.Motorized )
            {
                int nrObjective = 0;
                Method currentMethod = Method.UNDEF;

                // On a communication failure the fallbacks are objective 0 and Method.UNDEF.
                // Method.UNDEF is not a DIC case, so the prism parts end up disabled.
                try
                {
                    nrObjective = _theNosepiece.Current;
                }
                catch( CommunicationException ex )
                {
                    Global.Log.WriteLine( ex, "catch CommunicationException" );
                }

                try
                {
                    currentMethod = _theMethods.Current;
                }
                catch( CommunicationException ex )
                {
                    Global.Log.WriteLine( ex, "catch CommunicationException" );
                }

                bool prismApplicable = false;

                // Methods outside the three DIC cases, including the UNDEF fallback, leave
                // prismApplicable false, so both parts are shown but disabled.
                switch( currentMethod )
                {
                    case Method.TL_DIC:
                    case Method.IL_DIC:
                    case Method.IL_DIC_NPL:
                        prismApplicable = _theNosepiece.ObjectiveSupportsMethod( nrObjective, currentMethod );
                        break;
                }

                ShowVisibilityDICShearing( bEnable, prismApplicable );
                ShowVisibilityFineAdjustment( bEnable, prismApplicable );
            }
            else
            {
                // For a turret that is not motorized, the prism toolbar is shown but disabled, and
                // the fine-adjustment counter is hidden entirely.
                ShowVisibilityDICShearing( bEnable, false );
                ShowVisibilityFineAdjustment( false, false );
            }
        }

        /// <summary>
        /// Applicable in demo mode, or whenever a DIC turret was mapped from the microscope.
        /// </summary>
        public override bool IsApplicable
        {
            get
            {
                if( Global.DemoMode == true )
                {
                    return true;
                }

                return( _theDIC != null );
            }
        }

        /// <summary>
        /// The vis flag controls visibility and the en flag controls enabled state. The Prism
        /// caption additionally needs at least one button, so an empty toolbar shows no caption.
        /// </summary>
        private void ShowVisibilityDICShearing( bool vis, bool en )
        {
            PrismToolbar.Visible = vis;
            label2.Visible = vis && PrismToolbar.NoOfButtons > 0;
            PrismToolbar.Enabled = en;
        }
        private void ShowVisibilityFineAdjustment( bool vis, bool en )
        {
            DicFineAdjustmentUpDown.Visible = vis;
            label1.Visible = vis;
            DicFineAdjustmentUpDown.Enabled = en;
        }

        /// <summary>
        /// Rebuilds the toolbar from the current hardware state. Each guard returns silently, and
        /// UpdatePrismApplicable also raises ReturnFromExtended and hides this control when the
        /// method is not a DIC method.
        /// </summary>
        private void UpdatePrism()
        {
            try
            {
                if( _theDIC == null )
                {
                    return;
                }
                if( UpdatePrismApplicable() == false )
                {
                    return;
                }

                if( _theNosepiece == null )
                {
                    return;
                }

                if( _theMicroscope == null )
                {
                    return;
                }

                if(! _theNosepiece.IsCurrentPositionValid)
                {
                    return;
                }

                if(! _theDIC.IsCurrentPositionValid)
                {
                    return;
                }

                if( _theMethods == null )
                {
                    return;
                }

                // The shearing table is chosen by light path: incident-light DIC uses
                // DICShearingIL, everything else uses DICShearing. Either table is indexed by the
                // current objective number.
                DICShearingPairList list;

                int nrOx = _theNosepiece.Current;

                if( Helper.IsILDICMethod( _theMethods.Current ) )
                {
                    list = _theMicroscope.DICShearingIL[nrOx];
                }
                else
                {
                    list = _theMicroscope.DICShearing[nrOx];
                }

                // Fewer than two pairs for this objective means there is nothing to choose, so a
                // single-button variant is built. For example, three pairs give three buttons and
                // one pair gives one.
                bool hasShearing = (list.Count >= 2);


                if( _theDIC.Motorization == MotorizationType.Motorized )
                {
                    if( hasShearing )
                        UpdatePrism_MOTORIZED_Shearing();
                    else
                        UpdatePrism_MOTORIZED_NoShearing();

                    // A motorized toolbar is clickable only when there are at least two buttons to
                    // choose between.
                    PrismToolbar.Enabled = PrismToolbar.NoOfButtons > 1;
                }
                else if( _theDIC.Motorization == MotorizationType.Encoded )
                {
                    if( hasShearing )
                        UpdatePrism_CODED_Shearing();
                    else
                        UpdatePrism_CODED_NoShearing();

                }
                else
                {
                    // A turret that is neither motorized nor encoded gets an empty toolbar, which
                    // also hides the Prism caption the next time ShowVisibilityDICShearing runs.
                    PrismToolbar.NoOfButtons = 0;
                }
            }
            catch( CommunicationException ex )
            {
                Global.Log.WriteLine( ex, "catch CommunicationException" );
            }

        }

        /// <summary>
        /// Builds one button per shearing pair of the current objective and selects the pair that
        /// matches the current hardware positions.
        /// </summary>
        private void UpdatePrism_MOTORIZED_Shearing()
        {
            int DicNumber = -1;
            int currentDIC = _theDIC.Current;
            int nrOx = _theNosepiece.Current;

            DICShearingPairList list;

            int konPos = -1;


            PrismToolbar.NoOfButtons = 0;

            if( Helper.IsILDICMethod( _theMethods.Current ) )
            {
                list = _theMicroscope.DICShearingIL[( nrOx )];

                // Incident-light lookups ignore the condenser, so -1 is passed as the condenser
                // position.
                konPos = -1;
                DicNumber = _theMicroscope.DICShearingIL.FindNr( nrOx, currentDIC, konPos );

            }
            else
            {
                list = _theMicroscope.DICShearing[nrOx];

                // Transmitted-light lookups include the condenser position when a condenser turret
                // exists; otherwise -1 is passed.
                if( _theCondenserTurret != null )
                {
                    konPos = _theCondenserTurret.Current;
                }

                DicNumber = _theMicroscope.DICShearing.FindNr( nrOx, currentDIC, konPos );
            }

            foreach( DICShearingPair dsp in list )
            {
                PrismToolbar.NoOfButtons++;
                PrismToolbar.Items[PrismToolbar.NoOfButtons - 1].Text = GetPrismName( dsp.DicPos );
                PrismToolbar.Items[PrismToolbar.NoOfButtons - 1].Position = dsp.Nr;
                PrismToolbar.Items[PrismToolbar.NoOfButtons - 1].Position2 = dsp.DicPos;
            }

            // FindPosition maps the matching shearing number back to a button index, so the
            // selection reflects the hardware state rather than the last click.
            int selectIndex = PrismToolbar.Items.FindPosition( DicNumber );
            PrismToolbar.SelectedButtonIndex = selectIndex;

        }
        /// <summary>
        /// Builds a single button for the turret's current position. Its Position is -1, so
        /// clicking it sends nothing, and it is always shown as selected.
        /// </summary>
        private void UpdatePrism_MOTORIZED_NoShearing()
        {
            PrismToolbar.NoOfButtons = 0;

            int nr = GetCurrentDICPosition();

            PrismToolbar.NoOfButtons++;
            PrismToolbar.Items[PrismToolbar.NoOfButtons - 1].Text = GetPrismName( nr );
            PrismToolbar.Items[PrismToolbar.NoOfButtons - 1].Position = -1;
            PrismToolbar.Items[PrismToolbar.NoOfButtons - 1].Position2 = nr;
            PrismToolbar.SelectedButtonIndex = PrismToolbar.NoOfButtons - 1;
        }

        /// <summary>
        /// This is the encoded-turret version of the shearing list. Each label marks with "!" every
        /// part whose hardware position differs from the pair's position, so the user can see what
        /// still has to be moved by hand.
        /// </summary>
        private void UpdatePrism_CODED_Shearing()
        {
            int DicNumber = -1;
            int currentDIC = _theDIC.Current;
            int nrOx = _theNosepiece.Current;

            DICShearingPairList list;

            int konPos = -1;
            bool illus = Helper.IsILDICMethod( _theMethods.Current );

            PrismToolbar.NoOfButtons = 0;

            if( illus )
            {
                list = _theMicroscope.DICShearingIL[( nrOx )];

                konPos = -1;
                DicNumber = _theMicroscope.DICShearingIL.FindNr( nrOx, currentDIC, konPos );

            }
            else
            {
                list = _theMicroscope.DICShearing[nrOx];

                if( _theCondenserTurret != null )
                {
                    konPos = _theCondenserTurret.Current;
                }

                DicNumber = _theMicroscope.DICShearing.FindNr( nrOx, currentDIC, konPos );
            }

            foreach( DICShearingPair dsp in list )
            {
                string konName = string.Empty;
                string dicName = string.Empty;

                PrismToolbar.NoOfButtons++;
                PrismToolbar.Items[PrismToolbar.NoOfButtons - 1].Position = dsp.Nr;
                PrismToolbar.Items[PrismToolbar.NoOfButtons - 1].Position2 = dsp.DicPos;

                if( illus == false )
                {
                    // The condenser name is used only when KonPos lies between 1 and
                    // Filters.Count. Otherwise konName stays empty and the transmitted-light label
                    // ends with "/".
                    if( _theCondenserTurret != null && _theCondenserTurret.Filters.Count >= dsp.KonPos && dsp.KonPos > 0 )
                    {
                        if( konPos != dsp.KonPos )
                        {
                            // For example, a pair with KonPos 3 while the condenser sits at
                            // position 1 gets the filter name at index 3 followed by "!".
                            konName = _theCondenserTurret.Filters[dsp.KonPos] + "!";
                        }
                        else
                        {
                            konName = _theCondenserTurret.Filters[dsp.KonPos];
                        }
                    }
                }

                if( currentDIC != dsp.DicPos )
                {
                    dicName = _theDIC.GetPrismName( dsp.DicPos ) + "!";
                }
                else
                {
                    dicName = _theDIC.GetPrismName( dsp.DicPos );
                }

                // Incident-light labels show only the DIC prism; transmitted-light labels show DIC
                // name, "/", then condenser name.
                if( illus )
                {
                    PrismToolbar.Items[PrismToolbar.NoOfButtons - 1].Text = dicName;
                }
                else
                {
                    PrismToolbar.Items[PrismToolbar.NoOfButtons - 1].Text = dicName + "/" + konName;
                }
            }

            int selectIndex = PrismToolbar.Items.FindPosition( DicNumber );
            PrismToolbar.SelectedButtonIndex = selectIndex;
        }

        /// <summary>
        /// When there are no shearing pairs, the single button shows the DIC and condenser
        /// positions that the current objective defines for the current method.
        /// </summary>
        private void UpdatePrism_CODED_NoShearing()
        {
            int objectiveNr = _theNosepiece.Current;

            int currentDIC = _theDIC.Current;
            int konPos = -1;
            string konName = string.Empty;
            string dicName = string.Empty;
            bool illus = Helper.IsILDICMethod( _theMethods.Current );

            if( false == illus )
            {
                if( _theCondenserTurret != null )
                {
                    konPos = _theCondenserTurret.Current;
                }
            }

            // The Objectives list is zero-based while the nosepiece position is used as one-based:
            // nosepiece position 1 reads Objectives[0].
            Objective obj = _theNosepiece.Objectives[objectiveNr - 1];
            int dicPos = obj.GetDICPos( _theMethods.Current );
            int konPosObj = obj.GetKondensorPos( _theMethods.Current );

            PrismToolbar.NoOfButtons = 0;
            PrismToolbar.NoOfButtons++;
            ToolbarItem ti = PrismToolbar.Items[PrismToolbar.NoOfButtons - 1];
            ti.Position = -1;
            ti.Position2 = dicPos;
            if( illus == false )
            {
                if( _theCondenserTurret != null && _theCondenserTurret.Filters.Count >= konPosObj && konPosObj > 0 )
                {
                    if( konPos != konPosObj )
                    {
                        konName = _theCondenserTurret.Filters[konPosObj] + "!";
                    }
                    else
                    {
                        konName = _theCondenserTurret.Filters[konPosObj];
                    }
                }
            }
            if( currentDIC != dicPos )
            {
                dicName = _theDIC.GetPrismName( dicPos ) + "!";
            }
            else
            {
                dicName = _theDIC.GetPrismName( dicPos );
            }

            // The button is selected only when the hardware already matches. For example, with
            // dicPos 2, turret at 2, TL, konPosObj 3 and condenser at 3 it is selected; with the
            // condenser at 1 the index becomes -1 and the label carries "!".
            if( dicPos == currentDIC && ( illus == true || konPos == konPosObj )
                )
            {
                PrismToolbar.SelectedButtonIndex = PrismToolbar.NoOfButtons - 1;
            }
            else
            {
                PrismToolbar.SelectedButtonIndex = -1;
            }
            
            if( illus == true )
            {
                ti.Text = dicName;
            }
            else
            {
                ti.Text = dicName + "/" + konName;
            }
        }

        /// <summary>
        /// Reports whether the current method is one of the three DIC methods. It reads the method
        /// through _theMicroscope.Methods, not the _theMethods field.
        /// </summary>
        private bool UpdatePrismApplicable()
        {
            if( _theMicroscope == null )
            {
                return false;
            }
            else
            {
                Method method = _theMicroscope.Methods.Current;

                switch( method )
                {
                    case Method.TL_DIC:
                    case Method.IL_DIC:
                    case Method.IL_DIC_NPL:
                        return true;

                    default:
                        {
                            // Leaving the DIC methods ends this view: the host is notified and the
                            // control hides itself.
                            OnReturnFromExtended();
                            Visible = false;
                            return false;
                        }
                }
            }
        }

        // fineadjust
        private void UpdateFineAdjustment( bool update, int value )
        {
            // Sets the counter either from the hardware (update = true) or from a value pushed by
            // a callback (update = false).
            if( _theDIC == null || _theDIC.FineAdjustment == null )
            {
                return;
            }

            int nrOx = _theNosepiece.Current;
            int nrDIC = _theDIC.Current;

            // Both the objective and the DIC position must be at or above their minimum. Otherwise
            // the counter is reset to 0 and disabled, and only a later
            // ShowVisibilityFineAdjustment call enables it again.
            if( nrOx >= _theNosepiece.Min && nrDIC >= _theDIC.Min )
            {
                if( update )
                {

                    DicFineAdjustmentUpDown.DataValue = _theDIC.FineAdjustment.Current;
                }
                else
                {
                    DicFineAdjustmentUpDown.DataValue = value;
                }
            }
            else
            {

                DicFineAdjustmentUpDown.DataValue = 0;
                DicFineAdjustmentUpDown.Enabled = false;
            }
        }

        #endregion

        #region ( helper methods )


        /// <summary>
        /// Demo mode leaves every unit field null, which all later methods take as "no hardware".
        /// </summary>
        private void InternalMapMicroscopeComponents()
        {
            if( Global.DemoMode == true )
            {
                return;
            }

            _theMicroscope = Global.theHAL.Microscope;
            if( _theMicroscope != null )
            {
                _theNosepiece = _theMicroscope.Nosepiece;
                _theDIC = _theMicroscope.DICTurret;
                _theMethods = _theMicroscope.Methods;
                // The condenser turret is located by type id rather than through a named property,
                // and the result is cast directly.
                _theCondenserTurret = (CondenserTurret)_theMicroscope.FindUnit( TypeId.IdCondenserTurret );
            }
        }

        private void LoadResources()
        {
            LoadResources_Images();
            LoadResources_Text();
        }

        /// <summary>
        /// Icons come from the assembly that contains BRAVOZA2TextLinesButton, named with the
        /// current style prefix. The list is cleared first so that reloading on a culture change
        /// does not add duplicates, which leaves index 0 as the coarse icon and index 1 as the fine
        /// icon.
        /// </summary>
        private void LoadResources_Images()
        {
            System.Reflection.Assembly obAssembly = typeof( BRAVOZA2TextLinesButton ).Module.Assembly;

            DicFineAdjustmentUpDown.UserImageList.Images.Clear();
            DicFineAdjustmentUpDown.UserImageList.ImageSize = new Size( 10, 14 );

            Bitmap btnimgCoarse = new Bitmap( obAssembly.GetManifestResourceStream( VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_coarse.png" ) );
            DicFineAdjustmentUpDown.UserImageList.Images.Add( btnimgCoarse );

            Bitmap btnimgNormal = new Bitmap( obAssembly.GetManifestResourceStream( VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_fine.png" ) );
            DicFineAdjustmentUpDown.UserImageList.Images.Add( btnimgNormal );
        }

        /// <summary>
        /// Captions come from the resource manager, replacing the designer text, so they follow the
        /// current culture.
        /// </summary>
        private void LoadResources_Text()
        {
            string s;

            s = ResourceManager.Instance.GetString( "DICBiasControl_FineAdjustmentCaption" );
            label1.Text = s;

            s = ResourceManager.Instance.GetString( "DICBiasControl_PrismCaption" );
            label2.Text = s;
           
        }

        private void SubscribeEventhandlers()
        {
            // Demo mode has no hardware, so only the culture reload is registered.
            if( Global.DemoMode == true )
            {
                ResourceManager.Instance.CultureChanged += Instance_CultureChanged;
                return;
            }

            ResourceManager.Instance.CultureChanged += Instance_CultureChanged;

            if( _theMicroscope != null )
            {
                if( _theDIC != null )
                {
                    _theDIC.Subscribe( new ControlChanged( DICTurret_PrismChanged ) );
                }
                if( _theDIC != null && _theDIC.FineAdjustment != null )
                {
                    _theDIC.FineAdjustment.Subscribe( new ControlChanged( DICTurret_FineAdjustmentChanged ) );
                }
                if( _theNosepiece != null )
                {
                    _theNosepiece.Subscribe( new ControlChanged( Nosepiece_ObjectiveChanged ) );
                }
                if( _theMethods != null )
                {
                    // The method subscription goes through the microscope, but only when the
                    // methods unit was mapped.
                    _theMicroscope.SubscribeMethodsEvent( new ContrastingMethodChanged( ContrastingMethod_Changed ) );
                }
                if( _theCondenserTurret != null )
                {
                    _theCondenserTurret.Subscribe( new ControlChanged( CondenserTurret_PositionChanged ) );
                }
            }
        }

        /// <summary>
        /// Maps the step mode to an icon index. Coarse shows image 1, loaded from buttonicon_fine,
        /// and Fine shows image 0, loaded from buttonicon_coarse. Any other mode shows no image and
        /// falls back to Coarse.
        /// </summary>
        private void ShowStepMode( eDataStepMode enumMode )
        {
            if( enumMode == eDataStepMode.Coarse )
            {
                DicFineAdjustmentUpDown.UserImageIndex = 1;
                DicFineAdjustmentUpDown.DataStepMode = eDataStepMode.Coarse;
            }
            else if( enumMode == eDataStepMode.Fine )
            {
                DicFineAdjustmentUpDown.UserImageIndex = 0;
                DicFineAdjustmentUpDown.DataStepMode = eDataStepMode.Fine;
            }
            else
            {
                DicFineAdjustmentUpDown.UserImageIndex = -1;
                DicFineAdjustmentUpDown.DataStepMode = eDataStepMode.Coarse;

            }
        }

        /// <summary>
        /// Handles a method change. For DIC methods only the prism list is rebuilt and visibility
        /// is not recomputed; any other method raises ReturnFromExtended.
        /// </summary>
        private void UpdateGUI( VelmeTro.Embedded.HardwareModel.Method m )
        {
            switch( m )
            {
                case VelmeTro.Embedded.HardwareModel.Method.TL_DIC:
                case VelmeTro.Embedded.HardwareModel.Method.IL_DIC:
                    UpdatePrism();
                    break;
                case VelmeTro.Embedded.HardwareModel.Method.IL_DIC_NPL:
                    UpdatePrism();
                    break;
                default:
                    //unknown method, leave the extended view
                    OnReturnFromExtended();
                    break;
            }//switch
        }

        /// <summary>
        /// Returns 1 in demo mode, and 0 when there is no turret or the read fails, so a caller
        /// always gets a number.
        /// </summary>
        private int GetCurrentDICPosition()
        {
            if( Global.DemoMode == true )
            {
                return 1;
            }

            int dicPos = 0;
            if( _theDIC == null )
            {
                return dicPos;
            }

            try
            {
                dicPos = _theDIC.Current;
            }
            catch( CommunicationException ex )
            {
                Global.Log.WriteLine( ex, "catch CommunicationException" );
            }

            return dicPos;
        }

        /// <summary>
        /// Returns "BF" in demo mode. Any failure yields "-", the same marker BuildGUILayout treats
        /// as an unnamed position.
        /// </summary>
        private string GetPrismName( int pos )
        {
            if( Global.DemoMode == true )
            {
                return "BF";
            }

            string name = "-";
            try
            {
                name = _theDIC.GetPrismName( pos );
            }
            catch( Exception ex )
            {
                Global.Log.WriteLine( ex, "catch Exception" );
            }

            return name;
        }
        #endregion

        #region ( callback from hal )

        /// <summary>
        /// Reloads captions and icons so a language switch takes effect without rebuilding the
        /// control.
        /// </summary>
        private void Instance_CultureChanged( object sender, EventArgs e )
        {
            LoadResources();
        }

        private void DICTurret_FineAdjustmentChanged( VelmeTro.Embedded.Unit u, int pos )
        {
            // Every hardware callback follows the same pattern: ignore the event while inactive,
            // re-post to the UI thread through InvokeSelf, then update on the UI thread.
            if( !Activated )
            {
                return;
            }
            if( InvokeSelf( new ControlChanged( DICTurret_FineAdjustmentChanged ), new object[] { u, pos } ) )
            {
                return;
            }
            // The reported position is used directly, so the counter is updated without reading
            // the hardware again.
            UpdateFineAdjustment( false, pos );
        }
        private void DICTurret_PrismChanged( VelmeTro.Embedded.Unit u, int pos )
        {
            if( !Activated )
            {
                return;
            }
            if( InvokeSelf( new ControlChanged( DICTurret_PrismChanged ), new object[] { u, pos } ) )
            {
                return;
            }

            // A prism change affects only the toolbar, so only the list and its selection are
            // rebuilt.
            UpdatePrism();

        }
        private void CondenserTurret_PositionChanged( VelmeTro.Embedded.Unit u, int pos )
        {
            if( !Activated )
            {
                return;
            }
            if( InvokeSelf( new ControlChanged( CondenserTurret_PositionChanged ), new object[] { u, pos } ) )
            {
                return;
            }
            // A condenser change reruns the full UpdateData, because the prism labels, the
            // selection and the enabled states all depend on the condenser position.
            UpdateData();
        }
        private void Nosepiece_ObjectiveChanged( VelmeTro.Embedded.Unit u, int pos )
        {
            if( !Activated )
            {
                return;
            }
            if( InvokeSelf( new ControlChanged( Nosepiece_ObjectiveChanged ), new object[] { u, pos } ) )
            {
                return;
            }
            // The shearing table, the objective's DIC support and the visibility all depend on the
            // objective, so the full refresh is needed.
            UpdateData();
        }
        private void ContrastingMethod_Changed( VelmeTro.Embedded.Unit u, VelmeTro.Embedded.HardwareModel.Method m )
        {
            if( !Activated )
            {
                return;
            }
            if( InvokeSelf( new ContrastingMethodChanged( ContrastingMethod_Changed ), new object[] { u, m } ) )
            {
                return;
            }
            // The method passed in by the event decides the outcome, not a fresh read of the
            // hardware.
            UpdateGUI( m );
        }
        #endregion

        #region ( Events )

        /// <summary>
        /// By the time this event fires, the counter has already applied the step, so its current
        /// DataValue is written to the hardware. A CommunicationException is logged and the counter
        /// keeps its new value.
        /// </summary>
        private void DicFineAdjustmentControl_DataValueDecreased( object sender, EventArgs e )
        {
            if( _theDIC == null || _theDIC.FineAdjustment == null )
            {
                return;
            }

            try
            {
                _theDIC.FineAdjustment.Current = DicFineAdjustmentUpDown.DataValue;
            }
            catch( CommunicationException ex )
            {
                Global.Log.WriteLine( ex, "catch CommunicationException" );
            }
        }

        /// <summary>
        /// Same as the decrease handler: the already stepped value is written to
        /// FineAdjustment.Current.
        /// </summary>
        private void DicFineAdjustmentControl_DataValueIncreased( object sender, EventArgs e )
        {
            if( _theDIC == null || _theDIC.FineAdjustment == null )
            {
                return;
            }

            try
            {
                _theDIC.FineAdjustment.Current = DicFineAdjustmentUpDown.DataValue;
            }
            catch( CommunicationException ex )
            {
                Global.Log.WriteLine( ex, "catch CommunicationException" );
            }
        }
        /// <summary>
        /// Keeps the counter's mode and its icon in step whenever the user switches between fine
        /// and coarse.
        /// </summary>
        private void DicFineAdjustmentControl_DataStepModeChanged( eDataStepMode enumMode )
        {
            DicFineAdjustmentUpDown.DataStepMode = enumMode;
            ShowStepMode( enumMode );
        }

        /// <summary>
        /// Sends the selected shearing choice to the microscope. Buttons with a negative Position
        /// (built-time, demo or single-button lists) and an empty selection are ignored.
        /// </summary>
        private void PrismToolbar_Click( object sender, EventArgs e )
        {
            if( _theDIC == null )
            {
                return;
            }

            if( PrismToolbar.SelectedButtonIndex < 0 )
            {
                return;
            }

            ToolbarItem ti = (ToolbarItem)PrismToolbar.Items[PrismToolbar.SelectedButtonIndex];
            int nr = ti.Position;
            if( nr >= 0 )
            {
                // _theMethods and _theMicroscope are set together in
                // InternalMapMicroscopeComponents, so a mapped methods unit implies a microscope
                // to call.
                if( _theMethods != null )
                {
                    string type;
                    if( Helper.IsILDICMethod( _theMethods.Current ) )
                    {
                        type = "IL";
                    }
                    else
                    {
                        type = "TL";
                    }
                    try
                    {
                        // The selected button index is passed together with "IL" or "TL", derived
                        // from the current method; the stored Position serves only as the gate
                        // above.
                        _theMicroscope.SetDICShearing( PrismToolbar.SelectedButtonIndex, type );
                    }
                    catch( CommunicationException ex )
                    {
                        Global.Log.WriteLine( ex, "catch CommunicationException" );
                    }
                    
                }
            }
        }
        #endregion
    }
}
