using System.Windows.Forms;
using System;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    /// <summary>
    /// inherits the behaviour of the standard System.Windows.Forms.Control
    /// </summary>
    public class UIControl : Control
    {
        #region method DisableAllMouseEvents

        /// <summary>
        /// A nesting counter, not a flag. Each DisableAllMouseEvents call adds one and each dispose
        /// removes one. Mouse input stays blocked while the count is above zero.
        /// </summary>
        protected static volatile int _DisableMouseEvents;

        /// <summary>
        /// Disable/enable mouse event handling for all UIControls (typically used before performing some long-time 
        /// action in the UI thread, e.g. in button events).
        /// After calling DisableAllMouseEvents(), dispose the object to enable the mouse events.
        /// </summary>
        public static IDisposable DisableAllMouseEvents()
        {
            InternalDisableAllMouseEvents( true );
            return new DisableAllMouseEventsClass();
        }
        private class DisableAllMouseEventsClass : IDisposable
        {
            #region IDisposable Members

            public void Dispose()
            {
                // Input queued while blocked is pumped here, before the count drops, so those
                // clicks still find input disabled and are discarded.
                Application.DoEvents();
                UIControl.InternalDisableAllMouseEvents( false );
            }

            #endregion
        }

        private static void InternalDisableAllMouseEvents(bool value)
        {
            if ( value )
            {
                _DisableMouseEvents++;
            }
            else
            {
                // Guarded so that extra disposes never drive the count below zero.
                if ( _DisableMouseEvents > 0 )
                {
                    _DisableMouseEvents--;
                }
            }
        }

        #endregion
    }
}
