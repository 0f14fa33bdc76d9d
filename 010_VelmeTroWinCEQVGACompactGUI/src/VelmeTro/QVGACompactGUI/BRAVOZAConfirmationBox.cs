/*
 * A confirmation form with a caption, a message and OK/Cancel buttons drawn over an embedded
 * bitmap. The designer code builds the controls first. The constructor then loads the bitmap,
 * centers its rectangle in a 320 by 240 form, and moves the labels and buttons relative to it, so
 * CreateLabels must run after both. Pressing either button sets DialogResult and closes the form.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;

namespace VelmeTro.QVGACompactGUI
{
    /// <summary>
    /// Summary description for BRAVOZAConfirmationBox.
    /// </summary>
    public class BRAVOZAConfirmationBox : System.Windows.Forms.Form
    {
        private System.Drawing.Bitmap _imgBackground;
        private Color _BackColor = System.Drawing.Color.FromArgb( 165, 166, 161 );
        private System.Drawing.Imaging.ImageAttributes _imageAttr;

        private System.Drawing.Rectangle _rcMsgBox;

        private System.ComponentModel.IContainer components;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton OKButton;
        private VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton CancelButton1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;



        public BRAVOZAConfirmationBox(String caption, String label)
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            Assembly curAssm = Assembly.GetExecutingAssembly();
            _imgBackground = new System.Drawing.Bitmap
                ( curAssm.GetManifestResourceStream( "VelmeTro.QVGACompactGUI.Res.MsgBox_Medium.bmp" ) );

            // This size overrides the designer's 260 by 110 client size, and the bitmap is
            // centered within it.
            this.Size = new Size( 320, 240 );

            Int32 x = (this.Size.Width - _imgBackground.Width) / 2;
            Int32 y = (this.Size.Height - _imgBackground.Height) / 2;
            _rcMsgBox = new Rectangle( x, y, _imgBackground.Width, _imgBackground.Height );

            _imageAttr = new ImageAttributes();
            // The color of the bitmap's top-left pixel becomes transparent when the background is
            // drawn.
            _imageAttr.SetColorKey( BackgroundImageColor( _imgBackground, 0, 0 ),
                                  BackgroundImageColor( _imgBackground, 0, 0 ) );

            CreateLabels( caption, label );
        }

        private void CreateLabels( String caption, String label )
        {
            label2.Text = label;
            label1.Text = caption;

            label1.BackColor = _BackColor;
            label2.BackColor = _BackColor;

            label1.Location = new Point( _rcMsgBox.Left + 5, _rcMsgBox.Top + 2 );
            label2.Location = new Point( _rcMsgBox.Left + 5, _rcMsgBox.Top + 25 );

            // OK ends 2 pixels left of the box's center and Cancel starts 2 pixels right of it,
            // both 29 pixels above the bottom. For example, a box 260 wide at Left 30 puts OK at
            // 130 - 83 - 2 + 30 = 75 and Cancel at 162.
            OKButton.Location = new Point( (_rcMsgBox.Width / 2) - OKButton.Width - 2 + _rcMsgBox.Left, _rcMsgBox.Bottom - 29 );
            CancelButton1.Location = new Point( (_rcMsgBox.Width / 2) + 2 + _rcMsgBox.Left, _rcMsgBox.Bottom - 29 );
        }


        protected override void OnPaintBackground( PaintEventArgs e )
        {
            // Only the bitmap rectangle is painted; the rest of the form is not filled here.
            e.Graphics.DrawImage( _imgBackground, _rcMsgBox,
                                  0, 0, _rcMsgBox.Width, _rcMsgBox.Height,
                                  GraphicsUnit.Pixel, _imageAttr );
        }


        private static Color BackgroundImageColor( Bitmap image, Int32 x, Int32 y )
        {
            return image.GetPixel( x, y );
        }

        private void OKButton_Click( object sender, EventArgs e )
        {
            // DialogResult is set before Close, so a ShowDialog caller reads OK or Cancel.
            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void CancelButton_Click( object sender, EventArgs e )
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void Dispose( bool disposing )
        {
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Designer-generated; the label and button locations set here are replaced in
        /// CreateLabels.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.CancelButton1 = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.OKButton = new VelmeTro.WinCE.QVGACompactGUI.BRAVOZASmallButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point( 7, 0 );
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size( 245, 16 );
            this.label1.Text = "Alrinor Application Suite";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font( "Tahoma", 9F, System.Drawing.FontStyle.Regular );
            this.label2.Location = new System.Drawing.Point( 9, 27 );
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size( 245, 52 );
            this.label2.Text = "label2";
            // 
            // CancelButton1
            // 
            this.CancelButton1.AutoCheck = true;
            this.CancelButton1.Blinking = false;
            this.CancelButton1.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.CancelButton1.Checked = false;
            this.CancelButton1.iLeftImageIndex = -1;
            this.CancelButton1.ImageIndex = -1;
            this.CancelButton1.ImageIndexDisabled = -1;
            this.CancelButton1.ImageIndexSelected = -1;
            this.CancelButton1.ImageList = null;
            this.CancelButton1.iRightImageIndex = -1;
            this.CancelButton1.Location = new System.Drawing.Point( 132, 82 );
            this.CancelButton1.Name = "CancelButton1";
            this.CancelButton1.Size = new System.Drawing.Size( 83, 26 );
            this.CancelButton1.TabIndex = 3;
            this.CancelButton1.Text = "Cancel";
            this.CancelButton1.Click += new System.EventHandler( this.CancelButton_Click );
            // 
            // OKButton
            // 
            this.OKButton.AutoCheck = true;
            this.OKButton.Blinking = false;
            this.OKButton.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.PushButton;
            this.OKButton.Checked = false;
            this.OKButton.iLeftImageIndex = -1;
            this.OKButton.ImageIndex = -1;
            this.OKButton.ImageIndexDisabled = -1;
            this.OKButton.ImageIndexSelected = -1;
            this.OKButton.ImageList = null;
            this.OKButton.iRightImageIndex = -1;
            this.OKButton.Location = new System.Drawing.Point( 43, 82 );
            this.OKButton.Name = "OKButton";
            this.OKButton.Size = new System.Drawing.Size( 83, 26 );
            this.OKButton.TabIndex = 2;
            this.OKButton.Tag = "";
            this.OKButton.Text = "OK";
            this.OKButton.Click += new System.EventHandler( this.OKButton_Click );
            // 
            // BRAVOZAConfirmationBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

            this.ClientSize = new System.Drawing.Size( 260, 110 );
            this.ControlBox = false;
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.label1 );
            this.Controls.Add( this.CancelButton1 );
            this.Controls.Add( this.OKButton );
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BRAVOZAConfirmationBox";
            this.Text = "BRAVOZAConfirmationBox";
            this.ResumeLayout( false );

        }
        #endregion
    }
}
