/*
 * Shows a one-line strip of a data element's tags, each as an icon followed by its caption, or a
 * grey hint when there are none. The strip is drawn once into an off-screen bitmap and then copied
 * to the screen on each paint. LoadElement, OnValidating and the Font, ForeColor and BackColor
 * setters all clear the shared valid flag. The next OnPaint, or a change in paint area size,
 * rebuilds the bitmap through RedrawPaintBuffer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using System.Collections.Generic;
using System.ComponentModel;
using AlriTia.Proxies;
using static AlriTia.Extra.MoreQuameLia.Theme;

namespace AlriTia.Controls.Complex.Tags
{
    /// <summary>
    /// A Windows Forms control that paints itself entirely from a cached bitmap and has no child
    /// controls.
    /// </summary>
    [ToolboxItem(true)]
    public class TagsLine:Control
    {
        #region Construction
        /// <summary>
        /// Vertical origin for tag icons; icons are drawn at top - 1 (y = 1) while captions sit at
        /// y = 2.
        /// </summary>
        private const int top = 2;
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        #endregion
        #endregion Construction
        #region Render Code
        /// <summary>
        /// False whenever the cached bitmap no longer matches the element, font or colours; OnPaint
        /// rebuilds it before drawing.
        /// </summary>
        private bool valid = false;
        /// <summary>
        /// Size of the clip rectangle the buffer was last built for; a different clip size also
        /// forces a rebuild.
        /// </summary>
        private Size lastSize = Size.Empty;
        /// <summary>
        /// Starts as a 1x1 bitmap so OnPaint can always dispose the old buffer, even on the first
        /// rebuild.
        /// </summary>
        private Bitmap buffer = new Bitmap(1, 1);        
        /// <summary>
        /// Each assignment goes through the overriding setters below, so the control starts with
        /// valid = false.
        /// </summary>
        public TagsLine()
        {
            InitializeComponent();            
            Font = new Font(Fonts.DefaultFont.FontFamily, 7);
            ForeColorEmpty = Color.Silver;
            ForeColor = Color.FromArgb(30, 54, 88);
            BackColor = Color.White; 
        }
        private IData currentElement = null;
        /// <summary>
        /// Only LoadElement sets this, which keeps the element change and the buffer invalidation
        /// together.
        /// </summary>
        public IData CurrentElement
        {
            get
            {
                return currentElement;
            }
            private set
            {
                currentElement = value;
            }
        }
        /// <summary>
        /// Marks the buffer stale but does not request a repaint itself; the new tags appear at the
        /// next paint.
        /// </summary>
        public void LoadElement(IData element)
        {
            CurrentElement = element;                            
            valid = false;
        }
        /// <summary>
        /// Forces the next paint to rebuild, so tag edits made to the same element object are
        /// picked up.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            base.OnValidating(e);
            valid = false;
        }
        /// <summary>
        /// The colour and font setters only add invalidation; reading still goes straight to the
        /// base control.
        /// </summary>
        public override Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;                        
                valid = false;
            }
        }
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }
            set
            {
                base.ForeColor = value;
                
                valid = false;
            }
        }
        public override Color BackColor
        {
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;                
                valid = false;
            }
        }
        /// <summary>
        /// Copies the cached strip to the screen, rebuilding it first when it is stale or the paint
        /// area changed size.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // Rebuilds unless the buffer is valid and the clip size equals the one it was built
            // for; a partial repaint of a smaller region counts as a size change.
            if (!(valid && (lastSize.Equals(pe.ClipRectangle.Size))))
            {
                // Attempt to build a new bitmap as I hopefully wont be wasteing it !
                Bitmap newBuffer = RedrawPaintBuffer();
                // Null comes only from a zero width or height; the old buffer and the invalid
                // state are kept.
                if (newBuffer == null)
                    // Just abort now, we can try again the next paint message
                    return;

                // Dispose of the old buffer as it is no longer valid
                buffer.Dispose();
                // The new bitmap is made before the old one is disposed, so a failed rebuild never
                // leaves buffer disposed.
                buffer = newBuffer;
                // Mark buffer as valid
                valid = true;
                lastSize = pe.ClipRectangle.Size;
            } 
            // Drawn at the origin at full control size, whatever part of the control the clip
            // covers.
            pe.Graphics.DrawImage(buffer, 0, 0);
        }
        #endregion Render Code

        #region Public Properties
        /// <summary>
        /// Colour of the empty-state hint only; tag captions and the ellipsis use ForeColor.
        /// </summary>
        public Color ForeColorEmpty { get; set; }
        #endregion
        #region Private Methods
        /// <summary>
        /// Returns a fresh bitmap the size of the control, or null when it has no area; the caller
        /// owns and disposes it.
        /// </summary>
        private Bitmap RedrawPaintBuffer()
        {
            
            // If there is no space to draw then abort
            if ((Width == 0) || (Height == 0)) return null;
            // Create a buffer object to draw onto
            Bitmap bitmap = new Bitmap(Width, Height);

            using (Graphics g = Graphics.FromImage(bitmap))
            {
                // Need to set that background color every time we paint
                g.Clear(BackColor);
                // A null element, null tag list and empty list all show the same hint text.
                if (CurrentElement == null || CurrentElement.Tags == null || CurrentElement.Tags.Count == 0)
                {
                    TextRenderer.DrawText(g, "Click to add to workspace", Font, new Point(2, 2), ForeColorEmpty, BackColor);
                }
                else
                {
                    List<ITag> Tags = CurrentElement.Tags;
                    int start = 0;
                    int maxWidth = bitmap.Width;
                    // Tags are laid out left to right in list order, with no wrapping.
                    foreach (ITag tag in Tags)
                    {                        
                        Image myImage = UIProxyIconsLibrary.Instance.GetIcon(tag.IconID);
                        // Each slot is icon width plus caption width plus 2 px; a 16 px icon and a
                        // 40 px caption take 58 px.
                        int labelwidth = myImage.Width + TextRenderer.MeasureText(tag.Caption, Font).Width + 2;
                        // With a 100 px control, two 58 px tags fit 0..58, then 58 + 58 = 116 >
                        // 100, so "..." is drawn at x = 60 and the loop stops.
                        if (start + labelwidth > maxWidth)
                        {                            
                            TextRenderer.DrawText(g, "...", Font, new Point(start + 2, 2), ForeColor, BackColor);
                            break;                            
                        }                        
                        g.DrawImage(myImage, start, top - 1);
                        TextRenderer.DrawText(g, tag.Caption, Font, new Point(start + myImage.Width, 2), ForeColor, BackColor);
                        start += labelwidth;
                    }
                }
            }
            return bitmap;
        }
        #endregion
    }
}
