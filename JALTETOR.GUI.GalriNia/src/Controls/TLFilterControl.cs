/*
 * Shows the transmitted-light filter and shutter state of the microscope as buttons, and lets the
 * user move those units. BuildGUILayout looks up the two filters and the TL and UV shutters from
 * Global.theHAL, then loads images and localized text. It then sets which buttons are visible and
 * enabled from which units exist and are motorized, places the caption, and subscribes to hardware
 * and culture events. UpdateData, the ShutterType setter and the unit change callbacks all end in
 * ShowCurrent methods that show position 1 as checked. Clicks only write to the unit's Current,
 * and the buttons follow the reported position because they don't check themselves.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Reflection;

using VelmeTro;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.WinCE.HelperClasses;
using JALTETOR.GUI.GalriNia;
using QVGACompactGUI = VelmeTro.QVGACompactGUI;

namespace JALTETOR.GUI.GalriNia.Controls
{
	///<summary>
	///Free resizable user control for Trino
	///The user can control the TLFilter-Units (2 filters and a shutter)
	///</summary>
	public class TLFilterControl : VelmeTro.WinCE.QVGACompactGUI.LASSubControlClass
	{
		#region member variables
		/// <summary>
		/// Set by InternalMapMicroscopeComponents on each BuildGUILayout; while null, the unit
		/// fields below are left as they were.
		/// </summary>
		private VelmeTro.Embedded.Hal.EHALMicroscope		_theMicroscope;
		/// <summary>
		/// Null when no such unit is found, which hides the matching filter button outside demo
		/// mode.
		/// </summary>
		private VelmeTro.Embedded.TLFilter				_theTLFilter1;
		private VelmeTro.Embedded.TLFilter				_theTLFilter2;

		private VelmeTro.Embedded.Shutter					_theTLShutter;
		/// <summary>
		/// Has no button of its own; it shares ShutterCheckbox and ShutterOptionButton when
		/// _shutterType is UV.
		/// </summary>
		private VelmeTro.Embedded.Shutter					_theUVShutter;

		/// <summary>
		/// Cached by LoadResources_Text; ShowShutterText chooses between the TL and UV button
		/// texts.
		/// </summary>
		private string		_locCaption;
		private string		_locButtonTextTL;
		private string		_locButtonTextUV;

		private bool	_showShutterOnly = false;
		/// <summary>
		/// Chooses which shutter the shared shutter buttons read, show and drive.
		/// </summary>
		private HardwareModel.ShutterType _shutterType;

		private System.ComponentModel.IContainer components;

		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton	Filter1Checkbox;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton	Filter2Checkbox;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton	ShutterCheckbox;

		private System.Windows.Forms.Label CaptionLabel;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAOptionIconButton ShutterOptionButton;
		/// <summary>
		/// Filled by LoadResources_Images in a fixed order, because the buttons refer to its slots
		/// by index.
		/// </summary>
		private ImageList imageList1 = new ImageList();
		#endregion

		#region properties

		/// <summary>
		/// ShowShutterOnly
		/// 
		/// forces the layout to show only the shutter
		///  default = false;
		///  possible values are: true or false
		/// </summary>
		[DefaultValue(false)]
		public bool	ShowShutterOnly
		{
			get {return _showShutterOnly;}
			set
			{
				// Returns early so an unchanged value doesn't reload the texts.
				if (_showShutterOnly == value)
					return;

				_showShutterOnly = value;
				// Only the caption texts are refreshed here; button visibility follows the new
				// value only on the next BuildGUILayout.
				LoadResources_Text();
			}
		}

		/// <summary>
		/// ShutterType
		/// 
		/// Shows the UserControl TL-Shutter or UV-Shutter
		///  default = ShutterType.TransmittedLight;
		///  possible values are: ShutterType.TransmittedLight or ShutterType.UV
		/// </summary>
		[DefaultValue(false)]
		public HardwareModel.ShutterType		ShutterType
		{
			get{ return _shutterType;}
			set
			{
				// Both update methods return unless _shutterType matches, so only the shutter for
				// the new type is read from hardware.
				_shutterType = value;
				if (_shutterType == HardwareModel.ShutterType.UV)
					UpdateUVShutter();
				else
					UpdateTLShutter();

				ShowShutterText();
			}
		}

		/// <summary>
		/// ShowCaption
		/// 
		///  default = true;
		///  possible values are: true or false
        ///  if ShowCaption == false --> the caption label is hidden.
		/// </summary>
		[DefaultValue(true)]
		public bool ShowCaption
		{
			get {return _showCaption;}
			set
			{
				if (_showCaption == value)
					return;

				_showCaption = value;
                // Only the caption and the vertical button positions are recomputed; the units and
                // subscriptions are left alone.
                BuildGUILayout_Caption();
			}
		}
		#endregion

		#region constructor

		/// <summary>
		/// Backing field for ShowCaption; starts true to match its DefaultValue.
		/// </summary>
		private bool _showCaption = true;

		public TLFilterControl()
		{
			InitializeComponent();
            // The old style moves the controls from their designer positions, for example
            // Filter1Checkbox from x 1 to x -2 and ShutterOptionButton from y 60 to y 62.
            if (!QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
            {
                Filter1Checkbox.Location = new System.Drawing.Point(-2, 41);
                Filter2Checkbox.Location = new System.Drawing.Point(72, 41);
                ShutterCheckbox.Location = new System.Drawing.Point(146, 41);
                ShutterOptionButton.Location = new System.Drawing.Point(0, 62);
                CaptionLabel.Location = new System.Drawing.Point(4, 5);
            }
		}
		#endregion

		#region load resources
		/// <summary>
		/// Images come before text; both run again when the culture changes.
		/// </summary>
		private void LoadResources()
		{
			LoadResources_Images();
			LoadResources_Text();
		}

		private void LoadResources_Images()
		{
			this.SuspendLayout();
			// Icons are read from the assembly that holds BRAVOZA2TextLinesButton, named with the
			// current style assembly's prefix, so each style brings its own set.
			Assembly executingAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;   
			// Clearing first keeps a reload from appending a second set, which would push the
			// icons off the indexes the buttons use.
			imageList1.Images.Clear();
			imageList1.ImageSize = new System.Drawing.Size(QVGACompactGUI.CurrentStyleAssemblyName.IconSize, QVGACompactGUI.CurrentStyleAssemblyName.IconSize);
			Image			theImage;

			// DMI stands get the IL shutter icons and others the TL ones; both sets fill slots 0
			// to 2, so the indexes below hold either way.
			if (IsDMI)
			{
				theImage = new Bitmap(executingAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterStandardIL24.png"));
				imageList1.Images.Add(theImage);
				theImage = new Bitmap(executingAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterSelectedIL24.png"));
				imageList1.Images.Add(theImage);
				theImage = new Bitmap(executingAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterDisabledIL24.png"));
				imageList1.Images.Add(theImage);
			}
			else
			{
				theImage = new Bitmap(executingAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterStandardTL24.png"));
				imageList1.Images.Add(theImage);
				theImage = new Bitmap(executingAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterSelectedTL24.png"));
				imageList1.Images.Add(theImage);
				theImage = new Bitmap(executingAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".ShutterDisabledTL24.png"));
				imageList1.Images.Add(theImage);
			}
			// The filter icons fill slots 3 to 8, in the order standard, selected, disabled for
			// each filter.
			theImage = new Bitmap(executingAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Filter1Standard24.png"));
			imageList1.Images.Add(theImage);		
			theImage = new Bitmap(executingAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Filter1Selected24.png"));
			imageList1.Images.Add(theImage);
			theImage = new Bitmap(executingAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Filter1Disabled24.png"));
			imageList1.Images.Add(theImage);
			theImage = new Bitmap(executingAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Filter2Standard24.png"));
			imageList1.Images.Add(theImage);
			theImage = new Bitmap(executingAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Filter2Selected24.png"));
			imageList1.Images.Add(theImage);
			theImage = new Bitmap(executingAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".Filter2Disabled24.png"));
			imageList1.Images.Add(theImage);

			// Each button's three indexes match the order of the Adds above: shutter 0,1,2, filter
			// 1 3,4,5, filter 2 6,7,8. Reordering the Adds breaks this mapping.
			ShutterCheckbox.ImageList			= imageList1;
			ShutterCheckbox.ImageIndex			= 0;
			ShutterCheckbox.ImageIndexSelected	= 1;
			ShutterCheckbox.ImageIndexDisabled	= 2;

			Filter1Checkbox.ImageList			= imageList1;
			Filter1Checkbox.ImageIndex			= 3;
			Filter1Checkbox.ImageIndexSelected	= 4;
			Filter1Checkbox.ImageIndexDisabled	= 5;

			Filter2Checkbox.ImageList			= imageList1;
			Filter2Checkbox.ImageIndex			= 6;
			Filter2Checkbox.ImageIndexSelected	= 7;
			Filter2Checkbox.ImageIndexDisabled	= 8;
			this.ResumeLayout(false);
		}

		private void LoadResources_Text()
		{
			this.SuspendLayout();

			// IsLayoutShutterOnly reads the unit fields, so the caption choice relies on
			// InternalMapMicroscopeComponents having run first.
			if (IsLayoutShutterOnly)
			{
				_locCaption     = ResourceManager.Instance.GetString("TLFilterShutterControl_Label_ShutterOnly");
			}
			else
			{
				_locCaption     = ResourceManager.Instance.GetString("TLFilterShutterControl_Label");
			}

			_locButtonTextTL     = ResourceManager.Instance.GetString("TabPage1_UserControl1_ButtonShutter_TL");
			_locButtonTextUV     = ResourceManager.Instance.GetString("TabPage1_UserControl1_ButtonShutter_UV");

			this.Caption			= _locCaption;
			CaptionLabel.Text		= _locCaption;
			// The TL text is always set here; the UV text is applied only when ShowShutterText
			// runs from UpdateData or the ShutterType setter.
			ShutterOptionButton.Text	= _locButtonTextTL;

			this.ResumeLayout(false);
		}

		/// <summary>
		/// True when forced, or outside demo mode when neither filter exists. Example: real
		/// hardware with only a TL shutter gives true, while demo mode with no filters gives false.
		/// </summary>
		private bool IsLayoutShutterOnly
		{
			get
			{
				if (_showShutterOnly)
					return true;

				if (Global.DemoMode)
				{
					if (_theTLFilter1 == null && _theTLFilter2 == null)
						return false;
				}
				else
				{
					if (_theTLFilter1 == null && _theTLFilter2 == null)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// True only outside demo mode, for a mapped microscope whose stand type is Dmi; this picks
		/// the shutter icon set.
		/// </summary>
		private bool IsDMI
		{
			get
			{
				if (Global.DemoMode)
					return false;

				if (_theMicroscope == null)
					return false;

				if (_theMicroscope.Microscope.StandType == VelmeTro.Embedded.StandType.Dmi)
					return true;

				return false;			
			}
		}
		#endregion

		#region buildgui
		/// <summary>
		/// build gui only with components, which exists.
		/// TLFilter-Units could be exists one, two or no pieces
		/// TL Shutter unit could be exists or not
		/// </summary>
		public override void BuildGUILayout()
		{
			// Must run before LoadResources, because IsDMI and IsLayoutShutterOnly read the mapped
			// units.
			InternalMapMicroscopeComponents();
			LoadResources();

			// In demo mode the visible and enabled states of the buttons are not touched here.
			if (!Global.DemoMode)
			{
				//show filter button? not in shutter layout
				if (_theTLFilter1==null || _showShutterOnly)
				{
					Filter1Checkbox.Visible = false;
				}
				else
				{
					Filter1Checkbox.Visible = true;
					// A filter that is not motorized keeps its button visible but disabled.
					if (_theTLFilter1.Motorization == VelmeTro.Embedded.HardwareModel.MotorizationType.Motorized)
						Filter1Checkbox.Enabled = true;
					else
						Filter1Checkbox.Enabled = false;
				}

				//show filter button? not in shutter layout
				if (_theTLFilter2==null || _showShutterOnly)
				{
					Filter2Checkbox.Visible = false;
				}
				else
				{
					Filter2Checkbox.Visible = true;
					if (_theTLFilter2.Motorization == VelmeTro.Embedded.HardwareModel.MotorizationType.Motorized)
						Filter2Checkbox.Enabled = true;
					else
						Filter2Checkbox.Enabled = false;
				}

				//show shutter button?
				if (_theTLShutter == null)
				{
					// The choice rests on the TL shutter alone: without one, both shutter buttons
					// are hidden whatever _theUVShutter holds.
					ShutterCheckbox.Visible = false;
					ShutterOptionButton.Visible = false;
				}
				else 
				{
					// With no filters, or in the forced shutter layout, the wide option button
					// replaces the small checkbox; both call ShutterCheckbox_Click.
					if ((_theTLFilter1 == null && _theTLFilter2 == null) || _showShutterOnly)
					{
						//show option button instead of shutter button
						ShutterOptionButton.Visible = true;
						ShutterCheckbox.Visible		= false;
						if (_theTLShutter.Motorization == VelmeTro.Embedded.HardwareModel.MotorizationType.Motorized)
							ShutterOptionButton.Enabled = true;
						else
							ShutterOptionButton.Enabled = false;
					}
					else
					{ 
						ShutterOptionButton.Visible = false;
						//show shutter button
						ShutterCheckbox.Visible		= true;
						if (_theTLShutter.Motorization == VelmeTro.Embedded.HardwareModel.MotorizationType.Motorized)
							ShutterCheckbox.Enabled = true;
						else
							ShutterCheckbox.Enabled = false;
					}
				}
			}
			// Caption visibility depends on the mapped units, and subscribing needs them too, so
			// both come after the mapping above.
			BuildGUILayout_Caption();
			SubscribeEventhandlers();
		}

        private void BuildGUILayout_Caption()
        {
            // Both branches place the buttons at y 37 and the option button at y 45, or y 49 in
            // the old style; only the caption's visibility differs.
            if (!_showCaption)
            {
				CaptionLabel.Visible = false;
				Filter1Checkbox.Top = 37;
				Filter2Checkbox.Top = 37;
				ShutterCheckbox.Top = 37;
				ShutterOptionButton.Top = 37+8;

                if (!QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
                {
                    ShutterOptionButton.Top = 37 + 12;
                }
            }
            else
            {
                // The caption shows only if a unit it describes exists. Example: with
                // _showShutterOnly true and only filters present it is hidden; with it false and
                // only a TL shutter present it is shown.
                CaptionLabel.Visible =
                     (!_showShutterOnly && (_theTLFilter1 != null || _theTLFilter2 != null || _theTLShutter != null))
                     ||
                     (_showShutterOnly && _theTLShutter != null);
				
				Filter1Checkbox.Top = 37;
				Filter2Checkbox.Top = 37;
				ShutterCheckbox.Top = 37;
				ShutterOptionButton.Top = 37+8;

                if (!QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
                {
                    ShutterOptionButton.Top = 37 + 12;
                }
            }
        }

		private void InternalMapMicroscopeComponents()
		{
			// Replaced on every call; when this is null, the filter and shutter fields keep their
			// earlier values.
			_theMicroscope			= Global.theHAL.Microscope;

			if (_theMicroscope != null)
			{
				// FindUnit's result is cast to TLFilter.
				_theTLFilter1 = (VelmeTro.Embedded.TLFilter)_theMicroscope.FindUnit(HardwareModel.TypeId.TLFilter1);
				_theTLFilter2 = (VelmeTro.Embedded.TLFilter)_theMicroscope.FindUnit(HardwareModel.TypeId.TLFilter2);

				_theTLShutter = _theMicroscope.TLShutter;
				_theUVShutter = _theMicroscope.UVShutter;
			}
		}
		#endregion

		#region update data
		/// <summary>
		/// Updates the local values from the microscope and forces a GUI Refresh
		/// This method is normaly called for initialisation
		/// </summary>
		public override void UpdateData()
		{
			// In demo mode nothing is read from hardware and the buttons keep their current check
			// state.
			if (Global.DemoMode)
				return;

			UpdateTLFilter();
			// Both shutter updates are called, but the _shutterType guard in each lets only one of
			// them read hardware.
			UpdateTLShutter();
			UpdateUVShutter();
			ShowShutterText();
		}

		private void UpdateTLShutter()
		{
			if (_theTLShutter == null)
				return;

			if(_shutterType != HardwareModel.ShutterType.TransmittedLight)
				return;

			// Off the UI thread, this method runs itself again through Invoke and returns, so the
			// hardware read and the button update happen on the UI thread.
			if (this.InvokeRequired)
			{
				Invoke(new ThreadStart(UpdateTLShutter));
				return;
			}
			int		pos = 0;
		
			pos = _theTLShutter.Current;
			ShowCurrentTLShutter(pos);
		}

		private void UpdateUVShutter()
		{
			if (_theUVShutter == null)
				return;

			if(_shutterType != HardwareModel.ShutterType.UV)
				return;

			// Uses the base helper in place of the InvokeRequired check in UpdateTLShutter; when
			// it returns true, this call stops.
			if (base.InvokeSelf(new ThreadStart(UpdateUVShutter)))
				return;

			int		pos = 0;

			// If a CommunicationException is thrown, pos stays 0 after logging, so the button is
			// shown unchecked.
			try
			{
				pos = _theUVShutter.Current;
			}
			catch (VelmeTro.Embedded.CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
			
			ShowCurrentTLShutter(pos);
		}

		/// <summary>
		/// Shared by the TL and UV paths, and it sets both shutter buttons so whichever is visible
		/// is current. Position 1 gives checked; 0 or any other value, for example 2, gives
		/// unchecked.
		/// </summary>
		private void ShowCurrentTLShutter(int pos)
		{
			switch (pos)
			{
				case 0:
					ShutterCheckbox.Checked = false;
					break;
				case 1:
					ShutterCheckbox.Checked = true;
					break;
				default:
					ShutterCheckbox.Checked = false;
					break;
			}
			ShutterOptionButton.Checked = ShutterCheckbox.Checked;
		}

		private void UpdateTLFilter()
		{
			if (base.InvokeSelf(new ThreadStart(UpdateTLFilter)))
				return;

			// Both reads sit in one try, so an exception on filter 1 also skips reading filter 2.
			try
			{
				if (_theTLFilter1 != null)
				{
					int		pos1 = _theTLFilter1.Current;
					ShowCurrentTLFilter1(pos1);
				}
			
				if (_theTLFilter2 != null)
				{
					int		pos2 = _theTLFilter2.Current;
					ShowCurrentTLFilter2(pos2);
				}
			}
			catch (VelmeTro.Embedded.CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

		private void ShowShutterText()
		{
			// For any other _shutterType the button text is left unchanged.
			if (_shutterType == HardwareModel.ShutterType.TransmittedLight)
				ShutterOptionButton.Text	= _locButtonTextTL;

			if (_shutterType == HardwareModel.ShutterType.UV)
				ShutterOptionButton.Text	= _locButtonTextUV;
		}

		/// <summary>
		/// Same mapping as the shutter: 1 gives checked, and every other position gives unchecked.
		/// </summary>
		private void ShowCurrentTLFilter2(int pos)
		{
			switch (pos)
			{
				case 0:
					Filter2Checkbox.Checked = false;
					break;
				case 1:
					Filter2Checkbox.Checked = true;
					break;
				default:
					Filter2Checkbox.Checked = false;
					break;
			}
		}

		/// <summary>
		/// Same mapping for filter 1: 1 gives checked, and every other position gives unchecked.
		/// </summary>
		private void ShowCurrentTLFilter1(int pos)
		{
			switch (pos)
			{
				case 0:
					Filter1Checkbox.Checked = false;
					break;
				case 1:
					Filter1Checkbox.Checked = true;
					break;
				default:
					Filter1Checkbox.Checked = false;
					break;
			}
		}
		#endregion

		#region EventHandler
		/// <summary>
		/// The culture event is hooked in both modes; demo mode returns before touching any unit.
		/// </summary>
		private void SubscribeEventhandlers()
		{
			if (Global.DemoMode)
			{
				ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
				return;
			}

			ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);
			if (_theMicroscope!=null)
			{
				if (_theTLFilter1 != null)
				{
					_theTLFilter1.Subscribe(new HardwareModel.ControlChanged(TLFilter1_Changed));
				}
				if (_theTLFilter2 != null)
				{
					_theTLFilter2.Subscribe(new HardwareModel.ControlChanged(TLFilter2_Changed));
				}
				if (_theTLShutter != null)
				{
					_theTLShutter.Subscribe(new HardwareModel.ControlChanged(TLShutter_Changed));
				}
				if (_theUVShutter != null)
				{
					// The UV shutter is subscribed through the microscope rather than through the
					// unit itself.
					_theMicroscope.SubscribeUVShutterControlEvent(new HardwareModel.ControlChanged(UVShutter_Changed));
				}
			}
		}

		/// <summary>
		/// Unlike UVShutter_Changed, this has no _shutterType check, so TL shutter positions reach
		/// the shared buttons in either mode.
		/// </summary>
		private void TLShutter_Changed(VelmeTro.Embedded.Unit u, int pos)
		{
			// While Activated is false, events are dropped and the buttons don't change until
			// UpdateData or a later event.
			if (!Activated) return;

			if (base.InvokeSelf(new HardwareModel.ControlChanged(TLShutter_Changed), new object[]{u,pos}))
				return;

			ShowCurrentTLShutter(pos);
		}

		private void UVShutter_Changed(VelmeTro.Embedded.Unit u, int pos)
		{
			if(!Activated) return;

			if(base.InvokeSelf(new HardwareModel.ControlChanged(UVShutter_Changed), new object[]{u, pos}))
				return;

			// The type check comes after marshalling, so it runs on the UI thread.
			if(_shutterType != HardwareModel.ShutterType.UV)
				return;

			ShowCurrentTLShutter(pos);
		}

		private void TLFilter2_Changed(VelmeTro.Embedded.Unit u, int pos)
		{
			if (!Activated) return;

			if (base.InvokeSelf(new HardwareModel.ControlChanged(TLFilter2_Changed), new object[]{u,pos}))
				return;

			ShowCurrentTLFilter2(pos);
		}

		private void TLFilter1_Changed(VelmeTro.Embedded.Unit u, int pos)
		{
			if (!Activated) return;

			if (base.InvokeSelf(new HardwareModel.ControlChanged(TLFilter1_Changed), new object[]{u, pos}))
				return;

			ShowCurrentTLFilter1(pos);
		}

		private void Instance_CultureChanged(object sender, EventArgs e)
		{
			// Reloads the images and texts in the new culture; visibility and subscriptions are
			// left as they are.
			LoadResources();
		}

		/// <summary>
		/// Writes 2 to Current and leaves the check state alone, since AutoCheck is off; the button
		/// changes only when TLFilter1_Changed reports a position. Communication errors are only
		/// logged.
		/// </summary>
		private void Filter1Checkbox_Click(object sender, System.EventArgs e)
		{
			if (_theTLFilter1 == null)
				return;

			try
			{
                _theTLFilter1.Current = 2;
			}
			catch (VelmeTro.Embedded.CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

		/// <summary>
		/// Same as Filter1Checkbox_Click, but for filter 2; its button follows TLFilter2_Changed.
		/// </summary>
		private void Filter2Checkbox_Click(object sender, System.EventArgs e)
		{
			if (_theTLFilter2 == null)
				return;

			try
			{
				_theTLFilter2.Current = 2;
			}
			catch (VelmeTro.Embedded.CommunicationException ex)
			{
				Global.Log.WriteLine(ex, "catch CommunicationException");
			}
		}

		private void ShutterCheckbox_Click(object sender, System.EventArgs e)
		{
			// _shutterType picks the shutter that receives the write; with the matching unit
			// missing, the method returns and writes nothing.
			if (_shutterType == HardwareModel.ShutterType.TransmittedLight)
			{
				if (_theTLShutter == null)
					return;

				try
				{
                    _theTLShutter.Current = 2;
				}
				catch (VelmeTro.Embedded.CommunicationException ex)
				{
					Global.Log.WriteLine(ex, "catch CommunicationException");
				}
			}
			if (_shutterType == HardwareModel.ShutterType.UV)
			{
				if (_theUVShutter == null)
					return;

				try
				{
                    _theUVShutter.Current = 2;
				}
				catch (VelmeTro.Embedded.CommunicationException ex)
				{
					Global.Log.WriteLine(ex, "catch CommunicationException");
				}
			}
		}
		#endregion

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here; the base class then does its own
			// cleanup.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.Filter1Checkbox = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
			this.Filter2Checkbox = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
			this.ShutterCheckbox = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAMiniButton();
			this.CaptionLabel = new System.Windows.Forms.Label();
			this.ShutterOptionButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAOptionIconButton();
			this.SuspendLayout();
			// 
			// Filter1Checkbox
			// 
			this.Filter1Checkbox.AutoCheck = false;
			this.Filter1Checkbox.BackColor = QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.Filter1Checkbox.BlackSelectedBackground = false;
			this.Filter1Checkbox.Blinking = false;
			this.Filter1Checkbox.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.Filter1Checkbox.Checked = false;
			this.Filter1Checkbox.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.Filter1Checkbox.ImageIndex = -1;
			this.Filter1Checkbox.ImageIndexDisabled = -1;
			this.Filter1Checkbox.ImageIndexSelected = -1;
			this.Filter1Checkbox.ImageList = null;
			this.Filter1Checkbox.Location = new System.Drawing.Point(1, 41);
			this.Filter1Checkbox.Name = "Filter1Checkbox";
			this.Filter1Checkbox.Size = new System.Drawing.Size(78, 60);
			this.Filter1Checkbox.TabIndex = 0;
			this.Filter1Checkbox.Click += new System.EventHandler(Filter1Checkbox_Click);
			// 
			// Filter2Checkbox
			// 
			this.Filter2Checkbox.AutoCheck = false;
			this.Filter2Checkbox.BackColor = QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.Filter2Checkbox.BlackSelectedBackground = false;
			this.Filter2Checkbox.Blinking = false;
			this.Filter2Checkbox.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.Filter2Checkbox.Checked = false;
			this.Filter2Checkbox.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Bold);
			this.Filter2Checkbox.ImageIndex = -1;
			this.Filter2Checkbox.ImageIndexDisabled = -1;
			this.Filter2Checkbox.ImageIndexSelected = -1;
			this.Filter2Checkbox.ImageList = null;
			this.Filter2Checkbox.Location = new System.Drawing.Point(76, 41);
			this.Filter2Checkbox.Name = "Filter2Checkbox";
			this.Filter2Checkbox.Size = new System.Drawing.Size(78, 60);
			this.Filter2Checkbox.TabIndex = 1;
			this.Filter2Checkbox.Click += new System.EventHandler(Filter2Checkbox_Click);
			// 
			// ShutterCheckbox
			// 
			this.ShutterCheckbox.AutoCheck = false;
			this.ShutterCheckbox.BackColor = QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.ShutterCheckbox.BlackSelectedBackground = false;
			this.ShutterCheckbox.Blinking = false;
			this.ShutterCheckbox.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
			this.ShutterCheckbox.Checked = false;
			this.ShutterCheckbox.ImageIndex = -1;
			this.ShutterCheckbox.ImageIndexDisabled = -1;
			this.ShutterCheckbox.ImageIndexSelected = -1;
			this.ShutterCheckbox.ImageList = null;
			this.ShutterCheckbox.Location = new System.Drawing.Point(151, 41);
			this.ShutterCheckbox.Name = "ShutterCheckbox";
			this.ShutterCheckbox.Size = new System.Drawing.Size(78, 60);
			this.ShutterCheckbox.TabIndex = 2;
			this.ShutterCheckbox.Click += new System.EventHandler(ShutterCheckbox_Click);
			// 
			// CaptionLabel
			// 
			this.CaptionLabel.BackColor = QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.CaptionLabel.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.CaptionLabel.Location = new System.Drawing.Point(8, 5);
			this.CaptionLabel.Name = "CaptionLabel";
			this.CaptionLabel.Size = new System.Drawing.Size(172, 28);
			this.CaptionLabel.Text = "Filter / Shutter";
			// 
			// ShutterOptionButton
			// 
			this.ShutterOptionButton.AutoCheck = false;
			this.ShutterOptionButton.BackColor = System.Drawing.Color.FromArgb(165, 166, 161);
			this.ShutterOptionButton.Checked = true;
			this.ShutterOptionButton.Location = new System.Drawing.Point(1, 60);
			this.ShutterOptionButton.Name = "ShutterOptionButton";
			this.ShutterOptionButton.Size = new System.Drawing.Size(208, 44);
			this.ShutterOptionButton.TabIndex = 15;
			this.ShutterOptionButton.Text = "TL-Shutter";
			this.ShutterOptionButton.Click += new System.EventHandler(ShutterCheckbox_Click);
			// 
			// TLFilterControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.Controls.Add(this.ShutterCheckbox);
			this.Controls.Add(this.Filter2Checkbox);
			this.Controls.Add(this.Filter1Checkbox);
			this.Controls.Add(this.ShutterOptionButton);
			this.Controls.Add(this.CaptionLabel);
			this.Name = "TLFilterControl";
			this.Size = new System.Drawing.Size(228, 108);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
