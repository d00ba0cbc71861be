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
    /// A tag category: a row of tagstypes. Tags point at it through tags.objectid.
    /// </summary>
    public class CategoryClass : IData, IShareWith
    {
        private readonly OptionsSet<long> following = new OptionsSet<long>();
        private int? iconID;

        public CategoryClass(long id, string caption) : this(id, caption, false) { }

        public CategoryClass(long id, string caption, bool isInternal) : this(id, caption, isInternal, RootFolderENUM.None) { }

        public CategoryClass(long id, string caption, bool isInternal, RootFolderENUM rootFolderType)
        {
            ID = id;
            ObjectID = id;
            Caption = caption;
            Internal = isInternal;
            RootFolderType = rootFolderType;
            CreatorID = General.Instance.MyUserID;
        }

        public CategoryClass(DataRow r)
            : this(Get<long>(r, "id"), Get<string>(r, "name"), false, RootFolderENUM.None)
        {
            IsSingleChoice = Get<long>(r, "singlechoice") != 0;
            IsPublic = Get<long>(r, "ispublic") != 0;
            CreatorID = Get<long>(r, "creator");
            Description = Get<string>(r, "description");
            Stages = Get<string>(r, "stages");
            Prefix = Get<string>(r, "prefix");
            ChildrenCategoriesIDsST = Get<string>(r, "setting");
            OrderIndex = (int)Get<long>(r, "plannerid");
            Internal = CreatorID <= 0;
            Locked = CreatorID > 0 && CreatorID != General.Instance.MyUserID;
            AllowMembers = Get<long>(r, "teamid") != 0 || Tagging.IsWorkspaceCategory(ID);
        }

        private static T Get<T>(DataRow r, string column)
        {
            if (r == null || !r.Table.Columns.Contains(column))
                return default(T);
            return DataEngine.ConvertValue<T>(r[column]);
        }

        public long ID { get; set; }
        public long ObjectID { get; set; }
        public string Caption { get; set; }
        public int IconID { get { return iconID ?? (Tagging.IsWorkspaceCategory(ID) ? 1777 : 96); } set { iconID = value; } }
        public virtual string Description { get; set; }
        public string Stages { get; set; }
        public string Prefix { get; set; }
        public List<string> DefaultStagesList
        {
            get { return (Stages ?? "").Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim()).Where(s => s.Length > 0).ToList(); }
        }
        public bool IsWorkflowCategory { get { return DefaultStagesList.Count > 0; } set { if (!value) Stages = ""; else if (string.IsNullOrEmpty(Stages)) Stages = "Open;In progress;Done"; } }
        public int OrderIndex { get; set; }
        /// <summary>Sub-category ids as text ("1,2,3").</summary>
        public string ChildrenCategoriesIDsST { get; set; }
        public List<long> ChildrenCategoriesIDs { get { return ((OptionsSet<long>)(ChildrenCategoriesIDsST ?? "")).OptionsArray.ToList(); } }
        public bool Internal { get; set; }
        /// <summary>Root and internal groupings are headers only; real categories can be picked.</summary>
        public bool CanBeSelected { get { return ID > 0 && RootFolderType != RootFolderENUM.nonRoot && RootFolderType != RootFolderENUM._NoDefinition_; } }
        public bool Locked { get; set; }
        public bool AllowMembers { get; set; }
        public bool IsSingleChoice { get; set; }
        public bool IsPublic { get; set; }
        public RootFolderENUM RootFolderType { get; set; }
        public RootFolderClass RootFolder { get { return Tagging.Instance.GetRootFolderOf(this); } }
        public long CreatorID { get; set; }
        public bool IsWorkspace { get { return Tagging.IsWorkspaceCategory(ID); } set { } }
        public DateTime LastUsed { get; set; }
        public int Priority { get { return 0; } }
        public bool Starred { get; set; }
        public long CarrierID { get { return 0; } }
        public long CarrierObjectID { get { return 0; } }
        public string SearchText { get { return (Caption ?? "").ToLower(); } }
        public bool IsFake { get { return false; } }
        public List<ITag> Tags { get { return Tagging.Instance.GetCategoryItems(ID); } }
        public List<IShareWith> ShareWith { get; set; }
        public bool Completed { get; set; }
        public bool IsRecentlyAdded { get { return false; } }
        public bool Followed { get { return following.Contains(General.Instance.MyUserID); } set { if (value) following.Add(General.Instance.MyUserID); else following.Subtract(General.Instance.MyUserID); } }
        public OptionsSet<long> Following { get { return following; } }
        public int FollowingCount { get { return following.Count; } }

        /// <summary>Inserts the category (ID 0) or updates its tagstypes row.</summary>
        public virtual void CommitChanges()
        {
            var v = new Dictionary<string, object>
            {
                { "name", Caption ?? "" }, { "singlechoice", IsSingleChoice ? 1 : 0 }, { "ispublic", IsPublic ? 1 : 0 },
                { "description", Description ?? "" }, { "stages", Stages ?? "" }, { "setting", ChildrenCategoriesIDsST ?? "" },
                { "plannerid", OrderIndex }, { "teamid", AllowMembers ? 1 : 0 }
            };
            if (ID <= 0)
            {
                ID = DataEngine.Instance.GenerateID();
                ObjectID = ID;
                v.Add("id", ID);
                v.Add("creator", CreatorID);
                v.Add("crdate", DateTime.Now);
                DataEngine.Instance.CreateRow("tagstypes", v);
            }
            else
                DataEngine.Instance.ModifyRow("tagstypes", v, "[id]=" + ID);
            Tagging.Instance.OnCategoryChanged(this);
        }

        public void Visit(IElementVisitorManager manager) { manager.Visit(this); }
        public void Dispose() { }
        public override string ToString() { return Caption ?? ""; }
    }
}
