using System;
using System.Collections.Generic;
using System.Linq;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Outlook;
using AlriTia.Extra;
using Diagnostic;

namespace AlriTia.Proxies
{
    /// <summary>
    /// What the side-bar, toolbars and menus do with the tags the pickers return. Elements are
    /// given as object ID -> item IDs, as the dialogs hand them over.
    /// </summary>
    public static class SideBarAssistant
    {
        public static void SetElementsTags(IData element, List<ITag> tags)
        {
            if (element == null) return;
            SetElementsTags(MoreQuameLia.Data.BuildDictionaryFromElements(element), tags, Tagging.TagLinkType);
        }

        public static void SetElementsTags(Dictionary<long, List<long>> elements, List<ITag> tags)
        {
            SetElementsTags(elements, tags, Tagging.TagLinkType);
        }

        /// <summary>
        /// With the tag link type, each item's tags become exactly the non-workspace tags in the
        /// list, and the workspaces in it are added. The workspace link type only adds (see
        /// SetToWorkspaces).
        /// </summary>
        public static void SetElementsTags(Dictionary<long, List<long>> elements, List<ITag> tags, int linkType)
        {
            if (linkType == Tagging.WorkspaceLinkType)
            {
                SetToWorkspaces(elements, tags, linkType);
                return;
            }
            if (elements == null) return;
            var list = (tags ?? new List<ITag>()).Where(t => t != null).ToList();
            try
            {
                foreach (var pair in elements)
                    foreach (long id in pair.Value)
                    {
                        // Workspace links the item already has stay as they are.
                        var keep = Tagging.Instance.GetTagsOf(id, pair.Key).Where(t => t.IsWorkspace && !list.Any(l => l.ID == t.ID));
                        Tagging.Instance.SetElementTags(pair.Key, id, list.Concat(keep).ToList());
                    }
            }
            catch (Exception ex)
            {
                Errors.OnError(null, ex);
            }
        }

        public static void SetToWorkspaces(Dictionary<long, List<long>> elements, List<ITag> workspaces)
        {
            SetToWorkspaces(elements, workspaces, Tagging.WorkspaceLinkType);
        }

        /// <summary>
        /// Shares every item with every workspace it is not shared with yet; nothing is unshared,
        /// since the pickers lock the workspaces an item is already in.
        /// </summary>
        public static void SetToWorkspaces(Dictionary<long, List<long>> elements, List<ITag> workspaces, int linkType)
        {
            if (elements == null || workspaces == null) return;
            try
            {
                foreach (var pair in elements)
                    foreach (long id in pair.Value)
                        foreach (ITag workspace in workspaces)
                            if (workspace != null && !Tagging.Instance.AlreadyShared(id, workspace.ID))
                                Tagging.Instance.Tag(pair.Key, id, workspace);
            }
            catch (Exception ex)
            {
                Errors.OnError(null, ex);
            }
        }

        /// <summary>
        /// Filters the host's current view by the given tags, workspaces or contacts (all of
        /// them must match); an empty list clears the filter.
        /// </summary>
        public static void Filter(IEnumerable<IData> items, UIFacade facade)
        {
            var list = (items ?? Enumerable.Empty<IData>()).Where(i => i != null).ToList();
            if (list.Count == 0)
                ImperaRequestsGateway.Instance.FireClear();
            else
                OutlookRequestsGateway.Instance.FireExternalFilter(MoreQuameLia.Data.BuildDictionaryFromElements(list), true);
        }

        /// <summary>
        /// Opens the tags and workspaces picker for one element; the choice is written back by
        /// SetElementsTags.
        /// </summary>
        public static void Tag(IData element, UIFacade facade)
        {
            if (element == null || facade == null) return;
            facade.Dialogs.OpenTaggingTagsAndWorkspacesWindow(IntPtr.Zero, element.ObjectID, element.ID, true);
        }
    }
}
