/*
 * Shows a caption and a message over a background image loaded from embedded resources, on a 640
 * by 480 surface. A Standard box runs modally inside its own borderless, topmost host form; an
 * Info box is added to the parent form as an overlay and does not block. The constructor runs in a
 * fixed order: designer controls first, then the image and the centred box rectangle, then the
 * text labels, the service button and the style button, whose positions are all worked out from
 * that rectangle. ShowDialog fills in the labels and attaches the control. The three buttons close
 * the box through CloseMessageBox, and afterwards callers read StartSTP6000ServiceMode or
 * IsNewStyle to learn which button was used.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using VelmeTro.QVGACompactGUI;

namespace VelmeTro.WinCE.QVGACompactGUI
{
	/// <summary>
	/// Cannot use eMessageBoxResults method of Microsoft, because we want to load our own resource package
	/// </summary>
	public class BRAVOZAMessageBox : UserControl
	{
		#region Events
		public delegate void InvalidateControlHandler();
		#endregion

		#region Types
		public enum eMessageboxType
		{
			Standard = 0,
			Info = 1
		}
		#endregion

		#region Members

		/// <summary>
		/// Setting this also rewrites the style label to name the other layout, so true gives
		/// "Switch Layout to Old Style"; the style button's click flips it before closing.
		/// </summary>
		public bool IsNewStyle
		{
			set
			{
				_newStyle = value;
				bravozaLabel1.Text = "Switch Layout to " + (IsNewStyle ? "Old Style" : "New Style");
			}
			get
			{
				return _newStyle;
			}
		}
		Image	_img;
		ImageAttributes _imageAttr;
		Form 	_theParentForm;
		Form	_theHostForm;
		InvalidateControlHandler _theInvalidateHandler;
		eMessageboxType _theType;
		Size _szMsgBox;
		/// <summary>
		/// This is the area of the background image, centred on the control; every label and button
		/// position is computed as an offset from it.
		/// </summary>
		Rectangle _rcMsgBox;
		Label labelCaption;
		Label labelMessage;
		bool _theEnableSTPServiceButton = false;
		/// <summary>
		/// Only the service button's click sets this; it stays false when the box is closed any
		/// other way.
		/// </summary>
		bool _theStartSTP6000 = false;
		bool _newStyle = false;
		private BRAVOZASmallButton bravozaSmallButton1;
		private BRAVOZAMicroButton bravozaStyleButton;
		private BRAVOZALabel LabelSTPService;
		private BRAVOZAMicroButton ButtonSTPService;
		BRAVOZALabel bravozaLabel1;
		private Color _BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
		#endregion

		#region Construction / Destruction

		public BRAVOZAMessageBox(eMessageboxType theType, Form theParentForm, bool enableSTPServiveButton)
		{
			_theParentForm = theParentForm;
			_theType = theType;

			_theEnableSTPServiceButton = enableSTPServiveButton;
			
			// Only the Standard type gets a host form; CloseMessageBox treats a null host as the
			// Info case.
			if (_theType == eMessageboxType.Standard)
			{
				_theHostForm = new Form();
				_theHostForm.Text = "";
				_theHostForm.TopMost = true;
				_theHostForm.ControlBox = false;
				_theHostForm.MaximizeBox = false;
				_theHostForm.MinimizeBox = false;
				_theHostForm.FormBorderStyle = FormBorderStyle.None;
				_theHostForm.Size = new Size(640, 480);
				_theHostForm.Location = new Point(0, 0);

				this.Size = new Size(_theHostForm.Width, _theHostForm.Height);
			}
			else
			{
				this.Size = new Size(640, 480);
			}


			// This must run before the image block, because the layout code below reads the sizes
			// of the designer-created buttons.
			InitializeComponent();

			Assembly _asm = Assembly.GetExecutingAssembly();
			_img = new Bitmap(_asm.GetManifestResourceStream(CurrentStyleAssemblyName.CurrentAssemblyName + ".MsgBox_260x170.png"));
			if (_img != null)
			{
				_szMsgBox = new Size(_img.Width, _img.Height);

				// Centres the box: a 200 by 100 image on 640 by 480 gives left 220 and top 190;
				// iBottom holds the top edge.
				int iLeft = (this.Width - _img.Width) / 2;
				int iBottom = (this.Height - _img.Height) / 2;
				_rcMsgBox = new Rectangle(iLeft, iBottom, _img.Width, _img.Height);

				_imageAttr = new ImageAttributes();
				// Pixels of the fixed key colour from BackgroundImageColor are skipped when the
				// image is drawn.
				_imageAttr.SetColorKey(this.BackgroundImageColor(_img, 0, 0), this.BackgroundImageColor(_img, 0, 0));

				// An Info box hides the OK button, so it offers no OK button at all.
				if (_theType == eMessageboxType.Standard)
					this.bravozaSmallButton1.BackColor = _BackColor;
				else
					this.bravozaSmallButton1.Visible = false;

				CreateTextLabels();
				CreateSTP6000ServiceButton();

				// Passing false hides both the style button and its label.
				CreateStyleButton(false);                
			}
		}

		/// <summary>
		/// Puts the style button where the service button goes, its height plus 65 pixels above the
		/// box bottom, and centres the label on the button's midline; with a 44-high button and a
		/// 38-high label the label top is 106 above the bottom.
		/// </summary>
		private void CreateStyleButton(bool showStyleButton)
		{
			bravozaStyleButton.Location = new Point(_rcMsgBox.Left + 10,
				_rcMsgBox.Bottom - ButtonSTPService.Size.Height - 65);

			bravozaLabel1.Location = new Point(_rcMsgBox.Left + bravozaStyleButton.Size.Width + 40,
				_rcMsgBox.Bottom - bravozaStyleButton.Size.Height / 2 - 65 - bravozaLabel1.Size.Height / 2);

			bravozaStyleButton.Visible = showStyleButton;
			bravozaLabel1.Visible = showStyleButton;
		}

		public bool StartSTP6000ServiceMode
		{
			get
			{
				return _theStartSTP6000;
			}
		}
		/// <summary>
		/// Places the service pair the same way as the style pair; when not enabled the button is
		/// also disabled, so it cannot raise a click.
		/// </summary>
		private void CreateSTP6000ServiceButton()
		{
			this.ButtonSTPService.Location = new Point(_rcMsgBox.Left + 10,
				_rcMsgBox.Bottom - ButtonSTPService.Size.Height - 65);

			this.LabelSTPService.Location = new Point(_rcMsgBox.Left + ButtonSTPService.Size.Width + 40,
				_rcMsgBox.Bottom - ButtonSTPService.Size.Height / 2 - 65 - LabelSTPService.Size.Height / 2);

			this.ButtonSTPService.Text = "S";

			if (_theEnableSTPServiceButton)
			{
				ButtonSTPService.Visible = true;
				ButtonSTPService.Enabled = true;
				LabelSTPService.Visible = true;
				LabelSTPService.Text = "STP-ServiceMode";
			}
			else
			{
				ButtonSTPService.Visible = false;
				ButtonSTPService.Enabled = false;
				LabelSTPService.Visible = false;
			}
		}


		/// <summary>
		/// The caption is 32 high, so a Standard message starts 64 below the box top and ends 8
		/// pixels above the OK button's height from the bottom, while an Info message starts 96
		/// down and is 64 high; the red backgrounds are replaced in ShowDialog.
		/// </summary>
		private void CreateTextLabels()
		{
			this.labelCaption = new Label();
			this.labelMessage = new Label();

			this.labelMessage.BackColor = Color.Red;
			this.labelCaption.BackColor = Color.Red;

			labelCaption.Font = new System.Drawing.Font("Tahoma", 16F, FontStyle.Bold);
			labelCaption.Location = new Point(_rcMsgBox.Left + 10, _rcMsgBox.Top + 14);
			labelCaption.Size = new Size(_rcMsgBox.Width - 20, 32);
			labelCaption.Visible = true;

			labelMessage.Font = new System.Drawing.Font("Tahoma", 16F, FontStyle.Regular);
			if (_theType == eMessageboxType.Standard)
			{
				labelMessage.Location = new Point(_rcMsgBox.Left + 10, _rcMsgBox.Top + (labelCaption.Height * 2));
				labelMessage.Size = new Size(_rcMsgBox.Width - 20, _rcMsgBox.Height - (labelCaption.Height * 2) - this.bravozaSmallButton1.Height - 8);
			}
			else
			{
				labelMessage.Location = new Point(_rcMsgBox.Left + 10, _rcMsgBox.Top + (labelCaption.Height * 3));
				labelMessage.Size = new Size(_rcMsgBox.Width - 20, (labelCaption.Height * 2));
			}

			labelMessage.Visible = true;

			Controls.Add(labelCaption);
			Controls.Add(labelMessage);
		}

		/// <summary>
		/// The arguments are ignored, so every image uses the same key colour.
		/// </summary>
		private Color BackgroundImageColor(Image image, int x, int y)
		{
			return Color.FromArgb(255, 0, 255);
		}

		/// <summary>
		/// Only the box image is drawn here, since the base is not called; the labels are refreshed
		/// afterwards so they repaint over it.
		/// </summary>
		protected override void OnPaintBackground(PaintEventArgs e)
		{
			if (_img != null)
			{
				e.Graphics.DrawImage(_img, _rcMsgBox, 0, 0, _img.Width, _img.Height, GraphicsUnit.Pixel, _imageAttr);
				labelCaption.Refresh();
				labelMessage.Refresh();
			}
		}

		protected override void OnResize(EventArgs e)
		{
		}

		/// <summary>
		/// The image is released after the base disposal; clearing the field makes any later paint
		/// skip drawing.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (_img != null)
			{
				_img.Dispose();
				_img = null;
			}
		}
		#endregion

		#region UIControl Overrides
		/// <summary>
		/// The empty mouse and click overrides keep the base handling from running for the
		/// control's own surface.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
		}

		protected override void OnClick(EventArgs e)
		{
		}

		protected override void OnDoubleClick(EventArgs e)
		{
		}
		#endregion

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.ButtonSTPService = new BRAVOZAMicroButton();
			this.LabelSTPService = new BRAVOZALabel();
			this.bravozaSmallButton1 = new BRAVOZASmallButton();
			this.bravozaStyleButton = new BRAVOZAMicroButton();
			this.bravozaLabel1 = new BRAVOZALabel();
			this.SuspendLayout();

			this.ButtonSTPService.AutoCheck = true;
			this.ButtonSTPService.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.ButtonSTPService.BlackSelectedBackground = false;
			this.ButtonSTPService.Blinking = false;
			this.ButtonSTPService.ButtonType = ButtonType.CheckButton;
			this.ButtonSTPService.Checked = false;
			this.ButtonSTPService.ImageIndex = -1;
			this.ButtonSTPService.ImageIndexDisabled = -1;
			this.ButtonSTPService.ImageIndexSelected = -1;
			this.ButtonSTPService.ImageList = null;
			this.ButtonSTPService.Location = new System.Drawing.Point(32, 327);
			this.ButtonSTPService.Name = "ButtonSTPService";
			this.ButtonSTPService.Size = new System.Drawing.Size(80, 44);
			this.ButtonSTPService.TabIndex = 3;
			this.ButtonSTPService.Click += new System.EventHandler(this.ButtonSTPService_Click);

			this.LabelSTPService.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.LabelSTPService.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.LabelSTPService.ForeColor = System.Drawing.Color.Black;
			this.LabelSTPService.LargeRoundings = false;
			this.LabelSTPService.Location = new System.Drawing.Point(126, 330);
			this.LabelSTPService.Name = "LabelSTPService";
			this.LabelSTPService.Size = new System.Drawing.Size(320, 38);
			this.LabelSTPService.TabIndex = 2;
			this.LabelSTPService.TextAlignHorizontal = System.Drawing.StringAlignment.Near;
			this.LabelSTPService.TextAlignVertical = System.Drawing.StringAlignment.Center;

			this.bravozaSmallButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.bravozaSmallButton1.AutoCheck = true;
			this.bravozaSmallButton1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaSmallButton1.BlackSelectedBackground = false;
			this.bravozaSmallButton1.Blinking = false;
			this.bravozaSmallButton1.ButtonType = ButtonType.CheckButton;
			this.bravozaSmallButton1.Checked = false;
			this.bravozaSmallButton1.iLeftImageIndex = -1;
			this.bravozaSmallButton1.ImageIndex = -1;
			this.bravozaSmallButton1.ImageIndexDisabled = -1;
			this.bravozaSmallButton1.ImageIndexSelected = -1;
			this.bravozaSmallButton1.ImageList = null;
			this.bravozaSmallButton1.iRightImageIndex = -1;
			this.bravozaSmallButton1.Location = new System.Drawing.Point(220, 433);
			this.bravozaSmallButton1.Name = "bravozaSmallButton1";
			this.bravozaSmallButton1.Size = new System.Drawing.Size(169, 44);
			this.bravozaSmallButton1.TabIndex = 0;
			this.bravozaSmallButton1.Text = "OK";
			this.bravozaSmallButton1.Click += new System.EventHandler(this.bravozaSmallButton1_Click);

			this.bravozaStyleButton.AutoCheck = true;
			this.bravozaStyleButton.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaStyleButton.BlackSelectedBackground = false;
			this.bravozaStyleButton.Blinking = false;
			this.bravozaStyleButton.ButtonType = ButtonType.PushButton;
			this.bravozaStyleButton.Checked = false;
			this.bravozaStyleButton.ImageIndex = -1;
			this.bravozaStyleButton.ImageIndexDisabled = -1;
			this.bravozaStyleButton.ImageIndexSelected = -1;
			this.bravozaStyleButton.ImageList = null;
			this.bravozaStyleButton.Location = new System.Drawing.Point(32, 377);
			this.bravozaStyleButton.Name = "bravozaStyleButton";
			this.bravozaStyleButton.Size = new System.Drawing.Size(161, 44);
			this.bravozaStyleButton.TabIndex = 0;
			this.bravozaStyleButton.Text = "L";
			this.bravozaStyleButton.Click += new System.EventHandler(this.bravozaStyleButton_Click);

			this.bravozaLabel1.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.bravozaLabel1.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Regular);
			this.bravozaLabel1.ForeColor = System.Drawing.Color.Black;
			this.bravozaLabel1.LargeRoundings = false;
			this.bravozaLabel1.Location = new System.Drawing.Point(126, 381);
			this.bravozaLabel1.Name = "bravozaLabel1";
			this.bravozaLabel1.Size = new System.Drawing.Size(320, 38);
			this.bravozaLabel1.TabIndex = 2;
			this.bravozaLabel1.TextAlignHorizontal = System.Drawing.StringAlignment.Near;
			this.bravozaLabel1.TextAlignVertical = System.Drawing.StringAlignment.Center;

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = CurrentStyleAssemblyName.CurrentColorScheme;
			this.Controls.Add(this.ButtonSTPService);
			this.Controls.Add(this.bravozaLabel1);
			this.Controls.Add(this.LabelSTPService);
			this.Controls.Add(this.bravozaSmallButton1);
			this.Controls.Add(this.bravozaStyleButton);
			this.Name = "BRAVOZAMessageBox";
			this.Size = new System.Drawing.Size(640, 480);
			this.ResumeLayout(false);

		}
		#endregion // Windows Form Designer generated code

		#region EventHandler

		private void bravozaStyleButton_Click(object sender, EventArgs e)
		{
			IsNewStyle = !IsNewStyle;
			CloseMessageBox();
		}
		/// <summary>
		/// Centres the OK button and puts it 5 pixels above the box bottom: a box 200 wide and a
		/// 169 by 44 button put it 15 right of the box's left edge and 49 above its bottom.
		/// </summary>
		public void ShowDialog(string sCaption, string sMessage)
		{
			if (_theType == eMessageboxType.Standard)
			{
				if (_theHostForm != null)
				{
					int iLeft = (_rcMsgBox.Width - this.bravozaSmallButton1.Width) / 2;
					int iBottom = this.bravozaSmallButton1.Height + 5;
					this.bravozaSmallButton1.Location = new Point(_rcMsgBox.Left + iLeft, _rcMsgBox.Bottom - iBottom);

					labelCaption.BackColor = _BackColor;
					labelCaption.Text = sCaption;

					labelMessage.BackColor = _BackColor;
					labelMessage.Text = sMessage;

					this.Visible = true;
					this.Location = new Point(0, 0);
					_theHostForm.Controls.Add(this);
					// Index 0 brings the box to the front of the host's controls.
					_theHostForm.Controls.SetChildIndex(this, 0);

					if (_theParentForm != null)
					{
						// The host form follows the parent's screen position, so the full-size
						// overlay lines up with it.
						_theHostForm.Location = new Point(_theParentForm.Location.X, _theParentForm.Location.Y);
					}
					else
					{
						_theHostForm.Location = new Point(0, 0);
					}

					// Blocks until CloseMessageBox closes the host form.
					_theHostForm.ShowDialog();
				}
			}
			else
			{
				// For Info, the box is attached to the parent without blocking; a null parent
				// leaves it unshown.
				if (_theParentForm != null)
				{
					int iLeft = (_rcMsgBox.Width - this.bravozaSmallButton1.Width) / 2;
					int iBottom = this.bravozaSmallButton1.Height + 5;
					this.bravozaSmallButton1.Location = new Point(_rcMsgBox.Left + iLeft, _rcMsgBox.Bottom - iBottom);

					labelCaption.BackColor = _BackColor;
					labelCaption.Text = sCaption;

					labelMessage.BackColor = _BackColor;
					labelMessage.Text = sMessage;

					this.Visible = true;
					this.Location = new Point(0, 0);
					_theParentForm.Controls.Add(this);
					_theParentForm.Controls.SetChildIndex(this, 0);
				}
			}
		}

		/// <summary>
		/// Detaches the box from the parent form without hiding it; the parent must be non-null.
		/// </summary>
		public void CloseDialog()
		{
			_theParentForm.Controls.Remove(this);
		}

		private void bravozaSmallButton1_Click(object sender, EventArgs e)
		{
			CloseMessageBox();
		}

		/// <summary>
		/// The state must be the message box itself; Invoke runs the handler on the control's
		/// thread.
		/// </summary>
		private void TimerProc(Object state)
		{
			BRAVOZAMessageBox me = (BRAVOZAMessageBox)state;
			me.Invoke(me._theInvalidateHandler);
		}

		private void ButtonSTPService_Click(object sender, EventArgs e)
		{
			_theStartSTP6000 = true;
			CloseMessageBox();
		}

		/// <summary>
		/// Goes through the host form for the Standard type and through the parent form for Info.
		/// </summary>
		private void CloseMessageBox()
		{
			if (_theHostForm == null)
			{
				if (_theParentForm != null)
					_theParentForm.Controls.Remove(this);
				this.Visible = false;
				return;
			}
			_theHostForm.Controls.Remove(this);
			this.Visible = false;
			// Closing the host ends the modal loop started in ShowDialog.
			_theHostForm.Close();
		}

		#endregion // Eventhandler
	}
}
