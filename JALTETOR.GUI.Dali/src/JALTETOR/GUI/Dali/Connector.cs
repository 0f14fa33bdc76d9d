/*
 * Adapts the GUI connector interface onto the static Library class. Connect hands the main form to
 * Library, then records this object as the shared instance and marks it initialized. After that,
 * CreateTabPages may build pages. InitTabButtons relies on icons that Connect loads, so it should
 * also follow Connect, although it does not check. No function-key info form is offered.
 */
using System;
using System.Windows.Forms;
using VelmeTro.WinCE.Interfaces.GUI;
using VelmeTro.WinCE.QVGACompactGUI;

namespace JALTETOR.GUI.Dali
{      
    public class Connector : IGuiConnector
    {
        /// <summary>
        /// Set by the most recent successful Connect call and null before it, so Instance can
        /// return null.
        /// </summary>
        private static Connector _instance;
        internal static Connector Instance 
        {
            get { return _instance; } 
        }

        private bool _initialized = false;
    
        public Connector()
        {
        }

        /// <summary>
        /// Library.Initialize runs before the instance and flag are set, so if it throws, _instance
        /// and _initialized keep their earlier values.
        /// </summary>
        public void Connect(IMainForm mainForm)
        {
            if (mainForm == null)
                throw new ArgumentNullException("mainForm");

            Library.Initialize(mainForm);
            _instance = this;
            _initialized = true;
        }

        /// <summary>
        /// Each call makes Library build fresh page objects and replace its stored list.
        /// </summary>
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
        
        /// <summary>
        /// Callers always get null here.
        /// </summary>
        public LASSubControlClass CreateFKeyInfoForm()
        {
            return null;
        }
    }
}
