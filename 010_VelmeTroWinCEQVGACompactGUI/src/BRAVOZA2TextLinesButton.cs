/*
 * Draws a button from two embedded bitmaps, standard and selected. It can show one caption
 * centered, or two centered lines placed one above and one below the image's vertical middle. The
 * constructor loads the bitmaps, sizes the control to them, and fills the shared drawing fields
 * the base class paints with. OnPaint then fills the off-screen bitmap, lets the base DrawButton
 * pick and draw the state face, and uses the overridden DrawText to place both lines. Pressing,
 * blinking and enabling come from BRAVOZAButtonBase unchanged.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Reflection;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    public class BRAVOZA2TextLinesButton : BRAVOZAButtonBase
    {
        public BRAVOZA2TextLinesButton()
            : base()
        {
            _pushed = false;

            _brushCaptionWhite = new SolidBrush( Color.White );
            _ftCaption = new Font( FontFamily.GenericSansSerif, 9, FontStyle.Regular );

            Assembly curAssm = Assembly.GetExecutingAssembly();
            // _image starts as the standard bitmap so the size and the centering rectangle below
            // can be computed before any paint; DrawButton reassigns it per state later.
            _image = _imgButtonStandard = new Bitmap( curAssm.GetManifestResourceStream(
                                    "VelmeTro.QVGACompactGUI.Res.2TextLinesButton_standard.bmp" ) );
            _imgButtonSelected = new Bitmap( curAssm.GetManifestResourceStream(
                                    "VelmeTro.QVGACompactGUI.Res.2TextLinesButton_selected.bmp" ) );

            Size = new Size( _image.Width, _image.Height );

            _backBrush = new SolidBrush( this.BackColor );

            if ( _image != null )
            {
                // center image an text inside button
                Int32 x = (this.Width - _image.Width) / 2;
                Int32 y = (this.Height - _image.Height) / 2;
                // With Size taken from the same image, x and y come out as 0, so _imgRect covers
                // the whole control; the text positions below are measured inside it.
                _imgRect = new Rectangle( x, y, _image.Width, _image.Height );

                _imageAttr = new ImageAttributes();
                // Pixels of the color BackgroundImageColor returns are keyed out, so the filled
                // background shows through them.
                _imageAttr.SetColorKey( BackgroundImageColor( _image ), BackgroundImageColor( _image ) );
            }

        }

        protected override void OnPaint( PaintEventArgs e )
        {
            // allow for resizing of control dimensions
            if ( m_bmpOffscreen == null )
            {
                // The off-screen bitmap is made once, at the size of the first paint, and reused
                // afterwards, unlike the base OnPaint, which rebuilds it when the size changes.
                m_bmpOffscreen = new Bitmap( ClientSize.Width, ClientSize.Height );
                _gxOff = Graphics.FromImage( m_bmpOffscreen );
            }

            // draw background
            _gxOff.FillRectangle( _backBrush, ClientRectangle );

            // draw button image
            DrawButton();
            DrawText();

            e.Graphics.DrawImage( m_bmpOffscreen, 0, 0 );
        }


        /// <summary>
        /// this control can display two text lilnes to save screen space. 
        /// The text1 will be displayed in the upper and text2 in the lower line.
        /// </summary>
        private String _sText2;
        public String Text2
        {
            get { return _sText2; }
            set
            {
                _sText2 = value;
                // Repaints so the caption switches between the one-line and the two-line layout.
                Invalidate();
            }
        }

        /// <summary>
        /// draw both text lines.
        /// </summary>
        protected override void DrawText()
        {
            DrawText1();
            DrawText2();
        }

        private void DrawText1()
        {
            if ( this.Text == "" ) return;
            if ( _isBlinking && _blinkState ) return;

            SizeF szWText1 = _gxOff.MeasureString( Text, _ftCaption );
            float xText = 0;
            float yText = 0;
            if ( String.IsNullOrEmpty( _sText2 ) )
            {
                xText = (_imgRect.Width - szWText1.Width) / 2;
                yText = (_imgRect.Height - szWText1.Height) / 2;
            }
            else
            {
                xText = (_imgRect.Width - szWText1.Width) / 2;
                // Two-line case: the first line ends at the vertical middle. For a 40-pixel image
                // and a 14-pixel text height, yText = 40/2 - 14 = 6, with integer division on the
                // height.
                yText = ((_imgRect.Height / 2) - szWText1.Height);
            }

            _gxOff.DrawString( Text, _ftCaption, _brushCaptionWhite, xText, yText );
        }

        private void DrawText2()
        {
            if ( String.IsNullOrEmpty( _sText2 ) ) return;
            if ( _isBlinking && _blinkState ) return;

            SizeF szWText2 = _gxOff.MeasureString( _sText2, _ftCaption );
            float xText = (_imgRect.Width - szWText2.Width) / 2;
            // The second line starts 2 pixels above the middle, so with a 40-pixel image it starts
            // at y = 18; like the first line, it is skipped while the blink phase is on.
            float yText = (_imgRect.Height / 2) - 2;
            _gxOff.DrawString( _sText2, _ftCaption, _brushCaptionWhite, xText, yText );
        }
    }
}
