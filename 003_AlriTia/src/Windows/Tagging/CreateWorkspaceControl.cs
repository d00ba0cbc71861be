/*
 * Hosts a workspace-properties editor with an OK button and turns the editor's entries into a new
 * tag item. Clicking OK snapshots the properties control, fills a PreTagDataContainer from that
 * snapshot and instantiates the item. It passes the item to CallbackMethod if one is set, then
 * marks the parent form OK and closes it. SetUIFacade passes its facade down to the editor. The
 * two close-on-deactivate flags are plain properties that a host such as FlatWindow reads when it
 * loses activation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Controls.Tagging;
using AlriTia.Controls.Tagging.Manage;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.SimpleControls.Buttons;
using UIInfrastructure.Strategies;
using static AlriTia.Windows.DialogsAssistant;
using static AlriTia.Extra.MoreQuameLia.MetaData;

namespace AlriTia.Windows.Tagging
{
	/// <summary>
	/// Lets the user enter the properties of a new workspace
	/// </summary>
	[UsingUIFacade(true)]
	[UIFacadeAssigned(true)]
    [ToolboxItem(false)]
    public class CreateWorkspaceControl : UserControl, IDialogPaneProxy, IUseUIFacade
    {
        #region Declarations
        private AlriTia.SimpleControls.BackgroundPanel buttonsPanel;
        private AlriTia.SimpleControls.Buttons.ExOKButton exOKButton1;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel1;
        private AlriTia.Controls.Tagging.Manage.TagExPropertiesControl tagExPropertiesControl1;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Public field. When it is null, OK creates no item but still closes the parent form.
        /// </summary>
        public EventHandler<CreateDataItemEventArgs<ITag>> CallbackMethod;
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
			this.backgroundPanel1 = new AlriTia.SimpleControls.BackgroundPanel();
			this.tagExPropertiesControl1 = new AlriTia.Controls.Tagging.Manage.TagExPropertiesControl();
			this.buttonsPanel = new AlriTia.SimpleControls.BackgroundPanel();
			this.exOKButton1 = new AlriTia.SimpleControls.Buttons.ExOKButton();
			this.backgroundPanel1.SuspendLayout();
			this.buttonsPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// backgroundPanel1
			// 
			this.backgroundPanel1.BackColor = System.Drawing.Color.Transparent;
			this.backgroundPanel1.Controls.Add(this.tagExPropertiesControl1);
			this.backgroundPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.backgroundPanel1.Location = new System.Drawing.Point(0, 0);
			this.backgroundPanel1.Name = "backgroundPanel1";
			this.backgroundPanel1.Size = new System.Drawing.Size(272, 326);
			this.backgroundPanel1.TabIndex = 5;
			this.backgroundPanel1.Text = "backgroundPanel1";
			// 
			// tagExPropertiesControl1
			// 
			this.tagExPropertiesControl1.AutoStandBy = false;
			this.tagExPropertiesControl1.CollaborationState = AlriTia.Extra.MoreQuameLia.MetaData.TagCollaboration.Me;
			this.tagExPropertiesControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tagExPropertiesControl1.Location = new System.Drawing.Point(0, 0);
			this.tagExPropertiesControl1.Name = "tagExPropertiesControl1";
			this.tagExPropertiesControl1.NameField = "";
			this.tagExPropertiesControl1.NameFieldStandByText = "Click here to enter name.";
			this.tagExPropertiesControl1.ShowCollaborationSelection = false;
			this.tagExPropertiesControl1.Size = new System.Drawing.Size(272, 326);
			this.tagExPropertiesControl1.TabIndex = 0;
			// 
			// buttonsPanel
			// 
			this.buttonsPanel.BackColor = System.Drawing.Color.Transparent;
			this.buttonsPanel.Controls.Add(this.exOKButton1);
			this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.buttonsPanel.Location = new System.Drawing.Point(0, 326);
			this.buttonsPanel.Name = "buttonsPanel";
			this.buttonsPanel.Size = new System.Drawing.Size(272, 35);
			this.buttonsPanel.TabIndex = 2;
			this.buttonsPanel.Text = "backgroundPanel1";
			// 
			// exOKButton1
			// 
			this.exOKButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.exOKButton1.BackColor = System.Drawing.Color.Transparent;
			this.exOKButton1.Caption = "OK";
			this.exOKButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.exOKButton1.Location = new System.Drawing.Point(210, 1);
			this.exOKButton1.MaximumSize = new System.Drawing.Size(55, 24);
			this.exOKButton1.MinimumSize = new System.Drawing.Size(55, 24);
			this.exOKButton1.Name = "exOKButton1";
			this.exOKButton1.ShowFocus = true;
			this.exOKButton1.Size = new System.Drawing.Size(55, 24);
			this.exOKButton1.TabIndex = 0;
			this.exOKButton1.Click += new System.EventHandler(this.exOKButton1_Click);
			// 
			// CreateWorkspaceControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.backgroundPanel1);
			this.Controls.Add(this.buttonsPanel);
			this.Name = "CreateWorkspaceControl";
			this.Size = new System.Drawing.Size(272, 361);
			this.backgroundPanel1.ResumeLayout(false);
			this.buttonsPanel.ResumeLayout(false);
			this.ResumeLayout(false);

        }

        #region IUseUIFacade
        public UIFacade UIFacade
        {
            get;
            private set;
        }

        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
            // The child editor gets the same facade. UIFacade stays null until this is called.
            this.tagExPropertiesControl1.SetUIFacade(UIFacade);
        }
        #endregion

        #region Construction
        public CreateWorkspaceControl()
        {
            /* Control setup */
            InitializeComponent();
            buttonsPanel.Background = FactoryBackgrounds.NoBackground;
            backgroundPanel1.Background = FactoryBackgrounds.BoundedBox(Color.White);

            // Must run after InitializeComponent, because before that the editor field is still
            // null.
            this.tagExPropertiesControl1.SetWorkspaceMode();
        }

        public TagClass CreateItem()
        {
            //  Collect properties from the controls
            TagExPropertiesControl.SnapShot snapshot = TagExPropertiesControl.SnapShot.TakeSnapShot(this.tagExPropertiesControl1);
            PreTagDataContainer container = new PreTagDataContainer();
            container.UpdateFromSnapShot(snapshot);
            return container.Instantiate();
        }
        #endregion

        #region Control handling
        private void exOKButton1_Click(object sender, EventArgs e)
        {
            if (CallbackMethod != null)
            {
                // The item is built only at click time, so it reflects the editor's contents at
                // that moment, including any PreSetName value the user has not changed.
                var item = CreateItem();

                CallbackMethod(this, new CreateDataItemEventArgs<ITag>()
                {
                    CreatedItem = item,
                    DialogResult = item != null ? global::System.Windows.Forms.DialogResult.OK : global::System.Windows.Forms.DialogResult.Cancel
                });
            }

            if (ParentForm != null)
            {
                // Set to OK whether or not an item was created or a callback ran.
                ParentForm.DialogResult = global::System.Windows.Forms.DialogResult.OK;
                ParentForm.Close();
            }
        }
        #endregion

        #region IDialogPaneProxy
        public void PreSetName(string name)
        {
            this.tagExPropertiesControl1.NameField = name;
        }

        public void PreLoadMembers(List<IShareWith> contacts)
        {
            this.tagExPropertiesControl1.LoadContacts(contacts);
        }


        public bool CanParentCloseOnDeactivate
        {
            get;
            set;
        }
        public bool HoldCloseOnDeactivate
        {
            get;
            set;
        }
        #endregion
    }
}
