/*
 * Builds the reusable WinForms controls drawn on a wall and attaches hover quick-view text to
 * them. The factory class wraps a FactoryControlAnalyzer. Each Load method asks the analyzer
 * whether a control type is already loaded and, if not, hands it a lambda that creates and
 * configures an instance. Each matching RegisterQuickView method returns false until its type is
 * loaded. Once it is, the method fetches that type's control from a HotSpotsManager and registers
 * it with a quick-view manager. LabelOver is one of these controls: a Label that exposes itself
 * through IComeToLife and keeps at most one handler per proxied event.
 */
#region Usings

using AlriTia.Controls.Complex.ActionsItems;
using AlriTia.Controls.Wall;
using AlriTia.Controls.Wall.Controls;
using AlriTia.Controls.Wall.ImperaWallInnerControls;
using AlriTia.Controls.Wall.Items;
using AlriTia.Controls.Wall.Tech2;
using AlriTia.Proxies;
using AlriTia.SimpleControls.Buttons;
using System;
using System.Windows.Forms;

#endregion

namespace AlriTia.Controls.Wall.Tech
{
    /// <summary>
    /// Every operation is keyed by a System.Type. The same typeof(...) value goes to IsLoaded in a
    /// Load method and to IsLoaded and GetControl in the matching registration method, so a control
    /// type is loaded once and later found by that key.
    /// </summary>
    public class QuameLiaWallControlFactory
    {
        #region Fields

        /// <summary>
        /// The factory's only state: all loading checks and creator hand-offs go through this
        /// analyzer, which is set once in the constructor and never replaced.
        /// </summary>
        private readonly FactoryControlAnalyzer factory;

        #endregion

        #region Constructors
        public QuameLiaWallControlFactory(FactoryControlAnalyzer factoryControlAnalyzer)
        {
            // Stored as given with no null check, so a null argument only fails on the first Load
            // or RegisterQuickView call.
            factory = factoryControlAnalyzer;
        }

        #endregion

        #region Public Operations

        public void LoadLinkBold()
        {
            // The guard stops repeated calls from handing the analyzer a second creator for the
            // same type. UseMnemonic false draws an ampersand in the text as-is instead of turning
            // it into an access-key underline, and the font is 8-point bold Tahoma.
            if (!factory.IsLoaded(typeof(LinkBoldOver)))
                factory.LoadCustomType(() => new LinkBoldOver() { UseMnemonic = false, Font = new System.Drawing.Font("Tahoma", 8F, (System.Drawing.FontStyle.Bold)) });
        }

        public void LoadLabel()
        {
            if (!factory.IsLoaded(typeof(LabelOver)))
                factory.LoadType(() => new LabelOver() { UseMnemonic = false });
        }

        /// <summary>
        /// Empty subclass whose only job is to give the 7-point label its own Type, so IsLoaded and
        /// GetControl can tell it apart from the LabelOver key used by LoadLabel.
        /// </summary>
        internal class LabelSmallOver : LabelOver
        {
        }
        public void LoadLabelSmall()
        {
            // Keyed by LabelSmallOver, not LabelOver, so this still loads after LoadLabel has run;
            // the creator sets a 7-point regular Tahoma font.
            if (!factory.IsLoaded(typeof(LabelSmallOver)))
                factory.LoadCustomType(() => new LabelSmallOver() { UseMnemonic = false, Font = new System.Drawing.Font("Tahoma", 7F), });
        }

        public void LoadLink()
        {
            if (!factory.IsLoaded(typeof(LinkOver)))
                factory.LoadType(() => new LinkOver() { UseMnemonic = false });
        }
        /// <summary>
        /// Gives the 7-point regular link a Type key separate from the LinkOver key of LoadLink.
        /// </summary>
        internal class LinkSmallOver : LinkOver
        {
        }
        public void LoadLinkSmall()
        {
            if (!factory.IsLoaded(typeof(LinkSmallOver)))
                factory.LoadCustomType(() => new LinkSmallOver() { UseMnemonic = false, Font = new System.Drawing.Font("Tahoma", 7F), });
        }

        /// <summary>
        /// Derives directly from LinkOver, giving the 7-point bold link a key distinct from both
        /// LinkOver and LinkSmallOver.
        /// </summary>
        internal class LinkSmallBoldOver : LinkOver
        {
        }
        public void LoadLinkSmallBold()
        {
            if (!factory.IsLoaded(typeof(LinkSmallBoldOver)))
                factory.LoadCustomType(() => new LinkSmallBoldOver() { UseMnemonic = false, Font = new System.Drawing.Font("Tahoma", 7F, (System.Drawing.FontStyle.Bold)) });
        }

        public void LoadTaskButton()
        {
            // LoadExTaskButton performs the same guarded load with the same creator; once the
            // analyzer reports ExTaskButton as loaded, whichever of the two runs second does
            // nothing.
            if (!factory.IsLoaded(typeof(ExTaskButton)))
            {
                factory.LoadCustomType(() => new ExTaskButton());
            }
        }

        /// <summary>
        /// Register quick view for task button.
        /// </summary>
        /// <param name="hotSpotsManager">The hot spots manager.</param>
        public bool RegisterQuickViewForTaskButton(HotSpotsManager hotSpotsManager)
        {
            // Returning false before hotSpotsManager is touched lets callers learn that the task
            // button was never loaded; no lookup is made for an unloaded type.
            if (!factory.IsLoaded(typeof(ExTaskButton))) return false;
            // Registers through the shared QuickViewStaticManager, whereas the confidential, label
            // and link methods use the hotSpotsManager's own QuickViewManager instance.
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(ExTaskButton)).control, "Click here to mark the Action Item as Done/Not Done.");
            return true;
        }

        public void LoadCustomActionListItemEditor()
        {
            if (!factory.IsLoaded(typeof(ActionListItemEditorOver)))
            {
                factory.LoadCustomType(() =>
                {
                    // Anchoring to top, left and right makes the editor widen and narrow with its
                    // parent while its top edge stays fixed.
                    ActionListItemEditorOver actionListItemEditorOver = new ActionListItemEditorOver() { Anchor = (((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)) };
                    // Called on every new editor before it is returned, so the analyzer only ever
                    // receives instances on which this has already run.
                    actionListItemEditorOver._internal_RegisterTextBox();
                    return actionListItemEditorOver;
                });
            }
        }

        public void LoadConfidentialButton()
        {
            if (!factory.IsLoaded(typeof(ExConfidentialButton)))
            {
                factory.LoadCustomType(() => new ExConfidentialButton());
            }
        }

        /// <summary>
        /// Register quick view for confidential button.
        /// </summary>
        /// <param name="hotSpotsManager">The hot spots manager.</param>
        public bool RegisterQuickViewForConfidentialButton(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(ExConfidentialButton))) return false;
            // Registered through this hotSpotsManager's QuickViewManager rather than the static
            // manager used for the task button.
            hotSpotsManager.QuickViewManager.Register(hotSpotsManager.GetControl(typeof(ExConfidentialButton)).control, "Click here to set the item as Private/Not Private.");
            return true;
        }

        /// <summary>
        /// Register quick view for link bold.
        /// </summary>
        /// <param name="hotSpotsManager">The hot spots manager.</param>
        public bool RegisterQuickViewForLinkBold(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(LinkBoldOver))) return false;
            // The one-argument Register overload is used, so no fixed text is supplied for the
            // bold link.
            hotSpotsManager.QuickViewManager.Register(hotSpotsManager.GetControl(typeof(LinkBoldOver)).control);
            return true;
        }

        public bool RegisterQuickViewForLinkSmallBold(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(LinkSmallBoldOver))) return false;
            // Same lookup pattern for the small bold link, found by its own nested type key rather
            // than LinkOver.
            hotSpotsManager.QuickViewManager.Register(hotSpotsManager.GetControl(typeof(LinkSmallBoldOver)).control);
            return true;
        }

        /// <summary>
        /// Register quick view for link.
        /// </summary>
        /// <param name="hotSpotsManager">The hot spots manager.</param>
        public bool RegisterQuickViewForLink(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(LinkOver))) return false;
            hotSpotsManager.QuickViewManager.Register(hotSpotsManager.GetControl(typeof(LinkOver)).control);
            return true;
        }

        /// <summary>
        /// Register quick view for label.
        /// </summary>
        /// <param name="hotSpotsManager">The hot spots manager.</param>
        public bool RegisterQuickViewForLabel(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(LabelOver))) return false;
            hotSpotsManager.QuickViewManager.Register(hotSpotsManager.GetControl(typeof(LabelOver)).control);
            return true;
        }

        public bool RegisterQuickViewForLinkSmall(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(LinkSmallOver))) return false;
            hotSpotsManager.QuickViewManager.Register(hotSpotsManager.GetControl(typeof(LinkSmallOver)).control);
            return true;
        }

        public bool RegisterQuickViewForLabelSmall(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(LabelSmallOver))) return false;
            hotSpotsManager.QuickViewManager.Register(hotSpotsManager.GetControl(typeof(LabelSmallOver)).control);
            return true;
        }

        public bool RegisterQuickViewForExEdit(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(ExEditOver))) return false;
            // Static-manager registration with fixed text for the edit control, keyed by
            // ExEditOver.
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(ExEditOver)).control, "Click here to modify this Action Item.");
            return true;
        }

        public bool RegisterQuickViewForCommentsIndicator(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(ExCommentsIndicator))) return false;
            // Null is passed explicitly as the text here, unlike the one-argument overload calls
            // used for the show-* buttons below.
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(ExCommentsIndicator)).control, null);
            return true;
        }

        /// <summary>
        /// Register quick view for check box.
        /// </summary>
        /// <param name="hotSpotsManager">The hot spots manager.</param>
        public bool RegisterQuickViewForCheckBox(HotSpotsManager hotSpotsManager)
        {
            // The key is the plain WinForms CheckBox type, so whichever control the hot-spots
            // manager holds under that key receives the text.
            if (!factory.IsLoaded(typeof(CheckBox))) return false;
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(CheckBox)).control, "Click here to check Action Item.");
            return true;
        }

        #endregion

        public void LoadActionsButton()
        {
            // TabStop false keeps the button out of the Tab-key focus order.
            if (!factory.IsLoaded(typeof(ActionsButtonWallOver)))
                factory.LoadType(() => new ActionsButtonWallOver() { TabStop = false });
        }

        public void LoadCommentButtonWall()
        {
            if (!factory.IsLoaded(typeof(CommentButtonWallOver)))
                factory.LoadType(() => new CommentButtonWallOver() { TabStop = false });
        }

        public void LoadComboBox()
        {
            // DropDownList limits the box to choosing listed items, so typed text is not accepted;
            // TabStop false also keeps it out of Tab navigation.
            if (!factory.IsLoaded(typeof(ComboBoxOver)))
                factory.LoadType(() => new ComboBoxOver() { TabStop = false, DropDownStyle = ComboBoxStyle.DropDownList });
        }

        public void LoadWallLinksStrip()
        {
            if (!factory.IsLoaded(typeof(WallLinksStripOver)))
                factory.LoadType(() => new WallLinksStripOver());
        }

        public void LoadCommentSimpleCreator()
        {
            if (!factory.IsLoaded(typeof(CommentSimpleCreatorOver)))
            {
                factory.LoadType(() => new CommentSimpleCreatorOver());
            }
        }

        public void LoadCommentCreator()
        {
            if (!factory.IsLoaded(typeof(CommentCreatorOver)))
                factory.LoadType(() => new CommentCreatorOver());
        }
        public bool RegisterQuickViewForFollowersIndicator(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(ExFollowersIndicator))) return false;
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(ExFollowersIndicator)).control, null);
            return true;
        }

        public void LoadAttachmentButton()
        {
            if (!factory.IsLoaded(typeof(ExAttachmentOver)))
                factory.LoadType(() => new ExAttachmentOver());
        }

        public void LoadExConversationItemCollapseButton()
        {
            // Here and in the bookmark, delete, published and show-* loaders, the guard tests the
            // non-Over type while the creator builds the Over class. The paired registration
            // method looks up that same tested type.
            if (!factory.IsLoaded(typeof(ExConversationItemCollapse)))
                factory.LoadType(() => new ExConversationItemCollapseOver());
        }

        public bool RegisterQuickViewForExConversationItemCollapse(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(ExConversationItemCollapse))) return false;
            // The collapse control's hover text is "Show less".
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(ExConversationItemCollapse)).control, "Show less");
            return true;
        }

        public void LoadBookmarkButton()
        {
            if (!factory.IsLoaded(typeof(ExBookmark)))
                factory.LoadType(() => new ExBookmarkOver());
        }

        public bool RegisterQuickViewForBookmark(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(ExBookmark))) return false;
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(ExBookmark)).control, "Jump to bookmark");
            return true;
        }

        public void LoadDeleteButton()
        {
            if (!factory.IsLoaded(typeof(ExDelete)))
                factory.LoadType(() => new ExDeleteOver());
        }

        public bool RegisterQuickViewForDelete(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(ExDelete))) return false;
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(ExDelete)).control, "Delete");
            return true;
        }

        public void LoadPublishedIndicator()
        {
            if (!factory.IsLoaded(typeof(ExPublished)))
                factory.LoadType(() => new ExPublishedOver());
        }

        public bool RegisterQuickViewForPublishedIndicator(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(ExPublished))) return false;
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(ExPublished)).control, "This version is published.");
            return true;
        }

        public void LoadShowOriginalMessageButton()
        {
            if (!factory.IsLoaded(typeof(ExShowOriginalMessageButton)))
                factory.LoadType(() => new ExShowOriginalMessageButtonOver());
        }

        public bool RegisterQuickViewForShowOriginalMessageButton(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(ExShowOriginalMessageButton))) return false;
            // No text argument is passed, so the static manager's text-less overload is used for
            // this button.
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(ExShowOriginalMessageButton)).control);
            return true;
        }

        public void LoadShowRecipientsButton()
        {
            if (!factory.IsLoaded(typeof(ExShowRecipients)))
                factory.LoadType(() => new ExShowRecipientsOver());
        }

        public bool RegisterQuickViewForShowRecipientsButton(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(ExShowRecipients))) return false;
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(ExShowRecipients)).control);
            return true;
        }

        public void LoadShowRecipientsCommentButton()
        {
            if (!factory.IsLoaded(typeof(ExShowRecipientsComment)))
                factory.LoadType(() => new ExShowRecipientsCommentOver());
        }

        public bool RegisterQuickViewForShowRecipientsCommentButton(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(ExShowRecipientsComment))) return false;
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(ExShowRecipientsComment)).control);
            return true;
        }

        public void LoadShowRecipientsEmailButton()
        {
            if (!factory.IsLoaded(typeof(ExShowRecipientsEmail)))
                factory.LoadType(() => new ExShowRecipientsEmailOver());
        }

        public bool RegisterQuickViewForShowRecipientsEmailButton(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(ExShowRecipientsEmail))) return false;
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(ExShowRecipientsEmail)).control);
            return true;
        }

        public void LoadExTaskButton()
        {
            if (!factory.IsLoaded(typeof(ExTaskButton)))
            {
                factory.LoadCustomType(() => new ExTaskButton());
            }
        }

        public bool RegisterQuickViewForExTaskButton(HotSpotsManager hotSpotsManager)
        {
            if (!factory.IsLoaded(typeof(ExTaskButton))) return false;
            QuickViewStaticManager.Register(hotSpotsManager.GetControl(typeof(ExTaskButton)).control);
            return true;
        }

        public void LoadGeneric<T>() where T : Control, IComeToLife, new()
        {
            // Generic form of the Load pattern. The constraints make new T() compile and ensure T
            // is a Control implementing IComeToLife, so T itself serves as the type key.
            if (!factory.IsLoaded(typeof(T)))
                factory.LoadCustomType(() => new T());
        }

        /// <summary>
        /// Register quick view for a control of the given type.
        /// </summary>
        /// <param name="hotSpotsManager">The hot spots manager.</param>
        /// <param name="text">The quick view text.</param>
        public bool RegisterQuickView<T>(HotSpotsManager hotSpotsManager, String text = null) where T : Control, IComeToLife, new()
        {
            if (!factory.IsLoaded(typeof(T))) return false;
            // Generic registration through the per-manager QuickViewManager; when text is omitted
            // it defaults to null.
            hotSpotsManager.QuickViewManager.Register(hotSpotsManager.GetControl(typeof(T)).control, text);
            return true;
        }

        /// <summary>
        /// Does nothing; the factory holds no resources of its own and does not dispose the
        /// analyzer it was given.
        /// </summary>
        public void Dispose()
        {
        }
    }

    /// <summary>
    /// ToolboxItem(false) keeps this control out of the Windows Forms designer toolbox.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class LabelOver : System.Windows.Forms.Label, ILabel, IComeToLife, IHaveCustomTooltip
    {
        #region Fields
        private string customToolTip;
        #endregion

        #region Constructors
        public LabelOver()
        { }

        #endregion

        #region Implementation of IComeToLife

        /// <summary>
        /// The explicit IComeToLife members forward to the control's own Location, Bounds, Size and
        /// Visible, so setting them through the interface moves, resizes or hides the real label.
        /// </summary>
        System.Drawing.Point IComeToLife.Location
        {
            get => this.Location;
            set => this.Location = value;
        }

        /// <summary>
        /// Reads and writes the label's own Bounds.
        /// </summary>
        System.Drawing.Rectangle IComeToLife.Bounds
        {
            get => Bounds;
            set => this.Bounds = value;
        }

        System.Drawing.Size IComeToLife.Size
        {
            get => this.Size;
            set => this.Size = value;
        }
        bool IComeToLife.Visible
        {
            get => this.Visible;
            set => this.Visible = value;
        }
        /// <summary>
        /// Forwarded so that code holding only the interface can render the label into a bitmap at
        /// targetBounds.
        /// </summary>
        void IComeToLife.DrawToBitmap(System.Drawing.Bitmap bitmap, System.Drawing.Rectangle targetBounds) => this.DrawToBitmap(bitmap, targetBounds);

        #endregion
        #region Implementation of IComeToLife

        /// <summary>
        /// Stored without logic; nothing in this class reads or writes IsTemp or CurrentOwner
        /// itself.
        /// </summary>
        public bool IsTemp { get; set; }
        public HotSpot2 CurrentOwner { get; set; }

        #endregion

        /// <summary>
        /// Returns the label itself, so callers holding an interface reference can get back the
        /// underlying WinForms Control.
        /// </summary>
        public System.Windows.Forms.Control control
        {
            get
            {
                return this;
            }
        }

        #region Implement IHaveCustomTooltip members

        public virtual string CustomToolTip
        {
            get
            {
                // Falls back to Text while no custom value is set. For example, with Text "Due"
                // and no custom tooltip this returns "Due", and assigning null restores that
                // fallback.
                return this.customToolTip ?? this.Text;
            }
            set
            {
                this.customToolTip = value;
            }
        }


        #endregion

        #region Implementation of ILabel

        #region Fields

        /// <summary>
        /// Holds the single handler currently forwarded to base.LostFocus, or null when there is
        /// none.
        /// </summary>
        private System.EventHandler LostFocusEventProxy;

        #endregion

        #region Public Operations
        public void ResetEvents()
        {
            // The override is cleared before the event is raised, so OnResetEvent handlers already
            // see CustomToolTip returning Text. The LostFocus, MouseLeave and MouseWheel proxies
            // are left attached.
            this.customToolTip = null;
            this.InvokeOnResetEvent();
        }

        public event System.EventHandler OnResetEvent;

        private void InvokeOnResetEvent()
        {
            // Copying the delegate to a local before the null check means a subscriber removed
            // between the check and the call cannot cause a null invocation.
            var handler = this.OnResetEvent;
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Hides Control.LostFocus with a one-slot event: adding detaches the previous handler from
        /// the base event and attaches the new one, so subscribing A then B leaves only B.
        /// Subscriptions made through a Control or Label reference reach the base event directly
        /// and bypass this slot.
        /// </summary>
        public new event System.EventHandler LostFocus
        {
            add
            {
                // On the first add the proxy is null, and removing null from the base event
                // changes nothing.
                base.LostFocus -= this.LostFocusEventProxy;
                this.LostFocusEventProxy = value;
                base.LostFocus += this.LostFocusEventProxy;
            }
            remove
            {
                // The handler passed to remove is ignored and the stored one is detached, so
                // removing any delegate empties the slot.
                base.LostFocus -= this.LostFocusEventProxy;
                this.LostFocusEventProxy = null;
            }
        }

        #endregion

        #region Fields

        /// <summary>
        /// The single handler forwarded to base.MouseLeave, or null when none is attached.
        /// </summary>
        private System.EventHandler MouseLeaveEventProxy;

        #endregion

        #region Public Operations

        /// <summary>
        /// Follows the same replace-on-add, clear-on-any-remove rule as LostFocus, so only the
        /// latest MouseLeave subscriber is called.
        /// </summary>
        public new event System.EventHandler MouseLeave
        {
            add
            {
                base.MouseLeave -= this.MouseLeaveEventProxy;
                this.MouseLeaveEventProxy = value;
                base.MouseLeave += this.MouseLeaveEventProxy;
            }
            remove
            {
                base.MouseLeave -= this.MouseLeaveEventProxy;
                this.MouseLeaveEventProxy = null;
            }
        }
        #region Fields

        /// <summary>
        /// The single MouseEventHandler forwarded to base.MouseWheel, or null when none is
        /// attached.
        /// </summary>
        private MouseEventHandler MouseWheelEventProxy;

        #endregion

        #region Public Operations

        /// <summary>
        /// Uses the same one-slot rule with MouseEventHandler, so wheel events reach only the most
        /// recently added handler; removing any handler detaches it.
        /// </summary>
        public new event MouseEventHandler MouseWheel
        {
            add
            {
                base.MouseWheel -= this.MouseWheelEventProxy;
                this.MouseWheelEventProxy = value;
                base.MouseWheel += this.MouseWheelEventProxy;
            }
            remove
            {
                base.MouseWheel -= this.MouseWheelEventProxy;
                this.MouseWheelEventProxy = null;
            }
        }


        #endregion

        #endregion

        #endregion
    }
}
