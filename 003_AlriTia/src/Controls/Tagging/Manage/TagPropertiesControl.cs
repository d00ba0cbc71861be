using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Auxilliary;
using AlriTia.Extra;
using AlriTia.Controls.Tagging.Categories;
using AlriTia.Controls.Simple.Buttons;
using static AlriTia.Extra.MoreQuameLia.MetaData;
using static AlriTia.Extra.MoreQuameLia.Data;

namespace AlriTia.Controls.Tagging.Manage
{
    /// <summary>
    /// Name, category, star and privacy of one tag: the upper part of TagExPropertiesControl and
    /// the body of CreateTagsControl. A locked tag shows the quick help icon and disables editing.
    /// </summary>
    [ToolboxItem(false)]
    public class TagPropertiesControl : TagProperties, IUseUIFacade
    {
        public AlriTia.SimpleControls.ExTextBox nameField;
        private CategoriesComboBox categoryField;
        private AlriTia.SimpleControls.Buttons.ExStar exStar1;
        private TagPrivacyControl tagPrivacyControl1;
        private QuickHelp quickHelp1;
        private Label labelName;
        private Label labelCategory;

        private ITag currentLoadedTag;
        private bool notifyUpdateEnabled = true;

        public TagPropertiesControl()
        {
            InitializeComponent();
        }

        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
            tagPrivacyControl1.SetUIFacade(facade);
        }

        public override string NameField
        {
            get { return nameField.Text; }
            set { nameField.Text = value; }
        }

        public string NameFieldStandByText
        {
            get { return nameField.StandByText; }
            set { nameField.StandByText = value; }
        }

        public bool AutoStandBy
        {
            get { return nameField.AutoStandBy; }
            set { nameField.AutoStandBy = value; }
        }

        public string QuickHelpToolTip
        {
            get { return quickHelp1.ToolTip; }
            set { quickHelp1.ToolTip = value; }
        }

        public TagCollaboration CollaborationState
        {
            get { return tagPrivacyControl1.CollaborationState; }
            set { tagPrivacyControl1.CollaborationState = value; }
        }

        public TagPrivacyControl TagPrivacyControl
        {
            get { return tagPrivacyControl1; }
        }

        public CategoriesComboBox CategoriesCombobox
        {
            get { return categoryField; }
        }

        public void SelectCategory(CategoryClass category)
        {
            categoryField.SelectedCategory = category;
        }

        public void ReloadCategories()
        {
            categoryField.ReloadCategories();
        }

        public void SetWorkspace()
        {
            tagPrivacyControl1.SetWorkspace();
        }

        /// <summary>
        /// Values set by the load raise no UpdateNofity.
        /// </summary>
        public void LoadTag(ITag tag)
        {
            if (tag == null) return;
            notifyUpdateEnabled = false;
            try
            {
                SnapShot.CreateSnapShot(tag, false).Restore(this);
            }
            finally
            {
                notifyUpdateEnabled = true;
            }
        }

        public event EventHandler UpdateNofity;

        private void AfterUpdated(object sender, EventArgs e)
        {
            if (!notifyUpdateEnabled) return;
            EventHandler h = UpdateNofity;
            if (h != null) h(this, EventArgs.Empty);
        }

        public class SnapShot : ISnapShot
        {
            private static SnapShot defaultState;

            private SnapShot()
            {
            }

            public ITag Tag { get; set; }
            public string nameField { get; set; }
            public bool starred { get; set; }
            public CategoriesComboBox.SnapShot categoryField { get; set; }
            public TagPrivacyControl.SnapShot TagPrivacyControlSnapShot { get; set; }

            public void Restore(TagPropertiesControl target)
            {
                target.SuspendLayout();
                target.currentLoadedTag = Tag;
                target.nameField.Text = nameField;
                categoryField.Restore(target.categoryField);
                target.exStar1.Set(starred);
                TagPrivacyControlSnapShot.Restore(target.tagPrivacyControl1);
                // A locked tag can be viewed but not edited; the help icon tells why.
                bool locked = Tag != null && Tag.Locked;
                target.nameField.Enabled = target.categoryField.Enabled = target.exStar1.Enabled = !locked;
                target.quickHelp1.Visible = locked;
                target.ResumeLayout(false);
            }

            public static SnapShot TakeSnapShot(TagPropertiesControl host)
            {
                return new SnapShot
                {
                    Tag = host.currentLoadedTag,
                    nameField = host.NameField,
                    starred = host.exStar1.IsStarred,
                    categoryField = CategoriesComboBox.SnapShot.TakeSnapShot(host.categoryField),
                    TagPrivacyControlSnapShot = TagPrivacyControl.SnapShot.TakeSnapShot(host.tagPrivacyControl1)
                };
            }

            public static SnapShot CreateSnapShot(ITag values, bool isSuggested)
            {
                return new SnapShot
                {
                    Tag = values,
                    nameField = values.Caption,
                    starred = values.Starred,
                    categoryField = CategoriesComboBox.SnapShot.CreateSnapShot(isSuggested ? CategoriesType.SuggestedTags : CategoriesType.Tags, values.ObjectID),
                    TagPrivacyControlSnapShot = TagPrivacyControl.SnapShot.CreateSnapShot(values)
                };
            }

            /// <summary>
            /// Empty name, default category, not starred and private; built once and shared.
            /// </summary>
            public static SnapShot DefaultState
            {
                get
                {
                    if (defaultState == null)
                    {
                        using (var privacy = new TagPrivacyControl { CollaborationState = TagCollaboration.Me })
                        {
                            defaultState = new SnapShot
                            {
                                nameField = string.Empty,
                                categoryField = CategoriesComboBox.SnapShot.DefaultState,
                                TagPrivacyControlSnapShot = TagPrivacyControl.SnapShot.TakeSnapShot(privacy)
                            };
                        }
                    }
                    return defaultState;
                }
            }

            public bool IsDefaultState()
            {
                return string.IsNullOrEmpty(nameField) && !starred && categoryField.IsDefaultState()
                       && TagPrivacyControlSnapShot.IsDefaultState();
            }
        }

        private void InitializeComponent()
        {
            this.labelName = new Label();
            this.nameField = new AlriTia.SimpleControls.ExTextBox();
            this.exStar1 = new AlriTia.SimpleControls.Buttons.ExStar();
            this.quickHelp1 = new QuickHelp();
            this.labelCategory = new Label();
            this.categoryField = new CategoriesComboBox();
            this.tagPrivacyControl1 = new TagPrivacyControl();
            this.SuspendLayout();
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new Point(0, 3);
            this.labelName.Text = "Name:";
            // 
            // nameField
            // 
            this.nameField.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.nameField.Location = new Point(0, 19);
            this.nameField.Name = "nameField";
            this.nameField.Size = new Size(156, 20);
            this.nameField.TabIndex = 0;
            this.nameField.TextChangedEvent += new EventHandler(this.AfterUpdated);
            // 
            // exStar1
            // 
            this.exStar1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.exStar1.BackColor = Color.Transparent;
            this.exStar1.Location = new Point(162, 21);
            this.exStar1.Name = "exStar1";
            this.exStar1.ShowFocus = false;
            this.exStar1.Size = new Size(16, 16);
            this.exStar1.Click += new EventHandler(this.AfterUpdated);
            // 
            // quickHelp1
            // 
            this.quickHelp1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.quickHelp1.BackColor = Color.Transparent;
            this.quickHelp1.Location = new Point(182, 22);
            this.quickHelp1.Name = "quickHelp1";
            this.quickHelp1.ShowFocus = false;
            this.quickHelp1.Size = new Size(14, 14);
            this.quickHelp1.Visible = false;
            // 
            // labelCategory
            // 
            this.labelCategory.AutoSize = true;
            this.labelCategory.Location = new Point(0, 43);
            this.labelCategory.Text = "Category:";
            // 
            // categoryField
            // 
            this.categoryField.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.categoryField.Location = new Point(0, 59);
            this.categoryField.Name = "categoryField";
            this.categoryField.Size = new Size(156, 21);
            this.categoryField.TabIndex = 1;
            this.categoryField.SelectedIndexChanged += new EventHandler(this.AfterUpdated);
            // 
            // tagPrivacyControl1
            // 
            this.tagPrivacyControl1.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.tagPrivacyControl1.Location = new Point(0, 84);
            this.tagPrivacyControl1.Name = "tagPrivacyControl1";
            this.tagPrivacyControl1.Size = new Size(200, 34);
            this.tagPrivacyControl1.TabIndex = 2;
            this.tagPrivacyControl1.UpdateNofity += new EventHandler(this.AfterUpdated);
            // 
            // TagPropertiesControl
            // 
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.labelName);
            this.Controls.Add(this.nameField);
            this.Controls.Add(this.exStar1);
            this.Controls.Add(this.quickHelp1);
            this.Controls.Add(this.labelCategory);
            this.Controls.Add(this.categoryField);
            this.Controls.Add(this.tagPrivacyControl1);
            this.MinimumSize = new Size(200, 81);
            this.Name = "TagPropertiesControl";
            this.Size = new Size(202, 118);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
