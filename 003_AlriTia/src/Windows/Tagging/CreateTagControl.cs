/*
 * Lets a user fill in a new tag's properties and turns them into a tag on OK. The constructor
 * seeds the embedded properties control with one pre-tag container created by the current user.
 * Clicking OK snapshots the edited fields into that same container, rejects an empty or already
 * existing caption, instantiates the tag and passes it to the callback, then closes the parent
 * form.
 */
using System;
using QuariVia.Data;



namespace AlriTia.Windows.Tagging
{
    using AlriTia.Auxilliary;

    using AlriTia.Controls.Tagging.Manage;

    using AlriTia.Extra;

    using UIInfrastructure.Strategies;

    [AlriTia.Auxilliary.UsingUIFacade(true)]
    [UIFacadeAssigned(true)]
    public partial class CreateTagControl : System.Windows.Forms.UserControl, IUseUIFacade
    {
        public CreateTagControl()
        {
            this.InitializeComponent();
            this.buttonsPanel.Background = FactoryBackgrounds.NoBackground;
            this.backgroundPanel1.Background = FactoryBackgrounds.BoundedBox(System.Drawing.Color.White);
            // The same container is kept in newTag and updated later by CreateItem, so these
            // defaults stay unless the snapshot changes them.
            this.tagExPropertiesControl1.LoadSuggestedTag(this.newTag = new PreTagDataContainer { Creator = Proxies.UIConfigurationProxy.MyID, Locked = false, Public = 1 });

            this.tagExPropertiesControl1.checkBoxHidden.Visible = false;
        }

        #region  Event Handling

        public System.EventHandler<CreateDataItemEventArgs<ITag>> CallbackMethod;

        #endregion Event Handling
        private PreTagDataContainer newTag;

        /// <summary>
        /// SIX-1516
        /// Tag can be created without name.
        /// Check for name before creation, otherwise show dialog error.
        /// </summary>
        public TagClass CreateItem()
        {
            var snap = TagExPropertiesControl.SnapShot.TakeSnapShot(this.tagExPropertiesControl1);
            this.newTag.UpdateFromSnapShot(snap);

            if (string.IsNullOrEmpty(this.newTag.Caption))
            {
                ErrorMessages.Dialogs.CreateTag.TagNameEmpty();
                return null;
            }

            // Duplicates are looked up by caption within the chosen category's ID, so the same
            // name in another category is allowed.
            ITag tag = QuariVia.Assistants.Tagging.Instance.GetTag(this.newTag.Caption,newTag.Category.ObjectID);
            if (tag != null)
            {
                ErrorMessages.Dialogs.CreateTag.TagAlreadyExists(this.newTag.Caption);
                return null;
            }

            return this.newTag.Instantiate();
        }

        private void exOKButton1_Click(object sender, System.EventArgs e)
        {
            // Without a callback no tag is created, yet the parent form still closes below.
            if (this.CallbackMethod != null)
            {
                TagClass createdTag = this.CreateItem();
                // Returning here keeps the form open after the error dialog so the user can
                // correct the input.
                if (createdTag == null) return;
                this.CallbackMethod(this, new CreateDataItemEventArgs<ITag>() {CreatedItem = createdTag});
            }

            if (this.ParentForm != null)
            {
                this.ParentForm.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.ParentForm.Close();
            }
        }
        #region IUseUIFacade
        public UIFacade UIFacade { get; private set; }
        public void SetUIFacade(AlriTia.UIFacade facade)
        {
            this.UIFacade = facade;
            // Passed on so the embedded properties control uses the same facade.
            this.tagExPropertiesControl1.SetUIFacade(this.UIFacade);
        }
        #endregion IUseUIFacade

        public void PreSetName(string name)
        {
            // CreateItem reads this through the snapshot, so a preset name is validated like a
            // typed one.
            this.tagExPropertiesControl1.NameField = name;
        }
    }
}
