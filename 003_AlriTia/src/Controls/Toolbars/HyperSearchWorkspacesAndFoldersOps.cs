/*
 * Lets a hyper-search strip assign tags and workspaces to items, offering a workspaces-and-folders
 * picker when the object ID equals BookmarksObjectID. The constructor points Execute at Tag and
 * CreateNewElements at CreateNewTags. LoadElement must run before OpenExtendedDropDown, which does
 * nothing while Element is null. The drop-down and GetActivatedControl build a picker seeded with
 * the current tags. Its close callback writes the choice to a fake container or applies it to the
 * elements, then restores the strip from a snapshot of that choice.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.Controls.Complex.Groups;
using AlriTia.Controls.Search.HyperSearch;
using AlriTia.Controls.Tagging;
using static AlriTia.Extra.More.Generics;
using static AlriTia.Extra.MoreQuameLia;
using AlriTia.Extra;
using AlriTia.Proxies;
using AlriTia.Windows;
using AlriTia.Windows.Tagging;

namespace AlriTia.Controls.Toolbars
{
    [UsingUIFacade(true)]
    public class HyperSearchWorkspacesAndFoldersOps: AlriTia.Controls.Search.HyperSearch.HyperSearchBoxStrip.HyperSearchOps
    {
        #region constants

        private const string TaggingToolStripInOutlook_NoItemsLabel = "Add {0} to workspace";
        private const string TaggingToolStripInOutlook_ExecuteButtonToolTipText = "Click here or press Enter to add selected items to a workspace.";

        /// <summary>
        /// Compared with the object ID in both picker builders; only on a match is
        /// SelectWorkspacesAndFoldersControl used instead of SelectWorkspacesControl.
        /// </summary>
        private const long BookmarksObjectID = 3105;

        #endregion
        /// <summary>
        /// Set only by LoadElement; OpenExtendedDropDown reads it for the fake check, the object
        /// ID, attachments and the sharing check.
        /// </summary>
        IContent Element { get; set; }

        /// <summary>
        /// Only behaviour and labels are set here; the element arrives later through LoadElement.
        /// </summary>
        public HyperSearchWorkspacesAndFoldersOps()
        {
            this.Execute = new Action(Tag);
            CreateNewElements = new Action(CreateNewTags);

            this.ExecuteIcon = AlriTia.Properties.Resources.toolbar_icon_tag;
            SearchConstraint = AlriTia.Proxies.SearchProxy.SearchConstraints.Tags;
            ToolTipText = TaggingToolStripInOutlook_ExecuteButtonToolTipText;
            NoItemsLabel = TaggingToolStripInOutlook_NoItemsLabel;
        }

        [QuariVia.Extentions.Updated("Alex", "3/1/2013", Comment = "added a choise between SelectWorkspacesControl and SelectWorkspacesAndFoldersControl.")]
        public override void OpenExtendedDropDown(HyperSearchBoxStrip strip)
        {
            // With no loaded element there are no tags to seed the picker with, so the drop-down
            // stays closed and the base call is skipped too.
            if (Element == null)
                return;

            base.OpenExtendedDropDown(strip);

            // Computed from the strip so the floating picker opens at its top-left alignment.
            Point location = DialogsAssistant.CalcPosition(strip, System.Drawing.ContentAlignment.TopLeft);

            Dictionary<long, List<long>> currentElements;
            List<ITag> currentTags;

            // A fake element is not part of the UI selection, so its own tags seed the picker and
            // a one-entry dictionary stands in for the selection.
            if (Element.IsFake)
            {
                currentElements = MoreQuameLia.Data.BuildDictionaryFromElements(new IContent[] { Element });
                currentTags = new List<ITag>();
                if (Element.Tags != null)
                    currentTags.AddRange(Element.Tags);
            }
            else
            {
                // For real elements the picker starts from the join of tags that
                // CollectElementsJoinOfTags gathers over the whole current selection.
                currentElements = UIFacade.CurrentSelectedItems;
                currentTags = MoreQuameLia.Data.CollectElementsJoinOfTags(currentElements);
            }

            EventHandler<EventArgs<List<ITag>>> onCloseCallbackMethod = (sender, e) =>
            {
                FakeElementContainer container = strip.LastElementLoaded as FakeElementContainer;
                // Despite the names, listWorkspaces holds the non-workspace tags and listTags
                // holds the workspaces; they go to container.Tags and container.Workspaces
                // respectively.
                List<ITag> listWorkspaces = e.Item.FindAll(item => !item.IsWorkspace);
                List<ITag> listTags = e.Item.FindAll(item => item.IsWorkspace);

                // A fake container only records the choice on itself; otherwise the chosen tags
                // are applied to the captured elements through SideBarAssistant.
                if (container != null)
                {
                    container.Tags = listWorkspaces;
                    container.Workspaces = listTags;
                    // The strip is rebuilt from the full choice in both branches, so it shows what
                    // was picked before listeners hear of the close.
                    HyperSearchBoxStrip.SnapShot.CreateSnapShot(e.Item).Restore(strip);
                    InvokeExtendedClosed();
                }
                else
                {
                    SideBarAssistant.SetElementsTags(currentElements, e.Item);
                    HyperSearchBoxStrip.SnapShot.CreateSnapShot(e.Item).Restore(strip);
                    InvokeExtendedClosed();
                }
            };

            SmartDataItemsSelection<ITag> control;
            // Element is non-null here because of the early return, so the null-conditional never
            // short-circuits.
            if (Element ?.ObjectID == BookmarksObjectID)
            {
                control = UIFacade.Dialogs.SelectWorkspacesAndFoldersControl(strip.Width - 1, currentTags, true, true, null, onCloseCallbackMethod);
            }
            else
            {
                // The third argument is true only when the element reports attachments; a null
                // result from the null-conditional counts as false.
                control = UIFacade.Dialogs.SelectWorkspacesControl(strip.Width - 1, currentTags, Element ?.HasAttachments == true, true, null, onCloseCallbackMethod);
            }

            // The warning hook is attached only for a non-fake loaded element when auto-send is on
            // and the user has not turned the warning off.
            if (!strip.LastElementLoaded.IsFake && Configuration.Instance.TaggingInWorkspaceAutoSend && !Configuration.Instance.DontShowCollaborationWarningAgain)
            {
                control.BeforeCloseCallbackMethod = (sender, e) =>
                {
                    var selectedWorkspaces = e.Item.FindAll(item => item.IsWorkspace);
                    // No prompt is shown unless at least one workspace is chosen and the element
                    // is not already shared with those workspaces.
                    if (selectedWorkspaces.Count > 0 && !QuariVia.Assistants.Tagging.Instance.AlreadyShared(Element.ID, selectedWorkspaces))
                    {
                        bool dontAskAgain;
                        // Workspace captions are quoted and comma-joined, e.g. A and B give "'A',
                        // 'B'.".
                        System.Windows.Forms.DialogResult res = ConfirmationProxy.Toolbar.CollaborationConfirmation("'" + string.Join("', '", selectedWorkspaces.ConvertAll(item => item.Caption).ToArray()) + "'.", out dontAskAgain);
                        if (res != System.Windows.Forms.DialogResult.OK)
                        {
                            // Cancelling here stops the picker from closing, so the close callback
                            // does not apply the choice.
                            e.Cancel = true;
                        }
                        // Saved whether or not the user confirmed, so ticking the option silences
                        // later prompts even after a cancel.
                        Configuration.Instance.DontShowCollaborationWarningAgain = dontAskAgain;
                    }
                };
            }

            // The picker is wrapped in a floating dialog and shown non-modally, owned by this
            // strip's window handle.
            var dialog = DialogsAssistant.WrapControlFloat(control, location);
            dialog.Show(new DialogsAssistant.DialogParent(GetHandle()));
        }

        [QuariVia.Extentions.Updated("Alex", "3/1/2013", Comment = "added a choise between SelectWorkspacesControl and SelectWorkspacesAndFoldersControl.")]
        public override System.Windows.Forms.Control GetActivatedControl(long objectID, long elementID, HyperSearchBoxStrip strip)
        {
            // Unlike OpenExtendedDropDown, this builds the element from the IDs and never reads
            // Element or the UI selection.
            IData element = ElementsFactory.Instance.GenerateAnyElement(objectID, elementID);

            Dictionary<long, List<long>> currentElements = MoreQuameLia.Data.BuildDictionaryFromElements(new IData[] { element });

            // Seeds the picker with the generated element's own tags.
            List<ITag> currentTags = new List<ITag>(element.Tags);

            EventHandler<EventArgs<List<ITag>>> onCloseCallbackMethod = (sender, e) =>
                    {
                        FakeElementContainer container = strip.LastElementLoaded as FakeElementContainer;
                        List<ITag> listWorkspaces = e.Item.FindAll(item => !item.IsWorkspace);
                        List<ITag> listTags = e.Item.FindAll(item => item.IsWorkspace);

                        if (container != null)
                        {
                            container.Tags = listWorkspaces;
                            container.Workspaces = listTags;
                            HyperSearchBoxStrip.SnapShot.CreateSnapShot(e.Item).Restore(strip);
                            InvokeExtendedClosed();
                        }
                        else
                        {
                            SideBarAssistant.SetElementsTags(currentElements, e.Item);
                            HyperSearchBoxStrip.SnapShot.CreateSnapShot(e.Item).Restore(strip);
                            InvokeExtendedClosed();
                        }
                    };

            SmartDataItemsSelection<ITag> control;
            if (objectID == BookmarksObjectID)
            {
                control = UIFacade.Dialogs.SelectWorkspacesAndFoldersControl
                (
                    strip.Width - 1,
                    currentTags,
                    true, true, null,
                    onCloseCallbackMethod
                );
            }
            else
            {
                control = UIFacade.Dialogs.SelectWorkspacesControl
                (
                    strip.Width - 1,
                    currentTags,
                    (element as IContent)?.HasAttachments == true,
                    true, null,
                    onCloseCallbackMethod
                );
            }

            // Returned unwrapped; placing and showing it is left to the caller.
            return control;
        }

        void CreateNewTags()
        {
            // Nothing pending means no dialog, so Tag then proceeds with the existing ListToTag
            // entries alone.
            if (ListNewTags.Count == 0)
                return;

            DialogsAssistant.CreateTagDialog
                (
                    GetHandle(),
                    Point.Add(Bounds.Location, new Size(0, Bounds.Height)),
                    ListNewTags,
                    OnCreatedNewTags
                );
        }

        private void OnCreatedNewTags(object sender, CreateDataItemsEventArgs<ITag> e)
        {
            if (e.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // Pending names are cleared only on OK, so a cancelled dialog leaves them for the
                // next attempt.
                ListNewTags.Clear();
                // The created tags join ListToTag, so Tag picks them up right after
                // FireCreateNewElements.
                ListToTag.AddRange(e.CreatedItems.ConvertAll<object>(tag => tag));
            }
        }

        public void Tag()
        {
            FireCreateNewElements();
            // Entries that are not ITag are dropped before the tags are applied to the current
            // selection.
            List<ITag> listToTag = ListToTag.ConvertAll(item => item as ITag).FindAll(tag => tag != null);
            SideBarAssistant.SetElementsTags(UIFacade.CurrentSelectedItems, listToTag);
        }

        #region IHyperSearchBoxStripElement

        public override void LoadElement(IContent element, HyperSearchBoxStrip strip)
        {
            Element = element;
            List<ITag> listTags = new List<ITag>();
            if (element.Tags != null)
                listTags.AddRange(element.Tags);
            // The strip shows the element's tags at once; a null tag list gives an empty snapshot.
            HyperSearchBoxStrip.SnapShot.CreateSnapShot(listTags).Restore(strip);
        }

        #endregion
    }
}
