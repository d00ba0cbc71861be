/*
 * Builds tool strip items that open floating tag, workspace and folder pickers for a data object
 * or a data provider, and declares an empty menu type next to them. Each entry point follows one
 * chain. A short overload fills in defaults, a longer overload wraps the dialog call in a click
 * handler, and a static helper builds the ToolStripButton or link ToolStripLabel that carries the
 * handler. On click, the handler finds the owning strip, places the picker just below it on
 * screen, and opens the dialog through the shared UIFacade. That facade must be set through
 * SetUIFacade before any created item is clicked.
 */
namespace AlriTia.Controls.General
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Windows.Forms;
    using QuariVia.Assistants;
    using QuariVia.Data;
    using QuariVia.Extentions;
    using AlriTia.Auxilliary;
    using AlriTia.Data.Menus.Abstracts;
    using static AlriTia.Extra.More.Generics;
    using static AlriTia.Extra.MoreQuameLia.Theme;
    using AlriTia.Proxies;
    using AlriTia.Windows;

    /// <summary>
    /// Adds nothing to MenuActions beyond a public parameterless constructor.
    /// </summary>
    public class QuickActionsMenu : MenuActions
    {
        #region Constructor

        public QuickActionsMenu()
        { }

        #endregion
    }

    [UsingUIFacade(true)]
    [UIFacadeAssigned(true)]
    public class FactoryQuickActions : IUseUIFacade
    {
        #region Properties

        /// <summary>
        /// Stays null until SetUIFacade runs; handlers read it at click time, not at creation, so
        /// items may be built first as long as the facade is set before a click.
        /// </summary>
        public UIFacade UIFacade { get; private set; }

        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Replaces any earlier facade; items already created use the new one on their next click,
        /// because they read the property when clicked.
        /// </summary>
        public void SetUIFacade(UIFacade facade)
        {
            this.UIFacade = facade;
        }

        /// <summary>
        /// Opens the picker with the caller's tags list and callback instead of the owner's tags;
        /// unlike the other overloads, the width is used as given, the horizontal offset is -6
        /// instead of -2, and the location is not passed through ScreenOverflowFix.
        /// </summary>
        public ToolStripItem TagActionDisconnectedInstance(
           IntPtr parentHandle,
           IData owner,
           int width,
           List<ITag> tags,
           EventHandler<EventArgs<List<ITag>>> callback)
        {
            return
                TagActionInstance(
                 owner,
                (sender, e) =>
                {
                    // Precondition: the click must come from a ToolStripItem that has an owner
                    // strip, since the result of the as cast is dereferenced directly.
                    var clickedItem = sender as ToolStripItem;
                    var parent = clickedItem.Owner;
                    // Screen origin of the owning strip, moved left by its Left plus 6 and down by
                    // 1; for a strip at screen (500, 300) with Left 40 this gives (454, 301).
                    var location = Point.Add(parent.PointToScreen(new Point(0, 0)), new Size(-parent.Left - 6, 1));
                    this.UIFacade.Dialogs.SelectTagsFloat(parentHandle, location, width, TaggingScope.Default, tags, callback);
                });
        }

        public ToolStripItem TagActionInstance(
            IntPtr parentHandle,
            IData owner,
            int width,
            Predicate<ITag> lockItemsCondition,
            bool supportManage,
            EventHandler<EventArgs<List<ITag>>> callback)
        {
            return
                TagActionInstance(
                 owner,
                (sender, e) =>
                    {
                        // Raises narrow requests to 220, so 150 becomes 220 and 300 stays 300;
                        // width is a captured parameter, so the raised value persists for later
                        // clicks, and Max gives the same result again.
                        width = Math.Max(width, 220);
                        // The list passed to the dialog is a new list separate from owner.Tags,
                        // and it stays empty when Tags is null.
                        var tags = new List<ITag>();
                        if (owner.Tags != null)
                            tags.AddRange(owner.Tags);
                        var clickedItem = sender as ToolStripItem;
                        var parent = clickedItem.Owner;
                        var location = Point.Add(parent.PointToScreen(new Point(0, 0)), new Size(-parent.Left - 2, 1));
                        // Passes the point and the picker's expected size, width by
                        // SmartTagSelectionControlDefaultHeight, anchored top-left, to
                        // ScreenOverflowFix, and uses the location it returns.
                        location = DialogsAssistant.ScreenOverflowFix(location, new Size(width, DialogsAssistant.SmartTagSelectionControlDefaultHeight), ContentAlignment.TopLeft);
                        // Uses the Trash tagging scope only when the owner's ObjectID equals 3703;
                        // any other ID uses Default.
                        this.UIFacade.Dialogs.SelectTagsFloat(parentHandle, location, width, owner.ObjectID != 3703L ? TaggingScope.Default : TaggingScope.Trash, tags, lockItemsCondition, supportManage, callback);
                    });
        }

        public ToolStripItem TagActionInstance(
            IntPtr parentHandle,
            IData owner,
            int width)
        {
            // Default wiring: no lock condition, management enabled, and the chosen tags written
            // back to owner through SetElementsTags.
            return
                this.TagActionInstance(
                    parentHandle,
                    owner,
                    width,
                    null,
                    true,
                    (sender, e) => 
                        SideBarAssistant.SetElementsTags(owner, e.Item));
        }

        /// <summary>
        /// Icon-only button with no text whose Tag holds owner; all dialog logic lives in onClick.
        /// </summary>
        public static ToolStripItem TagActionInstance(IData owner, EventHandler onClick)
        {
            return
                new ToolStripButton(null, Properties.Resources.TagsStripIcon, onClick)
                    {
                        Tag = owner
                    };
        }

        public ToolStripLabel TagTextActionInstance(
               IntPtr parentHandle,
               IData owner,
               int width)
        {
            return
                this.TagTextActionInstance(
                    parentHandle,
                    owner,
                    width,
                    null,
                    true,
                    (sender, e) =>
                        SideBarAssistant.SetElementsTags(owner, e.Item));
        }

        /// <summary>
        /// The handler only finds the clicked label's owning strip and delegates to TagTextAction,
        /// so the same picker can also be opened without a click by calling TagTextAction directly.
        /// </summary>
        public ToolStripLabel TagTextActionInstance(
            IntPtr parentHandle,
            IData owner,
            int width,
            Predicate<ITag> lockItemsCondition,
            bool supportManage,
            EventHandler<EventArgs<List<ITag>>> callback)
        {
            return
                TagTextActionInstance(
                 owner,
                (sender, e) =>
                {
                    var clickedItem = sender as ToolStripItem;
                    var parent = clickedItem.Owner;
                    this.TagTextAction(parent, parentHandle, owner, width, lockItemsCondition, supportManage, callback);
                });
        }

        /// <summary>
        /// Opens the picker at once for the given strip, using the same defaults as the icon
        /// overload.
        /// </summary>
        public void TagTextAction(
            ToolStrip strip,
            IntPtr parentHandle,
            IData owner,
            int width)
        {
            this.TagTextAction(
                strip,
                parentHandle,
                owner,
                width,
                null,
                true,
                (sender, e) =>
                    SideBarAssistant.SetElementsTags(owner, e.Item));
        }

        /// <summary>
        /// Repeats the click-handler steps of TagActionInstance, but anchored to the strip passed
        /// in; strip and owner must be non-null.
        /// </summary>
        public void TagTextAction(
            ToolStrip strip,
            IntPtr parentHandle,
            IData owner,
            int width,
            Predicate<ITag> lockItemsCondition,
            bool supportManage,
            EventHandler<EventArgs<List<ITag>>> callback)
        {
            width = Math.Max(width, 220);
            var tags = new List<ITag>();
            if (owner.Tags != null)
                tags.AddRange(owner.Tags);
            // For a strip at screen (500, 300) with Left 40, the point is (458, 301) before the
            // overflow adjustment.
            var location = Point.Add(strip.PointToScreen(new Point(0, 0)), new Size(-strip.Left - 2, 1));
            location = DialogsAssistant.ScreenOverflowFix(location, new Size(width, DialogsAssistant.SmartTagSelectionControlDefaultHeight), ContentAlignment.TopLeft);
            this.UIFacade.Dialogs.SelectTagsFloat(parentHandle, location, width, owner.ObjectID != 3703L ? TaggingScope.Default : TaggingScope.Trash, tags, lockItemsCondition, supportManage, callback);
        }

        /// <summary>
        /// The true argument makes the label a link, so a click raises onClick; it underlines on
        /// hover and uses the theme link colour.
        /// </summary>
        public static ToolStripLabel TagTextActionInstance(
            IData owner,
            EventHandler onClick)
        {
            return
                new ToolStripLabel("In workspaces:", null, true, onClick)
                {
                    Tag = owner,
                    LinkBehavior = LinkBehavior.HoverUnderline,
                    LinkColor = Colors.LinkFontColor,
                    Margin = new Padding(1, 0, 1, 0)
                };
        }

        /// <summary>
        /// Works on a provider instead of a single object; the default callback writes tags to
        /// CurrentElement as it is when the selection completes.
        /// </summary>
        [Updated("Noa", "21/8/2012")]
        public ToolStripLabel AddToWorkspacesAndFoldersTextActionInstance(
               IntPtr parentHandle, 
               IQuameLiaCoreDataProvider dataProvider,
               int width)
        {
            return
                this.AddToWorkspacesAndFoldersTextActionInstance(
                    parentHandle,
                    dataProvider,
                    width,
                    null,
                    true,
                    (sender, e) =>
                        SideBarAssistant.SetElementsTags(dataProvider.CurrentElement, e.Item));
        }

        /// <summary>
        /// Private chain mirroring TagTextActionInstance, with the provider in place of owner.
        /// </summary>
        private ToolStripLabel AddToWorkspacesAndFoldersTextActionInstance(
            IntPtr parentHandle,
            IQuameLiaCoreDataProvider dataProvider,
            int width,
            Predicate<ITag> lockItemsCondition,
            bool supportManage,
            EventHandler<EventArgs<List<ITag>>> callback)
        {
            return
                AddToWorkspacesAndFoldersTextActionInstance(
                    dataProvider,
                    (sender, e) =>
                    {
                        var clickedItem = sender as ToolStripItem;
                        var parent = clickedItem.Owner;
                        this.AddToWorkspacesAndFoldersTextAction(parent, parentHandle, dataProvider, width, lockItemsCondition, supportManage, callback);
                    });
        }

        /// <summary>
        /// Same label as the static TagTextActionInstance, but its Tag holds the provider.
        /// </summary>
        private static ToolStripLabel AddToWorkspacesAndFoldersTextActionInstance(
            IQuameLiaCoreDataProvider dataProvider,
            EventHandler onClick)
        {
            return
                new ToolStripLabel("In workspaces:", null, true, onClick)
                {
                    Tag = dataProvider,
                    LinkBehavior = LinkBehavior.HoverUnderline,
                    LinkColor = Colors.LinkFontColor,
                    Margin = new Padding(1, 0, 1, 0)
                };
        }

        [Updated("Noa", "21/8/2012")]
        public void AddToWorkspacesAndFoldersTextAction(
            ToolStrip strip,
            IntPtr parentHandle,
            IQuameLiaCoreDataProvider dataProvider,
            int width)
        {
            // Applies the chosen tags to CurrentElement first, then calls
            // InvalidateWorkspacesAndFolders on the provider, in that order.
            EventHandler<EventArgs<List<ITag>>> callback = (sender, e) =>
            {
                SideBarAssistant.SetElementsTags(dataProvider.CurrentElement, e.Item);
                dataProvider.InvalidateWorkspacesAndFolders();
            };

            this.AddToWorkspacesAndFoldersTextAction(strip, parentHandle, dataProvider, width, null, true, callback);
        }

        [Updated("Noa", "3/1/2013", Comment = "Added choise between SelectWorkspacesAndFoldersFloat and SelectTagsAndWorkspacesFloat")]
        private void AddToWorkspacesAndFoldersTextAction(
            ToolStrip strip,
            IntPtr parentHandle,
            IQuameLiaCoreDataProvider dataProvider,
            int width,
            Predicate<ITag> lockItemsCondition,
            bool supportManage,
            EventHandler<EventArgs<List<ITag>>> callback)
        {
            width = Math.Max(width, 220);
            
            // Preselects the provider's tags followed by its folders; either list may be null and
            // is then skipped, and items present in both are kept twice.
            var selectedTags = new List<ITag>();
            if (dataProvider.Tags != null)
            {
                selectedTags.AddRange(dataProvider.Tags);
            }
            
            var workspaceFolders = dataProvider.Folders;
            if (workspaceFolders != null)
            {
                // Folders go into a List<ITag>, so their elements must be ITag values.
                selectedTags.AddRange(workspaceFolders);
            }
            
            var location = Point.Add(strip.PointToScreen(new Point(0, 0)), new Size(-strip.Left - 2, 1));
            location = DialogsAssistant.ScreenOverflowFix(location, new Size(width, DialogsAssistant.SmartTagSelectionControlDefaultHeight), ContentAlignment.TopLeft);

            // The Documents element gets the workspace-and-folder picker with a true flag; any
            // other element, including a null CurrentElement, gets the tags-and-workspaces picker.
            if (dataProvider.CurrentElement != null && dataProvider.CurrentElement.ObjectID == (long)SystemObjects.Documents)
            {
                this.UIFacade.Dialogs.SelectWorkspacesAndFoldersFloat(parentHandle, location, width, selectedTags, true, lockItemsCondition, supportManage, callback);
            }
            else
            {
                // The flag here is true only when CurrentElement exists and HasAttachments is set.
                this.UIFacade.Dialogs.SelectTagsAndWorkspacesFloat(parentHandle, location, width, selectedTags, dataProvider.CurrentElement != null && dataProvider.CurrentElement.HasAttachments, lockItemsCondition, supportManage, callback);
            }
        }

        #endregion

        #endregion
    }
}
