/*
 * Holds drawing resources that the static constructor creates once, before P is first used; every
 * caller then shares the same objects for the rest of the process.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VelmeTro.WinCE.HelperClasses
{
    public static class P
    {
        /// <summary>
        /// The fields are readonly but the Pen, Brush and Font objects are shared, so changing or
        /// disposing one affects every other user.
        /// </summary>
        public static readonly Pen BoarderPen;
        public static readonly Font StoredPosFont;
        public static readonly Brush StoredPosBrush;
        public static readonly Pen StoredPosPen;
        public static readonly Pen DestinationPen;
        public static readonly Pen CurrentPosPen;
        static P()
        {
            BoarderPen = new Pen(Color.Gray, 1);
            BoarderPen.DashStyle = DashStyle.Dash;        
            StoredPosFont = new Font("Arial", 7, FontStyle.Regular);
            StoredPosBrush = new SolidBrush(Color.Green);
            StoredPosPen = new Pen(Color.Green);
            DestinationPen = new Pen(Color.Gray);
            CurrentPosPen = new Pen(Color.Black);
        }
    }
}
