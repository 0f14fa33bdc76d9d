/*
 * Declares entry points into the native MicLink.dll library, plus the kernel32 Beep function, as
 * static methods with no managed logic of their own. OpenMicLink returns an IntPtr handle, and
 * most other calls take an IntPtr handle as their first argument. Functions that return text fill
 * a caller-supplied StringBuilder up to a given capacity. AttachMicLinkReceiver registers a
 * Callback delegate that the native side can invoke with a string.
 */
namespace VelmeTro.Embedded
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Summary description for MicLink.
    /// </summary>
    internal class MicLink
    {
        /// <summary>
        /// The class has no fields, so instances carry no state, and every function is reached
        /// through the type itself.
        /// </summary>
        public MicLink()
        {
        }

        [DllImport("MicLink.dll")]
        public static extern IntPtr OpenMicLink( string s );

        [DllImport("MicLink.dll")]
        public static extern int CloseMicLink(IntPtr handle);

        [DllImport("MicLink.dll")]
        public static extern int SendMicLink(IntPtr handle, string s);

        /// <summary>
        /// The StringBuilder is marshalled as a writable buffer, so it needs at least the capacity
        /// passed with it; the same pairing holds for the other StringBuilder and capacity
        /// arguments.
        /// </summary>
        [DllImport("MicLink.dll")]
        public static extern int SendReceiveMicLink(IntPtr handle, string s, StringBuilder sb, int capacity, int timeoutMillis);

        [DllImport("MicLink.dll")]
        public static extern int TestMicLink(IntPtr handle, int ival);

        /// <summary>
        /// Unlike the rest, this import binds to kernel32.dll rather than MicLink.dll.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool Beep(int frequency, int duration);

        /// <summary>
        /// The native side holds only a function pointer to the delegate, so the caller must keep
        /// the Callback object referenced for as long as it may be invoked, or the garbage
        /// collector can reclaim it.
        /// </summary>
        [DllImport("MicLink.dll")]
        public static extern int AttachMicLinkReceiver(IntPtr handle, Callback cb);

        [DllImport("MicLink.dll")]
        public static extern int GetMicLinkVersion(StringBuilder sb, int capacity);

        [DllImport("MicLink.dll")]
        public static extern int EnumMicLinks(StringBuilder sb, int capacity);

        [DllImport("MicLink.dll")]
        public static extern int IsMicLinkConnected(IntPtr handle);

        [DllImport("MicLink.dll")]
        public static extern int LogMicLink( string s);

        [DllImport("MicLink.dll")]
        public static extern int NumMicLinkDecoders(IntPtr hLink);

        [DllImport("MicLink.dll")]
        public static extern int ConfigureMicLinkDecoder(IntPtr hLink, int index, string strMoveCommand, string strStopCommand, double factor);

        [DllImport("MicLink.dll")]
        public static extern int NumMicLinkButtons(IntPtr hLink);

        [DllImport("MicLink.dll")]
        public static extern int ConfigureMicLinkButton(IntPtr hLink, int index, string strButtonPressedCommand, string strButtonReleasedCommand);

        [DllImport("MicLink.dll")]
        public static extern int GetMicLinkButtonConfig(IntPtr hLink, int index, StringBuilder sbPressedCommand, int capacityPressedCommand, StringBuilder sbReleasedCommand, int capacityReleasedCommand);

        [DllImport("MicLink.dll")]
        public static extern int GetMicLinkScreenBrightness(IntPtr hLink);

        [DllImport("MicLink.dll")]
        public static extern int SetMicLinkScreenBrightness(IntPtr hLink, int nBrightness);

        /// <summary>
        /// Numbered from 1 upward: NAME is 1, PRESSED_COMMAND 2, RELEASED_COMMAND 3, DESCRIPTION 4
        /// and EXTERNAL_KEY 5; the int base type makes it pass to native code as a plain integer.
        /// </summary>
        public enum ButtonConfigDataSel:int
        {
            NAME  = 1,
            PRESSED_COMMAND,
            RELEASED_COMMAND,
            DESCRIPTION,
            EXTERNAL_KEY
        };

        /// <summary>
        /// sel chooses which of the enum's fields is read for the button at index into sbResult.
        /// </summary>
        [DllImport("MicLink.dll")]
        public static extern int GetMicLinkButtonConfigData(IntPtr hLink, ButtonConfigDataSel sel, int index, StringBuilder sbResult, int capacityResult);

        [DllImport("MicLink.dll")]
        public static extern int ConfigureMicLinkButtonData(IntPtr hLink, ButtonConfigDataSel sel, int index, string strvalue);

        [DllImport("MicLink.dll")]
        public static extern int FlushMicLinkButtonConfig(IntPtr hLink);

        [DllImport("MicLink.dll")]
        public static extern int IsMicLinkIrqRunning(IntPtr hLink);

        /// <summary>
        /// Takes the same arguments as ConfigureMicLinkDecoder plus a trailing maxval.
        /// </summary>
        [DllImport("MicLink.dll")]
        public static extern int ConfigureMicLinkDecoder2(IntPtr hLink, int index, string strMoveCommand, string strStopCommand, double factor, double maxval);

        [DllImport("MicLink.dll")]
        public static extern int GetMicLinkMasterId(IntPtr hLink);

        [DllImport("MicLink.dll")]
        public static extern int SetMicLinkMasterId(IntPtr hLink, int nMasterId);

        [DllImport("MicLink.dll")]
        public static extern int EnableMicLinkButtons(IntPtr hLink, int maskButtons);

        [DllImport("MicLink.dll")]
        public static extern int EnableMicLinkDecoders(IntPtr hLink, int maskDecoders);

        [DllImport("MicLink.dll")]
        public static extern int GetMicLinkButtonsEnableMask(IntPtr hLink);

        [DllImport("MicLink.dll")]
        public static extern int GetMicLinkDecodersEnableMask(IntPtr hLink);

        [DllImport("MicLink.dll")]
        public static extern int GetDisplayMaxContrast(IntPtr hLink);

        [DllImport("MicLink.dll")]
        public static extern int BacklightOn(IntPtr hLink);

        [DllImport("MicLink.dll")]
        public static extern int BacklightOff(IntPtr hLink);

        [DllImport("MicLink.dll")]
        public static extern int IsI2CAvailable(IntPtr hLink);

        public delegate int Callback(string s);
    }
}
