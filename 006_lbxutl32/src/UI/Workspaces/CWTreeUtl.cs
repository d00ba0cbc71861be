using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using lbxutl32.Db;
using lbxutl32.MSO;
using lbxutl32.Properties;
using static lbxutl32.Db.Synchronizer;

namespace lbxutl32.UI.Workspaces
{
    /// <summary>
    /// Tags (Tags table) and their categories (TagsTypes table) for the manage-workspaces tree and
    /// lists: reads, creation, links and drawing.
    /// </summary>
    internal static class CWTreeUtl
    {
        const long DEFAULT_CATEGORY = 3000L;

        public static string TableName(bool ftag) => ftag ? sysinfo.DB_TABLE_TAGS : sysinfo.DB_TABLE_TYPES;
        public static object ReadField(long id, bool ftag, string field) => CAPP.SQlReadField(TableName(ftag), field, SQL_FIELD_LONG("id", id));
        public static string GetName(long id, bool ftag) => Convert.ToString(ReadField(id, ftag, ftag ? "caption" : "name"));

        /// <summary>Tags not flagged deleted.</summary>
        public static IEnumerable<CWTTag> GetTags() => Rows(true);
        /// <summary>Categories not flagged deleted.</summary>
        public static IEnumerable<CWTTag> GetTypes() => Rows(false);
        static IEnumerable<CWTTag> Rows(bool ftag)
        {
            DataTable t = CAPP.SQlSelectTable(TableName(ftag), "id", "[deleted] IS NULL OR [deleted]=0", -1);
            if (null != t && t.Columns.Count > 0)
                foreach (DataRow r in t.Rows) yield return new CWTTag(Convert.ToInt64(r[0]), ftag);
        }

        /// <summary>A tag is shown while it exists and is neither deleted nor hidden.</summary>
        public static bool Enable(CWTTag obj)
        {
            if (null == obj || obj.ID <= 0) return false;
            DataRow r = CAPP.SQlSelectRow(TableName(obj.FLAG_TAG_OBJECT), "*", SQL_FIELD_LONG("id", obj.ID));
            return null != r && !Flag(r, "deleted") && !Flag(r, "hide");
        }
        static bool Flag(DataRow r, string c) => r.Table.Columns.Contains(c) && !(r[c] is DBNull) && Convert.ToBoolean(r[c]);

        /// <summary>The category's node at the top of the tree, made when missing.</summary>
        public static TreeNode Forcecategorynode(TreeView tree, long categoryId)
        {
            TreeNode n = Getcategorynode(tree, categoryId);
            if (null == n && categoryId > 0)
                (n = tree.Nodes.Add(categoryId.ToString(CultureInfo.InvariantCulture), GetName(categoryId, false))).Tag = new CWTTag(categoryId, false);
            return n;
        }
        public static TreeNode Getcategorynode(TreeView tree, long categoryId)
        {
            TreeNode[] f = tree.Nodes.Find(categoryId.ToString(CultureInfo.InvariantCulture), false);
            return f.Length > 0 ? f[0] : null;
        }
        public static TreeNode Gettagnode(TreeNode parent, long id)
        {
            TreeNode[] f = parent.Nodes.Find(id.ToString(CultureInfo.InvariantCulture), false);
            return f.Length > 0 ? f[0] : null;
        }

        /// <summary>Writes a new tag (in the category) or category and gives its id.</summary>
        public static long Create(long categoryId, string name, bool ftag)
        {
            long id = NextId(true);
            var args = new Dictionary<string, object>(StringComparer.InvariantCultureIgnoreCase)
            { { "id", id }, { ftag ? "caption" : "name", name }, { "creator", LModule.RPC_E_LUSERID }, { "crdate", DateTime.Now }, { "deleted", false } };
            if (ftag) args.Add("objectid", GetObjectId(categoryId));
            return CAPP.SQlCreate(TableName(ftag), args) ? id : 0L;
        }
        public static string GetTempName(bool ftag) => string.Format("New {0} {1}", ftag ? "tag" : "category", CAPP.Eval("SELECT COUNT(0) AS Expr1 FROM [" + TableName(ftag) + "]") + 1);

        /// <summary>The category a tag may be put in: an existing one, else the default.</summary>
        public static long GetObjectId(long categoryId) => categoryId > 0 && null != ReadField(categoryId, false, "id") ? categoryId : DEFAULT_CATEGORY;

        /// <summary>A changed tag or category is reported to the drivers when the dialog closes.</summary>
        public static void Report(CWTTag obj)
        {
            if (null != obj && obj.Dirty && obj.ID > 0) Remote.LocalClient32.E_NOTIFY_DbObjectChanged(obj.ID, obj.FLAG_TAG_OBJECT);
        }

        /// <summary>Ids at the other end of the live links of a tag.</summary>
        public static List<long> getTaglinks(long id)
        {
            var L = new List<long>();
            DataTable t = CAPP.SQlSelectTable(sysinfo.DB_TABLE_LINKS, "from_item_id,to_item_id", "(" + SQL_LINK(id) + ") AND ([deleted] IS NULL OR [deleted]=0)", -1);
            if (null != t && t.Columns.Count > 1)
                foreach (DataRow r in t.Rows)
                {
                    long other = Convert.ToInt64(r[0]) == id ? Convert.ToInt64(r[1]) : Convert.ToInt64(r[0]);
                    if (other > 0 && !L.Contains(other)) L.Add(other);
                }
            return L;
        }
        /// <summary>Clause for the categories connected to the category id (links in either direction).</summary>
        public static string getSubobjectSql(long id, bool ftag, bool fdeleted)
        {
            string live = fdeleted ? string.Empty : " AND ([deleted] IS NULL OR [deleted]=0)";
            return string.Format(CultureInfo.InvariantCulture, "[id] IN (SELECT [to_item_id] FROM [Links] WHERE [from_item_id]={0}{1}) OR [id] IN (SELECT [from_item_id] FROM [Links] WHERE [to_item_id]={0}{1})", id, live);
        }
        /// <summary>Connects (or disconnects) two categories.</summary>
        public static bool setSubobject(long id, long categoryid, bool fconnect)
        {
            if (id == categoryid) return false;
            long oid = sysinfo.GetObjectId(objtype.tagtype);
            return LinkDb.Link(false, oid, id, oid, categoryid, !fconnect) > 0L;
        }

        public static void Lock(Control c) { if (c is ListView l) l.BeginUpdate(); else if (c is TreeView t) t.BeginUpdate(); }
        public static void Unlock(Control c) { if (c is ListView l) l.EndUpdate(); else if (c is TreeView t) t.EndUpdate(); }

        /// <summary>A category or tag row: its icon and name, highlighted when selected.</summary>
        public static void DrawNode(TreeView tree, DrawTreeNodeEventArgs e)
        {
            if (e.Bounds.IsEmpty) return;
            bool ftag = (e.Node.Tag as CWTTag)?.FLAG_TAG_OBJECT ?? false;
            Draw(e.Graphics, new Rectangle(0, e.Bounds.Y, tree.ClientSize.Width, e.Bounds.Height), e.Node.Level * tree.Indent,
                ftag ? Resources.ic_space : Resources.ic_category, e.Node.Text, tree.Font, 0 != (e.State & TreeNodeStates.Selected));
        }
        public static void DrawNode(ListView list, DrawListViewItemEventArgs e)
        {
            Draw(e.Graphics, e.Bounds, 0, e.Item.Checked ? Resources.IMG_CHECK_ON : Resources.IMG_CHECK_OFF, e.Item.Text, list.Font, e.Item.Selected);
        }
        static void Draw(Graphics g, Rectangle rc, int indent, Image icon, string text, Font font, bool selected)
        {
            g.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Window, rc);
            int x = rc.X + indent + 2;
            if (null != icon) { g.DrawImage(icon, x, rc.Y + (rc.Height - 16) / 2, 16, 16); x += 20; }
            TextRenderer.DrawText(g, text, font, new Rectangle(x, rc.Y, Math.Max(0, rc.Right - x), rc.Height),
                selected ? SystemColors.HighlightText : SystemColors.WindowText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }
    }
}
