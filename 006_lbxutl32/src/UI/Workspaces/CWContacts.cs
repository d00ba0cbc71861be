/*
 * Sets up CWContacts with an Office-palette toolbar renderer. Share opens frmShare on the list's
 * workspace, and Remove unlinks the checked contacts.
 */
namespace lbxutl32.UI.Workspaces
{
	using System;
	using System.Windows.Forms;

	using lbxutl32;
	using lbxutl32.UI;
	using lbxutl32.Db;
	using lbxutl32.Properties;


	using lbxutl32.UI.Forms;

	partial class CWContacts : UserControl
	{
		public	CWContacts()
		{
			InitializeComponent();	
			Tools.Renderer = new ToolStripProfessionalRenderer(new veltatra.UI.OfficePalette());
		}
		
		private void	btnAdd_Click(object sender, EventArgs e)
		{	//ShowShareDialog
			using(frmShare f = new frmShare(Contacts.Workspace))
				f.ShowDialog(new CWindow(this.Handle));
			// The list reloads after the modal dialog closes, so sharing changes made there
			// appear.
			Contacts.Reload();
		}

		private void	btnRemove_Click(object sender, EventArgs e)
		{	//RemoveSelected
			Contacts.Link(false);
			// Reloads after unlinking so removed contacts leave the list.
			Contacts.Reload();
		}
	}
}
