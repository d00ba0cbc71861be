/*
 * Declares the CWContacts child controls and Loadid. Loadid enables Share and Remove only for tag
 * objects, then loads the contact list for the tag.
 */
namespace lbxutl32.UI.Workspaces
{
	using System.Windows.Forms;

	using lbxutl32;
	using lbxutl32.UI;
	using lbxutl32.Db;
	using lbxutl32.Properties;

	partial class CWContacts : UserControl
	{
		private CWContact Contacts;
		private System.Windows.Forms.ToolStrip Tools;
		private System.Windows.Forms.ToolStripButton btnRemove;
		private System.Windows.Forms.ToolStripButton btnAdd;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
	
		public void		Loadid(CWTTag tag)
		{
			bool isTagObject = tag.FLAG_TAG_OBJECT;
			btnAdd.Enabled = isTagObject;
			btnRemove.Enabled = isTagObject;
			Contacts.Loadid(tag);
		}
	}
}
