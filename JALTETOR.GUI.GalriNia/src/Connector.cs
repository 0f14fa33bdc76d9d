/*
 * Connects a host main form to this library. Connect rejects a null form, passes the form to
 * Library.Initialize, then stores this object as the static instance and marks it initialized.
 * CreateTabPages and CreateFKeyInfoForm throw InvalidOperationException until Connect has
 * succeeded, but InitTabButtons forwards to Library without that check.
 */
namespace JALTETOR.GUI.GalriNia
{
    using System;
    using VelmeTro.WinCE.Interfaces.GUI;
    using VelmeTro.WinCE.QVGACompactGUI;

    public class Connector : IGuiConnector
    {
        /// <summary>
        /// Stays null until some Connect call succeeds, and the most recently connected object
        /// replaces any earlier one.
        /// </summary>
        private static Connector _instance;
        private bool _initialized;

        internal static Connector Instance
        {
            get { return _instance; }
        }

        public Connector()
        {
        }

        public void Connect(IMainForm mainForm)
        {
            // The null check runs before any call or state change, so a failed Connect leaves this
            // object unconnected.
            if (mainForm == null)
                throw new ArgumentNullException("mainForm");
            Library.Initialize(mainForm);
            _instance = this;
            _initialized = true;
        }

        public LASSubControlClass[] CreateTabPages()
        {
            if (!_initialized)
                throw new InvalidOperationException("Call Connect() first!");
            return Library.CreateTabPages();
        }

        public void InitTabButtons(BRAVOZAVerticalTabButton[] buttons)
        {
            Library.InitTabButtons(buttons);
        }

        public LASSubControlClass CreateFKeyInfoForm()
        {
            if (!_initialized)
                throw new InvalidOperationException("Call Connect() first!");
            return Library.CreateFKeyInfoForm();
        }
    }
}
