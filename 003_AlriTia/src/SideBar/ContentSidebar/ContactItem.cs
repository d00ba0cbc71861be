/*
 * Draws a contact tile entirely in OnPaint: a 32x32 picture above a one-line caption. The
 * designer's picture box and link label stay hidden. Painting is cached in a full-size bitmap
 * built from two layers. Layer 1 holds the background, picture, highlight and caption. Layer 2 is
 * rebuilt on mouse enter and leave, and repaints the tile with an add icon when the contact is
 * hovered, is not a collaborator and is allowed to become one. Property setters only store values,
 * so after changing Image, Caption, Highlighted or BackgroundColor a caller must call
 * InvalidateItem to get a redraw.
 */
using QuariVia.Data;
using static AlriTia.Extra.More;
using AlriTia.Proxies;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using static AlriTia.Extra.MoreQuameLia.Theme;

namespace AlriTia.SideBar.ContentSidebar
{
	public class ContactItem: UserControl
    {
        #region Private fields.

        /// <summary>
        /// Picture area, with the same bounds as the hidden picture box (11, 3, 32x32). It holds
        /// the contact image in layer 1 and the add icon in layer 2.
        /// </summary>
        System.Drawing.Rectangle _pictureRect = new Rectangle(11, 3, 32, 32);
        /// <summary>
        /// Caption band below the picture, 55 wide and 16 high starting at y 37; both layers fill,
        /// write and outline within it.
        /// </summary>
        System.Drawing.Rectangle _textRect = new Rectangle(0, 37, 55, 16);
        Font _textFont = new Font("Microsoft Sans Serif", 7.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(177)));

        private PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel linkLabel1;
        System.Drawing.Image _image;
        /// <summary>
        /// Drawn over the picture area in layer 2 in place of the contact image while hovering;
        /// released in Dispose.
        /// </summary>
        Image Collaborator_AddSuggested = AlriTia.Extra.More.GetImage("Collaborator_AddSuggested.png");
        System.Drawing.Color _backgroundColor;
        string _caption;
        bool _highlighted;
        /// <summary>
        /// Composite of both layers and the only image drawn to the screen; rebuilt when a layer is
        /// stale or the control size differs from BufferSize.
        /// </summary>
        private Bitmap Buffer;
        /// <summary>
        /// Layer rectangles are set only while empty, so they keep the client size from their first
        /// build; a later resize rebuilds Buffer from the existing layers without resizing them.
        /// </summary>
        private Rectangle BufferLayer1Rect = new Rectangle();
        private Bitmap BufferLayer1;
        /// <summary>
        /// False at start so the first paint builds layer 1.
        /// </summary>
        private bool BufferLayer1Validated = false;
        private Rectangle BufferLayer2Rect = new Rectangle();
        private Bitmap BufferLayer2;
        /// <summary>
        /// True at start, so no layer 2 exists until MouseEnter or InvalidateItem marks it stale.
        /// </summary>
        private bool BufferLayer2Validated = true;
        private Size BufferSize = new Size();
        /// <summary>
        /// Set by MouseEnter and cleared by MouseLeave; read only when layer 2 is rebuilt.
        /// </summary>
        private bool hover;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private bool _collaborator;
        private bool _canBecomeCollaborator;
		#endregion
		/// <summary>
		/// Constructor.
		/// </summary>
		public ContactItem()
		{
			InitializeComponent();
            // Default picture until LoadContact supplies one; OnPaint draws Image without a null
            // check, so it must hold an image before the first paint.
            Image = AlriTia.Extra.More.GetImage("Collaborator_Gray.png");
            // Both child controls stay hidden; OnPaint reproduces their look from _pictureRect and
            // _textRect.
            pictureBox1.Visible = false;
            linkLabel1.Visible = false;
            Bitmap addSuggestedBitmap = AlriTia.Extra.More.GetBitmap("Collaborator_AddSuggested.png");
            // Layer backgrounds are cleared with this color, so they start transparent.
            BackgroundColor = System.Drawing.Color.Transparent;
            addSuggestedBitmap.MakeTransparent();
        }

        #region Public methods.
        /// <summary>
        /// Uses the cached picture for contact.ID, else a gray or colored default chosen by
        /// Collaborator as it stands now, so Collaborator should be set before this call. Nothing
        /// is repainted here; call InvalidateItem afterward to show the new picture and caption.
        /// </summary>
        public void LoadContact(ContactClass contact)
        {
            Image img = PicturesCache.Instance.GetPicture(contact.ID);
            if (img == null)
            {
                if (!this.Collaborator)
                    img = AlriTia.Extra.More.GetBitmap("Collaborator_Gray.png");
                else
                    img = AlriTia.Extra.More.GetBitmap("Collaborator.png");
            }
            Image = img;
            Caption = contact.Caption;
        }
        #endregion
        #region Public properties.
        /// <summary>
        /// Plain stored value; setting it marks no layer stale, and the same holds for the other
        /// properties in this region.
        /// </summary>
        public System.Drawing.Image Image {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
            }
        }
        public System.Drawing.Color BackgroundColor {
            get
            {
                return _backgroundColor;
            }
            set
            {
                _backgroundColor = value;
            }
        }
        public string Caption {
            get
            {
                return _caption;
            }
            set
            {
                _caption = value;
            }
        }
        public bool Highlighted {
            get
            {
                return _highlighted;
            }
            set
            {
                _highlighted = value;
            }
        }

        #endregion
        /// <summary>
        /// It alters the behavior of the original event But it doesn't consume it to user.
        /// </summary>
        /// <param name="e">Argument.</param>
		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
            e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
            // Rebuild the composite when there is none yet, when either layer is stale, or when
            // the size changed; otherwise the cached Buffer is drawn as is.
            if (this.Buffer == null ||
                !this.BufferLayer1Validated ||
                !this.BufferLayer2Validated ||
                !this.BufferSize.Equals(this.Size))
            {
                // If we need to redraw something.
                if (this.Buffer != null)
                    this.Buffer.Dispose();
                this.Buffer = new Bitmap(this.Width, this.Height);
                this.BufferSize = new Size(this.Width, this.Height);
                // Layers are drawn onto the new composite in order, layer 2 last so it sits on top
                // of layer 1.
                using (Graphics MyBufferGraphics = Graphics.FromImage(this.Buffer))
                {
                    if (!this.BufferLayer1Validated)
                    {
                        // Example: at the designer size 55x89 this gives (0, 0, 54, 88), so layer
                        // 1 is a 54x88 bitmap scaled into that rectangle.
                        if (this.BufferLayer1Rect.IsEmpty)
                            this.BufferLayer1Rect = new Rectangle(0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
                        if (this.BufferLayer1 != null)
                            this.BufferLayer1.Dispose();
                        this.BufferLayer1 = new Bitmap(this.BufferLayer1Rect.Width, this.BufferLayer1Rect.Height);
                        using (Graphics BufferGraphics = Graphics.FromImage(this.BufferLayer1))
                        {
                            BufferGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                            //Draw the background.
                            BufferGraphics.Clear(this.BackgroundColor);
                            //Draw the image.
                            BufferGraphics.DrawImage(this.Image, this._pictureRect);
                            //Draw the highlighted background if this is the highlighted item.
                            if (this.Highlighted)
                            {
                                using (Brush brush = AlriTia.Extra.MoreQuameLia.Theme.Brushes.FeedHighlightedBackgroundBrushCopy)
                                {
                                    BufferGraphics.FillRectangle(brush, this._textRect);
                                }
                            }
                            // Draw contact caption because it can be modified since the beginning.
                            Color BackColor = this.Highlighted ? Colors.WallItemUnread : this.BackColor;
                            // SingleLine with EndEllipsis keeps a long caption on one line and
                            // cuts it with an ellipsis inside the 55-pixel band.
                            TextRenderer.DrawText(BufferGraphics, this.Caption, _textFont, this._textRect, Colors.LinkFontColor, BackColor, TextFormatFlags.WordBreak | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter);
                            //Draw the highlighted border if this is the highlighted item.
                            if (this.Highlighted)
                            {
                                using (Pen pen = AlriTia.Extra.MoreQuameLia.Theme.Pens.FeedHighlightedOutlinePenCopy)
                                {
                                    // The outline is two pixels narrower than the band: width 53
                                    // puts its right edge at x 53, inside the 54-pixel-wide layer
                                    // bitmap.
                                    BufferGraphics.DrawRectangle(pen, new Rectangle(this._textRect.X, this._textRect.Y, this._textRect.Width - 2, this._textRect.Height));
                                }
                            }
                        }
                        this.BufferLayer1Validated = true;
                    }
                    // The cached layer 1 is reused here when only layer 2 or the size changed.
                    if (this.BufferLayer1 != null)
                        MyBufferGraphics.DrawImage(this.BufferLayer1, this.BufferLayer1Rect);
                    // Layer 2.
                    if (!this.BufferLayer2Validated)
                    {
                        if (this.BufferLayer2Rect.IsEmpty)
                            this.BufferLayer2Rect = new Rectangle(0, 0, this.ClientRectangle.Width - 1, this.ClientRectangle.Height - 1);
                        if (this.BufferLayer2 != null)
                            this.BufferLayer2.Dispose();
                        // One pixel wider and taller than its rectangle, so at 55x89 the bitmap is
                        // 55x89 and DrawImageUnscaled copies it at full client size. When hovered
                        // but already a collaborator, or not allowed to become one, this bitmap is
                        // left unpainted.
                        this.BufferLayer2 = new Bitmap(this.BufferLayer2Rect.Width + 1, this.BufferLayer2Rect.Height + 1);
                        // Only need to draw something if the mouse is over us; otherwise this layer is not needed.
                        if (this.hover)
                        {
                            // Only if we are not a collaborator, we should paint the add icon. If we are collaborator, it is implicit that we are over a existing item.
                            if (!this.Collaborator && CanBecomeCollaborator)
                            {
                                // Draw the AddCollaborator button.
                                using (Graphics BufferGraphics = Graphics.FromImage(this.BufferLayer2))
                                {
                                    // Repeats layer 1's drawing with the add icon in place of the
                                    // contact picture, so the hover state keeps the same caption
                                    // and highlight.
                                    BufferGraphics.TextRenderingHint = TextRenderingHint.AntiAlias;
                                    //Draw the background.
                                    BufferGraphics.Clear(this.BackgroundColor);
                                    //Draw the image.
                                    BufferGraphics.DrawImage(this.Collaborator_AddSuggested, this._pictureRect);
                                    //Draw the highlighted background if this is the highlighted item.
                                    if (this.Highlighted)
                                    {
                                        using (Brush brush = AlriTia.Extra.MoreQuameLia.Theme.Brushes.FeedHighlightedBackgroundBrushCopy)
                                        {
                                            BufferGraphics.FillRectangle(brush, this._textRect);
                                        }
                                    }
                                    // Draw contact caption because it can be modified since the beginning.
                                    Color BackColor = this.Highlighted ? Colors.WallItemUnread : this.BackColor;
                                    TextRenderer.DrawText(BufferGraphics, this.Caption, _textFont, this._textRect, Colors.LinkFontColor, BackColor, TextFormatFlags.WordBreak | TextFormatFlags.SingleLine | TextFormatFlags.EndEllipsis | TextFormatFlags.HorizontalCenter);
                                    //Draw the highlighted border if this is the highlighted item.
                                    if (this.Highlighted)
                                    {
                                        using (Pen pen = AlriTia.Extra.MoreQuameLia.Theme.Pens.FeedHighlightedOutlinePenCopy)
                                        {
                                            BufferGraphics.DrawRectangle(pen, new Rectangle(this._textRect.X, this._textRect.Y, this._textRect.Width - 2, this._textRect.Height));
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Not hovered: the layer is released and left null, so the composite
                            // shows layer 1 alone.
                            this.BufferLayer2.Dispose();
                            this.BufferLayer2 = null;
                        }
                        this.BufferLayer2Validated = true;
                    }
                    if (this.BufferLayer2 != null)
                        MyBufferGraphics.DrawImageUnscaled(this.BufferLayer2, this.BufferLayer2Rect);
                }
            }
            // Draw theLayers.
            e.Graphics.DrawImage(this.Buffer, 0, 0, this.Width, this.Height);
		}
        #region Hover logics.
        /// <summary>
        /// Leaving marks only layer 2 stale; the next paint removes it.
        /// </summary>
        private void ContactItem_MouseLeave(object sender, EventArgs e)
        {
            this.hover = false;
            this.BufferLayer2Validated = false;
            this.Invalidate();
        }

        private void ContactItem_MouseHover(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Entering marks layer 2 stale, so the next paint builds it from the current Collaborator
        /// and CanBecomeCollaborator values.
        /// </summary>
        private void ContactItem_MouseEnter(object sender, EventArgs e)
        {
            this.hover = true;
            this.BufferLayer2Validated = false;
            this.Invalidate();
        }
        #endregion
        #region Public methods.
        /// <summary>
        /// Marks both layers stale and requests a repaint; this is the way to show changes made
        /// through the property setters or LoadContact.
        /// </summary>
        public void InvalidateItem()
        {
            this.BufferLayer1Validated = false;
            this.BufferLayer2Validated = false;
            this.Invalidate();
        }
        #endregion
        /// <summary>
        /// Read by LoadContact to pick the default picture and by layer 2 to suppress the add icon;
        /// setting it does not repaint.
        /// </summary>
        public bool Collaborator {
            get
            {
                return _collaborator;
            }
            set
            {
                _collaborator = value;
            }
        }
        /// <summary>
        /// Layer 2 draws the add icon only when this is true and Collaborator is false.
        /// </summary>
        public bool CanBecomeCollaborator {
            get
            {
                return _canBecomeCollaborator;
            }
            set
            {
                _canBecomeCollaborator = value;
            }
        }
        #region Mouse event add/remove base.

        /// <summary>
        /// Subscribes the handler on the control and on both child controls, so clicks reach it
        /// whichever one receives them. Removal must pass the same delegate to detach it from all
        /// three.
        /// </summary>
        public event MouseEventHandler ControlMouseClick {
            add {
                this.MouseClick += value;
                pictureBox1.MouseClick += value;
                linkLabel1.MouseClick += value;
            }
            remove {
                this.MouseClick -= value;
                pictureBox1.MouseClick -= value;
                linkLabel1.MouseClick -= value;
            }
        }

        /// <summary>
        /// Same fan-out as ControlMouseClick, for double clicks.
        /// </summary>
        public event MouseEventHandler ControlMouseDoubleClick {
            add {
                this.MouseDoubleClick += value;
                pictureBox1.MouseDoubleClick += value;
                linkLabel1.MouseDoubleClick += value;
            }
            remove {
                this.MouseDoubleClick -= value;
                pictureBox1.MouseDoubleClick -= value;
                linkLabel1.MouseDoubleClick -= value;
            }
        }

        #endregion
        #region Designer code.
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
            // Bitmaps, including Image and the add icon, are released only while IsDisposed is
            // still false; designer components are released only when disposing is true.
            if (!this.IsDisposed)
            {
                if (this.Image != null)
                    this.Image.Dispose();
                if (this.Collaborator_AddSuggested != null)
                    this.Collaborator_AddSuggested.Dispose();
                if (this.BufferLayer1 != null)
                    this.BufferLayer1.Dispose();
                if (this.BufferLayer2 != null)
                    this.BufferLayer2.Dispose();
                if (this.Buffer != null)
                    this.Buffer.Dispose();
            }
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.pictureBox1 = new PictureBox();
            this.linkLabel1 = new System.Windows.Forms.LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.pictureBox1.Location = new System.Drawing.Point(11, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(32, 32);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // linkLabel1
            // 
            this.linkLabel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.linkLabel1.AutoEllipsis = true;
            this.linkLabel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(177)));
            this.linkLabel1.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.linkLabel1.Location = new System.Drawing.Point(0, 37);
            this.linkLabel1.Name = "linkLabel1";
            this.linkLabel1.Size = new System.Drawing.Size(55, 25);
            this.linkLabel1.TabIndex = 1;
            this.linkLabel1.TabStop = true;
            this.linkLabel1.Text = "Contact Name";
            this.linkLabel1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // ContactItem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.linkLabel1);
            this.Controls.Add(this.pictureBox1);
            this.Name = "ContactItem";
            this.Size = new System.Drawing.Size(55, 89);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.MouseEnter += new System.EventHandler(this.ContactItem_MouseEnter);
            this.MouseHover += new System.EventHandler(this.ContactItem_MouseHover);
            this.MouseLeave += new System.EventHandler(this.ContactItem_MouseLeave);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
