/*
 * Builds one sidebar feed row for an attachment: a bold subject link that opens the attachment on
 * left click, a fixed-width date area, and a 16-pixel save icon that asks for a target path and
 * passes the save request on. Init runs the base setup first and then places the save button,
 * whose bounds depend on Width and RTL. Calling Init again recomputes the bounds of spots that
 * already exist instead of creating new ones. In right-to-left layout every rectangle is mirrored:
 * the subject sits left of the picture, and the date and save button move to the left edge.
 */
namespace AlriTia.SideBar.ContentSidebar
{
    #region using directives

    using System.Drawing;
    using System.Windows.Forms;
    using QuariVia.Assistants;
    using QuariVia.Outlook;
    using AlriTia.Controls.Wall.Tech;
    using AlriTia.Controls.Wall.Tech2;
    using static AlriTia.Extra.MoreQuameLia.Theme;
    using static AlriTia.Extra.MoreQuameLia;
    using AlriTia.SideBar.ContentSidebar.FeedStrategies;
    using AlriTia.SimpleControls.Buttons;
    using AlriTia.Windows;

    #endregion

    public class AttachmentFeedItem : ConversationFeedItemBase<AttachmentConversationItem>
    {
        //layout properties
        private const int saveButtonWidth = 16;

        //layout controls
        private HotSpot2 saveButtonSpot;

        public AttachmentFeedItem()
        {
            // Set in the constructor so it is in place before Init. The subject width subtracts
            // RightMarginWidth when it is set, and without it InitSaveButton creates no save
            // button.
            hasRightMargin = true;
        }

        public override void Init(AttachmentConversationItem item)
        {
            base.Init(item);
            InitSaveButton();
        }

        #region subject
        protected override void InitSubjectControl()
        {

            // The first visible call creates the spot, and later calls only recompute its bounds
            // and register it again. Example, left-to-right with Width 300, PicRightPosition 40
            // and RightMarginWidth 20: x = 42 and width = 300 - 40 - 4 - 35 - 20 = 201, so the
            // link ends at 243, one pixel before the date rectangle at 300 - 1 - 35 - 20 = 244.
            if (SubjectVisible && subjectSpot == null)
            {
                subjectSpot = new HotSpot2(this)
                {
                    ControlType = typeof(LinkBoldOver),
                    InstantiateStrategy = subjectInst
                };
                if (RTL)
                    subjectSpot.Bounds = new Rectangle(DateWidth + 2 + (hasRightMargin ? RightMarginWidth : 0), 1, PicLeftPosition - 4 - DateWidth - (hasRightMargin ? RightMarginWidth : 0), 15);
                else
                    subjectSpot.Bounds = new Rectangle(PicRightPosition + 2, 1, Width - PicRightPosition - 4 - DateWidth - (hasRightMargin ? RightMarginWidth : 0), 15);
                AddHotSpot(subjectSpot);
            }
            else
            {
                if (SubjectVisible)
                {
                    if (RTL)
                        subjectSpot.Bounds = new Rectangle(DateWidth + 2 + (hasRightMargin ? RightMarginWidth : 0), 1, PicLeftPosition - 4 - DateWidth - (hasRightMargin ? RightMarginWidth : 0), 15);
                    else
                        subjectSpot.Bounds = new Rectangle(PicRightPosition + 2, 1, Width - PicRightPosition - 4 - DateWidth - (hasRightMargin ? RightMarginWidth : 0), 15);
                    AddHotSpot(subjectSpot);
                }
            }
        }

        protected override void subjectInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            // Each instantiation sets every displayed property from this row's current state.
            if (fixPosition) FixLocation(obj, controlPlaceHolder);
            ILink linkLabel = obj as ILink;
            // A control that is already disposed or being disposed is left untouched.
            if (linkLabel == null || linkLabel.control.IsDisposed || linkLabel.control.Disposing) return;
            linkLabel.BackColor = BackgroundBrushColor;
            linkLabel.SetTextAndToolTip(Subject, null);
            linkLabel.RightToLeft = RTL ? RightToLeft.Yes : RightToLeft.No;
            linkLabel.ActiveLinkColor = Theme.Colors.LinkFontColor;
            linkLabel.LinkColor = Theme.Colors.LinkFontColor;
            linkLabel.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            linkLabel.LinkClicked += OnSubjectMouseClick;
        }

        protected override void OnSubjectMouseClick(object sender, LinkLabelLinkClickedEventArgs e)
        {
            base.OnSubjectMouseClick(sender, e);
            // The base handler runs for every button, but only a left click opens the attachment
            // by its ID.
            if (e.Button == MouseButtons.Left)
            {
                //open the attachment
                QuariVia.Assistants.General.Instance.OpenDocument(item.ID);
            }
        }
        #endregion

        #region date
        protected override int DateWidth
        {
            // A fixed 35 pixels, which the subject bounds and DateRectangle both use.
            get { return 35; }
        }

        protected override Rectangle DateRectangle
        {
            get
            {
                // Mirrored placement: just after the margin on the left in RTL, otherwise ending
                // RightMarginWidth + 1 pixels from the right edge.
                if (RTL)
                    return new Rectangle(1 + RightMarginWidth, 1, DateWidth, 13);
                return new Rectangle(Width - 1 - DateWidth - RightMarginWidth, 1, DateWidth, 13);
            }
        }
        #endregion

        #region save button
        private Rectangle SaveButtonRect
        {
            get
            {
                // A 16-pixel square 2 pixels from the outer edge, so it falls inside the margin
                // that the subject and date leave free.
                if (RTL)
                    return new Rectangle(2, 1, saveButtonWidth, saveButtonWidth);
                return new Rectangle(Width - 2 - saveButtonWidth, 1, saveButtonWidth, saveButtonWidth);
            }
        }

        protected void InitSaveButton()
        {
            // Rows without the right margin get no save button.
            if (!hasRightMargin)
                return;

            if (saveButtonSpot == null)
            {
                saveButtonSpot = new HotSpot2(this)
                {
                    ControlType = typeof(ExSaveOver),
                    Bounds = SaveButtonRect,
                    InstantiateStrategy = saveButtonInst,
                    DeactivateOnLostFocus = false,
                    DeactivateOnMouseLeave = true
                };
                AddHotSpot(saveButtonSpot);
                InitSpot(saveButtonSpot);
            }
            else
            {
                // Later Init calls only move the existing spot to the current bounds and
                // reinitialise it.
                saveButtonSpot.Bounds = SaveButtonRect;
                ReInitSpot(saveButtonSpot);
            }
        }

        private void saveButtonInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition) FixLocation(control, controlPlaceHolder);
            IButton btn = control as IButton;
            if (btn == null) return;
            btn.Click += saveButton_Click;
            btn.BackColor = BackgroundBrushColor;
        }

        private void saveButton_Click(object sender, System.EventArgs e)
        {
            string savePath;
            // The dialog is seeded with the document name and its extension. Only OK forwards the
            // chosen path together with the item ID, and the row repaints either way.
            if (DialogResult.OK == DialogsAssistant.SaveAsDialog(item.DocumentName, System.IO.Path.GetExtension(item.DocumentName), out savePath))
                OutlookRequestsGateway.Instance.FireSaveAsDocument(item.ID,savePath);
            Invalidate();
        }
        #endregion
    }
}
