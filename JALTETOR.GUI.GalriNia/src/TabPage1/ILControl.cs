/*
 * Groups the incident-light sub-controls (FIM or lamp, mirror house, aperture, field and oblique
 * diaphragm) into one panel and decides which of them are shown and activated from what the HAL
 * microscope reports. The constructor sets the lamp type and, for the old style, moves and resizes
 * the children. BuildGUILayout must run before activation: it maps the microscope and lamp fields,
 * builds each child, sets z-order and visibility, and only then subscribes events.
 * ActivateSubControls returns early while the microscope is unmapped, while DeactivateSubControls
 * deactivates every child regardless of hardware.
 */
using System;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;
using System.Drawing;
using VelmeTro.WinCE.HelperClasses;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.Embedded;
using System.ComponentModel;


namespace JALTETOR.GUI.GalriNia.TabPage1
{
	public class ILControl : LASSubControlClass
	{
		/// <summary>
		/// Type id searched for among the microscope's child units; the unit found is then searched
		/// for the TL source assembly.
		/// </summary>
		private const int MainUnitTypeId = 4105;
		/// <summary>
		/// Type id looked up under the main unit; the lamp control is shown only when the unit
		/// found has an exposed type different from this same id.
		/// </summary>
		private const int TLSourceAssemblyTypeId = 4112;

		private VelmeTro.Embedded.Hal.EHALMicroscope _theMicroscope = null;
		private Lamp _theLamp = null;
		private bool _isUVControl = false;

		public ILControl()
		{
			InitializeComponent();
			if( LampControl != null)
			{
				LampControl.LampType = LampType.ILT_Lamp;
			}
			// For the old style, the designer layout is replaced with fixed positions and sizes
			// that widen the panel to 460 by 216, and the mirror house and field diaphragm are
			// pushed behind overlapping neighbours.
			if( ! CurrentStyleAssemblyName.IsNewStyle)
			{
				ILFieldDiaphragmControl1.Location = new System.Drawing.Point( 225, 103);
				FIMControl.Location = new System.Drawing.Point( 1, -1);
				ILApertureDiaphragmControl1.Location = new System.Drawing.Point( 1, 103);
				ILMirrorHouseControl.Location = new System.Drawing.Point( 225, 2);
				ILMirrorHouseControl.Size = new System.Drawing.Size( 236, 108);
				this.Size = new System.Drawing.Size( 460, 216);
				FIMControl.Size = new System.Drawing.Size( 226, 108);
				ILApertureDiaphragmControl1.Size = new System.Drawing.Size( 226, 108);
				ILMirrorHouseControl.SendToBack();
				ILFieldDiaphragmControl1.SendToBack();
				ILObliqueDiaphragmControl1.Location = new System.Drawing.Point( 226, 102);
				LampControl.Location = new System.Drawing.Point( 1, -1);
			}
		}

		/// <summary>
		/// Lamp type and mirror house shutter type always switch together: true selects UV lamp
		/// with epi shutter, false the ILT lamp with TL shutter, which is also the constructor's
		/// lamp type.
		/// </summary>
		[DefaultValue( false)]
		public bool IsUVControl
		{
			get
			{
				return _isUVControl;
			}
			set
			{
				_isUVControl = value;
				if( value == true)
				{
					// UV Mode
					LampControl.LampType = LampType.UV_Lamp;
					ILMirrorHouseControl.ShutterType = ShutterType.IllumEpi;
				}
				else
				{
					// Standard Mode
					LampControl.LampType = LampType.ILT_Lamp;
					ILMirrorHouseControl.ShutterType = ShutterType.IllumTL;
				}
			}
		}

		public override void BuildGUILayout()
		{
			// !!!Map all Microscope components from HAL to opened Microscope (e.g. done when Standtype is known)
			InternalMapMicroscopeComponents();

			// Caption images are embedded resources named by the current style assembly name plus
			// the file name, so the resource names depend on the active style.
			Assembly currentAssembly = typeof( VelmeTro.WinCE.QVGACompactGUI.BRAVOZA2TextLinesButton).Module.Assembly;
			System.Drawing.Image btmCaptionImageOn = new Bitmap( currentAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Page1_Toolbar1_Icon1.png"));
			CaptionImages.StandardImage = btmCaptionImageOn;
			btmCaptionImageOn = new Bitmap( currentAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Page1_Toolbar1_Icon1_selected.png"));
			CaptionImages.SelectedImage = btmCaptionImageOn;

			// !!!ApplyUserCommands, Initializations, Activation of all Subcontrols contained in this UserControl
			FIMControl.BuildGUILayout();
			LampControl.BuildGUILayout();
			ILMirrorHouseControl.BuildGUILayout();
			ILApertureDiaphragmControl1.BuildGUILayout();
			ILFieldDiaphragmControl1.BuildGUILayout();

			this.ILMirrorHouseControl.BringToFront();
			this.FIMControl.BringToFront();

			// The second condition does not test DemoMode, so a demo stand type of PrimoObserver
			// selects the oblique layout on its own.
			if ( (!Global.DemoMode && Helper.IsObliqueStand()) ||
				 (Global.theInitStatus.DemoStandType == StandType.PrimoObserver) )
			{
				//Transmitted Oblique Illuminator ( DMLB2 or DMLM2)
				this.FIMControl.SendToBack();

				ILObliqueDiaphragmControl1.BuildGUILayout();
				this.LampControl.Visible = true;
				this.LampControl.BuildGUILayout();
				this.LampControl.Size = new System.Drawing.Size( 225, 108);

				// ShowObliqueControl reads _theMicroscope.ILFieldDiaphragm; a mapped lamp implies
				// a mapped microscope, so the call is guarded by the lamp check.
				if( _theLamp != null)
				{
					ShowObliqueControl( _theLamp.ObliqueMode);
				}
				ILObliqueDiaphragmControl1.BringToFront();
				ILMirrorHouseControl.BringToFront();
				LampControl.BringToFront();
			}
			else
			{
				ILObliqueDiaphragmControl1.Visible = false;
				LampControl.Visible = false;
			}
			// subscribe event handler now:  controls are created now !
			SubscribeEventhandlers();

			// In live mode visibility is recomputed from hardware and overrides what the oblique
			// branch set: FIM wins when present; otherwise the lamp is shown only if the main unit
			// and its TL source assembly child exist and that child's exposed type differs from
			// TLSourceAssemblyTypeId.
			if ( ! Global.DemoMode)
			{
				this.FIMControl.Visible = false;
				this.LampControl.Visible = false;

				Unit u;
				// FIM
				if( _theMicroscope.FIM != null)
				{
					this.FIMControl.Visible = true;
				}
				else
				{
					// Lamp
					u = _theMicroscope.Microscope.ChildUnits.Find( ( TypeId)MainUnitTypeId);
					if( u != null)
					{
						u = u.ChildUnits.Find( ( TypeId)TLSourceAssemblyTypeId);
						if( u != null)
						{
							if ((int)u.Type.Exposed != TLSourceAssemblyTypeId)
							{
								this.LampControl.Visible = true;
							}
						}
					}
				}
			}
			// Localization
			LoadLocalizedStrings();
			SetLocalizedStrings();
		}

		protected override void ActivateSubControls()
		{
			// Without a mapped microscope no child is activated.
			if( _theMicroscope == null)
			{
				return;
			}

			// fim or lamp
			if( _theMicroscope.FIM != null)
			{
				// FIM takes precedence; the lamp control is activated only when there is no FIM
				// and a lamp exists.
				FIMControl.Activate();
			}
			else if( _theMicroscope.Lamp != null)
			{
				LampControl.Activate();
			}
			// mirror
			ILMirrorHouseControl.Activate();
			// aperture
			if( _theMicroscope.ILApertureDiaphragm != null)
			{
				ILApertureDiaphragmControl1.Activate();
			}
			// field
			if( _theMicroscope.ILFieldDiaphragm != null)
			{
				ILFieldDiaphragmControl1.Activate();
			}
			// oblique
			if( _theMicroscope.ILApertureDiaphragm != null && Helper.IsObliqueStand() ||
				(Global.theInitStatus.DemoStandType == StandType.PrimoObserver) )
			{
				// Because && binds tighter than ||, this runs either with an aperture diaphragm on
				// an oblique stand, or with demo stand type PrimoObserver alone.
				ILObliqueDiaphragmControl1.Activate();
			}
		}

		protected override void DeactivateSubControls()
		{
			FIMControl.Deactivate();
			LampControl.Deactivate();

			ILMirrorHouseControl.Deactivate();
			ILApertureDiaphragmControl1.Deactivate();
			ILFieldDiaphragmControl1.Deactivate();
			ILObliqueDiaphragmControl1.Deactivate();

		}

		public override void UpdateData()
		{
			// Returns without work in both demo and live mode.
			if( Global.DemoMode)
			{
				return;
			}

		}

		private void SubscribeEventhandlers()
		{

			// Demo mode attaches only the culture handler; hardware events are skipped.
			if( Global.DemoMode)
			{
				// .NET localization support
				ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);

				return;
			}

			// .NET localization support
			ResourceManager.Instance.CultureChanged += new EventHandler( this.Instance_CultureChanged);

			if( _theMicroscope != null && _theLamp != null)
			{
				_theMicroscope.SubscribeObliqueModeChanged( new ControlChanged( ObliqueMode_Changed));
			}
			
		}
		private void InternalMapMicroscopeComponents()
		{
			_theMicroscope = Global.theHAL.Microscope;
			if( _theMicroscope != null)
			{
				_theLamp = _theMicroscope.Lamp;
			}
		}


		private void SetLocalizedStrings()
		{
		}
		private void LoadLocalizedStrings()
		{
			// Caption
			Caption = ResourceManager.Instance.GetString("TabPage1_UserControl1_Description");
		}

		/// <summary>
		/// Mode 0 hides the oblique diaphragm only when a field diaphragm exists; any other mode,
		/// or mode 0 with no field diaphragm, shows it.
		/// </summary>
		private void ShowObliqueControl( int mode)
		{
			if( mode == 0 && _theMicroscope.ILFieldDiaphragm != null)
			{
				ILObliqueDiaphragmControl1.Visible = false;
			}
			else
			{
				ILObliqueDiaphragmControl1.Visible = true;
			}
		}
	
		// .NET localization support
		private void Instance_CultureChanged( object sender, EventArgs e)
		{
			LoadLocalizedStrings();
			SetLocalizedStrings();
		}

		private void ObliqueMode_Changed( Unit u, int mode)
		{
			// InvokeSelf is given this same handler and its arguments; when it returns true the
			// handler stops here and does not update visibility itself.
			if( InvokeSelf( new ControlChanged(ObliqueMode_Changed), new object[2] {u, mode}))
			{
				return;
			}
			ShowObliqueControl( mode);
		}


		#region Designer generated Code

		/* Required designer variable. */
		private System.ComponentModel.IContainer components = null;
		private global::JALTETOR.GUI.GalriNia.Controls.ILMirrorHouseControl ILMirrorHouseControl;
		private FIMControl FIMControl;
		private LampControl LampControl;
		private ILFieldDiaphragmControl ILFieldDiaphragmControl1;
		private ILApertureDiaphragmControl ILApertureDiaphragmControl1;
		private ILObliqueDiaphragmControl ILObliqueDiaphragmControl1;


		/* Clean up any resources being used. */
		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/* Required method for Designer support - do not modify the contents of this method with the code editor. */
		private void InitializeComponent()
		{
            this.ILMirrorHouseControl = new global::JALTETOR.GUI.GalriNia.Controls.ILMirrorHouseControl();
            this.FIMControl = new JALTETOR.GUI.GalriNia.TabPage1.FIMControl();
            this.ILFieldDiaphragmControl1 = new JALTETOR.GUI.GalriNia.TabPage1.ILFieldDiaphragmControl();
            this.ILObliqueDiaphragmControl1 = new JALTETOR.GUI.GalriNia.TabPage1.ILObliqueDiaphragmControl();
            this.LampControl = new JALTETOR.GUI.GalriNia.TabPage1.LampControl();
            this.ILApertureDiaphragmControl1 = new JALTETOR.GUI.GalriNia.TabPage1.ILApertureDiaphragmControl();
            this.SuspendLayout();
            // 
            // ILMirrorHouseControl
            // 
            this.ILMirrorHouseControl.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.ILMirrorHouseControl.Caption = "";
            this.ILMirrorHouseControl.Location = new System.Drawing.Point(222, 2);
            this.ILMirrorHouseControl.Name = "ILMirrorHouseControl";
            this.ILMirrorHouseControl.Size = new System.Drawing.Size(228, 108);
            this.ILMirrorHouseControl.TabIndex = 19;
            // 
            // FIMControl
            // 
            this.FIMControl.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.FIMControl.Caption = "";
            this.FIMControl.Location = new System.Drawing.Point(3, -1);
            this.FIMControl.Name = "FIMControl";
            this.FIMControl.Size = new System.Drawing.Size(224, 108);
            this.FIMControl.TabIndex = 25;
            // 
            // ILFieldDiaphragmControl1
            // 
            this.ILFieldDiaphragmControl1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.ILFieldDiaphragmControl1.Caption = "";
            this.ILFieldDiaphragmControl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.ILFieldDiaphragmControl1.Location = new System.Drawing.Point(219, 103);
            this.ILFieldDiaphragmControl1.Name = "ilFieldDiaphragmControl1";
            this.ILFieldDiaphragmControl1.Size = new System.Drawing.Size(224, 108);
            this.ILFieldDiaphragmControl1.TabIndex = 31;
            // 
            // ILObliqueDiaphragmControl1
            // 
            this.ILObliqueDiaphragmControl1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.ILObliqueDiaphragmControl1.Caption = "";
            this.ILObliqueDiaphragmControl1.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular);
            this.ILObliqueDiaphragmControl1.Location = new System.Drawing.Point(222, 103);
            this.ILObliqueDiaphragmControl1.Name = "ilObliqueDiaphragmControl1";
            this.ILObliqueDiaphragmControl1.Size = new System.Drawing.Size(228, 108);
            this.ILObliqueDiaphragmControl1.TabIndex = 33;
            // 
            // LampControl
            // 
            this.LampControl.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.LampControl.Caption = "";
            this.LampControl.Location = new System.Drawing.Point(3, -1);
            this.LampControl.Name = "LampControl";
            this.LampControl.Size = new System.Drawing.Size(224, 108);
            this.LampControl.TabIndex = 29;
            this.LampControl.Visible = false;
            // 
            // ILApertureDiaphragmControl1
            // 
            this.ILApertureDiaphragmControl1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.ILApertureDiaphragmControl1.Caption = "";
            this.ILApertureDiaphragmControl1.Location = new System.Drawing.Point(3, 103);
            this.ILApertureDiaphragmControl1.Name = "ilApertureDiaphragmControl1";
            this.ILApertureDiaphragmControl1.Size = new System.Drawing.Size(224, 108);
            this.ILApertureDiaphragmControl1.TabIndex = 32;
            // 
            // ILControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.ILMirrorHouseControl);
            this.Controls.Add(this.FIMControl);
            this.Controls.Add(this.ILFieldDiaphragmControl1);
            this.Controls.Add(this.ILObliqueDiaphragmControl1);
            this.Controls.Add(this.LampControl);
            this.Controls.Add(this.ILApertureDiaphragmControl1);
            this.Name = "ILControl";
            this.Size = new System.Drawing.Size(452, 216);
            this.ResumeLayout(false);

		}
		#endregion


		#endregion
	}
}
