using System;
using System.Windows.Forms;
using System.ComponentModel;
using VelmeTro.QVGACompactGUI;


namespace VelmeTro.WinCE.QVGACompactGUI
{
    /// <summary>
    /// LASSubControlClass was derived from the standard UserControl to be used in the application suite.
    /// </summary>
    public class LASSubControlClass : UserControl
    {

        #region Event "ExitMainApplication"
        public event EventHandler ExitMainApplication = null;
        /// <summary>
        /// Handlers always receive null as EventArgs, whatever e was passed in.
        /// </summary>
        protected void OnExitMainApplication(Object sender, EventArgs e)
        {
            if (ExitMainApplication != null)
                ExitMainApplication(sender, null);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Caption contains title displayed on the top of the sub control.
        /// </summary>
        private string _caption = "";
        public virtual string Caption
        {
            get { return _caption; }
            set { _caption = value; }
        }

        /// <summary>
        /// CaptionImages contains images used on the top of the sub control.
        /// If not set, images from AnalysisLauchpad will be used.
        /// </summary>
        private CaptionImage _captionImages = new CaptionImage();
        public CaptionImage CaptionImages
        {
            get { return _captionImages; }
        }

        /// <summary>
        /// Activated informes that this sub control is currently active and visible.
        /// </summary>
        private Boolean _activated = false;
        /// <summary>
        /// Read-only from outside; only Activate and Deactivate change it.
        /// </summary>
        [DefaultValue( false )]
        public virtual Boolean Activated
        {
            get { return _activated; }
        }

        /// <summary>
        /// Main Application checks if sub control can be visible depending on hardware configurations
        /// (e.g. Camera sub control can use this parameter to display/hide camera functions)
        /// </summary>
        public virtual Boolean IsApplicable
        {
            get { return true; }
        }
        #endregion

        #region 'virtual' methods to overriden by inherited classes
        public virtual void BuildGUILayout()
        {

        }

        /// <summary>
        /// The flag is set before UpdateData, so overrides already see Activated as true. Children
        /// are activated only after this control's data is refreshed.
        /// </summary>
        public virtual void Activate()
        {
            _activated = true;
            UpdateData();
            ActivateSubControls();
        }

        public virtual void CultureChangePlugin()
        {
        }

        public virtual void Deactivate()
        {
            _activated = false;
            DeactivateSubControls();
        }


        /// <summary>
        /// Only direct children are checked. A sub control inside a container of another type is
        /// not reached.
        /// </summary>
        protected virtual void ActivateSubControls()
        {
            foreach ( Control inCtl in Controls )
                if ( inCtl is LASSubControlClass )
                    ((LASSubControlClass)inCtl).Activate();
        }

        protected virtual void DeactivateSubControls()
        {
            foreach ( Control inCtl in Controls )
                if ( inCtl is LASSubControlClass )
                    ((LASSubControlClass)inCtl).Deactivate();
        }

        public virtual void UpdateData() { }

        #endregion

        #region for update from and to foreign threads

        /// <summary>
        /// Returns true when the call was queued for the UI thread, so the caller should return.
        /// Returns false on the UI thread, where the caller does the work itself. The queued call
        /// runs asynchronously.
        /// </summary>
        protected Boolean InvokeSelf( System.Threading.ThreadStart method )
        {
            if ( !this.InvokeRequired )
                return false;
            try
            {
                // On a disposed control the exception is swallowed and true is still returned, so
                // the call is dropped.
                BeginInvoke( method );
            }
            catch ( System.ObjectDisposedException )
            {
                // nevermind
            }
            return true;
        }


        protected Boolean InvokeSelf( Delegate method, params object[] args )
        {
            if ( !this.InvokeRequired )
                return false;
            try
            {
                BeginInvoke( method, args );
            }
            catch ( System.ObjectDisposedException )
            {
                // nevermind
            }
            return true;
        }
        #endregion
    }
}
