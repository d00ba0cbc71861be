/*
 * Presents contacts as a checkable, owner-drawn virtual list and links the checked ones to a
 * workspace. Loadid fills a table of contact ids, either those linked to one workspace or every
 * named person, and sets the virtual size from its row count. Items are created lazily in
 * RetrieveVirtualItem and kept in a dictionary by row index, and that dictionary also holds each
 * item's check state. Clicks over the checkbox area toggle that state, CWContactUtl draws each row
 * from it, and Link goes through the checked cached items to create or remove links.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using pelvevio;
using pelvevio.Impera;


namespace lbxutl32.UI.Workspaces {
    internal class CWContact:ListView {
        #region Designer
        private IContainer  components = null;
        private ColumnHeader name;
        #endregion
		#region Constructor
        public CWContact() {
            InitializeComponent();
            CheckBoxes              = true;
        }
        public CWContact(IContainer container) {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
            CheckBoxes              = true;
        }
		#endregion
		#region Properties
        public long Workspace { get; private set; }
        #endregion
		#region Events
        private void CWContact_DrawItem(object sender, DrawListViewItemEventArgs e) {
            CWContactUtl.Drawitem(e);
        }
        private void CWContact_RetrieveVirtualItem(object sender, RetrieveVirtualItemEventArgs e) {
            // The row index equals the item index, and the first column of that row holds the
            // contact id.
            if (!Cache.ContainsKey(e.ItemIndex))
                Cache.Add(e.ItemIndex, new TWContact((long)(DataSource.Rows[e.ItemIndex][0])));
            e.Item = Cache[e.ItemIndex];
        }
        #endregion
		#region Load
        public void Loadid(CWTTag tag) {
            // Tags that are not object tags load workspace 0, so the query looks for links whose
            // to_item_id is 0.
            Loadid(tag.FLAG_TAG_OBJECT ? tag.ID : 0L);
        }
        public void Loadid(long WorkspaceId) {
                Workspace       = WorkspaceId;
                // Clearing the cache throws away every check mark, because checked state is stored
                // only on the cached items.
                Cache.Clear();
                // Selects from_item_id from Links rows that point to this workspace, have the
                // recipient object type as source and are not marked deleted. For example,
                // WorkspaceId 42 gives a filter starting with [to_item_id]=42 AND
                // [source_object_id]= followed by the recipient object id.
                DataSource      = ImperaDb.Instance.Svr32
                            .SQlSelectTable  (
                                    "Links", 
                                    "from_item_id"
                                    ,string.Format("[{0}]={1} AND [{2}]={3} AND ([deleted] IS NULL OR [deleted]=0)",
                                         "to_item_id",  WorkspaceId
                                        ,"source_object_id",   lbxutl32.Db.sysinfo.GetObjectId(MSO.objtype.recipient))
                                    , 0
                            );
                // A null table shows an empty list instead of failing.
                VirtualListSize = DataSource == null ? 0 : DataSource.Rows.Count;
        }
        public void Loadid() {
                // With Workspace at 0, Link(bool) returns at once, so this full list can be
                // checked but not linked through that overload.
                Workspace = 0L;
                Cache.Clear();
                DataSource = ImperaDb.Instance.Svr32
                    .SQlSelectTable(
                      "SELECT ID FROM PEOPLE WHERE [NAME] IS NOT NULL"
                    );
                VirtualListSize = DataSource == null ? 0 : DataSource.Rows.Count;
        }
        #endregion
		#region Selection
        private IList<long> GetSelectedIds() {
            List<long> list = new List<long>();
            // Only items the list has already retrieved, that is rows scrolled into view, are in
            // Cache, so only those can count as checked.
            foreach (int key in Cache.Keys)
                if (Cache[key].Checked) list.Add(Cache[key].ID);
            return list;
        }
        public void ClearSelection() {
            foreach (int key in Cache.Keys) 
                if (Cache[key].Checked) {
                    Cache[key].Checked = false;
                    // Each unchecked row's area is invalidated, and the single Update afterwards
                    // repaints them all together.
                    Invalidate(Cache[key].Bounds);
                }
            Update();
        }
		#endregion
        #region Tag links
        public void Reload() {
            Loadid(Workspace);
        }
        public void Link(long ID, bool fLink) {
            // An ID of 0 means no workspace, so nothing is linked.
            if (0L == ID) return;
            // The folder row whose id is ID supplies the objectid that each link uses as its
            // workspace reference.
            long WsId = System.Convert.ToInt64(lbxutl32.Db.Synchronizer.ReadField(MSO.objtype.folder, "[id]=" + ID, "objectid"));
            foreach (long contactid in GetSelectedIds()) 
                lbxutl32.Db.LinkDb.Link(false, lbxutl32.Db.sysinfo.GetObjectId(MSO.objtype.recipient), contactid, WsId, ID, !fLink, 0L, 0L, true);
        }
        public void Link(bool fLink) {
            Link(Workspace, fLink);
        }
        #endregion
        #region UI
        private DataTable DataSource { get; set; }
        private readonly Dictionary<int, TWContact> Cache = new Dictionary<int, TWContact>();
        #endregion
        #region Events
        private void CWContact_Click(object sender, EventArgs e) {
            Point point = PointToClient(Control.MousePosition);
            TWContact WCI = GetItemAt(point.X, point.Y) as TWContact;
            // Only clicks with X from 3 to 15 toggle the check, which roughly covers the check
            // icon drawn at the row's left edge. Clicks elsewhere on the row leave it unchanged.
            if (null == WCI || point.X <= 2 || 16 <= point.X) return;
            WCI.Checked = !WCI.Checked;
            Invalidate(WCI.Bounds);
            Update();
        }
		#endregion
        #region Disposing
        protected override void Dispose( bool disposing ) {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        #endregion
        #region Windows Forms Designer generated code
        private void InitializeComponent() {
            name             = new ColumnHeader();
            SuspendLayout();
            ///
            /// name
            /// 
            name.Width       = 100;
            ///
            /// CWContact
            /// 
            Columns.AddRange(new ColumnHeader[] {name});
            FullRowSelect       = true;
            HeaderStyle         = ColumnHeaderStyle.None;
            OwnerDraw           = true;
            View                = View.Details;
            VirtualMode         = true;
            DrawItem            += new DrawListViewItemEventHandler(CWContact_DrawItem);
            RetrieveVirtualItem += new RetrieveVirtualItemEventHandler(CWContact_RetrieveVirtualItem);
            Click += new EventHandler(CWContact_Click);
            ResumeLayout(false);
        }
        #endregion
    }
    #region Tag
    internal class TWContact : ListViewItem,IDisposable {

        #region Propertiers
        public long ID { get; set; }
        public string zName {
            get { 
                return Convert.ToString(
                        Readfield("name")
                        );
            }
        }
        public string zEmail {
            get { 
                return Convert.ToString(
                        Readfield("email")
                        );
            }
        }
        /// <summary>
        /// Runs a query on every call, reading column z from the People row whose id equals ID.
        /// </summary>
        public object Readfield(string z) {
            return ImperaDb.Instance.Svr32.SQlReadField(
                    "People"
                    ,z
                    ,lbxutl32.Db.Synchronizer.SQL_FIELD_LONG("id",ID)
                    );
        }
		
        #endregion
		
		#region Constructor
        public TWContact() {}
        public TWContact(long Id):this() {
            ID = Id; 
        }
		#endregion
		#region Dispose
        public void Dispose() {
        }
		#endregion
		
        public override string ToString() {
            // Drawitem uses this as the row text, so every repaint reads the name from the
            // database.
            return zName;
        }
    }
    #endregion
    internal class CWContactUtl
    {
        public CWContactUtl() {}
		static readonly Image[] icons = {
            global::lbxutl32.Properties.Resources.contact
            ,global::lbxutl32.Properties.Resources.IMG_CHECK_ON
            ,global::lbxutl32.Properties.Resources.IMG_CHECK_OFF
        };
        public  static void Drawitem(DrawListViewItemEventArgs e) {
            Rectangle	rect = e.Bounds;
            Image		img;
            int			x = e.Bounds.X;
            int			y = e.Bounds.Y;
            // The check icon goes at the row's left edge, the contact icon 18 pixels to the right
            // and 3 down, and the text 36 pixels from the left edge.
            img = e.Item.Checked || e.State == ListViewItemStates.Checked? icons[1]: icons[2];
            e.Graphics.DrawImage(img,x,y);
            x += 18;
            e.Graphics.DrawImage(icons[0],x,y+3);
            x += 18;
            e.Graphics.DrawString(
                        e.Item.ToString(),
                        e.Item.ListView.Font,
                        Brushes.Black,
                        x,
                        y
                       );
        }
    }
}
