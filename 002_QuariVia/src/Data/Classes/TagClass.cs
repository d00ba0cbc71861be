using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Talnenor.Server.API;
using QuariVia.Assistants;
using General = QuariVia.Assistants.General;

namespace QuariVia.Data
{
    /// <summary>
    /// A tag or workspace: a row of the tags table. Its ObjectID is the id of its category
    /// (tagstypes).
    /// </summary>
    public class TagClass : ITag
    {
        private OptionsSet<long> following = new OptionsSet<long>();
        private List<IShareWith> shareWith;
        private Dictionary<string, object> customValues;

        public TagClass()
        {
            IsNew = true;
            CRDate = DateTime.Now;
            Creator = General.Instance.MyUserID;
        }

        public TagClass(long id, long objectID, string caption, bool hidden, bool isPublic, bool isWorkspace, int publicState, string details)
            : this()
        {
            ID = id;
            IsNew = id == 0;
            ObjectID = objectID;
            Caption = caption;
            Hidden = hidden;
            isPublicFlag = isPublic;
            IsWorkspace = isWorkspace;
            Public = publicState;
            Details = details;
        }

        public TagClass(DataRow r)
        {
            ID = Get<long>(r, "id");
            ObjectID = Get<long>(r, "objectid");
            Caption = Get<string>(r, "caption");
            Creator = Get<long>(r, "creator");
            CRDate = Get<DateTime>(r, "crdate");
            Details = Get<string>(r, "details");
            Hidden = Get<long>(r, "hide") != 0;
            SelfParent = Get<long>(r, "selfparent");
            ReDirect = Get<long>(r, "relate_to");
            Public = (int)Get<long>(r, "ispublic");
            isPublicFlag = Public > 0;
            IsWorkspace = Get<long>(r, "isworkspace") != 0;
            IsRestricted = Get<long>(r, "isrestricted") != 0;
            UseKeywords = Get<long>(r, "usekeywords") != 0;
            Keywords = Get<string>(r, "keywords");
            StakeHolder = Get<long>(r, "stakeholder");
            Stage = Get<string>(r, "stage");
            values = Get<string>(r, "values");
            DueDate = Get<DateTime>(r, "duedate");
            LastUsed = Get<DateTime>(r, "lastused");
            following = Get<string>(r, "following") ?? "";
            Stages = Get<string>(r, "stages");
            uid = Get<string>(r, "uid");
            uniqueID = Get<string>(r, "uniqueid");
            SharePointUrl = Get<string>(r, "sp_url");
            IsGroup = Get<long>(r, "IsGroup") != 0;
            ShadowOf = Get<long>(r, "shadowof");
            ExtID = Get<string>(r, "extid");
            Locked = Creator > 0 && Creator != General.Instance.MyUserID;
        }

        private static T Get<T>(DataRow r, string column)
        {
            if (r == null || !r.Table.Columns.Contains(column))
                return default(T);
            return DataEngine.ConvertValue<T>(r[column]);
        }

        private bool isPublicFlag;
        private string uid, uniqueID, values;

        public long ID { get; set; }
        public long ObjectID { get; set; }
        public string Caption { get; set; }
        private int? iconID;
        public int IconID { get { return iconID ?? Icons.Instance.GetTagIconID(this); } set { iconID = value; } }
        public int Priority { get { return 0; } }
        /// <summary>
        /// Read from the local settings list "StarredTags"; setting it changes this object only
        /// (Tagging.DoStar stores it).
        /// </summary>
        private bool? starred;
        public bool Starred
        {
            get { return starred ?? (starred = ID > 0 && Tagging.Instance.GetStarredTagsIDs().Contains(ID)).Value; }
            set { starred = value; }
        }
        public long CarrierID { get { return 0; } }
        public long CarrierObjectID { get { return 0; } }
        public string SearchText { get { return ((Caption ?? "") + " " + (Keywords ?? "")).ToLower(); } }
        public virtual bool IsFake { get { return false; } }
        /// <summary>Tags this tag is tagged with (parents); loaded on first use.</summary>
        protected List<ITag> tags;
        public List<ITag> Tags { get { return tags ?? (tags = ID > 0 ? Tagging.Instance.GetTagsOf(ID, ObjectID) : new List<ITag>()); } }
        /// <summary>External collaboration tools (boxes) the workspace is connected to.</summary>
        public List<long> CollaborationToolIDs { get; set; }
        /// <summary>The tag's category.</summary>
        public CategoryClass Category { get { return Tagging.Instance.GetCategory(ObjectID); } }
        public List<IShareWith> ShareWith
        {
            get
            {
                if (shareWith == null)
                    shareWith = Tagging.Instance.GetMembers(ID).Cast<IShareWith>().ToList();
                return shareWith;
            }
            set { shareWith = value; }
        }
        public bool Completed { get; set; }
        public bool IsRecentlyAdded { get { return CRDate > DateTime.Now.AddDays(-1); } }
        public bool Followed
        {
            get { return following.Contains(General.Instance.MyUserID); }
            set { if (value) following.Add(General.Instance.MyUserID); else following.Subtract(General.Instance.MyUserID); }
        }
        public OptionsSet<long> Following { get { return following; } }
        public int FollowingCount { get { return following.Count; } }
        public bool IsWorkspace { get; set; }
        public DateTime LastUsed { get; set; }
        public string Stages { get; set; }
        public List<string> StagesList
        {
            get { return (Stages ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => s.Length > 0).ToList(); }
        }
        public bool IsRestricted { get; set; }
        public long Creator { get; set; }
        public long SelfParent { get; private set; }
        public Dictionary<string, object> CustomValues
        {
            get
            {
                if (customValues == null)
                {
                    customValues = new Dictionary<string, object>();
                    foreach (var pair in (values ?? "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        int i = pair.IndexOf('=');
                        if (i > 0) customValues[pair.Substring(0, i)] = pair.Substring(i + 1);
                    }
                }
                return customValues;
            }
        }
        public DateTime CRDate { get; private set; }
        public bool IsGroup { get; set; }
        public string UniqueID { get { return string.IsNullOrEmpty(uniqueID) ? UID : uniqueID; } }
        public bool IsPublic { get { return isPublicFlag || Public > 0; } set { isPublicFlag = value; if (!value) Public = 0; } }
        public bool IsOutlookCategory { get { return !string.IsNullOrEmpty(ExtID) && !IsWorkspace; } }
        public string Details { get; set; }
        public bool IsSystem { get { return Creator < 0 || ObjectID == (long)SystemObjects.ContentTypes; } }
        public bool Hidden { get; set; }
        public long ReDirect { get; set; }
        private bool? canRedirect;
        public bool CanRedirect { get { return canRedirect ?? (!IsWorkspace && !IsSystem); } set { canRedirect = value; } }
        public bool Locked { get; set; }
        public int Public { get; set; }
        private List<ContactClass> owners;
        public List<ContactClass> Owners
        {
            set { owners = value; }
            get
            {
                if (owners != null) return owners;
                var c = ElementsFactory.Instance.GenerateContact(Creator);
                return c == null ? new List<ContactClass>() : new List<ContactClass> { c };
            }
        }
        public string UID { get { if (string.IsNullOrEmpty(uid)) uid = Guid.NewGuid().ToString(); return uid; } }
        public string Overview { get { return Details ?? ""; } }
        public string Keywords { get; set; }
        public bool UseKeywords { get; set; }
        public long StakeHolder { get; set; }
        public string StakeHolderName { get { return StakeHolder > 0 ? General.Instance.GetContactName(StakeHolder) : ""; } }
        public bool IsNew { get; set; }
        public List<ITag> SubWorkspaces { get { return Tagging.Instance.GetSubWorkspaces(ID); } }
        public string Stage { get; set; }
        public DateTime DueDate { get; set; }
        public long ShadowOf { get; set; }
        public string ExtID { get; set; }
        public string SharePointUrl { get; set; }
        public string CollaborationKey { get { return UniqueID; } set { uniqueID = value; } }
        public long TemplateID { get { return DataEngine.ConvertValue<long>(CustomValues.ContainsKey("TemplateID") ? CustomValues["TemplateID"] : null); } set { CustomValues["TemplateID"] = value; } }
        public bool IsWorkflowCategory { get { var c = Tagging.Instance.GetCategory(ObjectID); return c != null && c.IsWorkflowCategory; } }
        /// <summary>Header line: caption and category.</summary>
        public string HeaderText() { var c = Tagging.Instance.GetCategoryName(ObjectID); return string.IsNullOrEmpty(c) ? Caption : Caption + " (" + c + ")"; }
        public string HeaderTextTooltip() { return string.IsNullOrEmpty(Details) ? Caption : Details; }

        /// <summary>Inserts the tag (ID 0) or updates its row.</summary>
        public virtual void CommitChanges()
        {
            var v = new Dictionary<string, object>
            {
                { "caption", Caption ?? "" }, { "objectid", ObjectID }, { "details", Details ?? "" }, { "hide", Hidden ? 1 : 0 },
                { "relate_to", ReDirect }, { "ispublic", IsPublic ? Math.Max(Public, 1) : 0 }, { "isworkspace", IsWorkspace ? 1 : 0 },
                { "isrestricted", IsRestricted ? 1 : 0 }, { "usekeywords", UseKeywords ? 1 : 0 }, { "keywords", Keywords ?? "" },
                { "stakeholder", StakeHolder }, { "stage", Stage ?? "" }, { "stages", Stages ?? "" }, { "following", following.ToString() },
                { "values", string.Join("\n", CustomValues.Select(p => p.Key + "=" + p.Value)) }, { "IsGroup", IsGroup ? 1 : 0 },
                { "synched", 0 }
            };
            if (ShadowOf > 0) v.Add("shadowof", ShadowOf);
            if (ID <= 0)
            {
                ID = DataEngine.Instance.GenerateID();
                v.Add("id", ID);
                v.Add("uid", UID);
                v.Add("creator", Creator);
                v.Add("crdate", CRDate);
                v.Add("deleted", 0);
                DataEngine.Instance.CreateRow("tags", v);
                IsNew = false;
            }
            else
                DataEngine.Instance.ModifyRow("tags", v, "[id]=" + ID);
            Tagging.Instance.OnTagChanged(this);
        }

        public void Visit(IElementVisitorManager manager) { manager.Visit(this); }
        public void Dispose() { }
        public override string ToString() { return Caption ?? ""; }
    }
}
