/*
 * Shows and steps the incident-light field diaphragm position through a counter button, keeping
 * the allowed range in line with the current contrasting method and nosepiece objective.
 * BuildGUILayout maps the diaphragm, nosepiece and methods from the HAL, loads two state icons,
 * sets visibility, subscribes events and reads the range; subscription and range reading test the
 * mapped fields, so mapping must come first. User presses are checked against _min and _max before
 * Current is written to the hardware, while diaphragm, method and nosepiece notifications refresh
 * the shown position, the enabled state and those bounds. CommunicationException from hardware
 * access is logged, not rethrown.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;

using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.Embedded;
using static VelmeTro.Embedded.HardwareModel;

namespace JALTETOR.GUI.GalriNia.TabPage1
{
	/// <summary>
	/// Control for the incident light field diaphragm.
	/// </summary>
	public class ILFieldDiaphragmControl : LASSubControlClass
	{
		private VelmeTro.Embedded.Hal.EHALMicroscope _theMicroscope = null;
		private ILFieldDiaphragm _theILFieldDiaphragm = null;
		private Nosepiece _theNosepiece = null;
		private ContrastingMethods _theMethods = null;
		/// <summary>
		/// Lower stepping bound, copied from the diaphragm's Min in UpdateFieldRange; it stays 0
		/// until then.
		/// </summary>
		private int _min;
		/// <summary>
		/// Upper stepping bound: Max, or Max - 1 on a DF diaphragm unless IL_DF is current and the
		/// objective supports it. Example: Max 6 with another method gives 5.
		/// </summary>
		private int _max;
		/// <summary>
		/// Holds the loaded label text until SetLocalizedStrings copies it to labelField.
		/// </summary>
		private string _slabelFieldText = "";

		public ILFieldDiaphragmControl()
		{
			InitializeComponent();
			if( ! CurrentStyleAssemblyName.IsNewStyle)
			{
				FieldControl.Location = new Point(3, 39);
				labelField.Location = new Point(9, 5);
			}
			// no user command mapping from this control
			this.FieldControl.AutomaticallyChangeDataValue = false;
		}
		#region Overrides

		public override void BuildGUILayout()
		{
			InternalMapMicroscopeComponents();
			LoadResources();
			UpdateVisibility();
			SubscribeEventhandlers();

			GetAllRanges();

			LoadLocalizedStrings();
			SetLocalizedStrings();
		}

		/// <summary>
		/// Demo mode always shows the control and label; live mode shows them only when a field
		/// diaphragm was mapped.
		/// </summary>
		private void UpdateVisibility()
		{
			if ( Global.DemoMode)
			{
				this.FieldControl.Visible = true;
				this.labelField.Visible = true;
				return;
			}

			bool isVisible = ( _theILFieldDiaphragm != null);
			this.FieldControl.Visible = isVisible;
			this.labelField.Visible = isVisible;
		}

		public override void UpdateData()
		{
			if ( Global.DemoMode )
			{
				return;
			}

			// The position is shown first, then the enabled state and range are recomputed from
			// the current method and objective.
			UpdateILFieldDiaphragm();
			UpdateFieldControl();
		}
		#endregion Public Methods

		#region private Methods

		private void SubscribeEventhandlers()
		{

			if( Global.DemoMode)
			{
				// .NET localization support
				ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);

				return;
			}

			// .NET localization support
			ResourceManager.Instance.CultureChanged += new EventHandler( this.Instance_CultureChanged);


			// The method event is subscribed whenever the microscope exists; the nosepiece event
			// only when a nosepiece was mapped.
			if( _theMicroscope != null)
			{
				if( _theILFieldDiaphragm != null)
				{
					_theILFieldDiaphragm.Subscribe( new ControlChanged( ILFieldDiaphragm_Changed));
				}

				if( _theMicroscope != null)
				{
					_theMicroscope.SubscribeMethodsEvent( new ContrastingMethodChanged( ContrastingMethod_Changed));
				}

				if( _theNosepiece != null)
				{
					_theMicroscope.SubscribeNosepieceControlEvent( new ControlChanged( Nosepiece_Changed));
				}

			}
		}

		private void InternalMapMicroscopeComponents()
		{
			// !!!Map Microscope and contained Components
			_theMicroscope = Global.theHAL.Microscope;
			if( _theMicroscope != null)
			{
				_theILFieldDiaphragm = _theMicroscope.ILFieldDiaphragm;
				_theNosepiece = _theMicroscope.Nosepiece;
				_theMethods = _theMicroscope.Methods;
			}
		}
		
		private void GetAllRanges()
		{
			try
			{
				if( this._theMicroscope != null)
				{
					GetILFieldRange();
				}
			}
			catch( CommunicationException communicationException)
			{
				Global.Log.WriteLine( communicationException, "catch CommunicationException");
			}
		}
		private void GetILFieldRange()
		{
			if( _theILFieldDiaphragm == null)
			{
				return;
			}
			if( _theMethods == null)
			{
				return;
			}
			if( _theNosepiece == null)
			{
				return;
			}

			try
			{
				// The counter's DataMin and DataMax take the raw hardware range, but stepping is
				// limited by _min and _max, which UpdateFieldRange may narrow below DataMax.
				this.FieldControl.DataMin = _theILFieldDiaphragm.Min;
				this.FieldControl.DataMax = _theILFieldDiaphragm.Max;
				UpdateFieldRange( _theMethods.Current, _theNosepiece.Current);
			}
			catch( CommunicationException communicationException)
			{
				Global.Log.WriteLine( communicationException, "catch CommunicationException");
			}
		}

		private void LoadResources()
		{
			Assembly currentAssembly = typeof( VelmeTro.WinCE.QVGACompactGUI.BRAVOZA2TextLinesButton).Module.Assembly;

			// setup images
			this.FieldControl.UserImageList.ImageSize = new System.Drawing.Size( 10, 14);
			System.Drawing.Image image = new Bitmap( currentAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".buttonicon_rect.png"));
			this.FieldControl.UserImageList.Images.Add( image);
			image = new Bitmap( currentAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".Buttonicon_Round_empty_t.png"));
			this.FieldControl.UserImageList.Images.Add( image);
		}

		private void LoadLocalizedStrings()
		{
			// use local Variable until Control is assigned a string
			_slabelFieldText = ResourceManager.Instance.GetString("TabPage1_UserControl1_labelField");
		}
		private void SetLocalizedStrings()
		{
			// take over local variable(s)
			labelField.Text = _slabelFieldText;
		}
		private void UpdateILFieldDiaphragm()
		{
			try
			{
				if( _theILFieldDiaphragm != null)
				{
					ShowCurrentILFieldDiaphragmValue( _theILFieldDiaphragm.Current);
				}
			}
			catch( CommunicationException communicationException)
			{
				Global.Log.WriteLine( communicationException, "catch CommunicationException");
			}
		}

		private void ShowCurrentILFieldDiaphragmValue( int iValue)
		{
			if( _theILFieldDiaphragm == null)
			{
				return;
			}
			// The value indexes Items by position; the item's Type picks the icon index, 0 for
			// PartiallyOpenByLutex and 1 for FullyOpen, matching the order LoadResources adds the
			// images, and -1 for any other type. The overlay shows the item's Index.
			LFWheelProperty wheelProperty = _theILFieldDiaphragm.Items[ iValue, IndexName.Position];
			switch( wheelProperty.Type)
			{
				case FieldShape.PartiallyOpenByLutex:
					this.FieldControl.UserImageIndex = 0;
					break;
				case FieldShape.FullyOpen:
					this.FieldControl.UserImageIndex = 1;
					break;
				default:
					this.FieldControl.UserImageIndex = -1;
					break;
			}

			this.FieldControl.DisplayOverlayText = wheelProperty.Index.ToString();

			// Show data value
			this.FieldControl.DataValue = iValue;
		}

		private void SetFieldValue( int iNewValue)
		{
			try
			{
				if ( _theMicroscope != null)
				{
					if ( _theILFieldDiaphragm != null)
					{
						_theILFieldDiaphragm.Current = iNewValue;
					}
				}
			}
			catch( CommunicationException communicationException)
			{
				Global.Log.WriteLine( communicationException, "catch CommunicationException");
			}
		}

		private void UpdateFieldControl()
		{
			if( _theMethods == null)
			{
				return;
			}
			if( _theNosepiece == null)
			{
				return;
			}

			// If a read fails, the defaults INVALID and objective 0 are used; INVALID never equals
			// IL_DF, so the control stays enabled.
			VelmeTro.Embedded.HardwareModel.Method theMethod = VelmeTro.Embedded.HardwareModel.Method.INVALID;
			int iObj = 0;
			try
			{
				theMethod = _theMethods.Current;
			}
			catch( CommunicationException communicationException)
			{
				Global.Log.WriteLine( communicationException, "catch CommunicationException");
			}
			try
			{
				iObj = _theNosepiece.Current;
			}
			catch( CommunicationException communicationException)
			{
				Global.Log.WriteLine( communicationException, "catch CommunicationException");
			}

			ShowFieldControl( theMethod, iObj);	
			// Reads Min and Max again and recomputes the bounds with freshly read method and
			// objective.
			GetILFieldRange();
		}

		private void UpdateFieldRange( VelmeTro.Embedded.HardwareModel.Method m, int objpos)
		{
			if( _theILFieldDiaphragm == null)
			{
				return;
			}
			if( _theMethods == null)
			{
				return;
			}
			if( _theNosepiece == null)
			{
				return;
			}

			_min = _theILFieldDiaphragm.Min;
			_max = _theILFieldDiaphragm.Max;
			// On a DF diaphragm the top position is excluded unless IL_DF is current and supported
			// by the objective at objpos; the counter's DataMax is not changed here.
			if( _theILFieldDiaphragm.IsDFDiaphragm)
			{
				//DF
				if ( (m != VelmeTro.Embedded.HardwareModel.Method.IL_DF) || ! _theNosepiece.ObjectiveSupportsMethod( objpos, VelmeTro.Embedded.HardwareModel.Method.IL_DF))
				{
					_max = _theILFieldDiaphragm.Max - 1;
				}
			}
		}
		/// <summary>
		/// The control is disabled exactly when IL_DF is current and the objective supports it; the
		/// flag fluo holds that test.
		/// </summary>
		private void ShowFieldControl( VelmeTro.Embedded.HardwareModel.Method m, int objpos)
		{
			bool fluo = false;
			if ( (m == VelmeTro.Embedded.HardwareModel.Method.IL_DF) && _theNosepiece.ObjectiveSupportsMethod( objpos, VelmeTro.Embedded.HardwareModel.Method.IL_DF))
			{
				fluo = true;
			}

			this.FieldControl.Enabled = ! fluo;
		}

		// .NET localization support
		private void Instance_CultureChanged( object sender, EventArgs e)
		{
			LoadLocalizedStrings();
			SetLocalizedStrings();
		}


		private void ILFieldDiaphragm_Changed( Unit theUnit, int iValue)
		{
			if( InvokeSelf( new ControlChanged(ILFieldDiaphragm_Changed), new object[2] {theUnit, iValue}))
			{
				return;
			}

			// Negative positions are ignored and leave the display unchanged.
			if( iValue > -1)
			{
				ShowCurrentILFieldDiaphragmValue( iValue);
			}
		}

		private void ContrastingMethod_Changed( Unit u, VelmeTro.Embedded.HardwareModel.Method m)
		{
			if( _theNosepiece == null)
			{
				return;
			}
			// While not Activated, method changes are dropped, so _min and _max keep their old
			// values until UpdateData or a later event recomputes them.
			if( ! this.Activated)
			{
				return;
			}

			if( InvokeSelf( new ContrastingMethodChanged(ContrastingMethod_Changed), new object[2] {u, m}))
			{
				return;
			}

			// objective depend
			int iObj = 0;
			try
			{
				// The nosepiece is read again here because the event carries only the method.
				iObj = _theNosepiece.Current;
			}
			catch( CommunicationException communicationException)
			{
				Global.Log.WriteLine( communicationException, "catch CommunicationException");
			}
			ShowFieldControl( m, iObj);
			UpdateFieldRange( m, iObj);
		}

		private void Nosepiece_Changed( Unit theUnit, int iValue)
		{
			if( _theMethods == null)
			{
				return;
			}
			if( ! this.Activated)
			{
				return;
			}

			if( InvokeSelf( new ControlChanged(Nosepiece_Changed), new object[2] {theUnit, iValue}))
			{
				return;
			}

			// method depend
			VelmeTro.Embedded.HardwareModel.Method theMethod = VelmeTro.Embedded.HardwareModel.Method.INVALID;
			try
			{
				theMethod = _theMethods.Current;
			}
			catch( CommunicationException communicationException)
			{
				Global.Log.WriteLine( communicationException, "catch CommunicationException");
			}
			// The event's value is used as the objective position instead of reading the nosepiece
			// again.
			ShowFieldControl( theMethod, iValue);
			UpdateFieldRange( theMethod, iValue);
		}

		private void FieldControl_DataValueDecreased(object sender, System.EventArgs e)
		{
			// Example: value 3 with _min 1 and _max 5 writes 2; at value 1 the candidate 0 is out
			// of range and nothing is written.
			int newvalue = this.FieldControl.DataValue - 1;

			if ( newvalue >= _min && newvalue <= _max)
			{
				this.SetFieldValue( newvalue);
			}
		}

		private void FieldControl_DataValueIncreased(object sender, System.EventArgs e)
		{
			int newvalue = this.FieldControl.DataValue + 1;

			// Example: on a DF diaphragm with Max 6 and another method, _max is 5, so a press at 5
			// gives 6 and is rejected.
			if ( newvalue >= _min && newvalue <= _max)
			{
				this.SetFieldValue( newvalue);
			}
		}
		#endregion private Methods

		#region Designer generated Code

		/* Required designer variable. */
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label labelField;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton FieldControl;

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
            this.labelField = new System.Windows.Forms.Label();
            this.FieldControl = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZACounterLargeButton();
            this.SuspendLayout();
            // 
            // labelField
            // 
            this.labelField.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelField.Location = new System.Drawing.Point(11, 5);
            this.labelField.Name = "labelField";
            this.labelField.Size = new System.Drawing.Size(175, 28);
            this.labelField.Text = "Field";
            // 
            // FieldControl
            // 
            this.FieldControl.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.FieldControl.CounterTickAccelerationEnable = false;
            this.FieldControl.CounterTickAccelerationIncrease = 2;
            this.FieldControl.CounterTickAccelerationMax = ((byte)(255));
            this.FieldControl.CounterTickAccelerationNoLinear = false;
            this.FieldControl.CounterTickAccelerationThreshold = 4;
            this.FieldControl.DataLargeStep = 10;
            this.FieldControl.DataMax = 6;
            this.FieldControl.DataMin = 1;
            this.FieldControl.DataSmallStep = 1;
            this.FieldControl.DataStepMode = VelmeTro.WinCE.QVGACompactGUI.eDataStepMode.Fine;
            this.FieldControl.DataValue = 1;
            this.FieldControl.DisplayOverlayText = "";
            this.FieldControl.EnableDataStepModeSwitching = true;
            this.FieldControl.Location = new System.Drawing.Point(5, 38);
            this.FieldControl.Name = "FieldControl";
            this.FieldControl.Size = new System.Drawing.Size(208, 44);
            this.FieldControl.TabIndex = 12;
            this.FieldControl.TimerInterval = 300;
            this.FieldControl.Units = "";
            this.FieldControl.UserImageIndex = -1;
            this.FieldControl.DataValueDecreased += new System.EventHandler(this.FieldControl_DataValueDecreased);
            this.FieldControl.DataValueIncreased += new System.EventHandler(this.FieldControl_DataValueIncreased);
            // 
            // ILFieldDiaphragmControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.labelField);
            this.Controls.Add(this.FieldControl);
            this.Font = new System.Drawing.Font("Tahoma", 10F, System.Drawing.FontStyle.Regular);
            this.Name = "ILFieldDiaphragmControl";
            this.Size = new System.Drawing.Size(224, 108);
            this.ResumeLayout(false);

		}
		#endregion

		#endregion

	}
}
