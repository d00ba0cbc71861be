namespace AlriTia.Windows.Parts
{
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    using QuariVia.Data;

    using AlriTia.Controls.Tagging.Categories;
    using static AlriTia.Extra.MoreQuameLia.Data;

    /// <summary>
    /// Name and category of a suggested tag and the items it was suggested for; the checked items
    /// are the ones the accepted tag is put on.
    /// </summary>
    [ToolboxItem(false)]
    public class TagSuggestedPropertiesControl : UserControl
    {
        private readonly TextBox nameField;
        private readonly CategoriesComboBox categoryField;
        private readonly CheckedListBox linksList;
        private List<IContent> suggestedLinks = new List<IContent>();

        public TagSuggestedPropertiesControl()
        {
            SuspendLayout();
            Controls.Add(new Label { AutoSize = true, Location = new Point(3, 3), Text = "Name:" });
            Controls.Add(nameField = new TextBox { Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(3, 19), Size = new Size(194, 20), TabIndex = 0 });
            Controls.Add(new Label { AutoSize = true, Location = new Point(3, 45), Text = "Category:" });
            Controls.Add(categoryField = new CategoriesComboBox { Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(3, 61), Size = new Size(194, 21), TabIndex = 1 });
            Controls.Add(new Label { AutoSize = true, Location = new Point(3, 88), Text = "Tag these items:" });
            Controls.Add(linksList = new CheckedListBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                CheckOnClick = true,
                IntegralHeight = false,
                Location = new Point(3, 104),
                Size = new Size(194, 215),
                TabIndex = 2
            });
            Name = "TagSuggestedPropertiesControl";
            Size = new Size(200, 322);
            ResumeLayout(false);
        }

        public void LoadTag(ISuggestedTag tag)
        {
            if (tag == null) return;
            SuspendLayout();
            nameField.Text = tag.Caption;
            CategoriesComboBox.SnapShot.CreateSnapShot(CategoriesType.SuggestedTags, tag.ObjectID).Restore(categoryField);
            suggestedLinks = tag.SuggestedLinkedContent ?? new List<IContent>();
            List<IContent> selected = tag.SuggestedLinksSelected ?? new List<IContent>();
            linksList.Items.Clear();
            foreach (IContent content in suggestedLinks)
                linksList.Items.Add(new ListItem(content), selected.Contains(content));
            ResumeLayout(true);
        }

        private class ListItem
        {
            public readonly IContent Content;
            public ListItem(IContent content) { Content = content; }
            public override string ToString() { return Content.Caption; }
        }

        public class SnapShot
        {
            private SnapShot()
            {
            }

            public string Caption { get; set; }
            public long CategoryID { get; set; }
            public List<IContent> CheckedLinks { get; set; }
            public List<IContent> SuggestedLinks { get; set; }

            public static SnapShot TakeSnapShot(TagSuggestedPropertiesControl host)
            {
                var snapShot = new SnapShot
                {
                    Caption = host.nameField.Text,
                    CategoryID = host.categoryField.SelectedCategory == null ? 0 : host.categoryField.SelectedCategory.ObjectID,
                    CheckedLinks = new List<IContent>(),
                    SuggestedLinks = host.suggestedLinks
                };
                foreach (ListItem item in host.linksList.CheckedItems) snapShot.CheckedLinks.Add(item.Content);
                return snapShot;
            }
        }
    }
}
