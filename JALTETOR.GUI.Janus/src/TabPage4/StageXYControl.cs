/*
 * Shows a microscope stage's XY position on a scaled panel. The user can move the stage by tapping
 * the panel, store numbered positions and return to them, and switch the handwheel step mode
 * between coarse and fine. BuildGUILayout must run after construction: it loads icons, picks the
 * first and second stage and Z drive, reads the limits and subscribes to hardware events. Handlers
 * and UpdateData go through InvokeSelf, update the shared fields _currentPos, _min, _max and
 * _stepMode, and invalidate the panel, whose Paint handler redraws from those fields. In sync mode
 * Both, every move is sent to both stages; the F keys and Z drive threshold events also trigger
 * moves to stored positions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;

using VelmeTro.WinCE;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;

namespace JALTETOR.GUI.Janus.TabPage4
{
    public class StageXYControl : LASSubControlClass
    {
        /// <summary>
        /// Set by MapMicroscopeComponents; stays null when the HAL's microscope is not an
        /// EHALMicroscope, and then no stage or drive field is set either.
        /// </summary>
        private EHALMicroscope _theMicroscope = null;
        /// <summary>
        /// The first stage drives everything shown: position labels, limits, panel scale and the
        /// position and limit events. The second stage is only read when storing and moved in sync
        /// mode.
        /// </summary>
        private Stage _theStage = null;
        private Stage _theStageSecond = null;
        private ZDrive _theZDrive = null;
        private ZDrive _theZDriveSecond = null;
        /// <summary>
        /// Set by the Z drive threshold handlers; LowerThresholdReached moves the stages only once
        /// both flags are true.
        /// </summary>
        private bool _lowerTresholdReached = false;
        private bool _lowerTresholdSecondReached = false;

        /// <summary>
        /// Stored slots are indexed by the counter value minus 1, so counter value 1 uses element
        /// 0; the Second array holds the other stage's position for the same slot.
        /// </summary>
        private StagePoint[] _StoredPoints = new StagePoint[5];
	    private StagePoint[] _StoredPointsSecond = new StagePoint[5];
        /// <summary>
        /// Marks which slots StorePositionButton_Click has filled; drawing and GoTo check this flag
        /// rather than the slot contents.
        /// </summary>
        private bool[] _IsPointStored = new bool[6];

        /// <summary>
        /// Targets copied by GotoPositionButton_Click and reused by LowerThresholdReached when both
        /// Z drives report their threshold.
        /// </summary>
        private StagePoint _pStagePosStored;
	    private StagePoint _pStagePosStoredSecond;
	    /// <summary>
	    /// Second-stage target set by GetStagePos in sync mode Both and read by GoToSavedStagePos,
	    /// so GetStagePos must run first.
	    /// </summary>
	    private StagePoint _pStoredPultPosSecond;
	    /// <summary>
	    /// Given by the second constructor; FKeyEvent acts only when the microscope's selected sync
	    /// mode equals this value. The parameterless constructor leaves it None.
	    /// </summary>
	    private SyncModus _controlStageSide = SyncModus.None;

        private Simultanfunction _theSimultanfunction;
        private IMainForm _theMainForm = null;

        /// <summary>
        /// Stage limits in stage units; they define the linear mapping between stage coordinates
        /// and panel pixels in both ConvertPoint overloads.
        /// </summary>
        private StagePoint _min;
        private StagePoint _max;
        /// <summary>
        /// Pixel of the latest panel tap or GoTo target.
        /// </summary>
        private Point _newPos;
        /// <summary>
        /// Updated by polling in UpdateCurrentPos and by the PositionChanged event; the second
        /// stage's value is refreshed only when a position is stored.
        /// </summary>
        private StagePoint _currentPos;
	    private StagePoint _currentPosSecond;
        private StepMode _stepMode = StepMode.Fine;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label XPositionLabel;
        private System.Windows.Forms.Label YPositionLabel;
        private StageXYControl.PanelEx StagePanel;
        private System.Windows.Forms.Label labelHandwheelSpeed;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton SpeedCoarseButton;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton SpeedFineButton;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton StoredPositionControl;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelSelectedLimit;
        private System.Windows.Forms.Panel panel2;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton GotoPositionButton;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton StorePositionButton;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton ResetLimitsButton;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAPanel bravozaPanel1;
	
        /// <summary>
        /// Drawing resources created once by the static constructor and shared by every instance's
        /// DrawStagePanel, so no pen, brush or font is made per paint.
        /// </summary>
        private static class P
        {
            public static readonly Pen BoarderPen;
            public static readonly Font StoredPosFont;
            public static readonly Brush StoredPosBrush;
            public static readonly Pen StoredPosPen;
            public static readonly Pen DestinationPen;
            public static readonly Pen CurrentPosPen;

            static P()
            {
                BoarderPen = new Pen(Color.Gray, 1);
                BoarderPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
                StoredPosFont = new Font("Arial", 7, FontStyle.Regular);
                StoredPosBrush = new SolidBrush(Color.Green);
                StoredPosPen = new Pen(Color.Green);
                DestinationPen = new Pen(Color.Gray);
                CurrentPosPen = new Pen(Color.Black);
            }
        }

        /// <summary>
        /// Leaves _theMainForm null and _controlStageSide at None.
        /// </summary>
        public StageXYControl()
        {
		    InitializeComponent();
            if (VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle == false)
            {
                // The old style moves and resizes controls away from the designer layout,
                // including the stage panel height that sets the drawing scale.
                AllignControls();
            }
            // The handler repaints everything from the fields, so each StagePanel.Invalidate
            // elsewhere leads to a redraw here.
            StagePanel.Paint += (sender, e) =>
            {
                DrawStagePanel(e.Graphics);
            };
        }

        public StageXYControl(IMainForm theMainForm, SyncModus stageSide)
        {
            // Stored before InitializeComponent, so the side is known before any layout or event
            // work.
            _controlStageSide = stageSide;
            _theMainForm = theMainForm;
            InitializeComponent();
            if (VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle == false)
            {
                AllignControls();
            }
            StagePanel.Paint += (sender, e) =>
            {
                DrawStagePanel(e.Graphics);
            };
        }

        public override void BuildGUILayout()
		{
			LoadIcons();

            // The counter runs from 1 to the slot count (5 at this point), and the handlers
            // subtract 1 to index the arrays.
            StoredPositionControl.DataMin = 1;
            StoredPositionControl.DataMax = _StoredPoints.Length;

            // Must run before UpdateLimits and SubscribeEvents, which skip their work while the
            // stage and drive fields are still null.
            MapMicroscopeComponents();
            UpdateLimits();

            SubscribeEvents();
			SetLocalizedStrings();
		}

        /// <summary>
        /// The roles swap with IsRightFSCSide: when it is true, the right stage and Z drive come
        /// first and the units found by TypeId come second; otherwise it is the reverse. A unit
        /// that is missing or of another type leaves its field null through the as cast.
        /// </summary>
        private void MapMicroscopeComponents()
        {
            _theMicroscope = Global.theHAL.Microscope as EHALMicroscope;
            if (_theMicroscope == null)
            {
                return;
            }

            if (_theMicroscope.IsRightFSCSide == true)
            {
                _theStage = _theMicroscope.StageRight;
                _theStageSecond = _theMicroscope.FindUnit(TypeId.STAGE) as Stage;
                _theZDrive = _theMicroscope.ZDriveRight;
                _theZDriveSecond = _theMicroscope.FindUnit(TypeId.IdZDrive) as ZDrive;
            }
            else
            {
                _theStage = _theMicroscope.FindUnit(TypeId.STAGE) as Stage;
                _theStageSecond = _theMicroscope.StageRight;
                _theZDrive = _theMicroscope.FindUnit(TypeId.IdZDrive) as ZDrive;
                _theZDriveSecond = _theMicroscope.ZDriveRight;
            }

            _theSimultanfunction = _theMicroscope.Simultanfunction;
        }

		/// <summary>
		/// Each of the three buttons gets a two-image list: index 0 is drawn normally and index 1
		/// when selected. The images are embedded resources of the assembly that holds the button
		/// types, named by the current style assembly name, and sized by the style's icon size.
		/// </summary>
		private void LoadIcons()
		{
			System.Reflection.Assembly assembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

			this.ResetLimitsButton.ImageList = new ImageList();
			this.ResetLimitsButton.ImageList.ImageSize = new Size(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IconSize, VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IconSize);
			Image img = new Bitmap(assembly.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Delete.png"));
			this.ResetLimitsButton.ImageList.Images.Add(img);
			img = new Bitmap(assembly.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Delete_a.png"));
			this.ResetLimitsButton.ImageList.Images.Add(img);
			this.ResetLimitsButton.ImageIndex = 0;
			this.ResetLimitsButton.ImageIndexSelected = 1;

            this.GotoPositionButton.ImageList = new ImageList();
            this.GotoPositionButton.ImageList.ImageSize = new Size(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IconSize, VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IconSize);
            img = new Bitmap(assembly.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Reload.png"));
            this.GotoPositionButton.ImageList.Images.Add(img);
            img = new Bitmap(assembly.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Reload_a.png"));
            this.GotoPositionButton.ImageList.Images.Add(img);
            this.GotoPositionButton.ImageIndex = 0;
            this.GotoPositionButton.ImageIndexSelected = 1;

            this.StorePositionButton.ImageList = new ImageList();
            this.StorePositionButton.ImageList.ImageSize = new Size(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IconSize, VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IconSize);
            img = new Bitmap(assembly.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Save-image.png"));
            this.StorePositionButton.ImageList.Images.Add(img);
            img = new Bitmap(assembly.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Save-image_a.png"));
            this.StorePositionButton.ImageList.Images.Add(img);
            this.StorePositionButton.ImageIndex = 0;
            this.StorePositionButton.ImageIndexSelected = 1;
		}

		/// <summary>
		/// Re-reads the hardware for position, limits and step mode, in that order; demo mode skips
		/// it entirely.
		/// </summary>
		public override void UpdateData()
		{
			if(Global.DemoMode)
			{
				return;
			}

			// When InvokeSelf returns true it has taken over the call with the same method, so
			// this pass stops; every event handler below uses the same guard.
			if(InvokeSelf(UpdateData))
			{
				return;
			}

			UpdateStage();
			UpdateLimits();
            UpdateStepMode();
		}

        /*
        * Subscribe to events.
        */
        private void SubscribeEvents()
		{
            // Demo mode still subscribes to culture changes so the texts switch language, but it
            // subscribes to no hardware event.
            if (Global.DemoMode)
			{
                ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
				return;
			}

            ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);

			// Only the first stage reports position and limit changes; the second stage's position
			// is read only when it is needed.
			if(_theStage != null)
			{
				_theStage.PositionChanged += new StagePosChanged(Stage_PositionChanged);
				_theStage.LimitChanged += new StageLimitChanged(Stage_LimitChanged);
			}

			if(_theSimultanfunction != null)
			{
                // Gated on _theSimultanfunction but registered through the microscope.
                _theMicroscope.SubscribeSimultanfunctionStepModeControlEvent(new StepModeChangedEventHandler(Stage_StepModeChanged));
			}
	        if(_theZDrive != null)
	        {
                _theMicroscope.SubscribeZDriveLowerThresholdReached(new ControlChanged(ZDrive_LowerThresholdReached));
	        }
            if (_theZDriveSecond != null)
            {
                _theMicroscope.SubscribeZDriveRightLowerThresholdReached(new ControlChanged(ZDriveSecond_LowerThresholdReached));
            }

            // Checked on the HAL microscope directly rather than on _theMicroscope.
            if (Global.theHAL.Microscope.FKeys != null)
            {
                Global.theHAL.Microscope.SubscribeFKeyEvent(new StageSavedPos(FKeyEvent));
            }
		}
		
        /*
        * Set the texts for the supported languages.
        */
		private void SetLocalizedStrings()
		{
			// The three icon buttons get empty text so that only their images show; the other
			// texts are looked up by resource key.
			this.ResetLimitsButton.Text = "";
            this.labelSelectedLimit.Text = ResourceManager.Instance.GetString("StageXYControl_StoredPositionsLabelText");
			this.GotoPositionButton.Text = "";
			this.StorePositionButton.Text = "";
			this.SpeedCoarseButton.Text = ResourceManager.Instance.GetString("TabPage4_ButtonCoarse");
			this.SpeedFineButton.Text = ResourceManager.Instance.GetString("TabPage4_ButtonFine");
            this.labelHandwheelSpeed.Text = ResourceManager.Instance.GetString("StageXYControl_HandwheelSpeedLabelText");
		} 
		
		/// <summary>
		/// Runs after each Z drive threshold report, but moves nothing until both drives have
		/// reported.
		/// </summary>
		private void LowerThresholdReached()
        {
            if(_lowerTresholdReached == false || _lowerTresholdSecondReached == false)
            {
                return;
            }

            // The flags are cleared here, so a further move needs both drives to report again.
            _lowerTresholdReached = false;
            _lowerTresholdSecondReached = false;
            // Targets are the slots last copied by GotoPositionButton_Click.
            _theStage.MoveToAsync(_pStagePosStored) ;
			_theStageSecond.MoveToAsync(_pStagePosStoredSecond) ;
		}
		
		/// <summary>
		/// Polls both drives, so both Z drive fields must be set. A flag is set only when Current
		/// equals LowerThreshold exactly and is never cleared here; LowerThresholdReached then
		/// checks both flags again.
		/// </summary>
		private void CheckZDriveOnLowerThreshold()
        {
            if (_theZDrive.Current == _theZDrive.LowerThreshold)
            {
                _lowerTresholdReached = true;
            }

            if (_theZDriveSecond.Current == _theZDriveSecond.LowerThreshold)
            {
                _lowerTresholdSecondReached = true;
            }
	        
            if(_lowerTresholdReached == true && _lowerTresholdSecondReached == true)
            {
                LowerThresholdReached();
            }
        }

		/*
		* Method updates the stage position and draws the stage panel.
		*/
        private void UpdateStage()
        {
            if (_theStage == null)
            {
                return;
            }

            UpdateCurrentPos();
            ShowPosition();
        }

		/*
		* Method updates the current stage position.
		*/
        private void UpdateCurrentPos()
        {
            if (_theStage == null)
            {
                return;
            }

            StagePoint pos;
            try
            {
                // On a CommunicationException, _currentPos keeps its previous value, so the
                // display shows the last known position.
                pos = _theStage.Current;
            }
    		catch (CommunicationException e)
		    {
                Global.Log.WriteLine(e, "catch CommunicationException");
                return;
		    }
			_currentPos = pos ; 
        }

		/*
		* Method updates the current stage position.
		*/
        private void UpdateCurrentPosSecondStage()
        {
            if (_theStageSecond == null)
            {
                return;
            }

            StagePoint pos;
            try
            {
                // Same rule as UpdateCurrentPos; StorePositionButton_Click stores whichever value
                // remains.
                pos = _theStageSecond.Current;
            }
            catch (CommunicationException e)
            {
                Global.Log.WriteLine(e, "catch CommunicationException");
                return;
            }
            _currentPosSecond = pos;
        }

		/*
		* Method shows the current stage position.
		*/
        private void ShowPosition()
        {
            if (InvokeSelf(ShowPosition))
            {
                return;
            }

    	    // The labels show the orientation-mapped coordinates, so a flipped stage reads as it
    	    // appears on the panel.
    	    StagePoint pos = MapOrientation(_currentPos);
	 
	        // The format "0.00" pads to two decimals, so 12.3 mm shows as "X: 12.30 mm"; the
	        // decimal separator follows the current culture.
	        XPositionLabel.Text = "X: " + pos.Xmm.ToString("0.00") + " mm";
            YPositionLabel.Text = "Y: " + pos.Ymm.ToString("0.00") + " mm";
            // invalidate panel and draw new point
            StagePanel.Invalidate();
        }

        /*
        * Method gets the new step mode and calls the method ShowStepMode.
        */
        private void UpdateStepMode()
        {
            if (_theSimultanfunction == null)
            {
                return;
            }

            try
            {
                _stepMode = _theSimultanfunction.FastXYZ;
            }
            catch (CommunicationException e)
            {
                Global.Log.WriteLine(e, "catch CommunicationException");
            }
            ShowStepMode(_stepMode);
        }

        /*
        * Method sets the step mode.
        */
        private void SetStepMode(StepMode mode)
        {
            if (_theSimultanfunction == null)
            {
                return;
            }

            _theSimultanfunction.FastXYZ = mode;
        }

        /*
        * Method shows the new step mode.
        */
        private void ShowStepMode(StepMode mode)
        {
            switch (mode)
            {
                case StepMode.Coarse:
                    this.SpeedCoarseButton.Checked = true;
                    this.SpeedFineButton.Checked = false;
                    break;
                case StepMode.Fine:
                    this.SpeedCoarseButton.Checked = false;
                    this.SpeedFineButton.Checked = true;
                    break;
            }
        }

        /*
        * Method gets the actual min, max limits and calls the method ShowLimits.
        * Attention: Limits are dynamically calculated, ie can usually change every time
        */
        private void UpdateLimits()
        {
            if (_theStage == null)
            {
                return;
            }

            // If the read fails, the old limits stay and the panel is still invalidated.
            try
            {
                _min = _theStage.Min;
                _max = _theStage.Max;
            }
            catch (CommunicationException e)
            {
                Global.Log.WriteLine(e, "catch CommunicationException");
            }
            ShowLimits();
        }

        /*
        * Method gets the actual min, max limits in case of synchron movements.
        * Attention: Limits are dynamically calculated, ie can usually change every time
        */
        private void UpdateLimitsSyncMode()
        {
            StagePoint StagePointPos = _theStage.Current;
            StagePoint StagePointPosSecond = _theStageSecond.Current;
            int minX;
            int maxX;
            int minY;
            int maxY;

            int xResult=0;
            int yResult=0;
            int xResultRight=0;
            int yResultRight=0;

            // Sorts the two current X values, and below the two Y values, into the smaller and
            // larger one.
            if (StagePointPos.X > StagePointPosSecond.X)
            {
                minX = StagePointPosSecond.X;
                maxX = StagePointPos.X;
            }
            else
            {
                minX = StagePointPos.X;
                maxX = StagePointPosSecond.X;
            }

            if (StagePointPos.Y > StagePointPosSecond.Y)
            {
                minY = StagePointPosSecond.Y;
                maxY = StagePointPos.Y;
            }
            else
            {
                minY = StagePointPos.Y;
                maxY = StagePointPosSecond.Y;
            }

            // Example: first stage at (300,100), second at (200,150), first stage Max (1000,800):
            // minX 200, maxX 300, so xResultRight = 200 + (1000 - 300) = 900, and yResultRight =
            // 100 + (800 - 150) = 750.
            xResultRight = minX + (_theStage.Max.X - maxX);
            yResultRight = minY + (_theStage.Max.Y - maxY);
            // The cap uses the _max read before this call, because _max is only replaced further
            // down.
            if (xResultRight > _max.X)
            {
                xResultRight = _max.X;
            }
            if (yResultRight > _max.Y)
            {
                yResultRight = _max.Y;
            }

            // The lower limit is the first position minus the second, floored at 0: with the
            // numbers above, X gives 300 - 200 = 100 and Y gives 100 - 150 = -50, which becomes 0,
            // so the new limits are (100,0) to (900,750).
            xResult = StagePointPos.X - StagePointPosSecond.X;
            if (xResult < 0)
            {
                xResult = 0;
            }

            yResult = StagePointPos.Y - StagePointPosSecond.Y;
            if (yResult < 0)
            {
                yResult = 0;
            }

            // Both limits take their factors from the first stage's current position.
            _min = new StagePoint(xResult, yResult, StagePointPos.GetXFactor, StagePointPos.GetYFactor);
            _max = new StagePoint(xResultRight, yResultRight, StagePointPos.GetXFactor, StagePointPos.GetYFactor);


            ShowLimits();
        }

        /*
         * Method invalidates the panel.
         */
        private void ShowLimits()
        {
            StagePanel.Invalidate();
        }

        /// <summary>
        /// Exceptions are logged and swallowed, so a failed paint leaves a partly drawn panel
        /// instead of throwing out of the Paint event.
        /// </summary>
        private void DrawStagePanel(Graphics g)
        {
            try
            {
                g.Clear(StagePanel.BackColor);
                // The dashed border sits 2 px inside the panel, matching the 2 px offset and the
                // Width - 4 and Height - 4 span that ConvertPoint uses.
                g.DrawRectangle(P.BoarderPen, new Rectangle(2, 2, StagePanel.Width - 4, StagePanel.Height - 4));

                for (int i = 0; i < _StoredPoints.Length; ++i)
                {
                    // Converts to pixels first and then mirrors within the panel, which is the
                    // reverse of the order in StagePanel_MouseDown.
                    Point p = MapOrientation(ConvertPoint(_StoredPoints[i]));
                    // Only the slots that hold a stored position are drawn.
                    if (_IsPointStored[i])
                    {
                        // Labels are 1-based to match the counter's DataValue.
                        string number = (i + 1).ToString();
                        g.DrawEllipse(P.StoredPosPen, p.X - 6, p.Y - 6, 12, 12);
                        g.DrawString(number, P.StoredPosFont, P.StoredPosBrush, p.X - 2, p.Y - 5);
                    }
                }

                Point pCur = MapOrientation(ConvertPoint(_currentPos));
                // Draws the current position as a small cross, 5 px wide and tall.
                g.DrawLine(P.CurrentPosPen, pCur.X - 2, pCur.Y, pCur.X + 2, pCur.Y);
                g.DrawLine(P.CurrentPosPen, pCur.X, pCur.Y - 2, pCur.X, pCur.Y + 2);
            }
            catch (Exception e)
            {
                Global.Log.WriteLine(e, "catch Exception");
            }
        }

        /// <summary>
        /// Points view the same way the stage looks when it's on
        /// | x    x |
        /// |        |
        /// | stage  | x
        /// |        |  
        /// | x    x |
        /// Mathematically the origin is at the top left corner and the positions increase in X according
        /// the direction from left to right and increase in Y from top to bottom.
        /// The console position scheme is identical except that the the left top corner of the stage is not
        /// the limit to the top left corner.
        /// </summary>
        private Point ConvertPoint(StagePoint sp)
        {
            try
            {
                // A zero or negative span on either axis returns Point.Empty, (0,0), instead of
                // dividing by zero or inverting the axis.
                if (_max.X <= _min.X)
                {
                    return Point.Empty;
                }
                if (_max.Y <= _min.Y)
                {
                    return Point.Empty;
                }
                // Example: panel 321x225, limits (0,0) to (1000,800): scaleX = 317/1000 = 0.317
                // and scaleY = 221/800 = 0.27625, so stage point (500,400) gives 160.5 and 112.5,
                // which are truncated to pixel (160,112).
                float scaleX = (float)(StagePanel.Width - 4) / (float)(_max.X - _min.X);
                float scaleY = (float)(StagePanel.Height - 4) / (float)(_max.Y - _min.Y);
                float helpX = (((sp.X)-_min.X)*scaleX)+2;
                float helpY = (((sp.Y)-_min.Y)*scaleY)+2;
                return new Point((int)helpX, (int)helpY);
            }
            catch (Exception e)
            {
                Global.Log.WriteLine(e, "catch Exception");
                return Point.Empty;
            }
        }

        /// <summary>
        /// This method converts point to the stage coordinate.Before that it transforms the point to the 
        /// the stage point base which is the base set from the current stage position.It makes use of the proportion
        /// to make conversion.
        /// </summary>
        private StagePoint ConvertPoint(Point pos)
        {
            // Without a stage it returns (0,0) with unit factors, because GetNewPoint is not
            // available.
            if (_theStage == null)
            {
                return new StagePoint(0, 0, 1.0, 1.0);
            }

            try
            {
                if (_max.X <= _min.X)
                {
                    return _theStage.GetNewPoint(0, 0);
                }
                if (_max.Y <= _min.Y)
                {
                    return _theStage.GetNewPoint(0, 0);
                }
                // Example, with the numbers above: pixel (160,112) gives 158/317 ≈ 0.4984 and
                // 110/221 ≈ 0.4977, so x = 498 and y = 398; truncation in both directions makes
                // the round trip from (500,400) land slightly short.
                double Xproportion = (double)(pos.X - 2) / (double)(StagePanel.Width - 4);
                double Yproportion = (double)(pos.Y - 2) / (double)(StagePanel.Height - 4);
                int x = (int)((_max.X - _min.X) * Xproportion) + _min.X;
                int y = (int)((_max.Y - _min.Y) * Yproportion) + _min.Y;

                return _theStage.GetNewPoint(x, y);
            }
            catch (Exception e)
            {
                Global.Log.WriteLine(e, "catch Exception");
                return _theStage.GetNewPoint(0, 0);
            }
        }

        /// <summary>
        /// stageOrientation can have four different values either 
        /// 0- Regular
        /// 1- Flippes horizontally
        /// 2- Flipped horizontally and vertically
        /// 3- Flipped vertically.
        /// Based on that,corresponding changes are made to the console and the stage on the console.
        /// </summary>
        public StagePoint MapOrientation(StagePoint p)
        {
            int x, y;

            // _theStage must be set. Orientations 1 and 2 mirror X within the stage bounds: with
            // X1 = 100 and X2 = 900, p.X = 300 becomes 900 - (300 - 100) = 700.
            if (_theStage.StageOrientation == 1 || _theStage.StageOrientation == 2)
            {
                x = _theStage.Bounds.X2 - (p.X - _theStage.Bounds.X1);
            }
            else
            {
                x = p.X;
            }
            // Orientations 2 and 3 mirror Y in the same way; orientation 0 and any other value
            // leave the point unchanged.
            if (_theStage.StageOrientation == 3 || _theStage.StageOrientation == 2)
            {
                y = _theStage.Bounds.Y2 - (p.Y - _theStage.Bounds.Y1);
            }
            else
            {
                y = p.Y;
            }
            return _theStage.GetNewPoint(x, y);
        }

        /// <summary>
        /// It can be thought of a reverse function for the function "Map".It shifts to the coordinate space used by the embedded 
        /// to the coordinate space used by the pc,console and other applications.
        /// </summary>
        public Point MapOrientation(Point p)
        {
            if (_theStage == null)
            {
                return new Point(0, 0);
            }

            int x, y;

            // Mirrors within the panel size; since Width - (Width - x) = x, this mapping is its
            // own inverse. That is why clicks apply it before ConvertPoint and drawing applies it
            // after. Example: width 321, X 160 becomes 161.
            if (_theStage.StageOrientation == 1 || _theStage.StageOrientation == 2)
            {
                x = StagePanel.Bounds.Width - p.X;
            }
            else
            {
                x = p.X;
            }

            if (_theStage.StageOrientation == 3 || _theStage.StageOrientation == 2)
            {
                y = StagePanel.Bounds.Height - p.Y;
            }
            else
            {
                y = p.Y;
            }

            return new Point(x, y);
        }

        public void GoToSavedStagePos(StagePoint pos)
        {
	        // Needs both stages even when only the first one will move.
	        if(_theStage == null || _theStageSecond == null)
	        {
		        return; 
	        }
	        // (0,0) is the value GetStagePos returns for an out-of-range slot, so it is treated as
	        // no target.
	        if (pos.X == 0 && pos.Y == 0)
	        {
                return;
	        }

	        if(_theMicroscope.SelectedSyncModus == SyncModus.Both)
	        {
           	        // The second stage's target comes from _pStoredPultPosSecond, which the
           	        // GetStagePos call made just before sets in this same mode.
           	        _theStage.MoveToAsync(pos) ; 
		            _theStageSecond.MoveToAsync(_pStoredPultPosSecond) ;   
 	        }
	        else
	        {
		       _theStage.MoveToAsync(pos);
	        }
        }

        /*
         * Method gets step position data.
         */
        public StagePoint GetStagePos(int pos)
        {
            StagePoint point = new StagePoint(0, 0, 0.0, 0.0);

            // The slot number is 1-based; values outside 1 to the length of _StoredPointsSecond
            // return (0,0) with zero factors, which GoToSavedStagePos ignores.
            if (pos < 1 || pos > _StoredPointsSecond.Length)
            {
                return point;
            }

            if (_theMicroscope.SelectedSyncModus == SyncModus.Both)
            {
                _pStoredPultPosSecond = _StoredPointsSecond[pos - 1];
            }

            return _StoredPoints[pos - 1];
        }

        /*
         * Convert char to mode (Auto, Left, Right).
         */
        public SyncModus ConvertSavedStageSide(string side)
        {
            // Any other string, null included, leaves None, because the switch has no default.
            SyncModus sideMode = SyncModus.None;

            switch (side)
            {
                // The letters map to the opposite side's mode: "L" gives Right and "R" gives
                // Left.
                case "L":
                    sideMode = SyncModus.Right;
                    break;
                case "R":
                    sideMode = SyncModus.Left;
                    break;
                case "S":
                    sideMode = SyncModus.Both;
                    break;
            }

            return sideMode;
        }

        /// <summary>
        /// Overrides the designer's positions and sizes with fixed pixel values. The mapping reads
        /// StagePanel.Width and Height whenever it runs, so the new panel height changes the
        /// drawing scale with no other change.
        /// </summary>
        private void AllignControls()
        {
            XPositionLabel.Location = new Point(375, 34);
            YPositionLabel.Location = new Point(375, 64);
            labelHandwheelSpeed.Location = new Point(363, 125);
            labelHandwheelSpeed.Size = new Size(169, 32);
            labelHandwheelSpeed.TextAlign = ContentAlignment.TopCenter;
            SpeedCoarseButton.Location = new Point(361, 156);
            SpeedFineButton.Location = new Point(361, 220);
            GotoPositionButton.Location = new Point(260, 313);
            StorePositionButton.Location = new Point(356, 313);
            ResetLimitsButton.Location = new Point(452, 313);
            labelSelectedLimit.Location = new Point(15,295);
            StoredPositionControl.Location = new Point(8, 322);

            panel1.Size = new Size(520, 2);
            panel1.Location = new Point(10, 288);
            panel1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.LineBackColor;
            panel2.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.LineBackColor;
            panel2.Location = new Point(364, 114);
            panel2.Size = new Size(162, 2);

            bravozaPanel1.Location = new Point(11, 25);
            bravozaPanel1.Size = new Size(340, 243);

            StagePanel.Size = new Size(321, 225);
        }

        private void Instance_CultureChanged(object sender, EventArgs e)
        {
	        // Re-applies all texts, so the labels and buttons switch language while the control is
	        // shown.
	        SetLocalizedStrings();
        }

        private void Stage_PositionChanged(Unit unit, StagePoint newPos)
        {
            // Events that arrive while the control is not Activated are dropped, not queued;
            // UpdateData re-reads the position later.
            if (!Activated)
            {
                return;
            }

            if (InvokeSelf(new StagePosChanged(Stage_PositionChanged), new object[] { unit, newPos }))
            {
                return;
            }
            // Uses the position carried by the event instead of reading it from the stage again.
            _currentPos = newPos;
            ShowPosition();
        }

        private void Stage_LimitChanged(Unit unit, StageRectangle newLimit)
        {
            if (!Activated)
            {
                return;
            }

            if (InvokeSelf(new StageLimitChanged(Stage_LimitChanged), new object[] { unit, newLimit }))
            {
                return;
            }
            // The passed rectangle is not used; UpdateLimits reads Min and Max from the stage
            // again.
            UpdateLimits();
        }

        private void Stage_StepModeChanged(Unit unit, StepMode newStepMode)
        {
            if (!Activated)
            {
                return;
            }

            if (InvokeSelf(new StepModeChangedEventHandler(Stage_StepModeChanged), new object[] { unit, newStepMode }))
            {
                return;
            }
            _stepMode = newStepMode;
            ShowStepMode(newStepMode);

            if (_theSimultanfunction != null)
            {
                // Each step-mode change also pushes the microscope's selected sync mode to
                // ConfigureDecoders.
                _theSimultanfunction.ConfigureDecoders = _theMicroscope.SelectedSyncModus;
            }
        }

        void ZDriveSecond_LowerThresholdReached(Unit theUnit, int pos)
        {
            if (!Activated)
            {
                return;
            }

            if (InvokeSelf(new ControlChanged(ZDriveSecond_LowerThresholdReached), new object[] { theUnit, pos }))
            {
                return;
            }

            // Only a pos value of 1 sets the flag. Because LowerThresholdReached needs both flags,
            // the stages move only after the later of the two drives reports.
            if (pos == 1)
            {
                _lowerTresholdSecondReached = true;
                LowerThresholdReached();
            }
        }
        void ZDrive_LowerThresholdReached(Unit theUnit, int pos)
        {
            if (!Activated)
            {
                return;
            }

            if (InvokeSelf(new ControlChanged(ZDrive_LowerThresholdReached), new object[] { theUnit, pos }))
            {
                return;
            }

            // Same rule for the first drive: pos 1 sets its flag and triggers the combined check.
            if (pos == 1)
            {
                _lowerTresholdReached = true;
                LowerThresholdReached();
            }
        }

        /*
         * Method gets F1 / F2 key pressed event from the embedded.
         */
        private void FKeyEvent(Unit theUnit, string[] pos)
        {
            // The sync-mode filter runs before InvokeSelf, so F keys meant for another side are
            // ignored on the calling thread.
            if (_theMicroscope.SelectedSyncModus != _controlStageSide)
            {
                return;
            }

            if (InvokeSelf(new StageSavedPos(FKeyEvent), new object[] { theUnit, pos }))
            {
                return;
            }

            // With two entries the slot number is the second entry; with one entry it is the only
            // entry; other lengths do nothing. For example, "3" selects slot 3, which is element
            // 2. int.Parse throws on a non-numeric entry.
            if (pos.Length == 2)
            {
                // GetStagePos must run before GoToSavedStagePos, because in sync mode Both it sets
                // the second stage's target.
                StagePoint sp = GetStagePos(int.Parse(pos[1]));
                GoToSavedStagePos(sp);
            }

            if (pos.Length == 1)
            {
                StagePoint sp = GetStagePos(int.Parse(pos[0]));
                GoToSavedStagePos(sp);
            }
        }

        private void ResetLimitsButton_Click(object sender, System.EventArgs e)
        {
            if (_theStage == null)
            {
                return;
            }

            // delete saved positions 
            _StoredPoints = new StagePoint[6];
            _IsPointStored = new bool[6];
            // invalidate panel
            StagePanel.Invalidate();
        }

        private void StorePositionButton_Click(object sender, EventArgs e)
        {
		    if(Global.DemoMode)
		    {
			    return;
            }
            if (_theStage == null)
            {
                return;
            }
	
		// Reads both stages fresh, so the slot holds the positions at the moment of the click; if
		// a read fails, the previous value of that field is stored.
		UpdateCurrentPos();
		UpdateCurrentPosSecondStage() ;
		// The counter's value 1 writes element 0; both stages' positions go into the same slot
		// index.
		_StoredPointsSecond[StoredPositionControl.DataValue-1] = _currentPosSecond;
       		_StoredPoints[StoredPositionControl.DataValue-1] = _currentPos;
            	_IsPointStored[StoredPositionControl.DataValue-1] = true;

            	StagePanel.Invalidate();
        }

        private void GotoPositionButton_Click(object sender, EventArgs e)
        {
		    if(Global.DemoMode)
		    {
			    return;
            }
            if (_theStage == null)
            {
                return;
            }

            // The counter value is 1-based, so the slot index is DataValue - 1.
            int pos = StoredPositionControl.DataValue-1;

            if (!_IsPointStored[pos])
            {
                return;
            }

            if (pos < _StoredPoints.Length && pos < _StoredPointsSecond.Length)
            {
                // Copied into fields rather than locals, so a later LowerThresholdReached can move
                // to the same targets again.
                _pStagePosStored = _StoredPoints[pos];
                _pStagePosStoredSecond = _StoredPointsSecond[pos];
            }

            _newPos = ConvertPoint(_pStagePosStored);

            // Outside sync mode Both only the first stage moves; a CommunicationException is
            // logged and the click ends.
            if (_theMicroscope.SelectedSyncModus != SyncModus.Both)
            {
                try
                {
                    _theStage.MoveToAsync(_pStagePosStored);
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }
            else
            {
                try
                {
                    CalcFSCSyncModePos(_pStagePosStored);
                    _theStage.MoveToAsync(_pStagePosStored);
                    // The second stage moves to the position stored with the same slot.
                    _theStageSecond.MoveToAsync(_pStagePosStoredSecond);
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }
        }

        private void StagePanel_MouseDown(object sender, MouseEventArgs e)
        {
            if (Global.DemoMode)
            {
                return;
            }

            // Taps are also ignored while Helper.DisableStageMouseDown returns true.
            if (_theStage == null || Helper.DisableStageMouseDown())
            {
                return;
            }
            
            _newPos = new Point(e.X, e.Y);
            // Mirrors the tapped pixel back into unflipped panel space, then scales it to stage
            // units. With orientation 0 and the limits from the ConvertPoint example, a tap at
            // (160,112) targets (498,398).
            StagePoint newPoint = ConvertPoint(MapOrientation(_newPos));

            if (_theMicroscope.SelectedSyncModus != SyncModus.Both)
            {
                try
                {
                    _theStage.MoveToAsync(newPoint.X, newPoint.Y);
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }
            else
            {
                try
                {
                    // The second stage's target is computed from the current positions before
                    // either stage is told to move.
                    StagePoint newPoint2 = CalcFSCSyncModePos(newPoint);
                    _theStage.MoveToAsync(newPoint.X, newPoint.Y);
                    // The first stage moves even when no second stage exists.
                    if (_theStageSecond != null)
                    {
                        _theStageSecond.MoveToAsync(newPoint2.X, newPoint2.Y);
                    }
                }
                catch (CommunicationException ex)
                {
                    Global.Log.WriteLine(ex, "catch CommunicationException");
                }
            }
        }

        private StagePoint CalcFSCSyncModePos(StagePoint p)
        {
            if (_theStage == null || _theStageSecond == null)
            {
                return default(StagePoint);
            }

            StagePoint posMax = _theStageSecond.Max;
            StagePoint posMin = _theStageSecond.Min;
            StagePoint posLeft = _theStage.Current;
            StagePoint posRight = _theStageSecond.Current;
            // The second stage is moved by the opposite of the first stage's displacement.
            // Example: first stage at (400,300) with target (500,350) gives a difference of
            // (100,50); a second stage at (600,200) gets (500,150), and if its Min.Y is 200 the Y
            // value is clamped to 200.
            int Xdifference = p.X - posLeft.X;
            int Ydifference = p.Y - posLeft.Y;
            int newXPosRight = posRight.X - Xdifference;
            int newYPosRight = posRight.Y - Ydifference;
            if (newXPosRight > posMax.X) //Crop to the right stage limits
            {
                newXPosRight = posMax.X;
            }
            if (newYPosRight > posMax.Y) //Crop to the right stage limits
            {
                newYPosRight = posMax.Y;
            }
            if (newXPosRight < posMin.X) //Crop to the right stage limits
            {
                newXPosRight = posMin.X;
            }
            if (newYPosRight < posMin.Y) //Crop to the right stage limits
            {
                newYPosRight = posMin.Y;
            }
            // The returned point carries zero factors; callers use only its X and Y.
            StagePoint pos = new StagePoint(newXPosRight, newYPosRight,0.0,0.0);
            return pos;
        }

        private void SpeedCoarseButton_Click(object sender, EventArgs e)
        {
            // Writes the mode to the hardware and updates the buttons at once, without waiting for
            // the step-mode event.
            SetStepMode(StepMode.Coarse);
            ShowStepMode(StepMode.Coarse);
        }

        private void SpeedFineButton_Click(object sender, EventArgs e)
        {
            SetStepMode(StepMode.Fine);
            ShowStepMode(StepMode.Fine);
        }

        private void StoredPositionControl_DataValueChanged(object sender, EventArgs e)
        {
            // Wired to both the increase and decrease events, so any step of the counter clears
            // the overlay text.
            StoredPositionControl.DisplayOverlayText = "";
        }

		protected override void Dispose( bool disposing )
		{
			// Disposes only the container; the shared P resources are static and stay alive.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        /// <summary>
        /// Designer layout; AllignControls later replaces several of these positions and sizes when
        /// the old style is active.
        /// </summary>
        private void InitializeComponent()
        {
            this.XPositionLabel = new System.Windows.Forms.Label();
            this.YPositionLabel = new System.Windows.Forms.Label();
            this.StagePanel = new StageXYControl.PanelEx();
            this.labelHandwheelSpeed = new System.Windows.Forms.Label();
            this.SpeedCoarseButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.SpeedFineButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.StoredPositionControl = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelSelectedLimit = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.GotoPositionButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
            this.StorePositionButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
            this.ResetLimitsButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
            this.bravozaPanel1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAPanel();
            this.bravozaPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // XPositionLabel
            // 
            this.XPositionLabel.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.XPositionLabel.Location = new System.Drawing.Point(375, 48);
            this.XPositionLabel.Name = "XPositionLabel";
            this.XPositionLabel.Size = new System.Drawing.Size(152, 28);
            this.XPositionLabel.Text = "X: 00,000 mm";
            // 
            // YPositionLabel
            // 
            this.YPositionLabel.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.YPositionLabel.Location = new System.Drawing.Point(375, 74);
            this.YPositionLabel.Name = "YPositionLabel";
            this.YPositionLabel.Size = new System.Drawing.Size(152, 28);
            this.YPositionLabel.Text = "Y: 00,000 mm";
            // 
            // StagePanel
            // 
            this.StagePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.StagePanel.Location = new System.Drawing.Point(9, 9);
            this.StagePanel.Name = "StagePanel";
            this.StagePanel.Size = new System.Drawing.Size(321, 193);
            this.StagePanel.MouseDown += new System.Windows.Forms.MouseEventHandler(this.StagePanel_MouseDown);
            // 
            // labelHandwheelSpeed
            // 
            this.labelHandwheelSpeed.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelHandwheelSpeed.Location = new System.Drawing.Point(393, 127);
            this.labelHandwheelSpeed.Name = "labelHandwheelSpeed";
            this.labelHandwheelSpeed.Size = new System.Drawing.Size(120, 28);
            this.labelHandwheelSpeed.Text = "Handwheel";
            this.labelHandwheelSpeed.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // SpeedCoarseButton
            // 
            this.SpeedCoarseButton.AutoCheck = true;
            this.SpeedCoarseButton.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.SpeedCoarseButton.BlackSelectedBackground = false;
            this.SpeedCoarseButton.Blinking = false;
            this.SpeedCoarseButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.SpeedCoarseButton.Checked = false;
            this.SpeedCoarseButton.iLeftImageIndex = -1;
            this.SpeedCoarseButton.ImageIndex = -1;
            this.SpeedCoarseButton.ImageIndexDisabled = -1;
            this.SpeedCoarseButton.ImageIndexSelected = -1;
            this.SpeedCoarseButton.ImageList = null;
            this.SpeedCoarseButton.iRightImageIndex = -1;
            this.SpeedCoarseButton.Location = new System.Drawing.Point(363, 167);
            this.SpeedCoarseButton.Name = "SpeedCoarseButton";
            this.SpeedCoarseButton.Size = new System.Drawing.Size(169, 44);
            this.SpeedCoarseButton.TabIndex = 22;
            this.SpeedCoarseButton.Text = "Coarse";
            this.SpeedCoarseButton.Click += new System.EventHandler(this.SpeedCoarseButton_Click);
            // 
            // SpeedFineButton
            // 
            this.SpeedFineButton.AutoCheck = true;
            this.SpeedFineButton.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.SpeedFineButton.BlackSelectedBackground = false;
            this.SpeedFineButton.Blinking = false;
            this.SpeedFineButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.SpeedFineButton.Checked = false;
            this.SpeedFineButton.iLeftImageIndex = -1;
            this.SpeedFineButton.ImageIndex = -1;
            this.SpeedFineButton.ImageIndexDisabled = -1;
            this.SpeedFineButton.ImageIndexSelected = -1;
            this.SpeedFineButton.ImageList = null;
            this.SpeedFineButton.iRightImageIndex = -1;
            this.SpeedFineButton.Location = new System.Drawing.Point(363, 212);
            this.SpeedFineButton.Name = "SpeedFineButton";
            this.SpeedFineButton.Size = new System.Drawing.Size(169, 44);
            this.SpeedFineButton.TabIndex = 21;
            this.SpeedFineButton.Text = "Fine";
            this.SpeedFineButton.Click += new System.EventHandler(this.SpeedFineButton_Click);
            // 
            // StoredPositionControl
            // 
            this.StoredPositionControl.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.StoredPositionControl.CounterTickAccelerationEnable = false;
            this.StoredPositionControl.CounterTickAccelerationIncrease = 2;
            this.StoredPositionControl.CounterTickAccelerationMax = 255;
            this.StoredPositionControl.CounterTickAccelerationNoLinear = false;
            this.StoredPositionControl.CounterTickAccelerationThreshold = 4;
            this.StoredPositionControl.DataLargeStep = 10;
            this.StoredPositionControl.DataMax = 5;
            this.StoredPositionControl.DataMin = 1;
            this.StoredPositionControl.DataSmallStep = 1;
            this.StoredPositionControl.DataStepMode = VelmeTro.WinCE.QVGACompactGUI.eDataStepMode.Fine;
            this.StoredPositionControl.DataValue = 1;
            this.StoredPositionControl.DisplayOverlayText = "";
            this.StoredPositionControl.EnableDataStepModeSwitching = false;
            this.StoredPositionControl.Location = new System.Drawing.Point(8, 332);
            this.StoredPositionControl.Name = "StoredPositionControl";
            this.StoredPositionControl.Size = new System.Drawing.Size(208, 44);
            this.StoredPositionControl.TabIndex = 23;
            this.StoredPositionControl.Text = "bravozaCounterLargeButton1";
            this.StoredPositionControl.TimerInterval = 300;
            this.StoredPositionControl.Units = "";
            this.StoredPositionControl.UserImageIndex = -1;
            this.StoredPositionControl.DataValueDecreased += new System.EventHandler(this.StoredPositionControl_DataValueChanged);
            this.StoredPositionControl.DataValueIncreased += new System.EventHandler(this.StoredPositionControl_DataValueChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Black;
            this.panel1.Location = new System.Drawing.Point(11, 277);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(518, 2);
            // 
            // labelSelectedLimit
            // 
            this.labelSelectedLimit.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelSelectedLimit.Location = new System.Drawing.Point(15, 290);
            this.labelSelectedLimit.Name = "labelSelectedLimit";
            this.labelSelectedLimit.Size = new System.Drawing.Size(230, 28);
            this.labelSelectedLimit.Text = "Stored Positions";
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Black;
            this.panel2.Location = new System.Drawing.Point(366, 120);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(163, 2);
            // 
            // GotoPositionButton
            // 
            this.GotoPositionButton.AutoCheck = true;
            this.GotoPositionButton.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.GotoPositionButton.BlackSelectedBackground = false;
            this.GotoPositionButton.Blinking = false;
            this.GotoPositionButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.GotoPositionButton.Checked = false;
            this.GotoPositionButton.ImageIndex = -1;
            this.GotoPositionButton.ImageIndexDisabled = -1;
            this.GotoPositionButton.ImageIndexSelected = -1;
            this.GotoPositionButton.ImageList = null;
            this.GotoPositionButton.Location = new System.Drawing.Point(304, 324);
            this.GotoPositionButton.Name = "GotoPositionButton";
            this.GotoPositionButton.Size = new System.Drawing.Size(78, 60);
            this.GotoPositionButton.TabIndex = 33;
            this.GotoPositionButton.Text = "GoTo";
            this.GotoPositionButton.Click += new System.EventHandler(this.GotoPositionButton_Click);
            // 
            // StorePositionButton
            // 
            this.StorePositionButton.AutoCheck = true;
            this.StorePositionButton.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.StorePositionButton.BlackSelectedBackground = false;
            this.StorePositionButton.Blinking = false;
            this.StorePositionButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.StorePositionButton.Checked = false;
            this.StorePositionButton.ImageIndex = -1;
            this.StorePositionButton.ImageIndexDisabled = -1;
            this.StorePositionButton.ImageIndexSelected = -1;
            this.StorePositionButton.ImageList = null;
            this.StorePositionButton.Location = new System.Drawing.Point(379, 324);
            this.StorePositionButton.Name = "StorePositionButton";
            this.StorePositionButton.Size = new System.Drawing.Size(78, 60);
            this.StorePositionButton.TabIndex = 34;
            this.StorePositionButton.Text = "Store";
            this.StorePositionButton.Click += new System.EventHandler(this.StorePositionButton_Click);
            // 
            // ResetLimitsButton
            // 
            this.ResetLimitsButton.AutoCheck = true;
            this.ResetLimitsButton.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.ResetLimitsButton.BlackSelectedBackground = false;
            this.ResetLimitsButton.Blinking = false;
            this.ResetLimitsButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.ResetLimitsButton.Checked = false;
            this.ResetLimitsButton.ImageIndex = -1;
            this.ResetLimitsButton.ImageIndexDisabled = -1;
            this.ResetLimitsButton.ImageIndexSelected = -1;
            this.ResetLimitsButton.ImageList = null;
            this.ResetLimitsButton.Location = new System.Drawing.Point(454, 324);
            this.ResetLimitsButton.Name = "ResetLimitsButton";
            this.ResetLimitsButton.Size = new System.Drawing.Size(78, 60);
            this.ResetLimitsButton.TabIndex = 35;
            this.ResetLimitsButton.Text = "Reset. ";
            this.ResetLimitsButton.Click += new System.EventHandler(this.ResetLimitsButton_Click);
            // 
            // bravozaPanel1
            // 
            this.bravozaPanel1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.bravozaPanel1.Controls.Add(this.StagePanel);
            this.bravozaPanel1.ImageAlignment = VelmeTro.WinCE.QVGACompactGUI.eAlignment.Left;
            this.bravozaPanel1.ImageOrientation = VelmeTro.WinCE.QVGACompactGUI.eOrientation.Horizontal;
            this.bravozaPanel1.LargeRoundings = true;
            this.bravozaPanel1.Location = new System.Drawing.Point(11, 42);
            this.bravozaPanel1.Name = "bravozaPanel1";
            this.bravozaPanel1.NoOfPanelItems = 0;
            this.bravozaPanel1.Size = new System.Drawing.Size(340, 211);
            // 
            // StageXYControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.ResetLimitsButton);
            this.Controls.Add(this.bravozaPanel1);
            this.Controls.Add(this.StorePositionButton);
            this.Controls.Add(this.GotoPositionButton);
            this.Controls.Add(this.YPositionLabel);
            this.Controls.Add(this.XPositionLabel);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.labelSelectedLimit);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.StoredPositionControl);
            this.Controls.Add(this.labelHandwheelSpeed);
            this.Controls.Add(this.SpeedCoarseButton);
            this.Controls.Add(this.SpeedFineButton);
            this.Name = "StageXYControl";
            this.Size = new System.Drawing.Size(540, 392);
            this.bravozaPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Panel subclass that raises its own Painting event after the base OnPaint, which raises
        /// the standard Paint event the constructors subscribe to.
        /// </summary>
        private class PanelEx : Panel
        {
            public event PaintEventHandler Painting;
            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                if (Painting != null)
                {
                    Painting(this, e);
                }
            }
        }
    }
}
