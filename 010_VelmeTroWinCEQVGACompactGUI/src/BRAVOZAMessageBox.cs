/*
 * Shows a message box as a bitmap resource drawn with magenta treated as transparent, with caption
 * and message labels, an OK button and an optional service-mode button all placed relative to that
 * bitmap. The constructor picks the mode: Standard wraps the control in its own borderless,
 * topmost 320x240 form, while Info is later laid straight onto the parent form. ShowDialog fills
 * in the texts and either blocks in the host form's modal loop or returns at once after adding the
 * control to the parent. Standard closes through CloseMessageBox and Info through CloseDialog, and
 * StartSTP6000ServiceMode afterwards tells the caller whether the service button ended the box.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

namespace VelmeTro.WinCE.QVGACompactGUI
{
    /// <summary>
    /// Zusammmenfassung für MessageBox.
    /// </summary>
    public class BRAVOZAMessageBox : System.Windows.Forms.UserControl
    {
        #region Private Members
        /// <summary>
        /// Shared background for the OK button and both text labels; it has the same RGB as the
        /// designer colour of LabelSTPService.
        /// </summary>
        Color _BackColor = Color.FromArgb(165,166,161);
        private Image _img = null;
        private ImageAttributes _imageAttr = null;
        /// <summary>
        /// Form the box belongs to: Info boxes are added to its Controls, and Standard boxes take
        /// its screen position.
        /// </summary>
        private Form _theParentForm = null;				// dialog window
        /// <summary>
        /// Only created for the Standard type; CloseMessageBox depends on it, so Info boxes must
        /// not take that path.
        /// </summary>
        private Form _theHostForm = null;				// possible host window
        private eMessageboxType _theType;
        private Size _szMsgBox;
        /// <summary>
        /// Bitmap area centred in the 320x240 control; every label and button position is derived
        /// from it.
        /// </summary>
        private Rectangle _rcMsgBox;
        private Label labelCaption;
        private Label labelMessage;
        private bool _theEnableSTPServiceButton;
        /// <summary>
        /// Set to true only by the service button and never reset, so it still reads true after the
        /// box is closed.
        /// </summary>
        private bool _theStartSTP6000;
      
        public delegate void InvalidateControlHandler();
        private InvalidateControlHandler _theInvalidateHandler = null;

        private BRAVOZASmallButton bravozaSmallButton1;
        private BRAVOZALabel LabelSTPService;
        private BRAVOZAMicroButton ButtonSTPService;
        #endregion
        #region Constructor
        /// <summary>
        /// For Standard the control is sized to the host form before InitializeComponent, and all
        /// later layout depends on the bitmap rectangle computed after it.
        /// </summary>
        public BRAVOZAMessageBox(eMessageboxType theType, Form theParentForm, bool enableSTPServiveButton)
        {
            _theParentForm = theParentForm;
            _theType = theType;
            _theEnableSTPServiceButton = enableSTPServiveButton;

            if (_theType == eMessageboxType.Standard)
            { // Enhance control container for a dialog window
                // Borderless, topmost full-screen window that holds the control while ShowDialog
                // runs modally.
                _theHostForm = new Form();  // create a form
                _theHostForm.Text = "";
                _theHostForm.TopMost = true;
                _theHostForm.ControlBox = false;
                _theHostForm.MaximizeBox = false;
                _theHostForm.MinimizeBox = false;
                _theHostForm.FormBorderStyle = FormBorderStyle.None;
                _theHostForm.Size = new Size(320,240);
                _theHostForm.Location = new Point(0,0);

                // The following paintings are performed on control level
                this.Size = new Size(_theHostForm.Width,_theHostForm.Height);
            }
            else
            {
                this.Size = new Size(320,240);
            }
            //
            // This call is required by the Windows Form Designer.
            //
            InitializeComponent();

            // Laden des Bildes
            System.Reflection.Assembly curAssembly = System.Reflection.Assembly.GetExecutingAssembly();       
            // Layout follows the bitmap's own size, so replacing the resource moves every child
            // control.
            _img = new Bitmap(curAssembly.GetManifestResourceStream("VelmeTro.QVGACompactGUI.Res.MsgBox_260x170.bmp"));

            if(_img != null)
            {
                _szMsgBox = new Size(_img.Width,_img.Height);
                // Centres the bitmap; for example, a 260x170 image in the 320x240 control lands at
                // (30,35).
                int m_nPosX= (this.Width-_img.Width)/2;
                int m_nPosY= (this.Height-_img.Height)/2;
                _rcMsgBox = new Rectangle(m_nPosX,m_nPosY,_img.Width,_img.Height);

                _imageAttr = new ImageAttributes();
                // Low and high key are the same colour, so only exact magenta pixels become
                // transparent when drawn.
                _imageAttr.SetColorKey(BackgroundImageColor(_img,0,0),BackgroundImageColor(_img,0,0));
                if(_theType == eMessageboxType.Standard)
                {
                    bravozaSmallButton1.BackColor = _BackColor;
                }
                else
                {
                    // Info boxes have no OK button; they close only through CloseDialog or the
                    // service button.
                    bravozaSmallButton1.Visible = false;
                }
                // Must run after InitializeComponent, because the Standard message height
                // subtracts the OK button's height.
                CreateTextLabels();
                CreateSTP6000ServiceButton();
            }
        }
        #endregion
        #region Eigenschaften
        #region STP6000ServiceMode
        public bool StartSTP6000ServiceMode
        {
            get{return _theStartSTP6000;}
        }
        #endregion
        #endregion
        private void CreateSTP6000ServiceButton()
        {
            // Button left edge is 10 px inside the box and its bottom is 40 px above the box
            // bottom; the label starts at Left plus the button width plus 10, which is the
            // button's right edge. With a 20 px button and a 17 px label, their tops are Bottom-60
            // and Bottom-58, so both centres sit near Bottom-50.
            ButtonSTPService.Location = new Point(_rcMsgBox.Left+10, _rcMsgBox.Bottom - ButtonSTPService.Size.Height - 40);
            LabelSTPService.Location = new Point(_rcMsgBox.Left + ButtonSTPService.Size.Width+10, 
                                                _rcMsgBox.Bottom-ButtonSTPService.Size.Height/2-40 - LabelSTPService.Size.Height/2);
            ButtonSTPService.Text = "S";
            if(_theEnableSTPServiceButton)
            {
                ButtonSTPService.Visible = true;
                ButtonSTPService.Enabled = true;
                LabelSTPService.Visible = true;
                LabelSTPService.Text = "STP6000ServiceMode";
            }
            else
            {
                ButtonSTPService.Visible = false;
                ButtonSTPService.Enabled = false;
                LabelSTPService.Visible = false;
            }
        }
        /// <summary>
        /// Caption is a 16 px strip with 10 px side margins. The message area starts two caption
        /// heights down for Standard and takes the height left above the OK button minus 8 px; for
        /// example, a 170 px box and a 26 px button give 170-32-26-8 = 104 px. Info starts three
        /// caption heights down and is two caption heights tall.
        /// </summary>
        private void CreateTextLabels()
        {
            labelCaption = new Label();
            labelMessage = new Label();

            labelCaption.Font = new Font("Tahoma", 10, System.Drawing.FontStyle.Bold);
            labelCaption.Location = new Point(_rcMsgBox.Left+10,_rcMsgBox.Top+2);
            labelCaption.Size = new Size(_rcMsgBox.Width-20,16);
            labelCaption.Visible = true;

            labelMessage.Font = new Font("Tahoma", 10, System.Drawing.FontStyle.Regular);
            if (_theType == eMessageboxType.Standard)
            {
                labelMessage.Location = new Point(_rcMsgBox.Left+10,_rcMsgBox.Top+ labelCaption.Height*2);
                labelMessage.Size = new Size(_rcMsgBox.Width-20,_rcMsgBox.Height-labelCaption.Height*2 - bravozaSmallButton1.Height-8);
            }
            else
            {
                labelMessage.Location = new Point(_rcMsgBox.Left + 10, _rcMsgBox.Top + labelCaption.Height*3);
                labelMessage.Size = new Size(_rcMsgBox.Width - 20, labelCaption.Height * 2);
            }
            labelMessage.Visible = true;

            this.Controls.Add(labelCaption);
            this.Controls.Add(labelMessage);
        }

        /// <summary>
        /// Ignores both the image and the coordinates and always returns magenta as the
        /// transparency key.
        /// </summary>
        private Color BackgroundImageColor (Image image, int x, int y)
        {
            return Color.FromArgb(255,0,255);
        }

        /// <summary>
        /// Draws the keyed bitmap into the box rectangle and then repaints the labels so they stay
        /// on top of it.
        /// </summary>
        protected override void OnPaintBackground(System.Windows.Forms.PaintEventArgs e)
        {
            if(_img != null)
                {
                // Start drawing
                e.Graphics.DrawImage(_img, _rcMsgBox, 0,0,_img.Width, _img.Height,
                    GraphicsUnit.Pixel, _imageAttr);

                labelCaption.Refresh();
                labelMessage.Refresh();
                }

        }
        /// <summary>
        /// Left empty, so resizing never moves the bitmap rectangle fixed in the constructor.
        /// </summary>
        protected override void OnResize(System.EventArgs e)
        {
        }
        #region Freigabe der Ressourcen
        /// <summary> 
        /// Die verwendeten Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // The bitmap is released after the base disposal and nulled, so OnPaintBackground
            // skips drawing if it runs later.
            base.Dispose( disposing );

            if(_img != null)
            {
                _img.Dispose();
                _img = null;
            }
        }
        #endregion
        /// <summary>
        /// The empty mouse and click overrides do not call the base methods, so the control itself
        /// raises no Click or mouse events; child buttons still handle their own.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
        }

        protected override void OnMouseUp(System.Windows.Forms.MouseEventArgs e)
        {
        }
        protected override void OnClick(System.EventArgs e)
        {
        }
        protected override void OnDoubleClick(System.EventArgs e)
        {
        }
        private void InitializeComponent()
        {
            this.LabelSTPService = new BRAVOZALabel();
            this.bravozaSmallButton1 = new BRAVOZASmallButton();
            this.ButtonSTPService = new BRAVOZAMicroButton();
            this.SuspendLayout();
            // 
            // LabelSTPService
            // 
            this.LabelSTPService.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(165)), ((System.Byte)(166)), ((System.Byte)(161)));
            this.LabelSTPService.Font = new System.Drawing.Font("Arial", 7F, System.Drawing.FontStyle.Regular);
            this.LabelSTPService.LargeRoundings = false;
            this.LabelSTPService.Location = new System.Drawing.Point(58, 168);
            this.LabelSTPService.Name = "LabelSTPService";
            this.LabelSTPService.Size = new System.Drawing.Size(200, 17);
            this.LabelSTPService.TabIndex = 2;
            this.LabelSTPService.TextAlignHorizontal = System.Drawing.StringAlignment.Near;
            this.LabelSTPService.TextAlignVertical = System.Drawing.StringAlignment.Center;
            // 
            // bravozaSmallButton1
            // 
            this.bravozaSmallButton1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.bravozaSmallButton1.AutoCheck = true;
            this.bravozaSmallButton1.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.bravozaSmallButton1.Blinking = false;
            this.bravozaSmallButton1.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.bravozaSmallButton1.Checked = false;
            this.bravozaSmallButton1.iLeftImageIndex = -1;
            this.bravozaSmallButton1.ImageIndex = -1;
            this.bravozaSmallButton1.ImageIndexDisabled = -1;
            this.bravozaSmallButton1.ImageIndexSelected = -1;
            this.bravozaSmallButton1.ImageList = null;
            this.bravozaSmallButton1.iRightImageIndex = -1;
            this.bravozaSmallButton1.Location = new System.Drawing.Point(109, 204);
            this.bravozaSmallButton1.Name = "bravozaSmallButton1";
            this.bravozaSmallButton1.Size = new System.Drawing.Size(83, 26);
            this.bravozaSmallButton1.TabIndex = 0;
            this.bravozaSmallButton1.Text = "OK";
            this.bravozaSmallButton1.Click += new System.EventHandler(this.bravozaSmallButton1_Click);
            // 
            // ButtonSTPService
            // 
            this.ButtonSTPService.AutoCheck = true;
            this.ButtonSTPService.Blinking = false;
            this.ButtonSTPService.ButtonType = VelmeTro.WinCE.QVGACompactGUI.ButtonType.CheckButton;
            this.ButtonSTPService.Checked = false;
            this.ButtonSTPService.ImageIndex = -1;
            this.ButtonSTPService.ImageIndexDisabled = -1;
            this.ButtonSTPService.ImageIndexSelected = -1;
            this.ButtonSTPService.ImageList = null;
            this.ButtonSTPService.Location = new System.Drawing.Point(23, 165);
            this.ButtonSTPService.Name = "ButtonSTPService";
            this.ButtonSTPService.Size = new System.Drawing.Size(29, 20);
            this.ButtonSTPService.TabIndex = 3;
            this.ButtonSTPService.Click += new System.EventHandler(this.ButtonSTPService_Click);
            // 
            // BRAVOZAMessageBox
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.ButtonSTPService);
            this.Controls.Add(this.LabelSTPService);
            this.Controls.Add(this.bravozaSmallButton1);
            this.Name = "BRAVOZAMessageBox";
            this.Size = new System.Drawing.Size(320, 240);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// OK button is centred horizontally in the box with its bottom 5 px above the box bottom;
        /// for example, a 260 px box and an 83 px button give an x offset of 88. Only Standard
        /// returns after the host form closes; Info returns straight away.
        /// </summary>
        public void ShowDialog(string sCaption, string sMessage)
        {
            int m_nPosX;
            int m_nPosY;

            if(_theType == eMessageboxType.Standard)
            {
                if(_theHostForm != null)
                {
                    m_nPosX = (_rcMsgBox.Width-bravozaSmallButton1.Width)/2;
                    m_nPosY = bravozaSmallButton1.Height+5;
                    bravozaSmallButton1.Location = new Point(_rcMsgBox.Left+ m_nPosX,_rcMsgBox.Bottom - m_nPosY);

                    labelCaption.BackColor = _BackColor;
                    labelCaption.Text = sCaption;
                    labelMessage.BackColor = _BackColor;
                    labelMessage.Text = sMessage;

                    this.Visible = true;
                    this.Location = new Point(0,0);
                    _theHostForm.Controls.Add(this);
                    // Index 0 puts the box in front of every other control in that container.
                    _theHostForm.Controls.SetChildIndex(this,0);

                    if(_theParentForm != null)
                    {
                        _theHostForm.Location = new Point(_theParentForm.Location.X,_theParentForm.Location.Y);
                    }
                    else
                    {
                        _theHostForm.Location = new Point(0,0);
                    }

                    // Blocks until CloseMessageBox closes the host form.
                    _theHostForm.ShowDialog();
                }
            }
            else
            {
                // Info with a null parent shows nothing at all.
                if(_theParentForm != null)
                { // Start splash screen. Wait until close. Show transparent image.
                    m_nPosX= (_rcMsgBox.Width-bravozaSmallButton1.Width)/2;
                    m_nPosY= bravozaSmallButton1.Height+5;
                    bravozaSmallButton1.Location = new Point(_rcMsgBox.Left+ m_nPosX,_rcMsgBox.Bottom - m_nPosY);

                    labelCaption.BackColor = _BackColor;
                    labelCaption.Text = sCaption;
                    labelMessage.BackColor = _BackColor;
                    labelMessage.Text = sMessage;

                    this.Visible = true;
                    this.Location = new Point(0,0);
                    _theParentForm.Controls.Add(this);
                    _theParentForm.Controls.SetChildIndex(this,0);
                }
            }

        }
        /// <summary>
        /// Only valid for Info boxes, which live in the parent's Controls; _theParentForm must not
        /// be null.
        /// </summary>
        public void CloseDialog()
        {
            // For the variant of type 'Info' the dialog will be cloased by use of this function
            _theParentForm.Controls.Remove(this);
        }
        #region Dub
        private void bravozaSmallButton1_Click(object sender, System.EventArgs e)
        {
            CloseMessageBox();
        }
        /// <summary>
        /// Casts state to a message box and runs its stored invalidate handler on that control's UI
        /// thread through Invoke.
        /// </summary>
        private void TimerProc(System.Object state)
        {
            // The state object is the BRAVOZAMessageBox object.
            BRAVOZAMessageBox mb = (BRAVOZAMessageBox)state;

            mb.Invoke(mb._theInvalidateHandler);
        }
        /// <summary>
        /// Records the service request before closing, so the caller can read it once ShowDialog
        /// returns.
        /// </summary>
        private void ButtonSTPService_Click(object sender, System.EventArgs e)
        {
            _theStartSTP6000 = true;
            if (_theType == eMessageboxType.Info)
                CloseDialog();
            else
                CloseMessageBox();
        }

        /// <summary>
        /// Ends the Standard modal loop; it requires the host form made in the constructor.
        /// </summary>
        private void CloseMessageBox()
        {
            _theHostForm.Controls.Remove(this);
            this.Visible = false;
            _theHostForm.Close();
        }

        /// <summary>
        /// Standard is modal in its own form; Info overlays the parent form until it is removed.
        /// </summary>
        public enum eMessageboxType
        {
            Standard = 0,
            Info = 1,
        }
        #endregion
    }
}
