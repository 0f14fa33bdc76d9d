/*
 * Shows the microscope's FIM position on a counter button with a caption, and lets the user step
 * it by one. BuildGUILayout maps the hardware units from Global.theHAL, loads the coarse and fine
 * icons, reads the FIM descriptions, subscribes to hardware change events, then sets the range and
 * caption text. UpdateData and the handlers test the fields it fills. A button press writes the
 * new position to the hardware, and the display follows hardware notifications or UpdateData.
 * While another unit (IFW, ExM, SID) holds the mode, the button shows that name, and the next
 * press reactivates FIM instead of stepping.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using QVGACompactGUI = VelmeTro.QVGACompactGUI;
namespace JALTETOR.GUI.GalriNia.TabPage1
{
	public class FIMControl : VelmeTro.WinCE.QVGACompactGUI.LASSubControlClass
	{
		#region private

		private EHALMicroscope	_theMicroscope;
		private FIM				_theFIM;
		private IFW				_theIFW;
		private EXM				_theExM;
		private OpticGrid		_theOpticGrid;
		/// <summary>
		/// One description per FIM position, filled by ReadFIMValues; position n is shown from
		/// index n-1.
		/// </summary>
		private List<string>	_sFIMValues;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label CaptionLabel;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton FIMControl1;
		private string			_sFIMText = "";
		private bool			_showCaption = true;
		/// <summary>
		/// Cleared while the button shows an IFW, ExM or SID overlay; while false, a press calls
		/// ActivateExtMode instead of changing the value.
		/// </summary>
		private bool			_FIMActivated = true;


		#endregion

		#region construction / destruction
		public FIMControl()
		{
			InitializeComponent();

			// The older style uses positions that differ from the designer layout.
			if (!QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
			{
				FIMControl1.Location = new System.Drawing.Point(5, (46));
				CaptionLabel.Location = new System.Drawing.Point(11, (5));
			}

			// The button does not change its own value; presses go through the
			// DataValueIncreased/Decreased handlers, and the shown value changes only when
			// ShowCurrentFIMValue runs.
			FIMControl1.AutomaticallyChangeDataValue = false;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region public methodes
		public override void BuildGUILayout()
		{
			// Must come first: ReadFIMValues, SubscribeEventhandlers, GetAllRanges and
			// LoadLocalizedStrings all read the fields it fills.
			InternalMapMicroscopeComponents();

			System.Reflection.Assembly	thisAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;
			FIMControl1.UserImageList.ImageSize = new Size(10, 14);

			// Added in this order so the coarse icon is image 0 and the fine icon is image 1, the
			// indices that FIMControl_OnDataStepModeChanged selects.
			System.Drawing.Image bmp = new Bitmap(thisAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_coarse.png"));
			FIMControl1.UserImageList.Images.Add(bmp);

			bmp = new Bitmap(thisAssembly.GetManifestResourceStream(QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_fine.png"));
			FIMControl1.UserImageList.Images.Add(bmp);

			ReadFIMValues();

			SubscribeEventhandlers();

			GetAllRanges();
			LoadLocalizedStrings();
			SetLocalizedStrings();
		}

		private void BuildGUILayout_Caption()
		{
			// Without a caption the button moves up to the top edge; with one, it sits at 21,
			// below the label.
			if (!_showCaption)
			{
				CaptionLabel.Visible = false;
				FIMControl1.Top = (0);
				return;
			}

			CaptionLabel.Visible = true;
			FIMControl1.Top = (21);
		}

		private void InternalMapMicroscopeComponents()
		{
			// If the HAL has no microscope, the unit fields are not set and the hardware calls in
			// this class are skipped.
			_theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope != null)
			{
				_theFIM = _theMicroscope.FIM;
				_theExM = _theMicroscope.ExM;
				_theIFW = _theMicroscope.IFW;
				_theOpticGrid = _theMicroscope.OpticGrid;
			}
		}

		/// <summary>Gets or sets whether the label caption is visible</summary>
		[System.ComponentModel.DefaultValue(true)]
		public bool ShowCaption
		{
			get
			{
				return _showCaption;
			}
			set
			{
				// Relayout happens only on an actual change.
				if (_showCaption != value)
				{
					_showCaption = value;
					BuildGUILayout_Caption();
				}
			}
		}

		public override void UpdateData()
		{
			// In demo mode no hardware is polled.
			if (Global.DemoMode)
				return;

			UpdateFIM();
		}
		#endregion

		#region private methodes

		private void GetAllRanges()
		{
			if (_theMicroscope != null && _theFIM != null)
			{
				try
				{
					// Replaces the designer range of 1..255 with the FIM's own limits; on a
					// communication error the previous range stays.
					FIMControl1.DataMin = _theFIM.Min;
					FIMControl1.DataMax = _theFIM.Max;
				}
				catch (CommunicationException comEx)
				{
					Global.Log.WriteLine(comEx, "catch CommunicationException");
				}
			}
		}
		#endregion

		#region Localization

		private void LoadLocalizedStrings()
		{
			// An FIM unit named "EFIM" gets its own caption string.
			if (_theFIM != null && _theFIM.Name == "EFIM")
				_sFIMText = ResourceManager.Instance.GetString("TabPage1_UserControl1_EFIM");
			else
				_sFIMText = ResourceManager.Instance.GetString("TabPage1_UserControl1_FIM");
		}

		private void SetLocalizedStrings()
		{
			CaptionLabel.Text = _sFIMText;
		}
		#endregion

		#region old astro methodes

		private void ReadFIMValues()
		{
			_sFIMValues = new List<string>();

			if(_theMicroscope != null && _theFIM != null)
			{
				// Copies the descriptions in order, so list index i describes FIM position i+1
				// (see ShowCurrentFIMValue).
				int iCount = _theFIM.ControlDescriptions.Count;
				for (int i = 0;  i < iCount; i++)
				{
					_sFIMValues.Add(_theFIM.ControlDescriptions[i]);
				}
			}
		}

		private  void SetFIMValue(int iNewValue)
		{
			try
			{
				if(_theMicroscope != null && _theFIM != null)
				{
					// Only writes to the hardware; the button updates when the FIM change event or
					// the next UpdateData reports the new position.
					_theFIM.Current = iNewValue;
				}
			}
			catch (CommunicationException comEx)
			{
				Global.Log.WriteLine(comEx, "catch CommunicationException");
			}
		}

		private void UpdateFIM()
		{
			if(_theFIM == null)
				return;

			try
			{
				// Mode 0 is FIM itself and shows its position; 1 shows IFW; 2 shows SID when an
				// optic grid exists, otherwise ExM. Any other value leaves the display unchanged.
				switch(_theFIM.GetExtMode())
				{
				case 0:
					{
						_FIMActivated = true;
						ShowCurrentFIMValue(_theFIM.Current);
					}
					break;
				case 1:
					{
						ShowIFWEXM("IFW");
					}
					break;
				case 2:
					{
						if (_theOpticGrid != null)
						{
							ShowIFWEXM("SID");
						}
						else
						{
							ShowIFWEXM("ExM");
						}
					}
					break;
				}
			}
			catch (CommunicationException comEx)
			{
				Global.Log.WriteLine(comEx, "catch CommunicationException");
			}
		}

		private void ShowIFWEXM(string method)
		{
			// Marks FIM as inactive so the next button press reactivates it.
			_FIMActivated = false;
			FIMControl1.DisplayOverlayText = method;
			this.FIMControl1.Invalidate();

		}

		private void ShowCurrentFIMValue(int iValue)
		{
			// Positions are 1-based: value 3 shows description index 2. A value of 0, a negative
			// value or one past the list count leaves both value and text untouched.
			int ioldPos = iValue - 1;
			if ((ioldPos > -1) && (ioldPos < _sFIMValues.Count))
			{
				FIMControl1.DataValue = iValue;
				FIMControl1.DisplayOverlayText = _sFIMValues[ioldPos];
			}
		}

		private void OnControlFIMChanged(VelmeTro.Embedded.Unit theUnit, int iValue)
		{
			// Ignored while the control is not activated; when InvokeSelf returns true, this run
			// stops there.
			if (!Activated) return;
			if (this.InvokeSelf(new HardwareModel.ControlChanged(OnControlFIMChanged), theUnit, iValue))
				return;

			// Values of -1 and below are not treated as positions.
			if (iValue > -1)
			{
				ShowCurrentFIMValue(iValue);
			}
		}

		private void OnControlIFWChanged(VelmeTro.Embedded.Unit theUnit, int iValue)
		{
			if (!Activated) return;
			if (this.InvokeSelf(new HardwareModel.ControlChanged(OnControlIFWChanged), theUnit, iValue))
				return;

			ShowIFWEXM("IFW");
		}

		private void OnControlEXMChanged(VelmeTro.Embedded.Unit theUnit, int iValue)
		{
			if (!Activated) return;
			if (this.InvokeSelf(new HardwareModel.ControlChanged(OnControlEXMChanged), theUnit, iValue))
				return;

			ShowIFWEXM("ExM");
		}

		private void OnControlOpticGridChanged(VelmeTro.Embedded.Unit theUnit, int iValue)
		{
			if (!Activated) return;
			if (this.InvokeSelf(new HardwareModel.ControlChanged(OnControlOpticGridChanged), theUnit, iValue))
				return;

			ShowIFWEXM("SID");
		}

		/// <summary>
		/// Instance_CultureChanged
		/// </summary>
		private void Instance_CultureChanged(object sender, System.EventArgs e)
		{
			LoadLocalizedStrings();
			SetLocalizedStrings();
		}

		#endregion

		#region event delegates

		private void FIMControl_OnDataStepModeChanged(VelmeTro.WinCE.QVGACompactGUI.eDataStepMode enumMode)
		{
			// The user images are the coarse (0) and the fine (1) step icons.
			FIMControl1.DataStepMode = enumMode;
			FIMControl1.UserImageIndex = enumMode == VelmeTro.WinCE.QVGACompactGUI.eDataStepMode.Coarse ? 0 : 1;
		}

		private void FIMControl_DataValueIncreased(object sender, System.EventArgs e)
		{
			if(_theFIM != null)
			{
				try
				{
					// The first press after an overlay only switches the external mode back to
					// FIM; later presses step the value. _FIMActivated is set only if
					// ActivateExtMode did not throw.
					if (!_FIMActivated)
					{
						_theFIM.ActivateExtMode();
						_FIMActivated = true;
					}
					else
					{
						// Steps one up from the shown value, so 5 becomes 6; no range check is
						// made here.
						SetFIMValue(FIMControl1.DataValue + 1);
					}
				}
				catch (CommunicationException comEx)
				{
					Global.Log.WriteLine(comEx, "catch CommunicationException");
				}
			}
		}

		private void FIMControl_DataValueDecreased(object sender, System.EventArgs e)
		{
			if(_theFIM == null)
				return;

			try
			{
				if (!_FIMActivated)
				{
					_theFIM.ActivateExtMode();
					_FIMActivated = true;
				}
				else
				{
					// Mirrors the increase handler, stepping down by one.
					SetFIMValue(FIMControl1.DataValue - 1);
				}
			}
			catch (CommunicationException comEx)
			{
				Global.Log.WriteLine(comEx, "catch CommunicationException");
			}
		}
		#endregion

		#region subscribe-/unsubscribeEvents

		private void SubscribeEventhandlers()
		{
			// In demo mode only culture changes are followed and no hardware events are
			// subscribed.
			if (Global.DemoMode)
			{
				ResourceManager.Instance.CultureChanged += new EventHandler(this.Instance_CultureChanged);
				return;
			}

			ResourceManager.Instance.CultureChanged += new EventHandler(this.Instance_CultureChanged);
			// Each hardware subscription is made only if its unit was mapped, so absent units get
			// no handler.
			if (_theMicroscope != null && _theFIM!= null)
				_theMicroscope.SubscribeFIMControlEvent (new HardwareModel.ControlChanged(OnControlFIMChanged));

			if (_theMicroscope != null && _theIFW!= null)
				_theMicroscope.SubscribeIFWControlEvent (new HardwareModel.ControlChanged(OnControlIFWChanged));

			if (_theMicroscope != null && _theExM!= null)
				_theMicroscope.SubscribeEXMControlEvent (new HardwareModel.ControlChanged(OnControlEXMChanged));

			if (_theMicroscope != null && _theOpticGrid!= null)
				_theMicroscope.SubscribeOpticGridControlEvent (new HardwareModel.ControlChanged(OnControlOpticGridChanged));
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// These designer values are defaults: BuildGUILayout replaces the range, and the
		/// constructor may move both controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.CaptionLabel = new System.Windows.Forms.Label();
			this.FIMControl1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton();
			this.SuspendLayout();
			//
			// CaptionLabel
			//
			this.CaptionLabel.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.CaptionLabel.Location = new System.Drawing.Point(11, 5);
			this.CaptionLabel.Name = "CaptionLabel";
			this.CaptionLabel.Size = new System.Drawing.Size(100, 28);
			this.CaptionLabel.Text = "FIM";
			//
			// FIMControl1
			//
			this.FIMControl1.BackColor = QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.FIMControl1.CounterTickAccelerationEnable = false;
			this.FIMControl1.CounterTickAccelerationIncrease = 2;
			this.FIMControl1.CounterTickAccelerationMax = 255;
			this.FIMControl1.CounterTickAccelerationNoLinear = false;
			this.FIMControl1.CounterTickAccelerationThreshold = 4;
			this.FIMControl1.DataLargeStep = 10;
			this.FIMControl1.DataMax = 255;
			this.FIMControl1.DataMin = 1;
			this.FIMControl1.DataSmallStep = 1;
			this.FIMControl1.DataStepMode = default(VelmeTro.WinCE.QVGACompactGUI.eDataStepMode);
			this.FIMControl1.DataValue = 100;
			this.FIMControl1.DisplayOverlayText = "";
			this.FIMControl1.EnableDataStepModeSwitching = false;
			this.FIMControl1.Location = new System.Drawing.Point(5, 45);
			this.FIMControl1.Name = "FIMControl1";
			this.FIMControl1.Size = new System.Drawing.Size(208, 44);
			this.FIMControl1.TabIndex = 20;
			this.FIMControl1.TimerInterval = 300;
			this.FIMControl1.Units = "";
			this.FIMControl1.UserImageIndex = -1;
			this.FIMControl1.DataValueDecreased += new System.EventHandler(this.FIMControl_DataValueDecreased);
			this.FIMControl1.DataValueIncreased += new System.EventHandler(this.FIMControl_DataValueIncreased);
			this.FIMControl1.OnDataStepModeChanged += new VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton.DataStepModeChangedHandler(this.FIMControl_OnDataStepModeChanged);
			//
			// FIMControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.Controls.Add(this.CaptionLabel);
			this.Controls.Add(this.FIMControl1);
			this.Name = "FIMControl";
			this.Size = new System.Drawing.Size(224, 108);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
