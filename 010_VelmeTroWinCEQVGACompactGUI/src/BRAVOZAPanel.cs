/*
 * Draws a panel background (a flat fill, a one-pixel black frame and either four corner bitmaps or
 * small corner touch-ups) and then a row or column of item images taken from an ImageList. Every
 * paint recomputes the item cells from the list's ImageSize, the orientation, the alignment and
 * the item count, then composes everything on an offscreen bitmap and copies it to the screen in
 * one draw. Each item supplies only an image index, and negative indices are skipped.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

namespace VelmeTro.WinCE.QVGACompactGUI
{
	/// <summary>
	/// Summary description for BRAVOZAPanel.
	/// </summary>
	public class BRAVOZAPanel : System.Windows.Forms.Panel
	{
		#region Private Members
		private eOrientation _ImageOrientation = eOrientation.Horizontal; 
		// GDI of form
		private Graphics _gxOff = null;
		/// <summary>
		/// Created once at the client size of the first paint; OnResize does not recreate it.
		/// </summary>
		private Bitmap m_bmpOffscreen = null;
		// Image of corners
		private Image _imgCorner1 = null;
		private Image _imgCorner2 = null;
		private Image _imgCorner3 = null;
		private Image _imgCorner4 = null;
		// Backcolor of corners
		private Brush _BackBrush = new SolidBrush(Color.FromArgb(212,211,204));
		private Pen _BlackPen = new Pen(Color.Black);
		/// <summary>
		/// Used only in small-rounding mode to recolour the frame's corner pixels.
		/// </summary>
		private System.Drawing.Pen _penParentBack = new System.Drawing.Pen(System.Drawing.Color.FromArgb(165, 166, 161), 1.0F);
		// Black Frame around image
		private Rectangle _rcBlackFrame = new System.Drawing.Rectangle();
		// size of Toolbar-button
		private System.Drawing.Rectangle _buttonSize = new System.Drawing.Rectangle(0,0,28,34);
		/// <summary>
		/// One cell per item, rebuilt by CalcButtonRectList and indexed in the same order as the
		/// items.
		/// </summary>
		private Rectangle[] _toolbarButtonsRects = null;
		private eAlignment _ImageAlign;
		private ImageList _ToolbarItemImageList = new ImageList();
		private bool _bLargeRoundings = true;
		private ToolbarItemCollection _PanelItems = new ToolbarItemCollection(3);
		private System.Drawing.Imaging.ImageAttributes _imageAttr = new System.Drawing.Imaging.ImageAttributes();
		#endregion
		public BRAVOZAPanel()
		{
			System.Reflection.Assembly curAssembly = System.Reflection.Assembly.GetExecutingAssembly();
			// Loading Corner images
			_imgCorner1 = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.PanelCorner1.bmp"));
			_imgCorner2 = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.PanelCorner2.bmp"));
			_imgCorner3 = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.PanelCorner3.bmp"));
			_imgCorner4 = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.PanelCorner4.bmp"));
			// Width and height are reduced by 1 so that the right and bottom lines of
			// DrawRectangle fall inside the client area.
			_rcBlackFrame = new Rectangle(ClientRectangle.Left,ClientRectangle.Top,ClientRectangle.Width-1,ClientRectangle.Height-1);
		}

		protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
		{
			base.OnPaint(e);
			
			// Layout is recomputed on every paint, so changes to the orientation, alignment or
			// image list show up at the next repaint without any other call.
			RecalcLayout();
			
			if (m_bmpOffscreen == null) 
			{
				m_bmpOffscreen = new Bitmap(
					this.ClientSize.Width,
					this.ClientSize.Height);
				_gxOff = System.Drawing.Graphics.FromImage(m_bmpOffscreen);
			}
			this._gxOff.FillRectangle(this._BackBrush, this.ClientRectangle);

			this._gxOff.DrawRectangle(_BlackPen, _rcBlackFrame);
			DrawRoundings();
			for(int i=0;i<NoOfPanelItems;i++)
			{
				// An empty image list skips every item.
				if(_ToolbarItemImageList.Images.Count <= 0)
					continue;
				DrawImage(i);
			}
			e.Graphics.DrawImage(m_bmpOffscreen,0,0);
		}
		protected override void OnResize(EventArgs e)
		{
			// Only the frame is refitted; the cell layout is recomputed at paint time.
			_rcBlackFrame = new Rectangle(ClientRectangle.Left,ClientRectangle.Top,ClientRectangle.Width-1,ClientRectangle.Height-1);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
		}

		#region ImageOrientation
		public eOrientation ImageOrientation
		{
			get
			{
				return _ImageOrientation;
			}
			set
			{
				_ImageOrientation = value;
			}
		}
		#endregion

		#region ImageAlignment
		public eAlignment ImageAlignment
		{
			get
			{
				return _ImageAlign;
			}
			set
			{
				_ImageAlign = value;
			}
		}
		#endregion

		#region- LargeRoundings -
		public bool LargeRoundings
		{
			get{	return _bLargeRoundings;	}
			set
			{
				_bLargeRoundings= value;
				// Unlike the orientation and alignment setters, this one repaints right away.
				this.Invalidate();
			}
		}
		#endregion

		#region ToolbarItemImageList
		public ImageList ToolbarImageList
		{
			get
			{
				return _ToolbarItemImageList;
			}
			set
			{
				_ToolbarItemImageList = value;
			}
		}
		#endregion
		#region - Number of Buttons
		/// <summary>
		/// Grows by appending blank items and shrinks by removing from the end. For example, going
		/// from 3 to 5 adds two items, and going from 3 to 1 removes indices 2 and then 1. Negative
		/// values throw, and 0 clears the list without relayout or repaint.
		/// </summary>
		public int NoOfPanelItems
		{
			get
			{
				return _PanelItems.Count;
			}
			set
			{
				if(value < 0)
					throw new ArgumentOutOfRangeException("NoOfButtons");

				while(_PanelItems.Count < value)
				{
					ToolbarItem tmpButton = new ToolbarItem();
					this._PanelItems.Add(tmpButton);
				}

				while(_PanelItems.Count > value)
				{
					int indexToRemove = _PanelItems.Count-1;
					this._PanelItems.RemoveAt(indexToRemove);
				}
				if(value>0)
				{
					this.RecalcLayout();
					this.Invalidate();
				}
			}
		}
		#endregion

		#region - Items-collection -
		/// <summary>
		/// List of Items that appear on the Panel
		/// </summary>
		public ToolbarItemCollection Items
		{
			get{return _PanelItems;}
			set
			{
				_PanelItems = value;
				RecalcLayout();
				this.Invalidate();
			}
		}
		#endregion
		/// <summary>
		/// Each cell is exactly one ImageList image in size, so DrawImage's centring offsets are 0
		/// for images of that size.
		/// </summary>
		private void RecalcLayout()
		{
			_buttonSize = new Rectangle(0,0,_ToolbarItemImageList.ImageSize.Width,
				_ToolbarItemImageList.ImageSize.Height);
			CalcButtonRectList();
		}

		/// <summary>
		/// Horizontal puts the row at half a cell height from the top and steps by two cell widths.
		/// Vertical centres the first cell vertically, steps down by 1.5 cell heights, and sets
		/// factor to the item count. With no matching alignment, x stays 0.
		/// </summary>
		private void CalcButtonRectList()
		{
			// Horizontalfactor
			int x=0;
			// VerticalFactor
			int y = 0;
			int factor; // horizontal / 1- vertical /  NoOfButtons
			if(_ImageOrientation == eOrientation.Horizontal)
			{
				y = _buttonSize.Height/2;
				factor = 1;
			}
			else
			{
				y = this.Height/2 - _buttonSize.Height/2;
				factor = this.NoOfPanelItems;
			}

			if(_ImageAlign == eAlignment.Left)
			{
				x = _buttonSize.Width/2;
			}

			if(_ImageAlign == eAlignment.Right)
			{
				// Example: horizontal, with a 200 px panel and 28 px cells, starts at 200-56 =
				// 144.
				x = this.Width - _buttonSize.Width*factor*2;
			}

			if(_ImageAlign == eAlignment.Center)
			{
				// Example: horizontal (factor 1), with a 200 px panel and 28 px cells, gives x =
				// 100-14-0 = 86, so cells start at 86, 142 and so on.
				x = this.Width/2 - (_buttonSize.Width*factor)/2 - (_buttonSize.Width*(factor-1))/2;
			}

			int buttonNo = this.NoOfPanelItems;
			_toolbarButtonsRects = new Rectangle[buttonNo];
			for(int i=0;i<buttonNo;i++)
			{
				_toolbarButtonsRects[i] = new Rectangle(x,y,_buttonSize.Width,_buttonSize.Height);

				if(_ImageOrientation == eOrientation.Horizontal)
				{
					x+=_buttonSize.Width*2;
				}
				else
				{
					// The integer cast truncates; 34 px cells step by 51.
					y+=(int)(_buttonSize.Height*1.5);
				}
			}
		}

		private void DrawRoundings()
		{
			// All four corners use the first corner bitmap's width as their square size.
			int imgSize = _imgCorner1.Width;
			if(_bLargeRoundings==true)
			{
				Rectangle targetRect = new Rectangle(
					this.ClientRectangle.Left,this.ClientRectangle.Top,imgSize,imgSize);
				Rectangle sourceRect = new Rectangle(0,0,_imgCorner1.Width,_imgCorner1.Height);
				this._gxOff.DrawImage(_imgCorner1,targetRect,sourceRect,GraphicsUnit.Pixel);

				targetRect = new Rectangle(
					this.ClientRectangle.Right-imgSize,this.ClientRectangle.Top,imgSize,imgSize);
				sourceRect = new Rectangle(0,0,_imgCorner2.Width,_imgCorner2.Height);
				this._gxOff.DrawImage(_imgCorner2,targetRect,sourceRect,GraphicsUnit.Pixel);

				targetRect = new Rectangle(
					this.ClientRectangle.Right-imgSize,this.ClientRectangle.Bottom-imgSize,imgSize,imgSize);
				sourceRect = new Rectangle(0,0,_imgCorner3.Width,_imgCorner3.Height);
				this._gxOff.DrawImage(_imgCorner3,targetRect,sourceRect,GraphicsUnit.Pixel);

				targetRect = new Rectangle(
					this.ClientRectangle.Left,this.ClientRectangle.Bottom-imgSize,imgSize,imgSize);
				sourceRect = new Rectangle(0,0,_imgCorner4.Width,_imgCorner4.Height);
				this._gxOff.DrawImage(_imgCorner4,targetRect,sourceRect,GraphicsUnit.Pixel);
			}
			else
			{
				// Short two-pixel strokes at each corner overwrite the black frame's corner pixels
				// in the pen's colour.
				this._gxOff.DrawLine(_penParentBack,this.ClientRectangle.Left,this.ClientRectangle.Top,
					this.ClientRectangle.Left+1,this.ClientRectangle.Top);
				this._gxOff.DrawLine(_penParentBack,this.ClientRectangle.Left,this.ClientRectangle.Top,
					this.ClientRectangle.Left,this.ClientRectangle.Top+1);

				this._gxOff.DrawLine(_penParentBack,this.ClientRectangle.Right-2,this.ClientRectangle.Top,
					this.ClientRectangle.Right,this.ClientRectangle.Top);
				this._gxOff.DrawLine(_penParentBack,this.ClientRectangle.Right-1,this.ClientRectangle.Top,
					this.ClientRectangle.Right-1,this.ClientRectangle.Top+1);

				this._gxOff.DrawLine(_penParentBack,this.ClientRectangle.Right-2,
					this.ClientRectangle.Bottom-1,this.ClientRectangle.Right,this.ClientRectangle.Bottom-1);
				this._gxOff.DrawLine(_penParentBack,this.ClientRectangle.Right-1,
					this.ClientRectangle.Bottom,this.ClientRectangle.Right-1,this.ClientRectangle.Bottom-2);

				this._gxOff.DrawLine(_penParentBack,this.ClientRectangle.Left,
					this.ClientRectangle.Bottom-1,this.ClientRectangle.Left+1,this.ClientRectangle.Bottom-1);
				this._gxOff.DrawLine(_penParentBack,this.ClientRectangle.Left,
					this.ClientRectangle.Bottom-1,this.ClientRectangle.Left,this.ClientRectangle.Bottom-2);
			}
		}
		/// <summary>
		/// Returns without drawing when there is no list or the item's image index is negative.
		/// Otherwise it centres the image in its cell; for example, a 24x24 image in a 28x34 cell
		/// is offset by (2,5).
		/// </summary>
		private void DrawImage(int iconIndex)
		{
			if(_ToolbarItemImageList == null)
				return;
			int imageIndex = _PanelItems[iconIndex].PanelImageIndex;
			if(imageIndex<0)
				return;
			int xOffset=(_toolbarButtonsRects[iconIndex].Width-_ToolbarItemImageList.Images[imageIndex].Width)/2;
			int yOffset=(_toolbarButtonsRects[iconIndex].Height-_ToolbarItemImageList.Images[imageIndex].Height)/2;

			Rectangle targetRect = new Rectangle(_toolbarButtonsRects[iconIndex].Left+xOffset,
				_toolbarButtonsRects[iconIndex].Top+yOffset,
				_ToolbarItemImageList.Images[imageIndex].Width,
				_ToolbarItemImageList.Images[imageIndex].Height);

			_gxOff.DrawImage(_ToolbarItemImageList.Images[imageIndex], targetRect, 
				0,0,_ToolbarItemImageList.Images[imageIndex].Width,
				_ToolbarItemImageList.Images[imageIndex].Height,
				GraphicsUnit.Pixel,_imageAttr);
		}
	}
}
