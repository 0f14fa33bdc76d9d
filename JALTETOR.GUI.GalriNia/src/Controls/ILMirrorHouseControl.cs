/*
 * Shows and sets the mirror-house position, one shutter and the lamp's oblique mode of the
 * microscope reached through Global.theHAL, as a LASSubControlClass sub control. BuildGUILayout
 * must run first: it maps the hardware units into fields, loads icons and localized text, decides
 * which buttons are visible and enabled, places the caption and subscribes to hardware and culture
 * events. After that, UpdateData polls every unit, and hardware change events push single values.
 * Both paths go through the same Show methods, so a polled state and a pushed state render the
 * same way. The shutter and oblique buttons have AutoCheck off, so their checked state changes
 * only when a value is shown. In demo mode no unit is mapped, so hardware reads, writes and
 * hardware subscriptions are skipped.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using VelmeTro.Embedded;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.Embedded.Hal;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using System.Threading;
using QVGACompactGUI = VelmeTro.QVGACompactGUI;

namespace JALTETOR.GUI.GalriNia.Controls
{
	internal class ILMirrorHouseControl : LASSubControlClass
	{
		#region private properties, fields
		private BRAVOZAMiniButton ShutterCheckbox;
		private System.Windows.Forms.ImageList imageList1;
		private BRAVOZAHorizontalToolbar MirrorHouseControl;
		private System.ComponentModel.IContainer components;
		private Label CaptionLabel;
		private Label ShutterLabel;

		/// <summary>
		/// Hardware units are filled only by InternalMapMicroscopeComponents. Each stays null in
		/// demo mode or when the microscope lacks the unit, and the methods below return early or
		/// hide the matching buttons on null.
		/// </summary>
		private EHALMicroscope _theMicroscope;
		private Shutter _theILShutter;
		private Shutter _theUVShutter;
		private Lamp _theLamp;
		private TLILLampSwitch _theLampSwitch;
		private BRAVOZAOptionIconButton ShutterOptionButton;
		private ILMirrorHouse _theMirrorHouse;
		private ContrastingMethods _theMethods;

		/// <summary>
		/// When false, BuildGUILayout_Caption and ShowShutterCaption keep CaptionLabel hidden
		/// whatever units exist.
		/// </summary>
		private bool _showCaption = true;

		/// <summary>
		/// When true, the mirror-house toolbar is hidden, and unless oblique mode is shown the
		/// shutter uses the wide ShutterOptionButton instead of the small checkbox.
		/// </summary>
		private bool _showShutterOnly;		
		/// <summary>
		/// When true, the oblique checkbox is shown and the shutter uses the small checkbox, even
		/// if no mirror house exists.
		/// </summary>
		private bool _showObliqueMode;

		/// <summary>
		/// Selects which shutter the buttons read and write: IllumTL uses the IL shutter and
		/// IllumEpi the UV shutter. Other values make the shutter updates and clicks do nothing.
		/// </summary>
		private VelmeTro.Embedded.HardwareModel.ShutterType _shutterType = VelmeTro.Embedded.HardwareModel.ShutterType.IllumTL;
		private string _locCaption;
		private BRAVOZAMiniButton ObliqueModeCheckbox;
		/// <summary>
		/// Localized shutter button texts, filled by LoadResources_Text and applied by
		/// ShowShutterText according to _shutterType.
		/// </summary>
		private string _locButtonTextIL;
		private string _locButtonTextUV;

		#endregion


		#region public properties


		/// <summary>
		/// The setter only stores the flag. UpdateCapabilities and IsLayoutShutterOnly read it, so
		/// it must be set before BuildGUILayout to take effect.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool ShowShutterOnly
		{
			get { return _showShutterOnly; } //lint !e534
			set { _showShutterOnly = value; }
		}

		/// <summary>
		/// UpdateCapabilities also sets this to true on an oblique stand unless ShowShutterOnly is
		/// set, so a false set before BuildGUILayout does not hold there.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public bool ShowObliqueMode
		{
			get { return _showObliqueMode; } //lint !e534
			set { _showObliqueMode = value; }

		}

		/// <summary>
		/// Unlike the other flags, changing this relayouts at once. Setting the same value again
		/// returns before any layout work.
		/// </summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool ShowCaption
		{
			get { return _showCaption; } //lint !e534
			set
			{
				if (_showCaption == value) { return; }
				_showCaption = value;
					
				BuildGUILayout_Caption();
			}
		}

		/// <summary>
		/// Switching the type reads the newly chosen shutter at once and swaps the option button
		/// text. Each Update method returns when its shutter is null or unmapped.
		/// </summary>
		[System.ComponentModel.DefaultValue(false)]
		public VelmeTro.Embedded.HardwareModel.ShutterType ShutterType
		{
			get {return _shutterType; }
			set 
			{
				_shutterType = value;

				if (_shutterType == VelmeTro.Embedded.HardwareModel.ShutterType.IllumEpi)
				{
					UpdateUVShutter();
				}
				else
				{
					UpdateILShutter();
				}
				ShowShutterText();
			}
		}
		#endregion


		#region constructor
		/// <summary>
		/// Old-style layouts move and resize the designer positions. New style keeps them as
		/// designed.
		/// </summary>
		public ILMirrorHouseControl()
		{
			InitializeComponent();

			if (CurrentStyleAssemblyName.IsNewStyle == false)
			{
				ShutterOptionButton.Location = new Point(5, 40);

				MirrorHouseControl.Size = new Size (156, 74);
				ShutterCheckbox.Location = new Point(156, 26);
				MirrorHouseControl.Location = new Point(3, 28);
				CaptionLabel.Location = new Point(9, 2);
			}

		}

		/// <summary>
		/// Only the choice of this overload matters. In old style it places the option button
		/// higher and gives the control its own size and location.
		/// </summary>
		public ILMirrorHouseControl(bool isTabPage2)
		{
			InitializeComponent();

			if (CurrentStyleAssemblyName.IsNewStyle == false)
			{
				ShutterOptionButton.Location = new Point(5, 2);
				this.Size = new Size(228, 54);
				this.Location = new Point(9, 291);
			}

		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ShutterCheckbox = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.MirrorHouseControl = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAHorizontalToolbar();
			this.ShutterOptionButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAOptionIconButton();
			this.CaptionLabel = new System.Windows.Forms.Label();
			this.ObliqueModeCheckbox = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
			this.ShutterLabel = new System.Windows.Forms.Label();
			this.SuspendLayout();

			// 
			// ShutterCheckbox
			// 
			this.ShutterCheckbox.AutoCheck = false;
			this.ShutterCheckbox.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.ShutterCheckbox.BlackSelectedBackground = false;
			this.ShutterCheckbox.Blinking = false;
			this.ShutterCheckbox.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.ShutterCheckbox.Checked = false;
			this.ShutterCheckbox.ImageIndex = -1;
			this.ShutterCheckbox.ImageIndexDisabled = -1;
			this.ShutterCheckbox.ImageIndexSelected = -1;
			this.ShutterCheckbox.ImageList = null;
			this.ShutterCheckbox.Location = new System.Drawing.Point(151, 26);
			this.ShutterCheckbox.Name = "ShutterCheckbox";
			this.ShutterCheckbox.Size = new System.Drawing.Size(75, 70);
			this.ShutterCheckbox.TabIndex = 2;
			this.ShutterCheckbox.Click += new System.EventHandler(this.ShutterCheckbox_Click);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = new System.Drawing.Size(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IconSize, VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IconSize);
			this.MirrorHouseControl.AllowAllOff = false;
			this.MirrorHouseControl.AutoSize = false;
			this.MirrorHouseControl.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.MirrorHouseControl.ButtonAllignment = System.Windows.Forms.HorizontalAlignment.Left;
			this.MirrorHouseControl.EnableRGBLine = false;
			this.MirrorHouseControl.Location = new System.Drawing.Point(2, 29);
			this.MirrorHouseControl.Name = "MirrorHouseControl";
			this.MirrorHouseControl.NoOfButtons = 2;
			this.MirrorHouseControl.SelectedButtonIndex = -1;
			this.MirrorHouseControl.Size = new System.Drawing.Size(152, 60);
			this.MirrorHouseControl.TabIndex = 3;
			this.MirrorHouseControl.Text = "bravozaHorizontalToolbar1";
			this.MirrorHouseControl.Click += new System.EventHandler(this.MirrorHouseControl_Click);
			// 
			// ShutterOptionButton
			// 
			this.ShutterOptionButton.AutoCheck = false;
			this.ShutterOptionButton.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
			this.ShutterOptionButton.Checked = true;
			this.ShutterOptionButton.Location = new System.Drawing.Point(2, 38);
			this.ShutterOptionButton.Name = "ShutterOptionButton";
			this.ShutterOptionButton.Size = new System.Drawing.Size(211, 49);
			this.ShutterOptionButton.TabIndex = 29;
			this.ShutterOptionButton.Text = "IL-Shutter";
			this.ShutterOptionButton.Visible = false;
			this.ShutterOptionButton.Click += new System.EventHandler(this.ShutterCheckbox_Click);
			// 
			// CaptionLabel
			// 
			this.CaptionLabel.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.CaptionLabel.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.CaptionLabel.Location = new System.Drawing.Point(8, 2);
			this.CaptionLabel.Name = "CaptionLabel";
			this.CaptionLabel.Size = new System.Drawing.Size(223, 28);
			this.CaptionLabel.Text = "Mirrorhouse / Shutter";
			// 
			// ObliqueModeCheckbox
			// 
			this.ObliqueModeCheckbox.AutoCheck = false;
			this.ObliqueModeCheckbox.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.ObliqueModeCheckbox.BlackSelectedBackground = false;
			this.ObliqueModeCheckbox.Blinking = false;
			this.ObliqueModeCheckbox.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.ObliqueModeCheckbox.Checked = false;
			this.ObliqueModeCheckbox.ImageIndex = -1;
			this.ObliqueModeCheckbox.ImageIndexDisabled = -1;
			this.ObliqueModeCheckbox.ImageIndexSelected = -1;
			this.ObliqueModeCheckbox.ImageList = null;
			this.ObliqueModeCheckbox.Location = new System.Drawing.Point(16, 29);
			this.ObliqueModeCheckbox.Name = "ObliqueModeCheckbox";
			this.ObliqueModeCheckbox.Size = new System.Drawing.Size(75, 70);
			this.ObliqueModeCheckbox.TabIndex = 30;
			this.ObliqueModeCheckbox.Click += new System.EventHandler(this.ObliqueModeCheckbox_Click);
			// 
			// ShutterLabel
			// 
			this.ShutterLabel.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.ShutterLabel.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.ShutterLabel.Location = new System.Drawing.Point(152, 2);
			this.ShutterLabel.Name = "ShutterLabel";
			this.ShutterLabel.Size = new System.Drawing.Size(90, 28);
			this.ShutterLabel.Text = "Shutter";
			// 
			// ILMirrorHouseControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.Controls.Add(this.ObliqueModeCheckbox);
			this.Controls.Add(this.ShutterCheckbox);
			this.Controls.Add(this.MirrorHouseControl);
			this.Controls.Add(this.ShutterOptionButton);
			this.Controls.Add(this.CaptionLabel);
			this.Controls.Add(this.ShutterLabel);
			this.Name = "ILMirrorHouseControl";
			this.Size = new System.Drawing.Size(228, 108);
			this.ResumeLayout(false);

		}
		#endregion
		
		#region resources
		/// <summary>
		/// Images load before text. This runs from BuildGUILayout and again on every culture
		/// change.
		/// </summary>
		private void LoadResources()
		{
			LoadResources_Images();
			LoadResources_Text();
		}
		/// <summary>
		/// Fills imageList1 in groups of three (standard, selected, disabled): indices 0–2 are the
		/// shutter, 3–5 the first mirror and 6–8 the second mirror. IsDMI picks the TL or IL
		/// shutter icons.
		/// </summary>
		private void LoadResources_Images()
		{
			this.SuspendLayout();
			// Icons are embedded resources of the assembly that holds BRAVOZA2TextLinesButton,
			// named with the current style assembly name as prefix.
			Assembly assembly = typeof (VelmeTro.WinCE.QVGACompactGUI.BRAVOZA2TextLinesButton).Module.Assembly;

			Image image = null;

			// Clearing first keeps a reload after a culture change from appending a second set,
			// which would shift every index used below.
			imageList1.Images.Clear();
			
			if (IsDMI)
			{
				image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterStandardTL24.png"));
				imageList1.Images.Add(image);
				image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterSelectedTL24.png"));
				imageList1.Images.Add(image);
				image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterDisabledTL24.png"));
				imageList1.Images.Add(image);
			}
			else
			{
				image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterStandardIL24.png"));
				imageList1.Images.Add(image);
				image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterSelectedIL24.png"));
				imageList1.Images.Add(image);
				image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterDisabledIL24.png"));
				imageList1.Images.Add(image);
			}
			image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Mirror1Standard24.png"));
			imageList1.Images.Add(image);
			image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Mirror1Selected24.png"));
			imageList1.Images.Add(image);
			image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Mirror1Disabled24.png"));
			imageList1.Images.Add(image);
			image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Mirror2Standard24.png"));
			imageList1.Images.Add(image);
			image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Mirror2Selected24.png"));
			imageList1.Images.Add(image);
			image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Mirror2Disabled24.png"));
			imageList1.Images.Add(image);
			// The oblique checkbox gets its own 24x24 list, created anew on each load, so its
			// indices 0–2 start again at zero.
			ObliqueModeCheckbox.ImageList = new System.Windows.Forms.ImageList();
			ObliqueModeCheckbox.ImageList.ImageSize = new Size(24, 24);
			image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterStandard24.png"));
			ObliqueModeCheckbox.ImageList.Images.Add(image);
			image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterSelected_Red24.png"));
			ObliqueModeCheckbox.ImageList.Images.Add(image);
			image = new Bitmap(assembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterDisabled24.png"));
			ObliqueModeCheckbox.ImageList.Images.Add(image);
			ShutterCheckbox.ImageList = imageList1;
			ShutterCheckbox.ImageIndex = 0;
			ShutterCheckbox.ImageIndexSelected = 1;
			ShutterCheckbox.ImageIndexDisabled = 2;
			// Toolbar items use the standard and selected icons of each mirror group: item 0 gets
			// 3 and 4, and item 1 gets 6 and 7.
			MirrorHouseControl.ToolbarImageList = this.imageList1;
			MirrorHouseControl.Items[0].ImageIndex = 3;
			MirrorHouseControl.Items[0].ImageIndexSelected = 4;
			MirrorHouseControl.ToolbarImageList = this.imageList1;
			MirrorHouseControl.Items[1].ImageIndex = 6;
			MirrorHouseControl.Items[1].ImageIndexSelected = 7;
			ObliqueModeCheckbox.ImageIndex = 0;
			ObliqueModeCheckbox.ImageIndexSelected = 1;
			ObliqueModeCheckbox.ImageIndexDisabled = 2;
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Picks one of three caption layouts. In the shutter-only layout the caption aligns with
		/// the option button. A normal stand shows the mirror-house caption. An oblique stand shows
		/// the oblique caption plus a separate ShutterLabel.
		/// </summary>
		private void LoadResources_Text()
		{
			this.SuspendLayout();
			if (IsLayoutShutterOnly)
			{
				_locCaption = ResourceManager.Instance.GetString("ILMirrorHouseShutterControl_Label_ShutterOnly");
				ShutterLabel.Visible = false;
				CaptionLabel.Location = new Point(ShutterOptionButton.Left + 7, 2);
			}
			else if (Helper.IsObliqueStand() == false)
			{
				_locCaption = ResourceManager.Instance.GetString("ILMirrorHouseShutterControl_Label");
				ShutterLabel.Visible = false;
				// Visible is read here. On the first BuildGUILayout pass UpdateCapabilities has
				// not yet run, so this sees the designer state. A later culture-change reload sees
				// the state set by UpdateCapabilities.
				CaptionLabel.Location = MirrorHouseControl.Visible ? new Point(MirrorHouseControl.Left + 8, 2) : new Point(ObliqueModeCheckbox.Left + 8, 2);
			}
			else
			{
				ShutterLabel.Visible = true;
				_locCaption = ResourceManager.Instance.GetString("ILObliqueControl_Label");
				ShutterLabel.Text = ResourceManager.Instance.GetString ("ILMirrorHouseShutterControl_Label_ShutterOnly");
				CaptionLabel.Location = MirrorHouseControl.Visible ? new Point(MirrorHouseControl.Left + 8, 2) : new Point(ObliqueModeCheckbox.Left + 8, 2);
			}
			_locButtonTextIL = ResourceManager.Instance.GetString("TabPage1_UserControl1_ButtonShutter_IL");
			_locButtonTextUV = ResourceManager.Instance.GetString("TabPage1_UserControl1_ButtonShutter_UV");

			// The text goes both to the base Caption and to the visible label.
			Caption = _locCaption;
			CaptionLabel.Text = _locCaption;

			// The texts were just reloaded, so the option button text is set again for the current
			// shutter type.
			ShowShutterText ();

			this.ResumeLayout(false);
		}

		#endregion

		#region Clean up any resources being used.
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion
		#region interface ILASSubControl
		/// <summary>
		/// Mapping must come first because IsDMI, IsLayoutShutterOnly, UpdateCapabilities and the
		/// subscriptions all read the unit fields. Subscribing comes last, so only units that were
		/// found get handlers.
		/// </summary>
		public override void BuildGUILayout()
		{
			InternalMapMicroscopeComponents();
			LoadResources();
			UpdateCapabilities();
			BuildGUILayout_Caption();
			SubscribeEventhandlers();

			if (Helper.IsObliqueStand())
			{
				//only visual failure repair for Viper system
				BuildViperButton();
			}	
		}
		/// <summary>
		/// Moves the shutter checkbox 10 pixels left of wherever it stands now, keeping its top.
		/// </summary>
		private void BuildViperButton()
		{
			Point p = ShutterCheckbox.Location;
			ShutterCheckbox.Location = new Point(p.X-10, p.Y);
		}
		/// <summary>
		/// Decides visibility and enabled state from the mapped units and flags. In demo mode or
		/// without a microscope it returns, leaving the designer state.
		/// </summary>
		private void UpdateCapabilities()
		{
			if (Global.DemoMode)
			{
				return;
			}
			if (_theMicroscope == null)
			{
				return;
			}
			// Only turns oblique mode on. Nothing here sets it back to false.
			if (Helper.IsObliqueStand() && _showShutterOnly == false)
			{
				ShowObliqueMode = true;
			}
			if (_theMirrorHouse == null || _showShutterOnly == true)
			{
				MirrorHouseControl.Visible = false;
				ObliqueModeCheckbox.Visible = false;
			}
			else
			{
				MirrorHouseControl.Visible = true;
				// The mirror-house toolbar is clickable only with a motorized lamp switch. With no
				// lamp switch it is shown but disabled.
				if (_theLampSwitch != null && _theLampSwitch.Motorization == MotorizationType.Motorized)
				{
					MirrorHouseControl.Enabled = true;
				}
				else
				{
					MirrorHouseControl.Enabled = false;
				}			
			}
			if (_theILShutter == null)
			{
				ShutterCheckbox.Visible = false;
				ShutterOptionButton.Visible =false;
			}
			else
			{
				// The wide option button is used only when there is no mirror house (or
				// shutter-only is set) and oblique mode is off. Otherwise the small checkbox is
				// used. Either button is enabled only for a motorized shutter.
				if ((_theMirrorHouse == null || _showShutterOnly == true) && _showObliqueMode == false)
				{
					ShutterOptionButton.Visible = true;
					ShutterCheckbox.Visible = false;
					MotorizationType mt = _theILShutter.Motorization;
					if (mt == MotorizationType.Motorized)
					{
						ShutterOptionButton.Enabled = true;
					}
					else
					{
						ShutterOptionButton.Enabled = false;
					}	
				}
				else
				{
					ShutterOptionButton.Visible = false;
					ShutterCheckbox.Visible = true;
					MotorizationType mt = _theILShutter.Motorization;
					if (mt == MotorizationType.Motorized)
					{
						ShutterCheckbox.Enabled = true;
					}
					else
					{
						ShutterCheckbox.Enabled = false;
					}	
				}
			}		
			// This runs after the mirror-house branch. For example, on an oblique stand with no
			// mirror house the checkbox hidden above is shown again here.
			if (_showObliqueMode == true)
			{
				ObliqueModeCheckbox.Visible = true;
			}
			else
			{
				ObliqueModeCheckbox.Visible = false;
			}
		}
		/// <summary>
		/// Sets the vertical spots. The toolbar and the checkboxes sit at top 34. The option button
		/// sits at 41 without a caption and 42 with one, and at 46 in old style either way.
		/// </summary>
		private void BuildGUILayout_Caption()
		{
			if (_showCaption == false)
			{
				CaptionLabel.Visible = false;
				MirrorHouseControl.Top = 34;
				ShutterCheckbox.Top = 34;
				ShutterOptionButton.Top = 41;
				ObliqueModeCheckbox.Top = 34;
				if (CurrentStyleAssemblyName.IsNewStyle == false)
				{
					ShutterOptionButton.Top = 46;
					MirrorHouseControl.Top = 34;
					ObliqueModeCheckbox.Top = 34;
				}
			}
			else
			{
				// Example: with ShowShutterOnly false, a mirror house and no IL shutter, flg is
				// true and the caption shows. With ShowShutterOnly true and no IL shutter, it is
				// hidden.
				bool flg = false;
				flg = _showShutterOnly == false;
				flg = flg && (_theMirrorHouse != null || _theILShutter != null);
				// Visible reads false while a parent is hidden, so the rule is not read back from it.
				CaptionLabel.Visible = flg || ((_showShutterOnly == true) && (_theILShutter != null));
				MirrorHouseControl.Top = 34;
				ShutterCheckbox.Top = 34;
				ShutterOptionButton.Top = 42;
				ObliqueModeCheckbox.Top = 34;
				if (CurrentStyleAssemblyName.IsNewStyle == false)
				{
					ShutterOptionButton.Top = 46;
					MirrorHouseControl.Top = 34;
					ObliqueModeCheckbox.Top = 34;
				}
			}
		}
		/// <summary>
		/// The culture handler is added even in demo mode. Hardware handlers are added only for
		/// present units: the IL shutter also brings the external light-source shutter event, the
		/// lamp brings the oblique-mode event, and the methods bring the contrasting-method event.
		/// </summary>
		private void SubscribeEventhandlers()
		{
			if (Global.DemoMode)
			{
				ResourceManager.Instance.CultureChanged += new System.EventHandler(Instance_CultureChanged);
				return;
			}
			ResourceManager.Instance.CultureChanged += new System.EventHandler(Instance_CultureChanged);
			if (_theMicroscope != null)
			{
				if (_theILShutter != null)
				{
					_theMicroscope.SubscribeILShutterControlEvent(new VelmeTro.Embedded.HardwareModel.ControlChanged(ILShutter_Changed));
					_theMicroscope.SubscribeExtILLightSourceShutter(new VelmeTro.Embedded.HardwareModel.ControlChanged(ExtILLightSourceShutter_Changed));
				}
				if (_theUVShutter != null)
				{
					_theMicroscope.SubscribeUVShutterControlEvent(new VelmeTro.Embedded.HardwareModel.ControlChanged(UVShutter_Changed));
				}
				if (_theLampSwitch != null)
				{
					_theMicroscope.SubscribeLampSwitchControlEvent(new VelmeTro.Embedded.HardwareModel.ControlChanged(LampSwitch_Changed));
				}
				if (_theMirrorHouse != null)
				{
					_theMirrorHouse.Subscribe(new VelmeTro.Embedded.HardwareModel.ControlChanged(TLMirrorHouse_Changed));
				}
				if (_theLamp != null)
				{
					_theMicroscope.SubscribeObliqueModeChanged(new VelmeTro.Embedded.HardwareModel.ControlChanged(ObliqueMode_Changed));
				}
				if (_theMethods != null)
				{
					_theMicroscope.SubscribeMethodsEvent(new VelmeTro.Embedded.HardwareModel.ContrastingMethodChanged(ContrastingMethod_Changed));
				}
			}
		}

		/// <summary>
		/// The mirror house is found by type id and cast. The other units come straight from
		/// microscope properties and may be null.
		/// </summary>
		private void InternalMapMicroscopeComponents()
		{
			if (Global.DemoMode) { return; }
			_theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope != null)
			{
				_theMirrorHouse = (ILMirrorHouse)_theMicroscope.FindUnit(TypeId.MICROSCOPE_IL_MIRROR);	// MirrorHouse
				_theILShutter = _theMicroscope.ILShutter;
				_theUVShutter = _theMicroscope.UVShutter;
				_theLampSwitch = _theMicroscope.LampSwitch;
				_theLamp = _theMicroscope.Lamp;
				_theMethods = _theMicroscope.Methods;
			}
		}
		#endregion
		#region Update data
		/// <summary>
		/// Polls every unit in turn. Each Update method returns early for a missing unit or a
		/// non-matching shutter type, and the button text is refreshed last.
		/// </summary>
		public override void UpdateData()
		{
			if (Global.DemoMode) { return; }
			UpdateMirrorHouse();
			UpdateILShutter();
			UpdateUVShutter();
			UpdateObliqueMode();
			UpdateExternalILLightsourceShutter();
			ShowShutterText();
		}
		#endregion

		#region helper
		/// <summary>
		/// Checks are ordered. ShowShutterOnly wins, then demo mode and an oblique stand force
		/// false, and only then does a missing mirror house mean shutter-only. For example, demo
		/// mode with ShowShutterOnly false gives false even though no mirror house is mapped.
		/// </summary>
		private bool IsLayoutShutterOnly
		{
			get
			{
				if (_showShutterOnly) return true;
				if (Global.DemoMode) { return false; }
				if (Helper.IsObliqueStand()) { return false; }
				if (_theMirrorHouse == null) { return true; }
				return false;
			}
		}

		/// <summary>
		/// Chooses the TL shutter icons for a DMI stand. Demo mode or a missing microscope gives
		/// false and thus the IL icons.
		/// </summary>
		private bool IsDMI
		{
			get
			{
				if (Global.DemoMode) { return false; }
				return (_theMicroscope != null && _theMicroscope.Microscope.StandType == StandType.Dmi);
			}
		}
		/// <summary>
		/// Shutter types other than IllumTL and IllumEpi leave the current button text unchanged.
		/// </summary>
		private void ShowShutterText()
		{
			if (_shutterType == VelmeTro.Embedded.HardwareModel.ShutterType.IllumTL)
			{
				ShutterOptionButton.Text = _locButtonTextIL;
			}
			if (_shutterType == VelmeTro.Embedded.HardwareModel.ShutterType.IllumEpi)
			{
				ShutterOptionButton.Text = _locButtonTextUV;
			}
		}
		#region U p d a t i n g   G U I   c o n t r o l s
		/// <summary>
		/// Runs only with a lamp on an oblique stand. A failed method read leaves UNDEF, which
		/// disables the checkbox. A failed lamp read leaves 0, which is shown unchecked. The two
		/// reads do not depend on each other.
		/// </summary>
		private void UpdateObliqueMode()
		{
			if (_theLamp == null) { return; }
			if (Helper.IsObliqueStand() == false) { return; }
			if (InvokeSelf(new ThreadStart(this.UpdateObliqueMode))) { return; }
			Method m = Method.UNDEF;
			try
			{
				if (_theMethods != null)
				{
					m = _theMethods.Current;
				}
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");	//lint !e534
			}
			ShowObliqueModeControl(m);
			

			int v = 0;
			try
			{
				v = _theLamp.ObliqueMode;
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");	//lint !e534
			}
			ShowObliqueModeValue(v);
		}

		private void ShowObliqueModeValue(int v)
		{
			// Only the value 1 checks the box. Every other value, including a failed read, clears
			// it.
			if (v == 1)
			{
				// Checked means off
				ObliqueModeCheckbox.Checked = true;
			}
			else
			{
				ObliqueModeCheckbox.Checked = false;
			}
		}

		/// <summary>
		/// Enables the checkbox only for the listed oblique methods. Any other method, UNDEF
		/// included, disables it.
		/// </summary>
		private void ShowObliqueModeControl(Method m)
		{
			bool b = false;
			switch(m)
			{
				case Method.IL_OBL:				
				case Method.ObliqueCondensor:	
				case Method.ObliqueContrast:		
				case Method.ObliqueFluorescent:	
				case Method.ObliqueConfocal:		
				case Method.ObliqueApo360:
					b = true;
					break;
			}
			ObliqueModeCheckbox.Enabled = b;
		}

		/// <summary>
		/// If the read throws, the preset value is passed on unchanged and ShowMirrorHouseValue
		/// maps it like any other value.
		/// </summary>
		private void UpdateMirrorHouse()
		{
			if (_theMirrorHouse == null) { return; }
			if (InvokeSelf(new ThreadStart(this.UpdateMirrorHouse))) { return; }
			int v = 2;
			try
			{
				v = _theMirrorHouse.Current;
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");	//lint !e534
			}
			ShowMirrorHouseValue(v);
		}
		/// <summary>
		/// Maps Inclined to toolbar button 0 and Straight to button 1. Any other value sets -1,
		/// which leaves no button selected.
		/// </summary>
		private void ShowMirrorHouseValue(int v)
		{
			switch (v)
			{
				case (int)EType.Inclined:	//Inclined
					MirrorHouseControl.SelectedButtonIndex = 0;
					break;
				case (int)EType.Straight:	//Straight
					MirrorHouseControl.SelectedButtonIndex = 1;
					break;
				default :	//Undefined
					MirrorHouseControl.SelectedButtonIndex = -1;
					break;
			}
		}
		/// <summary>
		/// Runs only for an existing IL shutter while ShutterType is IllumTL, so ShutterType
		/// decides which of the two shutter updates does any work.
		/// </summary>
		private void UpdateILShutter()
		{
			if (_theILShutter == null || _shutterType != VelmeTro.Embedded.HardwareModel.ShutterType.IllumTL ) { return; }
			if (InvokeSelf(new ThreadStart(this.UpdateILShutter))) { return; }
			int v = 0;
			try
			{
				v = _theILShutter.Current;
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");	//lint !e534
			}
			ShowILShutterValue(v);			
		}
		/// <summary>
		/// The UV shutter uses the same display method as the IL shutter, so the same two buttons
		/// show whichever shutter is selected.
		/// </summary>
		private void UpdateUVShutter()
		{
			if (_theUVShutter == null || _shutterType != VelmeTro.Embedded.HardwareModel.ShutterType.IllumEpi) { return; }
			if (InvokeSelf(new ThreadStart(this.UpdateUVShutter))) { return; }
			int v = 0;
			try
			{
				v = _theUVShutter.Current;
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");	//lint !e534
			}
			ShowILShutterValue(v);			
		}

		/// <summary>
		/// Only Light checks the buttons. None and unknown values clear them, and the option button
		/// always copies the checkbox state.
		/// </summary>
		private void ShowILShutterValue(int v)
		{
			switch (v)
			{
				case (int)LemsModes.None:	//Open - Off
					ShutterCheckbox.Checked = false;
					break;
				case (int)LemsModes.Light:	//Closed - On
					ShutterCheckbox.Checked = true;
					break;
				default:	//Undefined
					ShutterCheckbox.Checked = false;
					break;
			}
			ShutterOptionButton.Checked = ShutterCheckbox.Checked;
		}

		/// <summary>
		/// The external light-source shutter value is read from the IL shutter unit. On a failed
		/// read, 0 is passed on as is.
		/// </summary>
		private void UpdateExternalILLightsourceShutter()
		{
			if (_theILShutter == null || _shutterType != VelmeTro.Embedded.HardwareModel.ShutterType.IllumTL ) { return; }
			if (InvokeSelf(new ThreadStart(this.UpdateExternalILLightsourceShutter))) { return; }
			int v = 0;
			try
			{
				v = _theILShutter.ExtILLightSourceShutter;
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");	//lint !e534
			}
			ShowILShutter(v);
		}

		/// <summary>
		/// The value None or any unknown value shows the shutter button chosen by the same rule as
		/// UpdateCapabilities. Light hides both shutter buttons and the caption. Enabled state is
		/// not changed here.
		/// </summary>
		private void ShowILShutter(int nExternalLightsourceShutter)
		{
			bool bShowCaption = false;
			if (_theILShutter != null)
			{
				switch ((LemsModes)nExternalLightsourceShutter)
				{
					case LemsModes.None:		//Yellow = Off
						bShowCaption = true;
						break;
					case LemsModes.Light:		//Blue - Autorun
						bShowCaption = false;
						break;
					default:		//undefined
						bShowCaption = true;
						break;
				}
				if (bShowCaption)
				{
					if ((_theMirrorHouse == null || _showShutterOnly == true) && _showObliqueMode == false)
					{
						ShutterOptionButton.Visible = true;
						ShutterCheckbox.Visible = false;
					}
					else
					{
						ShutterOptionButton.Visible = false;
						ShutterCheckbox.Visible = true;
					}
				}
				else
				{
					ShutterCheckbox.Visible = false;
					ShutterOptionButton.Visible = false;
				}
				ShowShutterCaption(bShowCaption);
			}
		}

		/// <summary>
		/// Uses the same rule as BuildGUILayout_Caption, but only when the caption is wanted and
		/// the shutter buttons are shown.
		/// </summary>
		private void ShowShutterCaption(bool bShowCaption)
		{
			if (_showCaption == true)
			{
				if (bShowCaption == true)
				{
					bool b1 = _showShutterOnly == false;
					bool b2 = _theMirrorHouse != null || _theILShutter != null;
					bool b3 = _showShutterOnly == true;
					bool b4 = _theILShutter != null;
					CaptionLabel.Visible = b3 && b4 || b1 && b2;
				}
				else
				{
					CaptionLabel.Visible = false;
				}
			}
			else
			{
				CaptionLabel.Visible = false;
			}

		}
		#endregion

		#region Eventhandling
		//========================================================================
		private void Instance_CultureChanged(object sender, EventArgs e)
		{
			// Reloads icons and texts only. Visibility and enabled state are not recomputed.
			LoadResources();
		}

		private void ILShutter_Changed(Unit u, int pos)
		{
			// Hardware events are ignored while the control is not Activated. InvokeSelf gets the
			// same handler and arguments, and when it returns true this call stops there.
			if (Activated == false) { return; }
			if (InvokeSelf(new ControlChanged(ILShutter_Changed), u, pos)) { return; }
			// Any type other than IllumEpi shows IL shutter positions, while UpdateILShutter polls
			// only under IllumTL.
			if (_shutterType != VelmeTro.Embedded.HardwareModel.ShutterType.IllumEpi)
			{
				ShowILShutterValue(pos);
			}
		}
		private void UVShutter_Changed(Unit u, int pos)
		{
			if (Activated == false) { return; }
			if (InvokeSelf(new ControlChanged(UVShutter_Changed), u, pos)) { return; }
			// UV positions are shown only while ShutterType is IllumEpi, so they never overwrite
			// the IL display.
			if (_shutterType == VelmeTro.Embedded.HardwareModel.ShutterType.IllumEpi)
			{
				ShowILShutterValue(pos);
			}
		}
		private void ExtILLightSourceShutter_Changed(Unit u, int pos)
		{
			if (Activated == false) { return; }
			if (InvokeSelf(new ControlChanged(ExtILLightSourceShutter_Changed), u, pos)) { return; }
			// A pushed external light-source value changes the shutter button and caption
			// visibility, as the polled one does.
			ShowILShutter(pos);
		}

		private void LampSwitch_Changed(Unit u, int pos)
		{
			// Takes the same Activated and InvokeSelf path as the other handlers before the full
			// refresh below.
			if (Activated == false) { return; }
			if (InvokeSelf(new ControlChanged(LampSwitch_Changed), u, pos)) { return; }
			// Another lamp may come with another mirror, shutter and oblique state.
			UpdateData();
		}

		private void TLMirrorHouse_Changed(Unit u, int pos)
		{
			if (Activated == false) { return; }
			if (InvokeSelf(new ControlChanged(this.TLMirrorHouse_Changed), u, pos)) { return; }
			// Pushed mirror positions use the same mapping as polled ones.
			ShowMirrorHouseValue(pos);
		}

		private void ObliqueMode_Changed(Unit u, int pos)
		{
			if (Activated == false) { return; }
			if (InvokeSelf(new ControlChanged(this.ObliqueMode_Changed), u, pos)) { return; }
			// A pushed value of 1 checks the box, as in ShowObliqueModeValue.
			ShowObliqueModeValue(pos);
		}

		private void ContrastingMethod_Changed(Unit u, Method m)
		{
			// Has no Activated check, so method changes enable or disable the oblique checkbox
			// even while the control is inactive.
			if (InvokeSelf(new ContrastingMethodChanged(this.ContrastingMethod_Changed), u, m)) { return; }
			ShowObliqueModeControl(m);
		}
		#endregion
	
		#region button handler
		/// <summary>
		/// Selected index 0 writes Inclined and 1 writes Straight. Any other index, such as -1,
		/// writes nothing.
		/// </summary>
		private void MirrorHouseControl_Click(object sender, EventArgs e)
		{
			if (Global.DemoMode) { return; }
			if (_theMirrorHouse == null) { return; }
			int v = MirrorHouseControl.SelectedButtonIndex;
			try
			{
				switch (v)
				{
					case 0:	//Inclined
						_theMirrorHouse.Current = (int)EType.Inclined;
						break;
					case 1:	//Straight
						_theMirrorHouse.Current = (int)EType.Straight;
						break;
				}
			}
			catch (CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");	//lint !e534
			}
		}

		/// <summary>
		/// Both shutter buttons come here. The click writes Autorun to the shutter chosen by
		/// ShutterType and leaves the checked display to later shown values. A missing shutter
		/// simply returns.
		/// </summary>
		private void ShutterCheckbox_Click(object sender, EventArgs e)
		{
			if (Global.DemoMode) { return; }
			if (_shutterType == VelmeTro.Embedded.HardwareModel.ShutterType.IllumTL)
			{
				if (_theILShutter == null) { return; }
				try
				{
					_theILShutter.Current = (int)LemsModes.Autorun;	//Autorun
				}
				catch (CommunicationException ex)
				{
					Global.Log.WriteLine(ex, "catch CommunicationException");	//lint !e534
				}
			}
			if (_shutterType == VelmeTro.Embedded.HardwareModel.ShutterType.IllumEpi)
			{
				if (_theUVShutter == null) { return; }
				try
				{
					_theUVShutter.Current = (int)LemsModes.Autorun;	//Autorun
				}
				catch (CommunicationException ex)
				{
					Global.Log.WriteLine(ex, "catch CommunicationException");	//lint !e534
				}
			}
		}

		/// <summary>
		/// With AutoCheck off, Checked still holds the last shown state. For example, a lamp value
		/// of 1 showed as checked, so a click writes 0, and the next shown value of 0 clears the
		/// box. In demo mode _theLamp stays null, so this returns at once.
		/// </summary>
		private void ObliqueModeCheckbox_Click(object sender, EventArgs e)
		{
			if (_theLamp == null) { return; }
			bool b = ObliqueModeCheckbox.Checked;
			try
			{
				if (b)
				{
					// Checked means off
					_theLamp.ObliqueMode = 0;					
				}
				else 
				{
					_theLamp.ObliqueMode = 1;					
				}
			}
			catch(CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");	//lint !e534
			}
		}
		#endregion
		#endregion
	}
}
