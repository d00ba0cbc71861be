using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Talnenor.Server.API;
using QuariVia.Data;

namespace QuariVia.Assistants
{
    /// <summary>
    /// Tags, workspaces and categories over the local tables tags, tagstypes and links.
    /// A link content→tag has linktype_id 1 (2 when the tag is a workspace); person→workspace
    /// membership has linktype_id 2.
    /// </summary>
    public sealed class Tagging
    {
        public static readonly Tagging Instance = new Tagging();

        public const int TagLinkType = 1;
        public const int WorkspaceLinkType = 2;
        private const string LiveTags = "(deleted IS NULL OR deleted = 0)";

        private List<TagClass> contentTypesTags;
        private List<ITag> cachedTags;
        private List<IThinContact> cachedContacts;

        private Tagging() { }

        public event EventHandler<DataUpdateEventsArgs> TagsChanged;

        /// <summary>Categories whose tags are workspaces.</summary>
        public static bool IsWorkspaceCategory(long categoryID)
        {
            return categoryID == (long)SystemObjects.Teams || categoryID == (long)SystemObjects.MeetingsWorkspaces
                || categoryID == (long)SystemObjects.TasksWorkspaces || categoryID == (long)SystemObjects.DocumentsWorkspaces
                || categoryID == (long)SystemObjects.SharedCompanies || categoryID == (long)SystemObjects.Projects;
        }

        #region Content types and categories
        /// <summary>One built-in tag per content kind (e-mails, documents ...), not stored.</summary>
        public List<TagClass> ContentTypesTags
        {
            get
            {
                if (contentTypesTags == null)
                {
                    contentTypesTags = new List<TagClass>();
                    foreach (var k in new[] { SystemObjects.Emails, SystemObjects.Documents, SystemObjects.Links, SystemObjects.Videos, SystemObjects.Images, SystemObjects.Tasks, SystemObjects.Meetings, SystemObjects.BusinessEvents, SystemObjects.Notifications })
                        contentTypesTags.Add(new TagClass((long)k, (long)SystemObjects.ContentTypes, k.ToString(), false, false, false, 0, "") { IsNew = false, Locked = true });
                }
                return contentTypesTags;
            }
        }

        private static readonly Dictionary<long, string> SystemCategoryNames = new Dictionary<long, string>
        {
            { (long)SystemObjects.MyTags, "Tags" }, { (long)SystemObjects.Teams, "Teams" }, { (long)SystemObjects.Roles, "Roles" },
            { (long)SystemObjects.Topics, "Topics" }, { (long)SystemObjects.Projects, "Projects" }, { (long)SystemObjects.MeetingsWorkspaces, "Meetings workspaces" },
            { (long)SystemObjects.TasksWorkspaces, "Tasks workspaces" }, { (long)SystemObjects.DocumentsWorkspaces, "Documents workspaces" },
            { (long)SystemObjects.SharedCompanies, "Shared companies" }, { (long)SystemObjects.Companies, "Companies" }, { (long)SystemObjects.Folders, "Folders" },
            { (long)SystemObjects.ContentTypes, "Content types" }
        };

        public CategoryClass GetCategory(long categoryID)
        {
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM tagstypes WHERE id = " + categoryID + " AND " + LiveTags + " LIMIT 1"))
                if (dt.Rows.Count > 0)
                    return new CategoryClass(dt.Rows[0]);
            string name;
            if (SystemCategoryNames.TryGetValue(categoryID, out name))
                return new CategoryClass(categoryID, name, true, RootFolderENUM.System) { AllowMembers = IsWorkspaceCategory(categoryID), CreatorID = 0 };
            return null;
        }

        public CategoryClass GetCategory(string name)
        {
            long id = DataEngine.Instance.ExecuteScalar<long>("SELECT id FROM tagstypes WHERE name = @n AND " + LiveTags + " LIMIT 1", new Dictionary<string, object> { { "@n", name ?? "" } });
            if (id > 0) return GetCategory(id);
            var sys = SystemCategoryNames.FirstOrDefault(p => string.Equals(p.Value, name, StringComparison.OrdinalIgnoreCase));
            return sys.Value == null ? null : GetCategory(sys.Key);
        }

        public string GetCategoryName(long categoryID)
        {
            var c = GetCategory(categoryID);
            return c == null ? string.Empty : c.Caption;
        }

        public bool CategoryExists(long categoryID) { return GetCategory(categoryID) != null; }

        public bool CategoryExists(string name) { return GetCategory(name) != null; }

        /// <summary>The stored categories followed by the built-in ones.</summary>
        public List<CategoryClass> GetAllCategories()
        {
            var list = new List<CategoryClass>();
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM tagstypes WHERE " + LiveTags + " ORDER BY name"))
                foreach (DataRow r in dt.Rows)
                    list.Add(new CategoryClass(r));
            foreach (var id in SystemCategoryNames.Keys)
                if (id != (long)SystemObjects.ContentTypes && !list.Any(c => c.ID == id))
                    list.Add(GetCategory(id));
            return list;
        }

        public List<CategoryClass> GetAllCategories(bool withWorkspaces)
        {
            return GetCategories(withWorkspaces);
        }

        public List<CategoryClass> GetCategories(bool withWorkspaces)
        {
            return GetAllCategories().Where(c => withWorkspaces || !IsWorkspaceCategory(c.ID)).ToList();
        }

        public List<CategoryClass> SuggestedCategories
        {
            get
            {
                return new[] { SystemObjects.Companies, SystemObjects.Roles, SystemObjects.Topics, SystemObjects.Teams }.Select(k => GetCategory((long)k)).Where(c => c != null).ToList();
            }
        }

        /// <summary>Stores a new category and returns its id.</summary>
        public long CreateTagCategory(string name, bool isSingleChoice)
        {
            var c = new CategoryClass(0, name) { IsSingleChoice = isSingleChoice };
            c.CommitChanges();
            return c.ID;
        }

        public bool RemoveCategory(long categoryID)
        {
            bool ok = DataEngine.Instance.ExecuteSQL("UPDATE tags SET deleted = 1, synched = 0 WHERE objectid = " + categoryID)
                && DataEngine.Instance.ExecuteSQL("UPDATE tagstypes SET deleted = 1, synched = 0 WHERE id = " + categoryID);
            OnCategoryChanged(null);
            return ok;
        }

        /// <summary>Brings back a removed category with its tags.</summary>
        public void RecoverCategory(long categoryID)
        {
            DataEngine.Instance.ExecuteSQL("UPDATE tagstypes SET deleted = 0, synched = 0 WHERE id = " + categoryID);
            DataEngine.Instance.ExecuteSQL("UPDATE tags SET deleted = 0, synched = 0 WHERE objectid = " + categoryID);
            OnCategoryChanged(null);
        }

        public List<ITag> GetCategoryItems(long categoryID)
        {
            return Query("objectid = " + categoryID + " AND " + LiveTags);
        }

        public RootFolderClass GetRootFolderOf(CategoryClass category)
        {
            if (category == null) return null;
            if (IsWorkspaceCategory(category.ID))
                return new RootFolderClass((long)SystemObjects.DocumentsWorkspaces, "Workspaces", 1777, true);
            if (category.RootFolderType == RootFolderENUM.System || category.Internal)
                return new RootFolderClass((long)SystemObjects.MyTags, "Tags", 96, true);
            return null;
        }
        #endregion

        #region Reading tags
        private List<ITag> Query(string where)
        {
            var list = new List<ITag>();
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM tags WHERE " + where + " ORDER BY caption"))
                foreach (DataRow r in dt.Rows)
                    list.Add(new TagClass(r));
            return list;
        }

        public List<ITag> GetTags(TaggingScope scope)
        {
            switch (scope)
            {
                case TaggingScope.Trash:
                    return Query("deleted = 1");
                case TaggingScope.All:
                    return Query("1 = 1");
                case TaggingScope.Public:
                    return Query(LiveTags + " AND ispublic > 0");
                case TaggingScope.Workspaces:
                case TaggingScope.AllWorkspaces:
                    return Query(LiveTags + " AND isworkspace = 1" + (scope == TaggingScope.Workspaces ? " AND (hide IS NULL OR hide = 0)" : ""));
                case TaggingScope.Business:
                    return Query(LiveTags + " AND objectid IN (" + (long)SystemObjects.Accounts + "," + (long)SystemObjects.Leads + "," + (long)SystemObjects.Opportunities + "," + (long)SystemObjects.Cases + ")");
                case TaggingScope.UserDefinedNoTodoOrRequest:
                    return Query(LiveTags + " AND (hide IS NULL OR hide = 0) AND NOT objectid IN (3346, 3347)");
                default:
                    return Query(LiveTags + " AND (hide IS NULL OR hide = 0)");
            }
        }

        public List<ITag> GetTags()
        {
            return GetTags(TaggingScope.Default);
        }

        public List<ITag> LoadCachedTags()
        {
            if (cachedTags == null)
                cachedTags = GetTags(TaggingScope.Default);
            return cachedTags;
        }

        public TagClass GetTag(long tagID)
        {
            return ElementsFactory.Instance.GenerateTag(tagID);
        }

        public ITag GetTag(string caption, long categoryID)
        {
            long id = GetTagID(categoryID, caption);
            return id > 0 ? GetTag(id) : null;
        }

        public long GetTagID(long categoryID, string caption)
        {
            return DataEngine.Instance.ExecuteScalar<long>("SELECT id FROM tags WHERE objectid = @o AND caption = @c AND " + LiveTags + " LIMIT 1",
                new Dictionary<string, object> { { "@o", categoryID }, { "@c", caption ?? "" } });
        }

        public long GetTagID(string uid)
        {
            return DataEngine.Instance.ExecuteScalar<long>("SELECT id FROM tags WHERE uid = @u LIMIT 1", new Dictionary<string, object> { { "@u", uid ?? "" } });
        }

        public string GetTagName(long tagID) { return DataEngine.Instance.ExecuteScalar<string>("SELECT caption FROM tags WHERE id = " + tagID + " LIMIT 1") ?? ""; }
        public string GetTagUID(long tagID) { return DataEngine.Instance.ExecuteScalar<string>("SELECT uid FROM tags WHERE id = " + tagID + " LIMIT 1") ?? ""; }
        public long GetTagParent(long tagID) { return DataEngine.Instance.ExecuteScalar<long>("SELECT selfparent FROM tags WHERE id = " + tagID + " LIMIT 1"); }
        public long GetTagObjectID(long tagID) { return DataEngine.Instance.ExecuteScalar<long>("SELECT objectid FROM tags WHERE id = " + tagID + " LIMIT 1"); }

        public bool TagExists(string caption, bool includeDeleted)
        {
            return DataEngine.Instance.ExecuteScalar<long>("SELECT id FROM tags WHERE lower(caption) = @c" + (includeDeleted ? "" : " AND " + LiveTags) + " LIMIT 1",
                new Dictionary<string, object> { { "@c", (caption ?? "").Trim().ToLowerInvariant() } }) > 0;
        }

        public bool TagExists(long tagID, bool includeDeleted)
        {
            return DataEngine.Instance.TableCount("tags", "id = " + tagID + (includeDeleted ? "" : " AND " + LiveTags)) > 0;
        }

        public bool TagExistsInCategory(long categoryID, string caption)
        {
            return GetTagID(categoryID, caption) > 0;
        }

        public bool PublicWorkspaceAlreadyExists(ITag tag)
        {
            if (tag == null) return false;
            return DataEngine.Instance.ExecuteScalar<long>("SELECT id FROM tags WHERE lower(caption) = @c AND isworkspace = 1 AND ispublic > 0 AND NOT id = @id AND " + LiveTags + " LIMIT 1",
                new Dictionary<string, object> { { "@c", (tag.Caption ?? "").Trim().ToLowerInvariant() }, { "@id", tag.ID } }) > 0;
        }

        /// <summary>Tags linked to the item (links from_item_id = item).</summary>
        public List<ITag> GetTagsOf(long itemID, long objectID)
        {
            if (itemID <= 0) return new List<ITag>();
            return Query(LiveTags + " AND id IN (SELECT to_item_id FROM links WHERE from_item_id = " + itemID + " AND (deleted IS NULL OR deleted = 0))");
        }

        public List<ITag> GetWorkspaces()
        {
            return GetTags(TaggingScope.Workspaces);
        }

        public List<ITag> GetSubWorkspaces(long tagID)
        {
            return tagID <= 0 ? new List<ITag>() : Query(LiveTags + " AND isworkspace = 1 AND selfparent = " + tagID + " AND NOT id = " + tagID);
        }

        public List<long> GetFoldersIDs()
        {
            return GetCategoryItems((long)SystemObjects.Folders).Select(t => t.ID).ToList();
        }

        /// <summary>Folders (tags of category Folders) under the workspace, optionally of one top category.</summary>
        public List<long> GetFoldersIDs(long workspaceID, long topLevelCategoryID)
        {
            return Ids("SELECT id FROM tags WHERE " + LiveTags + " AND objectid = " + (topLevelCategoryID > 0 ? topLevelCategoryID : (long)SystemObjects.Folders) + " AND selfparent = " + workspaceID);
        }

        public List<ITag> GetFoldersOfElement(long itemID)
        {
            return GetTagsOf(itemID, 0).Where(t => t.ObjectID == (long)SystemObjects.Folders).ToList();
        }

        public List<ITag> GetStarredTags()
        {
            return GetStarredTagsIDs().Select(id => (ITag)GetTag(id)).Where(t => t != null).ToList();
        }

        public List<long> GetStarredTagsIDs()
        {
            return ((OptionsSet<long>)Configuration.GetLocalSettings("StarredTags", "")).OptionsArray.ToList();
        }

        public void DoStar(ITag tag, bool starred)
        {
            if (tag == null || tag.ID <= 0) return;
            tag.Starred = starred;
            OptionsSet<long> set = Configuration.GetLocalSettings("StarredTags", "");
            if (starred) set.Add(tag.ID); else set.Subtract(tag.ID);
            Configuration.SetLocalSettings("StarredTags", set.ToString());
            OnTagChanged(tag);
        }

        /// <summary>Stars a tag (local list) or a content item (its row).</summary>
        public void DoStar(IData element, bool starred)
        {
            var tag = element as ITag;
            if (tag != null) { DoStar(tag, starred); return; }
            if (element == null) return;
            element.Starred = starred;
            var content = element as BaseContentClass;
            if (content != null) content.CommitChanges();
            NerveCenter.Instance.FireElementUpdated(element, DataUpdateType.DataChanged);
        }

        /// <summary>Recently used: by lastused, newest first.</summary>
        public List<long> GetRecentTagsIDs() { return Ids("SELECT id FROM tags WHERE " + LiveTags + " AND (isworkspace IS NULL OR isworkspace = 0) AND lastused IS NOT NULL ORDER BY lastused DESC LIMIT 10"); }
        public List<long> GetRecentWorkspacesIDs() { return Ids("SELECT id FROM tags WHERE " + LiveTags + " AND isworkspace = 1 AND lastused IS NOT NULL ORDER BY lastused DESC LIMIT 10"); }
        public List<long> GetRecentContactsIDs() { return Ids("SELECT id FROM people WHERE " + LiveTags + " ORDER BY crdate DESC LIMIT 10"); }
        /// <summary>Favorites: the starred tags (and workspaces), the contacts I follow.</summary>
        public List<long> GetFavoriteTagsIDs() { var s = GetStarredTagsIDs(); return GetTags(TaggingScope.Default).Where(t => !t.IsWorkspace && s.Contains(t.ID)).Select(t => t.ID).ToList(); }
        public List<long> GetFavoriteWorkspacesIDs() { var s = GetStarredTagsIDs(); return GetWorkspaces().Where(t => s.Contains(t.ID)).Select(t => t.ID).ToList(); }
        public List<long> GetFavoriteContactsIDs() { return GetAllContacts().Where(c => c.Followed).Select(c => c.ID).ToList(); }

        private static List<long> Ids(string sql)
        {
            var list = new List<long>();
            using (var dt = DataEngine.Instance.GenerateDataTable(sql))
                foreach (DataRow r in dt.Rows)
                    list.Add(DataEngine.ConvertValue<long>(r[0]));
            return list;
        }

        /// <summary>Workspaces ordered by how much content they hold.</summary>
        public List<ITag> GetGroupsByScoring()
        {
            return GetWorkspaces().OrderByDescending(t => DataEngine.Instance.TableCount("links", "to_item_id = " + t.ID + " AND (deleted IS NULL OR deleted = 0)")).ToList();
        }

        public string GetWorkspaceDiscussionsUrl(long workspaceID) { return WorkspaceUrl(workspaceID, Talnenor.Server.API.HttpQueryStringView.WorkspaceDiscussions); }
        public string GetWorkspaceDocumentsUrl(long workspaceID) { return WorkspaceUrl(workspaceID, Talnenor.Server.API.HttpQueryStringView.WorkspaceDocuments); }

        /// <summary>The workspace's page on the portal (built by the server client); "" when it has none.</summary>
        private string WorkspaceUrl(long workspaceID, Talnenor.Server.API.HttpQueryStringView view)
        {
            if (workspaceID <= 0) return "";
            try { return Talnenor.Server.Client.Services.GenerateWorkspacePortalUrl(workspaceID, view) ?? ""; }
            catch (Exception ex) { Diagnostic.Errors.OnError(this, ex); return ""; }
        }
        #endregion

        #region Contacts and members
        public List<IThinContact> GetAllContacts()
        {
            var list = new List<IThinContact>();
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT * FROM people WHERE " + LiveTags + " AND (hide IS NULL OR hide = 0) ORDER BY name"))
                foreach (DataRow r in dt.Rows)
                    list.Add(new ContactClass(r));
            return list;
        }

        public List<IThinContact> GetAllContactsForExplorer() { return GetAllContacts(); }

        public List<IThinContact> LoadCachedAllContacts()
        {
            if (cachedContacts == null)
                cachedContacts = GetAllContacts();
            return cachedContacts;
        }

        public List<ContactClass> GetMembers(long workspaceID)
        {
            var list = new List<ContactClass>();
            if (workspaceID <= 0) return list;
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT people.* FROM people INNER JOIN links ON links.from_item_id = people.id WHERE links.to_item_id = " + workspaceID + " AND links.linktype_id = 2 AND (links.deleted IS NULL OR links.deleted = 0) AND (people.deleted IS NULL OR people.deleted = 0)"))
                foreach (DataRow r in dt.Rows)
                    list.Add(new ContactClass(r));
            return list;
        }

        public List<IShareWith> GetContactsAndTeamsOf(long workspaceID)
        {
            var list = GetMembers(workspaceID).Cast<IShareWith>().ToList();
            list.AddRange(GetSubWorkspaces(workspaceID).Cast<IShareWith>());
            return list;
        }

        /// <summary>People of an element with how many of its items each sent (1 for the people of a single item).</summary>
        public Dictionary<ContactClass, int> GetPeopleOf(IData element)
        {
            var result = new Dictionary<ContactClass, int>();
            if (element == null) return result;
            var c = element as BaseContentClass;
            if (c != null)
            {
                foreach (var p in c.Collaborators) result[p] = 1;
                return result;
            }
            using (var dt = DataEngine.Instance.GenerateDataTable("SELECT sender, COUNT(*) FROM contentitems WHERE " + LiveTags + " AND id IN (SELECT from_item_id FROM links WHERE to_item_id = " + element.ID + " AND " + LiveTags + ") GROUP BY sender"))
                foreach (DataRow r in dt.Rows)
                {
                    var p = ElementsFactory.Instance.GenerateContact(DataEngine.ConvertValue<long>(r[0]));
                    if (p != null) result[p] = DataEngine.ConvertValue<int>(r[1]);
                }
            return result;
        }

        public bool HasMembers(long workspaceID) { return DataEngine.Instance.TableCount("links", "to_item_id = " + workspaceID + " AND linktype_id = 2 AND (deleted IS NULL OR deleted = 0) AND from_item_id IN (SELECT id FROM people)") > 0; }

        public void ClearMembers(long workspaceID)
        {
            DataEngine.Instance.ExecuteSQL("UPDATE links SET deleted = 1, synched = 0 WHERE to_item_id = " + workspaceID + " AND linktype_id = 2 AND from_item_id IN (SELECT id FROM people)");
        }

        /// <summary>Makes the workspace's member links equal to the given people.</summary>
        public bool ModifyMembers(List<IShareWith> members, ITag workspace)
        {
            if (workspace == null || workspace.ID <= 0) return false;
            var wanted = (members ?? new List<IShareWith>()).Where(m => m != null && !m.IsWorkspace).Select(m => m.ID).Distinct().ToList();
            var current = GetMembers(workspace.ID).Select(c => c.ID).ToList();
            foreach (var id in current.Except(wanted))
                DataEngine.Instance.ExecuteSQL("UPDATE links SET deleted = 1, synched = 0 WHERE to_item_id = " + workspace.ID + " AND from_item_id = " + id + " AND linktype_id = 2");
            foreach (var id in wanted.Except(current))
                AddLink(id, (long)SystemObjects.Contacts, workspace.ID, workspace.ObjectID, WorkspaceLinkType);
            OnTagChanged(workspace);
            return true;
        }

        public bool ModifyMembers(IData element, ITag workspace)
        {
            return ModifyMembers(element == null ? new List<IShareWith>() : element.ShareWith, workspace);
        }

        public bool IsShared(long itemID)
        {
            return DataEngine.Instance.TableCount("links", "from_item_id = " + itemID + " AND linktype_id = 2 AND (deleted IS NULL OR deleted = 0)") > 0;
        }

        public bool IsShared(IEnumerable<IData> elements, long workspaceID)
        {
            return elements != null && elements.All(e => e != null && AlreadyShared(e.ID, workspaceID));
        }

        /// <summary>True when every item (object id → item ids) is already in the workspace.</summary>
        public bool IsShared(Dictionary<long, List<long>> elements, long workspaceID)
        {
            return elements != null && elements.Values.SelectMany(v => v).All(id => AlreadyShared(id, workspaceID));
        }

        public bool AlreadyShared(long itemID, long workspaceID)
        {
            return DataEngine.Instance.TableCount("links", "from_item_id = " + itemID + " AND to_item_id = " + workspaceID + " AND (deleted IS NULL OR deleted = 0)") > 0;
        }

        public bool AlreadyShared(long itemID, IEnumerable<ITag> workspaces)
        {
            return workspaces != null && workspaces.Any(w => w != null && AlreadyShared(itemID, w.ID));
        }
        #endregion

        #region Tagging
        private static void AddLink(long fromID, long fromObjectID, long toID, long toObjectID, int type)
        {
            var existing = DataEngine.Instance.ExecuteScalar<long>("SELECT COUNT(*) FROM links WHERE from_item_id = " + fromID + " AND to_item_id = " + toID + " AND linktype_id = " + type);
            if (existing > 0)
                DataEngine.Instance.ExecuteSQL("UPDATE links SET deleted = 0, synched = 0 WHERE from_item_id = " + fromID + " AND to_item_id = " + toID + " AND linktype_id = " + type);
            else
                DataEngine.Instance.CreateRow("links", new Dictionary<string, object>
                {
                    { "id", DataEngine.Instance.GenerateID() }, { "from_item_id", fromID }, { "to_item_id", toID }, { "linktype_id", type },
                    { "source_object_id", fromObjectID }, { "target_object_id", toObjectID }, { "deleted", 0 }, { "synched", 0 }
                });
        }

        /// <summary>Links the item to the tag and marks the tag used now.</summary>
        public bool Tag(long objectID, long itemID, ITag tag)
        {
            if (tag == null || itemID <= 0 || tag.ID <= 0) return false;
            AddLink(itemID, objectID, tag.ID, tag.ObjectID, tag.IsWorkspace ? WorkspaceLinkType : TagLinkType);
            DataEngine.Instance.ModifyRow("tags", new Dictionary<string, object> { { "lastused", DateTime.Now } }, "[id]=" + tag.ID);
            if (tag.IsWorkspace)
                RelationsCubeEngine.Instance.OnAddingContentToWorkspace(tag.ID, tag.ObjectID, objectID);
            NerveCenter.Instance.FireElementUpdated(objectID, itemID, DataUpdateType.TagsChanged);
            return true;
        }

        public bool Tag(long objectID, long itemID, long tagID)
        {
            return Tag(objectID, itemID, GetTag(tagID));
        }

        /// <summary>Tags the item; the comment is kept for the server notification and not stored.</summary>
        public bool Tag(long objectID, long itemID, long tagID, string comment)
        {
            return Tag(objectID, itemID, GetTag(tagID));
        }

        /// <summary>Tags an item known only by id (content, document or tag) with the tag.</summary>
        public bool Tag(long itemID, ITag tag)
        {
            return Tag(ObjectIDOf(itemID), itemID, tag);
        }

        public void Tag(long itemID, params long[] tagIDs)
        {
            long objectID = ObjectIDOf(itemID);
            foreach (var id in tagIDs ?? new long[0])
                Tag(objectID, itemID, GetTag(id));
        }

        private static long ObjectIDOf(long itemID)
        {
            long objectID = DataEngine.Instance.ExecuteScalar<long>("SELECT objectid FROM contentitems WHERE id = " + itemID + " LIMIT 1");
            if (objectID == 0) objectID = DataEngine.Instance.ExecuteScalar<long>("SELECT objectid FROM documents WHERE id = " + itemID + " LIMIT 1");
            if (objectID == 0) objectID = DataEngine.Instance.ExecuteScalar<long>("SELECT objectid FROM tags WHERE id = " + itemID + " LIMIT 1");
            return objectID;
        }

        public bool UnTag(long objectID, long itemID, ITag tag)
        {
            if (tag == null) return false;
            DataEngine.Instance.ExecuteSQL("UPDATE links SET deleted = 1, synched = 0 WHERE from_item_id = " + itemID + " AND to_item_id = " + tag.ID);
            NerveCenter.Instance.FireElementUpdated(objectID, itemID, DataUpdateType.TagsChanged);
            return true;
        }

        /// <summary>Makes the item's tags exactly the given list.</summary>
        public void SetElementTags(long objectID, long itemID, List<ITag> tags)
        {
            var wanted = (tags ?? new List<ITag>()).Where(t => t != null).ToList();
            foreach (var t in GetTagsOf(itemID, objectID).Where(t => !wanted.Any(w => w.ID == t.ID)))
                UnTag(objectID, itemID, t);
            foreach (var t in wanted)
                Tag(objectID, itemID, t);
        }
        #endregion

        #region Creating and changing tags
        public TagClass CreateTagObject(string caption, long objectID, bool isPublic, string description, string keywords, List<long> members)
        {
            var tag = new TagClass(0, objectID, caption, false, isPublic, false, isPublic ? 1 : 0, description) { Keywords = keywords, UseKeywords = !string.IsNullOrEmpty(keywords) };
            tag.CommitChanges();
            if (members != null && members.Count > 0)
                ModifyMembers(members.Select(m => (IShareWith)ElementsFactory.Instance.GenerateContact(m)).Where(m => m != null).ToList(), tag);
            return tag;
        }

        public TagClass CreateWorkspaceObject(string caption, long objectID, string description, List<long> members, bool isRestricted)
        {
            return CreateWorkspaceObject(caption, objectID, description, members, isRestricted, 0, false, null, null);
        }

        /// <summary>A workspace with me and the members; with notifyMembers they get a message (text).</summary>
        public TagClass CreateWorkspaceObject(string caption, long objectID, string description, List<long> members, bool isRestricted, int isPublic, bool notifyMembers, string message, List<long> collaborationToolIDs)
        {
            var tag = new TagClass(0, objectID, caption, false, isPublic > 0, true, isPublic, description) { IsRestricted = isRestricted, CollaborationToolIDs = collaborationToolIDs };
            tag.CommitChanges();
            var all = new List<long>(members ?? new List<long>());
            if (General.Instance.MyUserID > 0 && !all.Contains(General.Instance.MyUserID)) all.Add(General.Instance.MyUserID);
            var people = all.Select(m => (IShareWith)ElementsFactory.Instance.GenerateContact(m)).Where(m => m != null).ToList();
            ModifyMembers(people, tag);
            if (notifyMembers) Discussions.Instance.DetachItem(caption, message, null, people, null, new List<ITag> { tag }, null);
            return tag;
        }

        public TagClass CreateWorkspace(string caption, long objectID)
        {
            return CreateWorkspaceObject(caption, objectID, "", null, false);
        }

        /// <summary>A tag of category Topics named after the item, tagged on it.</summary>
        public TagClass CreateTagTopic(long objectID, long itemID, string caption, string details, string uid)
        {
            var tag = CreateTagObject(caption, (long)SystemObjects.Topics, false, details ?? "", "", null);
            Tag(objectID, itemID, tag);
            return tag;
        }

        /// <summary>A workspace shadowing the item, with the item's people as members.</summary>
        public TagClass CreateWorkspaceTopic(long objectID, long itemID)
        {
            var element = ElementsFactory.Instance.GenerateContentItem(objectID, itemID);
            var ws = CreateWorkspaceObject(element == null ? "" : element.Caption, (long)SystemObjects.DocumentsWorkspaces, "",
                element is BaseContentClass ? ((BaseContentClass)element).CommunicatedWithIDs : null, false);
            ws.ShadowOf = itemID;
            ws.CommitChanges();
            Tag(objectID, itemID, ws);
            return ws;
        }

        public TagClass MakeItAWorkspace(EmailClass email)
        {
            return email == null ? null : CreateWorkspaceTopic(email.ObjectID, email.ID);
        }

        public bool ModifyTag(long tagID, string caption, long objectID, int isPublic, string description, string keywords, bool hidden, long parentTagID, ITag tag, long redirect, bool useKeywords)
        {
            var t = (tag as TagClass) ?? ElementsFactory.Instance.GenerateTag(tagID);
            if (t == null) return false;
            t.Caption = caption; t.ObjectID = objectID; t.Public = isPublic; t.Details = description;
            t.Keywords = keywords; t.Hidden = hidden; t.ReDirect = redirect; t.UseKeywords = useKeywords;
            t.CommitChanges();
            if (parentTagID > 0)
                DataEngine.Instance.ModifyRow("tags", new Dictionary<string, object> { { "selfparent", parentTagID } }, "[id]=" + t.ID);
            return true;
        }

        /// <summary>Changes a workspace; members become exactly the given people (admins stay members); with notifyMembers they get a message.</summary>
        public bool ModifyWorkspace(long tagID, string caption, long objectID, string description, List<IShareWith> members, List<ContactClass> admins, bool isRestricted, int isPublic, bool notifyMembers, string message)
        {
            var t = ElementsFactory.Instance.GenerateTag(tagID);
            if (t == null) return false;
            t.Caption = caption; t.ObjectID = objectID; t.Details = description; t.IsRestricted = isRestricted; t.IsWorkspace = true; t.Public = isPublic;
            t.CommitChanges();
            if (members != null)
            {
                var all = new List<IShareWith>(members);
                foreach (var a in admins ?? new List<ContactClass>())
                    if (!all.Any(m => m != null && m.ID == a.ID)) all.Add(a);
                ModifyMembers(all, t);
                if (notifyMembers) Discussions.Instance.DetachItem(caption, message, null, all, null, new List<ITag> { t }, null);
            }
            return true;
        }

        public void HideTag(long tagID) { SetTagFlag(tagID, "hide", 1); }
        public void ShowTag(long tagID) { SetTagFlag(tagID, "hide", 0); }
        public void RecoverTag(long tagID) { SetTagFlag(tagID, "deleted", 0); }

        public bool RemoveTag(ITag tag)
        {
            if (tag == null || tag.ID <= 0) return false;
            SetTagFlag(tag.ID, "deleted", 1);
            return DataEngine.Instance.ExecuteSQL("UPDATE links SET deleted = 1, synched = 0 WHERE to_item_id = " + tag.ID);
        }

        public bool RemoveTag(long tagID) { return RemoveTag(GetTag(tagID)); }

        private void SetTagFlag(long tagID, string column, int value)
        {
            DataEngine.Instance.ModifyRow("tags", new Dictionary<string, object> { { column, value }, { "synched", 0 } }, "[id]=" + tagID);
            OnTagChanged(GetTag(tagID));
        }

        public void OnTagChanged(ITag tag)
        {
            cachedTags = null;
            var handler = TagsChanged;
            if (handler != null) handler(this, new DataUpdateEventsArgs(tag, DataUpdateType.DataChanged));
        }

        public void OnCategoryChanged(CategoryClass category)
        {
            cachedTags = null;
            var handler = TagsChanged;
            if (handler != null) handler(this, new DataUpdateEventsArgs(category, DataUpdateType.DataChanged));
        }
        #endregion
    }
}
