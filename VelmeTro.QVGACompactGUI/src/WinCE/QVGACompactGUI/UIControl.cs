using System;
using System.Windows.Forms;

namespace VelmeTro.WinCE.QVGACompactGUI
{
  /// <summary>
  /// Base class for these control where we need to treat the GUI thread issue
  /// explicitly
  /// </summary>
  public class UIControl : Control
  {
    #region MEMBERS
    /// <summary>
    /// Non-zero if we want to disable  mouse events (and ignore them)
    /// </summary>
    protected static volatile int _DisableMouseEvents = 0;
    #endregion

    #region PUBLIC METHODS
    /// <summary>
    /// If this method is invoked then the mouse command processing is ignored.
    /// This is used to suppress if we need to enforce a certain modal operation
    /// e.g. to suppress the tool bar move
    /// </summary>
    public static IDisposable DisableAllMouseEvents()
    {
      // Each call increments a counter shared by all controls. Mouse input stays suppressed until
      // every returned object has been disposed, so nested calls are allowed.
      InternalDisableAllMouseEvents(true); // true means that the mouse handling will be suppressed
      return new DisableAllMouseEventsClass(); // dispose causes to set to false
    }
    #endregion

    #region EXTENSION
    /// <summary>
    /// This is a internal method to avoid nesting and inconsistent behavior
    /// </summary>
    /// <param name="value">Indicate a "true" to disable the layer mouse event processing.  
    /// Calling this method with a true will increment an internal counter 
    /// Calling this method with a false will dercrement the internal counter</param>
    private static void InternalDisableAllMouseEvents(bool value)
    {
      if (value)
      {
        _DisableMouseEvents++;
      }
      else
      {
        // The counter never drops below zero. An extra dispose therefore cannot leave a negative
        // count that would cancel a later disable.
        if (_DisableMouseEvents > 0)
        {
          _DisableMouseEvents--;
        }
      }
    }
    #endregion

    #region PRIVATE CLASS


    /// <summary>
    /// Calls the "InternalDisableAllMouseEvents"
    /// </summary>
    private class DisableAllMouseEventsClass: IDisposable
    {
      #region IDisposable Members

      /// <summary>
      /// Indicate that we no longer need to suppress the mouse events (because
      /// the object is destroyed).
      /// </summary>
      public void Dispose()
      {
        // Pending messages, including queued mouse clicks, are processed while the counter is
        // still raised. Input that arrived during the suppressed period is therefore discarded
        // instead of being acted on afterwards.
        Application.DoEvents();
        InternalDisableAllMouseEvents(false);
      }
      #endregion
    }
    #endregion
  }
}
