using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Reflection;

namespace VelmeTro.WinCE.QVGACompactGUI
{
  public class BRAVOZA2TextLinesButton : BRAVOZAButtonBase
  {
    private string _sText2;
    public string Text2
    {
      get { return _sText2; }
      set { _sText2 = value; Invalidate(); }
    }
    public BRAVOZA2TextLinesButton()
    {
      _pushed = false;

      _brushCaptionWhite = new SolidBrush(Color.White);
      _ftCaption = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Regular);

      Assembly thisExe = System.Reflection.Assembly.GetExecutingAssembly();
      // Resource names use the style that is current at construction time, so changing IsNewStyle
      // later does not reload the images of existing buttons. GetManifestResourceStream returns
      // null for an unknown name, and the Bitmap constructor then throws.
      _image = _imgButtonStandard = new Bitmap(thisExe.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".2TextLinesButton_standard.png"));
      _imgButtonSelected = new Bitmap(thisExe.GetManifestResourceStream(VelmeTro.QVGACompactGUI.CurrentStyleAssemblyName.CurrentAssemblyName + ".2TextLinesButton_selected.png"));
      // The control takes the image size, so the offsets of _imgRect below are both 0.
      Size = new Size(_image.Width, _image.Height);

      // Initial background color.
      _backBrush = new SolidBrush(BackColor);

      if (_image != null)
      {
        int left = (Width - _image.Width) / 2;
        int top = (Height - _image.Height) / 2;
        _imgRect = new Rectangle(left, top, _image.Width, _image.Height);

        _imageAttr = new System.Drawing.Imaging.ImageAttributes();
        // Magenta pixels in the button images are drawn as transparent.
        _imageAttr.SetColorKey(BackgroundImageColor(_image), BackgroundImageColor(_image));
      }

    }

    /// <summary>
    /// Same as the base paint, but without the ImageList icon.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {

      if (m_bmpOffscreen == null)
      {
        m_bmpOffscreen = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
        _gxOff = Graphics.FromImage(m_bmpOffscreen);
      }

      _gxOff.FillRectangle(_backBrush, this.ClientRectangle);

      // first draw button
      DrawButton();
      // now draw text
      DrawText();

      e.Graphics.DrawImage(m_bmpOffscreen, 0, 0);
    }

    protected override void DrawText()
    {
      // Draw text 1
      DrawText1();
      // Draw text 2
      DrawText2();
    }

    private void DrawText1()
    {
      // If button doesn't contain any text to show, exit on this point.
      if (Text == "")
      {
        return;
      }

      // while blinking, do not draw text.
      if (_isBlinking && _blinkState)
      {
        return;
      }
     
      // Now, measure text to be shown and get size of it in pixels.
      SizeF stringSize = _gxOff.MeasureString(Text, _ftCaption);
      int iSpace = 9;
      // Calculate center of the _imgRect rectangle. Also switch fromn integer to float.
      float fltX, fltY;
      // Without Text2, the single line is centred like on the base button.
      if (string.IsNullOrEmpty(_sText2))
      {
        fltX = ((float)(_imgRect.Width - stringSize.Width) / 2);
        fltY = ((float)(_imgRect.Height - stringSize.Height) / 2);
      }
      else
      {
        fltX = ((float)(_imgRect.Width - stringSize.Width) / 2);
        // The first line ends just above the middle. The addition is divided as integers before
        // the cast, e.g. height 40 and text height 20 give (40+9)/2 = 24, minus 20, so y is 4.
        fltY = ((float)((_imgRect.Height + iSpace) / 2) - stringSize.Height);
      }
      // Finally draw text.
      _gxOff.DrawString(Text, _ftCaption, _brushCaptionWhite, fltX, fltY);
    }

    private void DrawText2()
    {
      // If button doesn't contain any text to show, exit on this point.
      if (string.IsNullOrEmpty(_sText2))
      {
        // Text2 is drawn even when Text is empty, and it always goes to the lower position.
        return;
      }

      // while blinking, do not draw text.
      if (_isBlinking && _blinkState)
      {
        return;
      }

      // Now, measure text to be shown and get size of it in pixels.
      int iSpace = 5;
      SizeF stringSize = _gxOff.MeasureString(((string)(_sText2)), _ftCaption);
      // Calculate center of the _imgRect rectangle. Also switch fromn integer to float.
      float fltX = ((float)(_imgRect.Width - stringSize.Width) / 2);
      // The second line starts near the middle, e.g. height 40 gives (40+5)/2 - 2 = 20,
      // independent of the text height.
      float fltY = ((float)((_imgRect.Height + iSpace) / 2) - 2);
      // Finally draw text.
      _gxOff.DrawString(_sText2, _ftCaption, _brushCaptionWhite, fltX, fltY);
    }
  }
}
