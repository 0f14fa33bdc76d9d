using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

using VelmeTro.QVGACompactGUI;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.WinCE;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.Embedded.Hal;
using WinCoreWrapper = VelmeTro.WinCE;
using static VelmeTro.Embedded.HardwareModel;
using VelmeTro.Embedded;

namespace JALTETOR
{
    public partial class MobileTouchMainForm : Form, IMainForm
    {
        #region Member Variable
        private VelmeTro.WinCE.QVGACompactGUI.LASSubControlClass[] _tabpages;
        private IGuiConnector _innerGui;
        private LASSubControlClass _FKeyInfoForm2;
        private int _iActiveTabpage = -1;
        CoreWrapperClass _theWinCECore;
        BRAVOZAMessageBox _RFIDReconfigMessageBox;
        EHALMicroscope _theMicroscope;
        #endregion Member Variable

        public CoreWrapperClass theWinCECoreObject { get { return _theWinCECore; } }

        public Point ClientAreaLocation
        {
            get { return panelGroundLayer.Location; }
        }
        public Panel VerticalButtonPanel
        {
            get { return panel1; }
        }

        Form IMainForm.theForm
        {
            get { return this; }
        }

        #region Constructor
        /// <summary>
        /// Creates a new instance of <see cref="MobileTouchMainForm"/>.
        /// </summary>
        public MobileTouchMainForm(WinCoreWrapper.CoreWrapperClass theCore)
        {
            _theWinCECore = theCore;
            InitializeComponent();
            this.panel1.BackColor = VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.IsNewStyle ? VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme : VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.PanelBackColor;
            _RFIDReconfigMessageBox = null;
            this.ControlBox = false;
            base.FormBorderStyle = FormBorderStyle.None;
        }

        #endregion Constructor

        /// <summary>
        /// While the splash screen is visible, neither the form nor its background is painted. If
        /// Form_Load stops on a start-up error, the splash is never closed and the form stays
        /// unpainted.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (Global.theInitStatus.Splash.Visible == true)
                return;


            base.OnPaint(e);
        }
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if (Global.theInitStatus.Splash.Visible == true)
                return;
            base.OnPaintBackground(e);
        }

        #region Helper Methode

        /// <summary>
        /// Off the UI thread this posts the call with BeginInvoke, does not wait for it, and
        /// returns true, so the caller must return at once. On the UI thread it returns false and
        /// the caller goes on.
        /// </summary>
        protected bool InvokeSelf(Delegate method, params object[] args)
        {
            if (InvokeRequired)
            {
                BeginInvoke(method, args);
                return true;
            }
            return false;
        }

        #region Create Layout of GUI


        private void LoadInnerGui()
        {
            try
            {
                // A connected stand or a demo stand type of the same kind selects the same
                // connector. The stand checks run in this order, and anything unmatched gets the
                // GalriNia GUI.
                if (Helper.IsFSCStative() || Global.theInitStatus.DemoStandType == StandType.Stative)
                {
                    _innerGui = new GUI.Janus.Connector();
                }
                else if (Helper.IsDaliLED4000() || Global.theInitStatus.DemoStandType == StandType.DaliStands) // Alrinor LED4000 Stative
                {
                    _innerGui = new JALTETOR.GUI.Dali.Connector();
                }
                else // every other setup is running with GalriNia GUI
                {
                    _innerGui = new JALTETOR.GUI.GalriNia.Connector();
                }

                // The GUI module version is recorded before Connect, so it is listed even when
                // Connect throws.
                Global.theInitStatus.AddModuleVersion("GUI: " + _innerGui.GetType().Assembly.GetName().Version);

                // GUI has to connect the forms and the core
                _innerGui.Connect(this);
            }
            catch (Exception)
            {
                // Exceptions go up to Form_Load, which logs them and stops start-up.
                throw;
            }
        }

        private void CreateGUILayout()
        {

            // Key events reach the form before the focused child control.
            this.KeyPreview = true;
            this._tabpages = _innerGui.CreateTabPages();
            if (_tabpages != null)
            {
                foreach (var sc in _tabpages)
                    this.panelBackMain.Controls.Add(sc);
            }
            // Create an extra keyinfo form, in case the embedded user control
            // were not able to recognise some keys or required a different layout.
            _FKeyInfoForm2 = _innerGui.CreateFKeyInfoForm();
            if (_FKeyInfoForm2 != null)
            {
                this.Controls.Add(_FKeyInfoForm2);
            }
            // The array index must equal each button's TabButtonID, because the connector and the
            // click handler both use it as the page index.
            var buttons = new BRAVOZAVerticalTabButton[]
            {
                bravozaVerticalTabButton1,
                bravozaVerticalTabButton2,
                bravozaVerticalTabButton3,
                bravozaVerticalTabButton4,
                bravozaVerticalTabButton5,
                bravozaVerticalTabButton6
            };

            // Buttons are 80 px tall but placed 78 px apart (5, 83, 161, ...), so neighbours
            // overlap by 2 px. Bringing a button to the front draws it over both neighbours.
            this.bravozaVerticalTabButton1.BringToFront();
            _innerGui.InitTabButtons(buttons);
        }

        #endregion Create Layout of GUI

        #region Load Resource
        private void LoadResources()
        {
        }
        #endregion Load Resource

        #region Attach EventHandler
        void AttacheEventhandler()
        {
            try
            {

                // Only the sixth page (index 5) can close the application. With fewer pages, or a
                // null entry there, no exit handler is attached.
                if ((_tabpages != null) && (_tabpages.Length > 5) && (_tabpages[5] != null))
                    _tabpages[5].ExitMainApplication += new EventHandler(Tabpage_ExitMainApplication);

                if (_theMicroscope != null)
                    _theMicroscope.SubscribeILTurretConfigChangedEvent(new ControlChanged(ILTurret_ConfigurationChanged));
            }
            catch (Exception ex)
            {
                // Failures here are only logged, so start-up continues without the handlers.
                Global.Log.WriteLine(ex.Message, "catch Exception");
            }
        }

        #endregion Attach EventHandler

        #region Activate/Deactivate TabPages
        /// <summary>
        /// Show and activates a single TabPage, hide and deactivate all others
        /// </summary>
        /// <param name="iIndex">Index of the actually to activate TabPage</param>
        private void ShowActualTabPage(int iIndex)
        {
            // The index must lie in 0 to _tabpages.Length - 1. Selecting the page that is already
            // active does nothing, so it is not deactivated and activated again. Because
            // _iActiveTabpage starts at -1, the first call always activates.
            if ((iIndex < 0) || (iIndex >= _tabpages.Length))
                throw new ArgumentOutOfRangeException("iIndex");
            // only if not selected twice
            if (_iActiveTabpage != iIndex)
            {
                // first set all other invisible but deactivated
                this.HideAllTabPages();
                _iActiveTabpage = iIndex;
                this.ActivateTabPage(_tabpages[iIndex]);
            }
        }
        /// <summary>
        /// Displays a single TabPage and Activates it.
        /// </summary>
        private void ActivateTabPage(LASSubControlClass tabpage)
        {
            // A page is activated before it is made visible, and deactivated before it is hidden.
            if (!tabpage.Activated)
                tabpage.Activate();
            tabpage.Visible = true;
        }
        /// <summary>
        /// Hides a single TabPage and Deactivates it.
        /// </summary>
        /// <param name="tabpage">The TabPage to Deactivate and hide</param>
        private void DeactivateTabPage(LASSubControlClass tabpage)
        {
            if (tabpage.Activated)
                tabpage.Deactivate();
            tabpage.Visible = false;

        }
        /// <summary>
        /// For all TabPages which are activated -> Hides it and Deactivates it.
        /// </summary>
        private void HideAllTabPages()
        {
            if (_tabpages != null)
            {
                // Tolerates a null array and null entries, and touches Visible only when it is
                // set.
                foreach (LASSubControlClass page in _tabpages)
                {
                    if (page != null)
                    {
                        if (page.Activated)
                            page.Deactivate();
                        if (page.Visible == true)
                            page.Visible = false;
                    }
                }
            }
        }

        #endregion Activate/Deactivate TabPages

        #region Change checked State of TabButtons
        /// <summary>
        /// Set all TabButtons as unchecked and the corresponding TabPages as hidden
        /// </summary>
        private void UncheckAllTabPages()
        {
            // Button n maps to page n - 1. Only pages whose button is checked are deactivated, so
            // all six pages must exist whenever a button is checked.
            if (this.bravozaVerticalTabButton1.Checked)
            {
                this.bravozaVerticalTabButton1.Checked = false;
                DeactivateTabPage(this._tabpages[0]);
            }

            if (this.bravozaVerticalTabButton2.Checked)
            {
                this.bravozaVerticalTabButton2.Checked = false;
                DeactivateTabPage(this._tabpages[1]);
            }

            if (this.bravozaVerticalTabButton3.Checked)
            {
                this.bravozaVerticalTabButton3.Checked = false;
                DeactivateTabPage(this._tabpages[2]);
            }

            if (this.bravozaVerticalTabButton4.Checked)
            {
                this.bravozaVerticalTabButton4.Checked = false;
                DeactivateTabPage(this._tabpages[3]);
            }

            if (this.bravozaVerticalTabButton5.Checked)
            {
                this.bravozaVerticalTabButton5.Checked = false;
                DeactivateTabPage(this._tabpages[4]);
            }

            if (this.bravozaVerticalTabButton6.Checked)
            {
                this.bravozaVerticalTabButton6.Checked = false;
                DeactivateTabPage(this._tabpages[5]);
            }
        }

        /// <summary>
        /// Set a specific TabButton as checked
        /// </summary>
        /// <param name="iPageNo"> The number of the TabButton to check starting from 0</param>
        private void CheckTabPage(int iPageNo)
        {

            // This only changes the check marks and never shows a page. An index outside 0 to 5
            // leaves every button unchecked.
            this.UncheckAllTabPages();
            switch (iPageNo)
            {
                case 0:
                    this.bravozaVerticalTabButton1.Checked = true;
                    break;

                case 1:
                    this.bravozaVerticalTabButton2.Checked = true;
                    break;

                case 2:
                    this.bravozaVerticalTabButton3.Checked = true;
                    break;

                case 3:
                    this.bravozaVerticalTabButton4.Checked = true;
                    break;

                case 4:
                    this.bravozaVerticalTabButton5.Checked = true;
                    break;

                case 5:
                    this.bravozaVerticalTabButton6.Checked = true;
                    break;

                default:
                    break;
            }
        }

        #endregion Change checked State of TabButtons

        #endregion Helper Methode

        #region Main Form Eventhandler

        private void Form_Load(object sender, EventArgs e)
        {
            // Matches the 640x480 ground panel and replaces the designer size of 642x485.
            this.ClientSize = new Size(640, 480);
            Global.theInitStatus.Splash.Open();
            Global.theInitStatus.SetStatusText(ResourceManager.Instance.GetString("InitMessage4"));

            this.LoadResources();

            // Must be read before AttacheEventhandler, which subscribes to the turret event on it.
            _theMicroscope = Global.theHAL.Microscope;
             
            try
            {
                Global.theInitStatus.SetStatusText(ResourceManager.Instance.GetString("InitMessage5"));
                
                this.LoadInnerGui();
                this.CreateGUILayout();
            }
            catch (Exception ex)
            {
                Global.Log.WriteLine(ex.Message, "catch Exception");
                Global.Log.WriteException(ex);
                Global.theInitStatus.SetStatusText("Error. Please contact your service.");
                // Early return: no event handlers, no active page, and the splash stays open.
                return;
            }

            Global.theInitStatus.SetStatusText("Attach Eventhandlers...");
            AttacheEventhandler();

            // check if there had been issues during initialization and send the information to the UIC
            if (Global.theInitStatus.InitError)
            {
                Global.Log.WriteLine("Initialize error: " + Global.theInitStatus.InitErrorMessage);

                // The dialog is modal, so the first page is activated only after the user
                // confirms.
                BRAVOZAMessageBox mb = new BRAVOZAMessageBox(BRAVOZAMessageBox.eMessageboxType.Standard, this, false);
                mb.ShowDialog("Initialize error", Global.theInitStatus.InitErrorMessage.ToString());
                mb.Dispose();

            }

            Global.theInitStatus.SetStatusText(" Activate first TabPage...");
            this.ShowActualTabPage(0);
            this.CheckTabPage(0);
            Global.theInitStatus.Splash.Close();
        }



        private void Form_Closed(object sender, EventArgs e)
        {
            if (InvokeSelf(new EventHandler(Form_Closed), sender, e))
                return;
            this.HideAllTabPages();
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void bravozaVerticalTabButton_Click(object sender, EventArgs e)
        {
            // Mouse events stay disabled until the using block ends, so taps made during the page
            // switch have no effect.
            using (VelmeTro.WinCE.QVGACompactGUI.UIControl.DisableAllMouseEvents())
            {
                this.UncheckAllTabPages();
                ((BRAVOZAVerticalTabButton)sender).Checked = true;
                ((BRAVOZAVerticalTabButton)sender).BringToFront();
                this.ShowActualTabPage(((BRAVOZAVerticalTabButton)sender).TabButtonID);
            }
        }

        /// <summary>
        /// handling of Event to close Form.
        /// THis event fires when the EXit-Button on Setup-Form is pressed
        /// </summary>
        private void Tabpage_ExitMainApplication(object sender, EventArgs e)
        {
            // Refresh repaints at once, so the black background shows before Close runs.
            this.BackColor = Color.Black; // Change Color to black, as all subforms and tabbuttons are removed
            this.Refresh();
            this.Close();
        }


        /// <summary>
        /// Informs the user about a wronlgy inserted ILTurret - the only insertion allowed is the ILTurret containing the RFID
        /// </summary>
        void ILTurret_ConfigurationChanged(VelmeTro.Embedded.Unit u, int pos)
        {
            // Turret events can arrive off the UI thread.
            if (InvokeSelf(new ControlChanged(ILTurret_ConfigurationChanged), u, pos))
                return;
            bool isInConfigMode = false;
            if ((_theMicroscope != null) && (_theMicroscope.Microscope != null))
                isInConfigMode = _theMicroscope.Microscope.ConfigurationMode;

            // Position 2 outside configuration mode triggers the warning.
            if (pos == 2 && !isInConfigMode)
            {
                // ShowDialog is modal, and the field stays set while the box is open, so repeated
                // events never open a second box. After the user confirms, the box is disposed and
                // the field is cleared.
                if (_RFIDReconfigMessageBox == null)
                {
                    _RFIDReconfigMessageBox = new BRAVOZAMessageBox(BRAVOZAMessageBox.eMessageboxType.Standard, this, false);
                    _RFIDReconfigMessageBox.ShowDialog("RFID", ResourceManager.Instance.GetString("MobileTouchMainForm_ReconfigureILTurretText"));
                    _RFIDReconfigMessageBox.Dispose();
                    _RFIDReconfigMessageBox = null;
                }

            }
            else if (this._RFIDReconfigMessageBox != null)
            {
                System.Windows.Forms.Control msgbox = _RFIDReconfigMessageBox.Parent;
                _RFIDReconfigMessageBox.CloseDialog();
                // Closing the box's form ends its ShowDialog above, which then disposes the box; a
                // form disposed while it runs modal leaves that ShowDialog waiting for good.
                ((Form)msgbox).Close();
            }
        }

        #endregion Main Form Eventhandler

    }
}
