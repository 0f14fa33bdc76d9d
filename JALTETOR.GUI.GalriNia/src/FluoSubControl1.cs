using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro.Embedded;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;

namespace JALTETOR.GUI.GalriNia
{
	/// <summary>
	/// UserControl for Fluo Filtercubes toolbar on Contrast tab
	/// </summary>
	public class FluoSubControl1 : LASSubControlClass
	{

		#region Attributes

		private VelmeTro.Embedded.Hal.EHALMicroscope _theMicroscope;
		/// <summary>
		/// ILTurret servo interface, will be NULL if device not available/active
		/// </summary>
		private VelmeTro.Embedded.ILTurret _theILTurret;
		/// <summary>
		/// Contrast Method interface
		/// </summary>
		private VelmeTro.Embedded.ContrastingMethods _theCM;

		/// <summary>
		/// flag to switch between partial and full Fcubeseted
		/// </summary>
		private bool _bCSBar;
		/// <summary>
		/// flag so that first time button are updated all of them
		/// </summary>
		private bool _bFirsttime = true;
		private System.Windows.Forms.Label label1;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton bravozaTinyButton1;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton bravozaTinyButton2;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton bravozaTinyButton3;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton bravozaTinyButton4;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton bravozaTinyButton5;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton bravozaTinyButton6;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton bravozaTinyButton7;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton bravozaTinyButton8;
		/// <summary>
		/// Container for components added in design time
		/// </summary>
		private System.ComponentModel.IContainer components;

		private string _sTextFCube = "";

		/// <summary>
		/// FCubeSelected event delegate
		/// </summary>
		public delegate void FCubeSelected(Object sender, string sFCube);

		/// <summary>
		/// Return from extended event
		/// </summary>
		public event EventHandler ReturnFromExtended;

		#endregion


		#region Public methods

		/// <summary>
		/// Constructor
		/// </summary>
		public FluoSubControl1() : base()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}


		/// <summary>
		/// Initialize all class members
		/// </summary>
		public override void BuildGUILayout()
		{
			//
			// provide access to ILTurret and Contrast Method interfaces
			//
			InternalMapMicroscopeComponents();

			/// now check if ILTurret device is active
			if (_theILTurret != null)
			{
				AdjustFCubeToolbarPosition();

				// subscribe to event driven updates
				SubscribeEventhandlers();

				// set all buttons enable/disable depending of motorization
				if (_theILTurret.Motorization != HardwareModel.MotorizationType.Motorized)
				{
					// A turret that is not motorised cannot be moved from here, so its buttons
					// only show the cubes.
					foreach (System.Windows.Forms.Control control in Controls)
					{
						if ( control.Name.Contains("bravozaTinyButton") )
						{
							BRAVOZATinyButton button = (BRAVOZATinyButton) control;
							button.Enabled = false;
						}
					}
				}
			}
			else
			{
				//
				// ILTurret not available/active, don't accept any input and make subcontrol invisible
				//
				Visible = false;

				label1.Visible = false;
				bravozaTinyButton1.Visible = false;
				bravozaTinyButton2.Visible = false;
				bravozaTinyButton3.Visible = false;
				bravozaTinyButton4.Visible = false;
				bravozaTinyButton5.Visible = false;
				bravozaTinyButton6.Visible = false;
				bravozaTinyButton7.Visible = false;
				bravozaTinyButton8.Visible = false;
			}

			// load localized strings
			LoadLocalizedStrings();
			// set localized strings
			this.SetLocalizedStrings();
		}


		/// <summary>
		/// Refresh the GUI.
		/// </summary>
		public override void UpdateData()
		{
			/// for DEMO mode no update is needed
			if (Global.DemoMode)
			{
				// Demo mode never touches hardware, and the toolbar keeps its designer contents.
				return;
			}

			// Stop if microscope is not available (yet)
			if (null == _theMicroscope)
			{
				return;
			}

			// stop if ILTurret is not available (in service mode)
			if (null == _theILTurret)
			{
				return;
			}

			try
			{
				// update Fcube Toolbar visibility depending on contrast method
				UpdateFCToolbar(_bFirsttime);
				// The first-time flag is cleared only after a full update. If UpdateFCToolbar
				// throws, the next call forces both bars to be rebuilt again.
				_bFirsttime = false;

			}
			catch (CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
			}
		}


		#endregion


		#region Private methods

		/// <summary>
		/// Get microscope components.
		/// </summary>
		private void InternalMapMicroscopeComponents()
		{
			/// for DEMO mode no components are needed
			if (Global.DemoMode)
			{
				return;
			}

			_theMicroscope = Global.theHAL.Microscope;
			if (null != _theMicroscope)
			{
				_theILTurret = _theMicroscope.ILTurret;
				_theCM = _theMicroscope.Methods;
			}
		}


		/// <summary>
		/// Subscribe to event handler of microscope.
		/// </summary>
		private void SubscribeEventhandlers()
		{
			/// for DEMO mode no events needed
			if (Global.DemoMode)
			{
				// In demo mode only the culture event is needed, because there is no microscope to
				// subscribe to.
				ResourceManager.Instance.CultureChanged +=   new EventHandler(Instance_CultureChanged);
				return;
			}

			ResourceManager.Instance.CultureChanged +=   new EventHandler(Instance_CultureChanged);
			if (null != _theMicroscope)
			{
				//
				// Subscribe to ILTurret Current value and Config changed event
				//
				if (null != _theILTurret)
				{
					// These subscriptions are made only when the turret exists, so the callbacks
					// can use _theILTurret without a null check. The same holds for _theCM and the
					// method event.
					_theMicroscope.SubscribeILTurretControlEvent(
						new HardwareModel.ControlChanged(OnControlILTurretChanged));

					_theMicroscope.SubscribeILTurretConfigChangedEvent(
						new HardwareModel.ControlChanged(OnConfigILTurretChanged));
				}

				//
				// Subscribe to Contrast Method Changed event
				//
				if ( null != _theCM )
				{
					_theMicroscope.SubscribeMethodsEvent(
						new HardwareModel.ContrastingMethodChanged(ContrastingMethod_Changed));
				}
			}
		}

		/// <summary>
		/// Set localized strings
		/// </summary>
		private void SetLocalizedStrings()
		{
			label1.Text     = this._sTextFCube;
		}

		/// <summary>
		/// Load localized strings
		/// </summary>
		private void LoadLocalizedStrings()
		{
			this._sTextFCube     = ResourceManager.Instance.GetString("TabPage2_Subcontrol1_LabelFiltercubes");
		}

		
		# region Filtercube Toolbar

		/// <summary>
		/// List initially only fluorescence filtercubes.
		/// </summary>
		private void ShowFCubeFluoToolbar()
		{
			if ( Global.DemoMode )
			{
				// In demo mode only the header is shown, and the designer button texts stay as
				// they are.
				this.label1.Visible = true;
				return;
			}
			string sTirf = "";

			// initialy make the header label invisible
			label1.Visible = false;
			if ( null == _theILTurret )
			{
				return;
			}
			try
			{
				foreach (System.Windows.Forms.Control control in Controls)
				{
					// The old highlight is cleared before slots are reassigned, because a checked
					// button may get a different cube. ShowSelectedFCube sets the highlight again
					// afterwards.
					if ( control.Name.Contains("bravozaTinyButton") )
					{
						BRAVOZATinyButton button = (BRAVOZATinyButton) control;
						button.Checked = false;
					}
				}

				//
				// Iterate through all available ILTurret positions
				//
				int iFilterPos = 0;
				int iCubeCount = _theILTurret.Cubes.Count;
				int iValidFCubeCounter = GetNumberOfValidFluoCubes();
				if (iCubeCount > 0)
				{
					// hide all the buttons we don't need anymore
					for (int i = iValidFCubeCounter + 1; i <= 8; i++)
					{
						foreach (System.Windows.Forms.Control control in Controls)
						{		
							// Substring matching on "bravozaTinyButton" + i picks out one button only
							// while no button number has another as its prefix. That holds for
							// 1..8; a tenth button would also match i = 1.
							if ( control.Name.Contains("bravozaTinyButton" + i) )
							{  
								control.Visible = false;
							}
						}
					}

					// n is the next free button slot and pos is the 0-based turret index. For
					// example, if only Cubes[1] and Cubes[4] are fluo cubes, button 1 gets
					// Position 2, button 2 gets Position 5, and buttons 3..8 are hidden.
					int n = 1;
					for (int pos = 0; pos < iCubeCount; pos++)
					{
						ILTurretCube theCube = _theILTurret.Cubes[pos];

						// sTirf is read only on a DMI6000 motorised stand. On other stands it
						// stays "" and no cube is excluded for the scanner flag.
						if ( this._theMicroscope.Microscope.StandType == StandType.DMI6000_Motorized )
						{
							sTirf = theCube.CubeTirfScanner;
						}

						//
						// Special hack: use only Fluo Filtercubes
						//
						if ( (null != theCube.Methods.Find(HardwareModel.Method.Fluo)) && 
							(sTirf != "S" ) )
						{
							// This caps the slots at the count taken above. If the turret reports
							// more fluo cubes now than at that count, the extra cubes get no
							// button.
							if (iFilterPos < iValidFCubeCounter)
							{
								foreach (System.Windows.Forms.Control control in Controls)
								{		
									if ( control.Name.Contains("bravozaTinyButton" + n) )
									{
										control.Text = theCube.Name;
										BRAVOZATinyButton button = (BRAVOZATinyButton) control;	
										button.Position = pos+1;

										// make TinyButtons visible if not already visible
										button.Visible = true;

										/// show the RGB line if the stand is no DMI8 and the cube has emitter bands
										if (_theMicroscope.Microscope.StandType != StandType.DMI8_M
											&& theCube.EmmitterBands != "-")
										{
											// EnableRGBLine is only ever set true here. It is
											// cleared again by ShowRGBLine's else branch.
											button.EnableRGBLine = true;
										}
									}
								}

								/// next button
								n++;
							}

							iFilterPos ++;

						}
					}
					// make label visible if not already visible
					label1.Visible = (GetNumberOfValidFluoCubes() > 0) ? true : false; 
				}
			}
			catch (CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
			}
		}

		/// <summary>
		/// Analyses if RGB/CMY Line should be shown and adjust TinyButtons accordingly
		/// </summary>
		private void ShowRGBLine()
		{
			/// check if current contrast method is none of the combined methods
			if (	(null != _theCM) 
				 && (_theCM.Current != HardwareModel.Method.IC)
				 && (_theCM.Current != HardwareModel.Method.FluoIC)
				 && (_theCM.Current != HardwareModel.Method.TL_DIC)
				 && (_theCM.Current != HardwareModel.Method.DenseFluo)
				 && (_theILTurret.Motorization == HardwareModel.MotorizationType.Motorized))
			{
				// For a non-combined method the whole fluo bar is rebuilt on every update. That
				// rebuild is also where each button's RGB line is switched on.
				this.ShowFCubeFluoToolbar();
			}
			else
			{
				/// Disable any RGB line
				foreach (System.Windows.Forms.Control control in Controls)
				{		
					if ( control.Name.Contains("bravozaTinyButton") )
					{
						BRAVOZATinyButton button = (BRAVOZATinyButton) control;						
						// For combined methods, or a software-motorised turret, every RGB line is
						// turned off. Cube names and positions stay as they are.
						button.EnableRGBLine = false;
					}
				}
			}
		}


		/// <summary>
		/// List all filtercubes in a toolbar
		/// Buttons not needed are hidden, the others get the cube name and position
		/// </summary>
		private void ShowFCubeAllToolbar()
		{
			if ( null == _theILTurret )
			{
				return;
			}
			try
			{
				foreach ( System.Windows.Forms.Control control in Controls )
				{
					if ( control.Name.Contains( "bravozaTinyButton" ) )
					{
						BRAVOZATinyButton button = (BRAVOZATinyButton) control;
						button.Checked = false;
					}
				}

				//
				// Iterate through all available ILTurret positions
				//
				int pos = 1;
				int iCubeCount = _theILTurret.Cubes.Count;
				if ( iCubeCount > 0 )
				{  
					// hide all the buttons we don't need anymore
					for(int i=GetNumberOfValidCubes()+1;i<=8;i++)
					{
						foreach (System.Windows.Forms.Control control in Controls)
						{		
							if ( control.Name.Contains("bravozaTinyButton" + i) )
							{  
								control.Visible = false;
							}		
						}
					}

					string sTirf = "";

					for ( int i = 0; i < iCubeCount; i++ )
					{
						ILTurretCube theCube = _theILTurret.Cubes[i];

						if ( this._theMicroscope.Microscope.StandType == StandType.DMI6000_Motorized )
						{
							sTirf = theCube.CubeTirfScanner;
						}
						// A cube named "-" or "" counts as an empty slot and gets no button. This
						// rule must match GetNumberOfValidCubes, which uses the same rule to hide
						// the surplus buttons.
						if ( ("-" != theCube.Name) && ("" != theCube.Name) && (sTirf != "S") )
						{
							foreach ( System.Windows.Forms.Control control in Controls )
							{		
								//// fill all the buttons which are maintained for words writing
								if ( control.Name.Contains("bravozaTinyButton" + pos) )
								{
									control.Text = theCube.Name;
									BRAVOZATinyButton button = (BRAVOZATinyButton) control;	
									button.Position		 = i+1;
																						
									// make TinyButtons visible if not already visible
									button.Visible = true;
									// The slot advances only when a button named for it exists.
									// Once all 8 slots are used, further cubes are skipped.
									pos++;
								}
							}
						}
					}
				}
			}
			catch (CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
			}
		}

		/// <summary>
		/// Get number of valid fluorescence cubes
		/// </summary>
		/// <returns>number of valid fluorescence cubes</returns>
		private int GetNumberOfValidFluoCubes()
		{
			if ( null == _theILTurret )
			{
				return 0;
			}
			string sTirf = "";
			int numberOfvalidCubes = 0;
			try
			{
				int iCubeCount = _theILTurret.Cubes.Count;
				for( int i = 0; i < iCubeCount; i++ )
				{
					ILTurretCube theCube = _theILTurret.Cubes[i];
					if(theCube != null)
					{
						if ( this._theMicroscope.Microscope.StandType == StandType.DMI6000_Motorized )
						{
							sTirf = theCube.CubeTirfScanner;
						}
						if ( (null != theCube.Methods.Find( HardwareModel.Method.Fluo) ) && (sTirf != "S" ) )
						{
							numberOfvalidCubes += 1;
						}
					}
					
				}
				return numberOfvalidCubes;	
			}
			catch (CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
				// A read failure counts as no fluo cubes, so the fluo bar then hides all its
				// buttons.
				return 0;
			}
		}

		/// <summary>
		/// Get number of valid cubes
		/// </summary>
		/// <returns>number of valid cubes</returns>
		private int GetNumberOfValidCubes()
		{
			if ( null == _theILTurret )
			{
				return 0;
			}
			string sTirf = "";
			int numberOfvalidCubes=0;
			int iCubeCount = _theILTurret.Cubes.Count;
			try
			{
				for(int i=0;i<iCubeCount;i++)
				{
					if ( this._theMicroscope.Microscope.StandType == StandType.DMI6000_Motorized )
					{
						sTirf = this._theILTurret.Cubes[i].CubeTirfScanner;
					}
					// This uses the same validity rule as ShowFCubeAllToolbar. If the two differ,
					// buttons are hidden or highlighted out of step.
					if ( (this._theILTurret.Cubes[i].Name != "-") && (this._theILTurret.Cubes[i].Name!="") && (sTirf != "S" ) )
					{
						numberOfvalidCubes+=1;
					}
					
				}
			}
			catch (CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
			}

			// On a CommunicationException the count reached so far is returned, not 0.
			return numberOfvalidCubes;	
		}

		/// <summary>
		/// Adjust FCubeToolbar to number of FCubes
		/// </summary>
		private void AdjustFCubeToolbarPosition()
		{
			if ( null == _theILTurret )
			{
				return;
			}

			int iCubeCount = _theILTurret.Cubes.Count;

		}

		/// <summary>
		/// Updates the toolbar - either shows all available FCubes or only FCubes related to an FLUO Method 
		/// </summary>
		private void UpdateFCToolbar(bool bfirstTime)
		{
			try
			{
				if (_theCM != null)
				{
					// Any turret that is not motorised always gets the all-cubes bar, because its
					// buttons are disabled and only show the cubes.
					if ( _theCM.Current == HardwareModel.Method.IC || 
						 _theILTurret.Motorization != HardwareModel.MotorizationType.Motorized)
					{
						// show every Cube if the ContrastMethod 'IC' is active
						if (!_bCSBar || bfirstTime)
						{
							ShowFCubeAllToolbar();
							_bCSBar = true;
						}
					}
					else 
					{
						// update the fluo bar!
						// only show the filter cubes for the current active method if necessary
						if (_bCSBar || bfirstTime)
						{	
							ShowFCubeFluoToolbar();
							_bCSBar = false;
						}
					}
				}

				if (_theILTurret != null)
				{
					// analyses if RGB line has to be shown and adjust TinyButtons accordingly
					ShowRGBLine();

					// show current cube
					ShowSelectedFCube(_theILTurret.Current);
				}

			}
			catch (CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
			}
		}



		/// <summary>
		/// Determines if method is a fluorescence method
		/// </summary>
		/// <param name="theMethod">method</param>
		/// <returns>is fluorescence</returns>
		private static bool IsFluoMethod(HardwareModel.Method theMethod)
		{
			// IC and the combined fluo methods count as fluorescence here. With one of them
			// active, a click moves the turret without changing the method.
			switch (theMethod)
			{
				case HardwareModel.Method.IC:
				case HardwareModel.Method.FluoIC:
				case HardwareModel.Method.DenseFluo:
				case HardwareModel.Method.Fluo:
					return true;
			}

			return false;
		}

		/// <summary>
		/// Adjust the new filtercube
		/// </summary>
		/// <param name="iNewPos">new filtercube position</param>
		private void SetFCube(int iNewPos)
		{
			try
			{
				// A position of 0 or less is ignored, and only a motorised turret is moved.
				if ( (_theMicroscope != null) && (iNewPos > 0) && (_theILTurret != null) )
				{
					if ( _theILTurret.Motorization == HardwareModel.MotorizationType.Motorized )
					{
						// adjusting filter
						_theILTurret.Current = iNewPos;
					}
				}
			}
			catch (CommunicationException ce)
			{
				// set last position
				Global.Log.WriteLine(ce, "catch Exception");
				try
				{ 
					// After a failed move, the button of the position the turret reports is
					// highlighted again. If that read fails as well, the inner catch leaves no
					// button checked.
					ShowSelectedFCube(_theILTurret.Current);
				}
				catch
				{
					// don't show any position
					foreach ( System.Windows.Forms.Control control in Controls )
					{
						if ( control.Name.Contains( "bravozaTinyButton" ) )
						{
							BRAVOZATinyButton button = (BRAVOZATinyButton) control;
							button.Checked = false;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Sets Cube in Switching mode (only POSITION WORD!)
		/// </summary>
		/// <param name="iNewPos">new filtercube position</param>
		private void SetAimedFCube(int iNewPos)
		{
			try
			{
				if ( (_theMicroscope != null) && (iNewPos > 0) && (_theILTurret != null) )
				{
					if ( _theILTurret.Motorization == HardwareModel.MotorizationType.Motorized )
					{
						_theILTurret.SetAimedPos(iNewPos);
						// The method is switched right after the aimed position is set. The aim
						// call alone does not change the contrast method here.
						_theCM.Current = HardwareModel.Method.Fluo;
					}
				}
			}
			catch (CommunicationException ce)
			{

				Global.Log.WriteLine(ce, "catch Exception");
				foreach ( System.Windows.Forms.Control control in Controls )
				{
					/// if control name has 'bravozaTinyButton' in it we have a CSButton
					if ( control.Name.Contains( "bravozaTinyButton" ) )
					{
						BRAVOZATinyButton button = (BRAVOZATinyButton) control;
						button.Checked = false;
					}
				}
			}
		}




		/// <summary>
		/// Callback from LanguageChange event
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">event arg</param>
		private void Instance_CultureChanged(object sender, System.EventArgs e)
		{
			// update local strings
			LoadLocalizedStrings();
			// update control with new strings
			this.SetLocalizedStrings();
		}

		# endregion

		#endregion


		#region Callbacks

		#region Microscope callbacks
		/// <summary>
		/// Method called when the contrast method has changed.
		/// </summary>
		/// <param name="theUnit">unit</param>		
		/// <param name="theMethod">Contrast method</param>
		private void ContrastingMethod_Changed(Unit theUnit, HardwareModel.Method theMethod)
		{
			// Multi threading support !
			if (Activated == false)
			{
				// Events that arrive while the control is not activated are dropped. The next
				// UpdateData brings the toolbar back in step.
				return;
			}
			// Multi threading support - forward callback to main GUI message loop
			if ( InvokeSelf(new HardwareModel.ContrastingMethodChanged(this.ContrastingMethod_Changed),new object[] { theUnit, theMethod } ) == true )
			{
				return;
			}

			// update Fcube Toolbar visibility depending on contrast method
			UpdateFCToolbar(false);
		}

		/// <summary>
		/// Method called when the ILTurret event was triggered.
		/// </summary>
		/// <param name="theUnit">unit</param>		
		/// <param name="iValue">value</param>
		private void OnControlILTurretChanged(Unit theUnit, int iValue)
		{
			// Multi threading support !
			if (Activated == false)
			{
				return;
			}
			// Multi threading support - forward callback to main GUI message loop
			if ( InvokeSelf(new HardwareModel.ControlChanged(OnControlILTurretChanged),new object[] { theUnit, iValue } ) == true )
			{
				return;
			}

			// if iValue is greater than zero it should be a valid value
			if (iValue > 0)
			{
				try
				{
					ShowSelectedFCube(iValue);
				}
				catch (CommunicationException ce)
				{
					Global.Log.WriteLine(ce, "catch CommunicationException");
				}
			}
		}

		/// <summary>
		/// Method called when the ILTurret event was triggered.
		/// </summary>
		/// <param name="theUnit">unit</param>		
		/// <param name="iValue">value</param>
		private void OnConfigILTurretChanged(Unit theUnit, int iValue)
		{
			// Multi threading support !
			if (Activated == false)
			{
				return;
			}
			// Multi threading support - forward callback to main GUI message loop
			if ( InvokeSelf(new HardwareModel.ControlChanged(OnConfigILTurretChanged),new object[] { theUnit, iValue } ) == true )
			{
				return;
			}

			// Config changed - update, with the toolbars rebuilt
			_bFirsttime = true;
			UpdateData();
		}

		# endregion


		/// <summary>
		/// highlight selected Fcube in Fcube Toolbar depending of current physical position
		/// </summary>
		/// <param name="iFCubePos">Increasing, absolute index starting at 1</param>
		/// <returns>relative filter cube position starting at 0 - gives then an index for ordered filter acces because of lacking filters!</returns>
		private int ShowSelectedFCube(int iFCubePos)
		{  
			//// search and select matchting cube

			int i = 0;
			int iValidButtons = 0;
			int iCurrentPos = 0;

			// get number of valid buttons
			iValidButtons = GetNumberOfValidCubes();
			
			// first uncheck every button
			foreach (System.Windows.Forms.Control control in Controls)
			{
				if ( control.Name.Contains("bravozaTinyButton") )
				{
					BRAVOZATinyButton button = (BRAVOZATinyButton) control;
					button.Checked = false;
				}
			}

			// select button matching Fcubeposition
			for (i = 0; i < iValidButtons; i++)
			{
				foreach (System.Windows.Forms.Control control in Controls)
				{
					if ( control.Name.Contains("bravozaTinyButton" + (i + 1)) )
					{
						BRAVOZATinyButton button = (BRAVOZATinyButton) control;
						if (button.Position == iFCubePos)
						{
							iCurrentPos = i;
							button.Checked = true;
							// Setting i to the limit ends the outer loop after the first match.
							// The foreach over Controls still finishes its current pass.
							i = iValidButtons; // cancel action
						}
					}
				}
			}

			// This returns 0 both when button 1 matches and when no button matches. Callers cannot
			// tell these two cases apart from the return value.
			return iCurrentPos;
		}

		// Sends the event to anyone who is interested.
		protected void OnReturnFromExtended( )
		{
			// Notify all who is interested
			if (ReturnFromExtended != null)
			{
				ReturnFromExtended(this, null);
			}
		}

		/// <summary>
		/// BRAVOZATinyButton event handlers
		/// </summary>
		/// <param name="sender">object</param>
		/// <param name="e">event arg</param>
		private void BRAVOZATinyButton_clicked(object sender, System.EventArgs e)
		{
			// Mouse input is blocked only while the buttons' checked state changes. The hardware
			// call below runs after input is allowed again.
			using (UIControl.DisableAllMouseEvents())
			{
				BRAVOZATinyButton BRAVOZATinyButton1 = (BRAVOZATinyButton) sender;
				this.UncheckAllCMButtons();

				if     ( Global.DemoMode )
				{
					BRAVOZATinyButton1.Checked = true;
				}
				// The pressed button is checked at once, before the turret moves. Turret events
				// then move the highlight to the real position.
				BRAVOZATinyButton1.Checked = true;
			}

			// Stop if microscope is not available (yet)
			if ( (null == _theMicroscope) || (_theCM == null))
			{
				return;
			}

			try
			{
				BRAVOZATinyButton SelectedButton = (BRAVOZATinyButton) sender;
				string sMethodValue = SelectedButton.Text;
				int iCubePos = SelectedButton.Position;

				// adjust contrast method only if toolbar is in FcubeFluo mode
				if (	!_bCSBar
					 && IsFluoMethod(_theCM.Current)
					)
				{
					SetFCube(iCubePos);
				}
				else if (!_bCSBar)
				{
					SetAimedFCube(iCubePos);					
				}
				else
				{
					SetFCube(iCubePos);			
				}
			}
			catch ( CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
			}
		}



		private void UncheckAllCMButtons()
		{
			foreach (System.Windows.Forms.Control control in Controls)
			{		
				if ( control.Name.Contains("bravozaTinyButton") )
				{
					BRAVOZATinyButton button = (BRAVOZATinyButton) control;						
					button.Checked = false;
				}
			}
		}
		#endregion



		#region Windows.Forms designer generated code

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">flag to indicate whether to dispose or not</param>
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.bravozaTinyButton1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton();
			this.bravozaTinyButton2 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton();
			this.bravozaTinyButton3 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton();
			this.bravozaTinyButton4 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton();
			this.bravozaTinyButton5 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton();
			this.bravozaTinyButton6 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton();
			this.bravozaTinyButton7 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton();
			this.bravozaTinyButton8 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZATinyButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(17, -2);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(214, 28);
			this.label1.TabIndex = 9;
			this.label1.Text = "Filtercubes";
			// 
			// bravozaTinyButton1
			// 
			this.bravozaTinyButton1.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaTinyButton1.EnableRGBLine = false;
			this.bravozaTinyButton1.iLeftImageIndex = -1;
			this.bravozaTinyButton1.ImageList = null;
			this.bravozaTinyButton1.iRightImageIndex = -1;
			this.bravozaTinyButton1.Location = new System.Drawing.Point(11, 28);
			this.bravozaTinyButton1.Name = "bravozaTinyButton1";
			this.bravozaTinyButton1.Size = new System.Drawing.Size(121, 44);
			this.bravozaTinyButton1.TabIndex = 1;
			this.bravozaTinyButton1.Text = "A";
			this.bravozaTinyButton1.Click += new System.EventHandler(this.BRAVOZATinyButton_clicked);

			// 
			// bravozaTinyButton2
			// 
			this.bravozaTinyButton2.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaTinyButton2.EnableRGBLine = false;
			this.bravozaTinyButton2.iLeftImageIndex = -1;
			this.bravozaTinyButton2.ImageList = null;
			this.bravozaTinyButton2.iRightImageIndex = -1;
			this.bravozaTinyButton2.Location = new System.Drawing.Point(143, 28);
			this.bravozaTinyButton2.Name = "bravozaTinyButton2";
			this.bravozaTinyButton2.Size = new System.Drawing.Size(121, 44);
			this.bravozaTinyButton2.TabIndex = 2;
			this.bravozaTinyButton2.Text = "B/G";
			this.bravozaTinyButton2.Click += new System.EventHandler(this.BRAVOZATinyButton_clicked);
			// 
			// bravozaTinyButton3
			// 
			this.bravozaTinyButton3.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaTinyButton3.EnableRGBLine = false;
			this.bravozaTinyButton3.iLeftImageIndex = -1;
			this.bravozaTinyButton3.ImageList = null;
			this.bravozaTinyButton3.iRightImageIndex = -1;
			this.bravozaTinyButton3.Location = new System.Drawing.Point(275, 28);
			this.bravozaTinyButton3.Name = "bravozaTinyButton3";
			this.bravozaTinyButton3.Size = new System.Drawing.Size(121, 44);
			this.bravozaTinyButton3.TabIndex = 3;
			this.bravozaTinyButton3.Text = "LED_QUAD";
			this.bravozaTinyButton3.Click += new System.EventHandler(this.BRAVOZATinyButton_clicked);
			// 
			// bravozaTinyButton4
			// 
			this.bravozaTinyButton4.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaTinyButton4.EnableRGBLine = false;
			this.bravozaTinyButton4.iLeftImageIndex = -1;
			this.bravozaTinyButton4.ImageList = null;
			this.bravozaTinyButton4.iRightImageIndex = -1;
			this.bravozaTinyButton4.Location = new System.Drawing.Point(408, 28);
			this.bravozaTinyButton4.Name = "bravozaTinyButton4";
			this.bravozaTinyButton4.Size = new System.Drawing.Size(121, 44);
			this.bravozaTinyButton4.TabIndex = 4;
			this.bravozaTinyButton4.Text = "TRI";
			this.bravozaTinyButton4.Click += new System.EventHandler(this.BRAVOZATinyButton_clicked);
			// 
			// bravozaTinyButton5
			// 
			this.bravozaTinyButton5.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaTinyButton5.EnableRGBLine = false;
			this.bravozaTinyButton5.iLeftImageIndex = -1;
			this.bravozaTinyButton5.ImageList = null;
			this.bravozaTinyButton5.iRightImageIndex = -1;
			this.bravozaTinyButton5.Location = new System.Drawing.Point(11, 77);
			this.bravozaTinyButton5.Name = "bravozaTinyButton5";
			this.bravozaTinyButton5.Size = new System.Drawing.Size(121, 44);
			this.bravozaTinyButton5.TabIndex = 5;
			this.bravozaTinyButton5.Text = "Analyser";
			this.bravozaTinyButton5.Click += new System.EventHandler(this.BRAVOZATinyButton_clicked);
			// 
			// bravozaTinyButton6
			// 
			this.bravozaTinyButton6.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaTinyButton6.EnableRGBLine = false;
			this.bravozaTinyButton6.iLeftImageIndex = -1;
			this.bravozaTinyButton6.ImageList = null;
			this.bravozaTinyButton6.iRightImageIndex = -1;
			this.bravozaTinyButton6.Location = new System.Drawing.Point(143, 77);
			this.bravozaTinyButton6.Name = "bravozaTinyButton6";
			this.bravozaTinyButton6.Size = new System.Drawing.Size(121, 44);
			this.bravozaTinyButton6.TabIndex = 6;
			this.bravozaTinyButton6.Text = "BGR";
			this.bravozaTinyButton6.Click += new System.EventHandler(this.BRAVOZATinyButton_clicked);
			// 
			// bravozaTinyButton7
			// 
			this.bravozaTinyButton7.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaTinyButton7.EnableRGBLine = false;
			this.bravozaTinyButton7.iLeftImageIndex = -1;
			this.bravozaTinyButton7.ImageList = null;
			this.bravozaTinyButton7.iRightImageIndex = -1;
			this.bravozaTinyButton7.Location = new System.Drawing.Point(275, 77);
			this.bravozaTinyButton7.Name = "bravozaTinyButton7";
			this.bravozaTinyButton7.Size = new System.Drawing.Size(121, 44);
			this.bravozaTinyButton7.TabIndex = 7;
			this.bravozaTinyButton7.Text = "HHHHHHHH";
			this.bravozaTinyButton7.Click += new System.EventHandler(this.BRAVOZATinyButton_clicked);
			// 
			// bravozaTinyButton8
			// 
			this.bravozaTinyButton8.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.bravozaTinyButton8.EnableRGBLine = false;
			this.bravozaTinyButton8.iLeftImageIndex = -1;
			this.bravozaTinyButton8.ImageList = null;
			this.bravozaTinyButton8.iRightImageIndex = -1;
			this.bravozaTinyButton8.Location = new System.Drawing.Point(408, 77);
			this.bravozaTinyButton8.Name = "bravozaTinyButton8";
			this.bravozaTinyButton8.Size = new System.Drawing.Size(121, 44);
			this.bravozaTinyButton8.TabIndex = 8;
			this.bravozaTinyButton8.Text = "BSP2";
			this.bravozaTinyButton8.Click += new System.EventHandler(this.BRAVOZATinyButton_clicked);
			// 
			// FluoSubControl1
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(216)), ((System.Byte)(216)), ((System.Byte)(216)));
			this.Controls.Add(this.bravozaTinyButton8);
			this.Controls.Add(this.bravozaTinyButton7);
			this.Controls.Add(this.bravozaTinyButton6);
			this.Controls.Add(this.bravozaTinyButton5);
			this.Controls.Add(this.bravozaTinyButton4);
			this.Controls.Add(this.bravozaTinyButton3);
			this.Controls.Add(this.bravozaTinyButton2);
			this.Controls.Add(this.bravozaTinyButton1);
			this.Controls.Add(this.label1);
			this.Name = "FluoSubControl1";
			this.Size = new System.Drawing.Size(540, 122);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion

	}
}
