/*
 * Holds one stage XY point plus five Z values. ZCoordinateList returns the array itself, so
 * callers change Z values in place. InitNewArray fills every slot with its own fresh instance
 * rather than leaving nulls.
 */
using VelmeTro.Embedded;

namespace VelmeTro.WinCE.HelperClasses
{
	public class XYZCoordinate
	{
		StagePoint _XY;
		float[] _Z;

		public StagePoint XYCoordinate
		{
			get { return _XY; }
			set { _XY = value; }
		}

		public float[] ZCoordinateList
		{
			get { return _Z; }
		}


		public XYZCoordinate()
		{
			// The _XY member will be created when this object is constructed
			_XY = new StagePoint(0, 0, 1.0, 1.0);
			_Z = new float[5] { 0, 0, 0, 0, 0 };
		}

		public static XYZCoordinate[] InitNewArray(int num)
		{
			XYZCoordinate[] xyzcoordinates = new XYZCoordinate[num];
			for (int i = 0; i < num; i++)
			{
				xyzcoordinates[i] = new XYZCoordinate();
			}
			return xyzcoordinates;
		}
	}
}
