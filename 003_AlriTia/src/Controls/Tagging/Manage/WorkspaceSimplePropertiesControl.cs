/*
 * Shows and edits a tag's caption and category in a small WinForms panel, and raises UpdateNofity
 * when they change. LoadTag fills the name box and category combo from an ITag. It then enables or
 * disables all four inputs according to the tag's Locked flag and fires one notification at the
 * end. Two flags suppress notifications: holdNotifyUpdate while LoadTag writes the fields, and
 * notifyUpdateEnabled while the first Load fills the combo's list. Name-box text, placeholder and
 * events are passed straight through to the inner text box.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Extentions;
using AlriTia.Controls.Tagging.Categories;
using QuariVia.Data;

namespace AlriTia.Controls.Tagging.Manage
{
    [ToolboxItem(false), Updated("Dana", "10/2/2013")]
    public class WorkspaceSimplePropertiesControl : UserControl
    {
        /// <summary>
        /// Lets the Load handler fill the combo's list only once, even if Load is raised again.
        /// </summary>
        private bool _loaded;
        private EventHandler updateNofity;
        private AlriTia.SimpleControls.Buttons.ExStar exStar1;
        private CategoriesComboBox categoryField;
        private Label labelCategory;
        private Label labelName;
        private AlriTia.SimpleControls.ExTextBox nameField;

        /// <summary>
        /// Cleared only while the first Load fills the category list.
        /// </summary>
        private bool notifyUpdateEnabled = true;
        /// <summary>
        /// Set only while LoadTag writes the fields, so that their change events stay quiet.
        /// </summary>
        private bool holdNotifyUpdate = false;

        private System.ComponentModel.IContainer components = null;

        public WorkspaceSimplePropertiesControl()
        {
            InitializeComponent();
        }

        [Updated("Dana", "10/2/2013")]
        public void LoadTag(ITag tag)
        {
            // A null tag throws before any layout or field change is made.
            if (tag == null)
            {
                throw new ApplicationException("TagPropertiesControl LoadTag(tag) : parameter was null");
            }

            SuspendLayout();

            // Any SelectedIndexChanged raised by SelectCategory below is swallowed, so subscribers
            // get exactly one notification after the flag is cleared.
            holdNotifyUpdate = true;

            this.nameField.Text = tag.Caption;

            SelectCategory(QuariVia.Assistants.Tagging.Instance.GetCategory(tag.ObjectID));

            // The labels are disabled with their inputs, so a locked tag shows the whole panel
            // greyed out.
            if (tag.Locked)
            {
                labelCategory.Enabled = false;
                labelName.Enabled = false;
                categoryField.Enabled = false;
                nameField.Enabled = false;
            }
            else
            {
                categoryField.Enabled = true;
                nameField.Enabled = true;
                labelCategory.Enabled = true;
                labelName.Enabled = true;
            }

            holdNotifyUpdate = false;

            InvokeUpdateNofity();

            ResumeLayout(false);
        }

        /// <summary>
        /// Leaves the combo enabled; LoadTag then resets Enabled from the tag's Locked flag.
        /// </summary>
        public void SelectCategory(CategoryClass category)
        {
            SelectCategory(category, true);
        }

        public void SelectCategory(CategoryClass category, bool categoryCanBeChange)
        {
            // The snapshot is given the combo's own CategoriesToDisplay before Restore applies it
            // to the combo.
            CategoriesComboBox.SnapShot snap = CategoriesComboBox.SnapShot.CreateSnapShot(category);
            snap.CategoriesToDisplay = this.categoryField.CategoriesToDisplay;
            snap.Restore(this.categoryField);
            this.categoryField.Enabled = categoryCanBeChange;
        }

        /// <summary>
        /// Lock-free subscribe: builds the combined delegate and stores it only if the field still
        /// holds the value that was read; if another thread changed it first, the loop retries with
        /// the newer value.
        /// </summary>
        public event EventHandler UpdateNofity
        {
            add
            {
                EventHandler current = this.updateNofity;
                EventHandler initial;
                do
                {
                    initial = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(initial, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.updateNofity, combined, initial);
                }
                while (current != initial);
            }
            // Same retry loop as add, removing the handler instead.
            remove
            {
                EventHandler current = this.updateNofity;
                EventHandler initial;
                do
                {
                    initial = current;
                    EventHandler combined = (EventHandler)Delegate.Remove(initial, value);
                    current = System.Threading.Interlocked.CompareExchange<EventHandler>(ref this.updateNofity, combined, initial);
                }
                while (current != initial);
            }
        }

        private void InvokeUpdateNofity()
        {
            // Returns without calling handlers while either flag blocks notifications.
            if (!notifyUpdateEnabled || holdNotifyUpdate)
                return;

            // Reading into a local keeps a concurrent unsubscribe from nulling the field between
            // the check and the call.
            EventHandler handler = this.updateNofity;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        private void WorkspaceSimplePropertiesControl_Load(object sender, EventArgs e)
        {
            if (_loaded)
                return;
            _loaded = true;

            notifyUpdateEnabled = false;

            // Runs with notifications off, so filling the list does not raise UpdateNofity.
            this.categoryField.SetAvailable();

            notifyUpdateEnabled = true;
        }

        private void categoryField_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A user's category choice notifies subscribers unless LoadTag or the first Load is in
            // progress.
            InvokeUpdateNofity();
        }

        public string NameFieldStandByText
        {
            get
            {
                return nameField.StandByText;
            }
            set
            {
                nameField.StandByText = value;
            }
        }

        /// <summary>
        /// Forwards to the inner text box, so handlers receive nameField as sender, not this
        /// control.
        /// </summary>
        public event EventHandler LeaveNameField
        {
            add
            {
                nameField.Leave += value;
            }
            remove
            {
                nameField.Leave -= value;
            }
        }

        public event EventHandler NameFieldChanged
        {
            add
            {
                nameField.TextChangedEvent += value;
            }
            remove
            {
                nameField.TextChangedEvent -= value;
            }
        }

        public string NameField
        {
            get
            {
                return nameField.Text;
            }
            set
            {
                nameField.Text = value;
            }
        }

        /// <summary>
        /// Read-only here; it changes through SelectCategory or the user's choice in the combo.
        /// </summary>
        public CategoryClass CategorySelected
        {
            get
            {
                return categoryField.SelectedCategory;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer layout puts the name label and box at the top and the category label and combo
        /// below; exStar1 is created hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.exStar1 = new AlriTia.SimpleControls.Buttons.ExStar();
            this.categoryField = new AlriTia.Controls.Tagging.Categories.CategoriesComboBox();
            this.labelCategory = new System.Windows.Forms.Label();
            this.labelName = new System.Windows.Forms.Label();
            this.nameField = new AlriTia.SimpleControls.ExTextBox();
            this.SuspendLayout();
            // 
            // exStar1
            // 
            this.exStar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.exStar1.BackColor = System.Drawing.Color.Transparent;
            this.exStar1.Location = new System.Drawing.Point(179, 18);
            this.exStar1.Name = "exStar1";
            this.exStar1.ShowFocus = false;
            this.exStar1.Size = new System.Drawing.Size(16, 16);
            this.exStar1.TabIndex = 2;
            this.exStar1.Visible = false;
            // 
            // categoryField
            // 
            this.categoryField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.categoryField.CategoriesToDisplay = AlriTia.Extra.MoreQuameLia.Data.CategoriesType.Tags;
            this.categoryField.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.categoryField.FormattingEnabled = true;
            this.categoryField.Location = new System.Drawing.Point(4, 54);
            this.categoryField.Name = "categoryField";
            this.categoryField.SelectedCategory = null;
            this.categoryField.Size = new System.Drawing.Size(193, 21);
            this.categoryField.TabIndex = 4;
            this.categoryField.SelectedIndexChanged += new System.EventHandler(this.categoryField_SelectedIndexChanged);
            // 
            // labelCategory
            // 
            this.labelCategory.Font = new System.Drawing.Font("Tahoma", 8F);
            this.labelCategory.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelCategory.Location = new System.Drawing.Point(3, 40);
            this.labelCategory.Name = "labelCategory";
            this.labelCategory.Size = new System.Drawing.Size(52, 13);
            this.labelCategory.TabIndex = 3;
            this.labelCategory.Text = "&Category";
            // 
            // labelName
            // 
            this.labelName.Font = new System.Drawing.Font("Tahoma", 8F);
            this.labelName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(30)))), ((int)(((byte)(54)))), ((int)(((byte)(88)))));
            this.labelName.Location = new System.Drawing.Point(3, 0);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(34, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "&Name";
            // 
            // nameField
            // 
            this.nameField.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nameField.AutoStandBy = true;
            this.nameField.BackColor = System.Drawing.Color.Transparent;
            this.nameField.Location = new System.Drawing.Point(4, 16);
            this.nameField.MinimumSize = new System.Drawing.Size(20, 20);
            this.nameField.Multiline = false;
            this.nameField.Name = "nameField";
            this.nameField.ReadOnly = false;
            this.nameField.SelectedText = "";
            this.nameField.SelectionLength = 0;
            this.nameField.SelectionStart = 0;
            this.nameField.Size = new System.Drawing.Size(193, 21);
            this.nameField.StandByText = "Click here to enter name.";
            this.nameField.TabIndex = 1;
            // 
            // WorkspaceSimplePropertiesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.exStar1);
            this.Controls.Add(this.categoryField);
            this.Controls.Add(this.labelCategory);
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.nameField);
            this.Name = "WorkspaceSimplePropertiesControl";
            this.Size = new System.Drawing.Size(202, 85);
            this.Load += new System.EventHandler(this.WorkspaceSimplePropertiesControl_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
