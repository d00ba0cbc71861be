/*
 * Shows the documents of a tag or contact in a list that fills the control, above a hidden drop
 * panel docked at the bottom. Selecting a document builds the full document from its ID and hands
 * it to the UI facade to focus and drill down to. Dropping content onto the panel tags it with
 * TagElement unless it already has that tag. SetUIFacade must be called before a selection,
 * because the selection handler uses UIFacade without a null check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using QuariVia.Data;
using AlriTia.Controls.Complex.Documents;
using static AlriTia.Extra.MoreQuameLia.EventArgsTypes;

namespace AlriTia.Controls.ContentView
{
    /// <summary>
    /// Documents view - for editing and navigation.
    /// </summary>
	public partial class ImperaProfileDocumentsView : UserControl
    {
		public ImperaProfileDocumentsView()
		{
			InitializeComponent();

			// This runs after InitializeComponent, because that is where documentsListControl is
			// created.
			documentsListControl._internalRegisterTextBoxes();
		}

		bool _loaded;

        private void ImperaProfileDocumentsView_Load(object sender, EventArgs e)
        {
			// The flag makes only the first Load apply the configured document view, so later
			// loads keep the user's current view.
			if (_loaded) return;
			_loaded = true;

			documentsListControl.View = QuariVia.Assistants.Configuration.Instance.DocumentViewState;
        }

		IData currentElement;

		#region UI Facade
		
		public UIFacade UIFacade { get; private set; }

		public void SetUIFacade(UIFacade facade)
		{
			UIFacade = facade;

			dragAndDropPanel1.SetUIFacade(facade);
		}

		#endregion UI Facade

		public ITag TagElement { get; set; }
		
		/// <summary>
		/// Tags go through LoadTag and are remembered, contacts clear currentElement, and any other
		/// kind of IData is ignored.
		/// </summary>
		public void LoadElement(IData element)
		{
			if (element is ITag)
			{
				LoadTag(element as ITag);
			}
			else if (element is IContact)
			{
				LoadContact(element as ContactClass);
			}
		}

		public void LoadTag(ITag element)
		{
			currentElement = element;

			documentsListControl.LoadDocumentsOf(element);
		}

		public void LoadContact(ContactClass element)
		{
			currentElement = null;

			documentsListControl.LoadDocumentsOf(element);
		}

		private void listView1_MouseClick(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Right)
            {
            }
		}

		private void DropDownAction(object sender, BaseDataEventArgs e)
		{
			// TagElement is set separately from LoadTag, so a drop does nothing until a target tag
			// has been assigned.
			if (e.BaseData == null || TagElement == null) return;

			var content = e.BaseData as IContent;
			if (content != null)
			{
				List<ITag> tags = content.Tags;
				
				// Tags are matched by ID. For example, if the content has tags 3 and 7 and
				// TagElement.ID is 7, no new tag is added.
				Predicate<ITag> isInThere = delegate(ITag item) { return item.ID == TagElement.ID; };
				if (!tags.Exists(isInThere))
				{
					QuariVia.Assistants.Tagging.Instance.Tag(e.BaseData.ObjectID, e.BaseData.ID, TagElement);
				}
			}
		}

		private void documentsListControl_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			if (e.Item == null) return;

			// A list item only carries a lightweight header, so the full document is generated
			// from the header's ID. Items whose Tag is not a ThinDocumentClass are ignored.
			var docHeader = e.Item.Tag as ThinDocumentClass;
			if (docHeader == null)
			{
				return;
			}
			else
			{
				var doc = QuariVia.Assistants.ElementsFactory.Instance.GenerateDocument(docHeader.ID);
				if (doc == null) return;

				// select current workspace
				UIFacade.TaggingToolStripControl.FocusOnItem(doc, "Add '" + doc.DocumentName + "' to workspace.");

				// locate doc in list
				UIFacade.DrillDown(doc);
			}
		}
    }
}
