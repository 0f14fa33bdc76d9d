using VelmeTro.Embedded;

namespace VelmeTro.WinCE.HelperClasses
{
	public class XYZCoordinate
	{
		private StagePoint _XY;
		private float[] _Z;

		/// <summary>
		/// Each coordinate starts at XY (0,0) with five Z values, all 0.
		/// </summary>
		public XYZCoordinate()
		{
			// turn off observer on the StagePoint constructor, it's always going to create a new object, so no point in notify the layer above
			_XY = new StagePoint(0, 0, 1, 1);
			_Z = new float[5];
		}

		public StagePoint XYCoordinate
		{
			get
			{
				return _XY;
			}
			set
			{
				_XY = value;
			}
		}
		
		public float[] ZCoordinateList
		{
			get
			{
				return _Z;
			}
		}

		/// <summary>
		/// num 0 gives an empty array. A negative num throws.
		/// </summary>
		public static XYZCoordinate[] InitNewArray(int num)
		{
			XYZCoordinate[] list = new XYZCoordinate[num];

			for (int i = 0; i < num; i++) {
				list[i] = new XYZCoordinate();
			}

			return list;
		}
	}
}
