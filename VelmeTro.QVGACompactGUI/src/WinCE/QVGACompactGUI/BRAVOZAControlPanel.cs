/*
 * Draws a framed panel with rounded corners and a horizontal row of fixed-size buttons, each
 * showing an image from an image list and a caption, and tracks one selected button that the user
 * picks by pressing on it. Property setters and OnResize call RecalcLayout, which drops the
 * offscreen bitmap, may move the control's bounds, and rebuilds the button rectangles. OnPaint
 * then recreates the bitmap, draws the panel, button backgrounds, images and captions into it, and
 * copies it to the screen in one step. Painting and hit testing share the button rectangles array,
 * so it must be rebuilt whenever the button count or size changes.
 */
namespace VelmeTro.WinCE.QVGACompactGUI
{
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel;
using System.Reflection;
using VelmeTro.QVGACompactGUI;


public class BRAVOZAControlPanel : UIControl
{
    /// <summary>
    /// AutoSize changes the control's bounds only when ButtonAllignment is Right; see RecalcLayout.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Always), DefaultValue(false)]
    public bool AutoSize
    {
        get { return _AutoSize; }
        set
        {
            _AutoSize = value;
            RecalcLayout();
            Invalidate();
        }
    }
    /// <summary>
    /// When true, pressing the already selected button clears the selection so no button is
    /// selected; when false that button stays selected.
    /// </summary>
    [DefaultValue(false)]
    public bool AllowAllOff
    {
        get { return _allowAllOff; }
        set
        {
            _allowAllOff = value;
        }
    }
    [DefaultValue( HorizontalAlignment.Left )]
    public HorizontalAlignment ButtonAllignment
    {
        get { return _allignment; }
        set
        {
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
            _ToolbarItems = value;
            RecalcLayout();
            Invalidate();
        }
    }
    public bool LargeRoundings
    {
        get { return _bLargeRoundings; }
        set
        {
            _bLargeRoundings = value;
            Invalidate();
        }
    }
    public int NoOfButtons
    {
        get { return _ToolbarItems.Count; }
        // Grows the list by appending default items and shrinks it by removing from the end, so
        // items below the new count keep their settings; a negative count throws before anything
        // changes.
        set
        {
            if ( value < 0 )
                throw new ArgumentOutOfRangeException("NoOfButtons");

            while( _ToolbarItems.Count < value )
            {
                ToolbarItem item = new ToolbarItem();
                _ToolbarItems.Add(item);
            }

            while( _ToolbarItems.Count > value )
            {
                int nTmp = _ToolbarItems.Count - 1;
                _ToolbarItems.RemoveAt(nTmp);
            }

            RecalcLayout();
            Invalidate();
        }
    }
    /// <summary>
    /// The getter adds _firstVisibleButton to the rectangle index, so it returns -1 with nothing
    /// selected only while that offset is zero. The setter silently ignores values below -1 or at
    /// or above NoOfButtons, and stores the rest relative to _firstVisibleButton, which is the
    /// index DrawImage and OnMouseDown compare against.
    /// </summary>
    [DefaultValue(-1)]
    // Zero based index of selected button
    public int SelectedButtonIndex
    { 
        get
        {
            int nTmp = _iSelectedRect + _firstVisibleButton;
            return nTmp;
        }
        set
        {
            if ( value < -1 || value >= NoOfButtons)
                return;

            if (value == -1)
            {
                _iSelectedRect = -1;
            }
            else
            {
                _iSelectedRect = value - _firstVisibleButton;
            }
            Invalidate();
        }
    }

    /// <summary>
    /// Null is accepted; DrawImage then draws no images and only captions appear.
    /// </summary>
    public ImageList ToolbarImageList
    {
        get{ return _ToolbarItemImageList;}
        set{ _ToolbarItemImageList = value;}
    }


    /// <summary>
    /// Affects only this control's own drawing and mouse handling; setting it does not invalidate,
    /// so the look changes on the next repaint.
    /// </summary>
    public bool Enabled
    {
        get {return _bEnabled;}
        set{_bEnabled = value;}
    }
    private bool _bEnabled = true;

    public override Color BackColor 
    {
        get { return base.BackColor; }
        set 
        {
            // Replaces the fill brush used for the whole background and each button, disposing the
            // previous one first.
            base.BackColor = value;
            if (_backBrush != null)
                _backBrush.Dispose();
            _backBrush = new SolidBrush(value);
        }
    }
    /// <summary>
    /// Initial background colour for _backBrush, picked once from the current style.
    /// </summary>
    private static Color _backColor = CurrentStyleAssemblyName.IsNewStyle ? Color.White : CurrentStyleAssemblyName.PanelBackColor;
    
    private bool _AutoSize;
    private bool _bInLayout;

    private int _firstVisibleButton;
    private bool _allowAllOff;
    /// <summary>
    /// Size of every button; only Width and Height are used, by layout, CalcMaxWidth and centring.
    /// </summary>
    private Rectangle _buttonSize = new Rectangle(0,0,56,68);
    private HorizontalAlignment _allignment;
    private Bitmap _offscreenBitmap;
    private Rectangle[] _toolbarButtonsRects;
    private int _numVisibleButtons;
    private Font _ftCaption;
    private Brush _brushCaptionStandard;
    private Brush _brushCaptionDisabled;
    private Graphics _gxOff;

    /// <summary>
    /// Index into _toolbarButtonsRects of the selected button, or -1 for none.
    /// </summary>
    private int _iSelectedRect = -1;

    private ImageAttributes _imageAttr = new ImageAttributes();

    private ToolbarItemCollection _ToolbarItems = new ToolbarItemCollection(3);
    private ImageList _ToolbarItemImageList = new ImageList();

    private Pen _RGBPenWhite = new Pen(Color.White, 4);
    private Pen _BlackPen = new Pen(Color.Black, 4);

    private Brush _backBrush = new SolidBrush(_backColor);

    private bool _bLargeRoundings = true;

    /// <summary>
    /// Per-instance switch, checked in OnMouseDown next to the class-wide
    /// UIControl._DisableMouseEvents counter.
    /// </summary>
    private bool _DisableThisMouseEvents;
    public bool DisableMouseEvents
    {
        set { _DisableThisMouseEvents = value; }
    }
    private Bitmap _imgCorner1;
    private Bitmap _imgCorner2;
    private Bitmap _imgCorner3;
    private Bitmap _imgCorner4;
    /// <summary>
    /// Frame rectangle one pixel narrower and shorter than the client area so DrawRectangle's right
    /// and bottom edges stay inside the control.
    /// </summary>
    private Rectangle _rcBlackFrame;

    // construction
    public BRAVOZAControlPanel()
    {
        _brushCaptionStandard = new SolidBrush(Color.White);
        _brushCaptionDisabled = new SolidBrush(Color.LightGray);
        _ftCaption = new Font(FontFamily.GenericSansSerif,8, System.Drawing.FontStyle.Regular);

        Assembly assembly = Assembly.GetExecutingAssembly();

        _backBrush = new SolidBrush(this.BackColor);
        // Corner images come from embedded resources whose names are prefixed with the current
        // style assembly name; DrawPanel uses them when LargeRoundings is true.
        _imgCorner1 = new Bitmap(assembly.GetManifestResourceStream( CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner1_White.png"));
        _imgCorner2 = new Bitmap(assembly.GetManifestResourceStream( CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner2_White.png"));
        _imgCorner3 = new Bitmap(assembly.GetManifestResourceStream( CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner3_White.png"));
        _imgCorner4 = new Bitmap(assembly.GetManifestResourceStream( CurrentStyleAssemblyName.CurrentAssemblyName + ".PanelCorner4_White.png"));
        _rcBlackFrame = new Rectangle(ClientRectangle.Left,ClientRectangle.Top,ClientRectangle.Width-1,ClientRectangle.Height-1);
        
        // Builds _toolbarButtonsRects here so OnPaint and FindSelectedRect never see it null.
        RecalcLayout();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        // Catches item count changes made directly on the Items collection, which do not go
        // through a setter.
        if (_toolbarButtonsRects.Length != NoOfButtons)
            RecalcLayout();
        // RecalcLayout disposes and nulls the bitmap, so after a resize or layout change a new one
        // is made at the current client size.
        if (_offscreenBitmap ==null)
        {
            _offscreenBitmap = new Bitmap(ClientSize.Width,ClientSize.Height);
            _gxOff= Graphics.FromImage(_offscreenBitmap);
        }

        _gxOff.FillRectangle(_backBrush, ClientRectangle);
        
        DrawPanel();
        
        DrawButtons();

        // Images are drawn before captions, so a caption lies on top of its image where they
        // overlap.
        for ( int i=0; i < NoOfButtons;i++)
        {
            if (i < _ToolbarItems.Count)
            {
                DrawImage(i);
                DrawText(i);
            }
        }
        

        // Copying the finished bitmap in one call, together with the empty OnPaintBackground,
        // avoids flicker.
        e.Graphics.DrawImage(_offscreenBitmap,0,0);
    }
	private void DrawPanel()
	{
		_gxOff.FillRectangle(_backBrush, ClientRectangle);
		_gxOff.DrawRectangle(_BlackPen,_rcBlackFrame);
		int nSize = 0;
		nSize = _imgCorner1.Width;
		// With small roundings, short white 4-pixel strokes are drawn over each corner of the
		// frame, no corner images are used and the method returns early.
		if (!_bLargeRoundings)
		{
			_gxOff.DrawLine(_RGBPenWhite,ClientRectangle.Left,  ClientRectangle.Top,ClientRectangle.Left+1,ClientRectangle.Top);
			_gxOff.DrawLine(_RGBPenWhite,ClientRectangle.Left,ClientRectangle.Top,ClientRectangle.Left,ClientRectangle.Top+1);
			_gxOff.DrawLine(_RGBPenWhite,ClientRectangle.Right-2,ClientRectangle.Top,ClientRectangle.Right,ClientRectangle.Top);
			_gxOff.DrawLine(_RGBPenWhite,ClientRectangle.Right-1,ClientRectangle.Top,ClientRectangle.Right-1,ClientRectangle.Top+1);
			_gxOff.DrawLine(_RGBPenWhite,ClientRectangle.Right-2,ClientRectangle.Bottom-1,ClientRectangle.Right,ClientRectangle.Bottom-1);
			_gxOff.DrawLine(_RGBPenWhite,ClientRectangle.Right-1,ClientRectangle.Bottom,ClientRectangle.Right-1,ClientRectangle.Bottom-2);
			_gxOff.DrawLine(_RGBPenWhite,ClientRectangle.Left,ClientRectangle.Bottom-1,ClientRectangle.Left+1,ClientRectangle.Bottom-1);
			_gxOff.DrawLine(_RGBPenWhite,ClientRectangle.Left,ClientRectangle.Bottom-1,ClientRectangle.Left,ClientRectangle.Bottom-2);
			return;
		}

		// Each corner image is scaled into a square whose side is the width of the first corner
		// image: 1 top-left, 2 top-right, 3 bottom-right, 4 bottom-left.
		Rectangle rcDest = ClientRectangle;
		rcDest = new Rectangle(rcDest.Left,ClientRectangle.Top,nSize,nSize);
		_gxOff.DrawImage(_imgCorner1,rcDest,new Rectangle(0,0,_imgCorner1.Width,_imgCorner1.Height),GraphicsUnit.Pixel);

		rcDest = ClientRectangle;
		rcDest = new Rectangle(rcDest.Right-nSize,ClientRectangle.Top,nSize,nSize);
		_gxOff.DrawImage(_imgCorner2,rcDest,new Rectangle(0,0,_imgCorner2.Width,_imgCorner2.Height),GraphicsUnit.Pixel);

		rcDest = ClientRectangle;
		rcDest = new Rectangle(rcDest.Right-nSize,ClientRectangle.Bottom-nSize,nSize,nSize);
		_gxOff.DrawImage(_imgCorner3,rcDest,new Rectangle(0,0,_imgCorner3.Width,_imgCorner3.Height),GraphicsUnit.Pixel);

		rcDest = ClientRectangle;
		rcDest = new Rectangle(rcDest.Left,ClientRectangle.Bottom-nSize,nSize,nSize);
		_gxOff.DrawImage(_imgCorner4,rcDest,new Rectangle(0,0,_imgCorner4.Width,_imgCorner4.Height),GraphicsUnit.Pixel);
	}
    private void DrawButtons()
    {
        // Clears each button rectangle to the background colour over the already drawn panel.
        if (_numVisibleButtons > 0)
        {
            int r = this.NoOfButtons;
            
            for (int i = 0; i < r; i++)
            {
                Rectangle rcButton = _toolbarButtonsRects[i];
                _gxOff.FillRectangle(_backBrush, rcButton);
            }
        }
    }

    private void DrawText(int buttonIndex)
    {
        string strText = _ToolbarItems[buttonIndex].Text;
        if (strText.Length == 0)
            return;
        
        SizeF sizef = _gxOff.MeasureString(strText,_ftCaption);
        // Centres the caption; the first button shifts 2 pixels right and the last 2 pixels left,
        // which cancel out for a single button. Example: width 56 and text 30 wide give (56 - 30)
        // / 2 = 13, or 15 for the first button.
        float width = (_toolbarButtonsRects[buttonIndex].Width - sizef.Width) / 2;
        if (buttonIndex == 0)
            width += 2;
        if (buttonIndex == NoOfButtons - 1)
            width -= 2;

        float height = (_toolbarButtonsRects[buttonIndex].Height - sizef.Height)/2;

        if (_bEnabled)
            _gxOff.DrawString(strText,_ftCaption,_brushCaptionStandard,_toolbarButtonsRects[buttonIndex].Left + width,_toolbarButtonsRects[buttonIndex].Top + height);
        else
            _gxOff.DrawString(strText,_ftCaption,_brushCaptionDisabled,_toolbarButtonsRects[buttonIndex].Left + width,_toolbarButtonsRects[buttonIndex].Top + height);
    }

    private void DrawImage(int buttonIndex)
    {
        if (_ToolbarItemImageList == null)
            return;

        ToolbarItem item = _ToolbarItems[buttonIndex];
        
        int nImageIndex;
            
        int nSelectedButtonIndex = _iSelectedRect;

        // Disabled uses ImageIndexDisabled, the selected button uses ImageIndexSelected, others
        // ImageIndex; the first two fall back to ImageIndex when set to -1. A final index below
        // zero draws nothing.
        if (!_bEnabled)
        {
            nImageIndex = item.ImageIndexDisabled;
            if (nImageIndex == -1 && item.ImageIndex != -1)
                nImageIndex = item.ImageIndex; 
        }
        else if (nSelectedButtonIndex != buttonIndex)
        {
            nImageIndex = item.ImageIndex;
        }
        else		// Selection
        {
            nImageIndex = item.ImageIndexSelected;
            if (nImageIndex == -1 && item.ImageIndex != -1)
                nImageIndex = item.ImageIndex; 
        }

        if (nImageIndex < 0)
            return;

        // Same centring and 2-pixel edge nudge as DrawText, in whole pixels: a 32 by 32 image in a
        // 56 by 68 button lands 12 pixels right and 18 down from the button corner.
        int width = (_toolbarButtonsRects[buttonIndex].Width - _ToolbarItemImageList.Images[nImageIndex].Width) / 2;

        if (buttonIndex == 0)
            width += 2;
        if (buttonIndex == NoOfButtons - 1)
            width -= 2;

        int height = (_toolbarButtonsRects[buttonIndex].Height - _ToolbarItemImageList.Images[nImageIndex].Height) / 2;

        Rectangle rcDestination = new Rectangle(_toolbarButtonsRects[buttonIndex].Left + width, _toolbarButtonsRects[buttonIndex].Top + height,_ToolbarItemImageList.Images[nImageIndex].Width,_ToolbarItemImageList.Images[nImageIndex].Height);

        // Both ends of the colour key are the same colour, so exactly the magenta from
        // BackgroundImageColor becomes transparent.
        _imageAttr.SetColorKey(BackgroundImageColor(_ToolbarItemImageList.Images[nImageIndex]), BackgroundImageColor(_ToolbarItemImageList.Images[nImageIndex]));
        
        _gxOff.DrawImage(_ToolbarItemImageList.Images[nImageIndex],rcDestination,0,0,_ToolbarItemImageList.Images[nImageIndex].Width,_ToolbarItemImageList.Images[nImageIndex].Height,GraphicsUnit.Pixel,_imageAttr);
    }
    /// <summary>
    /// Left empty because OnPaint fills the whole area itself; erasing first would cause flicker.
    /// </summary>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }
     /// <summary>
     /// Empty so an ordinary click does not raise Click; OnMouseDown raises it only when a button
     /// is hit.
     /// </summary>
     protected override void OnClick(EventArgs e)
    {      
        
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
        // Presses are ignored while the class-wide counter is positive, this instance's switch is
        // on, or the control is disabled.
        if(UIControl._DisableMouseEvents > 0)
            return;

        if (_DisableThisMouseEvents)
            return;

        if (_bEnabled == false)
            return;

        int iSelectedRect = FindSelectedRect(e.X, e.Y);
        // Pressing a new button selects it; pressing the selected one clears it only with
        // AllowAllOff, otherwise nothing changes. In every hit case MouseDown and Click are
        // raised; a press outside all buttons raises neither.
        if (iSelectedRect >= 0)
        {
            if (iSelectedRect != _iSelectedRect)
            {
                _iSelectedRect = iSelectedRect;
                Invalidate();
            }
            else if (_allowAllOff)
            {
                _iSelectedRect = -1;
                Invalidate();
            }
            base.OnMouseDown(e);
            base.OnClick(e);
        }
    }

    private int CalcMaxWidth(int numberOfButtons)
    {
        // Zero buttons give 0, two give two button widths (112), and any other count gives three
        // widths (168), one and more than three included.
        if (numberOfButtons == 0)
            return 0;

        if (numberOfButtons == 2)
            return _buttonSize.Width + (_buttonSize.Width);
        else
            return _buttonSize.Width + (_buttonSize.Width) + (_buttonSize.Width);
    }

    protected override void OnResize(System.EventArgs e)
    {
        _rcBlackFrame = new Rectangle(ClientRectangle.Left,ClientRectangle.Top,ClientRectangle.Width-1,ClientRectangle.Height-1);
        
        // Skips relayout while RecalcLayout itself is assigning Bounds, which would otherwise
        // recurse.
        if (_AutoSize && _bInLayout)
            return; 

        RecalcLayout();
    }

    private Color BackgroundImageColor(Image image)
    {
        // Returns magenta for every image; the argument is not used.
        return Color.FromArgb(0xff,0,0xff);
    }

    private void RecalcLayout()
    {
        // The offscreen bitmap and its Graphics are disposed so OnPaint creates them again at the
        // new size.
        if (_offscreenBitmap != null)
        {
            _offscreenBitmap.Dispose();
            _offscreenBitmap = null;
            if (_gxOff != null)
                _gxOff.Dispose();
        }
        _numVisibleButtons = NoOfButtons;

        // With AutoSize and right alignment the right edge stays fixed and the control grows or
        // shrinks to the left; _bInLayout tells OnResize to skip the nested layout. Other
        // alignments keep the bounds.
        if (_AutoSize == true)
        {
            Rectangle rctTmp = Bounds;
            int nWidth = CalcWidth();
            if (_allignment == HorizontalAlignment.Right)
            {
                _bInLayout = true;
                Bounds = new Rectangle(rctTmp.Right - nWidth, rctTmp.Y, nWidth, rctTmp.Height);
                _bInLayout = false;
            }
        }

        CalcButtonRectList();
    }

    private int CalcWidth()
    {
        return CalcMaxWidth(_numVisibleButtons);
    }

    private void CalcButtonRectList()
    {
        // Buttons sit side by side and end half a button width short of the right edge, each
        // centred vertically. Example: width 240 and 3 buttons give 240 - 56 * 3.5 = 44, so
        // buttons start at 44, 100 and 156, the last ending at 212. A narrow control gives a
        // negative start, and buttons begin past the left edge.
        int xLeftPos = (int)(Width - (_buttonSize.Width *  (NoOfButtons + 0.5)));
        int numRect =  NoOfButtons;
        _toolbarButtonsRects = new Rectangle[numRect];

        for (int i = 0; i < numRect; i++)
        {
            _toolbarButtonsRects[i] = new Rectangle(xLeftPos, Height / 2 - _buttonSize.Height / 2,
                _buttonSize.Width, _buttonSize.Height);
            xLeftPos += _buttonSize.Width;   
        }
    }

    /// <summary>
    /// Returns the index of the first button rectangle containing the point, or -1; setting the
    /// counter to the length ends the loop at the first match.
    /// </summary>
    private int FindSelectedRect(int iX, int iY)
    {
        Point pTmp = new Point(iX, iY);
        int nSelectedRect = -1; 

        int nwTmp = 0;
        int nhTmp = 0;
        // Get bounds for _toolbarButtonsRects
        nhTmp = _toolbarButtonsRects.GetLength(0);
        for (nwTmp = 0; nwTmp < nhTmp; nwTmp++)
        {
            if (_toolbarButtonsRects[nwTmp].Contains(pTmp))
            {
                nSelectedRect = nwTmp;
                nwTmp = nhTmp;
            }
        }
        return nSelectedRect;
    }
}
}
