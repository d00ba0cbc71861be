/*
 * Hosts a tag properties editor inside a user control. LoadTag keeps the given tag buffer and
 * fills the inner editor from it. Pressing OK copies a snapshot of the editor's fields back into
 * that same buffer, then closes the hosting form with an OK result. The held buffer is the shared
 * state, so LoadTag must run before ModifyItem or the OK click, and callers read the edited values
 * back through TagLoaded.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlriTia.Auxilliary;
using AlriTia.Controls.Tagging.Manage;
using AlriTia.SimpleControls;
using AlriTia.SimpleControls.Buttons;
using UIInfrastructure.Strategies;
using System.Drawing;
using static AlriTia.Extra.MoreQuameLia.MetaData;
using QuariVia.Data;

namespace AlriTia.Windows.Tagging
{
    [UIFacadeAssigned(true)]
    [UsingUIFacade(true)]
    [ToolboxItem(false)]
    public class ModifyTagControl : UserControl, IUseUIFacade
    {
        public EventHandler<CreateDataItemEventArgs<ITag>> CallbackMethod;
        /// <summary>
        /// Set only by LoadTag and null until then; ModifyItem edits this same object in place.
        /// </summary>
        private ManageFacade.TagBuffer tag;

        public ModifyTagControl()
        {
            InitializeComponent();

            buttonsPanel.Background = FactoryBackgrounds.NoBackground;
            backgroundPanel1.Background = FactoryBackgrounds.BoundedBox(Color.White);
            // Makes the editor's checkBoxHidden invisible, so it is not shown while a tag is being
            // modified.
            tagCustomPropertiesControl1.checkBoxHidden.Visible=false;
        }

        public void LoadTag(ManageFacade.TagBuffer tagProxy)
        {
            tag = tagProxy;
            tagCustomPropertiesControl1.LoadSuggestedTag(tagProxy);
        }

        public ManageFacade.TagBuffer TagLoaded
        {
            get
            {
                return tag;
            }
        }

        public void ModifyItem()
        {
            // The snapshot holds the editor's field values at the time of the click, and
            // UpdateFromSnapShot writes them into the loaded buffer.
            var shot = TagCustomPropertiesControl.SnapShot.TakeSnapShot(tagCustomPropertiesControl1);
            tag.UpdateFromSnapShot(shot);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Inicialización de componentes

        private System.ComponentModel.IContainer components = null;

        private AlriTia.SimpleControls.BackgroundPanel buttonsPanel;
        private AlriTia.SimpleControls.Buttons.ExOKButton exOKButton1;
        private AlriTia.SimpleControls.BackgroundPanel backgroundPanel1;
        private AlriTia.Controls.Tagging.Manage.TagCustomPropertiesControl tagCustomPropertiesControl1;

        private void InitializeComponent()
        {
            this.backgroundPanel1 = new AlriTia.SimpleControls.BackgroundPanel();
            this.tagCustomPropertiesControl1 = new AlriTia.Controls.Tagging.Manage.TagCustomPropertiesControl();
            this.buttonsPanel = new AlriTia.SimpleControls.BackgroundPanel();
            this.exOKButton1 = new AlriTia.SimpleControls.Buttons.ExOKButton();
            this.backgroundPanel1.SuspendLayout();
            this.buttonsPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // backgroundPanel1
            // 
            this.backgroundPanel1.BackColor = System.Drawing.Color.Transparent;
            this.backgroundPanel1.Controls.Add(this.tagCustomPropertiesControl1);
            this.backgroundPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backgroundPanel1.Location = new System.Drawing.Point(0, 0);
            this.backgroundPanel1.Name = "backgroundPanel1";
            this.backgroundPanel1.Size = new System.Drawing.Size(240, 250);
            this.backgroundPanel1.TabIndex = 0;
            this.backgroundPanel1.Text = "backgroundPanel1";
            // 
            // tagCustomPropertiesControl1
            // 
            this.tagCustomPropertiesControl1.CollaborationState = TagCollaboration.Me;
            this.tagCustomPropertiesControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tagCustomPropertiesControl1.Location = new System.Drawing.Point(0, 0);
            this.tagCustomPropertiesControl1.Name = "tagCustomPropertiesControl1";
            this.tagCustomPropertiesControl1.Size = new System.Drawing.Size(240, 250);
            this.tagCustomPropertiesControl1.TabIndex = 0;
            // 
            // buttonsPanel
            // 
            this.buttonsPanel.BackColor = System.Drawing.Color.Transparent;
            this.buttonsPanel.Controls.Add(this.exOKButton1);
            this.buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonsPanel.Location = new System.Drawing.Point(0, 250);
            this.buttonsPanel.Name = "buttonsPanel";
            this.buttonsPanel.Size = new System.Drawing.Size(240, 35);
            this.buttonsPanel.TabIndex = 2;
            this.buttonsPanel.Text = "backgroundPanel1";
            // 
            // exOKButton1
            // 
            this.exOKButton1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.exOKButton1.BackColor = System.Drawing.Color.Transparent;
            this.exOKButton1.Caption = "OK";
            this.exOKButton1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.exOKButton1.Location = new System.Drawing.Point(178, 1);
            this.exOKButton1.MaximumSize = new System.Drawing.Size(55, 24);
            this.exOKButton1.MinimumSize = new System.Drawing.Size(55, 24);
            this.exOKButton1.Name = "exOKButton1";
            this.exOKButton1.ShowFocus = true;
            this.exOKButton1.Size = new System.Drawing.Size(55, 24);
            this.exOKButton1.TabIndex = 1;
            this.exOKButton1.Click += new System.EventHandler(this.exOKButton1_Click);
            // 
            // ModifyTagControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.backgroundPanel1);
            this.Controls.Add(this.buttonsPanel);
            this.Name = "ModifyTagControl";
            this.Size = new System.Drawing.Size(240, 287);
            this.backgroundPanel1.ResumeLayout(false);
            this.buttonsPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        UIFacade uiFacade;
        public UIFacade UIFacade { get => uiFacade;private set => uiFacade = value; }

        public void SetUIFacade(UIFacade facade)
        {
            this.UIFacade = facade;
            // Forwards the facade so that the inner editor uses the same one as this control.
            tagCustomPropertiesControl1.SetUIFacade(facade);
        }

        #endregion

        private void exOKButton1_Click(object sender, System.EventArgs e)
        {
            ModifyItem();
            // If the control is not on a form, the edit is still applied but nothing is closed.
            if (ParentForm != null)
            {
                ParentForm.DialogResult = DialogResult.OK;
                ParentForm.Close();
            }
        }

    }
}
