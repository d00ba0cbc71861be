/*
 * Wraps a document attachment as a wall link item, exposing its caption and the owner it was shown
 * for. The Action handler hands the attachment to the external-open visitor, while
 * RightClickAction opens an attachment context menu at the current mouse position, built from the
 * same attachment and the UI facade given to the constructor.
 */
using System;
using QuariVia.Assistants;
using QuariVia.Data;
using static AlriTia.Controls.Wall.Controls.WallLinksStrip;
using static AlriTia.Data.Menus.DocumentMenu;
using AlriTia.Proxies;

namespace AlriTia.Controls.Wall.Items
{
    public class WallAttachmentControlItem : IWallLinkItem
    {
        private readonly BaseDocumentClass attachment;

        public BaseDocumentClass Element
        {
            get { return attachment; }
        }

        private UIFacade _UIFacade;
        public UIFacade UIFacade
        {
            get { return _UIFacade; }
            private set { _UIFacade = value; }
        }

        public WallAttachmentControlItem(BaseDocumentClass attachment, IData owner, UIFacade uiFacade)
        {
            this.attachment = attachment;
            Owner = owner;
            this.UIFacade = uiFacade;
        }

        public string Caption
        {
            get { return attachment.Caption; }
        }

        private IData _Owner;
        public IData Owner
        {
            get { return _Owner; }
            set { _Owner = value; }
        }

        public void Action(object sender, EventArgs e)
        {
            // Opening goes through the shared visitor instance; sender and event data are ignored.
            ExternalOpenVisitorManager.Instance.Visit(attachment);
        }

        public void RightClickAction(object sender, System.Windows.Forms.MouseEventArgs e)
        {

            ContextMenusManager.OpenMenu(System.Windows.Forms.Control.MousePosition, new AttachmentMenu(this.attachment, this.UIFacade), "WallAttachmentItem");


        }
    }
}
