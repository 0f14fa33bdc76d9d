/*
 * Presents an X and a Y drive as one stage unit. The constructor builds both drives and reads
 * their conversion factors. It then sets orientation, travel bounds and firmware version, and
 * finally registers for device events. Position and limit values sit in cached fields that both
 * the query properties and the event handler update, and every point or rectangle handed out
 * carries the two factors. Moves, stops and limit writes go to the X id first and then to the Y
 * id, while the explicit BasicControl members forward to the selected drive, except Current, which
 * uses the Z id.
 */
using System;
using static VelmeTro.Embedded.HardwareModel;
using System.Runtime.CompilerServices;

namespace VelmeTro.Embedded
{


    internal class InternalStage: InternalUnit, Stage 
	{

		#region Member variables

        /// <summary>
        /// Both drives are created once in the constructor; most stage operations forward to one or
        /// both of them.
        /// </summary>
        InternalXDrive _xdrive;
        InternalYDrive _ydrive;
        /// <summary>
        /// Held as object and cast to BasicControl by the explicit BasicControl members; the
        /// constructor sets it to the X drive and nothing in this class reassigns it.
        /// </summary>
        private object _selectedDrive;    

        /// <summary>
        /// Per-axis conversion factors read from the drives at construction; they go into every
        /// StagePoint and StageRectangle and divide the fixed extents in UpdateMaxRange2, so they
        /// must be set before UpdateMaxRange runs.
        /// </summary>
        private double _xFactor;
        private double _yFactor;

        /// <summary>
        /// Last known raw position; an event for one axis updates only that axis and reuses the
        /// cached value of the other, and the Current getter refreshes both.
        /// </summary>
        private int _posX;
        private int _posY;
        /// <summary>
        /// Cached limit corners, written by limit events and by the Limit getter; the Limit setter
        /// does not touch them.
        /// </summary>
        private int _limitX1;
		private int _limitX2;	
		private int _limitY1;
		private int _limitY2;
		/// <summary>
		/// Travel bounds fixed once by UpdateMaxRange in the constructor and returned unchanged by
		/// Bounds.
		/// </summary>
		private int _boundsX1;
		private int _boundsX2;	
		private int _boundsY1;
		private int _boundsY2;

	    private String _sFirmwareVersion;
		/// <summary>
		/// 0 when the hardware query fails, otherwise the value read from hardware or, on an FSC
		/// stand, 3 or 1.
		/// </summary>
		private int _stageOrientation;
        #endregion

        #region Events
        /// <summary>
        /// Backing delegates for the three events; EventReceived invokes them, and the Subscribe
        /// methods add to them directly as well as through the event accessors.
        /// </summary>
        private VelmeTro.Embedded.HardwareModel.StagePosChanged _positionChanged;
		private VelmeTro.Embedded.HardwareModel.StageLimitChanged _limitChanged;
		private VelmeTro.Embedded.HardwareModel.StepModeChangedEventHandler _stepModeChanged;

        /// <summary>
        /// Ids used to build commands: X and Y for axis commands and events, Z for the firmware
        /// query on non-Pioneer stands and for BasicControl.Current.
        /// </summary>
        protected int hardwareIdZ;
        protected int hardwareIdY;
        protected int hardwareIdX;

        /// <summary>
        /// The Synchronized accessors lock on this instance, so concurrent add and remove calls on
        /// the same stage run one at a time.
        /// </summary>
        public event VelmeTro.Embedded.HardwareModel.StagePosChanged PositionChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _positionChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _positionChanged -= value;
            }
        }

        public event VelmeTro.Embedded.HardwareModel.StageLimitChanged LimitChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _limitChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _limitChanged -= value;
            }
        }

        public event VelmeTro.Embedded.HardwareModel.StepModeChangedEventHandler StepModeChanged
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _stepModeChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _stepModeChanged -= value;
            }
        }

		#endregion

		#region Attributes


        /// <summary>
        /// XDrive
        /// </summary>
        /// <value>Drive</value>
        /// <exception cref="CommunicationException">
        /// </exception>
        public Drive XDrive
        {
            get
            {
                return _xdrive;
            }
        }

        /// <summary>
        /// YDrive
        /// </summary>
        /// <value>Drive</value>
        /// <exception cref="CommunicationException">
        /// </exception>
        public Drive YDrive
        {
            get
            {
                return _ydrive;
            }
        }

		#endregion

        #region Constructors and Destructors

        internal InternalStage(Connection connection, StandType st, int hardwareIdZ, int hardwareIdX, int hardwareIdY)
            : base(connection)
        {
            // The exposed type is STAGERight when the X id is 42 or the Y id is 43, and STAGE
            // otherwise; for example X 32 with Y 33 gives STAGE, and X 42 with Y 33 gives
            // STAGERight.
            if (hardwareIdX != 42 && hardwareIdY != 43)
            {
                this.InternalType.Exposed = HardwareModel.TypeId.STAGE;
            }
            else
            {
                this.InternalType.Exposed = HardwareModel.TypeId.STAGERight;
            }

            _xdrive = new InternalXDrive(connection, st, hardwareIdX);
            Add(_xdrive);

            // The Y drive receives the X id as well as the Y id.
            _ydrive = new InternalYDrive(connection, st, hardwareIdX, hardwareIdY);
            Add(_ydrive);

            // Motorization comes from the X drive, and control is set to this instance.
            this.motorization = _xdrive.Motorization;
            this.control = this;

            this.hardwareIdZ = hardwareIdZ;
            this.hardwareIdY = hardwareIdY;
            this.hardwareIdX = hardwareIdX;

            // Factors are read before UpdateMaxRange because its part-id fallback divides by them.
            _xFactor = _xdrive.ReadConversionFactor();
            _yFactor = _ydrive.ReadConversionFactor();

            // Non-FSC stands query orientation from the hardware; on FSC stands it is set from the
            // X id alone.
            if (InternalUnit.GetMicroscopeStandType(connection) != StandType.FSC)
            {
                UpdateStageOrientation();
            }
            else
            {
                // FSC-Stand, Ausrichtungsrichtung anhand der Hardware-ID abschätzen
                if (hardwareIdX == 32)
                {
                    // X id 32 gives orientation 3; every other X id gives 1.
                    _stageOrientation = 3;
                }
                else
                {
                    _stageOrientation = 1;
                }
            }
            this.UpdateMaxRange();
            string[] resp;
            // Firmware is queried with the X id on Pioneer stands and with the Z id otherwise.
            if (InternalUnit.IsPioneerStand(connection))
            {
                resp = connection.SendReceive(InternalUnit.BuildMicroscopeCommand(hardwareIdX, 2));
            }
            else
            {
                resp = connection.SendReceive(InternalUnit.BuildMicroscopeCommand(hardwareIdZ, 2));
            }
            // The second reply element is the version; a reply with fewer than two elements leaves
            // "?".
            if (resp.Length >= 2)
            {
                _sFirmwareVersion = resp[1];
            }
            else
            {
                _sFirmwareVersion = "?";
            }

            // Registering last means EventReceived already finds the factors and drives set up
            // above.
            SubscribeEvents();

            _selectedDrive = _xdrive;
        }

        /// <summary>
        /// Orientation is set to 0 first, so a CommunicationException from the query leaves it at
        /// 0; other exceptions, such as a FormatException from a non-numeric reply, propagate out
        /// of the constructor.
        /// </summary>
        private void UpdateStageOrientation()
        {
            try
            {
                _stageOrientation = 0;
                _stageOrientation = Convert.ToInt32(NativeXDrive.GET_STAGE_PARAMETER(connection, 2)[1]);
            }
            catch (CommunicationException)
            {
            }
        }

        /// <summary>
        /// Fills all four bounds through a chain of fallbacks: the drives' MinRange and MaxRange;
        /// on any exception, the part-id table in UpdateMaxRange2; if that throws, 0 up to each
        /// drive's Max; and if that also throws, all four bounds become 0.
        /// </summary>
        private void UpdateMaxRange()
        {
            try
            {
                this._boundsX1 = this._xdrive.MinRange;
                this._boundsX2 = this._xdrive.MaxRange;
                this._boundsY1 = this._ydrive.MinRange;
                this._boundsY2 = this._ydrive.MaxRange;
            }
            catch
            {
                try
                {
                    //Old Way to UpdateMaxRange
                    UpdateMaxRange2();
                    // Returning here skips the Max-based and zero fallbacks once the table lookup
                    // succeeds.
                    return;
                }
                catch
                {
                }

                try
                {
                    this._boundsX1 = 0;
                    this._boundsX2 = this._xdrive.Max;
                    this._boundsY1 = 0;
                    this._boundsY2 = this._ydrive.Max;
                }
                catch
                {
                    this._boundsX1 = 0;
                    this._boundsX2 = 0;
                    this._boundsY1 = 0;
                    this._boundsY2 = 0;
                }
            }
        }

        /// <summary>
        /// Reads the part id as element 0 of stage parameter 0 and maps it to fixed X and Y
        /// extents, each divided by that axis's factor and truncated by the int cast; both lower
        /// bounds end at 0.
        /// </summary>
        private void UpdateMaxRange2()
        {
            //based on the stagePartID get the maxRange via HalInterface
            String id = NativeXDrive.GET_STAGE_PARAMETER(connection, 0)[0];
            // For example, id 11 501 240 with both factors 0.5 gives 75 / 0.5 = 150 for X and 50 /
            // 0.5 = 100 for Y; several ids share the same extents.
            switch (id)
            {
                case "11 501 240":
                    _boundsX2 = (int)(75 / _xFactor);
                    _boundsY2 = (int)(50 / _yFactor); 
                    break;

                case "11 522 057":
                    _boundsX2 = (int)(127 / _xFactor);
                    _boundsY2 = (int)(83 / _yFactor);
                    break;

                case "11 522 021":
                    _boundsX2 = (int)(35 / _xFactor);
                    _boundsY2 = (int)(30 / _yFactor);
                    break;

                case "11 501 222":
                    _boundsX2 = (int)(40 / _xFactor);
                    _boundsY2 = (int)(40 / _yFactor);
                    break;

                case "11 522 601":
                    _boundsX2 = (int)(100 / _xFactor);
                    _boundsY2 = (int)(40 / _yFactor);
                    break;

                case "11 600 182":
                    _boundsX2 = (int)(100 / _xFactor);
                    _boundsY2 = (int)(80 / _yFactor);
                    break;

                case "11 532 302":
                    _boundsX2 = (int)(100 / _xFactor);
                    _boundsY2 = (int)(100 / _yFactor);
                    break;

                case "12 724 177":
                    _boundsX2 = (int)(215 / _xFactor);
                    _boundsY2 = (int)(80 / _yFactor);
                    break;

                case "11 532 411":
                    _boundsX2 = (int)(150 / _xFactor);
                    _boundsY2 = (int)(150 / _yFactor);
                    break;

                case "11 522 023":
                    _boundsX2 = (int)(127 / _xFactor);
                    _boundsY2 = (int)(83 / _yFactor);
                    break;

                case "11 522 068":
                    _boundsX2 = (int)(127 / _xFactor);
                    _boundsY2 = (int)(83 / _yFactor);
                    break;

                case "11 522 069":
                    _boundsX2 = (int)(35 / _xFactor);
                    _boundsY2 = (int)(30 / _yFactor);
                    break;

                case "11 522 602":
                    _boundsX2 = (int)(100 / _xFactor);
                    _boundsY2 = (int)(40 / _yFactor);
                    break;

                case "11 522 603":
                    _boundsX2 = (int)(100 / _xFactor);
                    _boundsY2 = (int)(40 / _yFactor);
                    break;
                
                // An unknown id throws before any bound is written, so UpdateMaxRange moves on to
                // the drive Max fallback.
                default:
                    throw new CommunicationException("Unknown stage.",CommunicationExceptionCode.UnknownError);
            }

            _boundsX1 = 0;
            _boundsY1 = 0;
        }

		#endregion
			
		#region Stage interface implementation

        /// <summary>
        /// Subscribe to position changes. PositionHandler.
        /// </summary>
        /// <param name="handler">The handler to call on position change</param>
        public void Subscribe(StagePosChanged handler)
        {
            // Adds to the same delegate as the PositionChanged event, so handlers added either way
            // are called by EventReceived.
            _positionChanged += handler;
        }

        [Obsolete("Not implemented. Use >>Subscribe(StagePosChanged)<<", false)]
        void Stage.Subscribe(ControlChanged handler)
        {
        }

        /// <summary>
        /// Subscribe to position limit changes. PositionHandler.
        /// </summary>
        /// <param name="handler">The handler to call on position limit change</param>
        public void SubscribeLimit(StageLimitChanged handler)
        {
            // Shares its delegate with the LimitChanged event.
            _limitChanged += handler;
        }

        /// <summary>
        /// Subscribe to stepmode changes.
        /// </summary>
        /// <param name="handler">The handler to call on stepmode change</param>
        public void SubscribeStepMode(StepModeChangedEventHandler handler)
        {
            _stepModeChanged += handler;
        }

        #region events

        /// <summary>
        /// Registers EventReceived for eight codes, 23, 28, 29 and 51 for each of the X and Y ids;
        /// each code string from BuildMicroscopeCommand is converted to int to serve as the
        /// dispatcher key.
        /// </summary>
        private void SubscribeEvents()
        {
            connection.EventReceiver.Dispatcher.Add(Convert.ToInt32(InternalUnit.BuildMicroscopeCommand(hardwareIdX, 23)), new EventDispatcher.Delegate(EventReceived));
            connection.EventReceiver.Dispatcher.Add(Convert.ToInt32(InternalUnit.BuildMicroscopeCommand(hardwareIdY, 23)), new EventDispatcher.Delegate(EventReceived));
            connection.EventReceiver.Dispatcher.Add(Convert.ToInt32(InternalUnit.BuildMicroscopeCommand(hardwareIdX, 28)), new EventDispatcher.Delegate(EventReceived)); 
            connection.EventReceiver.Dispatcher.Add(Convert.ToInt32(InternalUnit.BuildMicroscopeCommand(hardwareIdX, 29)), new EventDispatcher.Delegate(EventReceived)); 
            connection.EventReceiver.Dispatcher.Add(Convert.ToInt32(InternalUnit.BuildMicroscopeCommand(hardwareIdY, 28)), new EventDispatcher.Delegate(EventReceived)); 
            connection.EventReceiver.Dispatcher.Add(Convert.ToInt32(InternalUnit.BuildMicroscopeCommand(hardwareIdY, 29)), new EventDispatcher.Delegate(EventReceived));
            connection.EventReceiver.Dispatcher.Add(Convert.ToInt32(InternalUnit.BuildMicroscopeCommand(hardwareIdX, 51)), new EventDispatcher.Delegate(EventReceived));
            connection.EventReceiver.Dispatcher.Add(Convert.ToInt32(InternalUnit.BuildMicroscopeCommand(hardwareIdY, 51)), new EventDispatcher.Delegate(EventReceived));
        }

        /// <summary>
        /// Only the first space-separated token of parm is parsed, and commands missing from the
        /// switch are ignored; only TargetInvocationException is caught, so a FormatException from
        /// Int32.Parse reaches the dispatcher.
        /// </summary>
        private void EventReceived(Int32 cmd, String parm)
        {
            try
            {
                Int32 ctrlCmd = cmd;

                String[] par = Tools.Split(parm, " ");
                if (par.Length > 0)
                {
                    String sCtrlCmd;
                    // The case labels pair the suffixes 023, 028, 029 and 051 with X-side prefixes
                    // 32, 42 and 72 and Y-side prefixes 33, 43 and 73.
                    switch (ctrlCmd)
                    {
                        case 32023:
                        case 42023:
                        case 72023:
                            // Only X changes here; the reported point uses the cached Y.
                            _posX = Int32.Parse(par[0]);
                            if (_positionChanged != null)
                            {
                                _positionChanged(this, new StagePoint(_posX, _posY, _xFactor, _yFactor));
                            }
                            break;

                        case 33023:
                        case 43023:
                        case 73023:
                            _posY = Int32.Parse(par[0]);
                            if (_positionChanged != null)
                            {
                                _positionChanged(this, new StagePoint(_posX, _posY, _xFactor, _yFactor));
                            }
                            break;

                        case 32028:
                        case 42028:
                        case 72028:
                            // Each limit event replaces one corner and reports the whole rectangle
                            // built with the other three cached corners.
                            _limitX1 = Int32.Parse(par[0]);
                            if (_limitChanged != null)
                            {
                                _limitChanged(this, new StageRectangle(_limitX1, _limitY1, _limitX2, _limitY2, _xFactor, _yFactor));
                            }
                            break;

                        case 32029:
                        case 42029:
                        case 72029:
                            _limitX2 = Int32.Parse(par[0]);
                            if (_limitChanged != null)
                            {
                                _limitChanged(this, new StageRectangle(_limitX1, _limitY1, _limitX2, _limitY2, _xFactor, _yFactor));
                            }
                            break;

                        case 33028:
                        case 43028:
                        case 73028:
                            _limitY1 = Int32.Parse(par[0]);
                            if (_limitChanged != null)
                            {
                                _limitChanged(this, new StageRectangle(_limitX1, _limitY1, _limitX2, _limitY2, _xFactor, _yFactor));
                            }
                            break;

                        case 33029:
                        case 43029:
                        case 73029:
                            _limitY2 = Int32.Parse(par[0]);
                            if (_limitChanged != null)
                            {
                                _limitChanged(this, new StageRectangle(_limitX1, _limitY1, _limitX2, _limitY2, _xFactor, _yFactor));
                            }
                            break;

                        case 32051:
                        case 42051:
                        case 72051:
                            // Removing three characters from index 2 keeps the first two digits:
                            // 32051 becomes "32", and 32 - 1 = 31 is passed to ConfigureDecoders.
                            sCtrlCmd = cmd.ToString();
                            sCtrlCmd = sCtrlCmd.Remove(2, 3);
                            connection.ConfigureDecoders(Int32.Parse(sCtrlCmd) - 1);

                            if (_stepModeChanged != null)
                            {
                                // The first token's integer value is cast to StepMode and passed
                                // to the handlers.
                                _stepModeChanged(this, (StepMode)Int32.Parse(par[0]));
                            }
                            break;

                        case 33051:
                        case 43051:
                        case 73051:
                            // The Y case subtracts 2, so 33051 gives 33 - 2 = 31, the same value
                            // as the matching X event 32051.
                            sCtrlCmd = cmd.ToString();
                            sCtrlCmd = sCtrlCmd.Remove(2, 3);
                            connection.ConfigureDecoders(Int32.Parse(sCtrlCmd) - 2);
                            if (_stepModeChanged != null)
                            {
                                _stepModeChanged(this, (StepMode)Int32.Parse(par[0]));
                            }
                            break;
                    }
                }
            }
            catch (System.Reflection.TargetInvocationException)
            {
            }
        }

        #endregion

        /// <summary>
        /// Step mode is read from and written to the X drive only.
        /// </summary>
        public StepMode StepMode
        {
            get
            {
                return _xdrive.StepMode;
            }
            set
            {
                _xdrive.StepMode = value;
            }       

        }

        /// <summary>
        /// Issues the X move first, then the Y move.
        /// </summary>
        public void MoveToAsync(int x, int y)
        {
            _xdrive.MoveToAsync(x);
            _ydrive.MoveToAsync(y);
        }

        public void MoveToAsync(StagePoint p)
		{
            _xdrive.MoveToAsync(p.X);
            _ydrive.MoveToAsync(p.Y);
		}

        public void InitXAsyc()
        {
            _xdrive.InitAsync();
        }

        public void InitYAsync()
        {
            _ydrive.InitAsync();
        }

        /// <summary>
        /// Sends code 21 to the X id and then to the Y id.
        /// </summary>
        public void StopMoving()
        {
            connection.SendReceive(InternalUnit.BuildMicroscopeCommand(hardwareIdX, 21));
            connection.SendReceive(InternalUnit.BuildMicroscopeCommand(hardwareIdY, 21));
        }

		/// <summary>
		/// Returns the bounds computed in the constructor and sends no command.
		/// </summary>
		public StageRectangle Bounds 
		{get{return new StageRectangle(_boundsX1, _boundsY1,_boundsX2,_boundsY2,_xFactor,_yFactor);  }}

		public StageRectangle Limit 
		{
            get
            {
                // Each get sends four queries and stores the results in the same cache that limit
                // events write.
                _limitX1 = connection.SendReceiveInt(InternalUnit.BuildMicroscopeCommand(hardwareIdX, 28), 0, 1000);
                _limitX2 = connection.SendReceiveInt(InternalUnit.BuildMicroscopeCommand(hardwareIdX, 29), 0, 1000);
                _limitY1 = connection.SendReceiveInt(InternalUnit.BuildMicroscopeCommand(hardwareIdY, 28), 0, 1000);
                _limitY2 = connection.SendReceiveInt(InternalUnit.BuildMicroscopeCommand(hardwareIdY, 29), 0, 1000);
                return new StageRectangle(_limitX1, _limitY1, _limitX2, _limitY2, _xFactor, _yFactor);
            }
            set
            {
                // Code 26 carries the first corner value and code 27 the second for each axis; the
                // cached limits change only when a limit event arrives or the getter runs.
                connection.SendReceive(InternalUnit.BuildMicroscopeCommand(hardwareIdX, 26) 
                    +" "+value.X1);
                connection.SendReceive(InternalUnit.BuildMicroscopeCommand(hardwareIdX, 27) 
                    +" "+value.X2);
                connection.SendReceive(InternalUnit.BuildMicroscopeCommand(hardwareIdY, 26) 
                    + " " + value.Y1);
                connection.SendReceive(InternalUnit.BuildMicroscopeCommand(hardwareIdY, 27) 
                    +" "+value.Y2);
                
            }
        }

        public void ResetLimit()
        {
            // Writes -1 to all four corners through the Limit setter; the factors of 1 are not
            // sent.
            Limit = new StageRectangle(-1,-1,-1,-1,1,1);
        }



        /// <summary>
        /// min
        /// </summary>
        /// <value>int</value>
        /// <exception cref="CommunicationException">
        /// </exception>
        int BasicControl.Min
        {
            get
            {
                // Forwards to the selected drive, which is the X drive.
                return ((BasicControl)_selectedDrive).Min;
            }
        }

        /// <summary>
        /// max
        /// </summary>
        /// <value>int</value>
        /// <exception cref="CommunicationException">
        /// </exception>
        int BasicControl.Max
        {
            get
            {
                return ((BasicControl)_selectedDrive).Max;
            }
        }

        /// <summary>
        /// Current position of stage. 
        /// </summary>
        /// <value>Current position of stage object. 0. in Dicom mm</value>
        /// <exception cref="CommunicationException">
        /// </exception>
        int BasicControl.Current
        {
            get
            {
                // Unlike the other BasicControl members, Current uses the Z id instead of the
                // selected drive: code 23 reads it, and code 22 writes it with 30000 passed as an
                // extra argument.
                return connection.SendReceiveInt(InternalUnit.BuildMicroscopeCommand(hardwareIdZ, 23));
            }
            set
            {
                connection.SendReceive(InternalUnit.BuildMicroscopeCommand(hardwareIdZ, 22) + " " + value, 30000);
            }
        }

        /// <summary>
        /// Unit converters to display values in different formats.
        /// </summary>
        /// <value>FixList of MetricsConverter</value>
        /// <exception cref="CommunicationException">
        /// </exception>
        IdBasedList<MetricsConverter, HardwareModel.Metrics> BasicControl.Converters
        {
            get
            {
                return ((BasicControl)_selectedDrive).Converters;
            }

        }

        /// <summary>
        /// Control-Properties of the stage unit. These are for example:
        /// * Jog-Mode
        /// </summary>
        /// <value>FixList of controlProperties</value>
        /// <exception cref="CommunicationException">
        /// </exception>
        FixList<Property> BasicControl.ControlProperties
        {
            get
            {
                return ((BasicControl)_selectedDrive).ControlProperties;
            }

        }


        /// <summary>
        /// Minimum Position of Stage.
        /// </summary>
        public StagePoint Min
        {
            get
            {
                int irx;
                int iry;
				
                    // Queries both drives on every call; nothing is cached.
                    irx = _xdrive.Min;
                    iry = _ydrive.Min;
                return new StagePoint(irx, iry, _xFactor, _yFactor);
            }
        }

        /// <summary>
        /// Maximum Position of Stage.
        /// </summary>
        public StagePoint Max
        {
            get
            {
                int irx;
                int iry;
                
					irx = _xdrive.Max;
					iry = _ydrive.Max;

                return new StagePoint(irx, iry, _xFactor, _yFactor);
            }
        }

        /// <summary>
        /// Current position of stage. (µM)
        /// </summary>
        /// <value>Current position of stage object.</value>
        /// <exception cref="CommunicationException">
        /// </exception>
        public StagePoint Current
        {
            get
            {
                
               // Refreshes the cached position, so later single-axis events combine with these
               // values.
               _posX = _xdrive.Current;
               _posY = _ydrive.Current;
                
                return new StagePoint(_posX, _posY, _xFactor, _yFactor);
            }

            set
            {
                // X is written before Y.
                _xdrive.Current = value.X;
                _ydrive.Current = value.Y;
            }
        }

        public StagePoint GetNewPoint(int x, int y)
        {
        	// Wraps raw coordinates with this stage's factors without contacting the hardware.
        	return new StagePoint(x,y,_xFactor,_yFactor);
        }

        public string FirmwareVersion
        {
            get
            {
                // Read once in the constructor; it is "?" when the reply had too few elements.
                return _sFirmwareVersion;
            }
        }

        /// <summary>
        /// Gets stage orientation.
        /// </summary>
        /// <returns>value between 0 and 3</returns>
        public int StageOrientation
        {
            get
            {
                return _stageOrientation;
            }
        }
        #endregion
    }
}
