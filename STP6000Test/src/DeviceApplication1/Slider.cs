using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DeviceApplication1
{
    /// <summary>
    /// Class-Slider, simple user control
    /// </summary>
    public class Slider : System.Windows.Forms.Control
    {
        private Graphics _gxOff;	// offscreen surface.
        private Bitmap _offscreenBitmap;
        int _Min;
        int _Max;
        int _PositionSlidebar;
        private System.ComponentModel.IContainer components = null;
        Pen _penBlack = new Pen(Color.Black);
        Pen _penGray = new Pen(Color.Gray);
        System.Drawing.Brush _brushWhite = new SolidBrush(Color.White);
        System.Drawing.Brush _brushBlack = new SolidBrush(Color.Black);
        System.Drawing.Brush _brushGrayLight = new SolidBrush(Color.LightGray);


        /// <summary>
        /// Constructor
        /// </summary>
        /// <returns>void</returns>
        public Slider()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Constructor overload for container
        /// </summary>
        /// <returns>void</returns>
        public Slider(System.ComponentModel.IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            InitializeComponent();
        }

        /// <summary>
        /// Property - get set minimum value
        /// </summary>
        /// <returns>int</returns>
        [System.ComponentModel.DefaultValue(0)]
        public int Minimum 
        {
            // DefaultValue only informs the designer; the fields start at 0. Set Minimum and
            // Maximum to different values before the first paint.
            get { return _Min; }
            set { _Min = value;  }
        }

        /// <summary>
        /// Property - get set maximum value
        /// </summary>
        /// <returns>int</returns>
        [System.ComponentModel.DefaultValue(0)]
        public int Maximum 
        {
            get { return _Max; }
            set { _Max = value; }
        }

        /// <summary>
        /// Property - get set current value
        /// </summary>
        /// <returns>int</returns>
        public int Value
        {
            // Setting the value does not repaint; call Invalidate to show the new position.
            set { _PositionSlidebar = value; }
            get { return _PositionSlidebar; }
        }

        /// <summary>
        /// Event handler control onpaint
        /// </summary>
        /// <returns>void</returns>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // The bitmap is created at the first paint and recreated whenever the client size
            // changes.
            if ( _offscreenBitmap == null || _offscreenBitmap.Width != ClientSize.Width || _offscreenBitmap.Height != ClientSize.Height)
            {
                if (_gxOff != null) _gxOff.Dispose();
                if (_offscreenBitmap != null) _offscreenBitmap.Dispose();
                _offscreenBitmap = new System.Drawing.Bitmap(ClientSize.Width, ClientSize.Height);
                _gxOff = Graphics.FromImage(_offscreenBitmap);
            }
      
            _gxOff.DrawRectangle(_penBlack, ClientRectangle);
            _gxOff.FillRectangle(_brushWhite, ClientRectangle);
            // A rectangle of width w covers w+1 pixels, so Width-1 and Height-1 keep the right and
            // bottom edges inside the bitmap.
            _gxOff.DrawRectangle(_penBlack, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);

	        // Calc coords and slider pos
            Size size = ClientSize;
             //(f - min / (max - min) * width
	        float distPerDigit = (float)(size.Width-6) / (float)(_Max - _Min);
            // Example: Width 106, Minimum 0, Maximum 100 gives 1.0 pixel per unit; Value 50 gives
            // pos 50, so the thumb is filled from x 52 and outlined from x 51. The 6 pixels and
            // the +3 offset leave room for the thumb at both ends. Values outside the range are
            // not clamped and place the thumb off the track.
            float pos = (int)((_PositionSlidebar - _Min) * distPerDigit);

	        //slider
	        _gxOff.FillRectangle(_brushGrayLight, (int)(pos-1)+3, 2, 2, ClientSize.Height-4);
	        _gxOff.DrawRectangle(_penGray, (int)(pos-2)+3, 1, 3, ClientSize.Height-3);
	
	        // The finished image is copied in a single call, and OnPaintBackground does not erase
	        // first, which keeps the control from flickering.
	        e.Graphics.DrawImage(_offscreenBitmap, 0, 0);
        }

        /// <summary>
        /// Event handler control onpaintbackground
        /// </summary>
        /// <returns>void</returns>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
        }

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (_gxOff != null) { _gxOff.Dispose(); _gxOff = null; }
                if (_offscreenBitmap != null) { _offscreenBitmap.Dispose(); _offscreenBitmap = null; }
                _penBlack.Dispose();
                _penGray.Dispose();
                _brushWhite.Dispose();
                _brushBlack.Dispose();
                _brushGrayLight.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initialization of the form
        /// </summary>
        /// <returns>void</returns>
        #region Component_Designer_generated_code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
