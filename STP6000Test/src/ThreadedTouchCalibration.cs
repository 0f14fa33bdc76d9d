/*
 * Runs touch calibration through a core object that the caller assigns to the public field.
 */
using VelmeTro.WinCE;

namespace VelmeTro.Embedded
{
    public class ThreadedTouchCalibration
    {
        public VelmeTro.WinCE.CoreWrapperClass theCore;

        public void Calibrate()
        {
            // With no core assigned, Calibrate returns without calibrating and raises no error.
            if (theCore != null)
            {
                theCore.TouchCalibration();
            }
        }
    }
}
