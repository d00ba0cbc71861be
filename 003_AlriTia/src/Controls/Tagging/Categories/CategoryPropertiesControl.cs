using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Auxilliary;

namespace AlriTia.Controls.Tagging.Categories
{
    /// <summary>
    /// Name, description and kind (simple, single choice, action items) of a category in the
    /// manage dialog. The values are read back by CategoryBuffer.UpdateFromSnapShot; Done is
    /// raised by the Done button.
    /// </summary>
    [ToolboxItem(false)]
    public class CategoryPropertiesControl : UserControl, IUseUIFacade
    {
        public AlriTia.SimpleControls.ExTextBox nameField;
        private DescriptionFieldControl descriptionFieldControl1;
        private RadioButton radioSimple;
        private RadioButton radioSingle;
        private RadioButton radioActionItems;
        private Label labelName;
        private Label labelKind;
        private Button buttonDone;

        public CategoryPropertiesControl()
        {
            InitializeComponent();
        }

        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
        }

        public string Description
        {
            get { return descriptionFieldControl1.Description; }
        }

        public bool IsSingleChoiceChecked
        {
            get { return radioSingle.Checked; }
        }

        public bool IsWorkflowCategory
        {
            get { return radioActionItems.Checked; }
        }

        public event EventHandler Done;

        /// <summary>
        /// A locked category is shown read-only.
        /// </summary>
        public void LoadCategory(CategoryClass category)
        {
            if (category == null) return;
            SuspendLayout();
            nameField.Text = category.Caption;
            descriptionFieldControl1.LoadText(category.Description);
            radioActionItems.Checked = category.IsWorkflowCategory;
            radioSingle.Checked = !category.IsWorkflowCategory && category.IsSingleChoice;
            radioSimple.Checked = !category.IsWorkflowCategory && !category.IsSingleChoice;
            nameField.Enabled = descriptionFieldControl1.Enabled = !category.Locked;
            radioSimple.Enabled = radioSingle.Enabled = radioActionItems.Enabled = !category.Locked;
            ResumeLayout(true);
        }

        private void buttonDone_Click(object sender, EventArgs e)
        {
            EventHandler h = Done;
            if (h != null) h(this, e);
        }

        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.nameField = new AlriTia.SimpleControls.ExTextBox();
            this.descriptionFieldControl1 = new DescriptionFieldControl();
            this.labelKind = new Label();
            this.radioSimple = new RadioButton();
            this.radioSingle = new RadioButton();
            this.radioActionItems = new RadioButton();
            this.buttonDone = new Button();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new Point(6, 6);
            this.labelName.Text = "Category name:";
            // 
            // nameField
            // 
            this.nameField.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.nameField.Location = new Point(6, 22);
            this.nameField.Name = "nameField";
            this.nameField.Size = new Size(238, 20);
            this.nameField.StandByText = "Click here to enter name.";
            this.nameField.TabIndex = 0;
            // 
            // descriptionFieldControl1
            // 
            this.descriptionFieldControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.descriptionFieldControl1.Location = new Point(6, 50);
            this.descriptionFieldControl1.Name = "descriptionFieldControl1";
            this.descriptionFieldControl1.Size = new Size(238, 150);
            this.descriptionFieldControl1.TabIndex = 1;
            // 
            // labelKind
            // 
            this.labelKind.AutoSize = true;
            this.labelKind.Location = new Point(6, 208);
            this.labelKind.Text = "Tags in this category:";
            // 
            // radioSimple
            // 
            this.radioSimple.AutoSize = true;
            this.radioSimple.Checked = true;
            this.radioSimple.Location = new Point(12, 226);
            this.radioSimple.TabIndex = 2;
            this.radioSimple.Text = "Any number of tags per item";
            // 
            // radioSingle
            // 
            this.radioSingle.AutoSize = true;
            this.radioSingle.Location = new Point(12, 248);
            this.radioSingle.TabIndex = 3;
            this.radioSingle.Text = "One tag per item (single choice)";
            // 
            // radioActionItems
            // 
            this.radioActionItems.AutoSize = true;
            this.radioActionItems.Location = new Point(12, 270);
            this.radioActionItems.TabIndex = 4;
            this.radioActionItems.Text = "Action items with stages";
            // 
            // buttonDone
            // 
            this.buttonDone.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.buttonDone.Location = new Point(169, 300);
            this.buttonDone.Size = new Size(75, 23);
            this.buttonDone.TabIndex = 5;
            this.buttonDone.Text = "Done";
            this.buttonDone.Click += new EventHandler(this.buttonDone_Click);
            // 
            // CategoryPropertiesControl
            // 
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.nameField);
            this.Controls.Add(this.descriptionFieldControl1);
            this.Controls.Add(this.labelKind);
            this.Controls.Add(this.radioSimple);
            this.Controls.Add(this.radioSingle);
            this.Controls.Add(this.radioActionItems);
            this.Controls.Add(this.buttonDone);
            this.MinimumSize = new Size(250, 330);
            this.Name = "CategoryPropertiesControl";
            this.Size = new Size(250, 406);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
