/*
 * Holds the settings of one toolbar entry: display text, a caller-defined tag, two position
 * numbers, image indexes for the standard, selected and disabled states, a panel image index and a
 * flag. Every number starts at -1 and the text starts empty, and nothing here validates or draws
 * them. Dispose only suppresses finalization, since the class holds no disposable fields.
 */
using System; 


namespace VelmeTro.WinCE.QVGACompactGUI
{

	public class ToolbarItem : System.IDisposable
	{
		object _tag;
		/// <summary>
		/// Because the default is -1, ToolbarItemCollection.FindPosition(-1) also matches items
		/// whose position was never set.
		/// </summary>
		int _iPos = -1;
		int _iPos2 = -1;
		string _sText = "";

		bool _bRGBLine = false;

		int _iImageIndexStandard = -1;
		int _iImageIndexSelected = -1;
		int _iImageIndexDisabled = -1;

		int _iPanelImageIndex = -1;

		public ToolbarItem()
		{
        }

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public object Tag
		{
			get
			{
                    return _tag;
            }
			set
			{
				_tag = value;
			}
		}

		public int Position
		{
			get
			{
                    return _iPos;
            }
			set
			{
				_iPos = value;
			}
		}

		public int Position2
		{
			get
			{
                    return _iPos2;
            }
			set
			{
				_iPos2 = value;
			}
		}

		public string Text
		{
			get
			{
                    return _sText;
            }
			set
			{
				_sText = value;
			}
		}

		public int ImageIndex
		{
			get
			{
                    return _iImageIndexStandard;
            }
			set
			{
				_iImageIndexStandard = value;
			}
		}
		public int ImageIndexSelected
		{
			get
			{
                    return _iImageIndexSelected;
            }
			set
			{
				_iImageIndexSelected = value;
			}
		}

		public int ImageIndexDisabled
		{
			get
			{
                    return _iImageIndexDisabled;
            }
			set
			{
				_iImageIndexDisabled = value;
			}
		}

		public bool EnableRGBLine
		{
			get
			{
                    return _bRGBLine;
            }
			set
			{
				_bRGBLine	= value;
			}
		}

		public int PanelImageIndex
		{
			get
			{
                    return _iPanelImageIndex;
            }
			set
			{
				_iPanelImageIndex	= value;
			}
		}


	}
}
