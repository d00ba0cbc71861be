using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Drivers;
using AlriTia.Auxilliary;
using AlriTia.Windows;
using Diagnostic;

namespace AlriTia.Controls.Complex.Documents
{
    /// <summary>
    /// The boxes (folders) of a workspace above its documents list: one link per box, which
    /// opens the box's page, and a link that adds a new box. CollectionUpdated is raised
    /// when a box is added.
    /// </summary>
    [NoNeedForUIFacade]
    [ToolboxItem(false)]
    public class BoxesPanel : UserControl
    {
        private readonly FlowLayoutPanel flowPanel;
        private ITag currentTag;

        public BoxesPanel()
        {
            flowPanel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = true, BackColor = Color.Transparent };
            Controls.Add(flowPanel);
            BackColor = Color.Transparent;
            Name = "BoxesPanel";
            Size = new Size(609, 39);
        }

        public event EventHandler CollectionUpdated;

        /// <summary>
        /// Null clears the panel.
        /// </summary>
        public void LoadTag(ITag tag)
        {
            currentTag = tag;
            flowPanel.SuspendLayout();
            flowPanel.Controls.Clear();
            if (tag != null)
            {
                foreach (long id in QuariVia.Assistants.Tagging.Instance.GetFoldersIDs(tag.ID, 0))
                {
                    TagClass box = QuariVia.Assistants.Tagging.Instance.GetTag(id);
                    if (box == null) continue;
                    var link = new LinkLabel { AutoSize = true, Text = box.Caption, Tag = box };
                    link.LinkClicked += (sender, e) => LocalDriversEngine.Instance.OpenWorkspacePage(((ITag)((Control)sender).Tag).ID);
                    flowPanel.Controls.Add(link);
                }
                var add = new LinkLabel { AutoSize = true, Text = "New box..." };
                add.LinkClicked += AddBox;
                flowPanel.Controls.Add(add);
            }
            flowPanel.ResumeLayout(true);
        }

        private void AddBox(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (currentTag == null) return;
            string name;
            using (var input = new TextInputWindow { Label = "Box name:", Title = "New box", StartPosition = FormStartPosition.CenterParent })
            {
                input.ShowDialog(this);
                name = input.UserInput;
            }
            if (string.IsNullOrEmpty(name)) return;
            try
            {
                long folders = (long)SystemObjects.Folders;
                TagClass box = QuariVia.Assistants.Tagging.Instance.CreateTagObject(name, folders, false, string.Empty, string.Empty, null);
                // The new box is put under the workspace.
                QuariVia.Assistants.Tagging.Instance.ModifyTag(box.ID, name, folders, 0, string.Empty, string.Empty, false, currentTag.ID, box, 0, false);
            }
            catch (Exception ex)
            {
                Errors.OnError(this, ex);
                return;
            }
            LoadTag(currentTag);
            EventHandler h = CollectionUpdated;
            if (h != null) h(this, EventArgs.Empty);
        }
    }
}
