/*
 * Takes the root unit from the shared HardwareModel when constructed, and on Initialize reads the
 * stand's name and firmware version and then looks up each known unit by type id in the first two
 * levels below the root, keeping typed references in fields. Higher layers reach those units
 * through read-only properties and attach change handlers through Subscribe methods, which forward
 * to the unit or do nothing when it was not found. Initialize must run after construction before
 * the unit properties, Name and FirmwareVersion hold anything. ResetInstance drops the root and
 * every cached unit. Sync mode and Janus step size are plain values held here, and their setters
 * raise events.
 */
namespace VelmeTro.Embedded.Hal
{
	using System;
	using static VelmeTro.Embedded.HardwareModel;

	/// <summary>
	/// This class is the central access point for higher layers to the functionality
	/// of the GUILevelHardwareModel. It gives access to the units of the microscope and their change events.
	/// </summary>
	public class EHALMicroscope : System.IDisposable
	{
		#region private/protected data members
		/// <summary>
		/// Empty until Initialize copies the root unit's name; ResetInstance empties it again.
		/// </summary>
		private string _sName = "";
		/// <summary>
		/// Read from whichever root type Initialize detects: FSC stand, LED-4000 stand or plain
		/// Microscope.
		/// </summary>
		private string _sFirmwareVersion = "";
		/// <summary>
		/// Root of the unit tree; FindUnit, NumberOfUnits and the casting members all start here.
		/// Null after ResetInstance, which makes FindUnit return null and NumberOfUnits return 0.
		/// </summary>
		private RootUnit _theRootUnit;
		/// <summary>
		/// Filled only when the root is a plain Microscope; stays null on FSC and LED-4000 stands.
		/// </summary>
		private ContrastingMethods _theCMethods;
		private Nosepiece _theNosepiece;
		private ILTurret _theILTurret;
		private ZDrive _theZDrive;
		private Stage _theStage;
		private FunctionKeys _theFKeys;
		private Lamp _theLamp;
		private Shutter _theTLShutter;
		private Shutter _theILShutter;
		private Shutter _theUVShutter;
		private TLILAxisSwitcher _theAxisSwitcher;
		private TLILLampSwitch _theLampSwitch;
		private TLFieldDiaphragm _theTLFieldDiaphragm;
		private TLApertureDiaphragm _theTLApertureDiaphragm;
		private ILFieldDiaphragm _theILFieldDiaphragm;
		private FIM _theFIM;
		private TLCCICFilter _theTLCCICFilter;
		private PortMagchanger _thePortMagchanger;
		private TLMirror _theTLMirror;
		private MemoryFunction _theMemoryFunction;
		private Magchanger _theMagchanger;
		private IFW _theIFW;
		private ILApertureDiaphragm _theILApertureDiaphragm;
		private EXM _theExM;
		private DICTurret _theDICTurret;
		private CondenserTurret _theCondenserTurret;
		private MicroscopePorts _theMicroscopePorts;
		private BasicMicroscopePort _theTubePorts;
		// for stand2
		private NosepieceJanus _theNosepieceRight;
		/// <summary>
		/// Right-side stand2 units are searched by their own type ids. The left lamp has no field
		/// of its own: the unsuffixed _theLamp is used for the left reduced-durability
		/// subscription.
		/// </summary>
		private NosepieceJanus _theNosepieceLeft;
		private ZDrive _theZDriveRight;
		private Lamp _theLampRight;
		private Stage _theStageRight;
		private JanusDiaphragm _theJanusDiaphragm;
		private Simultanfunction _theSimultanfunction;
		/// <summary>
		/// Like _janusStepSize, this is not read from any unit. It is set by callers through
		/// SelectedSyncModus, which raises SelectedSyncModusChanged.
		/// </summary>
		private SyncModus _selectedSyncMode;
        // end stand2
        private int _janusStepSize;
        // LED HUB stand
        private bool _IsRightFSCSide; // LED HUB Stand right (true) or left (false)
        /// <summary>
        /// LED-hub stand units are looked up like the others in Initialize and stay null when the
        /// stand has none.
        /// </summary>
        private DaliLED _theDaliLED;
        private LEDAutofocus _theLEDAutofocus;
        private OpticGrid _theOpticGrid;
        private THouse _theTHouse;
		#endregion
		#region public methods
		/// <summary>
		/// Standard constructor of class EHALMicroscope
		/// </summary>
		public EHALMicroscope()
		{
			// Only the root is fetched here. Every unit field stays null, and Name and
			// FirmwareVersion stay empty, until Initialize runs.
			_theRootUnit = HardwareModel.Instance.RootUnit;
		}
		/// <summary>
		/// Standard method for resource cleanup
		/// </summary>
		public void Dispose()
		{
			// Uninitialize has an empty body, so the visible work is disposing the root unit
			// fetched from HardwareModel.Instance. The unit fields are not cleared and still refer
			// to units of that tree.
			Uninitialize();
			if (_theRootUnit != null)
				((System.IDisposable)_theRootUnit).Dispose();
			// Standard dispose-pattern step that keeps a finalizer from running for this object,
			// including one a subclass may add.
			System.GC.SuppressFinalize(this);
		}
		/// <summary>
		/// Initializes the member variables of the eHAL.
		/// </summary>
		internal void Initialize()
		{
			// With no root, every field keeps its current value. Because the root is assigned only
			// in the constructor, an instance cleared by ResetInstance cannot be filled again by
			// this method.
			if (_theRootUnit == null)
				return;
			_sName = _theRootUnit.Name;
			// The stand type decides which cast is valid. The casts here are direct, so a root
			// that does not match its branch throws InvalidCastException. Only the plain
			// Microscope branch sets the contrasting methods, so Methods is null on FSC and
			// LED-4000 stands.
			if (VelmeTro.WinCE.HelperClasses.Helper.IsFSCStative())
			{
				var theJanus = (MicroscopeJanus)_theRootUnit;
				_sFirmwareVersion = theJanus.FirmwareVersion;
			}
            else if (_theRootUnit.Type.Exposed == HardwareModel.TypeId.DaliLED4000Stand)
            {
                var th4000 = (iDaliLED4000Stand)_theRootUnit;
                _sFirmwareVersion = th4000.FirmwareVersion;
            }
			else
			{
				var theMicroscope = (Microscope)_theRootUnit;
				_theCMethods = theMicroscope.Methods;
				_sFirmwareVersion = theMicroscope.FirmwareVersion;
			}
			// Each lookup below searches two levels beneath the root. Lookups using 'as' leave the
			// field null when the found unit has another type, while those using a direct cast
			// throw InvalidCastException instead.
			Unit theILTurret = FindUnit(HardwareModel.TypeId.IdILTurret);
			if (theILTurret != null)
				_theILTurret = theILTurret as ILTurret;
			Unit theNosepiece = FindUnit(HardwareModel.TypeId.NOSEPIECE);
			if (theNosepiece != null)
				_theNosepiece = theNosepiece as Nosepiece;
			Unit theZDrive = FindUnit(HardwareModel.TypeId.IdZDrive);
			if (theZDrive != null)
				_theZDrive = (ZDrive)theZDrive;
			Unit theStage = FindUnit(HardwareModel.TypeId.STAGE);
			if (theStage != null)
				_theStage = theStage as Stage;
			Unit theFKeys = FindUnit(HardwareModel.TypeId.IdFunctionKeys);
			if (theFKeys != null)
				_theFKeys = theFKeys as FunctionKeys;
			Unit theLamp = FindUnit(HardwareModel.TypeId.LAMP);
			if (theLamp != null)
			{
				_theLamp = theLamp as Lamp;
				// The lamp switch is looked up only when a lamp exists, so a stand with a switch
				// but no lamp leaves LampSwitch null.
				Unit theLampSwitch = FindUnit(TypeId.TL_IL_LAMP_SWITCH);
				if (theLampSwitch != null)
				{
					_theLampSwitch = theLampSwitch as TLILLampSwitch;
				}
			}
			Unit theTLShutter = FindUnit(HardwareModel.TypeId.IdTLShutter);
			if (theTLShutter != null)
				_theTLShutter = theTLShutter as Shutter;
			Unit theILShutter = FindUnit(HardwareModel.TypeId.IdILShutter);
			if (theILShutter != null)
				_theILShutter = theILShutter as Shutter;
			Unit theUVShutter = FindUnit(HardwareModel.TypeId.IdUV3Shutter);
			if (theUVShutter != null)
				_theUVShutter = theUVShutter as Shutter;
			Unit theAxisSwitcher = FindUnit(HardwareModel.TypeId.IdAxisSwitcher);
			if (theAxisSwitcher != null)
				_theAxisSwitcher = theAxisSwitcher as TLILAxisSwitcher;
			Unit theTLFieldDiaphragm = FindUnit(HardwareModel.TypeId.IdTLFieldDiaphragm);
			if (theTLFieldDiaphragm != null)
				_theTLFieldDiaphragm = theTLFieldDiaphragm as TLFieldDiaphragm;
			Unit theTLApertureDiaphragm = FindUnit(HardwareModel.TypeId.IdTLApertureDiaphragm);
			if (theTLApertureDiaphragm != null)
				_theTLApertureDiaphragm = theTLApertureDiaphragm as TLApertureDiaphragm;
			Unit theILFieldDiaphragm = FindUnit(HardwareModel.TypeId.IdILFieldDiaphragm);
			if (theILFieldDiaphragm != null)
				_theILFieldDiaphragm = theILFieldDiaphragm as ILFieldDiaphragm;
			Unit theTubePorts = FindUnit(HardwareModel.TypeId.IdTubePorts);
			if (theTubePorts != null)
				_theTubePorts = theTubePorts as BasicMicroscopePort;
			Unit theFIM = FindUnit(HardwareModel.TypeId.IL_ATTENUATOR);
			if (theFIM != null)
				_theFIM = theFIM as FIM;
			Unit thePortMC = FindUnit(HardwareModel.TypeId.IdBasicPortMagchanger);
			if (thePortMC != null)
				_thePortMagchanger = (PortMagchanger)thePortMC;
			Unit theTLMirror = FindUnit(HardwareModel.TypeId.IdTLMirror);
			if (theTLMirror != null)
				_theTLMirror = (TLMirror)theTLMirror;
			Unit theMemFunction = FindUnit(HardwareModel.TypeId.IdMemoryFunction);
			if (theMemFunction != null)
				_theMemoryFunction = (MemoryFunction)theMemFunction;
			Unit theTLCCICFilter = FindUnit(HardwareModel.TypeId.IdTLCCICFilter);
			if (theTLCCICFilter != null)
				_theTLCCICFilter = (TLCCICFilter)theTLCCICFilter;
			Unit theMagchanger = FindUnit(HardwareModel.TypeId.IdMagChanger);
			if (theMagchanger != null)
				_theMagchanger = (Magchanger)theMagchanger;
			Unit theIFW = FindUnit(HardwareModel.TypeId.IdIFW);
			if (theIFW != null)
				_theIFW = (IFW)theIFW;
			Unit theILApertureDiaphragm = FindUnit(HardwareModel.TypeId.IdILApertureDiaphragm);
			if (theILApertureDiaphragm != null)
				_theILApertureDiaphragm = (ILApertureDiaphragm)theILApertureDiaphragm;
			Unit theDICTurret = FindUnit(HardwareModel.TypeId.DIC_TURRET);
			if (theDICTurret != null)
				_theDICTurret = (DICTurret)theDICTurret;
			Unit theExM = FindUnit(HardwareModel.TypeId.IdExternalMagchanger);
			if (theExM != null)
				_theExM = (EXM)theExM;
			Unit theOpticGrid = FindUnit(HardwareModel.TypeId.IdOpticSlider);
			if (theOpticGrid != null)
				_theOpticGrid = (OpticGrid)theOpticGrid;
			Unit theCondenserTurret = FindUnit(HardwareModel.TypeId.IdCondenserTurret);
			if (theCondenserTurret != null)
				_theCondenserTurret = (CondenserTurret)theCondenserTurret;
            Unit theMicroscopePorts = FindUnit(HardwareModel.TypeId.MicroscopePorts);
            if (theMicroscopePorts != null)
                _theMicroscopePorts = (MicroscopePorts)theMicroscopePorts;
            // stand2
            theNosepiece = FindUnit(HardwareModel.TypeId.IdRightNosepiece2);
            if (theNosepiece != null)
                _theNosepieceRight = theNosepiece as NosepieceJanus;
            theNosepiece = FindUnit(HardwareModel.TypeId.IdLeftNosepiece2);
            if (theNosepiece != null)
                _theNosepieceLeft = theNosepiece as NosepieceJanus;
            theZDrive = FindUnit(HardwareModel.TypeId.IdRightZDrive);
            if (theZDrive != null)
                _theZDriveRight = (ZDrive)theZDrive;
            theStage = FindUnit(HardwareModel.TypeId.STAGERight);
            if (theStage != null)
                _theStageRight = theStage as Stage;
            theLamp = FindUnit(HardwareModel.TypeId.LAMPRight);
            if (theLamp != null)
                _theLampRight = theLamp as Lamp;
            Unit theJanusDiaphragm = FindUnit(HardwareModel.TypeId.IdJanusDiaphragm);
            if (theJanusDiaphragm != null)
                _theJanusDiaphragm = (JanusDiaphragm)theJanusDiaphragm;
            Unit theSimultanfunction = FindUnit(HardwareModel.TypeId.IdSimultanFunction);
            if (theSimultanfunction != null)
                _theSimultanfunction = (Simultanfunction)theSimultanfunction;
            // end stand2
            Unit theDaliLED = FindUnit(HardwareModel.TypeId.IL_LEDs);
            if (theDaliLED != null)
                _theDaliLED = (DaliLED)theDaliLED;
            Unit theLEDAutofocus = FindUnit(HardwareModel.TypeId.EXACT_ZFOCUS);
            if (theLEDAutofocus != null)
                _theLEDAutofocus = (LEDAutofocus)theLEDAutofocus;
            // This repeats the optic slider search with the same type id as the earlier lookup, so
            // _theOpticGrid holds the result of this second search.
            Unit theOpticGridSlider = FindUnit(HardwareModel.TypeId.IdOpticSlider);
            if (theOpticGridSlider != null)
                _theOpticGrid = (OpticGrid)theOpticGridSlider;
            Unit theTHouse = FindUnit(HardwareModel.TypeId.IdTHouse);
            if (theTHouse != null)
                _theTHouse = (THouse)theTHouse;
        }
		/// <summary>
		/// Nothing as of now
		/// </summary>
		internal void Uninitialize()
		{
		}

		/// <summary>
		/// Drops the root and every cached unit, so all unit properties return null, FindUnit
		/// returns null and NumberOfUnits returns 0. Sync mode, Janus step size and the FSC side
		/// flag are not touched and keep their values. Nothing is disposed here.
		/// </summary>
		internal void ResetInstance()
		{
			_sName = "";
			_sFirmwareVersion = "";
			_theRootUnit = null;
			_theCMethods = null;
			_theNosepiece = null;
			_theILTurret = null;
			_theZDrive = null;
			_theStage = null;
			_theFKeys = null;
			_theLamp = null;
			_theTLShutter = null;
			_theILShutter = null;
			_theAxisSwitcher = null;
			_theLampSwitch = null;
			_theTLFieldDiaphragm = null;
			_theTLApertureDiaphragm = null;
			_theILFieldDiaphragm = null;
			_theFIM = null;
			_theTLCCICFilter = null;
			_thePortMagchanger = null;
			_theTLMirror = null;
			_theMemoryFunction = null;
			_theMagchanger = null;
			_theIFW = null;
			_theILApertureDiaphragm = null;
			_theExM = null;
			_theDICTurret = null;
			_theTubePorts = null;
			_theCondenserTurret = null;
			_theMicroscopePorts = null;
            _theNosepieceRight = null;
            _theNosepieceLeft = null;
            _theStageRight = null;
            _theLampRight = null;
            _theZDriveRight = null;
			_theJanusDiaphragm = null;
			_theSimultanfunction = null;
            _theDaliLED = null;
            _theLEDAutofocus = null;
            _theOpticGrid = null;
            _theUVShutter = null;
            _theTHouse = null;
        }
		/// <summary>
		/// Returns the unit with the given type id
		/// </summary>
		public Unit FindUnit(TypeId typeID)
		{
			// No root means there is no tree to search.
			if (_theRootUnit == null)
				return null;
			Unit theObject = null;
			//first find in first level
			if (_theRootUnit.ChildUnits != null)
			{
				// Direct children are searched first, so a match there wins over any grandchild
				// with the same type id.
				theObject = _theRootUnit.ChildUnits.Find(typeID);
				if (theObject != null)
					return theObject;
				//end find in first level
				//then find in second level
				foreach (Unit theElement in _theRootUnit.ChildUnits.Enumerable)
				{
					// Children without a ChildUnits collection are skipped, and grandchildren are
					// checked child by child in enumeration order until the first hit. A unit
					// sitting below a grandchild is not reached. When nothing matches, theObject
					// still holds the last null result, so null is returned.
					if (theElement.ChildUnits != null)
					{
						theObject = theElement.ChildUnits.Find(typeID);
						if (theObject != null)
							return theObject;
					}
				}
				//end find in second level
			}
			//no futher levels supported
			return theObject;
		}
		#endregion
		#region getter/setter methods
		/// <summary>
		/// Returns the number of first level units
		/// </summary>
		public int NumberOfUnits
		{
			get
			{
				// Counts only the direct children of the root, so second-level units that FindUnit
				// can return are not included. Returns 0 when no root is set.
				if (_theRootUnit == null)
					return 0;
				return _theRootUnit.ChildUnits.Count;
			}
		}
		/// <summary>
		/// Returns the name of the root unit
		/// </summary>
		public string Name
		{
			get { return _sName; }
		}
		/// <summary>
		/// Returns the firmware version of the microscope
		/// </summary>
		public string FirmwareVersion
		{
			get { return _sFirmwareVersion; }
		}
		/// <summary>
		/// Subscribes the handler to function key info changes
		/// </summary>
		public void SubscribeFKeyInfoEvent(FunctionKeyChanged handler)
		{
			// Attaches the handler only to the first key, and only when the unit reports two or
			// more keys. With zero or one key, or without a function-keys unit, the call does
			// nothing.
			if (_theFKeys != null && _theFKeys.Keys.Count >= 2)
				_theFKeys.Keys[0].Subscribe(handler);
		}
		/// <summary>
		/// Subscribes the handler to saved stage position events of the function keys
		/// </summary>
		public void SubscribeFKeyEvent(StageSavedPos handler)
		{
			// Uses the same two-key condition as SubscribeFKeyInfoEvent, but the handler goes to
			// the function-keys unit itself rather than to a single key.
			if (_theFKeys != null && _theFKeys.Keys.Count >= 2)
				_theFKeys.SubscribeSavedStagePos(handler);
		}
		/// <summary>
		/// The contrasting Methods object
		/// </summary>
		public ContrastingMethods Methods
		{
			get
			{
				// Null unless Initialize found a plain Microscope root.
				return _theCMethods;
			}
		}
		/// <summary>
		/// Subscribes the handler to contrasting method changes of the microscope.
		/// </summary>
		public void SubscribeMethodsEvent(ContrastingMethodChanged handler)
		{
			// Requires the root to be a Microscope. On an FSC or LED-4000 stand this direct cast
			// throws InvalidCastException, unlike the unit subscriptions further down, which skip
			// missing units. The config and TIRF subscriptions share this requirement.
			Microscope theMicroscope = (Microscope)_theRootUnit;
			theMicroscope.Subscribe(handler);
		}

		public void SubscribeMethodsConfigEvent(ContrastingMethodConfigChanged handler)
		{
			Microscope theMicroscope = (Microscope)_theRootUnit;
			theMicroscope.SubscribeMethodsConfig(handler);
		}

		public void SubscribeTirfModeEvent(TirfModeChanged handler)
		{
			Microscope theMicroscope = (Microscope)_theRootUnit;
			theMicroscope.SubscribeTIRFMode(handler);
		}

        public void SubscribeNosepieceControlEvent(ControlChanged handler)
        {
            // When Initialize found no nosepiece, the handler is dropped without error. The
            // Subscribe methods below follow the same rule for their own units, so a caller cannot
            // tell from the call whether a subscription took place.
            if (_theNosepiece != null)
                _theNosepiece.Subscribe(handler);
        }

		/// <summary>
		/// The DICShearingTable object Determine DIC shear table ref
		/// </summary>
		public DICShearingTable DICShearing
		{
			get
			{
                // Direct cast: on a root that is not a Microscope this throws InvalidCastException
                // rather than returning null.
                return ((Microscope)_theRootUnit).DICShearing;
			}
		}
		/// <summary>
		/// The IL DICShearingTable object
		/// </summary>
		public DICShearingTable DICShearingIL
		{
			get
			{
				// Same Microscope-root requirement as DICShearing.
				return ((Microscope)_theRootUnit).DICShearingIL;
			}
		}


        public void SubscribeILTurretControlEvent(ControlChanged handler)
        {
            if (_theILTurret != null)
                _theILTurret.Subscribe(handler);
        }

        public void SubscribeILTurretConfigChangedEvent(ControlChanged handler)
        {
            // Config changes are a separate subscription from the control changes handled by
            // SubscribeILTurretControlEvent; a caller that wants both must call both.
            if (_theILTurret != null)
                _theILTurret.SubscribeConfigChanged(handler);
        }

        public void SubscribeZDriveEvent(ControlChanged handler)
        {
            // The Z drive offers several separate subscriptions: control, focus threshold, lower
            // threshold, step mode, lower-threshold-reached and LMD inspection mode. These go to
            // the main Z drive, and the stand2 right Z drive has its own methods further down.
            if (_theZDrive != null)
                _theZDrive.Subscribe(handler);
        }
		
		public void SubscribeZDriveFocusThresholdEvent(ControlChanged handler)
		{
			if (_theZDrive != null)
				_theZDrive.SubscribeFocusThreshold(handler);
		}

		public void SubscribeZDriveLowerThresholdEvent(ControlChanged handler)
		{
			if (_theZDrive != null)
				_theZDrive.SubscribeLowerThreshold(handler);
		}

        public void SubscribeZDriveStepModeEvent(ControlChanged handler)
        {
            if (_theZDrive != null)
                _theZDrive.SubscribeStepMode(handler);
        }
		
		public void SubscribeZDriveLowerThresholdReached(ControlChanged handler)
		{
			if (_theZDrive != null)
				_theZDrive.SubscribeLowerThresholdReached(handler);
		}

		public void SubscribeLampControlEvent(ControlChanged handler)
		{
			if (_theLamp != null)
				_theLamp.Subscribe(handler);
		}
		

		public void SubscribeTLShutterControlEvent(ControlChanged handler)
		{
			if (_theTLShutter != null)
				_theTLShutter.Subscribe(handler);
		}

		public void SubscribeILShutterControlEvent(ControlChanged handler)
		{
			if (_theILShutter != null)
				_theILShutter.Subscribe(handler);
		}

		public void SubscribeExtILLightSourceShutter(ControlChanged handler)
		{
			// Uses the IL shutter unit rather than a unit of its own, so a stand without an IL
			// shutter gets no subscription here either.
			if (_theILShutter != null)
				_theILShutter.SubscribeExtILLightSourceShutter(handler);
		}

		public void SubscribeUVShutterControlEvent(ControlChanged handler)
		{
			if (_theUVShutter != null)
				_theUVShutter.Subscribe(handler);
		}

		public void SubscribeAxisSwitcherControlEvent(ControlChanged handler)
		{
			if (_theAxisSwitcher != null)
				_theAxisSwitcher.Subscribe(handler);
		}

		public void SubscribeLampSwitchControlEvent(ControlChanged handler)
		{
			if (_theLampSwitch != null)
				_theLampSwitch.Subscribe(handler);
		}

		public void SubscribeTLFieldDiaphragmControlEvent(ControlChanged handler)
		{
			if (_theTLFieldDiaphragm != null)
				_theTLFieldDiaphragm.Subscribe(handler);
		}

		public void SubscribeTLApertureDiaphragmControlEvent(ControlChanged handler)
		{
			if (_theTLApertureDiaphragm != null)
				_theTLApertureDiaphragm.Subscribe(handler);
		}

		public void SubscribeILFieldDiaphragmControlEvent(ControlChanged handler)
		{
			if (_theILFieldDiaphragm != null)
				_theILFieldDiaphragm.Subscribe(handler);
		}

		public void SubscribeTubePortsControlEvent(ControlChanged handler)
		{
			if (_theTubePorts != null)
				_theTubePorts.Subscribe(handler);
		}

		public void SubscribeFIMControlEvent(ControlChanged handler)
		{
			if (_theFIM != null)
				_theFIM.Subscribe(handler);
		}

		public void SubscribePortMagchangerControlEvent(ControlChanged handler)
		{
			if (_thePortMagchanger != null)
				_thePortMagchanger.Subscribe(handler);
		}

		public void SubscribeMagchangerControlEvent(ControlChanged handler)
		{
			if (_theMagchanger != null)
				_theMagchanger.Subscribe(handler);
		}

		public void SubscribeTLMirrorControlEvent(ControlChanged handler)
		{
			if (_theTLMirror != null)
				_theTLMirror.Subscribe(handler);
		}

		public void SubscribeMemoryFunctionControlEvent(ControlChanged handler)
		{
			if (_theMemoryFunction != null)
				_theMemoryFunction.Subscribe(handler);
		}

		public void SubscribeTLCCICControlEvent(ControlChanged handler)
		{
			if (_theTLCCICFilter != null)
				_theTLCCICFilter.Subscribe(handler);
		}

		public void SubscribeIFWControlEvent(ControlChanged handler)
		{
			if (_theIFW != null)
				_theIFW.Subscribe(handler);
		}

		public void SubscribeEXMControlEvent(ControlChanged handler)
		{
			if (_theExM != null)
				_theExM.Subscribe(handler);
		}

		public void SubscribeOpticGridControlEvent(ControlChanged handler)
		{
			// Both optic grid methods target the same unit but make different subscriptions:
			// Subscribe here, and SubscribeOpticSliderGrid in SubscribeOpticGridSliderChanged.
			if (_theOpticGrid != null)
				_theOpticGrid.Subscribe(handler);
		}

        public void SubscribeNosepieceRightControlEvent(ControlChanged handler)
        {
            if (_theNosepieceRight != null)
                _theNosepieceRight.Subscribe(handler);
        }

        public void SubscribeNosepieceLeftControlEvent(ControlChanged handler)
        {
            if (_theNosepieceLeft != null)
                _theNosepieceLeft.Subscribe(handler);
        }

        public void SubscribeZDriveRightEvent(ControlChanged handler)
        {
            // Right-side stand2 subscriptions mirror the main ones but only reach units found
            // under the right-side type ids.
            if (_theZDriveRight != null)
                _theZDriveRight.Subscribe(handler);
        }

		public void SubscribeZDriveRightFocusThresholdEvent(ControlChanged handler)
		{
			if (_theZDriveRight != null)
				_theZDriveRight.SubscribeFocusThreshold(handler);
		}
		
		public void SubscribeZDriveRightLowerThresholdEvent(ControlChanged handler)
		{
			if (_theZDriveRight != null)
				_theZDriveRight.SubscribeLowerThreshold(handler);
		}
		
		public void SubscribeZDriveRightLowerThresholdReached(ControlChanged handler)
		{
			if (_theZDriveRight != null)
				_theZDriveRight.SubscribeLowerThresholdReached(handler);
		}

        public void SubscribeLampRightControlEvent(ControlChanged handler)
        {
            if (_theLampRight != null)
                _theLampRight.Subscribe(handler);
        }

		public void SubscribeJanusDiaphragmControlEvent(JanusDiaphragmChanged handler)
		{
			// Takes a JanusDiaphragmChanged handler. SubscribeJanusDiaphragmFixPosControlEvent
			// calls the same Subscribe name with a ControlChanged handler, so the delegate type
			// decides which subscription is made.
			if(_theJanusDiaphragm != null)
				_theJanusDiaphragm.Subscribe(handler);
		}

		public void SubscribeJanusDiaphragmFixPosControlEvent(ControlChanged handler)
		{
			if (_theJanusDiaphragm != null)
				_theJanusDiaphragm.Subscribe(handler);
		}

		public void SubscribeSimultanfunctionControlEvent(ControlChanged handler)
		{
			if (_theSimultanfunction != null)
				_theSimultanfunction.Subscribe(handler);
		}

		public void SubscribeMagCalibrationControlEvent(ControlChanged handler)
		{
			// Magnification calibration changes come from the mag changer unit, so no handler is
			// attached when that unit is absent.
			if (_theMagchanger != null)
				_theMagchanger.SubscribeMagCalibration(handler);
		}

		public void SubscribeLampReducedDurabillityLeftControlEvent(ControlChanged handler)
		{
			// The left side uses the main lamp _theLamp; the right side uses _theLampRight and a
			// differently named subscription.
			if (_theLamp != null)
				_theLamp.SubscribeLampReducedDurabillityLeft(handler);
		}

		public void SubscribeLampReducedDurabillityRightControlEvent(ControlChanged handler)
		{
			if (_theLampRight != null)
				_theLampRight.SubscribeLampReducedDurabillityRight(handler);
		}

		

		public void SubscribeSimultanfunctionStepModeControlEvent(StepModeChangedEventHandler handler)
		{
			// Takes a StepModeChangedEventHandler, unlike the ControlChanged handlers used by the
			// nosepiece step-size subscriptions that follow.
			if (_theSimultanfunction != null)
				_theSimultanfunction.SubscribeStepMode(handler);
		}

		public void SubscribeNosePieceLeftStepModeControlEvent(ControlChanged handler)
		{
			// Although the method is named for step mode, it subscribes to the left nosepiece's
			// step-size changes.
			if (_theNosepieceLeft != null)
				_theNosepieceLeft.SubscribeStepSize(handler);
		}

		public void SubscribeNosePieceRightStepModeControlEvent(ControlChanged handler)
		{
			if (_theNosepieceRight != null)
				_theNosepieceRight.SubscribeStepSize(handler);
		}

		public void SubscribeLMDInspModeChangedControlEvent(ControlChanged handler)
		{
			// LMD inspection-mode changes are taken from the main Z drive, not the right one.
			if (_theZDrive != null)
				_theZDrive.SubscribeLMDInspModeChanged(handler);
		}

		public void SubscribeDaliLEDControlChangedEvent(LEDControlChanged handler)
		{
			// The DaliLED unit has two subscriptions with different delegate types: control
			// changes here and on/off changes in SubscribeDaliLEDChangedOnOffEvent.
			if (_theDaliLED != null)
				_theDaliLED.SubscribeLEDControlChanged(handler);
		}

		public void SubscribeDaliLEDChangedOnOffEvent(LEDChangedOnOff handler)
		{
			if (_theDaliLED != null)
				_theDaliLED.SubscribeLEDChangeOnOff(handler);
		}

		public void SubscribeLEDAFMirrorChanged(ControlChanged handler)
		{
			// The LED autofocus has six separate subscriptions using four handler types:
			// ControlChanged for mirror, mode and global, plus LEDAFStatusChanged,
			// ControlChangedFloat and ControlChangedFloatArray.
			if (_theLEDAutofocus != null)
				_theLEDAutofocus.SubscribeLEDAFMirrorChanged(handler);
		}

		public void SubscribeLEDAFModeChanged(ControlChanged handler)
		{
			if (_theLEDAutofocus != null)
				_theLEDAutofocus.SubscribeLEDAFModeChanged(handler);
		}
		public void SubscribeLEDAFControlChanged(LEDAFStatusChanged handler)
		{
			if (_theLEDAutofocus != null)
				_theLEDAutofocus.SubscribeLEDAFControlChanged(handler);
		}
		public void SubscribeLEDAFPSDValueChanged(ControlChangedFloat handler)
		{
			if (_theLEDAutofocus != null)
				_theLEDAutofocus.SubscribeLEDAFPSDValueChanged(handler);
		}
		public void SubscribeLEDAFZoneRangeChanged(ControlChangedFloatArray handler)
		{
			if (_theLEDAutofocus != null)
				_theLEDAutofocus.SubscribeLEDAFZoneRangeChanged(handler);
		}
		public void SubscribeLEDAFGlobalChanged(ControlChanged handler)
		{
			if (_theLEDAutofocus != null)
				_theLEDAutofocus.SubscribeLEDAFGlobalChanged(handler);
		}
		public void SubscribeOpticGridSliderChanged(ControlChanged handler)
		{
			if (_theOpticGrid != null)
				_theOpticGrid.SubscribeOpticSliderGrid(handler);
		}
		public void SubscribeObliqueModeChanged(ControlChanged handler)
		{
			// Oblique mode is reported by the main lamp, not by _theLampRight.
			if (_theLamp != null)
				_theLamp.SubscribeObliqueMode(handler);
		}
		/// <summary>
		/// The IL turret unit object
		/// </summary>
		public ILTurret ILTurret
		{
			get
			{
				// Unit properties return null until Initialize has found the unit, and again after
				// ResetInstance; callers must check before use.
				return _theILTurret;
			}
		}
		/// <summary>
		/// The nosepiece unit object
		/// </summary>
		public Nosepiece Nosepiece
		{
			get
			{
				return _theNosepiece;
			}
		}
		/// <summary>
		/// The vertical drive unit object
		/// </summary>
		public ZDrive ZDrive
		{
			get
			{
				return _theZDrive;
			}
		}
		/// <summary>
		/// The stage unit object
		/// </summary>
		public Stage Stage
		{
			get
			{
				return _theStage;
			}
		}
		/// <summary>
		/// The function keys unit object
		/// </summary>
		public FunctionKeys FKeys
		{
			get
			{
				return _theFKeys;
			}
		}
		/// <summary>
		/// The lamp unit object
		/// </summary>
		public Lamp Lamp
		{
			get
			{
				// On stand2, this is the lamp whose reduced-durability event is subscribed as the
				// left one.
				return _theLamp;
			}
		}
		/// <summary>
		/// The TL shutter unit object
		/// </summary>
		public Shutter TLShutter
		{
			get
			{
				return _theTLShutter;
			}
		}
		/// <summary>
		/// The IL shutter unit object
		/// </summary>
		public Shutter ILShutter
		{
			get
			{
				return _theILShutter;
			}
		}
		/// <summary>
		/// The axis switcher unit for TL8000 object
		/// </summary>
		public TLILAxisSwitcher AxisSwitcher
		{
			get
			{
				return _theAxisSwitcher;
			}
		}
		/// <summary>
		/// The lamp switch unit for TL8000 object
		/// </summary>
		public TLILLampSwitch LampSwitch
		{
			get
			{
				// Null whenever no lamp was found, even if the hardware has a lamp switch, because
				// Initialize looks for the switch only after finding a lamp.
				return _theLampSwitch;
			}
		}
		/// <summary>
		/// The TL field diaphragm unit object
		/// </summary>
		public TLFieldDiaphragm TLFieldDiaphragm
		{
			get
			{
				return _theTLFieldDiaphragm;
			}
		}
		/// <summary>
		/// The TL aperture diaphragm unit object
		/// </summary>
		public TLApertureDiaphragm TLApertureDiaphragm
		{
			get
			{
				return _theTLApertureDiaphragm;
			}
		}
		/// <summary>
		/// The IL field diaphragm unit object
		/// </summary>
		public ILFieldDiaphragm ILFieldDiaphragm
		{
			get
			{
				return _theILFieldDiaphragm;
			}
		}
		/// <summary>
		/// The FIM unit object
		/// </summary>
		public FIM FIM
		{
			get
			{
				return _theFIM;
			}
		}

		/// <summary>
		/// The Port Magchanger unit object
		/// </summary>
		public PortMagchanger PortMagchanger
		{
			get
			{
				return _thePortMagchanger;
			}
		}

		/// <summary>
		/// The TL Mirror unit object
		/// </summary>
		public TLMirror TLMirror
		{
			get
			{
				return _theTLMirror;
			}
		}

		/// <summary>
		/// The memory function unit object
		/// </summary>
		public MemoryFunction MemoryFunction
		{
			get
			{
				return _theMemoryFunction;
			}
		}
		/// <summary>
		/// The TL CCIC Filter unit object
		/// </summary>
		public TLCCICFilter TLCCICFilter
		{
			get
			{
				return _theTLCCICFilter;
			}
		}

		/// <summary>
		/// The mag changer unit
		/// </summary>
		public Magchanger Magchanger
		{
			get
			{
				return _theMagchanger;
			}
		}

		/// <summary>
		/// The IFW unit object
		/// </summary>
		public IFW IFW
		{
			get
			{
				return _theIFW;
			}
		}

		/// <summary>
		/// The IL aperture diaphragm unit object
		/// </summary>
		public ILApertureDiaphragm ILApertureDiaphragm
		{
			get
			{
				return _theILApertureDiaphragm;
			}
		}

		/// <summary>
		/// The ExM unit object
		/// </summary>
		public EXM ExM
		{
			get
			{
				return _theExM;
			}
		}
		/// <summary>
		/// The optic grid unit object
		/// </summary>
		public OpticGrid OpticGrid
		{
			get
			{
				// Holds the result of the second optic slider search in Initialize.
				return _theOpticGrid;
			}
		}

		/// <summary>
		/// DIC Turret unit object
		/// </summary>
		public DICTurret DICTurret
		{
			get
			{
				return _theDICTurret;
			}
		}
		/// <summary>
		/// Microscope unit object
		/// </summary>
		public Microscope Microscope
		{
			get
			{
				// Null unless the root is a Microscope (an FSC or LED-4000 root is not), and after
				// ResetInstance.
				return _theRootUnit as Microscope;
			}
		}
		/// <summary>
		/// MicroscopeJanus unit object
		/// </summary>
		public MicroscopeJanus MicroscopeJanus
		{
			get
			{
				// Direct cast, unlike the Microscope property: throws InvalidCastException when
				// the root is not a MicroscopeJanus, and returns null after ResetInstance.
				return (MicroscopeJanus)_theRootUnit;
			}
		}
        public iDaliLED4000Stand DaliLED4000Stand
        {
            get
            {
                // Same direct-cast rule as MicroscopeJanus: a root that is not an LED-4000 stand
                // throws InvalidCastException.
                return (iDaliLED4000Stand)_theRootUnit;
            }
        }
        /// <summary>
        /// Condenser Turret unit object
        /// </summary>
        public CondenserTurret CondenserTurret
        {
            get
            {
                return _theCondenserTurret;
            }
        }
        /// <summary>
        /// Microscope Ports unit object
        /// </summary>
        public MicroscopePorts MicroscopePorts
        {
            get
            {
                return _theMicroscopePorts;
            }
        }
        /// <summary>
        /// JanusDiaphragm unit object
        /// </summary>
        public JanusDiaphragm JanusDiaphragm
        {
            get
            {
                return _theJanusDiaphragm;
            }
        }
        /// <summary>
        /// Simultanfunction unit object
        /// </summary>
        public Simultanfunction Simultanfunction
		{
			get
			{
				return _theSimultanfunction;
			}
		}

        public ZDrive ZDriveRight
        {
            get
            {
                // The stand2 right-side properties are null on stands whose tree has no units with
                // the right-side type ids.
                return _theZDriveRight;
            }
        }

        public Stage StageRight
        {
            get
            {
                return _theStageRight;
            }
        }

        public Lamp LampRight
        {
            get
            {
                return _theLampRight;
            }
        }

        public NosepieceJanus NosepieceRight
        {
            get
            {
                return _theNosepieceRight;
            }
        }

        public NosepieceJanus NosepieceLeft
        {
            get
            {
                return _theNosepieceLeft;
            }
        }

        public DaliLED DaliLED
        {
            get
            {
                return _theDaliLED;
            }
        }

        public LEDAutofocus LEDAutofocus
        {
            get
            {
                return _theLEDAutofocus;
            }
        }

        public Shutter UVShutter
        {
            get
            {
                return _theUVShutter;
            }
        }

        public THouse THouse
        {
            get
            {
                return _theTHouse;
            }
        }
        /// <summary>
        /// Stand uses right or left FSC
        /// </summary>
        public bool IsRightFSCSide
        {
            get
            {
                return _IsRightFSCSide;
            }
            set
            {
                // Only stored; nothing in this class reads it or raises an event when it changes.
                _IsRightFSCSide = value;
            }
        }
        /// <summary>
        /// Get or sets Sync mode on HAL
        /// </summary>
        public SyncModus SelectedSyncModus
        {
            get
            {
                return _selectedSyncMode;
            }
            set
            {
                // The event fires on every assignment, including one that repeats the current
                // value. Handlers receive this instance and an empty EventArgs.
                _selectedSyncMode = value;
                if (SelectedSyncModusChanged != null)
                    SelectedSyncModusChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// Get or sets Stepsize on EHAL
        /// </summary>
        public int JanusStepSize
        {
            get
            {
                return _janusStepSize;
            }
            set
            {
                // Same notify-on-every-set rule as SelectedSyncModus. The value is only held here,
                // and this class does not send it to any unit.
                _janusStepSize = value;
                if (JanusStepSizeChanged != null)
                    JanusStepSizeChanged(this, new EventArgs());
            }
        }
        /// <summary>
        /// Creates new Event for sync mode
        /// </summary>
        public event EventHandler SelectedSyncModusChanged;
        /// <summary>
        /// new event for stepsize
        /// </summary>
        public event EventHandler JanusStepSizeChanged;
		/// <summary>
		/// Forwards to the Microscope root; like the DICShearing getters, it throws
		/// InvalidCastException on other root types.
		/// </summary>
		public void SetDICShearing(int index, string axis)
		{
			((Microscope)_theRootUnit).SetDICShearing(index, axis);
		}

		#endregion
	}
}
