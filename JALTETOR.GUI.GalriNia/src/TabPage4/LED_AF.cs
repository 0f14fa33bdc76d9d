/*
 * Shows and controls an LED autofocus unit on a touch-screen tab: it reads status, mirror, mode,
 * global-control and PSD offset values from the hardware layer and shows them in an info label, an
 * offset bar, a zone bar and two toggle buttons. BuildGUILayout must run first, because it loads
 * texts, looks up the autofocus, nosepiece and microscope objects and subscribes to their change
 * events. After that, polling through UpdateData and hardware events both refresh three cached
 * capability flags and four cached info lines before drawing. Event handlers hand themselves to
 * the UI thread through InvokeSelf and do nothing while the page is not activated. Button clicks
 * only send commands, and the button states are redrawn later from hardware values.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.Globalization;

using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;

using JALTETOR.GUI.GalriNia.Controls;

namespace JALTETOR.GUI.GalriNia.TabPage4
{
	public class LED_AF : LASSubControlClass
	{
		private BRAVOZASmallButton ButtonHold;
		private BRAVOZASmallButton ButtonActivate;
		private LMSFocusDisplay OffsetDisplay;
		private BRAVOZALabel LabelInfo;
		private Label LabelAFM;

		IMainForm _theMainForm;
		LEDAutofocus _theLEDAF;
		Nosepiece _theNosepiece;
		EHALMicroscope _theMicroscope;

		/// <summary>
		/// The four cached parts of the info label. ShowInfoPanel joins them in the order 1, 2, 4,
		/// 3. Each Update* method replaces only its own line and leaves the old text when its data
		/// is missing or a CommunicationException occurs.
		/// </summary>
		string _sInfoLine1 = "";
		string _sInfoLine2 = "";
		string _sInfoLine3 = "";
		string _sInfoLine4 = "";

		/// <summary>
		/// Capability flags cached by UpdateData and the event handlers. ShowHold, ShowZoneDisplay,
		/// ShowOffsetDisplay and ShowEnableOffsetDisplay read these flags instead of asking the
		/// hardware again.
		/// </summary>
		bool _bCanDoLEDAF;
		bool _bIsLEDAFInsideRange;
		bool _bCanDoZOperatingRange;

		private LMSCLEDAFZoneDisplay ZoneDisplay;
		private string _locTextGlobalLock = "";
		
		private string _locTextObjective = "";
		private string _locTextCanDoLEDAF = "";

		private string _locTextFocusStatus = "";
		private string _locTextRunning = "";
		private string _locTextNotRunning = "";
		private string _locTextActivated = "";
		private string _locTextDeactivated = "";
		private string _locTextOutsideRange = "";
		private string _locTextInsideRange = "";
		private string _locTextZoneRangeNotSupported = "";
		private string _locTextPositionSet = "";
		private string _locTextPositionNotSet = "";

		private string _locLabelAFC = "";
		private string _locLabelDevice = "";
		private string _locLabelPosition = "";

		XYZCoordinate[] _XYZCoordinate = XYZCoordinate.InitNewArray(5);
		float[] _PSDValues = new float[5];
        private AFC_StatusControl AFC_StatusControl1;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// The hardware objects are not looked up here. They stay null until BuildGUILayout calls
		/// InternalMapMicroscopeComponents.
		/// </summary>
		public LED_AF(IMainForm theMainForm )
		{
			_theMainForm = theMainForm;

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

            // With the older style, the info, offset and zone controls take the panel background
            // instead of the colour scheme set in InitializeComponent.
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                System.Drawing.Color lableFocusPositionBackgroundColor = CurrentStyleAssemblyName.PanelBackColor;
                LabelInfo.BackColor = lableFocusPositionBackgroundColor;
                OffsetDisplay.BackColor = lableFocusPositionBackgroundColor;
                ZoneDisplay.BackColor = lableFocusPositionBackgroundColor;
            }

		}

		#region Properties

		bool CanDoObjectiveLEDAF{
      
			get{ return _bCanDoLEDAF;}
			set	{ _bCanDoLEDAF = value;}
		}

		/// <summary>
		/// True when status slot 0 is Active or ZRangeNotSupported, as worked out by
		/// IsLEDAFInsideRange.
		/// </summary>
		bool CanDoLEDAFHold{

			get	{ return _bIsLEDAFInsideRange;}
			set	{ _bIsLEDAFInsideRange = value;}
		}


		/// <summary>
		/// False only when status slot 0 reports ZRangeNotSupported. It hides the zone bar even
		/// when the focus is inside range.
		/// </summary>
		bool CanDoAutomaticZOperatingRange
		{
			get { return _bCanDoZOperatingRange;  }
			set	{ _bCanDoZOperatingRange = value; }
		}

		#endregion

		#region Interface Implementation
		public override void BuildGUILayout()
		{
			// Texts must be loaded before SetLocalizedStrings copies them into labels. The
			// hardware objects must be mapped before SubscribeEventhandlers and
			// BuildOffsetDisplay, which check them for null.
			LoadLocalizedStrings();
			SetLocalizedStrings();
			InternalMapMicroscopeComponents();
			SubscribeEventhandlers();

			BuildOffsetDisplay();

            AFC_StatusControl1.BuildGUILayout();

			_XYZCoordinate[1] = new XYZCoordinate();
			_XYZCoordinate[2] = new XYZCoordinate();
		}

		public override void UpdateData()
		{
			//update data is not a nice method to grab data, but we need a way to get	data
			//from the hardware - so it remains in the code
			if( Global.DemoMode )
				return;


			// The flags are refreshed first because UpdateInfoPanel and UpdateHoldButton read
			// them.
			CanDoLEDAFHold            = IsLEDAFInsideRange();
			CanDoObjectiveLEDAF       = IsLEDAFPossible();
			CanDoAutomaticZOperatingRange = IsZOperationgRangePossible();
			
            AFC_StatusControl1.Update();

            UpdateInfoPanel();
            UpdateHoldButton();
			UpdateMirrorButton();
			UpdateOffsetDisplay();

		} 

		bool IsLEDAFPossible()
		{
			if(_theNosepiece == null)
			{
				return false;
			}

            int pos = _theNosepiece.Current;
         
            // Nosepiece positions are 1-based and index Objectives at pos - 1. Position 0 or a
            // value above the count counts as no usable objective.
            if (pos < 1 || pos > _theNosepiece.Objectives.Count)
            {
                return false;
            }
			// When both the mirror state and the global-control value are 0, the unit is treated
			// as unusable whatever the objective allows.
			if(	(_theLEDAF == null) || 
				((_theLEDAF.PosAbsMirror == 0) && (_theLEDAF.GlobalControl == 0)) )
			{
				return false;
			}

            return _theNosepiece.Objectives[pos - 1].IsLEDAFPossible;
		}

		bool IsLEDAFInsideRange()
		{
			bool retVal = false;
			if( _theLEDAF != null )
			{
				LEDAFStatus []LEDStatus = new LEDAFStatus[2];
				LEDStatus = _theLEDAF.LEDAFStatus;

				// Only slot 0 is checked here. Inactive and any other value keep the default of
				// false.
				if( LEDStatus[0] == LEDAFStatus.OutOfRange )
					retVal = false;
				if( LEDStatus[0] == LEDAFStatus.Active )
					retVal = true;
				if( LEDStatus[0] == LEDAFStatus.ZRangeNotSupported )
					retVal = true;

			}

			return retVal;

		}


		bool IsZOperationgRangePossible()
		{
			// Defaults to true, so when no autofocus unit exists the zone-range check does not
			// block anything by itself.
			bool retVal = true;
			if( _theLEDAF != null )	{

				LEDAFStatus []LEDStatus = new LEDAFStatus[2];
				LEDStatus = _theLEDAF.LEDAFStatus;
				if( LEDStatus[0] == LEDAFStatus.ZRangeNotSupported )
					retVal = false;
			}
			return retVal;
		}

		#endregion

		void BuildOffsetDisplay()
		{
			if( _theLEDAF == null )
				return;

			OffsetDisplay.Enabled = true;
			OffsetDisplay.Visible = true;

			OffsetDisplay.ShowSavedPos = false;
		
		}

		#region Info 

		/// <summary>
		/// The cached lines are rebuilt first and then shown together, so the label always shows
		/// one consistent set.
		/// </summary>
		void UpdateInfoPanel()
		{
			UpdateObjectiveInfo();
			UpdateCanDoAF();
			UpdateFocusInfo();
			UpdateGlobalControlInfo();
			ShowInfoPanel();
		}

		void UpdateGlobalControlInfo()
		{
			// Starts at 1 so that a missing autofocus unit does not show the lock text. Only a
			// reported value of 0 adds it.
			int pos = 1;
			if( _theLEDAF != null)
				pos = _theLEDAF.GlobalControl;

			if( pos == 0 ) 
			{
				_sInfoLine4 = _locTextGlobalLock;
			} 
			else 
			{
				_sInfoLine4 = "";
			}
		}


		void UpdateFocusInfo()
		{
			if( _theLEDAF == null )
				return;

			StringBuilder sb = new StringBuilder();

			try{

				LEDAFStatus []LEDStatus = new LEDAFStatus[2];
				LEDStatus = _theLEDAF.LEDAFStatus;

				// Focus Status
				sb.Append("\n" + _locTextFocusStatus + ":\n" );
				if( LEDStatus[0] == LEDAFStatus.Inactive )
					sb.Append("   " + _locTextDeactivated + "\n");

				if( LEDStatus[0] == LEDAFStatus.OutOfRange )
				{
					sb.Append("   " + _locTextActivated + "\n");            
					sb.Append("   " + _locTextOutsideRange+ "\n");
				}
				if( LEDStatus[0] == LEDAFStatus.Active )
				{
					sb.Append("   " + _locTextActivated + "\n");
					sb.Append("   " + _locTextInsideRange + "\n");
				}
				if( LEDStatus[0] == LEDAFStatus.ZRangeNotSupported )
				{
					sb.Append("   " + _locTextActivated + "\n");
					sb.Append("   " + _locTextZoneRangeNotSupported + "\n");
				}
                // Position
				if( LEDStatus[1] == LEDAFStatus.NoOffset )
				{
					sb.Append("   " + _locTextPositionNotSet + "\n");
					sb.Append("   " + _locTextNotRunning + "\n");
				}
				if( LEDStatus[1] == LEDAFStatus.NoFocus )
				{
					sb.Append("   " + _locTextPositionSet + "\n");
					sb.Append("   " + _locTextNotRunning + "\n");
				}
				if( LEDStatus[1] == LEDAFStatus.Focus )
				{
					sb.Append("   " + _locTextPositionSet + "\n");
					sb.Append("   " + _locTextRunning + "\n");
				}
				_sInfoLine3 = sb.ToString();
			}
			catch(CommunicationException e){
				Global.Log.WriteLine(e, "catch CommunicationException");
			}
		}

		void ShowInfoPanel()
		{
			// If this is called off the UI thread, InvokeSelf posts the same method and returns
			// true, and the second call does the drawing.
			if( InvokeSelf(new System.Threading.ThreadStart(ShowInfoPanel)))
				return;

			StringBuilder sb = new StringBuilder();

			sb.Append(_sInfoLine1);
			sb.Append(_sInfoLine2);
			sb.Append(_sInfoLine4);
			sb.Append(_sInfoLine3);
       
			LabelInfo.Text = sb.ToString();
		}


		void UpdateCanDoAF()
		{
			StringBuilder sb = new StringBuilder();
			try{
				sb.Append(_locTextCanDoLEDAF);
				sb.Append(": ");
				if (CanDoObjectiveLEDAF)
				{
					sb.Append(ResourceManager.Instance.GetString( "General_Yes" ));
				} else {
					sb.Append(ResourceManager.Instance.GetString( "General_No" ));
				}
				sb.Append("\r\n");
				_sInfoLine2 = sb.ToString();
			}
			catch(CommunicationException e)
			{
                Global.Log.WriteLine(e, "catch CommunicationException");
			}

		}


		void UpdateObjectiveInfo()
		{

			if( _theNosepiece == null )
				return;

			try{

			int pos = _theNosepiece.Current;

			if(pos > 0 && pos <= _theNosepiece.Objectives.Count)
			{
				string magStr = _theNosepiece.Objectives[pos-1].Magnification.ToString();
				// The NumericAperture is formatted with the en-us culture so it always uses a
				// decimal point. For example, magnification 40 and NA 0.95 give "<objective text>:
				// 40x/0.95".
				string naStr = _theNosepiece.Objectives[pos-1].NumericAperture.ToString( new CultureInfo("en-us"));

				StringBuilder sb = new StringBuilder();
				sb.Append(_locTextObjective);
				sb.Append(": ");
				sb.Append(magStr);
				sb.Append("x");
				sb.Append("/");
				sb.Append(naStr);
				sb.Append("\r\n");
				_sInfoLine1 = sb.ToString();
			}
			}
			catch(CommunicationException e)
			{
				Global.Log.WriteLine(e, "catch CommunicationException");
			}

		}

		void UpdateMirrorButton()
		{
			if( _theLEDAF == null )
			{
				return;
			}
			ShowMirror(_theLEDAF.PosAbsMirror,_theLEDAF.GlobalControl );

		}

		void ShowMirror(int mirror , int GlobalControl  )
		{
			// Only mirror state 1 checks the button. The global-control test below runs afterwards
			// and overrides it.
			if( mirror == 1 ){
				ButtonActivate.Checked = true;
			} else {
				ButtonActivate.Checked = false;
			}

			// A global control of 0 locks the On/Off button: it is forced off and disabled.
			if( GlobalControl == 0 ){
				ButtonActivate.Checked = false;
				ButtonActivate.Enabled = false;
			}else
				ButtonActivate.Enabled = true;

		}


		void UpdateHoldButton()
		{
			if( _theLEDAF == null )
			{
				return;
			}
			ShowHold(_theLEDAF.Current);
		}
		#endregion

		#region Event-Handling routines
		private void SubscribeEventhandlers()
		{
			ResourceManager.Instance.CultureChanged	+= new EventHandler(Instance_CultureChanged);

			// Handlers are attached only for the components that were found, so each later handler
			// can still see null fields through its own checks.
			if( _theMicroscope != null )
			{
				if(_theLEDAF != null )
				{
					_theMicroscope.SubscribeLEDAFControlChanged( new LEDAFStatusChanged( LEDAF_ControlChanged ) );
					_theMicroscope.SubscribeLEDAFMirrorChanged( new ControlChanged( LEDAF_MirrorChanged ) );
					_theMicroscope.SubscribeLEDAFModeChanged( new ControlChanged( LEDAF_ModeChanged ) );
					_theMicroscope.SubscribeLEDAFPSDValueChanged( new ControlChangedFloat( LEDAF_PSDValueChanged ) );
					_theMicroscope.SubscribeLEDAFZoneRangeChanged( new ControlChangedFloatArray( LEDAF_ZoneRangeChanged ) );
					_theMicroscope.SubscribeLEDAFGlobalChanged( new ControlChanged( LEDAF_GlobalChanged ) );
				}
				if( _theNosepiece != null )
				{
					_theMicroscope.SubscribeNosepieceControlEvent( new ControlChanged( Nosepiece_ControlChanged ) );
				}
			}
		}

	
		void ShowHold(int pos)
		{
      		// Hold is offered only when the objective supports the autofocus, the mirror is in
      		// state 1 and the focus is inside range. In that case the button is checked only when
      		// the mode value is 1.
      		if (CanDoObjectiveLEDAF && 
				(_theLEDAF.PosAbsMirror == 1) && 
				CanDoLEDAFHold )
			{
				ButtonHold.Enabled = true;
				if(pos == 1)
					ButtonHold.Checked = true; 
				else
					ButtonHold.Checked = false;
			}
			else
			{
				ButtonHold.Enabled = false;
				ButtonHold.Checked = false; 
			}
		}

		private void Instance_CultureChanged(object sender, EventArgs e)
		{
			// Reloads every cached text. The info lines pick up the new language on their next
			// rebuild.
			LoadLocalizedStrings();
			SetLocalizedStrings();
		}

		private void LEDAF_PSDValueChanged(Unit u, float pos)
		{
			if( !Activated )
				return;

			// The same pattern is used by every hardware handler. The first call, off the UI
			// thread, re-posts itself with the same arguments and returns. The posted call then
			// passes InvokeSelf and updates the controls.
			if( InvokeSelf(new ControlChangedFloat(LEDAF_PSDValueChanged), new object[] { u, pos }) )
				return;

			ShowOffsetDisplay();
			ShowZoneDisplay();
		}

		private void LEDAF_ZoneRangeChanged(Unit u, float[] value)
		{
			if( !Activated )
				return;

			if( InvokeSelf(new ControlChangedFloatArray(LEDAF_ZoneRangeChanged), new object[] { u, value }) )
				return;

			// The event array is used as a [min, max] pair. The limits are set before the offset
			// is redrawn, so the clamping uses the new range.
			UpdateRangeOffsetDisplay(value);
			ShowOffsetDisplay();
		}

		private void LEDAF_ModeChanged(Unit u, int pos)
		{
			if( !Activated )
				return;

			if( InvokeSelf(new ControlChanged(LEDAF_ModeChanged), new object[] { u, pos }) )
				return;

			ShowHold(pos);
		}

		private void LEDAF_MirrorChanged(Unit u, int pos)
		{
			if( !Activated )
				return;

			if( InvokeSelf(new ControlChanged(LEDAF_MirrorChanged), new object[] { u, pos }) )
				return;

			// This redraws the cached info text without rebuilding it. The buttons and displays
			// then use the mirror value from the event, not a fresh read.
			ShowInfoPanel();
			if( _theLEDAF != null )
			{
				ShowMirror(pos, _theLEDAF.GlobalControl);
				ShowHold(_theLEDAF.Current);
				ShowEnableOffsetDisplay(pos);
				ShowZoneDisplay();
			}
		}

		private void LEDAF_ControlChanged(Unit u, LEDAFStatus LED1, LEDAFStatus LED2)
		{
			if( !Activated )
				return;

			if( InvokeSelf(new LEDAFStatusChanged(LEDAF_ControlChanged), new object[] { u, LED1, LED2 }) )
				return;

			// The cached flags are refreshed before the Show methods below, which read them.
			CanDoLEDAFHold = IsLEDAFInsideRange();
			CanDoAutomaticZOperatingRange = IsZOperationgRangePossible();
			if( _theLEDAF != null )
			{
				ShowEnableOffsetDisplay(_theLEDAF.PosAbsMirror);
				UpdateFocusInfo();
				ShowInfoPanel();
				ShowHold(_theLEDAF.Current);
				ShowZoneDisplay();
			}
		}

		private void Nosepiece_ControlChanged(Unit u, int pos)
		{
			if( !Activated )
				return;

			if( InvokeSelf(new ControlChanged(Nosepiece_ControlChanged), new object[] { u, pos }) )
				return;

			// The capability is recomputed for the new objective before UpdateInfoPanel and
			// ShowHold use it.
			CanDoObjectiveLEDAF = IsLEDAFPossible();
			UpdateInfoPanel();
			if( _theLEDAF != null )
			{
				float[] limits = new float[2];
				ShowHold(_theLEDAF.Current);
				ShowEnableOffsetDisplay(_theLEDAF.PosAbsMirror);
				UpdateRangeZoneDisplay();
				// The zone range comes from the objective position carried by the event.
				limits[1] = _theLEDAF.MaxObjectiveZoneRange(pos);
				limits[0] = _theLEDAF.MinObjectiveZoneRange(pos);
				UpdateRangeOffsetDisplay(limits);
				ShowZoneDisplay();
			}
		}

		private void LEDAF_GlobalChanged(Unit u, int pos)
		{
			if( !Activated )
				return;

			if( InvokeSelf(new ControlChanged(LEDAF_GlobalChanged), new object[] { u, pos }) )
				return;

			if( _theLEDAF != null )
			{
				CanDoObjectiveLEDAF = IsLEDAFPossible();
				ShowMirror(_theLEDAF.PosAbsMirror, _theLEDAF.GlobalControl);
				UpdateInfoPanel();
			}
		}

		#endregion
		private void InternalMapMicroscopeComponents()
		{
			// When the microscope or its inner Microscope is null, _theLEDAF and _theNosepiece
			// stay null. Every update path checks for that and does nothing.
			_theMicroscope = Global.theHAL.Microscope;
	
			if (_theMicroscope != null  && _theMicroscope.Microscope != null)
			{
				_theLEDAF = _theMicroscope.LEDAutofocus;
				_theNosepiece = _theMicroscope.Nosepiece;
			}
		}

		void SetLocalizedStrings()
		{
			LabelAFM.Text = this._locLabelAFC;
		}

		void LoadLocalizedStrings()
		{
			Caption                           = ResourceManager.Instance.GetString( "TabPage4_LEDAF_Caption" );
			_locTextObjective                 = ResourceManager.Instance.GetString( "General_Objective" );
			_locTextCanDoLEDAF                = ResourceManager.Instance.GetString( "TabPage4_LEDAF_Applicable" );
            
            _locTextFocusStatus               = ResourceManager.Instance.GetString( "TabPage4_LEDAF_Status" );
            _locTextRunning                   = ResourceManager.Instance.GetString( "TabPage4_LEDAF_Running" );
            _locTextNotRunning                = ResourceManager.Instance.GetString( "TabPage4_LEDAF_NotRunning" );
			_locTextActivated                 = ResourceManager.Instance.GetString( "TabPage4_LEDAF_Activated"  );
			_locTextDeactivated               = ResourceManager.Instance.GetString( "TabPage4_LEDAF_Deactivated"  );
			_locTextOutsideRange              = ResourceManager.Instance.GetString( "TabPage4_LEDAF_OutsideRange");
			_locTextInsideRange               = ResourceManager.Instance.GetString( "TabPage4_LEDAF_InsideRange" );
			_locTextZoneRangeNotSupported     = ResourceManager.Instance.GetString( "TabPage4_LEDAF_ZoneRangeNotSupported" );
			_locTextPositionSet               = ResourceManager.Instance.GetString( "TabPage4_LEDAF_Set"  );
			_locTextPositionNotSet            = ResourceManager.Instance.GetString( "TabPage4_LEDAF_NotSet"  );
            _locLabelAFC                      = ResourceManager.Instance.GetString( "TabPage4_LEDAF_Focus_Control" );

			// The global-lock text is the focus-control text, a space, then the locked text.
			StringBuilder sb = new StringBuilder();
			sb.Append(ResourceManager.Instance.GetString( "TabPage4_LEDAF_Focus_Control" ));
			sb.Append(" ");
			sb.Append(ResourceManager.Instance.GetString( "General_Locked" ));

            _locTextGlobalLock = sb.ToString();
			_locLabelDevice = ResourceManager.Instance.GetString( "TabPage4_LEDAF_Focus_Control" );
			_locLabelPosition = ResourceManager.Instance.GetString( "TabPage4_LEDAF_Psoition" );
		}

		void ShowOffsetDisplay()
		{
			if( _theLEDAF == null )
				return;
			// Only the last four digits of the PSD value are drawn as the offset. The digits above
			// them are the zone number shown by ShowZoneDisplay.
			float PSDOffsetValue = _theLEDAF.GetActPSDOffset;			
			int PSDOffset = ConvertPSDtoInt(PSDOffsetValue);  
		
			// The offset is clamped into the bar range. For example, with ZMin 1000, ZMax 8000 and
			// an offset of 9000, 8000 is drawn.
			if(PSDOffset < OffsetDisplay.ZMin )
				PSDOffset = OffsetDisplay.ZMin;
			if(PSDOffset > OffsetDisplay.ZMax)
				PSDOffset = OffsetDisplay.ZMax;
           
			if( PSDOffset == OffsetDisplay.ZMin ||
				PSDOffset == OffsetDisplay.ZMax)
			{
				// A value pinned to either end while the focus is outside range is replaced by -1
				// before it is passed to ShowFocusPos.
				if(!CanDoLEDAFHold)
				{
					PSDOffset = -1;
				}
			}

			OffsetDisplay.ShowFocusPos( PSDOffset );
		}
		#region Unit-Conversions routines

		// Convert PSD value from float to an integer.
		// example: input value 303456 --> output 3456 
		static int ConvertPSDtoInt(float value)
		{
			// (int)value truncates first and then the integer division runs. For 303456.7: 303456
			// / 10000 = 30, then 303456.7 - 300000 = 3456.7, which becomes 3456.
			int zoneValue = (int)value / 10000;
			return (int)(value - zoneValue * 10000);
		}

		// Returns the zone number held in the digits above the last four of the PSD value.
		// example: input value 303456 --> zone 30
		static int GetCurrentZoneNumber(float value)
		{
			return (int)value / 10000;
		}

		#endregion

		void UpdateOffsetDisplay()
		{
			if( _theLEDAF == null || _theNosepiece == null )
				return;

            float[] limits = new float[2];
            int pos = _theNosepiece.Current;
            // The limits depend on the current objective, so an invalid position leaves the bar
            // unchanged.
            if (pos < 1 || pos > _theNosepiece.Objectives.Count)
            {
                return;
            }

            // limits is ordered [min, max], the same as the array in the zone-range event.
            limits[1] = _theLEDAF.MaxObjectiveZoneRange(pos);
            limits[0] = _theLEDAF.MinObjectiveZoneRange(pos);
			UpdateRangeOffsetDisplay( limits );

			UpdateRangeZoneDisplay();

			ShowZoneDisplay();

			ShowOffsetDisplay();
			ShowEnableOffsetDisplay(_theLEDAF.PosAbsMirror);
		}


		void UpdateRangeOffsetDisplay(float[] value)
		{
			// Arrays with fewer than two entries are ignored. Both bounds keep only their last
			// four digits.
			if(value.Length > 1)
			{
				OffsetDisplay.ZMax = ConvertPSDtoInt(value[1]);
				OffsetDisplay.ZMin = ConvertPSDtoInt(value[0]);
			}
		}

		void UpdateRangeZoneDisplay()
		{
			if( _theLEDAF == null )
				return;

            int pos = _theNosepiece.Current;

            if (pos < 1 || pos > _theNosepiece.Objectives.Count)
            {
                return;
            }

			// The zone bar always starts at 1. Its top comes from the autofocus unit for the
			// current objective position.
			ZoneDisplay.MaxZone = _theLEDAF.MaxZoneNumber(pos);
			ZoneDisplay.MinZone = 1;
		}

		void ShowZoneDisplay()
		{
			if( _theLEDAF == null )
				return;

			// The zone bar shows only when the focus is inside range and the zone range is
			// supported. Otherwise it is hidden, and its CurrentZone is not updated.
			if(CanDoLEDAFHold && CanDoAutomaticZOperatingRange)
			{
				ZoneDisplay.Visible = true;

				ZoneDisplay.CurrentZone = GetCurrentZoneNumber(_theLEDAF.GetActPSDOffset);

			} else {
				ZoneDisplay.Visible = false;
			}
		}

		#region Userinteraction routines
		//click focus hold toggle button
		private void ButtonHold_Click(object sender, System.EventArgs e)
		{
			// The button uses AutoCheck, so a click toggles it locally. It is reset here, and
			// ShowHold sets the real state once the mode changes on the hardware.
			ButtonHold.Checked = false;

			if( _theLEDAF == null )
				return;

			// Mode 0 asks the unit to set the current PSD value and hold. Any other mode is
			// written back to 0.
			if( _theLEDAF.Current == 0 )
			{
				_theLEDAF.SetACTPSDValueAndHold(false);
			}
			else
			{
				_theLEDAF.Current = 0;
			}

		}

		//click focus on/off (aktivate) toggle button
		private void ButtonMirror_Click(object sender, System.EventArgs e)
		{
			// The button is reset for the same reason as Hold. ShowMirror redraws it when the
			// mirror-changed event arrives.
			ButtonActivate.Checked = false;

			if( _theLEDAF == null )
				return;

			_theLEDAF.PosAbsMirror = 2;
		}
		#endregion
		void ShowEnableOffsetDisplay(int pos)
		{
			// The bar and its current-position marker are enabled only for mirror state 1, and
			// only when the current objective supports the autofocus.
			bool enabled = (pos == 1)?true:false;

			if(!CanDoObjectiveLEDAF)
			{
				enabled = false;
			}

			OffsetDisplay.Enabled = enabled;
			OffsetDisplay.DrawCurrentPos = enabled;

		}

		#region codegenerated stuff
		/// <summary>
		/// Both buttons are CheckButtons with AutoCheck set to true, which is why the click
		/// handlers reset Checked. The offset bar starts with ZMin and ZMax at -1 until
		/// UpdateRangeOffsetDisplay sets real limits.
		/// </summary>
		private void InitializeComponent()
		{
			this.ButtonHold = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.ButtonActivate = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.OffsetDisplay = new VelmeTro.WinCE.QVGACompactGUI.LMSFocusDisplay();
			this.LabelInfo = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZALabel();
			this.LabelAFM = new System.Windows.Forms.Label();
			this.ZoneDisplay = new VelmeTro.WinCE.QVGACompactGUI.LMSCLEDAFZoneDisplay();
			this.AFC_StatusControl1 = new JALTETOR.GUI.GalriNia.Controls.AFC_StatusControl();
			this.SuspendLayout();
			// 
			// ButtonHold
			// 
			this.ButtonHold.AutoCheck = true;
			this.ButtonHold.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.ButtonHold.BlackSelectedBackground = false;
			this.ButtonHold.Blinking = false;
			this.ButtonHold.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.ButtonHold.Checked = false;
			this.ButtonHold.iLeftImageIndex = -1;
			this.ButtonHold.ImageIndex = -1;
			this.ButtonHold.ImageIndexDisabled = -1;
			this.ButtonHold.ImageIndexSelected = -1;
			this.ButtonHold.ImageList = null;
			this.ButtonHold.iRightImageIndex = -1;
			this.ButtonHold.Location = new System.Drawing.Point(363, 93);
			this.ButtonHold.Name = "ButtonHold";
			this.ButtonHold.Size = new System.Drawing.Size(169, 44);
			this.ButtonHold.TabIndex = 4;
			this.ButtonHold.Text = "Hold";
			this.ButtonHold.Click += new System.EventHandler(this.ButtonHold_Click);
			// 
			// ButtonActivate
			// 
			this.ButtonActivate.AutoCheck = true;
			this.ButtonActivate.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.ButtonActivate.BlackSelectedBackground = false;
			this.ButtonActivate.Blinking = false;
			this.ButtonActivate.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.ButtonActivate.Checked = false;
			this.ButtonActivate.iLeftImageIndex = -1;
			this.ButtonActivate.ImageIndex = -1;
			this.ButtonActivate.ImageIndexDisabled = -1;
			this.ButtonActivate.ImageIndexSelected = -1;
			this.ButtonActivate.ImageList = null;
			this.ButtonActivate.iRightImageIndex = -1;
			this.ButtonActivate.Location = new System.Drawing.Point(363, 40);
			this.ButtonActivate.Name = "ButtonActivate";
			this.ButtonActivate.Size = new System.Drawing.Size(169, 44);
			this.ButtonActivate.TabIndex = 11;
			this.ButtonActivate.Text = "On/Off";
			this.ButtonActivate.Click += new System.EventHandler(this.ButtonMirror_Click);
			// 
			// OffsetDisplay
			// 
			this.OffsetDisplay.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.OffsetDisplay.DrawCurrentPos = true;
			this.OffsetDisplay.DrawPosInvers = false;
			this.OffsetDisplay.Location = new System.Drawing.Point(218, 15);
			this.OffsetDisplay.LowMicroIconIndex = -1;
			this.OffsetDisplay.Name = "OffsetDisplay";
			this.OffsetDisplay.ShowSavedPos = false;
			this.OffsetDisplay.Size = new System.Drawing.Size(82, 242);
			this.OffsetDisplay.TabIndex = 14;
			this.OffsetDisplay.Text = "focusPositionDisplay1";
			this.OffsetDisplay.UpMicroIconIndex = -1;
			this.OffsetDisplay.ZMax = -1;
			this.OffsetDisplay.ZMin = -1;
			this.OffsetDisplay.ZThresholdLower = -1;
			this.OffsetDisplay.ZThresholdFocus = -1;
			this.OffsetDisplay.ZThresholdUpper = -1;
			// 
			// LabelInfo
			// 
			this.LabelInfo.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.LabelInfo.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Regular);
			this.LabelInfo.LargeRoundings = true;
			this.LabelInfo.Location = new System.Drawing.Point(11, 9);
			this.LabelInfo.Name = "LabelInfo";
			this.LabelInfo.Size = new System.Drawing.Size(345, 257);
			this.LabelInfo.TabIndex = 14;
			this.LabelInfo.TextAlignHorizontal = System.Drawing.StringAlignment.Near;
			this.LabelInfo.TextAlignVertical = System.Drawing.StringAlignment.Near;
			// 
			// LabelAFM
			// 
			this.LabelAFM.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.LabelAFM.Location = new System.Drawing.Point(370, 9);
			this.LabelAFM.Name = "LabelAFM";
			this.LabelAFM.Size = new System.Drawing.Size(160, 25);
			this.LabelAFM.Text = "Adaptive Focus";
			// 
			// ZoneDisplay
			// 
			this.ZoneDisplay.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.ZoneDisplay.CurrentZone = 2;
			this.ZoneDisplay.Location = new System.Drawing.Point(305, 37);
			this.ZoneDisplay.MaxZone = 5;
			this.ZoneDisplay.MinZone = 1;
			this.ZoneDisplay.Name = "ZoneDisplay";
			this.ZoneDisplay.Size = new System.Drawing.Size(26, 200);
			this.ZoneDisplay.TabIndex = 16;
			this.ZoneDisplay.Text = "lmscledafZoneDisplay1";
			// 
			// AFC_StatusControl1
			// 
			this.AFC_StatusControl1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.AFC_StatusControl1.Caption = "";
			this.AFC_StatusControl1.Location = new System.Drawing.Point(369, 176);
			this.AFC_StatusControl1.Name = "afC_StatusControl1";
			this.AFC_StatusControl1.Size = new System.Drawing.Size(163, 90);
			this.AFC_StatusControl1.TabIndex = 18;

            // 
            // LED_AF
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.AFC_StatusControl1);
            this.Controls.Add(this.ZoneDisplay);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		   this.LabelAFM,
																		   this.OffsetDisplay,
																		   this.ButtonActivate,
																		   this.ButtonHold,
																		   this.LabelInfo});
            this.Name = "LED_AF";
            this.Size = new System.Drawing.Size(540, 392);
            this.ResumeLayout(false);

		}
		/// <summary>
		/// Releases the designer container, if one exists, before the base class disposes the child
		/// controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
                if (components != null)
                {
                    components.Dispose();
                }
			}
			base.Dispose( disposing );
		}
		#endregion
	}
}
