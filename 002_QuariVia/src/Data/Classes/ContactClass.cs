using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Talnenor.Server.API;
using QuariVia.Assistants;
using General = QuariVia.Assistants.General;

namespace QuariVia.Data
{
    /// <summary>A person: a row of the people table.</summary>
    public class ContactClass : BaseContentClass, IContact
    {
        private string email, companyName, homePhone, workphone, mobile, fax, title, firstName, lastName;
        private bool? isMember;
        private int? iconSet;
        private List<string> emailAddresses;

        protected override string TableName { get { return "people"; } }

        /// <summary>A new person, not stored until CommitChanges.</summary>
        public ContactClass() { ObjectID = (long)SystemObjects.Contacts; }

        public ContactClass(DataRow row) : base(row) { }

        protected override void Load(DataRow r)
        {
            base.Load(r);
            ObjectID = (long)SystemObjects.Contacts;
            email = Get<string>(r, "email");
            firstName = Get<string>(r, "firstname");
            lastName = Get<string>(r, "lastname");
            companyName = Get<string>(r, "company");
            homePhone = Get<string>(r, "homephone");
            workphone = Get<string>(r, "workphone");
            mobile = Get<string>(r, "mobile");
            fax = Get<string>(r, "fax");
            title = Get<string>(r, "title");
            string name = Get<string>(r, "name");
            if (string.IsNullOrEmpty(name))
                name = ((firstName ?? "") + " " + (lastName ?? "")).Trim();
            Caption = string.IsNullOrEmpty(name) ? (email ?? "") : name;
        }

        public string Email { get { return email ?? ""; } set { email = value; } }
        public string FirstName { get { return firstName ?? ""; } set { firstName = value; } }
        public string LastName { get { return lastName ?? ""; } set { lastName = value; } }
        public string CompanyName { get { return companyName ?? ""; } set { companyName = value; } }
        public string HomePhone { get { return homePhone ?? ""; } set { homePhone = value; } }
        public string Workphone { get { return workphone ?? ""; } set { workphone = value; } }
        public string Mobile { get { return mobile ?? ""; } set { mobile = value; } }
        public string Fax { get { return fax ?? ""; } set { fax = value; } }
        public string Title { get { return title ?? ""; } set { title = value; } }

        /// <summary>The addresses in the email column (several may be separated by ';' or ',').</summary>
        public List<string> EmailAddresses
        {
            set { emailAddresses = value; }
            get { return emailAddresses ?? Email.Split(new[] { ';', ',' }, StringSplitOptions.RemoveEmptyEntries).Select(e => e.Trim()).Where(e => e.Length > 0).ToList(); }
        }

        /// <summary>True when the contact is a member of at least one workspace.</summary>
        public bool IsMember
        {
            get
            {
                if (isMember == null)
                    isMember = ID > 0 && DataEngine.Instance.TableCount("links", "from_item_id = " + ID + " AND linktype_id = 2 AND (deleted IS NULL OR deleted = 0)") > 0;
                return isMember.Value;
            }
        }

        public override int IconID { get { return iconSet ?? Icons.Instance.GetContentIconID(this); } set { iconSet = value; } }
        public override string SearchText { get { return (Caption + " " + Email + " " + CompanyName).ToLower(); } }
        public override string Overview() { return string.IsNullOrEmpty(CompanyName) ? Email : Email + ", " + CompanyName; }

        public override void CommitChanges()
        {
            if (ID <= 0)
            {
                ID = DataEngine.Instance.GenerateID();
                DataEngine.Instance.CreateRow("people", new Dictionary<string, object> { { "id", ID }, { "creator", General.Instance.MyUserID }, { "crdate", DateTime.Now }, { "deleted", 0 } });
            }
            DataEngine.Instance.ModifyRow("people", new Dictionary<string, object>
            {
                { "name", Caption }, { "email", Email }, { "company", CompanyName }, { "homephone", HomePhone },
                { "workphone", Workphone }, { "fax", Fax }, { "title", Title }, { "following", Following.ToString() }, { "synched", 0 }
            }, "[id]=" + ID);
        }

        /// <summary>Marks the person deleted (rows are never removed, so sync can report it).</summary>
        public void Delete()
        {
            if (ID <= 0) return;
            DataEngine.Instance.ModifyRow("people", new Dictionary<string, object> { { "deleted", 1 }, { "synched", 0 } }, "[id]=" + ID);
        }

        public override void Visit(IElementVisitorManager manager) { manager.Visit(this); }
    }

    /// <summary>A contact known only by id, e-mail address and display name.</summary>
    public class ThinContactClass : IThinContact
    {
        private readonly OptionsSet<long> following = new OptionsSet<long>();

        public ThinContactClass(long id, string email, string caption)
        {
            ID = id;
            Email = email;
            Caption = caption;
            ObjectID = (long)SystemObjects.Contacts;
        }

        public string Email { get; set; }
        public long ID { get; set; }
        public long ObjectID { get; set; }
        public string Caption { get; set; }
        public int IconID { get { return 43202; } }
        public int Priority { get { return 0; } }
        public bool Starred { get; set; }
        public long CarrierID { get { return 0; } }
        public long CarrierObjectID { get { return 0; } }
        public string SearchText { get { return ((Caption ?? "") + " " + (Email ?? "")).ToLower(); } }
        public bool IsFake { get { return ID <= 0; } }
        public List<ITag> Tags { get { return new List<ITag>(); } }
        public List<IShareWith> ShareWith { get; set; }
        public bool Completed { get; set; }
        public bool IsRecentlyAdded { get { return false; } }
        public bool Followed { get { return following.Contains(General.Instance.MyUserID); } set { if (value) following.Add(General.Instance.MyUserID); else following.Subtract(General.Instance.MyUserID); } }
        public OptionsSet<long> Following { get { return following; } }
        public int FollowingCount { get { return following.Count; } }
        public bool IsWorkspace { get; set; }
        public DateTime LastUsed { get; set; }
        public void Visit(IElementVisitorManager manager) { manager.Visit(this); }
        public void Dispose() { }
        public override string ToString() { return string.IsNullOrEmpty(Caption) ? Email : Caption; }
    }
}
