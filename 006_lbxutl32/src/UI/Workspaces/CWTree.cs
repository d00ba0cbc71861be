/*
 * Shows workspace categories as top-level nodes with their tags as children, drawn by CWTreeUtl
 * and edited by drag and drop. Load creates a node for every category type first and then adds a
 * child per enabled tag. Dragging stores the source node in DragNode for the length of DoDragDrop,
 * and the drop handler reads it. Depending on whether source and target are tags or categories, a
 * drop moves a tag, links two tags or connects two categories. CWTTag wraps one database row, and
 * FLAG_TAG_OBJECT decides whether it is a Tags row or a category row. Most of its properties query
 * the database on every read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuariVia.Drivers;
using veltatra;
using System.Linq;
using lbxutl32.Db;
using static lbxutl32.Db.Synchronizer;
using lbxutl32.MSO;
using veltatra.WinAPI;

namespace lbxutl32.UI.Workspaces
{
    public class CWTree : TreeView
    {
        #region "Tree Events"

        /// <summary>
        /// Backing delegate for SelectionChanged. It is raised after a successful drop, a new tag
        /// in update mode, or a new category.
        /// </summary>
        MethodInvoker? OnSelectionChange;

        public event MethodInvoker? SelectionChanged
        {
            add { OnSelectionChange = (MethodInvoker?)Delegate.Combine(OnSelectionChange, value); }
            remove { OnSelectionChange = (MethodInvoker?)Delegate.Remove(OnSelectionChange, value); }
        }

        #endregion

        #region "Ctor"

        public CWTree()
        {
            InitializeComponent();

            // Every node is painted by CWTreeUtl.DrawNode through the DrawNode handler.
            DrawMode = TreeViewDrawMode.OwnerDrawAll;
            ItemHeight = 21;

            AllowDrop = true;
        }

        public CWTree(IContainer container) : this()
        {
            container.Add(this);
        }

        #endregion

        #region "Overrides"

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region "Designer"

        private IContainer components = null;

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // CWTree
            // 
            this.DrawNode += new System.Windows.Forms.DrawTreeNodeEventHandler(this.CWTree_DrawNode);
            this.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.CWTree_ItemDrag);
            this.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.CWTree_NodeMouseClick);
            this.DragDrop += new System.Windows.Forms.DragEventHandler(this.CWTree_DragDrop);
            this.DragEnter += new System.Windows.Forms.DragEventHandler(this.CWTree_DragEnter);
            this.ResumeLayout(false);
        }

        #endregion

        #region "Designer Evnt"

        private void CWTree_DrawNode(object sender, DrawTreeNodeEventArgs e)
        {
            CWTreeUtl.DrawNode((TreeView)sender, e);
        }

        private void CWTree_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Makes any mouse button, not just the left one, select the clicked node, and skips
            // reassignment when it is already selected.
            if (null == SelectedNode || SelectedNode.GetHashCode() != e.Node.GetHashCode())
                SelectedNode = e.Node;
        }

        private void CWTree_ItemDrag(object sender, ItemDragEventArgs e)
        {
            if (!(e.Item is TreeNode))
                return;

            DragNode = (TreeNode)e.Item;
            // DoDragDrop returns only after the drop has been handled, so DragNode is valid inside
            // CWTree_DragDrop and cleared afterwards.
            DoDragDrop(DragNode.Text, DragDropEffects.All);
            DragNode = null;
        }

        private void CWTree_DragDrop(object? sender, DragEventArgs e)
        {
            // A drag that started outside this tree has no DragNode and is ignored.
            if (null == DragNode) return;
            TreeNode? NewParentNode = GetNodeAt(PointToClient(new Point(e.X, e.Y)));

            if (null != NewParentNode)
            {
                CWTTag? tDrag = DragNode.Tag as CWTTag,
                    tNewParent = NewParentNode.Tag as CWTTag;

                // For a category target this is the target's own node; for a tag target it is that
                // tag's parent category node.
                TreeNode? ptn = CWTreeUtl.Getcategorynode(this, tNewParent!.CategoryId);

                // Tag dropped on a category moves the tag. Tag on tag links them. Category on
                // category connects them. A category dropped on a tag does nothing.
                if (tDrag!.FLAG_TAG_OBJECT && !tNewParent.FLAG_TAG_OBJECT)
                {
                    if (null != ptn)
                        if (tDrag.CategoryId != tNewParent.CategoryId)
                        {
                            // The new objectid is stored before the node is moved, so the tree
                            // mirrors the saved category.
                            tDrag.Update(tNewParent.CategoryId);

                            DragNode.Remove();
                            ptn.Nodes.Add(DragNode);
                            ptn.ExpandAll();

                            Invalidate();
                        }
                }
                else
                    if (tDrag.FLAG_TAG_OBJECT && tNewParent.FLAG_TAG_OBJECT)
                    {
                        if (tNewParent.Link(tDrag.ID, true))
                        {
                            // Only the dragged node's row is repainted, to refresh its drawn state
                            // after linking.
                            Invalidate(new Rectangle(0, DragNode.Bounds.Y, Width, DragNode.Bounds.Height));
                            Update();

                            if (null != OnSelectionChange)
                                OnSelectionChange();
                        }
                    }
                    else if (!tDrag.FLAG_TAG_OBJECT && !tNewParent.FLAG_TAG_OBJECT)
                        if (tNewParent.Connect(tDrag.CategoryId, true))
                            if (null != (SelectedNode = NewParentNode))
                                if (null != OnSelectionChange)
                                    OnSelectionChange();
            }

            DragNode = null;
        }

        private void CWTree_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }
        #endregion

        #region "Impl"

        /// <summary>
        /// Set only by NewTag around its Loadtag call. A freshly created tag is expanded, selected
        /// and announced, while bulk loading stays silent.
        /// </summary>
        private bool FLAG_UPDATE_MODE;

        private TreeNode? DragNode { get; set; }

        private CWTTag? DragTag
        {
            get
            {
                return DragNode!.Tag as CWTTag;
            }
        }

        public void Load()
        {
            // Suppresses repainting during the bulk build; the lock is lifted and the tree
            // refreshed at the end.
            USER32.LockWindowUpdate(Handle);

            IEnumerator<CWTTag> tags = CWTreeUtl.GetTags().GetEnumerator();

            IEnumerator<CWTTag> types = CWTreeUtl.GetTypes().GetEnumerator();
            // Category nodes are created before any tag is added, so each tag finds its parent.
            while (types.MoveNext())
                CWTreeUtl.Forcecategorynode(this, types.Current.CategoryId);

            while (tags.MoveNext())
                Loadtag(tags.Current);

            ExpandAll();

            USER32.LockWindowUpdate(IntPtr.Zero);
            Refresh();
        }

        private void Loadtag(CWTTag? obj)
        {
            // Tags that CWTreeUtl.Enable rejects are not shown.
            if (!CWTreeUtl.Enable(obj!))
                return;

            TreeNode? ptn = CWTreeUtl.Forcecategorynode(this, obj!.CategoryId),
                ctn;

            // A tag whose ID already has a node under its category is not added twice; the node
            // key is the ID as text.
            if (null != ptn && (null == CWTreeUtl.Gettagnode(ptn, obj.ID)))
            {
                (ctn = ptn.Nodes.Add(obj.ID.ToString(), obj.Name))
                    .Tag = obj;

                if (Visible && IsHandleCreated && FLAG_UPDATE_MODE)
                {
                    ptn.Expand();

                    SelectedNode = ctn;

                    Invalidate(ptn.Bounds);
                    Update();

                    if (null != OnSelectionChange)
                        OnSelectionChange();
                }
            }
        }

        private void Loadcategory(long Id)
        {
            TreeNode? ptn;

            // The new category is selected only once the control is on screen.
            if (null != (ptn = CWTreeUtl.Forcecategorynode(this, Id)))
                if (Visible && IsHandleCreated)
                {
                    SelectedNode = ptn;

                    if (null != OnSelectionChange)
                        OnSelectionChange();
                }
        }

        public void NewCategory()
        {
            // Creates a category row with parent 0 and a temporary name, then shows it.
            Loadcategory(CWTreeUtl.Create(0L, CWTreeUtl.GetTempName(false), false));
        }

        public void NewTag()
        {
            FLAG_UPDATE_MODE = true;
            // The tag is created under the selected category and marked dirty.
            Loadtag(new CWTTag(CWTreeUtl.Create(SelectedCategoryId, CWTreeUtl.GetTempName(true), true), true, true));
            FLAG_UPDATE_MODE = false;
        }

        /// <summary>
        /// Reports every tag before its category, then notifies the drivers engine that management
        /// closed.
        /// </summary>
        public void Close()
        {
            IEnumerator categoryNodes = Nodes.GetEnumerator();
            while (categoryNodes.MoveNext())
            {
                CWTTag? category = ((TreeNode)categoryNodes.Current).Tag as CWTTag;

                IEnumerator tagNodes = ((TreeNode)categoryNodes.Current).Nodes.GetEnumerator();
                while (tagNodes.MoveNext())
                    CWTreeUtl.Report(((TreeNode)tagNodes.Current).Tag as CWTTag);
                
                CWTreeUtl.Report(category);
            }

            LocalDriversEngine.Instance.OnManageClosed();
        }

        public long SelectedCategoryId
        {
            get
            {
                TreeNode tn;
                if (null != (tn = SelectedNode))
                    return ((CWTTag)tn.Tag).CategoryId;

                // With no selection the fallback category id 3000 is returned.
                return 3000L;
            }
        }
        #endregion
    }

    internal class CWTTag
    {
        /// <summary>
        /// Has data changed ?
        /// </summary>
        public bool Dirty { get; set; }

        /// <summary>
        /// Table name
        /// </summary>
        public string TableName
        {
            get
            {
                // Tags and categories live in different tables, chosen by FLAG_TAG_OBJECT.
                return CWTreeUtl.TableName(FLAG_TAG_OBJECT);
            }
        }

        public string Name
        {
            get
            {
                return CWTreeUtl.GetName(ID, FLAG_TAG_OBJECT);
            }
        }

        public CWTree? Tree { get; set; }

        public bool Readonly { get; set; }

        public CWTTag()
        {
            Readonly = false;
        }

        public CWTTag(long id, bool ftag) : this()
        {
            ID = id;
            FLAG_TAG_OBJECT = ftag;
        }

        public CWTTag(long id, bool ftag, bool dirty) : this(id, ftag)
        {
            Dirty = dirty;
        }

        public long ID { get; set; }

        public long ObjectId {
            get
            {
                // Read from the database on each access.
                return Convert.ToInt64(CWTreeUtl.ReadField(ID, true, "objectid"));
            }
        }

        // category id
        public long CategoryId {
            get
            {
                // A tag's category is its objectid and a category's is its own ID. Example: tag ID
                // 12 with objectid 7 gives 7 if category row 7 exists, otherwise 0.
                if (FLAG_HAS_CATEGORY)
                    return FLAG_TAG_OBJECT ? ObjectId : ID;

                return 0L;
            }
        }

        public bool FLAG_HAS_CATEGORY { 
            get
            {
                long oid;
                // Checks that the candidate id is positive and that a category row with that id
                // exists.
                return 0L < (oid = FLAG_TAG_OBJECT ? ObjectId : ID) && 0 < CAPP.Eval($"SELECT COUNT(0) AS Expr1 FROM [{CWTreeUtl.TableName(false)}] WHERE [id]={oid}");
            }
        }

        // true: tag is object, false: tag is category
        public bool FLAG_TAG_OBJECT { get; set; }

        // update tag name
        public bool Update(string z)
        {
            // Rows with a non-positive ID are never updated; name and caption are written
            // together.
            if (!(0L < ID))
                return false;

            Dirty = true;
            Dictionary<string, object?> values = new(StringComparer.InvariantCultureIgnoreCase) { { "name", z }, { "caption", z } };
            return CAPP.SQlUpdate(TableName, "[id]=" + ID, values);
        }

        // update tag object id
        public bool Update(long ObjectId)
        {
            Dirty = true;
            // The category id is passed through CWTreeUtl.GetObjectId before being stored in
            // objectid.
            return CAPP.SQlUpdate(TableName, "objectid", "[id]=" + ID, CWTreeUtl.GetObjectId(ObjectId));
        }

        public bool Link(long to_item_id, bool flink)
        {
            // A tag cannot link to itself.
            if (to_item_id == ID)
                return false;

            long to_oid;
            // When the target tag has no objectid, the folder object type id is used instead.
            if (0L == (to_oid = Convert.ToInt64(CAPP.SQlReadField("Tags", "objectid", Synchronizer.SQL_FIELD_LONG("id", to_item_id)))))
                to_oid = sysinfo.GetObjectId(objtype.folder);

            // flink true passes false as the final argument; success means LinkDb.Link returned a
            // positive value.
            return LinkDb.Link(false, CategoryId, ID, to_oid, to_item_id, !flink) > 0L;
        }

        public bool Connect(long categoryid, bool fconnect)
        {
            return CWTreeUtl.setSubobject(ID, categoryid, fconnect);
        }

        public bool Delete()
        {
            Dirty = true;
            string deleteTagsSql = $"UPDATE Tags SET [deleted] = 1 WHERE [objectid] = {ID}";

            // Deleting a category first soft-deletes every tag whose objectid is this ID, then
            // marks the category row itself.
            if (false == FLAG_TAG_OBJECT)
                CAPP.SQlExecute(deleteTagsSql);

            return CAPP.SQlUpdate(TableName, "deleted", "[id]=" + ID, true);
        }

        public int Count
        {
            get
            {
                // For a tag this is its link count; for a category it is the number of its tags
                // not marked deleted.
                if (FLAG_TAG_OBJECT)
                    return CWTreeUtl.getTaglinks(ID).Count;

                return CAPP.Eval($"SELECT COUNT(0) AS Expr1 FROM Tags WHERE ([objectid]={CategoryId} AND ([deleted] IS NULL OR [deleted]=0))");
            }
        }

        public override string ToString()
        {
            // The displayed text is fetched from the database on every call.
            return Name;
        }
    }
}
