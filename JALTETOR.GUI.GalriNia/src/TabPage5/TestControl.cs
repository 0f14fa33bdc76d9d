/*
 * Sends configuration-mode changes to the microscope and can close the window that hosts this
 * panel. The constructor builds the layout, moves two controls for the old style, then caches the
 * microscope once; each mode handler exits quietly if that reference or its inner Microscope is
 * null.
 */
namespace JALTETOR.GUI.GalriNia.TabPage5
{
    using System;
    using System.Windows.Forms;
    using VelmeTro.Embedded.Hal;
    using VelmeTro.QVGACompactGUI;
    using VelmeTro.WinCE.HelperClasses;
    using VelmeTro.WinCE.QVGACompactGUI;

    public partial class TestControl : LASSubControlClass
    {
        /// <summary>
        /// Set only by Map during construction, so a later change to Global.theHAL.Microscope is
        /// not picked up.
        /// </summary>
        private EHALMicroscope _theMicroscope;

        public TestControl()
        {
            this.InitializeComponent();

            // The old style moves Restart from y 378 to 370 and the label from y 24 to 30.
            if (!CurrentStyleAssemblyName.IsNewStyle)
            {
                this.RestartButton.Location = new System.Drawing.Point(3, 370);
                this.label1.Location = new System.Drawing.Point(3, 30);
            }

            this.Map();
        }

        public override void BuildGUILayout()
        {
        }

        public override void UpdateData()
        {
        }

        private void Map()
        {
            this._theMicroscope = Global.theHAL.Microscope;
        }

        private void ConfMode1Button_Click(object sender, EventArgs e)
        {
            if (this._theMicroscope == null)
            {
                return;
            }

            if (this._theMicroscope.Microscope == null)
            {
                return;
            }

            // The "On" button sends (true, false), "Off" sends (false, false) and "Chg" sends
            // (false, true).
            this._theMicroscope.Microscope.SetConfigurationMode(true, false);
        }

        private void ConfMode0Button_Click(object sender, EventArgs e)
        {
            if (this._theMicroscope == null)
            {
                return;
            }

            if (this._theMicroscope.Microscope == null)
            {
                return;
            }

            this._theMicroscope.Microscope.SetConfigurationMode(false, false);
        }

        private void ConfMode2Button_Click(object sender, EventArgs e)
        {
            if (this._theMicroscope == null)
            {
                return;
            }

            if (this._theMicroscope.Microscope == null)
            {
                return;
            }

            this._theMicroscope.Microscope.SetConfigurationMode(false, true);
        }

        private void RestartButton_Click(object sender, EventArgs e)
        {
            Control root = this.Parent;

            // Stops at the outermost control; with no parent, root stays null and nothing closes.
            while (root != null && root.Parent != null)
            {
                root = root.Parent;
            }

            if (root is Form)
            {
                ((Form)root).Close();
            }
        }
    }
}
