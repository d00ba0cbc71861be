/*
 * A tool-strip tag for a wall attachment item. A right-click opens an attachment context menu at
 * the cursor, a left-click opens the attachment externally, and any other button does nothing.
 */
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Controls.Wall.Items;
using static AlriTia.Data.Menus.DocumentMenu;
using AlriTia.Proxies;

namespace AlriTia.Controls.Complex.Tags
{
    public class ToolStripAttachmentControl : ToolStripTagControl
    {
        public WallAttachmentControlItem AttachmentElement { get; set; }
        public UIFacade UIFacade { get; private set; }

        /// <summary>
        /// The base tag is built from the item's Element. The whole item is kept so click handling
        /// can reach that element later.
        /// </summary>
        public ToolStripAttachmentControl(WallAttachmentControlItem item, UIFacade uiFacade)
            : base(item.Element, false, uiFacade)
        {
            AttachmentElement = item;
            UIFacade = uiFacade;
        }

        protected override void OnTagClicked(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            switch (e.Button)
            {
                case System.Windows.Forms.MouseButtons.Right:
                    // The menu opens at the screen cursor position taken at click time, built for
                    // this attachment's element.
                    ContextMenusManager.OpenMenu(System.Windows.Forms.Control.MousePosition, new AttachmentMenu(AttachmentElement.Element, UIFacade), "WallAttachmentItem");
                    break;
                case System.Windows.Forms.MouseButtons.Left:
                    ExternalOpenVisitorManager.ExternalOpen(AttachmentElement.Element);
                    break;
            }
        }
    }
}
