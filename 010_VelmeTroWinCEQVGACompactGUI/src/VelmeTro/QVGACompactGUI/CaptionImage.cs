/*
 * Holds standard, selected and disabled caption images; selected and disabled fall back to the
 * standard image until they are set.
 */
using System.Drawing;


namespace VelmeTro.QVGACompactGUI
{
    public class CaptionImage
    {

        public System.Drawing.Image DisabledImage
        {
            // Returns null only when neither this image nor the standard image is set.
            get { return _DisabledImage ?? _StandardImage; }
            set { _DisabledImage = value; }
        }

        public System.Drawing.Image SelectedImage
        {
            get { return _SelectedImage ?? _StandardImage; }
            set { _SelectedImage = value; }
        }

        public System.Drawing.Image StandardImage
        {
            get { return _StandardImage; }
            set { _StandardImage = value; }
        }

        private System.Drawing.Image _DisabledImage = null;
        private System.Drawing.Image _SelectedImage = null;
        private System.Drawing.Image _StandardImage = null;

    }
}
