using System;
using VelmeTro.WinCE.HelperClasses;
using System.Threading;
using System.Windows.Forms;   // for Application.DoEvents()


//! The one and only namespace for the embedded HAL
namespace VelmeTro.Embedded.Hal
{
  /// <summary>
  /// Singleton class of the embedded HAL
  /// </summary>
  public class EmbeddedHALClass : IDisposable
  {
    #region public Interface

    /// <summary>
    /// Reset this singleton instance.
    /// </summary>
    public void ResetInstance()
    {
      _theRootUnit = null;
      _theMicroscope = null;
      _theDisplay = null;
      _iLoadMsgCounter = 0;
    }

    #endregion public Interface

    #region announced properties

    public EHALMicroscope Microscope
    {
      get { return _theMicroscope; }
    }

    public EHALDisplay Display
    {
      get { return _theDisplay; }
    }
    #endregion announced properties

    #region  IDisposable Member 

    public EmbeddedHALClass()
    {}
    
    /// <summary>
    /// Disposes the embedded HAL and finalizes the underlying hardware model.
    /// It is not possible to dispose hw model for a specific microscope.
    /// Use microscope specific disposion methods or use PerpherialDescription.DisconnectUI(...)
    /// </summary>
    public void Dispose()
    {
      HardwareModel.Instance.Dispose();
      GC.SuppressFinalize(this);
    }
    #endregion IDisposable Member 

    #region internal interface to adaption layer of ECS

    public bool Load(string sStatusMsg1, string sStatusMsg2, string sStatusError, string sStatusLock)
    {
      HardwareModel hwmodel = HardwareModel.Instance;

      string sSMStatusText = sStatusError;
      string sSMServiceCode = "70998";

      // DisplayModel must be initialized inside Build even it is in DemoMode!
      if (_theDisplay == null)
      {
        // The display is created before the connection wait so brightness works in demo mode too;
        // it is built only once per reset.
        _theDisplay = new EHALDisplay(hwmodel);
      }
      while (!hwmodel.Connected)
      {
        #region display status

        // there is a delay of about 2-3 msecs for CAN-bus-open.
        // Therefore the display status message will be shown not until 2 seconds.
        if (_iLoadMsgCounter > 8)
        {
          // The counter advances every 250 ms, so messages start after about 2 seconds and then
          // alternate every second: message 1 at multiples of 8, message 2 four ticks later.
          if (_iLoadMsgCounter % 8 == 0)
            Global.theInitStatus.SetStatusText(sStatusMsg1);
          else if (_iLoadMsgCounter % 8 == 4)
            Global.theInitStatus.SetStatusText("#" + sStatusMsg2);
        }
        //! check for CANCEL-Button of 70998-Screen ...
        if (Global.theInitStatus.CancelWaitForHardware)
        {
            // GUI wants to start in DEMO mode !!! 
            hwmodel.DemoMode = true;
            return false;
        }

        _iLoadMsgCounter++;
        // do nothing and wait ....
        Thread.Sleep(250);

        // Wrapping to 1 rather than 0 keeps the counter past no overflow and restarts the status
        // cycle without showing the first message at once.
        if (_iLoadMsgCounter > 30000)
          _iLoadMsgCounter = 1;
        #endregion display status
      }

      // if _theRootUnit was reinitalized, _theMicroscope also must be reinitialized
      do
      {
        try
        {
          // A new handler is attached on every pass of this loop and never removed, so repeated
          // passes add duplicate handlers.
          hwmodel.InitializeProgress += delegate(HardwareModel.InitStatus status)
          {
              switch (status)
              {
                  case HardwareModel.InitStatus.RootUnitInitStart:
                    Global.theInitStatus.SetStatusText(sStatusMsg1);
                    break;
                  case HardwareModel.InitStatus.CanBusIsBusyOrSimulMode:
                    Global.theInitStatus.SetStatusText("#" + sStatusLock);
                    break;
                  default:
                    break;
              }
          };
          // Reading RootUnit is what may throw; on any exception _theRootUnit keeps its previous
          // value.
          _theRootUnit = hwmodel.RootUnit;
        }
        catch (CommunicationException err)// error message that GUI-Initialization failed ...
        {
          Global.Log.WriteLine(err, "catch CommunicationException");
        }
        catch (InitializationTimeoutException err)
        {
          // A timeout replaces the default error text and service code with the list of modules
          // that did not initialize.
          sSMServiceCode = "70998 / 70080";
          sSMStatusText = "Subunit Init Error: ";
          foreach (string theAbsentModule in err.NotInitializedModules)
          {
            sSMStatusText += (theAbsentModule + " ");
          }
        }
        catch (Exception err)// error message that GUI-Initialization failed ...
        {
          Global.Log.WriteLine(err, "catch Exception");
        }

        // Without a root unit, the code waits here until the user cancels; DoEvents keeps the
        // screen responsive so the cancel button can be pressed.
        if (_theRootUnit == null)
        {
          Global.theInitStatus.SetServiceCode(sSMServiceCode);
          Global.theInitStatus.SetStatusText("#" + sSMStatusText);

          while (!Global.theInitStatus.CancelWaitForHardware)
          {
            Thread.Sleep(200);
            Application.DoEvents();
          }
        }
      } while (!Global.theInitStatus.CancelWaitForHardware && _theRootUnit == null);

      // An existing microscope object is reused, but Initialize runs on every successful or
      // cancelled Load.
      if (_theMicroscope == null)
        _theMicroscope = new EHALMicroscope();

      // done here ... not in constructor because of RootUnit currently not valid in constructor.
      _theMicroscope.Initialize();

      // False when the user cancelled before a root unit was obtained.
      return _theRootUnit != null && _theMicroscope != null;
    }

    /// <summary>
    /// Resets hardware model and the unit
    /// This methods will only be called from headquarter and not in JALTETOR!
    /// </summary>
    public void Reset()
    {
      HardwareModel hwmodel = HardwareModel.Instance;

      // Perform reset of all units, including units, which are not in RootUnit.AllSubUnits and release all  independent units    
      hwmodel.Reset();

      // Order matters: the hardware model is reset first, then the microscope is uninitialized,
      // then all references and the message counter are cleared.
      Unload();
      ResetInstance();
    }

    /// <summary>
    /// Clean up instance variables, hardware model is not reset.
    /// </summary>
    public void Unload()
    {
      if (_theMicroscope != null)
      {
        _theMicroscope.Uninitialize();
        _theMicroscope.Dispose();
        _theMicroscope = null;
      }
    }
    #endregion internal interface to adaption layer of ECS
    /// <summary>
    /// variables for singelton instance
    /// </summary>
    private RootUnit _theRootUnit;
    private EHALMicroscope _theMicroscope;
    private EHALDisplay _theDisplay;
    /// <summary>
    /// vars for load timeout
    /// </summary>
    private int _iLoadMsgCounter;
  }
}
