using System;
using System.Drawing;
using System.Windows.Forms;

namespace JALTETOR.GUI.GalriNia
{
    /// <summary>
    /// Black overlay over the whole screen while the display is off; a touch anywhere on it raises
    /// OnScreenTouchedEvent, and the settings page then hides it and switches the display back on.
    /// </summary>
    public class TabPage6_FullScreenForm : Form
    {
        /// <summary>What the overlay is shown for</summary>
        public enum eFullscreenMode
        {
            Touchhandler,
            ScreenSaver
        }

        private eFullscreenMode _fullscreenMode = eFullscreenMode.Touchhandler;

        /// <summary>Raised when the overlay is touched</summary>
        public event EventHandler OnScreenTouchedEvent;

        #region Constructor
        public TabPage6_FullScreenForm()
        {
            this.FormBorderStyle = FormBorderStyle.None;
            this.StartPosition = FormStartPosition.Manual;
            this.Bounds = Screen.PrimaryScreen.Bounds;
            this.BackColor = Color.Black;
            this.ShowInTaskbar = false;
            this.TopMost = true;
            this.MouseDown += new MouseEventHandler(This_MouseDown);
        }
        #endregion

        public eFullscreenMode FullscreenMode
        {
            get { return _fullscreenMode; }
            set { _fullscreenMode = value; }
        }

        /// <summary>
        /// Ends the screensaver use of the overlay; it is a touch handler again.
        /// </summary>
        public void UnloadScreensaver()
        {
            _fullscreenMode = eFullscreenMode.Touchhandler;
        }

        private void This_MouseDown(object sender, MouseEventArgs e)
        {
            if (OnScreenTouchedEvent != null)
            {
                OnScreenTouchedEvent(this, EventArgs.Empty);
            }
        }
    }
}
