/*
 * Sizes and paints owner-drawn quick-view tooltips for elements by double dispatch: Popup and Draw
 * store the tooltip event args on one of two visitors held by a lazily created single handler,
 * then call host.Visit, which lands in the Visit overload for the element's type. The popup
 * visitor cancels the tooltip for every element type except tags, groups and contacts; for those
 * it measures the text it will show and sets ToolTipSize, and the draw visitor paints that layout
 * into the given Graphics. Both passes use a 47 px picture frame at (3,3) with text starting at
 * x=51, so the widths measured in Popup must track what Draw writes. Errors are passed to
 * Errors.OnError instead of being thrown.
 */
#region Imports

using System;
using System.Drawing;
using System.Drawing.Text;
using QuariVia.Assistants;
using QuariVia.Data;
using static AlriTia.Extra.MoreQuameLia.Theme;
using System.Windows.Forms;
using AlriTia.Properties;
using Font = System.Drawing.Font;
using Diagnostic;

#endregion

namespace AlriTia.Proxies
{
    internal class ImperaQuickViewHandler
    {
        #region Properties & Parameters

        /// <summary>
        /// Created on first use by Instance without locking, so the two visitors, and the args
        /// stored on them, are shared by every Popup and Draw call.
        /// </summary>
        private static ImperaQuickViewHandler inst;
        private readonly ImperaQuickViewPopupHandler popupInst;
        private readonly ImperaQuickViewDrawHandler drawInst;

        private static ImperaQuickViewHandler Instance
        {
            get { return inst ?? (inst = new ImperaQuickViewHandler()); }
        }

        #endregion

        #region Constructor

        private ImperaQuickViewHandler()
        {
            popupInst = new ImperaQuickViewPopupHandler();
            drawInst = new ImperaQuickViewDrawHandler();
        }

        #endregion

        #region Public Static Methods

        public static void Draw(IElementVisitorHost host, DrawToolTipEventArgs e)
        {
            if (host == null ||
                e == null ||
                e.AssociatedControl == null ||
                e.AssociatedControl.Disposing ||
                e.AssociatedControl.IsDisposed)
                return;

            try
            {
                // The args must be set before Visit, because the visitor overloads take only the
                // element and read the args from this property.
                Instance.drawInst.DrawToolTipEventArgs = e;
                host.Visit(Instance.drawInst);
            }
            catch (Exception ee)
            {
                Errors.OnError(typeof(ImperaQuickViewDrawHandler), ee);
            }

        }

        public static void Popup(IElementVisitorHost host, PopupEventArgs e)
        {
            if (host == null ||
                e == null ||
                e.AssociatedControl == null ||
                e.AssociatedControl.Disposing ||
                e.AssociatedControl.IsDisposed)
                return;

            try
            {
                // Same hand-off as Draw; the chosen popup overload sets Cancel or ToolTipSize on
                // these args.
                Instance.popupInst.PopUpEventArgs = e;
                host.Visit(Instance.popupInst);
            }
            catch (Exception ee)
            {
                Errors.OnError(typeof(ImperaQuickViewDrawHandler), ee);
            }
        }

        #endregion

        #region Nested type : ImperaQuickViewPopupHandler

        /// <summary>
        /// Sizing pass: each overload either cancels the tooltip or sets ToolTipSize, and every
        /// overload clears PopUpEventArgs afterwards, so each Popup call has to set it anew.
        /// </summary>
        private class ImperaQuickViewPopupHandler : IElementVisitorManager
        {
            #region Properties & Parameters

            private PopupEventArgs _popUpEventArgs;

            internal PopupEventArgs PopUpEventArgs
            {
                get { return _popUpEventArgs; }
                set { _popUpEventArgs = value; }
            }

            #endregion

            #region IElementVisitorManager Members

            public void Visit(EmailClass element)
            {
                // Element types with no quick view cancel the tooltip, and the args are cleared so
                // the shared visitor keeps no reference to them.
                PopUpEventArgs.Cancel = true;
                PopUpEventArgs = null;
            }

            public void Visit(TaskClass element)
            {
                PopUpEventArgs.Cancel = true;
                PopUpEventArgs = null;
            }

            public void Visit(TagClass element)
            {
                // Groups and plain tags get different cards; each branch sets the size and then
                // clears the args.
                if (element.IsGroup)
                    VisitWorkspace(element);
                else
                {
                    VisitTag(element);
                }
            }

            private void VisitWorkspace(TagClass element)
            {
                // pictureColumnWidth only feeds Math.Max. cardHeight is 52 px, which leaves room
                // for the 47 px picture frame drawn at y=3 (3 + 47 = 50).
                int pictureColumnWidth = 51;
                int width = 51;
                int cardHeight = 52;
                using (var underlinedFont = new Font(
                    AlriTia.Extra.MoreQuameLia.Theme.Fonts.DefaultFont.FontFamily, 7, FontStyle.Underline))
                {
                    int count = 0;
                    var list = Tagging.Instance.GetContactsAndTeamsOf(element.ID);
                    // Each of the first four members adds its caption width in the underlined 7 pt
                    // font plus 2, then 12 more; the loop stops at four because Draw lists no more
                    // than that. Example: six members whose captions measure 40 px give 51 + 4 ×
                    // 54 = 267.
                    foreach (var member in list)
                    {
                        count++;
                        width += TextRenderer.MeasureText(member.Caption, underlinedFont).Width + 2;
                        width += 12;
                        if (count == 4)
                        {
                            break;
                        }
                    }
                    // When there are members, the "Members : " label and, past four members, a "(n
                    // more)" suffix are added. If those measure 50 and 45, the six-member example
                    // reaches 267 + 52 + 47 = 366.
                    if (count > 0)
                    {
                        width += TextRenderer.MeasureText("Members : ",
                                                          AlriTia.Extra.MoreQuameLia.Theme.Fonts.DefaultFont,
                                                          new Size(200, 32)).Width +
                                 2;
                        if (list.Count > 4)
                        {
                            string moreText = string.Format("({0} more)", list.Count - 4);
                            width += TextRenderer.MeasureText(moreText,
                                                              AlriTia.Extra.MoreQuameLia.Theme.Fonts.DefaultFont).Width +
                                     2;
                        }
                    }
                    else
                    {
                        // With no members, only the empty-group text is added; for example 51 +
                        // 110 = 161, which the minimum below raises to 200.
                        width +=
                            TextRenderer.MeasureText("This group is empty.", underlinedFont).Width;
                    }
                }

                PopUpEventArgs.Cancel = false;
                // Short groups still get a 200 × 52 card, because the width is never below 200 and
                // the height stays fixed.
                PopUpEventArgs.ToolTipSize = new Size(Math.Max(200, Math.Max(pictureColumnWidth, width)), cardHeight);
                PopUpEventArgs = null;
            }

            private void VisitTag(TagClass element)
            {
                int pictureColumnWidth = 51;
                int width = 51;
                int cardHeight = 52;
                using (var underlinedFont = new Font(
                    AlriTia.Extra.MoreQuameLia.Theme.Fonts.DefaultFont.FontFamily, 7, FontStyle.Underline))
                {
                    // Only the category line is measured; the overview that Draw adds below it
                    // wraps inside the card width and adds nothing here. Example: a category line
                    // measuring 90 px gives 51 + 92 = 143, which is raised to 200.
                    var category = Tagging.Instance.GetCategory(element.ObjectID);
                    var name = category == null ? "No Category." : "In category " + category.Caption;
                    width += TextRenderer.MeasureText(name, AlriTia.Extra.MoreQuameLia.Theme.Fonts.DefaultFont).Width + 2;
                }

                PopUpEventArgs.Cancel = false;
                PopUpEventArgs.ToolTipSize = new Size(Math.Max(200, Math.Max(pictureColumnWidth, width)), cardHeight);
                PopUpEventArgs = null;
            }


            public void Visit(MeetingClass element)
            {
                PopUpEventArgs.Cancel = true;
                PopUpEventArgs = null;
            }

            public void Visit(BaseDocumentClass element)
            {
                PopUpEventArgs.Cancel = true;
                PopUpEventArgs = null;
            }

            /// <summary>
            /// width covers the e-mail row: label + address + 10 px. phoneRowWidth holds the width
            /// of the phone row drawn at y=34. The wider row sets the card width, with a minimum of
            /// 200, and the height is fixed at 52.
            /// </summary>
            public void Visit(ContactClass element)
            {
                int phoneRowWidth = 51;
                int width = 51;
                //We need to build up the toolTip strings before
                //hand due to the fact that we need to determine the
                //ToolTip size up front for the "DrawWindow".
                using (Font underlinedFont = new Font(Extra.MoreQuameLia.Theme.Fonts.DefaultFont.FontFamily, 7, FontStyle.Underline)
                    )
                {
                    width += TextRenderer.MeasureText("Primary Email :", underlinedFont).Width;
                    width += TextRenderer.MeasureText(element.Email, underlinedFont).Width;
                    width += 10;
                    // Each phone that is present adds its label and number, and the unknown-phones
                    // text is added only when both phones are empty, matching what Draw writes.
                    // Example: a home label of 35 px and a number of 60 px with no work phone give
                    // 51 + 95 = 146, so the e-mail row or the 200 minimum decides the width.
                    if (!string.IsNullOrEmpty(element.HomePhone))
                    {
                        phoneRowWidth += TextRenderer.MeasureText("Home :",
                                                              Extra.MoreQuameLia.Theme.Fonts.DefaultFont).Width;
                        phoneRowWidth += TextRenderer.MeasureText(element.HomePhone, underlinedFont).Width;
                    }
                    if (!string.IsNullOrEmpty(element.Workphone))
                    {
                        phoneRowWidth += TextRenderer.MeasureText("Workphone :",
                                                              Extra.MoreQuameLia.Theme.Fonts.DefaultFont).Width;
                        phoneRowWidth += TextRenderer.MeasureText(element.Workphone, underlinedFont).Width;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(element.HomePhone))
                        {
                            phoneRowWidth += TextRenderer.MeasureText("Phone numbers unknown.", underlinedFont).Width;
                        }
                    }
                }

                PopUpEventArgs.Cancel = false;
                PopUpEventArgs.ToolTipSize = new Size(Math.Max(200, Math.Max(phoneRowWidth, width)), 52);
                PopUpEventArgs = null;
            }

            public void Visit(ThinContactClass element)
            {
                // A thin contact is expanded to a full contact through the factory and then
                // measured by the contact overload, so both kinds share one card layout.
                Visit(ElementsFactory.Instance.GenerateContact(element.ID));
            }

            public void Visit(CommentClass element)
            {
                PopUpEventArgs.Cancel = true;
                PopUpEventArgs = null;
            }

            public void Visit(NotificationClass notificationClass)
            {
                PopUpEventArgs.Cancel = true;
                PopUpEventArgs = null;
            }

            public void Visit(SubDiscussionClass subDiscussionClass)
            {
                PopUpEventArgs.Cancel = true;
                PopUpEventArgs = null;
            }

            public void Visit(CategoryClass categoryClass)
            {
                PopUpEventArgs.Cancel = true;
                PopUpEventArgs = null;
            }

            #endregion
        }

        #endregion

        #region Nested type : ImperaQuickViewDrawHandler

        /// <summary>
        /// Paints the card whose size the popup visitor chose. The overloads for types that the
        /// popup cancels are left empty.
        /// </summary>
        private class ImperaQuickViewDrawHandler : IElementVisitorManager
        {
            #region Properties & Parameters

            private DrawToolTipEventArgs _drawToolTipEventArgs;

            internal DrawToolTipEventArgs DrawToolTipEventArgs
            {
                get { return _drawToolTipEventArgs; }
                set { _drawToolTipEventArgs = value; }
            }

            #endregion

            #region IElementVisitorManager Members

            public void Visit(EmailClass element)
            {
            }

            public void Visit(TaskClass element)
            {
            }

            public void Visit(TagClass element)
            {
                if (element.IsGroup)
                    VisitWorkspace(element);
                else
                    VisitTag(element);
            }

            public void VisitWorkspace(TagClass element)
            {
                Graphics g = DrawToolTipEventArgs.Graphics;
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                // DrawBackground fills the tooltip first; everything below is painted over it.
                DrawToolTipEventArgs.DrawBackground();

                //BackGround
                Bitmap background = Resources.PictureBackground;
                // 47 × 47 frame at (3,3); the 41 × 41 icon at (6,6) sits 3 px inside it on every
                // side.
                g.DrawImage(background, 3, 3, 47, 47);

                //icon
                Bitmap icon = Resources.SidebarHeader_group;
                g.DrawImage(icon, 6, 6, 41, 41);

                //Write the title
                int h = 3;
                using (Brush titleBrush = AlriTia.Extra.MoreQuameLia.Theme.Brushes.DarkBlueTitleBrushCopy)
                {
                    using (Font titleFont = AlriTia.Extra.MoreQuameLia.Theme.Fonts.DefaultFontBoldCopy)
                    {
                        g.DrawString(element.Caption, titleFont, titleBrush, 51, h);
                    }
                }
                // Text rows are 15 px apart: the title is at y=3 and the members row at y=18.
                h += 15;

                //Write the contents

                using (Font textFont = new Font(
                    Extra.MoreQuameLia.Theme.Fonts.DefaultFont.FontFamily, 7))
                {
                    using (SolidBrush unSelectedItemTextBrush = new SolidBrush(Colors.DefaultFontColor))
                    {
                        int p = 51;
                        int count = 0;
                        var list = Tagging.Instance.GetContactsAndTeamsOf(element.ID);
                        if (list != null && list.Count > 0)
                        {
                            g.DrawString("Members : ", AlriTia.Extra.MoreQuameLia.Theme.Fonts.DefaultFont,
                                         unSelectedItemTextBrush, new RectangleF(p, h, 200f, 32f));

                            // The member strip starts after the label: p = 51 + label width + 2.
                            p += TextRenderer.MeasureText("Members : ", textFont).Width + 2;
                            using (Font linkFont = new Font(
                                    AlriTia.Extra.MoreQuameLia.Theme.Fonts.DefaultFont.FontFamily, 7,
                                    FontStyle.Underline))
                            {
                                // Each member draws its icon 3 px above the text row and then its
                                // caption. p advances by the icon width, the caption width
                                // measured in the underlined font, and 2 px. Only four members are
                                // drawn, mirroring the popup measurement.
                                foreach (var member in list)
                                {
                                    count++;
                                    var memberIcon = UIProxyIconsLibrary.Instance.GetIcon(member.IconID);
                                    g.DrawImage(memberIcon, p, h - 3);
                                    p += memberIcon.Width;
                                    g.DrawString(member.Caption, textFont, unSelectedItemTextBrush, p, h);
                                    p += TextRenderer.MeasureText(member.Caption, linkFont).Width;

                                    p += 2; //2px of space


                                    if (count == 4)
                                    {
                                        break;
                                    }
                                }
                            }
                            // The count of members not shown is written where the strip ended; for
                            // example, six members give "(2 more)".
                            if (list.Count > 4)
                            {
                                string moreText = string.Format("({0} more)", list.Count - 4);
                                g.DrawString(moreText, textFont, unSelectedItemTextBrush, p, h);
                            }
                        }
                        else
                        {
                            //Send them a noresult code
                            g.DrawString("Only you in the workspace.", textFont, unSelectedItemTextBrush, p, h);
                        }
                        h += 15;
                        p = 51;
                    }
                }
                // Clears the args so the shared visitor does not keep them after painting.
                DrawToolTipEventArgs = null;
            }

            public void VisitTag(TagClass element)
            {
                Graphics g = DrawToolTipEventArgs.Graphics;
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                DrawToolTipEventArgs.DrawBackground();

                //BackGround
                Bitmap background = Resources.PictureBackground;
                g.DrawImage(background, 3, 3, 47, 47);

                //icon
                Bitmap icon = Resources.SidebarHeader_tag;
                g.DrawImage(icon, 6, 6, 41, 41);

                //Write the title
                int h = 3;
                using (Brush titleBrush = AlriTia.Extra.MoreQuameLia.Theme.Brushes.DarkBlueTitleBrushCopy)
                {
                    using (Font titleFont = AlriTia.Extra.MoreQuameLia.Theme.Fonts.DefaultFontBoldCopy)
                    {
                        g.DrawString(element.Caption, titleFont, titleBrush, 51, h);
                    }
                }
                h += 15;

                //Write the contents

                using (Font textFont = new Font(
                    Extra.MoreQuameLia.Theme.Fonts.DefaultFont.FontFamily, 7))
                {
                    using (SolidBrush unSelectedItemTextBrush = new SolidBrush(Colors.DefaultFontColor))
                    {
                        int p = 51;
                        var category = Tagging.Instance.GetCategory(element.ObjectID);
                        // The category line sits at y=18. Below it, the overview goes in a box
                        // from x=51 to 4 px short of the tooltip's right edge and 32 px tall, so
                        // long text wraps; a 200 px tooltip gives a box 145 px wide.
                        var name = category == null ? "No Category." : "In category " + category.Caption;
                        g.DrawString(name, textFont, unSelectedItemTextBrush, p, h);
                        h += 15;
                        p = 51;
                        var overview = element.Overview;
                        if (!string.IsNullOrEmpty(overview))
                        {
                            g.DrawString(overview, textFont, unSelectedItemTextBrush,
                                         new RectangleF(p, h, DrawToolTipEventArgs.Bounds.Width - p - 4, 32));
                        }
                        else
                        {
                            //Send them a noresult code
                            g.DrawString("No overview.", textFont, unSelectedItemTextBrush, p, h);
                        }
                    }
                }
                DrawToolTipEventArgs = null;
            }

            public void Visit(MeetingClass element)
            {
            }

            public void Visit(BaseDocumentClass element)
            {
            }

            public void Visit(ContactClass element)
            {
                Graphics g = DrawToolTipEventArgs.Graphics;
                g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
                DrawToolTipEventArgs.DrawBackground();

                //BackGround
                Bitmap background = Resources.PictureBackground;
                g.DrawImage(background, 3, 3, 47, 47);


                //Draw a picture and the box around it.
                Image pic = PicturesCache.Instance.GetPicture(element.PictureID) ??
                            Resources.ContactHeaderPicture;
                g.DrawImage(pic, 6, 6, 41, 41);

                //Write the title
                using (Brush brush = AlriTia.Extra.MoreQuameLia.Theme.Brushes.DarkBlueTitleBrushCopy)
                {
                    using (Font titleFont = AlriTia.Extra.MoreQuameLia.Theme.Fonts.DefaultFontBoldCopy)
                    {
                        g.DrawString(element.Caption, titleFont, brush, 51, 3);
                    }
                }

                //Draw the Email ID (and the title)
                using (SolidBrush b = new SolidBrush(Colors.DefaultFontColor))
                {
                    using (Font fontNormal = new Font(Extra.MoreQuameLia.Theme.Fonts.DefaultFont.FontFamily,
                                                      7))
                    {
                        g.DrawString("Primary Email :", fontNormal, b, 51, 20);
                        // Measured with the tooltip's Graphics so the address starts right after
                        // the label as it was actually drawn.
                        int emailLabelWidth = TextRenderer.MeasureText(g, "Primary Email :", fontNormal).Width;

                        using (Font fontUnderline = new Font(fontNormal, FontStyle.Underline))
                            g.DrawString(element.Email, fontUnderline, b, 51 + emailLabelWidth, 20);

                        int phoneX = 51;
                        if (!string.IsNullOrEmpty(element.HomePhone))
                        {
                            g.DrawString("Home :", fontNormal, b, phoneX, 34);
                            int homeLabelWidth = TextRenderer.MeasureText(g, "Home :", fontNormal).Width;

                            g.DrawString(element.HomePhone, fontNormal, b, phoneX + homeLabelWidth, 34);

                            // phoneX is the x where the next phone entry starts. It is still 51
                            // only when no home phone was drawn.
                            phoneX += homeLabelWidth + TextRenderer.MeasureText(element.HomePhone, fontNormal).Width;
                        }
                        // The work phone starts at phoneX, right after the home phone when one was
                        // drawn, on the same y=34 row.
                        if (!string.IsNullOrEmpty(element.Workphone))
                        {
                            g.DrawString("Workphone :", fontNormal, b, phoneX, 34);
                            int workLabelWidth = TextRenderer.MeasureText(g, "Workphone :", fontNormal).Width;
                            g.DrawString(element.Workphone, fontNormal, b, phoneX + workLabelWidth, 34);
                        }
                        else
                        {
                            if (phoneX == 51)
                            {
                                g.DrawString("Phone numbers unknown.", fontNormal, b, phoneX, 34);
                            }
                        }
                    }
                }
                DrawToolTipEventArgs = null;
            }

            public void Visit(ThinContactClass element)
            {
                // Same expansion as in the popup visitor, so the painted card matches the measured
                // one.
                Visit(ElementsFactory.Instance.GenerateContact(element.ID));
            }

            public void Visit(CommentClass element)
            {
            }

            public void Visit(NotificationClass notificationClass)
            {
            }

            public void Visit(SubDiscussionClass subDiscussionClass)
            {
            }

            public void Visit(CategoryClass categoryClass)
            {
            }

            #endregion
        }

        #endregion
    }
}
