using System.Collections.Generic;
using System.Windows.Forms;
using AlriTia.Controls.Complex.Tags;
using QuariVia.Data;

namespace AlriTia.Controls.Tagging.Manage
{
    /// <summary>
    /// Advanced options of a workspace: whether items are matched to it by keywords, the
    /// keywords, and the workspace's tags.
    /// </summary>
    public class WorkspaceAdvancedOptionsControl : UserControl, IUseUIFacade
    {
        private readonly CheckBox useKeywords;
        private readonly TextBox keywords;
        private readonly TagsToolStrip tagsStrip;
        private List<ITag> tags = new List<ITag>();

        public WorkspaceAdvancedOptionsControl()
        {
            useKeywords = new CheckBox { Text = "Use keywords", Dock = DockStyle.Top, AutoSize = true };
            keywords = new TextBox { Dock = DockStyle.Top, Multiline = true, Height = 60 };
            tagsStrip = new TagsToolStrip { Dock = DockStyle.Top, Height = 25, EmptyTagCaption = "No tags" };
            useKeywords.CheckedChanged += (sender, e) => keywords.Enabled = useKeywords.Checked;
            keywords.Enabled = false;
            Controls.Add(tagsStrip);
            Controls.Add(keywords);
            Controls.Add(useKeywords);
        }

        public string Keywords
        {
            get { return keywords.Text; }
            set { keywords.Text = value; }
        }

        public bool UseKeywords
        {
            get { return useKeywords.Checked; }
            set { useKeywords.Checked = value; }
        }

        public List<ITag> TagsList
        {
            get { return tags; }
        }

        public UIFacade UIFacade { get; private set; }

        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
            tagsStrip.SetUIFacade(facade);
        }

        public void LoadWorkspace(ITag workspace)
        {
            UseKeywords = workspace.UseKeywords;
            Keywords = workspace.Keywords;
            tags = workspace.Tags == null ? new List<ITag>() : new List<ITag>(workspace.Tags);
            tagsStrip.ReloadFirstLine(tags, workspace);
        }
    }
}
