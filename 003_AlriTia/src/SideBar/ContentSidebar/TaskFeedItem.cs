/*
 * Shows a task conversation in the content sidebar. Alongside the inherited subject line, it shows
 * a completion checkbox over the picture area, a due-date line, an assigned-to line and, if the
 * task has one, a bookmark button. Each of these is a HotSpot2 whose real control is set up by an
 * instantiate-strategy callback, which styles it and wires its clicks. Init calls base.Init first,
 * then each spot initializer: on the first call it creates and registers the spot, and on later
 * calls it moves the spot to fresh bounds and re-initializes it, so one instance can be reused for
 * another item.
 */
namespace AlriTia.SideBar.ContentSidebar
{
    using System;
    using System.Drawing;
    using QuariVia.Assistants;
    using QuariVia.Data;
    using QuariVia.Outlook;
    using AlriTia.Controls.Wall.Tech;
    using AlriTia.SideBar.ContentSidebar.FeedStrategies;
    using AlriTia.SimpleControls.Buttons;
    using AlriTia.SimpleControls.Buttons.Abstracts;
    using AlriTia.Extra;
    using static AlriTia.Extra.MoreQuameLia.Theme;

    public class TaskFeedItem : ConversationFeedItemBase<TaskConversationItem>
    {
        private const int bookmarkButtonWidth = 16;
        private const string NoDueDate = "";
        private const string NoAssignedTo = "Assigned to no one.";
        /// <summary>
        /// Static, so one loaded image is shared by every task item as its default picture.
        /// </summary>
        private static Image Task_notDone = More.GetImage("Task_notDone.png");
        private HotSpot2 bookmarkSpot;
        private HotSpot2 completedSpot;
        private HotSpot2 dueDateSpot;
        private HotSpot2 assignedToSpot;


        #region Constructors


        public TaskFeedItem()
        {
            hasRightMargin = false;
        }



        #endregion


        #region Properties


        public override Image PicDefault
        {
            get
            {
                return Task_notDone;
            }
        }

        /// <summary>
        /// Clearing assignedToStrSet before the assigned-to spot is set up forces the assignee text
        /// to be looked up again for the new item rather than reusing the previous item's cached
        /// value.
        /// </summary>
        public override void Init(TaskConversationItem item)
        {
            base.Init(item);
            InitBookmarkButton();
            InitDueDateSpot();
            assignedToStrSet = false;
            InitAssignedToSpot();
        }
        protected override bool ShowRecipientsIndicator
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// On the first call, creates the checkbox spot at PicBounds. On later calls it only
        /// updates the bounds and re-initializes, so no duplicate spot is added.
        /// </summary>
        protected override void InitPicControl()
        {
            if (completedSpot == null)
            {
                completedSpot = new HotSpot2(this)
                                    {
                                        ControlType = typeof(ExTaskButton),
                                        Bounds = PicBounds,
                                        InstantiateStrategy = checkboxInst,
                                        DeactivateOnLostFocus = false,
                                        DeactivateOnMouseLeave = true
                                    };
                AddHotSpot(completedSpot);
            }
            else
            {
                completedSpot.Bounds = PicBounds;
                ReInitSpot(completedSpot);
            }
        }
        /// <summary>
        /// Sets the checkbox state from item.Completed and hooks cb_Click. A control that is not an
        /// IDualModeButton is only positioned.
        /// </summary>
        private void checkboxInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition)
                FixLocation(control, controlPlaceHolder);
            var checkbox = control as IDualModeButton;
            if (checkbox == null)
                return;
            checkbox.Set(item.Completed);
            checkbox.Click += cb_Click;
            checkbox.BackColor = BackgroundBrushColor;
        }
        /// <summary>
        /// Writes the button's new state back to item.Completed, then re-initializes the spot so
        /// the checkbox is rebuilt from that value. A sender that is not an ExDualModeButton is
        /// ignored.
        /// </summary>
        private void cb_Click(object sender, EventArgs e)
        {
            var button = sender as ExDualModeButton;
            if (button == null)
                return;
            item.Completed = button.IsSet;
            ReInitSpot(completedSpot);
        }
        /// <summary>
        /// A left-click builds a header from the task's ObjectID and ID and opens it externally. If
        /// no header comes back, nothing opens. Other buttons fall through to the base handling.
        /// </summary>
        protected override void OnSubjectMouseClick(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                BaseContentClass header = DataProvider.GenerateHeader(item.ObjectID, item.ID);
                if (header != null)
                    ExternalOpenVisitorManager.ExternalOpen(header);
            }
            else
                base.OnSubjectMouseClick(sender, e);
        }


        /// <summary>
        /// A 16x16 box at y=34, 2px from the left edge in right-to-left layout, otherwise 2px from
        /// the right. For example, with Width 300 it sits at x = 300 - 2 - 16 = 282.
        /// </summary>
        private Rectangle BookmarkButtonRect
        {
            get
            {
                if (RTL)
                    return new Rectangle(2, 34, bookmarkButtonWidth, 16);
                return new Rectangle(Width - 2 - bookmarkButtonWidth, 34, bookmarkButtonWidth, 16);
            }
        }

        protected void InitBookmarkButton()
        {
            // Without a bookmark no spot is created, and one left by an earlier Init is removed.
            if (!item.HasBookmark)
            {
                if (bookmarkSpot != null)
                {
                    RemoveHotSpot(bookmarkSpot);
                    bookmarkSpot = null;
                }
                return;
            }
            // Unlike the due-date and assigned-to spots, a newly created bookmark spot gets
            // InitSpot right after being registered.
            if (bookmarkSpot == null)
            {
                bookmarkSpot = new HotSpot2(this)
                                        {
                                            ControlType = typeof(ExBookmark),
                                            Bounds = BookmarkButtonRect,
                                            InstantiateStrategy = bookmarkButtonInst,
                                            DeactivateOnLostFocus = false,
                                            DeactivateOnMouseLeave = true
                                        };
                AddHotSpot(bookmarkSpot);
                InitSpot(bookmarkSpot);
            }
            else
            {
                bookmarkSpot.Bounds = BookmarkButtonRect;
                ReInitSpot(bookmarkSpot);
            }
        }
        private void bookmarkButtonInst(IComeToLife control, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition)
                FixLocation(control, controlPlaceHolder);
            var button = control as IButton;
            if (button == null)
                return;
            button.Click += bookmarkButton_Click;
            button.BackColor = BackgroundBrushColor;
        }
        /// <summary>
        /// Asks the Outlook gateway to jump to this task's bookmark, then repaints the item.
        /// </summary>
        private void bookmarkButton_Click(object sender, EventArgs e)
        {
            OutlookRequestsGateway.Instance.FireJumpToBookmark(item.BookmarkData);
            Invalidate();
        }


        #region DueDate



        /// <summary>
        /// DateTime.MinValue stands for no due date and yields NoDueDate. Any other date becomes a
        /// friendly day string.
        /// </summary>
        private string DueDate
        {
            get
            {
                DateTime nullValue = DateTime.MinValue;
                return !nullValue.Equals(item.DueDate) ? TextTransformer.DateToFriendlyDateStringDays(item.DueDate, true) : NoDueDate;
            }
        }

        /// <summary>
        /// Time comes before date, formatted in the current culture's short time and short date
        /// patterns.
        /// </summary>
        private string DueDateAndTime
        {
            get
            {
                return string.Format("{0} {1}", item.DueDate.ToShortTimeString(), item.DueDate.ToShortDateString());
            }
        }

        /// <summary>
        /// A 13px-high line at y=14 whose width is Width - PicDim - 12. For example, Width 300 and
        /// PicDim 40 give 248. In left-to-right layout it starts 2px right of the picture.
        /// </summary>
        protected virtual Rectangle DueDateRectangle
        {
            get
            {
                if (RTL)
                    return new Rectangle(2, 14, Width - PicDim - 2 - 10, 13);
                return new Rectangle(PicRightPosition + 2, 14, Width - PicDim - 2 - 10, 13);
            }
        }

        protected virtual void InitDueDateSpot()
        {
            if (dueDateSpot == null)
            {
                dueDateSpot = new HotSpot2(this)
                                      {
                                          ControlType = typeof(QuameLiaWallControlFactory.LabelSmallOver),
                                          Bounds = DueDateRectangle,
                                          InstantiateStrategy = dueDateInst
                                      };
                AddHotSpot(dueDateSpot);
            }
            else
            {
                dueDateSpot.Bounds = DueDateRectangle;
                ReInitSpot(dueDateSpot);
            }
        }
        /// <summary>
        /// Label text and tooltip get the same string. When a due date exists, that string is "Due
        /// Date:" followed by time and date; otherwise it is the DueDate fallback.
        /// </summary>
        private void dueDateInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition)
                FixLocation(obj, controlPlaceHolder);
            ILabel label = obj as ILabel;
            if (label == null)
                return;
            label.BackColor = BackgroundBrushColor;
            label.AutoSize = false;
            label.RightToLeft = RTL ? System.Windows.Forms.RightToLeft.Yes : System.Windows.Forms.RightToLeft.No;
            label.ForeColor = Colors.DefaultFontColor;
            label.Text =
                label.CustomToolTip =
                    !DateTime.MinValue.Equals(item.DueDate) ? string.Format("Due Date: {0}", DueDateAndTime) : DueDate;
        }

        #endregion


        #region AssignedTo



        /// <summary>
        /// Cache for AssignedToStr. It is valid only while assignedToStrSet is true, and Init
        /// clears that flag.
        /// </summary>
        private string assignedToStr;
        private bool assignedToStrSet = false;
        private string AssignedToStr
        {
            get
            {
                // Computed once per Init, so the contact lookup runs only on the first read after it;
                // later changes to the assignee are not picked up.
                if (assignedToStrSet)
                    return assignedToStr;
                assignedToStrSet = true;
                // An AssignedToID of 0 means no assignee and skips the contact lookup.
                if (item.AssignedToID == 0)
                    return assignedToStr = NoAssignedTo;
                var contact = DataProvider.GenerateContact(item.AssignedToID);
                // A contact lookup that returns null gets the same "no one" text as an unassigned
                // task.
                if (contact == null)
                    return assignedToStr = NoAssignedTo;
                return assignedToStr = string.Format("Assigned To: {0}", contact.Caption);
            }
        }

        /// <summary>
        /// Same width and height as the due-date line but at y=29, so the two lines sit 15px apart.
        /// </summary>
        protected virtual Rectangle assignedToRectangle
        {
            get
            {
                if (RTL)
                    return new Rectangle(2, 29, Width - PicDim - 2 - 10, 13);
                return new Rectangle(PicRightPosition + 2, 29, Width - PicDim - 2 - 10, 13);
            }
        }
        protected virtual void InitAssignedToSpot()
        {
            if (assignedToSpot == null)
            {
                assignedToSpot = new HotSpot2(this)
                                   {
                                       ControlType = typeof(QuameLiaWallControlFactory.LabelSmallOver),
                                       Bounds = assignedToRectangle,
                                       InstantiateStrategy = assignedToInst
                                   };
                AddHotSpot(assignedToSpot);
            }
            else
            {
                assignedToSpot.Bounds = assignedToRectangle;
                ReInitSpot(assignedToSpot);
            }
        }
        /// <summary>
        /// Styles the label like the due-date label and fills both its text and its tooltip from
        /// the cached AssignedToStr.
        /// </summary>
        private void assignedToInst(IComeToLife obj, HotSpot2 controlPlaceHolder, bool fixPosition)
        {
            if (fixPosition)
                FixLocation(obj, controlPlaceHolder);
            ILabel label = obj as ILabel;
            if (label == null)
                return;
            label.BackColor = BackgroundBrushColor;
            label.AutoSize = false;
            label.RightToLeft = RTL ? System.Windows.Forms.RightToLeft.Yes : System.Windows.Forms.RightToLeft.No;
            label.ForeColor = Colors.DefaultFontColor;
            label.Text = label.CustomToolTip = AssignedToStr;
        }

        #endregion


        #endregion
    }

}
