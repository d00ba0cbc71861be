using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Auxilliary;
using AlriTia.Windows.GettingStarted.SettingsPage;
using AlriTia.Windows.ImperaBox;
using AlriTia.Windows.ImperaBox.Outlook_Box;
using AlriTia.Windows.TalnenorBox.Windows_Box;
using QuariVia.Assistants;

namespace AlriTia.Windows.GettingStarted
{
    /// <summary>
    /// Settings page of the getting-started wizard: general options, the Outlook folders and the
    /// Windows folders of workspaces, one tab each. Leaving the page forward saves them.
    /// </summary>
    [ToolboxItem(false)]
    [NoNeedForUIFacade]
    public class WizardSettingsPage : WizardPageControl
    {
        private readonly WizardSettingsInnerTabs tabs;
        private readonly Panel content;
        private readonly Panel generalPanel;
        private readonly CheckBox checkBoxTagsPublic;
        private readonly CheckBox checkBoxAutoSend;
        private BoxPanel outlookBox;
        private BoxPanel windowsBox;

        public WizardSettingsPage()
        {
            SuspendLayout();
            var title = new Label { Dock = DockStyle.Top, Font = new Font("Segoe UI", 20.25F, FontStyle.Bold), ForeColor = Color.FromArgb(30, 54, 88), Height = 44, Text = "Settings" };
            tabs = new WizardSettingsInnerTabs { Dock = DockStyle.Top, Height = 22 };
            content = new Panel { Dock = DockStyle.Fill };
            checkBoxTagsPublic = new CheckBox { AutoSize = true, Location = new Point(10, 10), Text = "Make the tags I create public by default", Checked = Configuration.Instance.SetMyTagsPublicAsDefault };
            checkBoxAutoSend = new CheckBox { AutoSize = true, Location = new Point(10, 34), Text = "Send items to the workspace when I tag them with it", Checked = Configuration.Instance.TaggingInWorkspaceAutoSend };
            generalPanel = new Panel { Dock = DockStyle.Fill };
            generalPanel.Controls.AddRange(new Control[] { checkBoxTagsPublic, checkBoxAutoSend });
            content.Controls.Add(generalPanel);
            Controls.Add(content);
            Controls.Add(tabs);
            Controls.Add(title);
            tabs.GeneralTabSelect += (sender, e) => ShowPanel(generalPanel);
            tabs.OutlookTabSelect += (sender, e) => ShowPanel(outlookBox ?? (outlookBox = new OutlookBoxControl()));
            tabs.WindowsTabSelect += (sender, e) => ShowPanel(windowsBox ?? (windowsBox = new WindowsBoxPanel()));
            Name = "WizardSettingsPage";
            ResumeLayout(false);
        }

        private void ShowPanel(Control panel)
        {
            content.SuspendLayout();
            if (!content.Controls.Contains(panel))
            {
                panel.Dock = DockStyle.Fill;
                content.Controls.Add(panel);
            }
            foreach (Control control in content.Controls) control.Visible = ReferenceEquals(control, panel);
            content.ResumeLayout(true);
        }

        public override void WizardNextPage(HandledEventArgs obj)
        {
            base.WizardNextPage(obj);
            Configuration.Instance.SetMyTagsPublicAsDefault = checkBoxTagsPublic.Checked;
            Configuration.Instance.TaggingInWorkspaceAutoSend = checkBoxAutoSend.Checked;
            if (outlookBox != null) outlookBox.SaveSetting();
            if (windowsBox != null) windowsBox.SaveSetting();
        }
    }
}
