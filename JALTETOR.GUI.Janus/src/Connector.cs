/*
 * Entry point through which the host hands over its main form and then gets this plugin's tab
 * pages, function-key info form, tab button images and GUI locking, each forwarded to the static
 * Library. Connect must come first: it initializes Library with the main form, then records this
 * object as the shared instance and marks it ready.
 */
using System;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.Embedded;
using VelmeTro.WinCE.QVGACompactGUI;

namespace JALTETOR.GUI.Janus
{
    /// <summary>
    /// Gui connector class.
    /// </summary>
    public class Connector : IGuiConnector
    {
        /// <summary>
        /// Static instance for singleton pattern.
        /// </summary>
        private static Connector _instance;
        internal static Connector Instance
        {
            get
            {
                return _instance;
            }
        }

        private bool _initialized;
        public Connector()
        {
        }

        public void Connect(IMainForm mainForm)
        {
            if (mainForm == null)
                throw new ArgumentNullException("mainForm");

            Library.Initialize(mainForm);
            // Set only after Library.Initialize returns, so if initialization throws, Instance and
            // the ready flag keep their previous values.
            _instance = this;
            _initialized = true;
        }

        public LASSubControlClass[] CreateTabPages()
        {
            if(!_initialized)
                throw new System.InvalidOperationException("Call Connect() first!");

            return Library.CreateTabPages();
        }

        public void InitTabButtons(BRAVOZAVerticalTabButton[] buttons)
        {
            // InitTabButtons and LockGui have no ready check. They rely on Library state set up by
            // Connect and, for LockGui, by both Create calls.
            Library.InitTabButtons(buttons);
        }

        public LASSubControlClass CreateFKeyInfoForm()
        {
            if (!_initialized)
                throw new System.InvalidOperationException("Call Connect() first!");

            return Library.CreateFKeyInfoForm();
        }

        public void LockGui(bool value)
        {
            Library.LockGui(value);
        }
    }
}
