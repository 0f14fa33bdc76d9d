using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using VelmeTro;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.Embedded;
using static VelmeTro.Embedded.HardwareModel;
using System.Windows.Forms.Design;
using VelmeTro.QVGACompactGUI;


namespace JALTETOR.GUI.GalriNia
{
	/// <summary>
	/// Panel for picking a filter cube on the illumination turret. It lists either all named cubes
	/// or only the fluorescence cubes, depending on the contrast method, and it tracks turret and
	/// method changes from the hardware.
	/// </summary>
	public class TabPage2_SubControl1: LASSubControlClass
	{
		public delegate void FCubeSelected(object sender, string sFCube);

		private VelmeTro.Embedded.Hal.EHALMicroscope _theMicroscope;
		private VelmeTro.Embedded.ILTurret _theILTurret;
		private VelmeTro.Embedded.ContrastingMethods _theCM;

		/// <summary>
		/// True while the toolbar shows all cubes and false while it shows fluorescence cubes only.
		/// UpdateFCToolbar rebuilds the toolbar only when this mode flips.
		/// </summary>
		private bool _bCSBar;
		/// <summary>
		/// Forces the first UpdateData to build the toolbar even if the mode has not changed. It is
		/// cleared only after the current position has been read without a CommunicationException.
		/// </summary>
		private bool _bFirsttime = true;

		private System.ComponentModel.IContainer components;

		string _sTextFCube = "";

		private BRAVOZAHorizontalToolbar Toolbar;
		private System.Windows.Forms.Label label1;

		public TabPage2_SubControl1()
		{
			InitializeComponent();

			if (!CurrentStyleAssemblyName.IsNewStyle)
			{
				Toolbar.Size = new Size(525,70);
				Toolbar.Location = new Point(7,24);

				label1.Location = new Point(12, -2);

			}
		}


		public override void BuildGUILayout()
		{
			InternalMapMicroscopeComponents();

			if (_theILTurret != null)
			{
				// Runs before the default button setup below and only when a turret exists. The
				// shift is based on the turret's cube count.
				AdjustFCubeToolbarPosition();

				// handle events
				SubscribeEventhandlers();	

				// A non-motorized turret cannot be driven from the panel, so its buttons only
				// display the position.
				if (_theILTurret.Motorization != VelmeTro.Embedded.HardwareModel.MotorizationType.Motorized)
					Toolbar.Enabled = false;
			}
			else
			{
				// no Ill-turret
				Toolbar.Visible = false;
				Toolbar.Enabled = false;
				label1.Visible   = false;
				label1.Enabled   = false;
			}
			if (!Global.DemoMode)
			{
				// default #buttons - will be changed in UpdateFCToolbar;
				Toolbar.NoOfButtons = 7;

				Toolbar.Items[0].Text="A";
				Toolbar.Items[1].Text="B/G";
				Toolbar.Items[2].Text="QUA";
				Toolbar.Items[3].Text="TRI";
				Toolbar.Items[4].Text="L5";
				Toolbar.Items[5].Text="BGR";
				Toolbar.Items[6].Text="C/Y";
				// Placeholder labels and selection. UpdateFCToolbar replaces them on the first
				// UpdateData.
				Toolbar.SelectedButtonIndex=4;
			}
			// localize my GUI-Items
			LoadLocalizedStrings();
			SetLocalizedStrings();

		}
		public override void UpdateData()
		{
			if (VelmeTro.WinCE.HelperClasses.Global.DemoMode)
				return;

			if (_theMicroscope == null)
				return;
			if (_theILTurret == null)
				return;

			// Builds the button list before the position is read, because ShowSelectedFCube
			// matches against the button Positions set here.
			UpdateFCToolbar(_bFirsttime);
			try
			{
				int current = _theILTurret.Current;
				ShowSelectedFCube( current );
				_bFirsttime = false;
			}
			catch(CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
			}
		}

		#region internal stuff 

		private void InternalMapMicroscopeComponents()
		{
			if (Global.DemoMode)
			{
				return;
			}

			_theMicroscope	= Global.theHAL.Microscope;

			if (_theMicroscope != null)
			{
				_theILTurret					= _theMicroscope.ILTurret;
				_theCM			    			= _theMicroscope.Methods;	
			}
		}
		private void SubscribeEventhandlers()
		{
			if (VelmeTro.WinCE.HelperClasses.Global.DemoMode)
			{
				ResourceManager.Instance.CultureChanged +=new EventHandler(Instance_CultureChanged);
				return;
			}

			ResourceManager.Instance.CultureChanged +=new EventHandler(Instance_CultureChanged);

			if (_theMicroscope != null)
			{
				if (_theILTurret != null)
				{
					_theMicroscope.SubscribeILTurretControlEvent(new VelmeTro.Embedded.HardwareModel.ControlChanged(OnControlILTurretChanged));
					_theMicroscope.SubscribeILTurretConfigChangedEvent(new VelmeTro.Embedded.HardwareModel.ControlChanged(OnConfigurationILTurretChanged));
				}
				if (_theCM != null)
				{
					_theMicroscope.SubscribeMethodsEvent(new VelmeTro.Embedded.HardwareModel.ContrastingMethodChanged(ContrastingMethod_Changed));
				}
			}
		}

		private void SetLocalizedStrings()
		{
			// tabpage 2
			label1.Text = _sTextFCube;
		}
		private void LoadLocalizedStrings()
		{
			// tabpage 2
			_sTextFCube = ResourceManager.Instance.GetString("TabPage2_Subcontrol1_LabelFiltercubes");
		}

		private void ShowFCubeFluoToolbar()
		{
			if (VelmeTro.WinCE.HelperClasses.Global.DemoMode)
			{
				this.label1.Visible = true;
				return;
			}

			string sTirfScanner = "";
			this.label1.Visible = false;

			if (_theILTurret == null)
				return;
			try
			{
				// first off all after switching the method the former position must be overwritten
				Toolbar.SelectedButtonIndex = -1;
				// Counts the fluorescence cubes written so far. It is capped by iNoOfValidFCubes
				// so that Items is never indexed past NoOfButtons.
				int iItemIndex = 0;
				int iNoOfCubes = _theILTurret.Cubes.Count;

				if (iNoOfCubes > 0)
				{
					int iNoOfValidFCubes = GetNoOfValidFCubes();
					// The button count must be set before the loop writes Items by index.
					Toolbar.NoOfButtons = iNoOfValidFCubes;

					for (int i=0; i < iNoOfCubes; i++)
					{
						ILTurretCube actCube=_theILTurret.Cubes[i];

						if (_theMicroscope.Microscope.StandType == StandType.InfMot)
						{
							// sTirfScanner is set only on InfMot stands. On other stands it stays
							// empty, so the "S" check never excludes a cube there.
							sTirfScanner = actCube.CubeTirfScanner;
						}
						// take a cube only if allowed
						if (actCube.Methods.Find(VelmeTro.Embedded.HardwareModel.Method.Fluo) != null && sTirfScanner != "S")
						{
							if (iItemIndex < iNoOfValidFCubes)
							{
								// now fill the toolbar
								Toolbar.Items[iItemIndex].Text=actCube.Name;
								// Position is the 1-based turret slot. For example, cube index 2
								// maps to turret position 3, which is the value SetFCube writes to
								// the turret.
								Toolbar.Items[iItemIndex].Position=i+1;
								// suppress RGB for the cyto line
								if ((_theMicroscope.Microscope.StandType != StandType.CYTO) && (actCube.EmmitterBands != "-"))
								{
									Toolbar.Items[iItemIndex].EnableRGBLine=true;
								}
							}
							iItemIndex++;
						}
					}
					// Hides the label when no fluorescence cube was listed.
					this.label1.Visible = Toolbar.Items.Count > 0 ? true : false;
				}
			}
			catch(CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
			}

		}


		private void ShowRGBLine()
		{
			// The RGB line is off for RC, DIC, Pol and UV and when no method object exists. It is
			// on for every other method.
			if (_theCM != null && _theCM.Current != VelmeTro.Embedded.HardwareModel.Method.CMDC_RC && _theCM.Current != VelmeTro.Embedded.HardwareModel.Method.CMDC_DIC  && _theCM.Current != VelmeTro.Embedded.HardwareModel.Method.CMDC_Pol  && _theCM.Current != VelmeTro.Embedded.HardwareModel.Method.IL_UV)
			{
				Toolbar.EnableRGBLine=true;
			}
			else
			{
				Toolbar.EnableRGBLine=false;
			}
		}
		private void ShowFCubeAllToolbar()
		{
			if (_theILTurret == null)
				return;
			try
			{
				// first off all after switching the method the former position must be overwritten
				Toolbar.SelectedButtonIndex= -1;
				int iItemIndex = 0;
				int iNoOfCubes = _theILTurret.Cubes.Count;

				string sTirfScanner = "";

				if (iNoOfCubes > 0)
				{
					// fix #buttons
					Toolbar.NoOfButtons = GetNumberOfValidFCubes();
					for (int i = 0; i < iNoOfCubes; i++)
					{
						ILTurretCube actCube=_theILTurret.Cubes[i];
						if (_theMicroscope.Microscope.StandType == StandType.InfMot)
						{
							sTirfScanner = actCube.CubeTirfScanner;
						}
						if ((actCube.Name != "-") && (actCube.Name != "") && (sTirfScanner != "S"))
						{
							// fill the toolbar
							Toolbar.Items[iItemIndex].Text=actCube.Name;
							Toolbar.Items[iItemIndex].Position=i+1;
							iItemIndex++;
						}
					}
				}
			}
			catch(CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
			}

		}

		private int GetNumberOfValidFCubes()
		{
			if (_theILTurret == null)
				return 0;

			string sTirfScanner = "";
			int iNumbers = 0;

			int iNoOfCubes = _theILTurret.Cubes.Count;
			try
			{
				for (int i = 0; i < iNoOfCubes; i++)
				{
					if (_theMicroscope.Microscope.StandType == StandType.InfMot)
					{
						sTirfScanner = _theILTurret.Cubes[i].CubeTirfScanner;
					}
					if ((_theILTurret.Cubes[i].Name != "-") && (_theILTurret.Cubes[i].Name != "") && (sTirfScanner != "S"))
					{
						iNumbers++;
					}
				}
			}
			catch(CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
			}
			return iNumbers;
		}


		private void AdjustFCubeToolbarPosition()
		{
			if (_theILTurret == null)
				return;

			// With fewer than 8 cubes, the toolbar and its label move 4 pixels to the right. Each
			// call adds another 4 pixels, so this should run once per layout build.
			if (_theILTurret.Cubes.Count < 8)
			{
				int iY, iX;
				// shft to the right
				iY=Toolbar.Location.Y;
				iX=Toolbar.Location.X+4;
				Toolbar.Location = new Point(iX, iY);
				// adjust label 
				iX=label1.Location.X+4;
				iY=label1.Location.Y;
				label1.Location = new Point(iX, iY);
			}
		}
		private void UpdateFCToolbar( bool bfirstTime )
		{
			try
			{
				if (_theCM != null)
				{
					// !!! check motorization here; on a non-motorized scope the Fluo button is returned when selecting atto or dic; otherwise the filtercube is overswitten wihile predefining a fluo chanel
					if ((_theCM.Current == VelmeTro.Embedded.HardwareModel.Method.CMDC_DIC) || _theILTurret.Motorization != VelmeTro.Embedded.HardwareModel.MotorizationType.Motorized)
					{
						// The list is rebuilt only on a mode change or on the first call. This
						// keeps the current buttons intact across repeated updates.
						if (!_bCSBar || bfirstTime)
						{
							// activate all filter
							ShowFCubeAllToolbar();
							_bCSBar=true;
						}
					}
					else
					{
						if (_bCSBar || bfirstTime)
						{
							// activate fluo filter
							ShowFCubeFluoToolbar();
							_bCSBar=false;
						}
					}
				}
				// show the actual method
				if (_theILTurret != null)
				{
					// Called even when _theCM is null, so that the selection still follows the
					// turret.
					ShowSelectedFCube(_theILTurret.Current);
					ShowRGBLine();
				}
			}
			catch(CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
			}
		}

		int GetNoOfValidFCubes()
		{
			if (_theILTurret == null)
				return 0;

			string sTirfScanner = "";

			int iNumbers = 0;

			try
			{
				int iNoOfCubes = _theILTurret.Cubes.Count;
				for (int i = 0; i < iNoOfCubes; i++)
				{
					ILTurretCube pFilterCube = _theILTurret.Cubes[i];
					if (pFilterCube != null)
					{
						// Check TIRF Scanner mount
						if (_theMicroscope.Microscope.StandType == StandType.InfMot)
						{
							sTirfScanner = pFilterCube.CubeTirfScanner;
						}
						// count cubes
						if (pFilterCube.Methods.Find(VelmeTro.Embedded.HardwareModel.Method.Fluo) != null  && sTirfScanner != "S")
						{
							iNumbers++;
						}
					}
				}
				// Returns 0 on a CommunicationException. The caller then gets an empty toolbar and
				// writes no items.
				return iNumbers;
			}
			catch(CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
				return 0;
			}
		}

		static bool IsFluoMethod(VelmeTro.Embedded.HardwareModel.Method theMethod)
		{
			// These methods allow a direct cube switch. For any other method, Toolbar_Click
			// switches to Fluo with an aimed position instead.
			if (theMethod == VelmeTro.Embedded.HardwareModel.Method.Fluo 
				|| theMethod == VelmeTro.Embedded.HardwareModel.Method.IL_UV 
				|| theMethod == VelmeTro.Embedded.HardwareModel.Method.CMDC_Pol 
				|| theMethod == VelmeTro.Embedded.HardwareModel.Method.CMDC_DIC)
			{  	
				// if a fluo method is activated the filtercube can be selected; otherwise it is overwritten because of method change
				return true;
			}
			return false;
		}

	

		private void SetFCube(int iNewPos)
		{
			try
			{
				// Positions are 1-based, so 0 or less is ignored. Only a motorized turret is
				// moved.
				if ((_theMicroscope != null) && (iNewPos > 0) && (_theILTurret != null) && (_theILTurret.Motorization == VelmeTro.Embedded.HardwareModel.MotorizationType.Motorized))
				{
					_theILTurret.Current=iNewPos;
				}
			}
			catch(CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch Exception");
				// unable to set the new position; always show actual position
				try
				{
					// On failure, the toolbar reverts to the position the turret actually reports.
					// If that read also fails, nothing is selected.
					ShowSelectedFCube(_theILTurret.Current);
				}
				catch
				{
					Toolbar.SelectedButtonIndex=-1;
				}
			}
		}

		/// <summary>
		/// select filtercube in a not available contrasting method; remember inserted cube; only for new microscopes
		/// </summary>
		/// <param name="iNewPos"></param>
		private void SetAimedFCube(int iNewPos)
		{
			try
			{
				if ((_theMicroscope != null) && (iNewPos > 0) && (_theILTurret != null) && (_theILTurret.Motorization == VelmeTro.Embedded.HardwareModel.MotorizationType.Motorized))
				{
					// remember the cube
					_theILTurret.SetAimedPos(iNewPos);
					// sort of sideway
					_theCM.Current=VelmeTro.Embedded.HardwareModel.Method.Fluo;
				}
			}
			catch(CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch Exception");
				// unable to set the new position
				Toolbar.SelectedButtonIndex=-1;
			}
		}


		/// <summary>
		/// Show the the actual filter cube
		/// </summary>
		/// <param name="iFCubePos"></param>
		private void ShowSelectedFCube(int iFCubePos)
		{
			int iIndex=0, iButtons = 0;
			// this can be changed through hardware
			// one has to check here because Toolbar.NoOfButton fires an update of Toolbar.SelectedButtonIndex
			// for this the method must be set
			// collect all the data
			iButtons=Toolbar.Items.Count;
			// first off all after switching the method the former position must be overwritten
			Toolbar.SelectedButtonIndex= -1;
			for (iIndex=0;iIndex < iButtons; iIndex++)
			{
				if (Toolbar.Items[iIndex].Position == iFCubePos)
				{
					Toolbar.SelectedButtonIndex= iIndex;
					// Exits the loop at the first button whose Position matches.
					iIndex = iButtons;
				}
			}
		}

		#endregion


		#region event handling
		private void Instance_CultureChanged(object sender, System.EventArgs e)
		{
			LoadLocalizedStrings();
			SetLocalizedStrings();
		}

		private void Toolbar_Click(object sender, System.EventArgs e)
		{
			if (_theMicroscope == null||_theCM == null)
			{
				return;
			}
			try
			{

				// get real button index
				int iNewPos = Toolbar.Items[Toolbar.SelectedButtonIndex].Position;

				// switch Filtercube or remember it for an unvalid Contrasting Method
				if (!_bCSBar)
				{
					VelmeTro.Embedded.HardwareModel.Method theCurMethod=_theCM.Current;
					// if a fluo method is activated the filtercube can be selected; otherwise it is overwritten because of method change
					if (IsFluoMethod(theCurMethod))
					{
						// now set the new fCube anyway
						SetFCube(iNewPos);
					}
					else
					{
						// remember the filtercube and replace the actual contrasting method
						SetAimedFCube(iNewPos);
					}
				}
				else
				{
					// toggle or set
					SetFCube(iNewPos);
				}

			}
			catch(CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
			}
		}
		private void OnControlILTurretChanged( VelmeTro.Embedded.Unit theUnit, int iValue)
		{
			// Hardware events are ignored while the panel is not active. The next UpdateData picks
			// up the state.
			if (Activated == false)
			{
				// do not update in background
				return;
			}

			// If the call came from another thread, it is re-posted to the UI thread and this call
			// returns.
			if (InvokeSelf(new VelmeTro.Embedded.HardwareModel.ControlChanged(OnControlILTurretChanged), new object[] 
				{theUnit, iValue} ) == true)
				return;

			// filtercube position
			if (iValue > 0)
			{
				try
				{
					ShowSelectedFCube(iValue);
				}
				catch(CommunicationException ce)
				{
					Global.Log.WriteLine(ce, "catch CommunicationException");
				}
			}

		}

		private void OnConfigurationILTurretChanged( VelmeTro.Embedded.Unit theUnit, int iValue)
		{
			if (Activated == false)
			{
				// do not update in background
				return;
			}
			if (InvokeSelf(new VelmeTro.Embedded.HardwareModel.ControlChanged(OnConfigurationILTurretChanged), new object[] 
				{theUnit, iValue} ) == true)
			{
				return;
			}
			try
			{
				// A configuration change can alter which cubes exist, so the toolbar is rebuilt
				// before the position is shown.
				_bFirsttime = true;
				UpdateData();
				ShowSelectedFCube(_theILTurret.Current);
			}
			catch(CommunicationException ce)
			{
				Global.Log.WriteLine(ce, "catch CommunicationException");
			}
		}

		private void ContrastingMethod_Changed( VelmeTro.Embedded.Unit theUnit, VelmeTro.Embedded.HardwareModel.Method theMethod)
		{
			if (Activated == false)
			{
				// do not update in background
				return;
			}
			if (InvokeSelf(new VelmeTro.Embedded.HardwareModel.ContrastingMethodChanged(ContrastingMethod_Changed), new object[] 
				{theUnit, theMethod} ) == true)
			{
				return;
			}
			// Passes false, so the toolbar is rebuilt only if the method moves it between the
			// all-cubes and fluorescence-only lists.
			UpdateFCToolbar(false);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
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
			this.Toolbar = new BRAVOZAHorizontalToolbar();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// Toolbar
			// 
			this.Toolbar.AllowAllOff = false;
			this.Toolbar.AutoSize = false;
			this.Toolbar.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.Toolbar.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.Toolbar.EnableRGBLine = false;
			this.Toolbar.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.Toolbar.Location = new System.Drawing.Point(4, 33);
			this.Toolbar.Name = "Toolbar";
			this.Toolbar.NoOfButtons = 7;
			this.Toolbar.SelectedButtonIndex = 1;
			this.Toolbar.Size = new System.Drawing.Size(521, 65);
			this.Toolbar.TabIndex = 0;
			this.Toolbar.Text = "bravozaHorizontalToolbar1";
			this.Toolbar.Click += new System.EventHandler(this.Toolbar_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(3, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(241, 28);
			this.label1.Text = "Filtercubes";
			// 
			// TabPage2_SubControl1
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.Toolbar);
			this.Name = "TabPage2_SubControl1";
			this.Size = new System.Drawing.Size(551, 102);
			this.ResumeLayout(false);

		}
		#endregion

	}
}
