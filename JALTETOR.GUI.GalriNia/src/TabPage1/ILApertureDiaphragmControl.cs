/*
 * Shows the illumination aperture diaphragm position on a counter button and lets the user step it
 * by one. BuildGUILayout maps the diaphragm, lamp, nosepiece and contrasting-method units, and
 * hides the controls when no diaphragm exists, except in demo mode. It then subscribes to the
 * units' change events and reads the range. Diaphragm events update the shown value, and the
 * lamp's oblique mode enables or disables the button. Method or objective changes recompute the
 * limits _min and _max that the press handlers check. UpdateData re-reads the range, the oblique
 * mode and the position on each call.
 */
using System;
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
	/// <summary>
	/// Summary description for ILApertureDiaphragmControl.
	/// </summary>
	public class ILApertureDiaphragmControl : VelmeTro.WinCE.QVGACompactGUI.LASSubControlClass
	{
		#region Private private
		private EHALMicroscope				_theMicroscope;
		private ILApertureDiaphragm theILApertureDiaphragm  = null;
		private Lamp					_theLamp			= null;
		private ContrastingMethods				_theMethods = null;
		private Nosepiece				_theNosepiece       = null;
		/// <summary>
		/// Limits checked by the press handlers, filled by UpdateRange; they can be narrower than
		/// the button's DataMax.
		/// </summary>
		private int _min;
		private int _max;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label labelAperture;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton ApertureControl;
		private string _slabelApertureText						= "";
		#endregion

		#region construction / destruction
		public ILApertureDiaphragmControl()
		{
			//
			// Required for designer support
			//
			InitializeComponent();

			if (!QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle)
			{
				ApertureControl.Location = new System.Drawing.Point(5,39);
				labelAperture.Location = new System.Drawing.Point(13,5);
			}

			// Presses do not move the value; the handlers write to the diaphragm, and ShowValue
			// follows its change event or UpdateData.
			ApertureControl.AutomaticallyChangeDataValue = false;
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

		#region Implementation of ILASSubControlClass


		public override void BuildGUILayout()
		{
			// Must run first, since every later step tests the mapped unit fields.
			InternalMapMicroscopeComponents();

			LoadResources();

			UpdateVisibility();
			SubscribeEventhandlers();

			GetRange();
			LoadLocalizedStrings();
			SetLocalizedStrings();
		}

		private void UpdateVisibility()
		{
			// Demo mode shows the controls even without hardware.
			if (Global.DemoMode)
			{
				this.ApertureControl.Visible = true;
				this.labelAperture.Visible = true;
				return;
			}

			bool enable = (theILApertureDiaphragm != null)?true:false;
			this.ApertureControl.Visible = enable;
			this.labelAperture.Visible = enable;
		}

		public override void UpdateData()
		{
			if (Global.DemoMode)
				return;
			if (_theMicroscope == null)
				return;

			if (theILApertureDiaphragm == null)
				return;
			GetRange();
			try
			{
				// Only on an oblique stand does the lamp's oblique mode enable or disable the
				// button. The separate try blocks let the value still refresh if this read fails.
				if ((_theLamp != null) && (Helper.IsObliqueStand()))
				{
					ShowApertureControl(_theLamp.ObliqueMode);
				}
			}
			catch (CommunicationException comEx)
			{
				Global.Log.WriteLine(comEx, "catch CommunicationException");
			}

			try
			{
				ShowValue(theILApertureDiaphragm.Current);
			}
			catch (CommunicationException comEx)
			{
				Global.Log.WriteLine(comEx, "catch CommunicationException");
			}
		}


		private void SubscribeEventhandlers()
		{
			if (Global.DemoMode)
			{
				ResourceManager.Instance.CultureChanged += new EventHandler(this.Instance_CultureChanged);
				return;
			}

			ResourceManager.Instance.CultureChanged += new EventHandler(this.Instance_CultureChanged);
			// Each unit gets a handler only if it was mapped; the nosepiece subscription goes
			// through the microscope, not the unit.
			if (_theMicroscope != null)
			{
				if (theILApertureDiaphragm != null)
					theILApertureDiaphragm.Subscribe (new HardwareModel.ControlChanged(ILApertureDiaphragm_Changed));

				if (_theLamp != null)
					_theLamp.SubscribeObliqueMode(new HardwareModel.ControlChanged(LampObliqueMode_Changed));

				if (_theMicroscope!= null)
					_theMicroscope.SubscribeMethodsEvent (new HardwareModel.ContrastingMethodChanged(ContrastingMethod_Changed));

				if (_theNosepiece != null)
					_theMicroscope.SubscribeNosepieceControlEvent (new HardwareModel.ControlChanged(Nosepiece_Changed));
			}
		}

		private	void InternalMapMicroscopeComponents()
		{
			_theMicroscope = Global.theHAL.Microscope;
			if (_theMicroscope != null)
			{
				theILApertureDiaphragm = _theMicroscope.ILApertureDiaphragm;
				_theLamp = _theMicroscope.Lamp;
				_theNosepiece = _theMicroscope.Nosepiece;
				_theMethods = _theMicroscope.Methods;
			}
		}

		#endregion

		#region old astro methodes

		private void GetRange()
		{
			// Needs the diaphragm, methods and nosepiece; if any is missing, neither the button
			// range nor _min/_max is set.
			if (theILApertureDiaphragm == null)
				return;
			if (_theMethods == null)
				return;
			if (_theNosepiece == null)
				return;

			try
			{
				// The button shows the full hardware range, while UpdateRange may narrow _min/_max
				// further.
				ApertureControl.DataMin = theILApertureDiaphragm.Min;
				ApertureControl.DataMax = theILApertureDiaphragm.Max;
				UpdateRange(_theMethods.Current, _theNosepiece.Current);
			}
			catch (CommunicationException comEx)
			{
				Global.Log.WriteLine(comEx, "catch CommunicationException");
			}

		}


		private void LoadResources()
		{
		}
		#endregion

		#region localization

		private void LoadLocalizedStrings()
		{
			_slabelApertureText = ResourceManager.Instance.GetString("TabPage1_UserControl1_labelAperture");
		}

		private void SetLocalizedStrings()
		{
			this.labelAperture.Text = _slabelApertureText;
		}
		#endregion

		#region methodes

		private void ShowApertureControl(int value)
		{
			// Oblique mode 1 disables the button; any other value enables it.
			if (value == 1)
			{
				this.ApertureControl.Enabled = false;
			}
			else
			{
				this.ApertureControl.Enabled = true;
			}
		}

		private void ShowValue(int iValue)
		{
			this.ApertureControl.DataValue = (iValue);
		}

		private  void SetApertureValue(int iNewValue)
		{
			try
			{
				if(_theMicroscope != null && theILApertureDiaphragm != null)
				{
					theILApertureDiaphragm.Current = iNewValue;
				}
			}
			catch (CommunicationException comEx)
			{
				Global.Log.WriteLine(comEx, "catch CommunicationException");
			}
		}

		private void UpdateRange(HardwareModel.Method m, int objpos)
		{
			if (theILApertureDiaphragm == null)
				return;
			try
			{
				// Starts from the hardware range each time, so a limit narrowed for an earlier
				// method or objective does not carry over.
				_min = theILApertureDiaphragm.Min;
				_max = theILApertureDiaphragm.Max;

				// In Fluo, with an objective that supports Fluo and a stand for which IsUniverse
				// is false, the upper limit becomes 9: with a hardware range of 1..16, presses
				// then stay within 1..9.
				if ((m == HardwareModel.Method.Fluo) &&
					_theNosepiece.ObjectiveSupportsMethod(objpos,HardwareModel.Method.Fluo)
					&& !Helper.IsUniverse())
				{
					_max = 9;
				}
			}
			catch (CommunicationException comEx)
			{
				Global.Log.WriteLine(comEx, "catch CommunicationException");
			}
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

		private void ILApertureDiaphragm_Changed(VelmeTro.Embedded.Unit theUnit, int iValue)
		{
			// Continues only when InvokeSelf returns false; negative values are not shown.
			if (this.InvokeSelf(new HardwareModel.ControlChanged(ILApertureDiaphragm_Changed), theUnit, iValue ))
				return;

			if (iValue > -1)
			{
				ShowValue(iValue);
			}
		}

		private void LampObliqueMode_Changed(VelmeTro.Embedded.Unit u, int pos)
		{
			if (this.InvokeSelf(new HardwareModel.ControlChanged(LampObliqueMode_Changed), u, pos ))
				return;

			ShowApertureControl(pos);
		}

		private void ContrastingMethod_Changed(VelmeTro.Embedded.Unit u, HardwareModel.Method m)
		{
			// Ignored while not activated or without a nosepiece. If reading the objective fails,
			// position 0 is used for the range.
			if (!Activated) return;
			if (_theNosepiece == null) return;
			if (this.InvokeSelf(new HardwareModel.ContrastingMethodChanged(ContrastingMethod_Changed), u,  m ))
				return;
			int objpos = 0;
			try
			{
				objpos = _theNosepiece.Current;
			}
			catch (CommunicationException comEx)
			{
				Global.Log.WriteLine(comEx, "catch CommunicationException");
			}
			UpdateRange(m, objpos);
		}

		private void Nosepiece_Changed(VelmeTro.Embedded.Unit theUnit, int iValue)
		{
			if (!Activated) return;
			if (this.InvokeSelf(new HardwareModel.ControlChanged(Nosepiece_Changed), theUnit, iValue ))
				return;

			// Falls back to IL_BF if the current method cannot be read; iValue is the new
			// objective position.
			HardwareModel.Method m = HardwareModel.Method.IL_BF;
			try
			{
				m = _theMethods.Current;
			}
			catch (CommunicationException comEx)
			{
				Global.Log.WriteLine(comEx, "catch CommunicationException");
			}
			UpdateRange(m,  iValue);
		}

		private void ApertureControl_DataValueDecreased(object sender, System.EventArgs e)
		{
			// With _min at 1 and a shown value of 1, the new value 0 is rejected and nothing is
			// sent.
			int iNewValue = ApertureControl.DataValue - 1;
			if (iNewValue >= _min && iNewValue <= _max)
			{
				SetApertureValue(iNewValue);
			}
		}

		private void ApertureControl_DataValueIncreased(object sender, System.EventArgs e)
		{
			// With a Fluo limit of 9, a shown value of 9 gives 10, and the press is ignored.
			int iNewValue = ApertureControl.DataValue + 1;
			if (iNewValue >= _min && iNewValue <= _max)
			{
				SetApertureValue(iNewValue);
			}
		}
		#endregion

		#region Component Designer generated code

		/// <summary>
		/// These designer values are defaults: GetRange replaces the 1..16 range, and the
		/// constructor may move both controls.
		/// </summary>
		private void InitializeComponent()
		{
			this.labelAperture = new System.Windows.Forms.Label();
			this.ApertureControl = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton();
			this.SuspendLayout();
			//
			// labelAperture
			//
			this.labelAperture.BackColor = QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.labelAperture.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.labelAperture.Location = new System.Drawing.Point(13, 5);
			this.labelAperture.Name = "labelAperture";
			this.labelAperture.Size = new System.Drawing.Size(165, 28);
			this.labelAperture.Text = "Aperture";
			//
			// ApertureControl
			//
			this.ApertureControl.BackColor = QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.ApertureControl.CounterTickAccelerationEnable = false;
			this.ApertureControl.CounterTickAccelerationIncrease = 2;
			this.ApertureControl.CounterTickAccelerationMax = 255;
			this.ApertureControl.CounterTickAccelerationNoLinear = false;
			this.ApertureControl.CounterTickAccelerationThreshold = 4;
			this.ApertureControl.DataLargeStep = 10;
			this.ApertureControl.DataMax = 16;
			this.ApertureControl.DataMin = 1;
			this.ApertureControl.DataSmallStep = 1;
			this.ApertureControl.DataStepMode = default(VelmeTro.WinCE.QVGACompactGUI.eDataStepMode);
			this.ApertureControl.DataValue = 16;
			this.ApertureControl.DisplayOverlayText = "";
			this.ApertureControl.EnableDataStepModeSwitching = true;
			this.ApertureControl.Location = new System.Drawing.Point(5, 38);
			this.ApertureControl.Name = "ApertureControl";
			this.ApertureControl.Size = new System.Drawing.Size(208, 44);
			this.ApertureControl.TabIndex = 12;
			this.ApertureControl.TimerInterval = 300;
			this.ApertureControl.Units = "";
			this.ApertureControl.UserImageIndex = -1;
			this.ApertureControl.DataValueDecreased += new System.EventHandler(this.ApertureControl_DataValueDecreased);
			this.ApertureControl.DataValueIncreased += new System.EventHandler(this.ApertureControl_DataValueIncreased);
			//
			// ILApertureDiaphragmControl
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
			this.Controls.Add(this.labelAperture);
			this.Controls.Add(this.ApertureControl);
			this.Name = "ILApertureDiaphragmControl";
			this.Size = new System.Drawing.Size(224, 108);
			this.ResumeLayout(false);
		}

		#endregion
	}
}
