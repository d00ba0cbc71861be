using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Extra;
using QuariVia.Data;

namespace AlriTia.Controls.Complex.Tags
{
    /// <summary>
    /// One line of tags of an element (its "first line"): an item per tag, after an optional add
    /// button. With no tags it shows EmptyTagsButton when set, else the EmptyTagCaption link,
    /// which runs EmptyTagLinkAction.
    /// </summary>
    public class TagsToolStrip : UserControl, IUseUIFacade
    {
        private readonly ToolStrip toolStrip;
        private UIFacade uiFacade;

        public TagsToolStrip()
        {
            toolStrip = new ToolStrip
            {
                Dock = DockStyle.Fill,
                GripStyle = ToolStripGripStyle.Hidden,
                BackColor = Color.Transparent,
                Renderer = new MoreQuameLia.Theme.Renderers.TransparentRenderer(),
                CanOverflow = true,
                Padding = new Padding(0)
            };
            Controls.Add(toolStrip);
        }

        public ToolStrip ToolStrip
        {
            get { return toolStrip; }
        }

        public Action EmptyTagLinkAction { get; set; }

        public Action EmptyGroupLinkAction { get; set; }

        public string EmptyTagCaption { get; set; }

        public ToolStripItem EmptyTagsButton { get; set; }

        public bool FirstLineVisible
        {
            get { return toolStrip.Visible; }
            set { toolStrip.Visible = value; }
        }

        public UIFacade UIFacade
        {
            get { return uiFacade; }
        }

        public void SetUIFacade(UIFacade facade)
        {
            uiFacade = facade;
        }

        public void ReloadFirstLine(List<ITag> tags, IData owner)
        {
            ReloadFirstLine(null, tags, owner);
        }

        /// <summary>
        /// Shows the add button (when given) followed by the tags of the owner.
        /// </summary>
        public void ReloadFirstLine(ToolStripItem addButton, List<ITag> tags, IData owner)
        {
            toolStrip.SuspendLayout();
            toolStrip.Items.Clear();
            if (addButton != null)
                toolStrip.Items.Add(addButton);
            if (tags != null && tags.Count > 0)
            {
                foreach (ITag tag in tags)
                    if (tag != null)
                        toolStrip.Items.Add(new ToolStripTagControl(tag, true, owner, uiFacade));
            }
            else if (EmptyTagsButton != null)
                toolStrip.Items.Add(EmptyTagsButton);
            else if (!string.IsNullOrEmpty(EmptyTagCaption))
            {
                var link = new ToolStripLabel(EmptyTagCaption) { IsLink = true };
                link.Click += (sender, e) =>
                {
                    if (EmptyTagLinkAction != null)
                        EmptyTagLinkAction();
                };
                toolStrip.Items.Add(link);
            }
            toolStrip.ResumeLayout(true);
        }
    }
}
