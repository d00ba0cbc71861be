/*
 * Draws an owner-painted button from embedded images, chosen by its size (ButtonType) and its
 * visual state (ButtonState). Changing ButtonType reloads a region image, resizes the control to
 * that image and clips the window to a region built from it. Changing ButtonState only repaints.
 * The mouse handlers move the state between regular, over and pushed. Each paint loads the state
 * image, makes the colour of its top-left pixel transparent, and centres Text on top. Both setters
 * marshal their follow-up work to the UI thread with Invoke when they are called from another
 * thread.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace lbxutl32.Components
{
    public class CtrlButton : Control
    {
        /// <summary>
        /// Composite format for the embedded-resource folder; GetResourcePath fills {0} with a size
        /// suffix, so "_80" gives "_Resources._btn._80".
        /// </summary>
        private const string RESOURCE_PATH = "_Resources._btn.{0}";

        private IContainer components = null;
        private ButtonType m_ButtonType = ButtonType.b80;
        private ButtonState m_ButtonState = ButtonState.regular;

        [DllImport("gdi32.dll")]
        private static extern bool DeleteObject(int hGdi);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the mouse handlers that drive ButtonState; it is called once from the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.CtrlButton_MouseDown);
            this.MouseEnter += new System.EventHandler(this.CtrlButton_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.CtrlButton_MouseLeave);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.CtrlButton_MouseMove);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.CtrlButton_MouseUp);
            this.ResumeLayout(false);
        }

        [Browsable(true),
        Category("Appearance")]
        public ButtonType ButtonType
        {
            get { return m_ButtonType; }
            set
            {
                // Only a different value calls OnTypeChanged, so assigning the current type again
                // does not reload the size or region.
                if (value != m_ButtonType)
                {
                    m_ButtonType = value;
                    OnTypeChanged();
                }
            }
        }

        [Browsable(true), DefaultValue(typeof(ButtonState), "regular"),
        Category("Appearance")]
        public ButtonState ButtonState
        {
            get { return m_ButtonState; }
            set
            {
                // Assigning the current state again does not trigger a repaint.
                if (value != m_ButtonState)
                {
                    m_ButtonState = value;
                    OnStateChanged();
                }
            }
        }
        /// <summary>
        /// This hides Control.Text with new, so code that sets Text through a Control reference
        /// skips both the marshalling and the Refresh below.
        /// </summary>
        public new string Text
        {
            get { return base.Text; }
            set
            {
                // The window text is changed on the UI thread too, not only the repaint.
                if (InvokeRequired) { Invoke(new MethodInvoker(delegate { Text = value; })); return; }
                base.Text = value;
                if (Visible)
                {
                    // Already on the UI thread here, see above.
                    Refresh();
                }
            }
        }
        private void OnTypeChanged()
        {
            // Loadregion sets Width, Height and Region and calls CreateGraphics, all of which need
            // the UI thread; Invoke blocks the caller until it has finished.
            if (InvokeRequired) Invoke(new MethodInvoker(this.Loadregion)); else Loadregion();
        }
        private void OnStateChanged()
        {
            if (InvokeRequired) Invoke(new MethodInvoker(this.Refresh)); else Refresh();
        }
        /// <summary>
        /// Picks the region mask for the current size. Sizes b851 and b852 use .bmp files, and any
        /// value not listed falls back to the b80 mask.
        /// </summary>
        private Image GetRgnImage
        {
            get
            {
                switch (this.ButtonType)
                {
                    case ButtonType.b80: return Utils.GetImage(GetResourcePath, "btn80r.png");
                    case ButtonType.b95: return Utils.GetImage(GetResourcePath, "btn95r.png");
                    case ButtonType.b110: return Utils.GetImage(GetResourcePath, "btn110r.png");
                    case ButtonType.b190: return Utils.GetImage(GetResourcePath, "btn190r.png");
                    case ButtonType.b851: return Utils.GetImage(GetResourcePath, "btn851r.bmp");
                    case ButtonType.b852: return Utils.GetImage(GetResourcePath, "btn852r.bmp");
                }
                return Utils.GetImage(GetResourcePath, "btn80r.png");
            }
        }

        /// <summary>
        /// Uses the same size mapping and b80 fallback as GetRgnImage, so the mask and the state
        /// images come from the same resource folder.
        /// </summary>
        private string GetResourcePath
        {
            get
            {
                switch (this.ButtonType)
                {
                    case ButtonType.b80: return string.Format(RESOURCE_PATH, "_80");
                    case ButtonType.b95: return string.Format(RESOURCE_PATH, "_95");
                    case ButtonType.b110: return string.Format(RESOURCE_PATH, "_110");
                    case ButtonType.b190: return string.Format(RESOURCE_PATH, "_190");
                    case ButtonType.b851: return string.Format(RESOURCE_PATH, "_851");
                    case ButtonType.b852: return string.Format(RESOURCE_PATH, "_852");
                }
                return string.Format(RESOURCE_PATH, "_80");
            }
        }
        /// <summary>
        /// Builds the file name from the integer value of ButtonType plus a state letter (d, o, p,
        /// or r for any other state). For example, a type whose value is 95 in the over state
        /// yields "btn95o.png" and "btn95o.bmp".
        /// </summary>
        private Image GetStateImage
        {
            get
            {
                string zpng = "btn{0}{1}.png", zbmp = "btn{0}{1}.bmp";
                string imgPng = Convert.ToString(Convert.ToInt32(this.ButtonType)),
                       imgBmp = Convert.ToString(Convert.ToInt32(this.ButtonType));
                switch (this.ButtonState)
                {
                    case ButtonState.disabled:
                        {
                            imgPng = string.Format(zpng, imgPng, "d");
                            imgBmp = string.Format(zbmp, imgBmp, "d");
                            break;
                        }
                    case ButtonState.over:
                        {
                            imgPng = string.Format(zpng, imgPng, "o");
                            imgBmp = string.Format(zbmp, imgBmp, "o");
                            break;
                        }
                    case ButtonState.pushed:
                        {
                            imgPng = string.Format(zpng, imgPng, "p");
                            imgBmp = string.Format(zbmp, imgBmp, "p");
                            break;
                        }
                    default:
                        {
                            imgPng = string.Format(zpng, imgPng, "r");
                            imgBmp = string.Format(zbmp, imgBmp, "r");
                            break;
                        }
                }
                // Both formats are looked up, and the PNG is used whenever it is found; the BMP is
                // only a fallback, so OnPaint receives null only when neither file exists.
                Image pngImg = Utils.GetImage(GetResourcePath, imgPng), bmpImg = Utils.GetImage(GetResourcePath, imgBmp);
                return pngImg != null ? pngImg : bmpImg;
            }
        }
        /// <summary>
        /// Turns the mask image into a window region with Utils.GetRegion and makes the control one
        /// pixel larger than the mask in each direction.
        /// </summary>
        private void Loadregion()
        {
            using (Image bImg = GetRgnImage)
            {
                using (Graphics graphics = CreateGraphics())
                {
                    // The control keeps using its region (Mono clips painting with it), so the
                    // region is not disposed here.
                    Region region = Utils.GetRegion(bImg as Bitmap);
                    {
                        // An 80-pixel-wide mask gives a control 81 pixels wide. OnPaint insets the
                        // client rectangle by 1 on each side, so it draws the state image at x=1
                        // with a width of 79.
                        Width = bImg.Width + 1; Height = bImg.Height + 1;
                        Region = region;
                    }
                }
            }
        }
        /// <summary>
        /// Draws the state image first and the text second, so the caption always sits on top of
        /// the image.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            using (Image img = GetStateImage)
            {
                if (null != img)
                {
                    ImageAttributes imgAttr = new ImageAttributes();
                    // The key range is a single colour, the top-left pixel, so every pixel of that
                    // exact colour is left undrawn and the background shows through.
                    imgAttr.SetColorKey(((Bitmap)img).GetPixel(0, 0), ((Bitmap)img).GetPixel(0, 0));
                    // The whole source image is scaled into the inset rectangle instead of being
                    // drawn at its natural size.
                    pe.Graphics.DrawImage(img, Rectangle.Inflate(this.ClientRectangle, -1, -1), 0, 0, img.Width, img.Height, GraphicsUnit.Pixel, imgAttr);
                }
            }
            RenderText(pe);
        }

        /// <summary>
        /// Centres the caption on both axes over the full client rectangle, not over the inset
        /// image area. A disabled button uses the system grey-text brush; every other state uses a
        /// fixed dark-blue brush.
        /// </summary>
        private void RenderText(PaintEventArgs pe)
        {
            StringFormat strFormat = new StringFormat();
            strFormat.Alignment = StringAlignment.Center;
            strFormat.LineAlignment = StringAlignment.Center;

            using (Brush txtBrush = new SolidBrush(Color.FromArgb(30, 54, 88)))
            {
                pe.Graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
                pe.Graphics.DrawString(Convert.ToString(this.Text), this.Font,
                    this.ButtonState == ButtonState.disabled ? SystemBrushes.GrayText : txtBrush, (RectangleF)this.ClientRectangle, strFormat);
            }
        }
        /// <summary>
        /// The pressed look lasts until MouseUp or MouseLeave changes the state.
        /// </summary>
        private void CtrlButton_MouseDown(object sender, MouseEventArgs e)
        {
            this.ButtonState = ButtonState.pushed;
        }
        private void CtrlButton_MouseEnter(object sender, EventArgs e)
        {
            this.ButtonState = ButtonState.over;
        }
        private void CtrlButton_MouseLeave(object sender, EventArgs e)
        {
            this.ButtonState = ButtonState.regular;
        }
        private void CtrlButton_MouseMove(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Goes back to over rather than regular; MouseLeave is what returns the button to regular.
        /// </summary>
        private void CtrlButton_MouseUp(object sender, MouseEventArgs e)
        {
            this.ButtonState = ButtonState.over;
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
        }

        /// <summary>
        /// Double buffering together with AllPaintingInWmPaint stops the background being erased
        /// separately before each paint. ResizeRedraw repaints when Loadregion changes the size.
        /// SupportsTransparentBackColor allows a transparent BackColor behind the keyed-out pixels.
        /// </summary>
        public CtrlButton()
        {
            InitializeComponent();
            this.DoubleBuffered = true;
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
