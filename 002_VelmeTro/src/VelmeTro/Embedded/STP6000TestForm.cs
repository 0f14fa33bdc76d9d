/*
 * Provides a full-screen service-mode test screen: it opens a Connection, configures its buttons
 * and decoders, and routes function-key and four decoder events to handlers that move sliders and
 * tick checkboxes once each hardware test is passed. Events may arrive off the UI thread, so every
 * handler first re-queues itself onto the form's thread through InvokeSelf. A touch test counts
 * taps on a button, and touch calibration runs on a background thread through
 * ThreadedTouchCalibration using the core passed to the constructor. Construction also loads
 * AppSettings, launches two programs from \FFSDisk and blocks on a modal notice about service
 * mode.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DeviceApplication1;
using System.Reflection;

using VelmeTro;
using VelmeTro.WinCE;
using VelmeTro.WinCE.LMLink;
using VelmeTro.WinCE.QVGACompactGUI;
using VelmeTro.Embedded;
using System.Collections.Generic;
using System.Threading;
using System.Diagnostics;


namespace VelmeTro.Embedded
{
	public class STP6000TestForm : System.Windows.Forms.Form
	{
		private Connection connection = new Connection();
		/// <summary>
		/// Order matters: the designer controls must exist before BuildGUILayout sets them, and the
		/// message box in SetAutostartJALTETORApp is modal, so the constructor does not return until it
		/// is closed.
		/// </summary>
		public STP6000TestForm(CoreWrapperClass core)
		{
			InitializeComponent();
            // Open runs before BuildGUILayout, which reads connection._MiclinkVersion into the
            // version label.
            connection.Open();
			BuildGUILayout();
			Subscribe();
			AddDispatcher();
			InitPult(core);
			SetFullScreen();
            VelmeTro.WinCE.HelperClasses.AppSettings.Load();
            SetAutostartJALTETORApp();
		}

        private void SetFullScreen()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ControlBox = false;
            this.Text = "";
        }

		/// <summary>
		/// Binds one form handler to each of the six event kinds; AddDispatcher registers the
		/// matching event indexes.
		/// </summary>
		private void Subscribe()
		{
			connection.SubscribeFunktionKeyPressed( new Connection.UnitTest(KFeyPressed));
			connection.SubscribeFunkenKeyReleased( new Connection.UnitTest(FKeyReleased));

            connection.SubscribeDecoderStartX(new Connection.UnitTest(DecodersStartX));
            connection.SubscribeDecoderStartY(new Connection.UnitTest(DecodersStartY));
            connection.SubscribeDecoderStartZFine(new Connection.UnitTest(DecodersStartZF));
            connection.SubscribeDecoderStartZCoarse(new Connection.UnitTest(DecodersStartZC));
		}

		/// <summary>
		/// Registers connection.EventReceived as the dispatcher delegate for the same six event
		/// indexes that Subscribe attaches handlers for.
		/// </summary>
		private void AddDispatcher()
		{
			connection.EventReceiver.Dispatcher.Add((int)IndexV3.imic_function_funktionkeypressed,new EventDispatcher.Delegate(connection.EventReceived));
			connection.EventReceiver.Dispatcher.Add((int)IndexV3.imic_function_funktionkeyreleased,new EventDispatcher.Delegate(connection.EventReceived));

            connection.EventReceiver.Dispatcher.Add((int)IndexV3.imic_function_x_decoder_start,new EventDispatcher.Delegate(connection.EventReceived));
            connection.EventReceiver.Dispatcher.Add((int)IndexV3.imic_function_y_decoder_start,new EventDispatcher.Delegate(connection.EventReceived));
            connection.EventReceiver.Dispatcher.Add((int)IndexV3.imic_function_zfine_decoder_start,new EventDispatcher.Delegate(connection.EventReceived));
            connection.EventReceiver.Dispatcher.Add((int)IndexV3.imic_function_zcoarse_decoder_start,new EventDispatcher.Delegate(connection.EventReceived));
		}

		private void BuildGUILayout()
		{
			buttonTouchTest.Text = "Color";
			buttonTouchTest.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Bold);
			this.buttonLogDialog.Text = "LogFiles";
			TouchCalibrate.Text= "Touch";

            this.textBox2.Text = "FKey test";
			this.textBox2.BackColor = System.Drawing.Color.White;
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

			checkBoxZfine.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Bold);
			checkBoxZCoarse.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Bold);
			checkBoxX.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Bold);
			checkBoxY.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Bold);
            checkBoxTouchTest.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Bold);
            checkBox1.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Bold);

			checkBoxX.Enabled = false;
			checkBoxY.Enabled = false;
			checkBoxZfine.Enabled = false;
			checkBoxZCoarse.Enabled = false;
            checkBoxTouchTest.Enabled = false;

			// These ranges replace the designer's 0..400 range, so X, Y and ZF start at 400 of 800
			// and ZC at 250 of 500. Maximum is raised before Value is set, so the midpoint always
			// fits the range.
			progressBarX.Maximum = 800;
			progressBarX.Value = progressBarX.Maximum/2;
			progressBarX.Minimum = 0;
			progressBarY.Maximum = 800;
			progressBarY.Value = progressBarY.Maximum/2;
			progressBarY.Minimum = 0;
			progressBarZF.Maximum = 800;
			progressBarZF.Value = progressBarZF.Maximum/2;
			progressBarZF.Minimum = 0;
			progressBarZC.Maximum = 500;
			progressBarZC.Value = progressBarZC.Maximum/2;
			progressBarZC.Minimum = 0;

			// connection must already be open for the MicLink version to be read here.
			this.labelMicLinkVersion.Text="MicLink Version:"+ connection._MiclinkVersion;
            this.labelCaption.Text = "STP6000 Service Mode   " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version; 
		}

        /// <summary>
        /// Marks an axis successful only after its slider has hit both ends. The flags are never
        /// cleared here, so a ticked axis stays ticked.
        /// </summary>
        private void IsDecoderTestSuccessful()
        {
            if(this.DecoderXReachMax && this.DecoderXReachMin)
            {
                checkBoxX.Checked = true;
                this.checkBoxX.Text = "Successful";
             
            }

            if((this.DecoderYReachMax && this.DecoderYReachMin))
            {
                checkBoxY.Checked = true;
                this.checkBoxY.Text = "Successful";
            }

            if((this.DecoderZFReachMax && this.DecoderZFReachMin))
            {
                checkBoxZfine.Checked = true;
                this.checkBoxZfine.Text = "Successful";
            }

            if((this.DecoderZCReachMax && this.DecoderZCReachMin))
            {
                checkBoxZCoarse.Checked = true;
                this.checkBoxZCoarse.Text = "Successful";
            }      
        }

        

		/// <summary>
		/// pos is a signed step parsed from text; Int32.Parse throws on non-numeric input. Example:
		/// Value 780 with step 30 gives 810, which is at least 800, so the slider clamps to 800 and
		/// the max flag is set. Value 400 with step -50 gives 350, which lies strictly inside the
		/// range, so it is simply added.
		/// </summary>
		private void DecodersStartX(string pos)
		{
			// On a foreign thread, the call is queued to the UI thread with the same argument and
			// this invocation ends.
			if (this.InvokeSelf(new Connection.UnitTest(DecodersStartX), new object[] { pos }))
				return;

            int pos_i = Int32.Parse(pos);
            int actualPosition = this.progressBarX.Value + pos_i;

            if (actualPosition >= this.progressBarX.Maximum)
            {
                this.progressBarX.Value = this.progressBarX.Maximum;
                this.DecoderXReachMax = true;                
            }

            if (actualPosition <= this.progressBarX.Minimum)
            {
                this.progressBarX.Value = this.progressBarX.Minimum;
			    this.DecoderXReachMin=true;
            }

            // Strict bounds keep this branch apart from the two clamping branches, so each event
            // takes exactly one of the three.
            if ((actualPosition > this.progressBarX.Minimum) && (actualPosition < this.progressBarX.Maximum))
            {
                this.progressBarX.Value += pos_i;
            }           
			this.progressBarX.Invalidate();
            IsDecoderTestSuccessful();
		}

		/// <summary>
		/// Same clamp-and-flag logic as DecodersStartX, applied to the Y slider (0..800).
		/// </summary>
		private void DecodersStartY(string pos)
		{
			if (this.InvokeSelf(new Connection.UnitTest(DecodersStartY), new object[] { pos }))
				return;

			int pos_i = Int32.Parse(pos);

			int actualPosition = this.progressBarY.Value + pos_i;

			if(actualPosition >= this.progressBarY.Maximum)
			{
				this.progressBarY.Value = this.progressBarY.Maximum; 
				this.DecoderYReachMax=true;
			}

			if(actualPosition <= this.progressBarY.Minimum)
			{
				this.progressBarY.Value = this.progressBarY.Minimum;
				this.DecoderYReachMin=true;
			}

			if((actualPosition > this.progressBarY.Minimum) && (actualPosition < this.progressBarY.Maximum))
			{
				this.progressBarY.Value += pos_i;
			}
			this.progressBarY.Invalidate();
            IsDecoderTestSuccessful();
		}

		/// <summary>
		/// Same clamp-and-flag logic as DecodersStartX, applied to the Z fine slider (0..800).
		/// </summary>
		private void DecodersStartZF(string pos)
		{
			if (this.InvokeSelf(new Connection.UnitTest(DecodersStartZF), new object[] { pos }))
				return;

			int pos_i = Int32.Parse(pos);

			int actualPosition = this.progressBarZF.Value + pos_i;

			if(actualPosition >= this.progressBarZF.Maximum)
			{
				this.progressBarZF.Value = this.progressBarZF.Maximum;
				this.DecoderZFReachMax=true;
			}

			if(actualPosition <= this.progressBarZF.Minimum)
			{
				this.progressBarZF.Value = this.progressBarZF.Minimum;
				this.DecoderZFReachMin=true;
			}

			if((actualPosition > this.progressBarZF.Minimum) && (actualPosition < this.progressBarZF.Maximum))
			{
				this.progressBarZF.Value += pos_i;
			}
			this.progressBarZF.Invalidate();
            IsDecoderTestSuccessful();
		}

		/// <summary>
		/// Same clamp-and-flag logic as DecodersStartX, applied to the Z coarse slider, whose range
		/// is only 0..500.
		/// </summary>
		private void DecodersStartZC(string pos)
		{
			if (this.InvokeSelf(new Connection.UnitTest(DecodersStartZC), new object[] { pos }))
				return;

			int pos_i = Int32.Parse(pos);

			int actualPosition = this.progressBarZC.Value + pos_i;

			if(actualPosition >= this.progressBarZC.Maximum)
			{
				this.progressBarZC.Value = this.progressBarZC.Maximum;
				this.DecoderZCReachMax=true;
			}

			if(actualPosition <= this.progressBarZC.Minimum)
			{
				this.progressBarZC.Value = this.progressBarZC.Minimum;
				this.DecoderZCReachMin=true;
			}

			if((actualPosition > this.progressBarZC.Minimum) && (actualPosition < this.progressBarZC.Maximum))
			{
				this.progressBarZC.Value += pos_i;			
			}
            this.progressBarZC.Invalidate();
            IsDecoderTestSuccessful();
		}

		/// <summary>
		/// pos is a zero-based key index, shown one-based: "0" displays as "FKey 1 released".
		/// </summary>
		private void FKeyReleased(string pos)
		{
			if (this.InvokeSelf(new Connection.UnitTest(FKeyReleased), new object[] { pos }))
				return;

			int pos_i = Int32.Parse(pos);

            this.textBox2.Text = "FKey " + (pos_i + 1) + " released";          

				// The dictionary serves as a set of distinct indexes, so repeating the same key
				// adds nothing.
				if(!this._DicFkeyReleased.ContainsKey(pos_i))
				{
					this._DicFkeyReleased.Add(pos_i,pos_i);
				}

			this.CheckDicForSuccess();
		}



		/// <summary>
		/// Mirrors FKeyReleased for presses, filling _DicFkeyPressed.
		/// </summary>
		private void KFeyPressed(string pos)
		{
			if (this.InvokeSelf(new Connection.UnitTest(KFeyPressed), new object[] { pos }))
				return;

			int pos_i = Int32.Parse(pos);

				textBox2.Text = "FKey "+ (pos_i+1)+ " pressed";

				if(!this._DicFkeyPressed.ContainsKey(pos_i))
				{
					this._DicFkeyPressed.Add(pos_i,pos_i);
				}

			this.CheckDicForSuccess();
		}

		/// <summary>
		/// Passes only when 12 distinct indexes have been pressed and 12 released. The count is the
		/// only check, so the two sets need not contain the same keys.
		/// </summary>
		private void CheckDicForSuccess()
		{
			if((this._DicFkeyPressed.Count == 12) && (this._DicFkeyReleased.Count == 12))
			{
				this.checkBox1.Text = "Successful";
				this.checkBox1.Checked = true;
			}
		}

		/// <summary>
		/// Returns true when the call was queued with BeginInvoke, so the caller must return at
		/// once and let the queued call do the work. It returns false on the UI thread, where the
		/// caller continues. An ObjectDisposedException from a closing form is swallowed, and the
		/// method still returns true.
		/// </summary>
		protected bool InvokeSelf(System.Delegate method, params object[] args)
		{
			if (this.InvokeRequired)
			{
				try
				{
					this.BeginInvoke(method, args);
				}
				catch (ObjectDisposedException)
				{
				}
				return true;
			}
			return false;
		}


	/// <summary>
	/// Both dictionaries are keyed by zero-based function-key index, with the same value stored as
	/// the key.
	/// </summary>
	private Dictionary<int,int> _DicFkeyPressed = new Dictionary<int,int>();
	private Dictionary<int,int> _DicFkeyReleased = new Dictionary<int,int>(); 
	private System.Random _randomColor = new Random();
	/// <summary>
	/// Counts taps on buttonTouchTest; the third tap passes the touch test.
	/// </summary>
	private int _touchTest = 0;
	/// <summary>
	/// Each flag is set once its slider clamps at that end and is never reset while the form lives.
	/// </summary>
	private bool DecoderXReachMin=false;
	private bool DecoderYReachMin=false;
	private bool DecoderZFReachMin=false;
	private bool DecoderZCReachMin=false;
	
	
	private bool DecoderXReachMax=false;
	private bool DecoderYReachMax=false;
	private bool DecoderZFReachMax=false;
	private bool DecoderZCReachMax=false;

	private VelmeTro.WinCE.CoreWrapperClass _theCore;

		/// <summary>
		/// With a null core, _theCore stays null and TouchCalibrate_Click then does nothing.
		/// </summary>
		private void InitPult(VelmeTro.WinCE.CoreWrapperClass core)
		{
			connection.ConfigureButtons();   
            connection.ConfigureDecoders();
            
            if(null != core)
			{
				this._theCore = core;
			}

		}

	private void TouchCalibrate_Click(object sender, EventArgs e)
		{
			// The button has AutoCheck on, so its checked state is cleared on every click.
			TouchCalibrate.Checked=false;
			if(null == this._theCore)
			{
				return;
			}


			// Calibration runs off the UI thread so the form keeps handling events. As a
			// background thread, it does not keep the process alive. theCore is assigned before
			// Start, so Calibrate sees it.
			ThreadedTouchCalibration threaded = new ThreadedTouchCalibration();
			Thread MyTouchThread=new Thread(new ThreadStart(threaded.Calibrate));
			MyTouchThread.Name="Calibrate";
			MyTouchThread.IsBackground = true;
			threaded.theCore = this._theCore;
			MyTouchThread.Start();	
		}

        /// <summary>
        /// Reuses one Process object, replacing StartInfo before each Start, and does not wait for
        /// either program to exit. The dialog that follows is modal, so the constructor waits until
        /// the user closes it.
        /// </summary>
        private void SetAutostartJALTETORApp()
        {
            Process AutoStartProcess = new Process();

            AutoStartProcess.StartInfo = new ProcessStartInfo("\\FFSDisk\\ClearAutostart.exe", "");
            AutoStartProcess.Start();

            AutoStartProcess.StartInfo = new ProcessStartInfo("\\FFSDisk\\DisableMouseCursor.exe", "");
            AutoStartProcess.Start();

            BRAVOZAMessageBox messageBox = new BRAVOZAMessageBox(BRAVOZAMessageBox.eMessageboxType.Ok, this, false);
            messageBox.ShowDialog("STP6000ServiceMode", "STP6000 works now in the service mode. \nAfter next startup STP6000 will switch back to the normal application.");
            messageBox.Dispose();

        }

	/// <summary>
	/// Passes once three clicks have been counted. Later clicks keep incrementing the counter but
	/// change nothing further.
	/// </summary>
	private void buttonTouchTest_Click(object sender, EventArgs e)
		{

			this._touchTest++;
			if(this._touchTest>=3)
			{
				this.checkBoxTouchTest.Checked=true;
				this.checkBoxTouchTest.Text = "Successful";
			}

		}

	/// <summary>
	/// Each click adds a new STP6000TestLog control to this form at the top-left corner and brings
	/// it in front of the test controls.
	/// </summary>
	private void buttonLogDialog_Click(object sender, EventArgs e)
		{
			this.buttonLogDialog.Checked=false;
			STP6000TestLog Dialog = new STP6000TestLog();
			this.Controls.Add(Dialog);
			Dialog.Location = new System.Drawing.Point(0, 0);
			Dialog.Visible = true;
			Dialog.BringToFront();
			Dialog.Focus();

		}

		private void buttonHWLog_Click(object sender, EventArgs e)
		{
		}
	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.labelX = new System.Windows.Forms.Label();
			this.labelY = new System.Windows.Forms.Label();
			this.labelZfine = new System.Windows.Forms.Label();
			this.labelZCoarse = new System.Windows.Forms.Label();
			this.checkBoxX = new System.Windows.Forms.CheckBox();
			this.checkBoxY = new System.Windows.Forms.CheckBox();
			this.checkBoxZfine = new System.Windows.Forms.CheckBox();
			this.checkBoxZCoarse = new System.Windows.Forms.CheckBox();
			this.labelMicLinkVersion = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.labelTouchTest = new System.Windows.Forms.Label();
            this.checkBoxTouchTest = new System.Windows.Forms.CheckBox();
			this.labelCaption = new System.Windows.Forms.Label();
			this.textBox2 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.buttonTouchTest = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.TouchCalibrate = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.buttonLogDialog = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
			this.progressBarZC = new DeviceApplication1.Slider(this.components);
			this.progressBarZF = new DeviceApplication1.Slider(this.components);
			this.progressBarY = new DeviceApplication1.Slider(this.components);
			this.progressBarX = new DeviceApplication1.Slider(this.components);
			this.SuspendLayout();
			// 
			// checkBox1
			// 
			this.checkBox1.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Regular);
			this.checkBox1.Location = new System.Drawing.Point(203, 209);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(117, 22);
			this.checkBox1.TabIndex = 5;
			this.checkBox1.Text = "checkBox1";
			// 
			// labelX
			// 
			this.labelX.Location = new System.Drawing.Point(5, 111);
			this.labelX.Name = "labelX";
			this.labelX.Size = new System.Drawing.Size(20, 20);
			this.labelX.Text = "X";
			// 
			// labelY
			// 
			this.labelY.Location = new System.Drawing.Point(5, 133);
			this.labelY.Name = "labelY";
			this.labelY.Size = new System.Drawing.Size(20, 20);
			this.labelY.Text = "Y";
			// 
			// labelZfine
			// 
			this.labelZfine.Location = new System.Drawing.Point(5, 155);
			this.labelZfine.Name = "labelZfine";
			this.labelZfine.Size = new System.Drawing.Size(20, 20);
			this.labelZfine.Text = "ZF";
			// 
			// labelZCoarse
			// 
			this.labelZCoarse.Location = new System.Drawing.Point(5, 177);
			this.labelZCoarse.Name = "labelZCoarse";
			this.labelZCoarse.Size = new System.Drawing.Size(29, 20);
			this.labelZCoarse.Text = "ZC";
			// 
			// checkBoxX
			// 
			this.checkBoxX.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Regular);
			this.checkBoxX.ForeColor = System.Drawing.Color.Black;
			this.checkBoxX.Location = new System.Drawing.Point(203, 109);
			this.checkBoxX.Name = "checkBoxX";
			this.checkBoxX.Size = new System.Drawing.Size(117, 22);
			this.checkBoxX.TabIndex = 13;
			this.checkBoxX.Text = "checkBox2";
			// 
			// checkBoxY
			// 
			this.checkBoxY.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Regular);
			this.checkBoxY.Location = new System.Drawing.Point(203, 131);
			this.checkBoxY.Name = "checkBoxY";
			this.checkBoxY.Size = new System.Drawing.Size(117, 22);
			this.checkBoxY.TabIndex = 14;
			this.checkBoxY.Text = "checkBox3";
			// 
			// checkBoxZfine
			// 
			this.checkBoxZfine.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Regular);
			this.checkBoxZfine.Location = new System.Drawing.Point(203, 153);
			this.checkBoxZfine.Name = "checkBoxZfine";
			this.checkBoxZfine.Size = new System.Drawing.Size(117, 22);
			this.checkBoxZfine.TabIndex = 15;
			this.checkBoxZfine.Text = "checkBox4";
			// 
			// checkBoxZCoarse
			// 
			this.checkBoxZCoarse.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Regular);
			this.checkBoxZCoarse.Location = new System.Drawing.Point(203, 177);
			this.checkBoxZCoarse.Name = "checkBoxZCoarse";
			this.checkBoxZCoarse.Size = new System.Drawing.Size(117, 22);
			this.checkBoxZCoarse.TabIndex = 16;
			this.checkBoxZCoarse.Text = "checkBox5";
			// 
			// labelMicLinkVersion
			// 
			this.labelMicLinkVersion.Font = new System.Drawing.Font("Tahoma", (float)7, System.Drawing.FontStyle.Regular);
			this.labelMicLinkVersion.Location = new System.Drawing.Point(3, 18);
			this.labelMicLinkVersion.Name = "labelMicLinkVersion";
			this.labelMicLinkVersion.Size = new System.Drawing.Size(131, 12);
			this.labelMicLinkVersion.Text = "MicLinkVersion";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", (float)9, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(5, 54);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(50, 16);
			this.label2.Text = "Calibrate";
			// 
			// labelTouchTest
			// 
			this.labelTouchTest.Font = new System.Drawing.Font("Tahoma", (float)9, System.Drawing.FontStyle.Regular);
			this.labelTouchTest.Location = new System.Drawing.Point(111, 54);
			this.labelTouchTest.Name = "labelTouchTest";
			this.labelTouchTest.Size = new System.Drawing.Size(64, 16);
			this.labelTouchTest.Text = "TouchTest";
			// 
			// checkBoxTouchTest
			// 
			this.checkBoxTouchTest.Font = new System.Drawing.Font("Arial", (float)10, System.Drawing.FontStyle.Regular);
			this.checkBoxTouchTest.Location = new System.Drawing.Point(203, 70);
			this.checkBoxTouchTest.Name = "checkBoxTouchTest";
			this.checkBoxTouchTest.Size = new System.Drawing.Size(117, 22);
			this.checkBoxTouchTest.TabIndex = 75;
			this.checkBoxTouchTest.Text = "checkBox2";
			// 
			// labelCaption
			// 
			this.labelCaption.BackColor = System.Drawing.SystemColors.ControlLight;
			this.labelCaption.Location = new System.Drawing.Point(0, 0);
			this.labelCaption.Name = "labelCaption";
			this.labelCaption.Size = new System.Drawing.Size(320, 16);
			this.labelCaption.Text = "STP6000 Servie Mode";
			// 
			// textBox2
			// 
			this.textBox2.BackColor = System.Drawing.Color.White;
			this.textBox2.Location = new System.Drawing.Point(31, 212);
			this.textBox2.Name = "textBox2";
			this.textBox2.Size = new System.Drawing.Size(163, 16);
			this.textBox2.Text = "label4";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(5, 212);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(25, 20);
			this.label4.Text = "FK";
			// 
			// buttonTouchTest
			// 
			this.buttonTouchTest.AutoCheck = true;
			this.buttonTouchTest.Blinking = false;
			this.buttonTouchTest.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
			this.buttonTouchTest.Checked = false;
			this.buttonTouchTest.iLeftImageIndex = -1;
			this.buttonTouchTest.ImageIndex = -1;
			this.buttonTouchTest.ImageIndexDisabled = -1;
			this.buttonTouchTest.ImageIndexSelected = -1;
			this.buttonTouchTest.ImageList = null;
			this.buttonTouchTest.iRightImageIndex = -1;
			this.buttonTouchTest.Location = new System.Drawing.Point(111, 70);
			this.buttonTouchTest.Name = "buttonTouchTest";
			this.buttonTouchTest.Size = new System.Drawing.Size(83, 26);
			this.buttonTouchTest.TabIndex = 99;
			this.buttonTouchTest.Text = "bravozaSmallButton2";
			this.buttonTouchTest.Click += new System.EventHandler(this.buttonTouchTest_Click);
			// 
			// TouchCalibrate
			// 
			this.TouchCalibrate.AutoCheck = true;
			this.TouchCalibrate.Blinking = false;
			this.TouchCalibrate.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
			this.TouchCalibrate.Checked = false;
			this.TouchCalibrate.iLeftImageIndex = -1;
			this.TouchCalibrate.ImageIndex = -1;
			this.TouchCalibrate.ImageIndexDisabled = -1;
			this.TouchCalibrate.ImageIndexSelected = -1;
			this.TouchCalibrate.ImageList = null;
			this.TouchCalibrate.iRightImageIndex = -1;
			this.TouchCalibrate.Location = new System.Drawing.Point(5, 70);
			this.TouchCalibrate.Name = "TouchCalibrate";
			this.TouchCalibrate.Size = new System.Drawing.Size(83, 26);
			this.TouchCalibrate.TabIndex = 100;
			this.TouchCalibrate.Text = "bravozaSmallButton2";
			this.TouchCalibrate.Click += new System.EventHandler(this.TouchCalibrate_Click);
			// 
			// buttonLogDialog
			// 
			this.buttonLogDialog.AutoCheck = true;
			this.buttonLogDialog.Blinking = false;
			this.buttonLogDialog.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
			this.buttonLogDialog.Checked = false;
			this.buttonLogDialog.iLeftImageIndex = -1;
			this.buttonLogDialog.ImageIndex = -1;
			this.buttonLogDialog.ImageIndexDisabled = -1;
			this.buttonLogDialog.ImageIndexSelected = -1;
			this.buttonLogDialog.ImageList = null;
			this.buttonLogDialog.iRightImageIndex = -1;
			this.buttonLogDialog.Location = new System.Drawing.Point(237, 19);
			this.buttonLogDialog.Name = "buttonLogDialog";
			this.buttonLogDialog.Size = new System.Drawing.Size(83, 26);
			this.buttonLogDialog.TabIndex = 101;
			this.buttonLogDialog.Text = "bravozaSmallButton2";
			this.buttonLogDialog.Click += new System.EventHandler(this.buttonLogDialog_Click);
			// 
			// progressBarZC
			// 
			this.progressBarZC.Location = new System.Drawing.Point(31, 180);
			this.progressBarZC.Maximum = 400;
			this.progressBarZC.Minimum = 0;
			this.progressBarZC.Name = "progressBarZC";
			this.progressBarZC.Size = new System.Drawing.Size(163, 13);
			this.progressBarZC.TabIndex = 52;
			this.progressBarZC.Text = "slider1";
			this.progressBarZC.Value = 200;
			// 
			// progressBarZF
			// 
			this.progressBarZF.Location = new System.Drawing.Point(31, 158);
			this.progressBarZF.Maximum = 400;
			this.progressBarZF.Minimum = 0;
			this.progressBarZF.Name = "progressBarZF";
			this.progressBarZF.Size = new System.Drawing.Size(163, 13);
			this.progressBarZF.TabIndex = 51;
			this.progressBarZF.Text = "slider1";
			this.progressBarZF.Value = 200;
			// 
			// progressBarY
			// 
			this.progressBarY.Location = new System.Drawing.Point(31, 135);
			this.progressBarY.Maximum = 400;
			this.progressBarY.Minimum = 0;
			this.progressBarY.Name = "progressBarY";
			this.progressBarY.Size = new System.Drawing.Size(163, 13);
			this.progressBarY.TabIndex = 50;
			this.progressBarY.Text = "slider1";
			this.progressBarY.Value = 200;
			// 
			// progressBarX
			// 
			this.progressBarX.Location = new System.Drawing.Point(31, 112);
			this.progressBarX.Maximum = 400;
			this.progressBarX.Minimum = 0;
			this.progressBarX.Name = "progressBarX";
			this.progressBarX.Size = new System.Drawing.Size(163, 13);
			this.progressBarX.TabIndex = 37;
			this.progressBarX.Text = "slider1";
			this.progressBarX.Value = 200;
			// 
			// STP6000TestForm
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.FromArgb(165,166,161);
			this.ClientSize = new System.Drawing.Size(320, 240);
			this.ControlBox = false;
			this.Controls.Add(this.buttonLogDialog);
			this.Controls.Add(this.TouchCalibrate);
			this.Controls.Add(this.buttonTouchTest);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.textBox2);
			this.Controls.Add(this.labelCaption);
			this.Controls.Add(this.checkBoxTouchTest);
			this.Controls.Add(this.labelTouchTest);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.progressBarZC);
			this.Controls.Add(this.progressBarZF);
			this.Controls.Add(this.progressBarY);
			this.Controls.Add(this.progressBarX);
			this.Controls.Add(this.labelMicLinkVersion);
			this.Controls.Add(this.checkBoxZCoarse);
			this.Controls.Add(this.checkBoxZfine);
			this.Controls.Add(this.checkBoxY);
			this.Controls.Add(this.checkBoxX);
			this.Controls.Add(this.labelZCoarse);
			this.Controls.Add(this.labelZfine);
			this.Controls.Add(this.labelY);
			this.Controls.Add(this.labelX);
			this.Controls.Add(this.checkBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "STP6000TestForm";
			this.ResumeLayout(false);

		}
		#endregion

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox checkBox1;
		private System.Windows.Forms.Label labelX;
		private System.Windows.Forms.Label labelY;
		private System.Windows.Forms.Label labelZfine;
		private System.Windows.Forms.Label labelZCoarse;
		private System.Windows.Forms.CheckBox checkBoxX;
		private System.Windows.Forms.CheckBox checkBoxY;
		private System.Windows.Forms.CheckBox checkBoxZfine;
		private System.Windows.Forms.CheckBox checkBoxZCoarse;

		private System.Windows.Forms.Label labelMicLinkVersion;
		/// <summary>
		/// These are Slider controls despite their names; BuildGUILayout overrides the designer's
		/// ranges and starting values.
		/// </summary>
		private DeviceApplication1.Slider progressBarX;
		private DeviceApplication1.Slider progressBarY;
		private DeviceApplication1.Slider progressBarZF;
		private DeviceApplication1.Slider progressBarZC;
		private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label labelTouchTest;
        private System.Windows.Forms.CheckBox checkBoxTouchTest;
		private System.Windows.Forms.Label labelCaption;
		/// <summary>
		/// A Label, not a text box; it shows the last function-key press or release.
		/// </summary>
		private System.Windows.Forms.Label textBox2;
		private System.Windows.Forms.Label label4;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton buttonTouchTest;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton TouchCalibrate;
		private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton buttonLogDialog;

	}
		
	/// <summary>
	/// Carries the core across to the calibration thread; theCore must be set before the thread
	/// starts.
	/// </summary>
	public class ThreadedTouchCalibration
	{
		public VelmeTro.WinCE.CoreWrapperClass theCore;
		public void Calibrate()
		{
			// With no core assigned, the thread ends without calibrating.
			if(null != theCore)
			{
				theCore.TouchCalibration();
			}
		}
	}

    
}
