/*
 * Shared pens, brush and font for drawing stage positions, created once by the static constructor
 * and reused by all callers. The fields are readonly, so the objects stay fixed. Callers must not
 * dispose them, since every other drawer uses the same instances.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace VelmeTro.WinCE.HelperClasses
{
	public static class P
	{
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
			
			StoredPosFont = new Font("Arial", 7F, FontStyle.Regular);
			StoredPosBrush = new SolidBrush(Color.Green);
			StoredPosPen = new Pen(Color.Green);
			DestinationPen = new Pen(Color.Gray);
			CurrentPosPen = new Pen(Color.Black);
		}
	}
}
