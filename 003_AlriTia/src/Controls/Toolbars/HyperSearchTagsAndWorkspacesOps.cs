/*
 * Gives the hyper-search strip a tagging mode: Execute applies the strip's tags to the selected
 * items, and the extended drop-down opens a tag and workspace picker. LoadElement stores the
 * element and fills the strip from its tags. OpenExtendedDropDown and GetActivatedControl build
 * the picker from that stored element or from one generated from IDs. When a choice is made, the
 * handler either writes tags and workspaces onto a fake element container or applies them to the
 * selection, then refreshes the strip and raises the closed event.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.Controls.Complex.Groups;
using AlriTia.Controls.Search.HyperSearch;
using AlriTia.Controls.Tagging;
using AlriTia.Extra;
using static AlriTia.Extra.More.Generics;
using AlriTia.Properties;
using AlriTia.Proxies;
using AlriTia.Windows;
using AlriTia.Windows.Tagging;

namespace AlriTia.Controls.Toolbars
{
	[UsingUIFacade(true)]
	public class HyperSearchTagsAndWorkspacesOps : HyperSearchBoxStrip.HyperSearchOps
    {
        private const string TaggingToolStripInOutlook_NoItemsLabel = "Add {0} to workspace";
        private const string TaggingToolStripInOutlook_ExecuteButtonToolTipText = "Click here or press Enter to add selected items to a workspace.";

        public HyperSearchTagsAndWorkspacesOps()
        {
            // CreateNewTags is reached through FireCreateNewElements, which Tag calls before
            // applying tags.
            this.Execute = new Action(Tag);
            this.CreateNewElements = new Action(CreateNewTags);

            ExecuteIcon = Resources.toolbar_icon_tag;

            SearchConstraint = SearchProxy.SearchConstraints.Tags;
			this.ToolTipText = TaggingToolStripInOutlook_ExecuteButtonToolTipText;
			this.NoItemsLabel = TaggingToolStripInOutlook_NoItemsLabel;
        }

        /// <summary>
        /// Set only by LoadElement, so OpenExtendedDropDown does nothing until an element has been
        /// loaded.
        /// </summary>
        private IContent Element { get; set; }

        public override void OpenExtendedDropDown(HyperSearchBoxStrip strip)
        {
            if (this.Element == null) return;

            base.OpenExtendedDropDown(strip);

            var parentCenter = DialogsAssistant.CalcPosition(strip, ContentAlignment.TopLeft);
            Dictionary<long, List<long>> currentElements;
            List<ITag> currentTagsIDs;

            // A fake element is edited on its own through a one-entry dictionary built from it.
            // Otherwise the current selection is edited, starting from the tag join that
            // CollectElementsJoinOfTags computes for it.
            if (this.Element.IsFake)
            {
                currentElements = MoreQuameLia.Data.BuildDictionaryFromElements(this.Element);
                currentTagsIDs = new List<ITag>();
                if (Element.Tags != null) currentTagsIDs.AddRange(Element.Tags);
            }
            else
            {
                currentElements = UIFacade.CurrentSelectedItems;
                currentTagsIDs = MoreQuameLia.Data.CollectElementsJoinOfTags(currentElements);
            }

            var onTagsSelected = new EventHandler<AlriTia.Extra.More.Generics.EventArgs<List<ITag>>>((sender, e) =>
            {
				// The "as" cast yields null when the last loaded element is not a
				// FakeElementContainer, which sends the choice to the selected items instead.
				var objectToSelect = (strip.LastElementLoaded as FakeElementContainer);
				var listTags = e.Item.FindAll(item => !item.IsWorkspace);
				var listWorkspaces = e.Item.FindAll(item => item.IsWorkspace);

				if (objectToSelect != null)
				{
					objectToSelect.Tags = listTags;
					objectToSelect.Workspaces = listWorkspaces;
					// Restoring a snapshot of the chosen list makes the strip show the tags that
					// were just chosen.
					HyperSearchBoxStrip.SnapShot.CreateSnapShot(e.Item).Restore(strip);
					InvokeExtendedClosed();
				}
				else
				{
					SideBarAssistant.SetElementsTags(currentElements, e.Item);
					HyperSearchBoxStrip.SnapShot.CreateSnapShot(e.Item).Restore(strip);
					InvokeExtendedClosed();
				}
            });

            // The picker is one pixel narrower than the strip, and the flag is true for the
            // Documents system object or for an element with attachments.
            var ctrl = UIFacade.Dialogs.SelectWorkspacesControl(strip.Width - 1, currentTagsIDs, Element.ObjectID == (long)SystemObjects.Documents || Element.HasAttachments, true, del: onTagsSelected);

			// The collaboration warning applies only to real elements, and only when auto-send is
			// on and the warning has not been suppressed.
			if (!strip.LastElementLoaded.IsFake && Configuration.Instance.TaggingInWorkspaceAutoSend && !Configuration.Instance.DontShowCollaborationWarningAgain)
				ctrl.BeforeCloseCallbackMethod = (sender, e) =>
				{
					var listWorkspace = e.Item.FindAll(item => item.IsWorkspace);
					// The prompt appears only when at least one chosen workspace is not already
					// shared for this element.
					if (listWorkspace.Count > 0 && !QuariVia.Assistants.Tagging.Instance.AlreadyShared(Element.ID, listWorkspace))
					{
						bool actionIsNo;
						var messageResult = ConfirmationProxy.Toolbar.CollaborationConfirmation("'" + String.Join("', '", listWorkspace.ConvertAll(item => item.Caption).ToArray()) + "'.", out actionIsNo);

						if (messageResult != DialogResult.OK)
						{
							// Any answer other than OK sets Cancel on the before-close arguments.
							e.Cancel = true;
						}

						// This is written on every prompt, so each answer's "no" flag replaces the
						// stored preference.
						Configuration.Instance.DontShowCollaborationWarningAgain = actionIsNo;
					}
				};

			var floatWindow = ctrl.WrapControlFloat(parentCenter);

			floatWindow.Show(new DialogsAssistant.DialogParent(GetHandle.Invoke()));
        }

        public override Control GetActivatedControl(long objectID, long elementID, HyperSearchBoxStrip strip)
        {
            // Works from a freshly generated element rather than the stored Element, and unknown
            // IDs give no control.
            var fakeElement = ElementsFactory.Instance.GenerateAnyElement(objectID, elementID);

            if (fakeElement == null) return null;

            var currentElements = MoreQuameLia.Data.BuildDictionaryFromElements(fakeElement);
            var currentTagsIDs = new List<ITag>(fakeElement.Tags);

            var onTagsSelected = new EventHandler<AlriTia.Extra.More.Generics.EventArgs<List<ITag>>>((sender, e) =>
			{
				var objectToSelect = (strip.LastElementLoaded as FakeElementContainer);
				var listTags = e.Item.FindAll(item => !item.IsWorkspace);
				var listWorkspaces = e.Item.FindAll(item => item.IsWorkspace);

				if (objectToSelect != null)
				{
					objectToSelect.Tags = listTags;
					objectToSelect.Workspaces = listWorkspaces;
					HyperSearchBoxStrip.SnapShot.CreateSnapShot(e.Item).Restore(strip);
					InvokeExtendedClosed();
				}
				else
				{
					SideBarAssistant.SetElementsTags(currentElements, e.Item);
					HyperSearchBoxStrip.SnapShot.CreateSnapShot(e.Item).Restore(strip);
					InvokeExtendedClosed();
				}
			});

            // Attachments are checked only when the generated element is an IContent.
            return UIFacade.Dialogs.SelectWorkspacesControl(strip.Width - 1, currentTagsIDs, fakeElement.ObjectID == (long)SystemObjects.Documents ||
				(fakeElement is IContent && (fakeElement as IContent).HasAttachments), true, del: onTagsSelected);
        }

        void CreateNewTags()
        {
            // No pending new tags means no dialog.
            if (ListNewTags.Count == 0) return;

			// Places the dialog just under the strip; bounds at (10,20) with height 25 give
			// (10,45).
			DialogsAssistant.CreateTagDialog(GetHandle.Invoke(), Point.Add(Bounds.Location, new Size(0, Bounds.Height)), ListNewTags, OnCreatedNewTags);
        }

        void OnCreatedNewTags(object sender, CreateDataItemsEventArgs<ITag> e)
        {
            // Only OK moves the created tags across; any other result leaves ListNewTags
            // untouched.
            if (e.DialogResult != DialogResult.OK) return;

            ListNewTags.Clear();
            // Tags are boxed to object to fit ListToTag.
            ListToTag.AddRange(e.CreatedItems.ConvertAll(tag => (object)tag));
        }

        public void Tag()
        {
            FireCreateNewElements();
            // Entries in ListToTag that are not ITag become null through the cast and are filtered
            // out.
            SideBarAssistant.SetElementsTags(UIFacade.CurrentSelectedItems, ListToTag.ConvertAll(item => item as ITag).FindAll(tag => tag != null));
        }

        public override void LoadElement(IContent element, HyperSearchBoxStrip strip)
        {
           
		   Element = element;

			var tags = new List<ITag>();
			// Null Tags give an empty list, which clears the strip.
			if (element.Tags != null) tags.AddRange(element.Tags);
			HyperSearchBoxStrip.SnapShot.CreateSnapShot(tags).Restore(strip);
		}
    }
}
