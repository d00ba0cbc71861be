/*
 * Lets the user create a tag in a property editor placed above OK and Cancel buttons. The
 * constructor creates one TagProxy and loads its tag into the editor. On OK, CreateItem copies the
 * editor's values into the proxy, shows a dialog and stops if the caption is empty or the tag
 * already exists, and otherwise commits. The callback receives the new tag, and the parent form is
 * closed with the matching dialog result.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.Controls.Simple.Buttons;
using AlriTia.Controls.Tagging.Manage;
using static AlriTia.Extra.ErrorMessages.Dialogs;
using AlriTia.SimpleControls;
using AlriTia.SimpleControls.Buttons;
using AlriTia.Windows.Manage;
using UIInfrastructure;
using UIInfrastructure.Strategies;
using static AlriTia.Windows.ManageFacade;

namespace AlriTia.Windows.Tagging
{
    [UsingUIFacade(true)]
    public partial class CreateSimpleTagControl : UserControl, IUseUIFacade
    {
        /// <summary>
        /// When this is null, OK skips CreateItem and only closes the parent form, so no tag is
        /// created.
        /// </summary>
        public EventHandler<CreateDataItemEventArgs<ITag>> CallbackMethod;
        private TagProxy newTag;

        public UIFacade UIFacade { get; private set; }
        public void SetUIFacade(UIFacade facade)
        {
            this.UIFacade = facade;
            // Passes the same facade to the nested editor so both use it.
            tagExPropertiesControl1.SetUIFacade(facade);
        }

        public CreateSimpleTagControl()
        {
            InitializeComponent();
            buttonsPanel.Background = FactoryBackgrounds.NoBackground;
			backgroundPanel1.Background = FactoryBackgrounds.BoundedBox(Color.White);

            // One proxy per control: its Tag is the object the editor edits and the one CreateItem
            // returns.
            newTag = new TagProxy();
            tagExPropertiesControl1.LoadTag(newTag.Tag);
        }

        public TagClass CreateItem()
        {
            TagSimplePropertiesControl.SnapShot snapshot = TagSimplePropertiesControl.SnapShot.TakeSnapShot(tagExPropertiesControl1, false);
            newTag.UpdateFromSnapShot(snapshot);
            if (string.IsNullOrEmpty(newTag.Caption))
            {
                CreateTag.TagNameEmpty();
                return null;
            }

            // A tag found by this caption and the proxy's ObjectID means a duplicate, and creation
            // is refused.
            ITag tag = QuariVia.Assistants.Tagging.Instance.GetTag(newTag.Caption, newTag.ObjectID);
            if (tag != null)
            {
                CreateTag.TagAlreadyExists(newTag.Caption);
                return null;
            }

            // Commits only after both checks pass; a rejected attempt commits nothing.
            newTag.CommitChanges();
            return newTag.Tag;
        }

        private void exOKButton1_Click(object sender, EventArgs e)
        {
            if (CallbackMethod != null)
            {
                TagClass createdTag = CreateItem();
                // On failure the form stays open so the user can correct the input and press OK
                // again.
                if (createdTag == null) return;
                CallbackMethod(this, new CreateDataItemEventArgs<ITag> { CreatedItem = createdTag, DialogResult = DialogResult.OK });
            }

            if (ParentForm != null)
            {
                ParentForm.DialogResult = DialogResult.OK;
                ParentForm.Close();
            }
        }

        public void PreSetName(string name)
        {
            tagExPropertiesControl1.NameField = name;
        }

        public void PreSetCategory(CategoryClass category)
        {
            tagExPropertiesControl1.SelectCategory(category);
        }

        private void exCancelButton1_Click(object sender, EventArgs e)
        {
            if (ParentForm != null)
            {
                ParentForm.DialogResult = DialogResult.Cancel;
                ParentForm.Close();
            }
        }
    }
}
