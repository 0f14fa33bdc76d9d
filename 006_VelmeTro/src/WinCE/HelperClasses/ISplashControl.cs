using System.Windows.Forms;

namespace VelmeTro.WinCE.HelperClasses
{
    /// <summary>
    /// ISplashControl - Interface
    /// </summary>
    public interface ISplashControl
    {
        /// <summary>
        /// Öffnet das Splash-Control
        /// </summary>
        void Open();

        /// <summary>
        /// Close is the counterpart of Open.
        /// </summary>
        void Close();

        /// <summary>
        /// Reports whether the splash control is currently shown.
        /// </summary>
        bool Visible { get; }
    }
}
