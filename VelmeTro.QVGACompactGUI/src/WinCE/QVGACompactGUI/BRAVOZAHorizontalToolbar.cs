/*
 * Draws a horizontal toolbar of selectable buttons from skin bitmaps into an offscreen bitmap, and
 * turns taps into either a selection change or a scroll step. RecalcLayout works out how many
 * frame pieces fit, resizes the control under AutoSize, and lays out _toolbarButtonsRects. OnPaint
 * then draws the frame pieces, and then each item's image, caption and optional three-colour line
 * into those rectangles. When the items do not fit, the first and last rectangles become scroll
 * buttons and item i sits in rectangle i + 1 - _firstVisibleButton. Selection, painting and
 * SelectedButtonIndex all convert between rectangle and item indices this way. The layout-changing
 * setters and OnResize call RecalcLayout, because painting and hit-testing index straight into
 * _toolbarButtonsRects.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Reflection;

using VelmeTro.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{

	/// <summary>
	/// Skin pieces are loaded from embedded resources at construction. All drawing goes through
	/// _gxOff and uses _imageAttr's colour key for transparency.
	/// </summary>
	public class BRAVOZAHorizontalToolbar : UIControl
	{

		#region Variables

		/// <summary>
		/// Every draw method reads this to choose between standard and disabled pieces and caption
		/// brushes. OnMouseDown ignores input while it is false.
		/// </summary>
		bool _bEnabled = true;
		/// <summary>
		/// Marks no selection in _iSelectedRect. Scrolling shifts a selected rectangle index past -1
		/// for items scrolled off to the left, so -1 cannot mark it; this value no scroll reaches.
		/// </summary>
		const int NoSelectedRect = int.MinValue / 2;
		/// <summary>
		/// Holds a rectangle index into _toolbarButtonsRects, not an item index. With scroll
		/// buttons shown, item i maps to rectangle i + 1 - _firstVisibleButton.
		/// </summary>
		int _iSelectedRect = NoSelectedRect;
		/// <summary>
		/// NoOfButtons reads Count, so the item count drives both layout and the paint loop.
		/// </summary>
		private ToolbarItemCollection _ToolbarItems = new ToolbarItemCollection(0);
		private ImageList _ToolbarItemImageList = new ImageList();
		private bool _AutoSize;
		/// <summary>
		/// Index of the item shown in the first slot after the left scroll button. Only clicks on
		/// the scroll buttons change it, one item per click.
		/// </summary>
		private int _firstVisibleButton;
		/// <summary>
		/// When true, tapping the already selected button again clears the selection.
		/// </summary>
		private bool _allowAllOff;
		private HorizontalAlignment _allignment;
		/// <summary>
		/// Same object as the standard left piece. The null checks on _image gate layout, painting
		/// and resizing on that bitmap.
		/// </summary>
		private Image _image;
		/// <summary>
		/// OnPaint creates this lazily at ClientSize, and RecalcLayout discards it so the next
		/// paint rebuilds it at the new size.
		/// </summary>
		private Bitmap _offscreenBitmap;
		/// <summary>
		/// Selected frames are drawn only while this is true. Mouse-down and setting
		/// SelectedButtonIndex set it; only setting SelectedButtonIndex to -1 clears it.
		/// </summary>
		private bool _bPushed;
		// RGB Line
		private bool _bRGBLine;
		/// <summary>
		/// Three 3-pixel pens that DrawRGBLine draws side by side in red, green, blue order.
		/// </summary>
		private Pen _RGBPenRed = new Pen(Color.Red,3);
		private Pen _RGBPenGreen = new Pen(Color.FromArgb(0,255,0),3);
		private Pen _RGBPenBlue = new Pen(Color.FromArgb(30,144,255),3);	// 30-144-255
		// Bitmaps
		private Bitmap _imgButtonStandard_Left;
		private Bitmap _imgButtonStandard_LeftRight;
		private Bitmap _imgButtonStandard_Middle;
		private Bitmap _imgButtonStandard_Right;
		private Bitmap _imgButtonSelected_LeftRight;
		private Bitmap _imgButtonSelected_Left;
		private Bitmap _imgButtonSelected_Middle;
		private Bitmap _imgButtonSelected_Right;
		private Bitmap _imgButtonDisabled_LeftRight;
		private Bitmap _imgButtonDisabled_Left;
		private Bitmap _imgButtonDisabled_Middle;
		private Bitmap _imgButtonDisabled_Right;
		/// <summary>
		/// Scroll end pieces. The Off variants are drawn when that end cannot move any further.
		/// </summary>
		private Bitmap _imgButtonStandard_LeftScroll;
		private Bitmap _imgButtonStandard_LeftScrollOff;
		private Bitmap _imgButtonStandard_RightScroll;
		private Bitmap _imgButtonStandard_RightScrollOff;
		private Bitmap _imgButtonSelected_LeftScroll;
		private Bitmap _imgButtonSelected_RightScroll;
		private Bitmap _imgButtonDisabled_LeftScroll;
		private Bitmap _imgButtonDisabled_RightScroll;

		/// <summary>
		/// One rectangle per drawn frame piece, filled by CalcButtonRectList. When scrolling, index
		/// 0 and the last index are the scroll buttons.
		/// </summary>
		private Rectangle[] _toolbarButtonsRects;
		/// <summary>
		/// Number of frame pieces to draw, including scroll ends when scrolling. DrawButtons picks
		/// single-piece or left/middle/right drawing from it.
		/// </summary>
		private int _numVisibleButtons;
		private Font _ftCaption;
		private Brush _brushCaptionStandard;
		private Brush _brushCaptionDisabled;
		
		/// <summary>
		/// Graphics over _offscreenBitmap. The draw helpers paint only through it, so they run
		/// inside OnPaint after it exists.
		/// </summary>
		Graphics _gxOff;
		Brush _backBrush;
		/// <summary>
		/// Makes the BackgroundImageColor colour transparent for every DrawImage call that passes
		/// this object.
		/// </summary>
		ImageAttributes _imageAttr;
		/// <summary>
		/// Per-instance mouse block, set through DisableMouseEvents and checked after the shared
		/// UIControl counter.
		/// </summary>
		private bool _DisableThisMouseEvents;

		#endregion


		/// <summary>
		/// Constructor
		/// </summary>
		public BRAVOZAHorizontalToolbar()
		{
			_bPushed = false;

			_brushCaptionStandard = new SolidBrush(Color.White);
			// Disabled captions use the scheme colour, the same colour OnPaint fills the
			// background with.
			_brushCaptionDisabled = new SolidBrush(CurrentStyleAssemblyName.CurrentColorScheme);
			_ftCaption = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Regular);

			// Skin bitmaps are embedded resources of this assembly whose names carry the
			// CurrentAssemblyName prefix, so the prefix selects the skin.
			Assembly myAssembly = Assembly.GetExecutingAssembly();
			_backBrush = new SolidBrush(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentColorScheme);

			// _image aliases the standard left piece, so it serves as the marker for a loaded
			// skin.
			_image = 
				_imgButtonStandard_Left = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarLeft_standard.png"));
			_imgButtonStandard_LeftRight = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarLeftRight_standard.png"));
			_imgButtonStandard_Middle = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarMiddle_standard.png"));
			_imgButtonStandard_Right = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarRight_standard.png"));
			_imgButtonSelected_LeftRight = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarLeftRight_selected.png"));
			_imgButtonSelected_Left = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarLeft_selected.png"));
			_imgButtonSelected_Middle = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarMiddle_selected.png"));
			_imgButtonSelected_Right = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarRight_selected.png"));
			_imgButtonDisabled_LeftRight = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarLeftRight_disabled.png"));
			_imgButtonDisabled_Left = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarLeft_disabled.png"));
			_imgButtonDisabled_Middle = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarMiddle_disabled.png"));
			_imgButtonDisabled_Right = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarRight_disabled.png"));
			_imgButtonStandard_LeftScroll = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarLeftScroll_standard.png"));
			_imgButtonStandard_LeftScrollOff = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarLeftScrollOff_standard.png"));
			_imgButtonStandard_RightScroll = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarRightScroll_standard.png"));
			_imgButtonStandard_RightScrollOff = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarRightScrollOff_standard.png"));
			_imgButtonSelected_LeftScroll = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarLeftScroll_selected.png"));
			_imgButtonSelected_RightScroll = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarRightScroll_selected.png"));
			_imgButtonDisabled_LeftScroll = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarLeftScroll_disabled.png"));
			_imgButtonDisabled_RightScroll = 
				new Bitmap(myAssembly.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".ToolbarRightScroll_disabled.png"));
		
			if(_image != null)
			{
				// The colour key is built once here, and every frame piece and item image is drawn
				// with it.
				_imageAttr = new ImageAttributes();
				_imageAttr.SetColorKey(BackgroundImageColor(_image),
					BackgroundImageColor(_image));
			}

			// Builds the initial layout. With no items the rectangle array has length zero rather
			// than null, so OnPaint and FindSelectedRect can index it safely.
			RecalcLayout();
		}

		#region Overrides

		protected override void OnPaint(PaintEventArgs e)
		{
			if(_image != null)
			{
				if (_offscreenBitmap == null)
				{
					// Sized to ClientSize when created; RecalcLayout disposes it so that a resize
					// gets a fresh bitmap.
					_offscreenBitmap = new Bitmap(ClientSize.Width, ClientSize.Height);
					_gxOff = Graphics.FromImage(_offscreenBitmap);
				}

				// The whole bitmap is cleared first because OnPaintBackground does nothing, so
				// earlier pixels would otherwise stay visible.
				_gxOff.FillRectangle(new SolidBrush(CurrentStyleAssemblyName.CurrentColorScheme), this.ClientRectangle);

				if (_image != null)
				{
					// Frame pieces are drawn before images and text so that those sit on top.
					DrawButtons();

					for (int i=0; i<NoOfButtons; i++)
					{
						// Do image and text
						if (!IsScrollbarVisible || i >= _firstVisibleButton)
						{
						
							// Items from _firstVisibleButton up to rectangle index Length - 2 pass
							// this test, and DrawImage and DrawText then drop the item that would
							// land on the right scroll rectangle. E.g. with four rectangles and
							// _firstVisibleButton 1, items 1 to 3 pass and item 3 is dropped,
							// leaving items 1 and 2 in rectangles 1 and 2.
							if (!IsScrollbarVisible || i - _firstVisibleButton <= _toolbarButtonsRects.Length - 2)		// RECHTE SCROLLTASTE NICHT ZEICHNEN!!
							{
								if (i < _ToolbarItems.Count)
								{
									DrawImage(i);
									DrawText(i);

									if (_bRGBLine)
										DrawRGBLine(i, NoOfButtons);
								}
							}
						}
					}
				}
				// The finished frame reaches the screen in a single blit.
				e.Graphics.DrawImage(_offscreenBitmap, 0,0);
			}
		}

		/// <summary>
		/// Draws three equal red, green and blue segments near the top of the item's frame, only
		/// when that item's own EnableRGBLine is set.
		/// </summary>
		void DrawRGBLine(int iButtonIndex, int iMaxButton)
		{
			// If scollbar is visible do not paint buttonindex 0, which would be the leftscrollbutton
			int updatedButtonRectIndex = -1;
			bool enableLine = false;

			if (IsScrollbarVisible == false)
			{
				updatedButtonRectIndex = iButtonIndex;
				enableLine = this._ToolbarItems[iButtonIndex].EnableRGBLine;
			}
			else
			{
				// Only proceed, if iButtonIndex is not the rightscrollbar's buttonindex
				if (iButtonIndex - _firstVisibleButton < _numVisibleButtons - 2)
				{
					// Maps the item to its rectangle when scrolling; e.g. item 3 at
					// _firstVisibleButton 2 lands in rectangle 2.
					updatedButtonRectIndex = iButtonIndex + 1 - _firstVisibleButton;
					enableLine = this._ToolbarItems[iButtonIndex].EnableRGBLine;
				}
			}

			// Lines start 8 pixels in and span the rectangle width less 16. A 40-pixel rectangle
			// gives width 24 and segments of 8, covering Left+8..15, Left+16..23 and Left+24..31.
			int left = 8;
			if(enableLine)
				if (updatedButtonRectIndex > -1 && updatedButtonRectIndex < _toolbarButtonsRects.Length)
				{
					int width = _toolbarButtonsRects[updatedButtonRectIndex].Width - 16;
					int lineWidth = width / 3;

					for (int k=0; k<3; k++)
					{
						// The first and last items shift the whole line by 2 pixels. The change to
						// left carries through all three segments, and a lone item gets both
						// shifts, netting zero.
						if (iButtonIndex == 0 && k == 0)
							left = left + 2;
						if (iButtonIndex == (iMaxButton - 1) && k == 0)
							left = left - 2;

						int from = _toolbarButtonsRects[updatedButtonRectIndex].Left + left + (k * lineWidth);
						int to = _toolbarButtonsRects[updatedButtonRectIndex].Left + left + ((k+1) * lineWidth) - 1;
						// The line sits 13 pixels below the top of the rectangle.
						int y = _toolbarButtonsRects[updatedButtonRectIndex].Top + 13;
						if (k == 0)
							_gxOff.DrawLine(_RGBPenRed, from,  y, to,  y);
						else
							if (k == 1)
							_gxOff.DrawLine(_RGBPenGreen, from,  y, to,  y);
						else
							if (k == 2)
							_gxOff.DrawLine(_RGBPenBlue, from,  y, to,  y);
					}
				}
		}

		private void DrawButtons()
		{
			// Zero visible pieces draws no frames; one uses the combined left-right piece.
			if (_numVisibleButtons == 1) // Draw single button
			{
				DrawSingleButton();
			}
			else if (_numVisibleButtons > 1)
			{
				DrawLeftButton();
				
				DrawMiddleButtons();

				DrawRightButton();
			}
		}

		private void DrawLeftButton()
		{
			// In scroll mode the left piece is a scroll button and never shows as selected. It is
			// lit when earlier items exist (_firstVisibleButton > 0) and shows the Off image
			// otherwise.
			Rectangle r = _toolbarButtonsRects[0];
			// if scrollbar is disabled
			if (IsScrollbarVisible == false)
			{
				if (_bPushed && _iSelectedRect == 0)
				{
					_gxOff.DrawImage(_imgButtonSelected_Left,
						r, 0, 0, _imgButtonSelected_Left.Width, _imgButtonSelected_Left.Height, GraphicsUnit.Pixel, _imageAttr);
				}
				else
				{
					if (_bEnabled)
					{
						_gxOff.DrawImage(_imgButtonStandard_Left,
							r, 0, 0, _imgButtonStandard_Left.Width, _imgButtonStandard_Left.Height, GraphicsUnit.Pixel, _imageAttr);
					}
					else
					{
						_gxOff.DrawImage(_imgButtonDisabled_Left,
							r, 0, 0, _imgButtonDisabled_Left.Width, _imgButtonDisabled_Left.Height, GraphicsUnit.Pixel, _imageAttr);
					}
				}
			}
			else
			{
				if (_bEnabled)
				{
					if (CanScrollRight)
						_gxOff.DrawImage(_imgButtonStandard_LeftScroll,
							r, 0, 0, _imgButtonStandard_LeftScroll.Width, _imgButtonStandard_LeftScroll.Height, GraphicsUnit.Pixel, _imageAttr);
					else
						_gxOff.DrawImage(_imgButtonStandard_LeftScrollOff,
							r, 0, 0, _imgButtonStandard_LeftScroll.Width, _imgButtonStandard_LeftScroll.Height, GraphicsUnit.Pixel, _imageAttr);
				}
				else
				{
					_gxOff.DrawImage(_imgButtonDisabled_LeftScroll,
						r, 0, 0, _imgButtonDisabled_LeftScroll.Width, _imgButtonDisabled_LeftScroll.Height, GraphicsUnit.Pixel, _imageAttr);
				}
			}
		}

		private void DrawMiddleButtons()
		{
			// Covers rectangles 1 to n-2. When a selected item has scrolled away, its rectangle
			// index falls outside this range, so no middle piece is drawn as selected.
			for (int i=1; i<=_numVisibleButtons-2; i++)
			{
				Rectangle r = _toolbarButtonsRects[i];
				if (_bPushed && _iSelectedRect == i)
				{
					_gxOff.DrawImage(_imgButtonSelected_Middle,
						r, 0, 0, _imgButtonSelected_Middle.Width, _imgButtonSelected_Middle.Height, GraphicsUnit.Pixel, _imageAttr);
				}
				else if (_bEnabled)
				{
					_gxOff.DrawImage(_imgButtonStandard_Middle,
						r, 0, 0, _imgButtonStandard_Middle.Width, _imgButtonStandard_Middle.Height, GraphicsUnit.Pixel, _imageAttr);
				}
				else
				{
					_gxOff.DrawImage(_imgButtonDisabled_Middle,
						r, 0, 0, _imgButtonDisabled_Middle.Width, _imgButtonDisabled_Middle.Height, GraphicsUnit.Pixel, _imageAttr);
				}
			}
		}
		
		private void DrawRightButton()
		{
			if (IsScrollbarVisible == false)
			{
				Rectangle r = _toolbarButtonsRects[_toolbarButtonsRects.Length - 1];
				if (_bPushed && _iSelectedRect == _toolbarButtonsRects.Length - 1)
				{
					_gxOff.DrawImage(_imgButtonSelected_Right,
						r, 0, 0, _imgButtonSelected_Right.Width, _imgButtonSelected_Right.Height, GraphicsUnit.Pixel, _imageAttr);
				}
				else if(_bEnabled)
				{
					_gxOff.DrawImage(_imgButtonStandard_Right,
						r, 0, 0, _imgButtonStandard_Right.Width, _imgButtonStandard_Right.Height, GraphicsUnit.Pixel, _imageAttr);
				}
				else
				{
					_gxOff.DrawImage(_imgButtonDisabled_Right,
						r, 0, 0, _imgButtonStandard_Right.Width, _imgButtonStandard_Right.Height, GraphicsUnit.Pixel, _imageAttr);
				}
			}
			else
			{
				// The right scroll button is lit while items remain past the last slot
				// (CanScrollLeft).
				Rectangle r = _toolbarButtonsRects[_toolbarButtonsRects.Length - 1];
				if (_bEnabled)
				{
					if (CanScrollLeft)
						_gxOff.DrawImage(_imgButtonStandard_RightScroll,
							r, 0, 0, _imgButtonStandard_RightScroll.Width, _imgButtonStandard_RightScroll.Height, GraphicsUnit.Pixel, _imageAttr);
					else
						_gxOff.DrawImage(_imgButtonStandard_RightScrollOff,
							r, 0, 0, _imgButtonStandard_RightScroll.Width, _imgButtonStandard_RightScroll.Height, GraphicsUnit.Pixel, _imageAttr);
				}
				else
				{
					_gxOff.DrawImage(_imgButtonDisabled_RightScroll,
						r, 0, 0, _imgButtonStandard_RightScroll.Width, _imgButtonStandard_RightScroll.Height, GraphicsUnit.Pixel, _imageAttr);
				}
			}
		}

		private void DrawSingleButton()
		{
			Rectangle r = _toolbarButtonsRects[0];
			if (_bPushed && _iSelectedRect == 0)
			{
				_gxOff.DrawImage(_imgButtonSelected_LeftRight,
					r, 0, 0, _imgButtonSelected_LeftRight.Width, _imgButtonSelected_LeftRight.Height, GraphicsUnit.Pixel, _imageAttr);
			}
			else if(_bEnabled)
			{
				_gxOff.DrawImage(_imgButtonStandard_LeftRight,
					r, 0, 0, _imgButtonStandard_LeftRight.Width, _imgButtonStandard_LeftRight.Height, GraphicsUnit.Pixel, _imageAttr);
			}
			else
			{
				_gxOff.DrawImage(_imgButtonDisabled_LeftRight,
					r, 0, 0, _imgButtonDisabled_LeftRight.Width, _imgButtonDisabled_LeftRight.Height, GraphicsUnit.Pixel, _imageAttr);
			}
		}

		private void DrawText(int buttonIndex)
		{
			string buttonTxt = _ToolbarItems[buttonIndex].Text;
			// Empty captions skip both measuring and drawing.
			if ( buttonTxt.Length == 0 )
				return;

			SizeF sizeStringV = _gxOff.MeasureString(buttonTxt, _ftCaption);

			if (IsScrollbarVisible == false)
			{
				// Centres the text in the rectangle. E.g. a 40-pixel rectangle and 30-pixel text
				// give 5, which becomes 7 on the first button and 3 on the last.
				float centerTextX = (((float)_toolbarButtonsRects[buttonIndex].Width) - sizeStringV.Width) / 2;
				if (buttonIndex == 0)
					centerTextX = centerTextX + 2;
				if (buttonIndex == NoOfButtons-1)
					centerTextX = centerTextX - 2;

				float centerTextY = (((float)_toolbarButtonsRects[buttonIndex].Height) - sizeStringV.Height) / 2;

				if (_bEnabled)
					_gxOff.DrawString(buttonTxt,_ftCaption,
						_brushCaptionStandard,
						_toolbarButtonsRects[buttonIndex].Left+centerTextX,
						_toolbarButtonsRects[buttonIndex].Top+centerTextY);
				else
					_gxOff.DrawString(buttonTxt,_ftCaption,
						_brushCaptionDisabled,
						_toolbarButtonsRects[buttonIndex].Left+centerTextX,
						_toolbarButtonsRects[buttonIndex].Top+centerTextY);
			}
			else
			{
				// Skips the item that would land on the right scroll rectangle.
				if (buttonIndex - _firstVisibleButton >= _numVisibleButtons - 2)
					return;

				float centerTextX = (((float)_toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton].Width) - sizeStringV.Width) / 2;
				float centerTextY = (((float)_toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton].Height) - sizeStringV.Height) / 2;

				if (_bEnabled)
				{
					_gxOff.DrawString(buttonTxt, _ftCaption, 
						_brushCaptionStandard, 
						_toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton].Left + centerTextX,
						_toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton].Top + centerTextY);
				}
				else
				{
					_gxOff.DrawString(buttonTxt, _ftCaption, 
						_brushCaptionDisabled,
						_toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton].Left + centerTextX,
						_toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton].Top + centerTextY);
				}
			}
		}

		private void DrawImage(int buttonIndex)
		{

			if (_ToolbarItemImageList == null)
				return ;

			ToolbarItem currentBtn = _ToolbarItems[buttonIndex];

			int imageIndexToDraw;
			int currentIndex;
			// Converts the selected rectangle back to an item index. NoSelectedRect stays far
			// negative here, so no item matches it.
			if (IsScrollbarVisible == true)
				currentIndex = _iSelectedRect - 1 + _firstVisibleButton;
			else
				currentIndex = _iSelectedRect;

			if (currentIndex == buttonIndex)
			{
				// The selected item uses ImageIndexSelected, falling back to ImageIndex when that
				// is -1. The choice depends only on _iSelectedRect, not on _bPushed.
				imageIndexToDraw = currentBtn.ImageIndexSelected;
				if (imageIndexToDraw == -1 && currentBtn.ImageIndex != -1)
					imageIndexToDraw = currentBtn.ImageIndex;
			}
			else
				imageIndexToDraw = currentBtn.ImageIndex;

			// A negative index means the item has no image.
			if (imageIndexToDraw < 0)
				return ;

			Rectangle toolbarButtonRect;
			if (IsScrollbarVisible == false)
			{
				// Get leftspacing for centering
				int toolbarButtonLeft = (_toolbarButtonsRects[buttonIndex].Width - _ToolbarItemImageList.Images[imageIndexToDraw].Width) / 2;
				// Per-style horizontal correction. The new style shifts only the first button 1
				// pixel right; the old style shifts the first 2 right, the last 2 left and the
				// rest 1 left.
				if (CurrentStyleAssemblyName.IsNewStyle)
				{
					if (buttonIndex == 0)
						toolbarButtonLeft = toolbarButtonLeft + 1;
				}
				else
				{
					if (buttonIndex == 0)
						toolbarButtonLeft = toolbarButtonLeft + 2;
				else
					if (buttonIndex == NoOfButtons - 1)
						toolbarButtonLeft = toolbarButtonLeft - 2;
					else
						toolbarButtonLeft = toolbarButtonLeft - 1;
				}

				// Get topspacing for centering
				int toolbarButtonTop = (_toolbarButtonsRects[buttonIndex].Height - _ToolbarItemImageList.Images[imageIndexToDraw].Height ) / 2;

				// Calculate Button area for drawing the image
				toolbarButtonRect = new Rectangle(_toolbarButtonsRects[buttonIndex].Left + toolbarButtonLeft,
					_toolbarButtonsRects[buttonIndex].Top + toolbarButtonTop,
					_ToolbarItemImageList.Images[imageIndexToDraw].Width,
					_ToolbarItemImageList.Images[imageIndexToDraw].Height );
			}
			else
			{
				// As in DrawText, the item that would fall on the right scroll rectangle is
				// skipped. Scrolled images are centred without the per-style shift.
				if (buttonIndex - _firstVisibleButton >= _numVisibleButtons - 2)
					return;

				// Get leftspacing for centering
				Rectangle r = _toolbarButtonsRects[buttonIndex + 1 - _firstVisibleButton];
				int toolbarButtonLeft = (r.Width - _ToolbarItemImageList.Images[imageIndexToDraw].Width) / 2;

				// Get topspacing for centering
				int toolbarButtonTop = (r.Height - _ToolbarItemImageList.Images[imageIndexToDraw].Height ) / 2;

				// Calculate Button area for drawing the image
				toolbarButtonRect = new Rectangle(r.Left + toolbarButtonLeft,
					r.Top + toolbarButtonTop,
					_ToolbarItemImageList.Images[imageIndexToDraw].Width,
					_ToolbarItemImageList.Images[imageIndexToDraw].Height );
			}
			Image img = _ToolbarItemImageList.Images[imageIndexToDraw];
			_gxOff.DrawImage(	img,
				// Destination Position
				toolbarButtonRect, 0, 0, 
				// Origin Image Size, GraphicsUnit
				img.Width,
				img.Height,
				GraphicsUnit.Pixel,
				_imageAttr);
		}

		protected override void OnPaintBackground(PaintEventArgs e)
		{
			// Skips the background erase, since OnPaint fills the offscreen bitmap and blits it
			// over the client area.
			return;
		}

		/// <summary>
		/// Left empty, so the base click path does nothing here. Click is raised from OnMouseDown
		/// through base.OnClick after a hit on an item rectangle.
		/// </summary>
		protected override void OnClick(EventArgs e)
		{
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			// egal wie es hierarchisch abläuft, das shared.DisableMouseEvents kann man nich mit
			// falscher Form überschreiben, ist also immer global gültig
			if (UIControl._DisableMouseEvents > 0)
				return; // Do nothing

			if (_DisableThisMouseEvents)
				return;

			if (!_bEnabled)
				return;

			// Set before hit-testing, so it stays true even when the press misses every rectangle.
			_bPushed = true;

			int rectFound = FindSelectedRect(e.X, e.Y);

			// A miss (-1) changes nothing and raises no events.
			if (rectFound >= 0) 
			{
				if (IsScrollbarVisible == false)
				{
					// A new rectangle becomes the selection, and the same one clears only when
					// AllowAllOff is set. MouseDown and Click are raised in either case.
					if (rectFound != _iSelectedRect)
					{
						_iSelectedRect = rectFound;
						Invalidate();
					}
					else 
					{
						if ( _allowAllOff )
						{
							_iSelectedRect = NoSelectedRect;
							Invalidate();
						}
					}

					base.OnMouseDown(e);
					base.OnClick(e);
				}
				else
				{
					// Left scroll shows one earlier item and moves the selected rectangle index up
					// by one, so it still names the same item. E.g. selected item 2 at
					// _firstVisibleButton 2 is rectangle 1; after scrolling, _firstVisibleButton
					// is 1 and the item is rectangle 2.
					if (rectFound == 0 && rectFound <= NoOfButtons)	// Left Scrollbar
					{
						if (CanScrollRight)
						{
							_firstVisibleButton--;
							if (_iSelectedRect != NoSelectedRect)
								_iSelectedRect = _iSelectedRect + 1;
							Invalidate();
						}
					}
					else if (rectFound == _toolbarButtonsRects.Length - 1)	// Right Scrollbar
					{
						// Right scroll mirrors the left. Repeated presses can push the selected
						// rectangle to 0 or below while its item is off-screen. Neither scroll
						// press raises MouseDown or Click.
						if (CanScrollLeft)
						{
							_firstVisibleButton++;
							if (_iSelectedRect != NoSelectedRect)
								_iSelectedRect = _iSelectedRect - 1;
							Invalidate();
						}
					}
					else
					{
						// A press on a slot selects it, or clears it when AllowAllOff is set.
						// Unlike the unscrolled case, a repeat press repaints even when nothing
						// changes.
						if (_toolbarButtonsRects.Length > 0
							&& rectFound >= 0
							&& rectFound + _firstVisibleButton <= NoOfButtons)
						{
							if (rectFound != _iSelectedRect)
							{
								_iSelectedRect = rectFound;
								Invalidate();
							}
							else if (rectFound == _iSelectedRect)
							{
								if (_allowAllOff)
									_iSelectedRect = NoSelectedRect;
			
								Invalidate();
							}
						}
						
						base.OnMouseDown(e);
						base.OnClick(e);
					}

				}
			}
		}

		private bool CanScrollRight
		{
			get
			{
				// True while items precede the first slot. It lights the left scroll button, which
				// decrements _firstVisibleButton.
				return _firstVisibleButton > 0;
			}
		}

		private bool CanScrollLeft
		{
			get
			{
				// Slots hold _numVisibleButtons - 2 items. E.g. with 5 items and 2 slots this is
				// true at _firstVisibleButton 2 (4 < 5) and false at 3 (5 < 5), so scrolling stops
				// once the last item shows.
				return _firstVisibleButton + _numVisibleButtons - 2 < _ToolbarItems.Count;
			}
		}

		private int CalcNumberOfVisibleButtons(int width, bool withScrollbar)
		{
			// Get width and height of first toolbarbutton, because it has the default bitmap size
			
			if (withScrollbar)
			{
				// With scroll ends, the two scroll widths are subtracted and whole middles
				// counted, plus 2. E.g. width 150 with 20-pixel ends and 40-pixel middles gives
				// floor(110 / 40) = 2, returning 4; below CalcMinWidth it returns 0.
				if (width < CalcMinWidth(true))
					return 0;

				int widthWithoutLeftRightScroll = width - _imgButtonStandard_LeftScroll.Width - _imgButtonStandard_RightScroll.Width;
				int middleFitCount = (int)Math.Floor((double)widthWithoutLeftRightScroll / (double)_imgButtonStandard_Middle.Width);
				return middleFitCount+2;
			}
			else
			{
				// Steps through thresholds: 0 below the combined piece, 1 below left+right, 2
				// below left+middle+right, and otherwise the ends plus whole middles.
				if (width < _imgButtonSelected_LeftRight.Width)
					return 0;

				if (width < _imgButtonStandard_Left.Width + _imgButtonStandard_Right.Width)
					return 1;

				if (width < _imgButtonStandard_Left.Width + _imgButtonStandard_Middle.Width + _imgButtonStandard_Right.Width)
					return 2;

				int widthWithoutLeftRight = width - _imgButtonStandard_Left.Width - _imgButtonStandard_Right.Width;
				int middleFitCount1 = (int)Math.Floor((double)widthWithoutLeftRight / (double)_imgButtonStandard_Middle.Width);
				return middleFitCount1+2;
			}
		}

		/// <summary>
		/// Gets the number of pixels needed to draw the specified number of buttons
		/// </summary>
		/// <param name="numberOfButtons">
		/// The number of buttons to calculate the minimum needed pixels.
		/// </param>
		/// <returns>
		/// Pixels needed for drawing specified number of buttons.
		/// </returns>
		private int CalcMaxWidth(int numberOfButtons, bool withScrollbar)
		{
			// Get width and height of first toolbarbutton, because it has the default bitmap size

			if (withScrollbar)
			{
				// The scroll ends take the place of the left and right pieces.
				return 
					_imgButtonStandard_LeftScroll.Width + (numberOfButtons - 2) * _imgButtonStandard_Middle.Width + _imgButtonStandard_RightScroll.Width;
			}
			else
			{
				if (numberOfButtons == 0)
					return 0;

				if (numberOfButtons == 1)
					return _imgButtonStandard_LeftRight.Width;
			
				if (numberOfButtons == 2)
					return _imgButtonStandard_Left.Width + _imgButtonStandard_Right.Width;

				// E.g. 5 buttons with 30-pixel ends and 40-pixel middles need 30 + 3*40 + 30 = 180
				// pixels.
				return _imgButtonStandard_Left.Width + (numberOfButtons - 2) * _imgButtonStandard_Middle.Width + _imgButtonStandard_Right.Width;
			}

		}

		private int CalcMinWidth(bool withScrollbar)
		{
			// Smallest width that still shows one item: one middle between the scroll ends, or the
			// single combined piece.
			if (withScrollbar)
			{
				return 
					_imgButtonStandard_LeftScroll.Width + _imgButtonStandard_Middle.Width + _imgButtonStandard_RightScroll.Width;
			}
			else
				return _imgButtonStandard_LeftRight.Width;

		}

		protected override void OnResize(EventArgs e)
		{
			if (_image != null)
			{
				// Under AutoSize, RecalcLayout sets Bounds itself, so size changes are not laid
				// out again here.
				if (_AutoSize == true)
					return;

				RecalcLayout();
			}
		}
		#endregion Overrides

		/// <summary>
		/// Gets if the scrollbar at left and right side is visible
		/// </summary>
		public bool IsScrollbarVisible
		{
			get 
			{ 
				// AutoSize never scrolls, because the control is resized to fit all items.
				if (_AutoSize)
					return false;

				// Scrollbars are visible if available width is below needed width to display all buttons
				return Width < CalcMaxWidth(NoOfButtons, false); 
			}
		}



		private Color BackgroundImageColor(Image image) 
		{
			// Ignores the image and returns a fixed key colour, so every skin must use that colour
			// for its transparent pixels.
			return Color.FromArgb(255, 0, 255);
		}

		private void RecalcLayout()
		{
			if (_image != null)
			{
				// Dispose offscreen bitmap and graphics
				if (_offscreenBitmap != null)
				{
					// Dropping the bitmap makes OnPaint recreate both it and _gxOff at the new
					// ClientSize.
					_offscreenBitmap.Dispose();
					_offscreenBitmap = null;
					if (_gxOff != null)
						_gxOff.Dispose();
				}

				
				// Calculate VisibleButtonCount/NumVisibleButtons
				if (this.IsScrollbarVisible == false)
				{
					// Without scrolling every item gets a frame piece; with scrolling, the count
					// comes from the width.
					_numVisibleButtons = NoOfButtons;
				}
				else
				{
					_numVisibleButtons = CalcNumberOfVisibleButtons(Width, true);
				}

				// This must come after _numVisibleButtons is set, since CalcWidth reads it. Right
				// alignment keeps the right edge fixed: a control spanning 100..300 that needs 180
				// pixels becomes 120..300.
				if (this._AutoSize == true)
				{
					Rectangle originalRect = this.Bounds;
					int w = this.CalcWidth();
					if (_allignment == HorizontalAlignment.Right)
					{
						this.Bounds = new Rectangle(originalRect.Right-w,originalRect.Y,w,originalRect.Height);
					}
					else
					{
						// Other alignments keep the left edge and only take the new width.
						this.Bounds = new Rectangle(originalRect.X,originalRect.Y,w,originalRect.Height);
					}
				}

				// Calculate Buttonstartpoints
				// ALIGNMENT UPDATE
				CalcButtonRectList();
			}

		}

		// CALCULATE PIXEL TO DRAW NEEDED WIDTH TO AUTOSIZE STUFF
		private int CalcWidth()
		{
			// Pixel width of the current frame pieces, used by AutoSize and by the alignment
			// offsets.
			return CalcMaxWidth(_numVisibleButtons, this.IsScrollbarVisible);
		}

		private void CalcButtonRectList()
		{
			int buttonOffsetX = 0;
			// Left or unrecognised alignment starts at 0. Right starts at the free space and
			// Center at half of it, e.g. 60 or 30 for width 240 with 180 needed.
			switch (_allignment)
			{
				case HorizontalAlignment.Left:
				{
					break;
				}
				case HorizontalAlignment.Right:
				{
					// Calculate Origin on AlignNew HorizontalAlignment.Right
					buttonOffsetX = Size.Width - CalcWidth();
					break;
				}
				case HorizontalAlignment.Center:
				{
					// Calculate Origin on AlignNew HorizontalAlignment.Center
					buttonOffsetX = (Size.Width - CalcWidth()) / 2;
					break;
				}
				default:
				{
					break;
				}
			} 

			// Unscrolled layout: one rectangle per item at y 0, each sized to its piece. The new
			// style leaves a 1-pixel gap after the left piece and after each middle piece.
			if (this.IsScrollbarVisible == false)
			{
				int buttonCount = this.NoOfButtons;
				this._toolbarButtonsRects = new Rectangle[buttonCount];

				
				for (int i=0; i<buttonCount; i++)
				{
					if (i == 0)	// First Button in Line uses left part
					{
						_toolbarButtonsRects[i] =
							new Rectangle(buttonOffsetX, 0, _imgButtonStandard_Left.Width, _imgButtonStandard_Left.Height);
						buttonOffsetX += _imgButtonStandard_Left.Width;
						if (CurrentStyleAssemblyName.IsNewStyle)
							buttonOffsetX++;
					}
					else if (i == buttonCount - 1) // Last Button in Line uses right part
					{
						_toolbarButtonsRects[i] =
							new Rectangle(buttonOffsetX, 0, _imgButtonStandard_Right.Width, _imgButtonStandard_Right.Height);
					}
					else // All Buttons from 2..n-1 use middle part
					{
						_toolbarButtonsRects[i] =
							new Rectangle(buttonOffsetX, 0, _imgButtonStandard_Middle.Width, _imgButtonStandard_Middle.Height);
						buttonOffsetX += _imgButtonStandard_Middle.Width;
						if (CurrentStyleAssemblyName.IsNewStyle)
							buttonOffsetX++;
					}
				}
			}
			else // if scrollbar is visible
			{
				int buttonCount = this._numVisibleButtons;
				// At least three rectangles are made, so both scroll ends and one slot exist even
				// when the width fits fewer.
				if (buttonCount < 3) buttonCount = 3;
				this._toolbarButtonsRects = new Rectangle[buttonCount];
				for (int i=0; i < buttonCount; i++)
				{
					if (i == 0) // First Button in Line uses left scroll part
					{
						_toolbarButtonsRects[i] =
							new Rectangle(buttonOffsetX, 0, _imgButtonStandard_LeftScroll.Width, _imgButtonStandard_LeftScroll.Height);
						buttonOffsetX += _imgButtonStandard_Left.Width; // NOT SCROLL!!
						if (CurrentStyleAssemblyName.IsNewStyle)
							buttonOffsetX++;
					}
					else if (i == buttonCount - 1) // Last Button in Line uses right scroll part
					{
						_toolbarButtonsRects[i] =
							new Rectangle(buttonOffsetX, 0, _imgButtonStandard_RightScroll.Width, _imgButtonStandard_RightScroll.Height);
					}
					else // All Buttons from 2..n-1 use middle part
					{
						_toolbarButtonsRects[i] =
							new Rectangle(buttonOffsetX, 0, _imgButtonStandard_Middle.Width, _imgButtonStandard_Middle.Height);
						buttonOffsetX += _imgButtonStandard_Middle.Width;
						if (CurrentStyleAssemblyName.IsNewStyle)
							buttonOffsetX++;
					}
				}
			}
		}

		/// <summary>
		/// Returns the index of the first rectangle that contains the point, or -1. Setting iCount
		/// to iMax ends the scan after a hit.
		/// </summary>
		private int FindSelectedRect(int iX, int iY)
		{
			// Create point found by XY
			Point pt = new Point(iX, iY);

			// Find the correct area, that this point belongs to
			int retIndex = -1;
			int iCount = 0;
			int iMax = 0;

			iMax = _toolbarButtonsRects.GetLength(0);
			
			for (iCount=0; iCount<iMax; iCount++)
			{
				if (_toolbarButtonsRects[iCount].Contains(pt))
				{
					retIndex = iCount;
					iCount = iMax; // break
					continue;
				}
			}

			return retIndex;
		}

		#region Properties
		// REMEMBER FOR SHOWING AND HIDING THE TOOLBAR - SO NONE WILL BE SELECTED BY DEFAULT!!! :-)


		[DefaultValue(false)]
		[EditorBrowsable(EditorBrowsableState.Always)]	// Makes AutoSize visible in Designer PropertyGrid
		public bool AutoSize
		{
			get { return _AutoSize; }
			set 
			{ 
				// Relayout resizes the control immediately, so the change applies without waiting
				// for a resize.
				_AutoSize = value; 
				RecalcLayout();
				Invalidate();
			}
		}

		[DefaultValue(false)]
		public bool AllowAllOff
		{
			get { return _allowAllOff; }
			set { _allowAllOff = value; }
		}

		[DefaultValue(HorizontalAlignment.Left)]
		public HorizontalAlignment ButtonAllignment
		{
			get { return _allignment; }
			set 
			{ 
				// Alignment changes only the start offset of the rectangles, or under AutoSize
				// which edge is kept.
				_allignment = value;
				RecalcLayout();
				Invalidate();
			}
		}

		public ToolbarItemCollection Items
		{
			get { return _ToolbarItems; }
			set 
			{
				// Replacing the collection triggers a relayout, because NoOfButtons and the paint
				// loop read its Count.
				_ToolbarItems = value; 
				RecalcLayout();
				Invalidate();
			}
		}

		public int NoOfButtons
		{
			get { return _ToolbarItems.Count; }
			set 
			{ 
				// Negative counts throw. Growing appends default ToolbarItem objects and shrinking
				// drops items from the end, so earlier items keep their settings.
				if (value < 0)
					throw new ArgumentOutOfRangeException("NoOfButtons");

				// Now do proper adding and removing until NoOfButtons>ButtonsCollectionItems
				while (_ToolbarItems.Count < value)
				{
					ToolbarItem item = new ToolbarItem();
					_ToolbarItems.Add(item);
				}
				while (_ToolbarItems.Count > value)
				{
					int lastItemIndex = _ToolbarItems.Count - 1;	// Lastindex of current collection = count - 1
					_ToolbarItems.RemoveAt(lastItemIndex);
				}

				RecalcLayout();
				Invalidate();
			}
		}

		[DefaultValue(-1)]
		public int SelectedButtonIndex
		{
			get 
			{
				if (_iSelectedRect == NoSelectedRect)
					return -1;
				// Turns the rectangle index back into an item index. E.g. when scrolling,
				// rectangle 1 at _firstVisibleButton 2 is item 2.
				int retVal = _iSelectedRect + _firstVisibleButton;
				if (IsScrollbarVisible == false)
				{
					// no decrementing of return val on right scrollbar visibility, because
					// iSelectedRect gives us back the absolute number and firstVisibleButton is always 0
					return retVal;
				}
				else
				{
					return retVal - 1;
				}
			}
			set 
			{
				if (value < -1 && value >= NoOfButtons)
					return;
				else
				{
					if (value == -1)
					{
						// Setting -1 clears both the selection and the pushed state, so no frame
						// draws as selected.
						_iSelectedRect = NoSelectedRect;
						_bPushed = false;
					}
					else
					{
						// The inverse of the getter: when scrolling, item 3 at _firstVisibleButton
						// 2 becomes rectangle 2. Selecting any item also marks the toolbar pushed,
						// so its frame draws selected.
						if (IsScrollbarVisible == false)
						{
							_iSelectedRect = value - _firstVisibleButton;
						}
						else
						{
							_iSelectedRect = value - _firstVisibleButton + 1;
						}
						_bPushed = true;
					}
				}
				this.Invalidate();
			}
		}

		public ImageList ToolbarImageList
		{
			// DrawImage draws no item images while this is null; setting it does not repaint the
			// control.
			get { return _ToolbarItemImageList; }
			set { _ToolbarItemImageList = value; }
		}

		public bool Enabled
		{
			get { return _bEnabled; }
			// Drawing and mouse code read _bEnabled directly. The setter does not invalidate, so
			// the look changes at the next paint.
			set { _bEnabled = value; }
		}

		public bool EnableRGBLine
		{
			get { return _bRGBLine; }
			set 
			{ 
				// A toolbar-wide switch; each item also needs its own EnableRGBLine set before
				// DrawRGBLine draws anything.
				_bRGBLine = value;
				this.Invalidate();
			}
		}

		public override Color BackColor
		{
			get { return base.BackColor; }
			set {
				base.BackColor = value;
				// The old brush is disposed before the new colour's brush replaces it.
				if (_backBrush != null)
					_backBrush.Dispose();
				_backBrush = new SolidBrush(value);
			}
		}

		/// <summary>
		/// Disable all mouse Events - Set to TRUE for example by a Progress Bar or something wich does not want
		/// to receive any mouse events.
		/// </summary>
		public bool DisableMouseEvents
		{
			// Write-only. OnMouseDown returns early while this is true, after checking the shared
			// counter.
			set {_DisableThisMouseEvents = value; }
		}

		#endregion Properties
	}
}
