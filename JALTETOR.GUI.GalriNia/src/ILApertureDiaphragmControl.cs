using System;
using System.Drawing;
using System.Reflection;
using System.Collections.Generic;
using System.Windows.Forms;

using VelmeTro;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.Embedded;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.Embedded.Hal;

namespace JALTETOR.GUI.GalriNia
{
	/// <summary>
	/// Dock widget that contains the controls to control the illumination filter wheel (IFW), external modules
	/// (ExM) or optic grid slider (OG).
	/// </summary>
	public partial class ILApertureDiaphragmControl : LASSubControlClass
	{
		private EHALMicroscope _theMicroscope;
		private IFW _theIFW;
		private FIM _theFIM;
		private EXM _theExM;
		private OpticGrid _theOpticGrid;
		private ContrastingMethods _theMethods;
		private ILTurret _theILTurret = null;
		private ILTurretCube _Cube = null;

        /// <summary>
        /// This list is filled by ReadIFWValues, which appends. Each call adds the descriptions
        /// again.
        /// </summary>
        private List<String> _IFWValues = new List<string>(); 

		#region Events
		/// <summary>
		/// Event which is raised if the user presses the back button or if the timer expired.
		/// </summary>
        public event EventHandler OnReturnFromExtended;

		/// <summary>
		/// Raises OnReturnFromExtended.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void BackButton_Click(object sender, EventArgs e)
		{
			if (OnReturnFromExtended!=null)
			{
                OnReturnFromExtended(this, null);
			}
		}
		#endregion

		#region Constructor
		public ILApertureDiaphragmControl()
		{
			InitializeComponent();
			// The old style needs other sizes and positions than those set in InitializeComponent,
			// so they are overridden after it.
			if (!CurrentStyleAssemblyName.IsNewStyle)
			{

				this.ModeToolbar.Size = new System.Drawing.Size(234, 70);
				this.IFWToolbar.Size = new System.Drawing.Size(247, 70);

				this.ModeToolbar.Location = new System.Drawing.Point(11, 20);
				this.IFWToolbar.Location = new System.Drawing.Point(297, 20);

				this.fimControl1.Location = new System.Drawing.Point(300, 29);
				this.CounterButton.Location = new System.Drawing.Point(305, 29);

				this.labelExtMode.Location = new System.Drawing.Point(321, -4);
				this.labelFCube.Location = new System.Drawing.Point(16, -4);			
			}
			// The mode label is sent behind the other controls, so where it overlaps the toolbars
			// or the counter they stay on top.
			labelExtMode.SendToBack();
		}

		#endregion

		#region BuildGUILayout
		/// <summary>
		/// Builds the GUI Layout. Should be called before calling ShowForm. Usually called
		/// right after object creation
		/// </summary>
		public override void BuildGUILayout()
		{
			// Components must be mapped before the images are added, the handlers subscribed and
			// the IFW values read, since all of these use the mapped fields.
			fimControl1.BuildGUILayout();
			// get components via Hal
			InternalMapMicroscopeComponents();

			// Add support for the new graphics
			Assembly theAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

			// Mode Toolbar
			ModeToolbar.SelectedButtonIndex = -1;
			
			// IFW-Toolbar
			IFWToolbar.ToolbarImageList.ImageSize = new Size(15, 15);
			// The image order sets the ImageIndex values used in ShowIFWToolbar: 0 red, 1 green, 2
			// blue.
			Image interim = new Bitmap(theAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".red.png"));
			IFWToolbar.ToolbarImageList.Images.Add(interim);
			interim = new Bitmap(theAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".green.png"));
			IFWToolbar.ToolbarImageList.Images.Add(interim);
			interim = new Bitmap(theAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".blue.png"));
			IFWToolbar.ToolbarImageList.Images.Add(interim);
			IFWToolbar.SelectedButtonIndex = -1;

			// Subscribe for model changes
			SubscribeEventhandlers();

            // Read IFW values
            ReadIFWValues();
		}
        #endregion
        #region Activate, UpdateData

        public override void Activate()
        {
            base.Activate();
            // The caption label shows the base class caption each time the panel is activated.
            labelFCube.Text = base.Caption;
        }
        /// <summary>
		/// If called it updates the whole panel because something inside the framework changed.
		/// </summary>
		public override void UpdateData()
		{
            // update data only in non-demo environment
            if (Global.DemoMode)
            {
                return;
            }
            BuildToolbar();

			// set GUI after switching from one controls to another controls
			if (_theFIM == null)
			{
                CounterButton.Hide();
                IFWToolbar.Hide();
				fimControl1.Hide();
				fimControl1.Deactivate();
				return;
			}
			int Mode = _theFIM.GetExtMode();

            // FIM1886
            if(_theOpticGrid != null && _theOpticGrid.GetOpticGridSlider() && Mode == 2) Mode = 3;
            //end FIM1886
            
            int pos;
			switch (Mode)
			{
				case 0:
					break;	
				case 1:		// IFW
					if (_theIFW != null)
					{
						try
						{
							pos = _theIFW.Current;
							UpdateIFWToolbar();
							ShowSelectedIFW(pos);
						}
						catch (CommunicationException ex)
						{
                        	Global.Log.WriteLine(ex, "catch CommunicationException");
						}
					}
					break;
				case 2:		//Exm
					if (_theExM != null)
					{
						try
						{
							ReadExMValues();
							pos = _theExM.Current;
							ShowSelectedExM(pos);
						}
						catch (CommunicationException ex)
						{
                        	Global.Log.WriteLine(ex, "catch CommunicationException");
						}
					}
					break;
				case 3:		// Optic Grid Slider
					if (_theOpticGrid != null)
					{
						try
						{
							ReadOpticGridValues();
							pos = _theOpticGrid.Current;
							ShowSelectedOpticGrid(pos);
						}
						catch (CommunicationException ex)
						{
                        	Global.Log.WriteLine(ex, "catch CommunicationException");
						}
					}
					break;
			}

			// show active mode
			ShowExtMode(Mode);
		}
        #endregion
        #region Map microscope components, SubscribeEventhandlers
        /// <summary>
		/// Queries the microscope for its components. For example IFW control.
		/// </summary>
		private void InternalMapMicroscopeComponents()
		{
			_theMicroscope = Global.theHAL.Microscope;			
			
			if (_theMicroscope != null)
			{
				_theIFW = _theMicroscope.IFW;
				_theFIM = _theMicroscope.FIM;
				_theExM = _theMicroscope.ExM;
				_theMethods = _theMicroscope.Methods;
				_theILTurret = _theMicroscope.ILTurret;
				_theOpticGrid = _theMicroscope.OpticGrid;
			}
		}

		/// <summary>
		/// Tells the microscope that those components are interested to changes inside the
		/// microscope.
		/// </summary>
		private void SubscribeEventhandlers()
		{
            // only in demo environment do not subscribe
            if (Global.DemoMode)
            {
                return;
            }
			if (_theMicroscope != null)
			{
				if (_theFIM != null)
				{
                    _theFIM.Subscribe(new ControlChanged(this.FIM_Changed));
				}
				if (_theIFW != null)
				{
                    _theIFW.Subscribe(new ControlChanged(this.IFW_Changed));
				}
				if (_theExM != null)
				{
                    _theExM.Subscribe(new ControlChanged(this.ExM_Changed));
				}
				if (_theMethods != null)
				{
                    _theMicroscope.SubscribeMethodsEvent(new ContrastingMethodChanged(this.ContrastMethod_Changed));
				}
				if (_theILTurret != null)
				{
                    _theILTurret.Subscribe(new ControlChanged(this.ILTurret_Changed));
                    _theILTurret.SubscribeConfigChanged(new ControlChanged(this.ILTurret_ConfigurationChanged));
				}
				if (_theOpticGrid != null)
				{
                    _theOpticGrid.Subscribe(new ControlChanged(this.OpticGrid_Changed));
				}
                if (_theOpticGrid != null)
                {
                    _theMicroscope.SubscribeOpticGridSliderChanged(new ControlChanged(this.OpticGridSlider_Changed));
                }
			}
		}
		#endregion

		#region Callbacks of Events for Model Changed
        private void FIM_Changed(Unit theUnit, int iValue)
        {
            // Hardware notifications are ignored while the panel is not activated.
            if(!this.Activated) return;
            // When InvokeSelf returns true, the call has been handed on for the UI thread and this
            // invocation stops. ContrastMethod_Changed does the same explicitly with Invoke.
            if (this.InvokeSelf(new ControlChanged(this.FIM_Changed), theUnit, iValue)) return;
            // Any FIM change shows FIM mode (0), whatever value was reported.
            ShowExtMode(0);
        }

        private void IFW_Changed(Unit theUnit, int iValue)
        {
            if(!this.Activated) return;
            if (this.InvokeSelf(new ControlChanged(this.IFW_Changed), theUnit, iValue)) return;
                // The colour buttons are rebuilt for the current cube before the reported position
                // is highlighted, since the highlight looks up button positions.
                ShowExtMode(1);
                UpdateIFWToolbar();
                ShowSelectedIFW(iValue);                
        }

        private void ExM_Changed(Unit theUnit, int iValue)
        {
            if (!this.Activated) return;
            if (this.InvokeSelf(new ControlChanged(this.ExM_Changed), theUnit, iValue)) return;
            ShowExtMode(2);
            ShowSelectedExM(iValue);
        }

        /// <summary>
        /// Event callback if optic grid should be changed
        /// </summary>
        /// <param name="theUnit"></param>
        /// <param name="iValue"></param>
        private void OpticGrid_Changed(Unit theUnit, int iValue)
        {
            if (!this.Activated) return;
            if (this.InvokeSelf(new ControlChanged(this.OpticGrid_Changed), theUnit, iValue)) return;
            ShowExtMode(3);
            ShowSelectedOpticGrid(iValue);
        }

        private void OpticGridSlider_Changed(Unit theUnit, int iValue)
        {
            if (!this.Activated) return;
            if (this.InvokeSelf(new ControlChanged(this.OpticGridSlider_Changed), theUnit, iValue)) return;
            // Whether the slider is fitted decides the SID button and the mode 2/3 mapping, so the
            // whole panel is rebuilt.
            this.UpdateData();
        }

        private void ILTurret_Changed(Unit theUnit, int selectedCube)
        {

            if (!this.Activated) return;
            if (this.InvokeSelf(new ControlChanged(this.ILTurret_Changed), theUnit, selectedCube)) return;
            // The cube's emission bands decide whether the IFW and ExM buttons exist, so the mode
            // toolbar is rebuilt before the colour buttons are set for the new cube.
            UpdateData();
            ShowIFWToolbar(selectedCube);
        }

        private void ILTurret_ConfigurationChanged(Unit theUnit, int nValue)
        {
            if (!this.Activated) return;
            if (this.InvokeSelf(new ControlChanged(this.ILTurret_ConfigurationChanged), theUnit, nValue)) return;
            UpdateData();
            // A configuration change may alter the bands of the current cube, so the colour
            // buttons are rebuilt for it.
            ShowIFWToolbar(_theILTurret.Current);
        }

        private void ContrastMethod_Changed(Unit theUnit, Method theMethod)
        {
			if (!this.Activated) return;
			if (this.InvokeRequired)
			{
                this.Invoke(new ContrastingMethodChanged(this.ContrastMethod_Changed), theUnit, theMethod);
				return;
			}

			// stop ExM/IFW,... if not DIC is selected
			if (theMethod != Method.IA)
			{
					DeactivateIFWEXM();
			}
        }
		#endregion

		#region Callbacks for toolbar
		/// <summary>
		/// Activates extended mode
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ModeToolbar_Click(object sender, System.EventArgs e)
		{
			try
			{
				// The switch is on the button's Position, which holds the mode number, not on the
				// button index.
				switch (ModeToolbar.Items[ModeToolbar.SelectedButtonIndex].Position)
				{
					case 0:
						if (_theFIM != null)
						{
							try
							{
								_theFIM.ActivateExtMode();
							}
							catch(CommunicationException ex)
							{
                        		Global.Log.WriteLine(ex, "catch CommunicationException");
							}
						}
						break;
					case 1:
						if (_theIFW != null)
						{
							try
							{
								_theIFW.ActivateExtMode();
							}
							catch(CommunicationException ex)
							{
                        		Global.Log.WriteLine(ex, "catch CommunicationException");
							}
						}
						break;
					case 2:
						if (_theExM!=null)
						{
							try
							{
								_theExM.ActivateExtMode();
							}
							catch(CommunicationException ex)
							{
                        		Global.Log.WriteLine(ex, "catch CommunicationException");
							}
						}
						break;
					case 3:
						if (_theOpticGrid != null)
						{
							try
							{
								_theOpticGrid.ActivateExtMode();
							}
							catch(CommunicationException ex)
							{
                        		Global.Log.WriteLine(ex, "catch CommunicationException");
							}
						}
						break;
				}
			}
			catch(CommunicationException ex)
			{
                Global.Log.WriteLine(ex, "catch CommunicationException");
				try
				{
					// After a failed switch, the toolbar is set back to the mode the FIM actually
					// reports.
					ShowExtMode(_theFIM.GetExtMode());
				}
				catch(CommunicationException)
				{
				}
			}
		}
		#endregion

		#region Timer Event
		/// <summary>
		/// Returns to the default control screen. 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
				// timer elapsed
                if (OnReturnFromExtended != null)
				{
                    OnReturnFromExtended(this, null);
				}
			// Disabling the timer here makes the return fire only once per ActivateTimer call.
			DeactivateTimer();
		}

		/// <summary>
		/// Activates timer which activates default GUI screen  after 4 seconds.
		/// </summary>
		public void ActivateTimer()
		{
			// The interval is 4000 ms, as set in InitializeComponent.
			timer1.Enabled = true;
		}

		/// <summary>
		/// Stops timer (call after stop of extended mode)
		/// </summary>
		public void DeactivateTimer()
		{
			timer1.Enabled = false;
		}

		/// <summary>
		/// Stops all modes (IFW, ExM, OpticGridSlide) and activates FIM mode.
		/// </summary>
        public void DeactivateIFWEXM()
        {
			try
			{
				if (_theFIM!=null)
				{
					_theFIM.ActivateExtMode();
				}
			}
			catch(CommunicationException ex)
			{
                Global.Log.WriteLine(ex, "catch CommunicationException");
			}

			if (OnReturnFromExtended!=null)
			{
                    OnReturnFromExtended(this, null);
			}
        }

        public void ActivateSelectedMode()
		{
				if (_theFIM!=null)
				{
					try
					{
						_theFIM.ActivateExtMode();
					}
					catch(CommunicationException ex)
					{
                        Global.Log.WriteLine(ex, "catch CommunicationException");
					}
				}
		}
		#endregion

		#region BuildToolbar
		/// <summary>
		/// Checks if a color cube is mounted which has emission bands for each available illumination color.
		/// The return value is true, if a color cube with emission bands is mounted.
		/// </summary>
		/// <returns></returns>
		public bool IsColorCubeSelected()
		{
			bool b_cubeValid = false;
			ILTurretCube	cube = null;
			string cubeEmmitterBands = "";
			try
			{
				int currentCube = _theILTurret.Current;
				// Turret positions are 1-based, and 0 or anything above the cube count means no
				// usable cube, so cube stays null. Position 1 maps to Cubes[0].
				if ((currentCube > 0) && (currentCube <= _theILTurret.Cubes.Count))
				{
					cube = _theILTurret.Cubes[currentCube-1];
				}
			}
			catch(CommunicationException ex)
			{
                Global.Log.WriteLine(ex, "catch CommunicationException");
				b_cubeValid = false;
			}

			// get emission bands for current cube only if cube is available
			if (cube != null)
			{
				try
				{
					cubeEmmitterBands = cube.EmmitterBands;
				}	
				catch(CommunicationException ex)
				{
                    Global.Log.WriteLine(ex, "catch CommunicationException");
					b_cubeValid = false;
				}
			}
			
			// check current cube only if communication with microscope was successful
			if ((cube != null) && (cubeEmmitterBands != "-"))
			{
				b_cubeValid = true;
			}
			return b_cubeValid;
		}

		/// <summary>
		/// Builds the toolbar which contains the buttons for "transmitted light".
		/// </summary>
		private void BuildToolbar()
		{
			this.fimControl1.Visible = false;
			this.labelExtMode.Text = "";

			// Zeroing the count removes all buttons, so the toolbar is rebuilt from scratch on
			// every UpdateData.
			ModeToolbar.NoOfButtons = 0;
			int i_FIM =0, i_IFW=0, i_EXM=0, i_OG=0;
			// build  buttons for available sliders
			if (_theFIM != null)
			{
				// The post-increment returns the old count as the new button's index. With FIM,
				// IFW and SID present, they get indices 0, 1 and 2.
				i_FIM = ModeToolbar.NoOfButtons++;
				ModeToolbar.Items[i_FIM].Text = "FIM";
				// Position stores the mode number, not the button index. FindButtonIndex and
				// ModeToolbar_Click rely on this, because buttons shift when a device is missing.
				ModeToolbar.Items[i_FIM].Position = 0;
			}
			if ((_theIFW != null) && (IsColorCubeSelected()))
			{
				i_IFW = ModeToolbar.NoOfButtons++;
				ModeToolbar.Items[i_IFW].Text = "IFW";
				ModeToolbar.Items[i_IFW].Position = 1;
			}
			if ((_theExM != null) && IsColorCubeSelected())
			{
				i_EXM = ModeToolbar.NoOfButtons++;
				ModeToolbar.Items[i_EXM].Text = "ExM";
				ModeToolbar.Items[i_EXM].Position = 2;
			}
			if ((_theOpticGrid != null)&&(_theOpticGrid.GetOpticGridSlider()))
			{
				i_OG = ModeToolbar.NoOfButtons++;
				ModeToolbar.Items[i_OG].Text = "SID";
				ModeToolbar.Items[i_OG].Position = 3;
			}
		}
		private void ShowExtMode(int mode)
		{
			// The selection is cleared first. If the mode has no button, FindButtonIndex returns
			// -1 and no button stays highlighted.
			ModeToolbar.SelectedButtonIndex = -1;
			ModeToolbar.SelectedButtonIndex = FindButtonIndex(mode);

            // All mode panels are hidden and the FIM control is deactivated, so that only the
            // panel of the requested mode is shown afterwards.
            CounterButton.Hide();
            IFWToolbar.Hide();
			fimControl1.Hide();
			fimControl1.Deactivate();
			Point pt = labelExtMode.Location;
			switch (mode)
			{
				case 0: // FIM
					this.labelExtMode.Text = "FIM";
					fimControl1.Show();
					fimControl1.Activate();
                    // The mode label follows whichever panel is visible and keeps its vertical
                    // position.
                    labelExtMode.Location = new Point(fimControl1.Location.X + 10, pt.Y);
					break;
                case 1: // IFW
                    this.labelExtMode.Text = "IFW";
                    IFWToolbar.Show();
                    labelExtMode.Location = new Point(IFWToolbar.Location.X + 6, pt.Y);
                    break;
                case 2: // EXM
					// Counter bounds are reloaded before the counter is shown, so its range
					// matches the ExM limits.
					ReadExMValues();
					this.labelExtMode.Text = "ExM";
                    CounterButton.Show();
                    labelExtMode.Location = new Point(CounterButton.Location.X + 5, pt.Y);
					break;
                case 3: // OG
					// This uses the same counter as ExM, so the bounds must be switched to the
					// optic grid limits.
					ReadOpticGridValues();					
					this.labelExtMode.Text = "SID";
                    CounterButton.Show();
                    labelExtMode.Location = new Point(CounterButton.Location.X + 6, pt.Y);
					break;
			}
		}

		private int FindButtonIndex(int mode)
		{
			for (int i = 0; i < ModeToolbar.NoOfButtons; i++)
			{
				if (ModeToolbar.Items[i].Position == mode)
				{
					return i;
				}
			}
			return -1;
		}
		#endregion

		#region IFW
		/// <summary>
		/// Activates the selected color within the IFW.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void IFWToolbar_Click(object sender, System.EventArgs e)
		{
			int index = IFWToolbar.SelectedButtonIndex;

			if (index > -1)
			{
				// select ifw
				if (_theIFW != null)
				{
					try
					{
						_theIFW.ActivateExtMode();
					}
					catch(CommunicationException ex)
					{
                        Global.Log.WriteLine(ex, "catch CommunicationException");
					}
				}
				// set new ifw postition
				int iNewValue = IFWToolbar.Items[index].Position;
				// Toolbar positions are 0-based and IFW positions are 1-based. For example, the
				// button with Position 1 sets IFW Current to 2.
				SetIFWState(iNewValue+1);
			}
		}

		/// <summary>
		/// Highlights the button which corresponds to the iCurPos.
		/// </summary>
		/// <param name="iCurPos">Current position of IFW</param>
		private void ShowSelectedIFW(int iCurPos)
		{
			int i;
			int iMax;
			
			iMax = _theIFW.Max;
			for (i=0; i<iMax;i++)
			{
				// The IFW can report more positions than there are colour buttons. Search stops at
				// the last button, so indexing never goes past Items.Count.
				if (IFWToolbar.Items.Count <= i)
				{
					return;
				}
				// This is the reverse of the mapping in IFWToolbar_Click. IFW position 3
				// highlights the button whose Position is 2.
				if (IFWToolbar.Items[i].Position == (iCurPos-1))
				{
					IFWToolbar.SelectedButtonIndex = i;
					// Setting i to iMax ends the loop at the first match.
					i = iMax;
				}
			}
		}

		/// <summary>
		/// Sets next color in emission band to the respective color component.
		/// E.g. IFW of cube has emission bands "BGR", then next emmition band "BGR" is sorted to  the
		/// toobar position 0 - position value 0, next position 1 - position value 1, etc.
		/// </summary>
		/// <param name="emmitterband">current emission band of color cube.</param>
		private void SetIFWToolbar(string emmitterband)
		{
			if (_theIFW == null) return;
			try
			{
				int i = 0;
				
				switch(emmitterband)
				{
					// Each description uses one button index in order. R, G and B get positions 0,
					// 1 and 2, so the IFW position is Position+1.
					case "BGR":
						foreach (string control in _theIFW.ControlDescriptions)
						{
							// find proper index of current control and set
							// appropriate index to the toolbar to make this color
							// traversable 
							if (control == "R")
							{
								IFWToolbar.Items[i].Position = 0;
							}
							if (control == "G")
							{
								IFWToolbar.Items[i].Position = 1;
							}
							if (control == "B")
							{
								IFWToolbar.Items[i].Position = 2;
							}
							i++;
						}
						break;
					// Only G and B descriptions take a button. G gets position 1 and B gets
					// position 2, so G is sent as IFW position 2.
					case "BG":
						// got through the list of known available IFW position
						// which are the red, blue and green ones". 
						foreach (string control in _theIFW.ControlDescriptions)
						{
							// find proper index of current control and set
							// appropriate index to the toolbar to make this color
							// traversable. Start with toolbar index 0, if blue is
							// detected, then set index to 1 for blue, etc. 
							if (control == "G")
							{
								IFWToolbar.Items[i].Position = 1;
								i++;
							}
							if (control == "B")
							{
								IFWToolbar.Items[i].Position = 2;
								i++;
							}
						}
						break;
					// Only R and G descriptions take a button. R gets position 0 and G gets
					// position 1.
					case "GR":
						foreach (string control in _theIFW.ControlDescriptions)
						{
							if (control == "R")
							{
								IFWToolbar.Items[i].Position = 0;
								i++;
							}
							if (control == "G")
							{
								IFWToolbar.Items[i].Position = 1;
								i++;
							}
						}
						break;
					// Other band strings leave the button positions unchanged.
					default:
						break;
				}
			}
			catch(CommunicationException ex)
			{
                Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

        private void ReadIFWValues()
        {
            int i = 0;
            int iMax = 0;

            if ((_theMicroscope != null) && (_theIFW != null))
            {
                iMax = _theIFW.ControlDescriptions.Count;
                for (i = 0; i < iMax; i++ )
                {
                    _IFWValues.Add(_theIFW.ControlDescriptions[i]);
                }
            }
        }


        /// <summary>
		/// Selects the position to select the respective available IFW color. Highlights 
		/// the button selected (e.g. if green is selected, all other buttons not highlighted) 
		/// </summary>
		/// <param name="iPos">Button to highlight in the range from 1 up to max positions.</param>
		private void SetIFWState(int iPos)
		{
			try
			{
				// Positions of 0 or below are ignored, because IFW positions start at 1.
				if ((iPos >0) && (_theMicroscope != null) && (_theIFW != null))
				{
					_theIFW.Current = iPos;
				}
			}
			catch(CommunicationException ex)
			{
                Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}
        /// <summary>
        /// Shows the IFW toolbar depending on emmitter bands
        /// </summary>
        /// <param name="turretPos"></param>
        private void ShowIFWToolbar(int turretPos)
        {
            // Turret position 0 means no cube, so the colour buttons are left as they are.
            if (turretPos == 0)
                return;
            try
            {
                if (turretPos > _theILTurret.Cubes.Count)
                    return;
                _Cube = _theILTurret.Cubes[turretPos - 1];
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
            string emmitterBand = null;
            try
            {
                emmitterBand = _Cube.EmmitterBands;
            }
            catch (CommunicationException ex)
            {
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
            switch (emmitterBand)
            {
                case "BGR":
                    // BGR uses three buttons with images red, green and blue.
                    IFWToolbar.NoOfButtons = 3;
                    IFWToolbar.Items[0].ImageIndex = 0;
                    IFWToolbar.Items[1].ImageIndex = 1;
                    IFWToolbar.Items[2].ImageIndex = 2;
                    break;
                case "BG":
                    // BG uses two buttons with images green and blue.
                    IFWToolbar.NoOfButtons = 2;
                    IFWToolbar.Items[0].ImageIndex = 1;
                    IFWToolbar.Items[1].ImageIndex = 2;
                    break;
                case "GR":
                    // GR uses two buttons with images red and green.
                    IFWToolbar.NoOfButtons = 2;
                    IFWToolbar.Items[0].ImageIndex = 0;
                    IFWToolbar.Items[1].ImageIndex = 1;
                    break;
                // For any other band string, the button count and images stay unchanged.
                default:
                    break;
            }
            SetIFWToolbar(emmitterBand);
        }



        /// <summary>
		/// Updates IFW-Toolbar depending on the selected filter cube.
		/// </summary>
		private void UpdateIFWToolbar()
		{
			// set toolbar depending on current cube which
			if (_theILTurret!=null)
			{
				try
				{
                    ShowIFWToolbar(_theILTurret.Current);
               }
				catch(CommunicationException ex)
				{
                    Global.Log.WriteLine(ex, "catch CommunicationException");
				}
			}
		}
		#endregion

		#region ExM/OG 
		/// <summary>
		/// Callback from counter button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CounterButton_DataValueIncreased(object sender, EventArgs e)
		{
			if (_theFIM==null)
			{
				return;
			}

			// If the FIM is not in mode 2, ExM is activated first, or the optic grid when there is
			// no ExM, before the new value is sent.
			if (_theFIM.GetExtMode() != 2)
			{
				try
				{
					if (_theExM != null)
					{
						_theExM.ActivateExtMode();
					}
					else if (_theOpticGrid != null)
					{
						_theOpticGrid.ActivateExtMode();
					}
				}
				catch(CommunicationException ex)
				{
                    Global.Log.WriteLine(ex, "catch CommunicationException");
				}
			}

			// When both ExM and optic grid are fitted, both get the counter value.
			if (_theExM != null)
			{
				SetExMValue(this.CounterButton.DataValue);
			}
			if (_theOpticGrid != null)
			{
				SetOpticGridValue(this.CounterButton.DataValue);
			}
		}

		/// <summary>
		/// Callback from counter button
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CounterButton_DataValueDecreased(object sender, EventArgs e)
		{

			if (_theFIM==null)
			{
				return;
			}

			// This follows the same order as the increase handler: the mode is activated first,
			// then the value is sent.
			if (_theFIM.GetExtMode() != 2)
			{
				try
				{
					if (_theExM != null)
					{
						_theExM.ActivateExtMode();
					}
					else if (_theOpticGrid != null)
					{
						_theOpticGrid.ActivateExtMode();
					}
				}
				catch(CommunicationException ex)
				{
                    Global.Log.WriteLine(ex, "catch CommunicationException");
				}
			}

			if (_theExM != null)
			{
				SetExMValue(this.CounterButton.DataValue);
			}
			if (_theOpticGrid != null)
			{
				SetOpticGridValue(this.CounterButton.DataValue);
			}
		}

		/// <summary>
		/// Sets new value for ExM via miscroscope.
		/// </summary>
		/// <param name="iNewValue">New value for ExM.</param>
		private void SetExMValue(int iNewValue)
		{
			try
			{
				if ((_theMicroscope!=null)&&(_theExM != null))
				{
					_theExM.Current = iNewValue;
				}
			}
			catch(CommunicationException ex)
			{
                Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}
		
		/// <summary>
		/// Shows the current ExM value on the counterbutton.
		/// </summary>
		/// <param name="iCur"></param>
		private void ShowSelectedExM(int iCur)
		{
			this.CounterButton.DataValue = iCur;
		}

		/// <summary>
		/// Sets bounding for counter button according to ExM bounding.
		/// </summary>
		private void ReadExMValues()
		{
			if (_theExM != null)
			{
				try
				{
					// Min and Max are copied to the counter so the user cannot step outside the
					// ExM range.
					this.CounterButton.DataMin = _theExM.Min;
					this.CounterButton.DataMax = _theExM.Max;
				}
				catch(CommunicationException ex)
				{
                    Global.Log.WriteLine(ex, "catch CommunicationException");
				}
			}
		}

		/// <summary>
		/// Shows the current OpticGrid value on the counterbutton.
		/// </summary>
		/// <param name="iCur"></param>
		private void ShowSelectedOpticGrid(int iCur)
		{
			this.CounterButton.DataValue = iCur;
		}

		/// <summary>
		/// Sets bounding for counter button according bounding of optic grid.
		/// </summary>
		private void ReadOpticGridValues()
		{
			if (_theOpticGrid != null)
			{
				try
				{
					// The counter is shared with ExM, so these bounds replace the ExM bounds while
					// SID is shown.
					this.CounterButton.DataMin = _theOpticGrid.Min;
					this.CounterButton.DataMax = _theOpticGrid.Max;
				}
				catch(CommunicationException ex)
				{
                    Global.Log.WriteLine(ex, "catch CommunicationException");
				}
			}
		}

		/// <summary>
		/// Sets a new value for the optic grid slider.
		/// </summary>
		/// <param name="iNewValue">New value for OpticGrid.</param>
		private void SetOpticGridValue(int iNewValue)
		{
			try
			{
				if ((_theMicroscope!=null)&&(_theOpticGrid != null))
				{
					_theOpticGrid.Current = iNewValue;
				}
			}
			catch(CommunicationException ex)
			{
                Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}
		#endregion
	}
}
