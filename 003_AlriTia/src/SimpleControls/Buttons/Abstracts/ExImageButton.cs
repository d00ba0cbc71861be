/*
 * A sealed WinForms image button that pre-renders four bitmaps (normal, down, over and disabled)
 * and hands them to its base class as visual states. Each bitmap is the control's size, with an
 * optional outline drawn first and the image then placed by ContentAlignment. The image, border,
 * radius, alignment and colour setters, and size changes, all go through ReInit, which rebuilds
 * the states unless suspendedUI is set. The constructor leaves suspendedUI true, so nothing
 * renders until EndInit clears it. The control disposes images it replaces and its remaining
 * images when disposed.
 */
#region using
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using UIInfrastructure.Extra;
using UIInfrastructure.Strategies;
using AlriTia.Extra;
#endregion

namespace AlriTia.SimpleControls.Buttons.Abstracts
{
    [ToolboxItem(true)]
    public sealed class ExImageButton : ExBase, IButtonControl, ISupportInitialize
    {
        #region Propietes
        public Image Image
        {
            get { return image; }
            // Disposes the previous image before replacing it. Null becomes a 1x1 bitmap, so after
            // any set Image is non-null and MaskImage can read its size.
            set { if (image != null) image.Dispose(); image = value ?? new Bitmap(1, 1); ReInit(); }
        }

        public string ImageResName
        {
            get { return _imageResName; }
            set
            {
                // An empty or null name goes through the Image setter, so the image becomes the
                // 1x1 placeholder rather than null.
                if (string.IsNullOrEmpty(value)) { Image = null; _imageResName = value; }
                else
                {
                    Image = AlriTia.Extra.More.GetImage(value);
                    _imageResName = value;
                }

            }
        }


        /// <summary>
        /// Settable only through ImageOverResName. While it is null, Init renders the Over state
        /// from Image.
        /// </summary>
        private Image ImageOver
        {
            get { return imageOver; }
            set { if (imageOver != null) imageOver.Dispose(); imageOver = value; ReInit(); }
        }

        public string ImageOverResName
        {
            get { return _imageOverResName; }
            set
            {
                if (string.IsNullOrEmpty(value)) { ImageOver = null; _imageOverResName = value; }
                else
                {
                    ImageOver = AlriTia.Extra.More.GetImage(value);
                    _imageOverResName = value;
                }

            }
        }


        /// <summary>
        /// Settable only through ImageDownResName. While it is null, Init renders the Down state
        /// from Image.
        /// </summary>
        private Image ImageDown
        {
            get { return imageDown; }
            set { if (imageDown != null) imageDown.Dispose(); imageDown = value; ReInit(); }
        }

        public string ImageDownResName
        {
            get { return _imageDownResName; }
            set
            {
                if (string.IsNullOrEmpty(value)) { ImageDown = null; _imageDownResName = value; }
                else
                {
                    ImageDown = AlriTia.Extra.More.GetImage(value);
                    _imageDownResName = value;
                }

            }
        }

        /// <summary>
        /// Does nothing while suspended. Otherwise it rebuilds every state bitmap and repaints.
        /// </summary>
        private void ReInit()
        {
            if (suspendedUI) return;
            Init();
            Invalidate();
        }
        #endregion

        #region Variables

        bool suspendedUI;

        Image image;
        string _imageResName;
        Image imageOver;
        string _imageOverResName;
        Image imageDown;
        string _imageDownResName;

        int _borderSize = 1;

        /// <summary>
        /// Default radius of 4 px. MaskImage also uses it as the inset from the edges for
        /// non-centred alignments.
        /// </summary>
        int cornersRadious = 4;
        ContentAlignment contentAlignment;


        Color outlineNormalPenColor;
        Color outlineOverPenColor;
        Color outlineDownPenColor;

        #endregion

        #region Constructor

        /// <summary>
        /// suspendedUI is raised before InitializeComponent, so the Size assignment there reaches
        /// ReInit and returns without rendering.
        /// </summary>
        public ExImageButton()
        {
            suspendedUI = true;
            InitializeComponent();
        }


        /// <summary>
        /// The state bitmaps are drawn at control size, so any resize has to rebuild them.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            ReInit();
        }
        


        #endregion

        #region Métodos de Imagen



        /// <summary>
        /// Enmascara la Imagen
        /// </summary>
        /// <param name="image">Imagen a dibujar</param>
        /// <param name="alignment">Alineación de la imagen</param>
        /// <param name="size">Tamaño del control</param>
        /// <param name="outlinePen">Pluma para los bordes</param>
        /// <param name="radious">Radio del esquinado</param>
        public static Image MaskImage(Image image, ContentAlignment alignment, Size size, Pen outlinePen, bool enabled, int radious)
        {
            // The returned bitmap is new and sized to the control, so the caller receives a fresh
            // image each call.
            Bitmap bmp = new Bitmap(size.Width, size.Height);

            using (Graphics graph = Graphics.FromImage(bmp))
            {
                // The outline is drawn before the image, so the image paints over it where they
                // overlap.
                if (outlinePen != null)
                {
                    // The rectangle is one pixel smaller than the bitmap so the right and bottom
                    // edges of the outline stay inside it.
                    if (radious > 0)
                        using (GraphicsPath path = GraphicAssistant.GetRoundRectangle(new Rectangle(0, 0, size.Width - 1, size.Height - 1), radious))
                        {
                            graph.DrawPath(outlinePen, path);
                        }
                    else
                        graph.DrawRectangle(outlinePen, new Rectangle(0, 0, size.Width - 1, size.Height - 1));
                }


                // Centring offsets use integer division. For an 80x25 control and a 16x16 image,
                // gapX = 64/2 = 32 and gapY = 9/2 = 4. An image larger than the control gives
                // negative offsets and is cropped on both sides.
                int gapX = (size.Width - image.Width) / 2;
                int gapY = (size.Height - image.Height) / 2;


                switch (alignment)
                {
                    case ContentAlignment.TopLeft:
                        // The radius is the inset for edge alignments. For TopRight with width 80,
                        // image 16 and radius 4, x = 80 - 16 - 4 = 60.
                        graph.DrawImage(image, radious, radious, image.Width, image.Height);
                        break;
                    case ContentAlignment.TopCenter:
                        graph.DrawImage(image, gapX, radious, image.Width, image.Height);
                        break;
                    case ContentAlignment.TopRight:
                        graph.DrawImage(image, size.Width - image.Width - radious, radious, image.Width, image.Height);
                        break;
                    case ContentAlignment.MiddleLeft:
                        graph.DrawImage(image, radious, gapY, image.Width, image.Height);
                        break;
                    case ContentAlignment.MiddleCenter:
                        graph.DrawImage(image, gapX, gapY, image.Width, image.Height);
                        break;
                    case ContentAlignment.MiddleRight:
                        graph.DrawImage(image, size.Width - image.Width - radious, gapY, image.Width, image.Height);
                        break;
                    case ContentAlignment.BottomLeft:
                        graph.DrawImage(image, radious, size.Height - image.Height - radious, image.Width, image.Height);
                        break;
                    case ContentAlignment.BottomCenter:
                        graph.DrawImage(image, gapX, size.Height - image.Height - radious, image.Width, image.Height);
                        break;
                    case ContentAlignment.BottomRight:
                        graph.DrawImage(image, size.Width - image.Width - radious, size.Height - image.Height - radious, image.Width, image.Height);
                        break;
                    default:
                        // Any value other than the nine named alignments throws.
                        throw new ArgumentOutOfRangeException("alignment");
                }
                graph.Flush(FlushIntention.Sync);
            }


            return bmp;
        }

        #endregion

        void Init()
        {
            // Returns early when there is nothing to render or rendering is not allowed. A zero
            // width or height would make the Bitmap constructor in MaskImage throw.
            if (Disposing || IsDisposed || Width <= 0 || Height <= 0 || suspendedUI) return;
            // The field starts null outside design mode, so a button that never had Image set
            // still has something to draw.
            if (image == null) image = new Bitmap(1, 1);

            Pen outlinePen;
            // Each state gets its own pen, disposed in finally even if rendering throws. Down uses
            // the down colour and Over the over colour, while Normal and Disabled share the normal
            // colour.
            if (_borderSize > 0)
            {
                outlinePen = new Pen(outlineNormalPenColor, _borderSize);
                try
                {
                    Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(MaskImage(Image, contentAlignment, Size, outlinePen, true, CornersRadious), true));
                }
                finally
                {
                    outlinePen.Dispose();
                }
                outlinePen = new Pen(outlineDownPenColor, _borderSize);
                try
                {
                    // Falls back to Image when no down image is set, so pressing changes only the
                    // outline colour.
                    Down = new ExVisualState(FactoryBackgrounds.SimpleImage(MaskImage(ImageDown ?? Image, contentAlignment, Size, outlinePen, true, CornersRadious), true));

                }
                finally
                {
                    outlinePen.Dispose();
                }
                outlinePen = new Pen(outlineOverPenColor, _borderSize);
                try
                {
                    Over = new ExVisualState(FactoryBackgrounds.SimpleImage(MaskImage(ImageOver ?? Image, contentAlignment, Size, outlinePen, true, CornersRadious), true));
                }
                finally
                {
                    outlinePen.Dispose();
                }
                outlinePen = new Pen(outlineNormalPenColor, _borderSize);
                try
                {
                    // Disabled is rendered from Image with enabled set to false.
                    Disabled = new ExVisualState(FactoryBackgrounds.SimpleImage(MaskImage(Image, contentAlignment, Size, outlinePen, false, CornersRadious), true));
                }
                finally
                {
                    outlinePen.Dispose();
                }

            }
            else
            {
                // Without a border, the radius passed is 0, so edge-aligned images sit flush
                // against the edges whatever CornersRadious is.
                Normal = new ExVisualState(FactoryBackgrounds.SimpleImage(MaskImage(Image, contentAlignment, Size, null, true, 0), true));
                Down = new ExVisualState(FactoryBackgrounds.SimpleImage(MaskImage(ImageDown ?? Image, contentAlignment, Size, null, true, 0), true));
                Over = new ExVisualState(FactoryBackgrounds.SimpleImage(MaskImage(ImageOver ?? Image, contentAlignment, Size, null, true, 0), true));
                Disabled = new ExVisualState(FactoryBackgrounds.SimpleImage(MaskImage(Image, contentAlignment, Size, null, false, 0), true));
            }

            // A rebuild always shows the Normal state, dropping any hover or pressed look until
            // the base changes Current again.
            Current = Normal;
        }


        #region Propiedades

        public int BorderSize
        {
            get { return _borderSize; }
            // The value is not checked; a border of 0 or less selects the outline-free branch in
            // Init.
            set { _borderSize = value; ReInit(); }
        }

        public int CornersRadious
        {
            get { return cornersRadious; }
            set { cornersRadious = value; ReInit(); }
        }

        public ContentAlignment ContentAlignment
        {
            get { return contentAlignment; }
            set { contentAlignment = value; ReInit(); }
        }


        public Color OutlineNormalPenColor
        {
            get { return outlineNormalPenColor; }
            set { outlineNormalPenColor = value; ReInit(); }
        }

        public Color OutlineOverPenColor
        {
            get { return outlineOverPenColor; }
            set { outlineOverPenColor = value; ReInit(); }
        }

        public Color OutlineDownPenColor
        {
            get { return outlineDownPenColor; }
            set { outlineDownPenColor = value; ReInit(); }
        }

        #endregion

        #region Codigo generado por el Diseñador de componentes

        /// <summary>
        /// Defaults are written to the fields directly, skipping the setters and their ReInit
        /// calls. The design-time image is assigned only in DesignMode.
        /// </summary>
        void InitializeComponent()
        {
            SuspendLayout();

            outlineNormalPenColor = Color.Black;
            outlineOverPenColor = Color.Black;
            outlineDownPenColor = Color.Black;
            contentAlignment = ContentAlignment.MiddleCenter;

            AutoScaleDimensions = new SizeF(6F, 13F);
            if (DesignMode)
                image = Properties.Resources.BlueBall;
            BackColor = SystemColors.Control;
            Size = new Size(80, 25);
            Cursor = Cursors.Hand;
            Name = "ExImageButton";


            ResumeLayout(false);
        }
        #endregion

        #region Miembros de IButtonControl

        public void NotifyDefault(bool value)
        {
            // Only true has an effect. It shows the hover look when the control is enabled.
            if (value)
            {
                if (!Enabled) return;

                Current = Over;
                Invalidate();

            }
        }


        DialogResult dialogResult;

        /// <summary>
        /// Stored and returned only; nothing in this class reads it.
        /// </summary>
        public DialogResult DialogResult
        {
            get { return dialogResult; }
            set { dialogResult = value; }
        }

        #endregion

        #region Miembros de ISupportInitialize

        /// <summary>
        /// Suspends rendering so a batch of property changes costs one rebuild at EndInit.
        /// </summary>
        public void BeginInit()
        {
            suspendedUI = true;
        }

        public void EndInit()
        {
            suspendedUI = false;
            // Renders directly rather than through ReInit. Init still returns early if the control
            // has no size or is disposed.
            Init();
            Invalidate();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Releases the three images this control holds before the base class disposes.
            if (image != null) image.Dispose();
            if (imageOver != null) imageOver.Dispose();
            if (imageDown != null) imageDown.Dispose();

            base.Dispose(disposing);
        }

    }
}
