/*
 * Fills a checkbox list with the objects linked to one id: either tag links or category
 * sub-objects, chosen by a flag. Each row holds a CWTTag that is built in the same mode.
 * RemoveSelection uses those stored tags to undo the link between each checked row and the loaded
 * id, then drops the row. Loading and removal are wrapped in CWTreeUtl.Lock/Unlock on this list,
 * and drawing is handed to CWTreeUtl.DrawNode.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using lbxutl32.Db;
using System.Data;

namespace lbxutl32.UI.Workspaces
{
    internal class CSubobj : ListView
    {
        private IContainer components = null;

        private ColumnHeader vaCol1;

        public CSubobj()
        {
            InitializeComponent();
            Init();
        }

        public CSubobj(IContainer container)
        {
            container.Add(this);
            InitializeComponent();
            Init();
        }

        /// <summary>
        /// Checkboxes mark the rows for RemoveSelection. Owner drawing routes every row through
        /// CSubobj_DrawItem.
        /// </summary>
        private void Init()
        {
            this.CheckBoxes = true;
            this.OwnerDraw = true;
            this.VirtualMode = false;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.vaCol1 = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // vaCol1
            // 
            this.vaCol1.Text = "Name";
            this.vaCol1.Width = 180;
            // 
            // CSubobj
            // 
            this.AllowDrop = true;
            this.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.vaCol1});
            this.FullRowSelect = true;
            this.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.MultiSelect = false;
            this.View = System.Windows.Forms.View.Details;
            this.DrawItem += new System.Windows.Forms.DrawListViewItemEventHandler(this.CSubobj_DrawItem);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Set by each Loaddata call, so the rows that Loaditem builds and the tag that
        /// RemoveSelection builds share one mode.
        /// </summary>
        private bool FLAG_TAG_MODE = false;

        private long lID = 0;

        private DataTable Categories = null;

        private IList<Int64> Tags = null;

        /// <summary>
        /// The old rows are always cleared. An id of zero or below leaves the list empty, and
        /// RemoveSelection then exits because there are no items.
        /// </summary>
        public void Loaddata(long id,bool ftag)
        {
            CWTreeUtl.Lock(this);
            Release();
            if ((lID = id) > 0)
            {
                if (FLAG_TAG_MODE = ftag)
                    Loaddatatag(id);
                else
                    Loaddatacategory(id);
            }
            CWTreeUtl.Unlock(this);
        }

        private void Loaddatacategory(long id)
        {
            string sSql = string.Empty;
            // The count expression also assigns sSql, and the table select below reuses it as its
            // filter.
            int i=Synchronizer.CAPP.Eval("SELECT COUNT(0) As Expr1 FROM " + CWTreeUtl.TableName(false) + " WHERE (" + (sSql=CWTreeUtl.getSubobjectSql(id, false, false))  + ")");
            Categories = Synchronizer.CAPP.SQlSelectTable(CWTreeUtl.TableName(false), "id", sSql, 0);
            // A missing table, a table with no columns or a table with no rows leaves the list
            // empty. Otherwise the first column of each row is read as an Int64 id.
            if (Categories == null || Categories.Columns.Count == 0) return;
            if (Categories.Rows.Count == 0) return;
            foreach (DataRow row in Categories.Rows)
                Loaditem((Int64)row[0]);
        }

        private void Loaddatatag(long id)
        {
            int i;
            this.VirtualListSize = i = (Tags = CWTreeUtl.getTaglinks(id)).Count;
            foreach (Int64 tagId in Tags)
                Loaditem(tagId);
        }

        private void Loaditem(Int64 ID)
        {
            // Ids of zero or below are skipped, so they never become rows.
            if (!(ID > 0)) return;
            CWTTag tag = new CWTTag(ID,FLAG_TAG_MODE);
            ListViewItem listItem = new ListViewItem(tag.ToString());
            // The CWTTag is kept in Tag because RemoveSelection reads it back to unlink the
            // object.
            listItem.Tag = tag;
            Items.Add(listItem);
        }

        public void Release()
        {
            Categories = null;
            Tags = null;
            Items.Clear();
        }

        public void RemoveSelection()
        {
            // Exits without locking when there are no rows, when no id is loaded, or when no row
            // is checked.
            if ((Items.Count == 0) || (lID == 0)) return;
            {bool fCheck = false; foreach (ListViewItem r in Items) if (fCheck = r.Checked) break; if (!fCheck) return;}
            CWTTag mytag = new CWTTag(lID, FLAG_TAG_MODE);
            CWTreeUtl.Lock(this);
            // Walking backwards keeps the indices still to be visited valid as rows are removed.
            // For example, with rows 1 and 3 of five checked, removing 3 first leaves row 1 where
            // it was.
            for (int i = Items.Count - 1; i >= 0; i--)
            {
                ListViewItem item = Items[i];
                if (item.Checked)
                {
                    CWTTag tag = item.Tag as CWTTag;
                    // The link is undone only when both objects are in the same mode: Link when
                    // both are tags, Connect when neither is. A mixed pair is taken out of the
                    // list with no database change.
                    if (mytag.FLAG_TAG_OBJECT && tag.FLAG_TAG_OBJECT)
                        tag.Link(mytag.ID, false);
                    if (!mytag.FLAG_TAG_OBJECT && !tag.FLAG_TAG_OBJECT)
                        mytag.Connect(tag.ID, false);
                    Items.RemoveAt(i);
                }
            }
            CWTreeUtl.Unlock(this);
        }

        private void CSubobj_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            CWTreeUtl.DrawNode(this, e);
        }
    }
}
