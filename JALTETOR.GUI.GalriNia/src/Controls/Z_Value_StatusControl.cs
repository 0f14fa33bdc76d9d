/*
 * Shows the microscope Z-drive position in a small status panel, as a value relative to the focus
 * threshold, in microns or millimetres. BuildGUILayout must run first: it gets the microscope and
 * Z drive from the global HAL, loads the localized caption, finds the micron converter and
 * subscribes to culture and Z-drive events. Position events, threshold events and UpdateData calls
 * from the status column all lead to UpdateZControl, which reads the shared threshold field and
 * the converter. Z-drive events that arrive while the control is not activated are ignored.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;
using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;

namespace JALTETOR.GUI.GalriNia.Controls
{
    public class Z_Value_StatusControl : LASSubControlClass
    {
        EHALMicroscope _theMicroscope;
        ZDrive _theZDrive;
        MetricsConverter _mconv;

        private string _locLabelPosition = "";
        /// <summary>
        /// Offset subtracted from the absolute position. A value of -1 or lower turns the
        /// subtraction off. It stays 1 until UpdateData or the threshold event replaces it.
        /// </summary>
        int _iFocusThreshold = 1;

        public Z_Value_StatusControl()
        {
            InitializeComponent();

            // With the old style, both labels take the panel back colour instead of the colour
            // scheme set in InitializeComponent.
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                Color c = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.PanelBackColor;
                this.labelValue.BackColor = c;
                this.labelPosition.BackColor = c;
            }
        }

        public override void BuildGUILayout()
        {
            // Must come first, because SetMetricsConverter and SubscribeEventhandlers both check
            // _theMicroscope and _theZDrive. Otherwise the converter stays null and no Z-drive
            // events are subscribed.
            InternalMapMicroscopeComponents();
            LoadResources();

            SetMetricsConverter();
            SubscribeEventhandlers();
        }

		/// <summary>
		/// Is needed from Status column to Update all Fields if changed in other Settings Tab without top sTAtus Bar connected
		/// </summary>
        public override void UpdateData()
        {
            // In demo mode nothing is read from the drive, and the labels keep their current text.
            if (Global.DemoMode)
                return;

            if (_theZDrive != null)
			{
				// The threshold is refreshed before the position is read, so the relative value
				// uses the current threshold.
				_iFocusThreshold = _theZDrive.FocusThreshold;
                int iCurrentZ = _theZDrive.Current;
                	this.UpdateZControl(iCurrentZ);
			}
        }

        private void InternalMapMicroscopeComponents()
        {
            _theMicroscope = Global.theHAL.Microscope;

            if (_theMicroscope != null)
            {
                _theZDrive = _theMicroscope.ZDrive;
            }
        }

        private void LoadResources()
        {
            LoadResources_Text();

            SetLocalizedStrings();
        }

        private void SetMetricsConverter()
        {
            try
            {
                if (_theMicroscope != null && _theZDrive != null)
                {
                    // If this throws CommunicationException, the exception is logged and _mconv
                    // stays null, so UpdateZControl never writes the value label.
                    _mconv = _theZDrive.Converters.Find(VelmeTro.Embedded.HardwareModel.Metrics.Microns);
                }
            }
            catch (CommunicationException c)
            {
                Global.Log.WriteLine(c, "catch CommunicationException");
            }
        }

        void LoadResources_Text()
        {
            _locLabelPosition = ResourceManager.Instance.GetString("TabPage4_LEDAF_Psoition");
        }

        void SetLocalizedStrings()
        {
            this.labelPosition.Text = "Z-" + _locLabelPosition;
        }

        private void SubscribeEventhandlers()
        {
            // The culture handler is subscribed even when there is no Z drive, so the caption
            // still follows language changes.
            ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);

            if (_theMicroscope != null && _theZDrive != null)
            {
                _theMicroscope.SubscribeZDriveEvent(new VelmeTro.Embedded.HardwareModel.ControlChanged(ZDrive_ControlChanged));
                _theMicroscope.SubscribeZDriveFocusThresholdEvent(new VelmeTro.Embedded.HardwareModel.ControlChanged(ZDrive_FocusThresholdChanged));
            }
        }

        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            this.LoadResources_Text();
            this.SetLocalizedStrings();
        }

        private void ZDrive_ControlChanged(VelmeTro.Embedded.Unit theUnit, int iValue)
        {
            if (!this.Activated)
                return;

            // InvokeSelf receives this same handler and its arguments. When it returns true, this
            // pass returns without updating.
            if (this.InvokeSelf(new VelmeTro.Embedded.HardwareModel.ControlChanged(this.ZDrive_ControlChanged), new Object[] { theUnit, iValue }))
                return;

            this.UpdateZControl(iValue);
        }

        private void ZDrive_FocusThresholdChanged(VelmeTro.Embedded.Unit theUnit, int iValue)
        {
            if (this.Activated)
            {
                if (this.InvokeSelf(new VelmeTro.Embedded.HardwareModel.ControlChanged(this.ZDrive_FocusThresholdChanged), new Object[] { theUnit, iValue }))
                    return;

                 // The threshold is stored and then the current position is shown again, because
                 // the displayed value depends on it.
                 _iFocusThreshold = iValue;

                if(this._theZDrive != null)
                    UpdateZControl(this._theZDrive.Current);
            }
        }

		/// <summary>
		/// calculates the relative focus position
		/// </summary>
		/// <param name="iAbsPosition"></param>
		/// <returns></returns>
        private int CalcRelativePosition(int iAbsPosition)
        {
            // Example: with threshold 500 and absolute 1200 the result is 700. With threshold -1
            // the result is 1200 unchanged, and threshold 0 also leaves it unchanged.
            if (_iFocusThreshold > -1)
                return iAbsPosition - _iFocusThreshold;
            return iAbsPosition;
        }

		/// <summary>
		/// Updates the Text for Absolute and Relative Position Number
		/// </summary>
		/// <param name="iAbsPosition"></param>
        private void UpdateZControl(int iAbsPosition)
        {
            if (_theZDrive == null)
                return;

            // A CommunicationException, for example from ToMetrics, is logged here, and the label
            // keeps its old text.
            try
            {
                string strValue = "";

                int iRelPosition = this.CalcRelativePosition(iAbsPosition);

                // Without a micron converter the label keeps its previous text, so a missing converter
                // leaves the value stale rather than showing raw drive steps.
                if (_mconv != null)
                {   // um
                    double dVal = _mconv.ToMetrics(iRelPosition);

                    // Values strictly between -1000 and 1000 are shown as whole microns: 742.4
                    // becomes "742 µm". Values of ±1000 or more switch to millimetres with three
                    // decimals: 1000 becomes "1.000 mm" and -2500 becomes "-2.500 mm".
                    if (dVal > -1000.0 && dVal < 1000.0)
                    {
                        strValue = dVal.ToString("f0") + " µm";
                    }
                    else
                    {   // mm
                        strValue = (dVal / 1000.0).ToString("f3") + " mm";
                    }
                    this.labelValue.Text = strValue;
                }
            }
            catch (CommunicationException c)
            {
                Global.Log.WriteLine(c, "catch CommunicationException");
            }
        }

#region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ControlPanelLED2 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZAPanel();
            this.labelValue = new System.Windows.Forms.Label();
            this.labelPosition = new System.Windows.Forms.Label();
            this.ControlPanelLED2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ControlPanelLED2
            // 
            this.ControlPanelLED2.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.ControlPanelLED2.Controls.Add(this.labelValue);
            this.ControlPanelLED2.Controls.Add(this.labelPosition);
            this.ControlPanelLED2.ImageAlignment = VelmeTro.WinCE.QVGACompactGUI.eAlignment.Right;
            this.ControlPanelLED2.ImageOrientation = VelmeTro.WinCE.QVGACompactGUI.eOrientation.Horizontal;
            this.ControlPanelLED2.LargeRoundings = true;
            this.ControlPanelLED2.Location = new System.Drawing.Point(0, 0);
            this.ControlPanelLED2.Name = "ControlPanelLED2";
            this.ControlPanelLED2.NoOfPanelItems = 2;
            this.ControlPanelLED2.Size = new System.Drawing.Size(163, 60);
            // 
            // labelValue
            // 
            this.labelValue.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelValue.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelValue.Location = new System.Drawing.Point(12, 30);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(140, 25);
            this.labelValue.Text = "Value";
            this.labelValue.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // labelPosition
            // 
            this.labelPosition.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelPosition.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
            this.labelPosition.Location = new System.Drawing.Point(12, 4);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new System.Drawing.Size(140, 25);
            this.labelPosition.Text = "Z-Position";
            this.labelPosition.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Z_Value_StatusControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.ControlPanelLED2);
            this.Name = "Z_Value_StatusControl";
            this.Size = new System.Drawing.Size(163, 60);
            this.ControlPanelLED2.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Hosts both labels as two panel items: the position caption at the top and the value
        /// below it.
        /// </summary>
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZAPanel ControlPanelLED2;
        private System.Windows.Forms.Label labelPosition;
        private System.Windows.Forms.Label labelValue;
#endregion
    }
}
