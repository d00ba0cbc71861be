/// <summary>
/// Paints the parts of a category strip in a WinForms paint handler. CalculateCategoryRects must
/// run first, because it splits the available width into equal slots and stores each category's
/// rectangle. The drawing methods read those rectangles back through GetRect, GetCheckRect and
/// GetTextRect. HighlightCategory and DrawCheckmark pick a fill by visual state: selected and
/// pressed looks use vertical gradients from the shared renderer palette, and every other state
/// uses the category's own colours. Names are drawn last with one shared font.
/// </summary>
[System.Runtime.InteropServices.ComVisible(false)]
    internal static class KWKGraphics
    {
        /// <summary>
        /// Shared by every DrawCategoryName call, so the name text is always 8.25 pt regular sans
        /// serif.
        /// </summary>
        private static readonly System.Drawing.Font m_Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
        public static void DrawCategory(System.Windows.Forms.PaintEventArgs e, veltatra.UI.MAPI.TCategory category)
        {
            // Fill goes first and outline second so the border stays visible on top of the
            // background.
            using (System.Drawing.Pen pen = new System.Drawing.Pen(category.GetUpBorderColor()))
            {
                using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(category.GetBackgroundColor()))
                {
                    e.Graphics.FillRectangle(brush, category.GetRect());
                    e.Graphics.DrawRectangle(pen, category.GetRect());
                }
            }
        }

        /// <summary>
        /// Vertical gradient from the palette's selected begin colour at the top to its end colour
        /// at the bottom; border controls whether the outline is added.
        /// </summary>
        public static void DrawCatSelectGraphics(System.Windows.Forms.PaintEventArgs e, System.Drawing.Rectangle rect, bool border)
        {
            using (System.Drawing.Pen pen = new System.Drawing.Pen(veltatra.UI.RendererRegistrator.Palette.ButtonSelectedBorder))
            {
                using (System.Drawing.Drawing2D.LinearGradientBrush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, veltatra.UI.RendererRegistrator.Palette.ButtonSelectedGradientBegin, veltatra.UI.RendererRegistrator.Palette.ButtonSelectedGradientEnd, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, rect);
                    if (border)
                    {
                        e.Graphics.DrawRectangle(pen, rect);
                    }
                }
            }
        }

        public static void DrawCatPressedGraphics(System.Windows.Forms.PaintEventArgs e, System.Drawing.Rectangle rect, bool border)
        {
            using (System.Drawing.Pen pen = new System.Drawing.Pen(veltatra.UI.RendererRegistrator.Palette.ButtonPressedBorder))
            {
                using (System.Drawing.Brush brush = new System.Drawing.Drawing2D.LinearGradientBrush(rect, veltatra.UI.RendererRegistrator.Palette.ButtonPressedGradientBegin, veltatra.UI.RendererRegistrator.Palette.ButtonPressedGradientEnd, System.Drawing.Drawing2D.LinearGradientMode.Vertical))
                {
                    e.Graphics.FillRectangle(brush, rect);
                    if (border)
                    {
                        e.Graphics.DrawRectangle(pen, rect);
                    }
                }
            }
        }

        /// <summary>
        /// Gives each category an equal share of the width, truncated to whole pixels, with nothing
        /// to lay out for an empty list.
        /// </summary>
        public static void CalculateCategoryRects(System.Collections.Generic.List<veltatra.UI.MAPI.TCategory> categories, int width, int height)
        {
            int count = categories.Count;
            if (count <= 0)
            {
                return;
            }
            // For example width 100 and 3 categories gives slotWidth 33, slots at x = 0, 33 and
            // 66, and 1 pixel left unused on the right.
            int slotWidth = (int)((double)width / (double)count);
            for (int i = 0; i < count; i++)
            {
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle(new System.Drawing.Point(i * slotWidth, 0), new System.Drawing.Size(slotWidth, height));
                // Shrinks each slot by 2 px per side horizontally and 1 px vertically, so slot
                // (0,0,33,h) becomes (2,1,29,h-2) and neighbours keep a 4 px gap.
                categories[i].SetRect(System.Drawing.Rectangle.Inflate(rect, -2, -1));
            }
        }

        public static void HighlightCategory(veltatra.UI.MAPI.TCategory category, veltatra.UI.VisualState state, System.Windows.Forms.PaintEventArgs e)
        {
            // Any state other than Selected or Checked falls to the default branch and gets the
            // category's plain colours.
            switch (state)
            {
            default:
                KWKGraphics.DrawCategory(e, category);
                break;
            case veltatra.UI.VisualState.Selected:
                KWKGraphics.DrawCatSelectGraphics(e, category.GetRect(), true);
                break;
            case veltatra.UI.VisualState.Checked:
                KWKGraphics.DrawCatPressedGraphics(e, category.GetRect(), true);
                break;
            }
        }

        /// <summary>
        /// Only the Selected and Checked states paint the check area; any other state leaves it
        /// untouched.
        /// </summary>
        public static void DrawCheckmark(veltatra.UI.MAPI.TCategory category, veltatra.UI.VisualState state, System.Windows.Forms.PaintEventArgs e)
        {
            switch (state)
            {
            case veltatra.UI.VisualState.Selected:
                KWKGraphics.DrawCatSelectGraphics(e, category.GetCheckRect(), true);
                break;
            case veltatra.UI.VisualState.Checked:
                KWKGraphics.DrawCatPressedGraphics(e, category.GetCheckRect(), true);
                break;
            }
        }

        public static void DrawCategoryName(veltatra.UI.MAPI.TCategory category, System.Windows.Forms.PaintEventArgs e)
        {
            if (string.IsNullOrEmpty(category.Text))
            {
                return;
            }
            // Centres the name both ways and ends it with an ellipsis when it does not fit the
            // text rectangle.
            using (System.Drawing.StringFormat format = new System.Drawing.StringFormat
            {
                Alignment = System.Drawing.StringAlignment.Center,
                LineAlignment = System.Drawing.StringAlignment.Center,
                Trimming = System.Drawing.StringTrimming.EllipsisCharacter
            })
            {
                e.Graphics.DrawString(category.Text, KWKGraphics.m_Font, System.Drawing.SystemBrushes.InfoText, category.GetTextRect(), format);
            }
        }
    }
