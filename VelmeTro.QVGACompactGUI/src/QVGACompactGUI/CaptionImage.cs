/*
 * Holds a standard image with optional disabled and selected variants; each variant falls back to
 * the standard image while unset.
 */
using System.Drawing;

namespace VelmeTro.QVGACompactGUI
{
  public class CaptionImage
  {
    private Image _DisabledImage;
    public Image DisabledImage
    {
      // Assigning null restores this fallback to StandardImage.
      get { return (_DisabledImage == null ) ? _StandardImage : _DisabledImage;  }
      set { _DisabledImage = value; }
    }

    private Image _SelectedImage;
    public Image SelectedImage
    {
      get { return (_SelectedImage == null ) ? _StandardImage : _SelectedImage; }
      set { _SelectedImage = value;  }
    }

    private Image _StandardImage;
    public Image StandardImage
    {
      get { return _StandardImage; }
      set { _StandardImage = value;  }
    }
  }
}
