/*
 * Manages a tree of categories and workspaces. A click and the tree's own SelectionChanged event
 * both go through OnSelectionChanged, which stores the node, shows its text and loads the two side
 * panels from the node's tag. Typing in the name box renames the tag and the node together.
 * Toolbar actions are queued with BeginInvoke, so they run after the click handler returns. The
 * tree is loaded on Load and closed on FormClosing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using AlriTia;

namespace lbxutl32.UI.Forms
{
	public partial class frmSpace : frmBase
	{
		TreeNode node { get; set; }
		/// <summary>
		/// Null when no node is selected or when the node's Tag is not a CWTTag.
		/// </summary>
		UI.Workspaces.CWTTag tag 
		{ 
			get 
			{
				if (null == node) return null;
				return node.Tag as UI.Workspaces.CWTTag;
			} 
		}

		public frmSpace()
		{
			InitializeComponent();
			toolStrip1.Renderer = new ToolStripProfessionalRenderer(new veltatra.UI.OfficePalette());
			cwTree1.SelectionChanged += new MethodInvoker(cwTree1_SelectionChanged);
		}

		private void frmSpace_Load(object sender, EventArgs e)
		{
			cwTree1.Load();
		}

		private void cwTree1_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			this.OnSelectionChanged(e.Node);
		}

		private void cwTree1_SelectionChanged()
		{
			OnSelectionChanged(cwTree1.SelectedNode);
		}

		private void OnSelectionChanged(TreeNode e)
		{
			node = e;
			txtNode.Text = e != null ? e.Text : string.Empty;
			txtNode.Tag = e;
			// Delete is enabled only when the tag has either flag set; with no tag it stays
			// disabled.
			btnDelete.Enabled = tag != null && (tag.FLAG_TAG_OBJECT || tag.FLAG_HAS_CATEGORY);
			if (tag != null)
			{
				tSubobject1.Loaddata(tag.ID,tag.FLAG_TAG_OBJECT);
				Links.Loadid(tag);
			}
		}

		private void txtNode_TextChanged(object sender, EventArgs e)
		{
			// Focused limits renaming to the user's typing. Setting Text from OnSelectionChanged
			// while the box has no focus does not call Update.
			if (txtNode.Focused && (txtNode.Tag is TreeNode) && null != node && null != tag)
			{
				string strnew = txtNode.Text;
				// The comparison ignores case, so changing "Home" to "home" compares equal and
				// neither the tag nor the node is renamed.
				if (0 != StringComparer.InvariantCultureIgnoreCase.Compare(node.Text, strnew))
					if (tag.Update(strnew))
						node.Text = strnew;				
			}
		}

		private void DoRemove()
		{
			if (null == node) return;
			// The node leaves the tree only after Delete succeeds, so the change is reported now
			// (the tree's Close walks only the nodes left). The panels are then reloaded from the
			// tree's current selection.
			if (tag != null && ( tag.Delete()))
			{
				UI.Workspaces.CWTreeUtl.Report(tag);
				node.Remove();
				node = null;
				txtNode.Text = string.Empty;
				cwTree1_SelectionChanged();
			}
		}

		private void DoNewcategory()
		{
			cwTree1.NewCategory();
		}

		private void DoNewtag()
		{
			cwTree1.NewTag();
		}

		private void ctrlButton4_Click(object sender, EventArgs e)
		{
			this.RequestClose();
		}

		private void btnCategory_Click(object sender, EventArgs e)
		{
			BeginInvoke(new MethodInvoker(DoNewcategory));
		}

		private void btnWorkspace_Click(object sender, EventArgs e)
		{
			BeginInvoke(new MethodInvoker(DoNewtag));
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			BeginInvoke(new MethodInvoker(DoRemove));
		}

		private void frmSpace_FormClosing(object sender, FormClosingEventArgs e)
		{
			cwTree1.Close();
		}
	}
}
