/*
 * Combines a document list with a boxes strip above it in one user control. It passes the list's
 * check-box, view, selection and count members and events through, so callers never reach the
 * inner list. Loading by tag shows the strip, fills it from that tag, then loads the list with the
 * same tag. Loading by contact empties the strip instead. When the strip reports that its
 * collection changed, the list reloads its data, and double-clicking a row opens the document held
 * in that row's Tag.
 */
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.SimpleControls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using UIInfrastructure.Strategies;

namespace AlriTia.Controls.Complex.Documents
{
	[NoNeedForUIFacade]
	[ToolboxItem(false)]
	public partial class DocumentsListWithBoxes2 : UserControl
	{
		public DocumentsListWithBoxes2()
		{
			InitializeComponent();
			
			// panel1 gets a red two-unit bounded box and the strip host gets no background; the
			// designer starts panel1 hidden, so its box shows only once something makes it
			// visible.
			panel1.Background = FactoryBackgrounds.BoundedBox(Color.Red, 2);
			backgroundPanel1.Background = FactoryBackgrounds.NoBackground;
		}

		public bool CheckBoxes
		{
			get { return documentsListControl.CheckBoxes; }
			set { documentsListControl.CheckBoxes = value; }
		}

		[Browsable(false)]
		public int ItemCount
		{
			get { return documentsListControl.ItemCount; }
		}

		public event ListViewItemSelectionChangedEventHandler ItemMainSelectionChanged
		{
			// Handlers are stored on the inner list, not on this control, so removing one must go
			// through the same accessor.
			add{documentsListControl.ItemMainSelectionChanged += value;}
			remove{documentsListControl.ItemMainSelectionChanged -= value;}
		}
		
		public event ListViewItemSelectionChangedEventHandler ItemRelatedSelectionChanged
		{
			add{documentsListControl.ItemRelatedSelectionChanged += value;}
			remove{documentsListControl.ItemRelatedSelectionChanged -= value;}
		}

		public ListView.SelectedListViewItemCollection SelectedItemsMain
		{
			get { return documentsListControl.SelectedItemsMain; }
		}
		
		public ListView.SelectedListViewItemCollection SelectedItemsRelated
		{
			get { return documentsListControl.SelectedItemsRelated; }
		}
		
		public event EventHandler CheckedChanged
		{
			add { documentsListControl.CheckedChanged += value; }
			remove { documentsListControl.CheckedChanged -= value; }
		}

		public View View
		{
			get { return documentsListControl.View; }
			set { documentsListControl.View = value; }
		}


		public void LoadDocumentsOf(ContactClass contact)
		{
			// Passing null empties the strip, but its visibility stays as the last tag load left
			// it.
			boxesPanel1.LoadTag(null);
			documentsListControl.LoadDocumentsOf(contact);
		}
		
		public void LoadDocumentsOf(ITag tag)
		{
			// A null tag hides both the strip and its host panel, and the list is still loaded
			// with that null tag.
			if (tag != null)
			{
				boxesPanel1.Visible = true;
				this.backgroundPanel1.Visible = true;
				boxesPanel1.LoadTag(tag);
			}
			else
			{
				boxesPanel1.Visible = false;
				this.backgroundPanel1.Visible = false;
			}
			documentsListControl.LoadDocumentsOf(tag);
		}

		private void boxesPanel1_CollectionUpdated(object sender, EventArgs e)
		{
			this.documentsListControl.ReloadData();
		}

		private void documentsListControl_ItemDoubleClick(object sender, MouseEventArgs e)
		{
			// A click on empty space, or on a row whose Tag is not a ThinDocumentClass, does
			// nothing.
			ListViewItem item = this.documentsListControl.GetItemAt(e.Location);
			if (item == null) return;
			ThinDocumentClass document = item.Tag as ThinDocumentClass;
			if (document == null) return;

			// The wait cursor covers only the synchronous open call and is set back to default
			// right after it.
			Cursor.Current = Cursors.WaitCursor;
			QuariVia.Assistants.General.Instance.OpenDocument(document);
			Cursor.Current = Cursors.Default;
		}

		internal void _internalRegisterTextBoxes()
		{
			documentsListControl._internalRegisterTextBoxes();
		}
	}
}
