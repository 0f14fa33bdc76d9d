/*
 * Static predicates that classify a measuring method by its numeric value and the attached
 * hardware by model-name substrings or optional sub-units. Every hardware check reads
 * Global.theHAL.Microscope again on each call and returns false when it is null, so results follow
 * the HAL state at the time of the call and are never cached. IsExternalDisplay relies on
 * IsFSCStative and IsDaliLED4000 to decide which unit's IOName to inspect.
 */
using System;
using VelmeTro.Embedded;
using VelmeTro.Embedded.Hal;

namespace VelmeTro.WinCE.HelperClasses
{
    public static class Helper {
        /// <summary>
        /// Any method value of 300 or more counts as combined; for example, 299 gives false and 300
        /// gives true.
        /// </summary>
        public static bool IsCombiMethod (HardwareModel.Method theMethod) {
            if ((int)theMethod >= 300)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Any exception from int.Parse, whether from null, bad format or overflow, gives false
        /// with result 0. For example, "42" gives true and 42, "4x" gives false and 0, and
        /// "99999999999" overflows and gives false and 0.
        /// </summary>
        public static bool TryParse (string s, out int result) {
            try {
                result = int.Parse(s);
                return true;
            }
            catch (Exception) {
                result = 0;
            }

            return false;
        }

        /// <summary>
        /// Only the exact value 203 matches.
        /// </summary>
        public static bool IsILDICMethod (HardwareModel.Method theMethod) {
            if ((int)theMethod == 203)
                return true;
            else
                return false;
        }

        public static bool IsMemoryFunctionSupported () {
            EHALMicroscope theMicro = Global.theHAL.Microscope;

            if (theMicro == null)
                return false;
            else
                return theMicro.MemoryFunction != null;
        }

        /// <summary>
        /// The stand name may contain the substring anywhere; the match is case-sensitive.
        /// </summary>
        public static bool IsCFSStative () {
            EHALMicroscope theMicro = Global.theHAL.Microscope;

            if (theMicro == null)
                return false;
            else if (theMicro.Name.IndexOf("CFS") >= 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Either of two model substrings in the stand name is enough.
        /// </summary>
        public static bool IsViperStative () {
            EHALMicroscope theMicro = Global.theHAL.Microscope;

            if (theMicro == null)
                return false;
            else if (theMicro.Name.IndexOf("DM12000M") > -1 ||
                     theMicro.Name.IndexOf("DM8000M") > -1)
                return true;
            else
                return false;
        }

        public static bool IsFSStative () {
            EHALMicroscope theMicro = Global.theHAL.Microscope;

            if (theMicro == null)
                return false;
            else if (theMicro.Name.IndexOf("DM6000B-FS") >= 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// Unlike the stand-name checks, this one requires the DaliLED sub-unit to exist and its
        /// name to equal the text exactly.
        /// </summary>
        public static bool IsLED7000Plugin () {
            EHALMicroscope theMicro = Global.theHAL.Microscope;

            if (theMicro == null)
                return false;
            else if ((theMicro.DaliLED != null) && (theMicro.DaliLED.Name == "LED_7000"))
                return true;
            else
                return false;
        }

        public static bool IsFSCStative () {
            EHALMicroscope theMicro = Global.theHAL.Microscope;

            if (theMicro == null)
                return false;
            else if (theMicro.Name.IndexOf("FSC") >= 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// This tests the stand's own Name by substring, not the DaliLED sub-unit's name.
        /// </summary>
        public static bool IsDaliLED4000 () {
            EHALMicroscope theMicro = Global.theHAL.Microscope;

            if (theMicro == null)
                return false;
            else if (theMicro.Name.IndexOf("LED_4000") >= 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Check if an external display is used (i.e. the pult occupies the down connector on TL) or not
        /// </summary>
        /// <returns></returns>
        public static bool IsExternalDisplay () {
            EHALMicroscope theMicro = Global.theHAL.Microscope;

            if (theMicro == null)
                return false;
            else if (IsFSCStative ()) {
                if (theMicro.MicroscopeJanus.IOName != "USB-PULT")
                    return true;
                else
                    return false;
            }
            else if (IsDaliLED4000 ()) {
                // This branch compares against "USB-Pult" in different casing from the other two
                // branches; the comparison is exact and case-sensitive.
                if (theMicro.DaliLED4000Stand.IOName != "USB-Pult")
                    return true;
                else
                    return false;
            }
            else {
                if (theMicro.Microscope.IOName != "USB-PULT")
                    return true;
                else
                    return false;
            }
        }

        public static bool IsZDriveSupported () {
            EHALMicroscope theMicro = Global.theHAL.Microscope;

            if (theMicro == null)
                return false;
            else {
                ZDrive myZDrive = theMicro.ZDrive;

                if (myZDrive != null) {
                    // Only AM and DM motorization count; any other type, or a missing ZDrive,
                    // gives false.
                    switch (myZDrive.Motorization) {
                        case HardwareModel.MotorizationType.AM:
                        case HardwareModel.MotorizationType.DM:
                            return true;
                        default:
                            return false;
                    }
                }
                else
                    return false;
            }
        }

        public static bool IsStageSupported () {
            EHALMicroscope theMicro = Global.theHAL.Microscope;

            if (theMicro == null)
                return false;
            else
                return theMicro.Stage != null ? (theMicro.Stage.Max.X > 0) : false;
        }

        public static bool IsFSCStagesSupported () {
            EHALMicroscope theMicro = Global.theHAL.Microscope;

            if (theMicro == null)
                return false;
            else
                return ((theMicro.Stage != null) && (theMicro.StageRight != null)) ? true : false;
        }

        public static bool IsLEDAFSupported () {
            EHALMicroscope theMicro = Global.theHAL.Microscope;

            if (theMicro == null)
                return false;
            else
                return theMicro.LEDAutofocus != null;
        }
    }
}
