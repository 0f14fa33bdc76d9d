using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Diagnostics;
using System.Reflection;
using VelmeTro.WinCE.HelperClasses;
using System.IO;

namespace VelmeTro.Embedded
{
    /// <summary>
    /// Service mode screen to switch logging on/off, toggle the manual bit and the layout,
    /// and save the log files.
    /// </summary>
    public partial class STP6000TestLog : UserControl
    {
        #region Member variables

        bool _successfulJALTETORLogSave = false;
        bool _successfulHWMLogSave = false;
        bool _exitApp;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor. Initializes this UserControl.
        /// </summary>
       
        public STP6000TestLog()
        {
            InitializeComponent();
            // Settings must be loaded before BuildGuiLayout, because the radio buttons are set
            // from them.
            AppSettings.Load();
            BuildGuiLayout();
        }


        #endregion

        #region Private Methods


        /// <summary>
        ///  Create the strings.
        ///  Set the RadioButtons from the log settings.
        ///  Build the Gui.
        /// </summary>
        private void BuildGuiLayout()
        {
            SetStrings();
            BuildLogRadiobutton();
            BuildManualBitRadioButton();
            BuildLayoutRadiobutton();
        }
       
        /// <summary>
        /// This sets the strings for the buttons.
        /// </summary>
        private void SetStrings()
        {
            // buttons
            buttonJALTETORLog.Text = "JALTETORLog";
            buttonHWLog.Text = "HWLog";
            buttonManualBit.Text = "ManualBit";
            buttonLayout.Text = "New Layout";
            labelLogOn.Text = "On";
            labelLogOff.Text = "Off";
            // Empty texts leave only the circle visible in the 18x20 area.
            radioButtonHWOff.Text = "";
            radioButtonHWOn.Text = "";
            radioButtonJALTETOROff.Text = "";
            radioButtonJALTETOROn.Text = "";
            radioButtonManualBitOn.Text = "";
            radioButtonManualBitOff.Text = "";
            // The radio buttons are disabled so they only display the state; the settings change
            // only through the buttons.
            radioButtonHWOff.Enabled = false;
            radioButtonHWOn.Enabled = false;
            radioButtonJALTETOROff.Enabled = false;
            radioButtonJALTETOROn.Enabled = false;
            radioButtonManualBitOff.Enabled = false;
            radioButtonManualBitOn.Enabled = false;
            radioButtonNewLayout.Enabled = false;
            radioButtonOldLayout.Enabled = false;

            // The caption shows the version of the executing assembly.
            labelCaption.Text = "STP6000 Service Mode   " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            labelWarning.Text = "Warning: After usage switch logging off!";
            labelLogfiles.Text = "Logging";
            labelSaveLogfiles.Text = "Save Logfiles USB-Stick";
            buttonSaveLogfiles.Text = "Save";
            labelSaveStatus.Text = "Save status";
            buttonBack.Text = "Back";
        }
     

        /// <summary>
        /// Sets the radio buttons for log on/off from the log settings.
        /// </summary>
        private void BuildLogRadiobutton()
        {
            if (AppSettings.EnableLogJALTETOR)
            {
                radioButtonJALTETOROn.Checked = true;
                radioButtonJALTETOROff.Checked = false;
            }
            else
            {
                radioButtonJALTETOROn.Checked = false;
                radioButtonJALTETOROff.Checked = true;
            }
            if (AppSettings.EnableLogHWM)
            {
                radioButtonHWOn.Checked = true;
                radioButtonHWOff.Checked = false;
            }
            else
            {
                radioButtonHWOn.Checked = false;
                radioButtonHWOff.Checked = true;
            }
        }
        /// <summary>
        /// Event handler for the buttonManualBit to toggle the Manual Bit in class AppSettings,
        /// save it and update the radio buttons for Manual Bit on/off.
        /// </summary>
      
        private void buttonManualBit_Click(object sender, EventArgs e)
        {
            // The buttons have AutoCheck set, so Checked is cleared to keep the button from
            // staying shown as pressed.
            buttonManualBit.Checked = false;
            if (AppSettings.EnableManualBit)
            {
                AppSettings.EnableManualBit = false;
            }
            else
            {
                AppSettings.EnableManualBit = true;
            }
            // The setting is saved immediately after the toggle, and the radio buttons are then
            // rebuilt from the settings rather than from the click.
            AppSettings.Save();
            BuildManualBitRadioButton();
        }
        /// <summary>
        /// Sets the radio buttons for Manual Bit on/off from the log settings.
        /// </summary>
        private void BuildManualBitRadioButton()
        {
            if (AppSettings.EnableManualBit)
            {
                radioButtonManualBitOn.Checked = true;
                radioButtonManualBitOff.Checked = false;
            }
            else
            {
                radioButtonManualBitOn.Checked = false;
                radioButtonManualBitOff.Checked = true;
            }
        }
        /// <summary>
        /// Method which is executed when the back button is clicked.
        /// Removes this control from its parent.
        /// </summary>
        private void buttonBack_Click(object sender, System.EventArgs e)
        {
            buttonBack.Checked = false;
            // Parent must be set, otherwise this throws NullReferenceException.
            Parent.Controls.Remove(this);
        }
        /// <summary>
        /// Event handler for the buttonJALTETORLog to Activate/Deactivate logging of JALTETOR.
        /// </summary>
        private void buttonJALTETORLog_Click(object sender, System.EventArgs e)
        {
            // Clear the AutoCheck state, as with the other buttons.
            buttonJALTETORLog.Checked = false;
            if (AppSettings.EnableLogJALTETOR)
            {
                AppSettings.EnableLogJALTETOR = false;
            }
            else
            {
                AppSettings.EnableLogJALTETOR = true;
            }
            AppSettings.Save();
            BuildLogRadiobutton();
            
        }
        /// <summary>
        /// Event handler for the buttonHWLog to Activate/Deactivate logging of the hardware communication.
        /// </summary>
        private void buttonHWLog_Click(object sender, System.EventArgs e)
        {
            buttonHWLog.Checked = false;
            if (AppSettings.EnableLogHWM)
            {
                AppSettings.EnableLogHWM = false;
            }
            else
            {
                AppSettings.EnableLogHWM = true;
            }
            AppSettings.Save();
            BuildLogRadiobutton();
        }

        /// <summary>
        /// Copies the JALTETOR.log, HWModel.log and miclink.log to a USB-Stick which must be connected to the device
        /// as \Hard Disk.
        /// </summary>
        private void buttonSaveLogfiles_Click(object sender, EventArgs e)
        {
            buttonSaveLogfiles.Checked = false;
            _successfulJALTETORLogSave = false;
            _successfulHWMLogSave = false;
            
                try
                {
                    // If the stick is not mounted as \Hard Disk or the log does not exist, nothing
                    // is copied and the flag stays false.
                    if ((Directory.Exists(@"\Hard Disk")) && (File.Exists(@"\FFSDISK\leicatpc\JALTETOR.log")))
                    {
                        // The delete also runs inside the lock, so the trace listener cannot write
                        // to JALTETOR.log between the copy and the delete.
                        lock (Global.Log.SyncRoot) // Do not copy the file while the traceListener is writing to it
                        {
                            // Overwrite is true, so an older JALTETOR.log on the stick is replaced.
                            File.Copy(@"\FFSDISK\leicatpc\JALTETOR.log", @"\Hard Disk\JALTETOR.log", true); 
                            _successfulJALTETORLogSave = true;
                            try // when saving on stick is succesful delete on \FFSDISK\leicatpc\JALTETOR.log
                            {
                                // A failed delete is swallowed here and the JALTETOR save still counts
                                // as successful.
                                File.Delete(@"\FFSDISK\leicatpc\JALTETOR.log");
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch
                {
                    _successfulJALTETORLogSave = false;
                }

                try
                {
                    if ((Directory.Exists(@"\Hard Disk")) && (File.Exists(@"\FFSDISK\leicatpc\HWModel.log")))
                    {

                        File.Copy(@"\FFSDISK\leicatpc\HWModel.log", @"\Hard Disk\HWModel.log", true);
                        _successfulHWMLogSave = true;
                        try // when saving on stick is succesful delete on \FFSDISK\leicatpc\HWModel.log
                        {
                            File.Delete(@"\FFSDISK\leicatpc\HWModel.log");
                        }
                        catch
                        {
                            // A failed delete marks the HWModel.log save as failed, even though
                            // the copy on the stick remains.
                            _successfulHWMLogSave = false;
                        }
                    }
                }
                catch
                {
                }
                try
                {
                    // miclink.log is copied but never deleted, and it has no effect on the save
                    // status.
                    if ((Directory.Exists(@"\Hard Disk")) && (File.Exists(@"\FFSDISK\leicatpc\miclink.log")))
                    {
                        File.Copy(@"\FFSDISK\leicatpc\miclink.log", @"\Hard Disk\miclink.log", true);

                    }
                }
                catch
                {

                }
            SetlabelSaveStatus();
           
        }

        /// <summary>
        /// Builds the status text with HWM first, then JALTETOR. With both saved it reads "HWMLog saved;
        /// JALTETORLog saved;". "No files saved" appears only when both flags are false.
        /// </summary>
        private void SetlabelSaveStatus()
        {
            labelSaveStatus.Text = "";
            if (_successfulHWMLogSave)
            {
                labelSaveStatus.Text = "HWMLog saved; ";
            }
            if (_successfulJALTETORLogSave)
            {
                labelSaveStatus.Text = labelSaveStatus.Text + "JALTETORLog saved;";
            }
            if (!_successfulJALTETORLogSave && !_successfulHWMLogSave)
            {
                labelSaveStatus.Text = "No files saved";
            }
        }
        /// <summary>
        /// Closes the app on the second doubleclick on the exit panel.
        /// </summary>
        private void panelExit_DoubleClick(object sender, EventArgs e)
        {
            if (_exitApp)
            {
                _exitApp = false;
                Controls.Remove(this);
                Controls.Remove(this.Parent);
                // Pump pending messages so the removals are processed before the application
                // exits.
                for (Int32 i = 0; i < 10; i++)
                {
                    Application.DoEvents();
                }
                Application.Exit();
                Thread.CurrentThread.Abort();
                for (Int32 i = 0; i < 10; i++)
                {
                    Application.DoEvents();
                }
                // The process is killed if it is still running after Exit and Abort.
                Process proc = Process.GetCurrentProcess();
                proc.Kill();
                return;
                
            }
           // The first double click only arms the exit, and the second one closes the application.
           _exitApp = true;
        }

        /// <summary>
        /// Toggles EnableNewStyle, saves the settings and updates the layout radio buttons.
        /// </summary>
        private void buttonLayout_Click(object sender, System.EventArgs e)
        {
            buttonLayout.Checked = false;
            if (AppSettings.NewStyle)
            {
                AppSettings.NewStyle = false;
            }
            else
            {
                AppSettings.NewStyle = true;
            }
            AppSettings.Save();
            BuildLayoutRadiobutton();
        }
        /// <summary>
        /// Sets the radio buttons for new/old layout from the log settings.
        /// </summary>
        private void BuildLayoutRadiobutton()
        {
            if (AppSettings.NewStyle)
            {
                radioButtonNewLayout.Checked = true;
                radioButtonOldLayout.Checked = false;
            }
            else
            {
                radioButtonNewLayout.Checked = false;
                radioButtonOldLayout.Checked = true;
            }
        }
        #endregion
    }
}
