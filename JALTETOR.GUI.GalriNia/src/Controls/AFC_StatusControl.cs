/*
 * Shows two LED autofocus lights as coloured images on a two-item panel. BuildGUILayout must run
 * first: it fetches the microscope and its LED autofocus from the HAL, loads four images and the
 * localized label texts, and subscribes to culture and LED change events. Both the hardware event
 * and UpdateData lead to UpdateLEDControl. That method reads a two-element status array and maps
 * each element to an image index on the matching panel item, then repaints the panel.
 */
namespace JALTETOR.GUI.GalriNia.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using VelmeTro;
    using VelmeTro.Embedded;
    using VelmeTro.Embedded.Hal;
    using static VelmeTro.Embedded.HardwareModel;
    using VelmeTro.QVGACompactGUI;
    using VelmeTro.WinCE.HelperClasses;
    using VelmeTro.WinCE.QVGACompactGUI;

    
    public class AFC_StatusControl : LASSubControlClass
    {
        /// <summary>
        /// Both fields are set by InternalMapMicroscopeComponents and stay null when the HAL has no
        /// microscope, and a null _theLEDAF makes every LED update a no-op.
        /// </summary>
        private EHALMicroscope _theMicroscope;
        private LEDAutofocus _theLEDAF;

        private IContainer components;
        private BRAVOZAPanel ControlPanelLED2;
        private Label labelDevice;
        private Label labelPosition;

        //Control Adjustments
        private string _locLabelDevice = "";
        private string _locLabelPosition = "";
        
        public AFC_StatusControl()
        {
            InitializeComponent();

            //Without new Style: labels take the panel back color
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                Color panelBackColor = CurrentStyleAssemblyName.PanelBackColor;
                this.labelDevice.BackColor = panelBackColor;
                this.labelPosition.BackColor = panelBackColor;
            }
        }
        /// <summary>
        /// Mapping must come first because SubscribeEventhandlers checks the mapped fields to
        /// decide whether to subscribe. The image list must be filled before any update sets
        /// PanelImageIndex values into it.
        /// </summary>
        public override void BuildGUILayout()
        {
            InternalMapMicroscopeComponents();
            LoadResources();
            SubscribeEventhandlers();
        }
        /// <summary>
        /// In demo mode the panel keeps whatever image indices it already has.
        /// </summary>
        public override void UpdateData()
        {
            if (Global.DemoMode)
                return;
            UpdateLEDControl();
        }
        private void InternalMapMicroscopeComponents()
        {
            _theMicroscope = Global.theHAL.Microscope;
            if (_theMicroscope != null)
            {
                _theLEDAF = _theMicroscope.LEDAutofocus;
            }
        }
        
        private void LoadResources()
        {
            LoadResources_Images();
            LoadResources_Text();
            SetLocalizedStrings();
        }
        private void LoadResources_Images()
        {
            // The images load from the assembly holding BRAVOZA2TextLinesButton, using the current
            // style's resource prefix, not from this library.
            Assembly myAssembly = typeof(BRAVOZA2TextLinesButton).Module.Assembly;

            // The image size is set before any image is added, so every image is held at 24 by 24.
            this.ControlPanelLED2.ToolbarImageList.ImageSize = new Size(24, 24);
            // The order of the adds fixes the indices that UpdateLEDControl relies on: green_small
            // is 0, red_small is 1, grey_small is 2 and orange_small is 3.
            Image img = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".green_small.png"));
            this.ControlPanelLED2.ToolbarImageList.Images.Add(img);
            img = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".red_small.png"));
            this.ControlPanelLED2.ToolbarImageList.Images.Add(img);
            img = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".grey_small.png"));
            this.ControlPanelLED2.ToolbarImageList.Images.Add(img);
            img = new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".orange_small.png"));
            this.ControlPanelLED2.ToolbarImageList.Images.Add(img);
            
            // Until the first update, item 0 shows the green image and item 1 shows the red one.
            this.ControlPanelLED2.Items[0].PanelImageIndex = 0;
            this.ControlPanelLED2.Items[1].PanelImageIndex = 1;
        }

        private void LoadResources_Text()
        {
            _locLabelDevice = ResourceManager.Instance.GetString("TabPage4_LEDAF_Focus_Control");
            // The resource key is used exactly as written, so it must match the key in the
            // resource table.
            _locLabelPosition = ResourceManager.Instance.GetString("TabPage4_LEDAF_Psoition");
        }

        private void SetLocalizedStrings()
        {
            this.labelDevice.Text = _locLabelDevice;
            this.labelPosition.Text = _locLabelPosition;
        }

        private void SubscribeEventhandlers()
        {
            // A culture change reloads the text and rewrites both labels, but it does not reload
            // the images.
            ResourceManager.Instance.CultureChanged += new EventHandler(Instance_CultureChanged);

            // Without both a microscope and an LED autofocus, there is no hardware event and the
            // lights refresh only through UpdateData.
            if ((_theMicroscope != null) && (_theLEDAF != null))
            {
                _theMicroscope.SubscribeLEDAFControlChanged(new LEDAFStatusChanged(LEDAF_ControlChanged));
            }
        }

        private void Instance_CultureChanged(object sender, EventArgs e)
        {
            LoadResources_Text();
            SetLocalizedStrings();
        }

        private void LEDAF_ControlChanged(Unit u, LEDAFStatus LED1, LEDAFStatus LED2)
        {
            // Change events that arrive while the control is not activated are dropped, not
            // queued.
            if (!this.Activated)
                return;
            // The handler passes itself and its arguments to InvokeSelf and returns when that call
            // returns true, so the update runs only when it returns false.
            if (this.InvokeSelf(new LEDAFStatusChanged(this.LEDAF_ControlChanged), new object[] { u, LED1, LED2 }))
                return;
            if (_theLEDAF != null)
            {
                UpdateLEDControl();
            }
        }

        private void UpdateLEDControl()
        {
            if (_theLEDAF == null) return;

            try
            {
                // The new array is replaced at once by the property value. Element 0 is compared
                // against sensor values and element 1 against control values, and only a
                // CommunicationException is caught here.
                LEDAFStatus[] dummy = new LEDAFStatus[2];
                dummy = _theLEDAF.LEDAFStatus;
                // For example, eLEDAFStealthOn gives index 1 (red) and eLEDAFSensorOff gives index
                // 0 (green). Either failure value gives 3 (orange), while eLEDAFSensorOn and any
                // value not listed give 2 (grey).
                switch (dummy[0])
                {
                    case LEDAFStatus.eLEDAFSensorOff:
                        this.ControlPanelLED2.Items[0].PanelImageIndex = 0;
                        break;
                    case LEDAFStatus.eLEDAFSensorOn:
                        this.ControlPanelLED2.Items[0].PanelImageIndex = 2;
                        break;
                    case LEDAFStatus.eLEDAFStealthOn:
                        this.ControlPanelLED2.Items[0].PanelImageIndex = 1;
                        break;
                    case LEDAFStatus.eLEDAFControlFailure:
                        this.ControlPanelLED2.Items[0].PanelImageIndex = 3;
                        break;
                    case LEDAFStatus.eLEDAFSensorFailure:
                        this.ControlPanelLED2.Items[0].PanelImageIndex = 3;
                        break;
                    default:
                        this.ControlPanelLED2.Items[0].PanelImageIndex = 2;
                        break;
                }
                // Control light uses the same colours; either failure value at index 1 shows
                // orange.
                switch (dummy[1])
                {
                    case LEDAFStatus.eLEDAFControlOff:
                        this.ControlPanelLED2.Items[1].PanelImageIndex = 0;
                        break;
                    case LEDAFStatus.eLEDAFControlOn:
                        this.ControlPanelLED2.Items[1].PanelImageIndex = 2;
                        break;
                    case LEDAFStatus.eLEDAFControlStealthOn:
                        this.ControlPanelLED2.Items[1].PanelImageIndex = 1;
                        break;
                    case LEDAFStatus.eLEDAFControlFailure:
                    case LEDAFStatus.eLEDAFSensorFailure:
                        this.ControlPanelLED2.Items[1].PanelImageIndex = 3;
                        break;
                    default:
                        this.ControlPanelLED2.Items[1].PanelImageIndex = 2;
                        break;
                }

                // Changing the indices alone does not repaint the panel, so it is invalidated to
                // redraw both lights.
                ControlPanelLED2.Invalidate(); 
            }
            catch (CommunicationException ex)
            {
                // A communication error is only logged, and the panel keeps whatever indices were
                // set before the exception.
                Global.Log.WriteLine(ex, "catch CommunicationException");
            }
            return;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The panel and the control are both 163 by 90 at the origin, and the two labels sit
        /// inside the panel at y 10 and y 46 to the left of the images.
        /// </summary>
        private void InitializeComponent()
        {
            this.ControlPanelLED2 = new BRAVOZAPanel();
            this.labelDevice = new Label();
            this.labelPosition = new Label();
            this.ControlPanelLED2.SuspendLayout();
            this.SuspendLayout();
            // 
            // ControlPanelLED2
            // 
            this.ControlPanelLED2.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.ControlPanelLED2.Controls.Add(this.labelDevice);
            this.ControlPanelLED2.Controls.Add(this.labelPosition);
            this.ControlPanelLED2.ImageAlignment = eAlignment.Center;
            this.ControlPanelLED2.ImageOrientation = eOrientation.Horizontal;
            this.ControlPanelLED2.LargeRoundings = true;
            this.ControlPanelLED2.Location = new Point(0, 0);
            this.ControlPanelLED2.Name = "ControlPanelLED2";
            this.ControlPanelLED2.NoOfPanelItems = 2;
            this.ControlPanelLED2.Size = new Size(163, 90);
            // 
            // labelDevice
            // 
            this.labelDevice.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelDevice.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.labelDevice.Location = new Point(14, 10);
            this.labelDevice.Name = "labelDevice";
            this.labelDevice.Size = new Size(95, 25);
            this.labelDevice.Text = "Dev.";
            this.labelDevice.TextAlign = ContentAlignment.TopRight;
            // 
            // labelPosition
            // 
            this.labelPosition.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.labelPosition.Font = new Font("Tahoma", 16F, FontStyle.Regular);
            this.labelPosition.Location = new Point(14, 46);
            this.labelPosition.Name = "labelPosition";
            this.labelPosition.Size = new Size(95, 25);
            this.labelPosition.Text = "Position";
            this.labelPosition.TextAlign = ContentAlignment.TopRight;
            // 
            // AFC_StatusControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
            this.Controls.Add(this.ControlPanelLED2);
            this.Name = "ACF_StatusControl";
            this.Size = new Size(163, 90);
            this.ControlPanelLED2.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
