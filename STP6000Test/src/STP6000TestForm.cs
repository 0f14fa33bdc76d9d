/*
 * Runs a service-mode test screen for the STP6000 panel. The constructor loads settings, builds
 * the controls, opens the connection and registers the form's handlers with it, adds dispatcher
 * entries, configures buttons and decoders, goes full screen, then starts two helper programs and
 * shows a notice. Function-key and decoder events arrive as strings, may come from a non-GUI
 * thread, and are moved onto the GUI thread by InvokeSelf before they are parsed as integers. Each
 * test keeps its own state (reach flags, key dictionaries, touch counter). A test's check box is
 * set to "Successful" once its condition holds, and nothing clears it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using VelmeTro.WinCE;
using System.Threading;
using VelmeTro.WinCE.HelperClasses;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.QVGACompactGUI;
using System.Diagnostics;
using System.Drawing;

// Tests STP6000 
// System:
//  -> MicLink Version
// FKeys
// Decoders

namespace VelmeTro.Embedded
{
    /// <summary>
    /// STP6000 Service Software
    /// </summary>
    public partial class STP6000TestForm : Form
    {
        #region global var
        /// <summary>
        /// connection to the io channels of the panel
        /// </summary>
        ConnectionServiceMode connection = new ConnectionServiceMode();

        /// <summary>
        /// Dictionary Function Key Pressed Values
        /// </summary>
        Dictionary<int, int> _DicFkeyPressed = new Dictionary<int, int>();

        /// <summary>
        /// Dictionary Function Key Released Values
        /// </summary>
        Dictionary<int, int> _DicFkeyReleased = new Dictionary<int, int>();

        /// <summary>
        /// random generator for colors
        /// </summary>
        private Random _randomColor = new Random();

        /// <summary>
        /// the core
        /// </summary>
        private CoreWrapperClass _theCore;

        /// <summary>
        /// flags to determine if the decoders went to the min and max values
        /// </summary>
        bool DecoderXReachMin = false;
        /// <summary>
        /// No code here ever resets these flags. Once a slider has been clamped at both ends, in
        /// either order, its axis stays successful for the life of the form.
        /// </summary>
        bool DecoderYReachMin = false;
        bool DecoderZFReachMin = false;
        bool DecoderZCReachMin = false;
        bool DecoderXReachMax = false;
        bool DecoderYReachMax = false;
        bool DecoderZFReachMax = false;
        bool DecoderZCReachMax = false;

        /// <summary>
        /// TouchTestCounter
        /// </summary>
        private int _touchTest;
        #endregion
        /// <summary>
        /// Konstruktor
        /// </summary>
        public STP6000TestForm(CoreWrapperClass core)
        {
            // Settings load first because the next line reads AppSettings.NewStyle from them.
            AppSettings.Load();

            CurrentStyleAssemblyName.IsNewStyle = AppSettings.NewStyle;

            // The designer code run here reads CurrentStyleAssemblyName.CurrentColorScheme for the
            // form's BackColor, after the style flag has been set.
            InitializeComponent();

            connection.Open();          //establish io channels

            // Runs after InitializeComponent, because it sets properties on the controls that
            // method creates and overrides several designer values.
            BuildGUILayout();

            Subscribe();

            AddDispatcher();

            // Configures buttons and decoders on the already opened connection and keeps the core
            // for touch calibration.
            InitPult(core);

            SetFullScreen();

            // Launches the helper programs and shows the service-mode notice as the last step of
            // construction.
            SetAutostartJALTETORApp();
        }

        /// <summary>
        /// Fullscreen etc.
        /// </summary>
        private void SetFullScreen()
        {
            // Together these remove the border, caption buttons and title so the form covers the
            // 640x480 client area.
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ControlBox = false;
            this.Text = "";
        }

        #region Subscribe, EventRecived

        /// <summary>
        /// Subscribes
        /// </summary>
        private void Subscribe()
        {
            // function key
            connection.SubscribeFunktionKeyPressed(new ConnectionServiceMode.UnitTest(this.KFeyPressed));
            // Each handler receives its event data as a string, which it later parses as an
            // integer key index or step delta.
            connection.SubscribeFunkenKeyReleased(new ConnectionServiceMode.UnitTest(this.FKeyReleased));
            connection.SubscribeDecoderStartX(new ConnectionServiceMode.UnitTest(this.DecodersStartX));
            connection.SubscribeDecoderStartY(new ConnectionServiceMode.UnitTest(this.DecodersStartY));
            connection.SubscribeDecoderStartZFine(new ConnectionServiceMode.UnitTest(this.DecodersStartZF));
            connection.SubscribeDecoderStartZCoarse(new ConnectionServiceMode.UnitTest(this.DecodersStartZC));
        }

        /// <summary>
        ///  Dispatch
        /// </summary>
        private void AddDispatcher()
        {  // Function Keys
            // Each entry maps an event ID to connection.EventReceived, so the dispatcher forwards
            // these IDs to the connection.
            connection.EventReceiver.Dispatcher.Add((int)EventIDs.KeyPressedF1, new EventDispatcher.Delegate(connection.EventReceived));
            connection.EventReceiver.Dispatcher.Add((int)EventIDs.KeyReleasedF1, new EventDispatcher.Delegate(connection.EventReceived));

            // Decoders Services Mode
            connection.EventReceiver.Dispatcher.Add((int)EventIDs.XStepStart, new EventDispatcher.Delegate(connection.EventReceived));
            // Decoder step events for Y, Z fine and Z coarse are routed the same way as X.
            connection.EventReceiver.Dispatcher.Add((int)EventIDs.YStepStart, new EventDispatcher.Delegate(connection.EventReceived));
            connection.EventReceiver.Dispatcher.Add((int)EventIDs.ZFineStepStart, new EventDispatcher.Delegate(connection.EventReceived));
            connection.EventReceiver.Dispatcher.Add((int)EventIDs.ZCoarseStepStart, new EventDispatcher.Delegate(connection.EventReceived));
        }

        #endregion

        /// <summary>
        /// Builds the GUILayout
        /// </summary>
        private void BuildGUILayout()
        {
            buttonTouchTest.Text = "Color";
            buttonLogDialog.Text = "LogFiles";
            TouchCalibrate.Text = "Touch";

            textBox2.Text = "FKey test";
            textBox2.BackColor = Color.White;

            checkBox1.Text = "Testing";
            checkBox1.Enabled = false;

            labelX.Text = "X";
            labelY.Text = "Y";
            labelZfine.Text = "ZF";
            labelZCoarse.Text = "ZC";

            checkBoxX.Text = "Testing";
            checkBoxY.Text = "Testing";
            checkBoxZfine.Text = "Testing";
            checkBoxZCoarse.Text = "Testing";
            checkBoxTouchTest.Text = "Testing";

            checkBoxZfine.Font = new Font("Arial", 10, FontStyle.Bold);
            checkBoxZCoarse.Font = new Font("Arial", 10, FontStyle.Bold);
            checkBoxX.Font = new Font("Arial", 10, FontStyle.Bold);
            checkBoxY.Font = new Font("Arial", 10, FontStyle.Bold);
            checkBoxTouchTest.Font = new Font("Arial", 10, FontStyle.Bold);
            checkBox1.Font = new Font("Arial", 10, FontStyle.Bold);

            // Checkboxes wont be changed
            checkBoxX.Enabled = false;
            checkBoxY.Enabled = false;
            checkBoxZfine.Enabled = false;
            checkBoxZCoarse.Enabled = false;
            checkBoxTouchTest.Enabled = false;

            // Slider named Trackbar
            progressBarX.Maximum = 800;
            progressBarX.Value = progressBarX.Maximum / 2;
            progressBarX.Minimum = 0;

            progressBarY.Maximum = 800;
            progressBarY.Value = progressBarY.Maximum / 2;
            progressBarY.Minimum = 0;

            progressBarZF.Maximum = 800;
            progressBarZF.Value = progressBarZF.Maximum / 2;
            progressBarZF.Minimum = 0;

            // Z coarse has a smaller range: it starts at 250 and needs 250 steps each way.
            progressBarZC.Maximum = 500;
            progressBarZC.Value = progressBarZC.Maximum / 2;
            progressBarZC.Minimum = 0;

            labelMicLinkVersion.Text = "MicLink Version:" + connection._MiclinkVersion;
            // The caption shows the version of the executing assembly, not the MicLink version
            // shown above it.
            labelCaption.Text = "STP6000 Service Mode   " + Assembly.GetExecutingAssembly().GetName().Version;
        }

        /// <summary>
        /// Marks every decoder that reached both min and max as successful
        /// </summary>
        private void IsDecoderTestSuccessful()
        {
            // Each axis is judged on its own, so one axis can show "Successful" while the others
            // are still "Testing".
            if (DecoderXReachMax && DecoderXReachMin) // if Min and Max is reached the test was successfull 
            {
                checkBoxX.Checked = true;
                checkBoxX.Text = "Successful";
            }
            if (DecoderYReachMax && DecoderYReachMin)
            {
                checkBoxY.Checked = true;
                checkBoxY.Text = "Successful";
            }
            if (DecoderZFReachMax && DecoderZFReachMin)
            {
                checkBoxZfine.Checked = true;
                checkBoxZfine.Text = "Successful";
            }
            if (DecoderZCReachMax && DecoderZCReachMin)
            {
                checkBoxZCoarse.Checked = true;
                checkBoxZCoarse.Text = "Successful";
            }
        }

        #region ButtonFunction

        /// <summary>
        /// Function to test, if the decoder reaches the min and max values. The bodys are almost same.
        /// </summary>
        /// <param name="pos"></param>
        private void DecodersStartX(string pos)
        {
            // The handler wraps itself in a delegate so InvokeSelf can queue a second call on the
            // GUI thread. The first call then returns at once.
            ConnectionServiceMode.UnitTest d = new ConnectionServiceMode.UnitTest(DecodersStartX);
            if (InvokeSelf(d, new object[] { pos }))
                return;

            // pos is a signed step delta. int.Parse throws on non-numeric or out-of-range text,
            // and nothing here catches it.
            int cntr = int.Parse(pos);
            // Example: value 400 and cntr 450 give 850, which is at least 800, so the slider
            // clamps to 800 and sets the max flag. Value 400 and cntr -10 give 390, so only the
            // last branch runs and the value becomes 390.
            int valsum = progressBarX.Value + cntr;

            if (valsum >= progressBarX.Maximum)
            {
                progressBarX.Value = progressBarX.Maximum;
                DecoderXReachMax = true;
            }

            // A sum of exactly the minimum counts as reaching it, just as exactly the maximum does
            // above.
            if (valsum <= progressBarX.Minimum)
            {
                progressBarX.Value = progressBarX.Minimum;
                DecoderXReachMin = true;
            }

            // The strict comparisons keep this branch apart from the two clamping branches, so the
            // value is never changed twice.
            if (valsum > progressBarX.Minimum && valsum < progressBarX.Maximum)
            {
                progressBarX.Value += cntr;
            }

            // Asks the slider to repaint with its new value.
            progressBarX.Invalidate();

            IsDecoderTestSuccessful();
        }

        /// <summary>
        ///  
        /// </summary>
        /// <param name="pos"></param>
        private void DecodersStartY(string pos)
        {
            ConnectionServiceMode.UnitTest d = new ConnectionServiceMode.UnitTest(DecodersStartY);
            if (InvokeSelf(d, new object[] { pos }))
                return;

            // Same clamp-and-flag logic as X, on the Y slider with range 0 to 800.
            int cntr = int.Parse(pos);
            int valsum = progressBarY.Value + cntr;

            if (valsum >= progressBarY.Maximum)
            {
                progressBarY.Value = progressBarY.Maximum;
                DecoderYReachMax = true;
            }
            if (valsum <= progressBarY.Minimum)
            {
                progressBarY.Value = progressBarY.Minimum;
                DecoderYReachMin = true;
            }
            if (valsum > progressBarY.Minimum && valsum < progressBarY.Maximum)
            {
                progressBarY.Value += cntr;
            }

            progressBarY.Invalidate();
            IsDecoderTestSuccessful();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pos"></param>
        private void DecodersStartZF(string pos)
        {
            ConnectionServiceMode.UnitTest d = new ConnectionServiceMode.UnitTest(DecodersStartZF);
            if (InvokeSelf(d, new object[] { pos }))
                return;

            // Same logic as X, on the Z fine slider with range 0 to 800.
            int cntr = int.Parse(pos);
            int valsum = progressBarZF.Value + cntr;

            if (valsum >= progressBarZF.Maximum)
            {
                progressBarZF.Value = progressBarZF.Maximum;
                DecoderZFReachMax = true;
            }

            if (valsum <= progressBarZF.Minimum)
            {
                progressBarZF.Value = progressBarZF.Minimum;
                DecoderZFReachMin = true;
            }

            if (valsum > progressBarZF.Minimum && valsum < progressBarZF.Maximum)
            {
                progressBarZF.Value += cntr;
            }

            progressBarZF.Invalidate();

            IsDecoderTestSuccessful();
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="pos"></param>
        private void DecodersStartZC(string pos)
        {
            ConnectionServiceMode.UnitTest d = new ConnectionServiceMode.UnitTest(DecodersStartZC);
            if (InvokeSelf(d, new object[] { pos }))
                return;

            // Same logic, on the 0 to 500 range. Example: value 250 and cntr -300 give -50, which
            // clamps to 0 and sets the min flag.
            int cntr = int.Parse(pos);
            int valsum = progressBarZC.Value + cntr;

            if (valsum >= progressBarZC.Maximum)
            {
                progressBarZC.Value = progressBarZC.Maximum;
                DecoderZCReachMax = true;
            }
            if (valsum <= progressBarZC.Minimum)
            {
                progressBarZC.Value = progressBarZC.Minimum;
                DecoderZCReachMin = true;
            }
            if (valsum > progressBarZC.Minimum && valsum < progressBarZC.Maximum)
            {
                progressBarZC.Value += cntr;
            }

            progressBarZC.Invalidate();

            IsDecoderTestSuccessful();
        }

        /// <summary>
        /// checks if FKeyReleased
        /// </summary>
        /// <param name="pos"></param>
        private void FKeyReleased(string pos)
        {
            ConnectionServiceMode.UnitTest d = new ConnectionServiceMode.UnitTest(FKeyReleased);
            if (InvokeSelf(d, new object[] { pos }))
                return;

            // The key index is zero-based; the display below adds 1, so index 0 shows as "FKey 1".
            int s = int.Parse(pos);

            textBox2.Text = "FKey " + (s + 1) + " released";

            // The dictionary acts as a set of distinct indices, so releasing the same key again
            // does not raise the count.
            if (!_DicFkeyReleased.ContainsKey(s))
            {
                _DicFkeyReleased.Add(s, s);
            }
            CheckDicForSuccess();
        }

        /// <summary>
        /// Checks if FKeys pressed
        /// </summary>
        /// <param name="pos"></param>
        private void KFeyPressed(string pos)
        {
            ConnectionServiceMode.UnitTest d = new ConnectionServiceMode.UnitTest(KFeyPressed);
            if (InvokeSelf(d, new object[] { pos }))
                return;

            // Parsed the same way as in FKeyReleased; a non-numeric string throws here.
            int s = int.Parse(pos);

            this.textBox2.Text = "FKey " + (s + 1) + " pressed";

            if (!_DicFkeyPressed.ContainsKey(s)) //Add a FKey if the FKey is not in the List
            {
                _DicFkeyPressed.Add(s, s);
            }
            CheckDicForSuccess();
        }

        /// <summary>
        /// Checks FKeysList
        /// </summary>
        private void CheckDicForSuccess()
        {
            // Success needs 12 distinct pressed indices and 12 distinct released indices. The
            // count is checked, not which values were received.
            if (_DicFkeyPressed.Count == 12 && _DicFkeyReleased.Count == 12)
            {
                checkBox1.Text = "Successful";
                checkBox1.Checked = true;
            }
        }


        /// <summary>
        /// Invokes the method on the GUI thread if required
        /// </summary>
        /// <param name="method"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        protected bool InvokeSelf(Delegate method, params object[] args)
        {
            // When called off the GUI thread, the delegate is queued with BeginInvoke and true is
            // returned so the caller stops. On the GUI thread InvokeRequired is false, so the
            // queued call runs its body.
            if (this.InvokeRequired)
            {
                try
                {
                    // BeginInvoke returns without waiting, so the event thread does not block on
                    // the GUI.
                    this.BeginInvoke(method, (object[])args);
                }
                catch (System.ObjectDisposedException) { };
                // If the form was already disposed, the exception is swallowed and true is still
                // returned, so the event is dropped.
                return true;
            }
            return false;
        }
        #endregion

        /// <summary>
        /// Initialises PULT with Core
        /// </summary>
        /// <param name="core"></param>
        private void InitPult(CoreWrapperClass core)
        {
            // Buttons and decoders are configured on the connection opened earlier in the
            // constructor.
            connection.ConfigureButtons();
            connection.ConfigureDecoders();

            // for TouchCalibration
            if (core != null)
            {
                this._theCore = core;
            }
        }

        #region ButtonStart

        /// <summary>
        /// calibrate Touch Button
        /// </summary>
        private void TouchCalibrate_Click(object sender, EventArgs e)
        {
            // The button is a check button with AutoCheck on, so it is unchecked right away to
            // behave like a push button.
            TouchCalibrate.Checked = false;
            if (_theCore == null) return;

            ThreadedTouchCalibration cali = new ThreadedTouchCalibration();

            // Calibration runs on its own thread so the GUI thread is not blocked. As a background
            // thread it does not keep the process alive on exit.
            Thread SDPThread = new Thread(new ThreadStart(cali.Calibrate));
            SDPThread.Name = "Calibrate";
            SDPThread.IsBackground = true;
            // The core is assigned before Start, so Calibrate sees it set when the thread begins.
            cali.theCore = _theCore;
            SDPThread.Start();
        }
        /// <summary>
        /// Sets the normal application as autostart, disables the mouse cursor and informs the user
        /// </summary>
        void SetAutostartJALTETORApp()
        {
            // Add JALTETOR System Control Autostart 
            Process system = new Process();
            // The same Process object is reused for both programs. Start does not wait for exit,
            // so both are launched back to back.
            system.StartInfo = new ProcessStartInfo(@"\FFSDisk\SetAutostart.exe", "");
            system.Start();
            system.StartInfo = new ProcessStartInfo(@"\FFSDisk\DisableMouseCursor.exe", "");
            system.Start();

            //>>>>>>>>>>>>>>>>>>>>> Popup Control <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<
            BRAVOZAMessageBox msg = new BRAVOZAMessageBox(BRAVOZAMessageBox.eMessageboxType.Standard, this, false);
            // The notice tells the user the panel returns to the normal application at the next
            // startup.
            msg.ShowDialog("STP6000ServiceMode", "STP6000 works now in the service mode. " + "\n" + "After next startup STP6000 will switch back to the normal application.");
            // The message box is disposed as soon as ShowDialog returns.
            msg.Dispose();
            //>>>>>>>>>>>>>>>>>>>>> Popup Control <<<<<<<<<<<<<<<<<<<<<<<<<<<<<<
        }

        /// <summary>
        /// method to test the touch screen
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonTouchTest_Click(object sender, EventArgs e)
        {
            // The counter is never reset, so the third click and every click after it keep the
            // touch test marked successful.
            _touchTest++;
            if (_touchTest >= 3) //after 3 touches the test is successful
            {
                checkBoxTouchTest.Checked = true;
                checkBoxTouchTest.Text = "Successful";
            }
        }

        /// <summary>
        /// Opens Logfilesdialog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonLogDialog_Click(object sender, EventArgs e)
        {
            // Unchecked at once, like TouchCalibrate, so the check button acts as a push button.
            buttonLogDialog.Checked = false;

            // Each click creates and adds a new log control to this form.
            STP6000TestLog logFilesDialog = new STP6000TestLog();

            this.Controls.Add(logFilesDialog);

            // It is placed at the origin and brought to the front so it is drawn over the test
            // controls and receives focus.
            logFilesDialog.Location = new System.Drawing.Point(0, 0);
            logFilesDialog.Visible = true;
            logFilesDialog.BringToFront();
            logFilesDialog.Focus();
        }

        /// <summary>
        /// HardwareLog
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonHWLog_Click(object sender, EventArgs e)
        {
        }

        #endregion


    }
}
