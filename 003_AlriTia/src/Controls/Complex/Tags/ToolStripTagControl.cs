/*
 * Shows a data item as a link-styled tool strip label, captioned from the item and optionally
 * showing its icon. The constructors store the item and then call InitializeComponent, which
 * styles the label and hooks MouseUp so that a left release opens the item's workspace page.
 * TryExtract gets the item back from any ToolStripItem.
 */
using System.Windows.Forms;
using QuariVia.Data;
using QuariVia.Drivers;
using QuariVia.Extentions;
using AlriTia.Proxies;
using static AlriTia.Proxies.ElementMenusVisitorManager;
using AlriTia.Extra;

namespace AlriTia.Controls.Complex.Tags
{
    public class ToolStripTagControl : ToolStripLabel
    {
        private readonly IData owner;
        private readonly UIFacade uiFacade;
        private IMenuVisitorProxy menuManager;
        private readonly IData tag;
        private bool showImage;

        public IMenuVisitorProxy MenuManager
        {
            get { return menuManager; }
            // Assigning null does not clear the proxy; a new SideBarMenuProxy is built from the
            // stored facade instead.
            set { menuManager = value ?? new SideBarMenuProxy(uiFacade); }
        }

        #region TryExtract

        /// <summary>
        /// Returns null for any other item type, and for a null item, because the is test fails on
        /// null.
        /// </summary>
        public static IData TryExtract(ToolStripItem item)
        {
            if (item is ToolStripTagControl)
            {
                return (item as ToolStripTagControl).Data;
            }

            return null;
        }

        #endregion

        public bool ShowImage
        {
            get { return showImage; }
            private set { showImage = value; }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        public IData Data
        {
            get { return tag; }
        }

        /// <summary>
        /// The chained constructor runs first and styles the label, so this overload only adds the
        /// owner.
        /// </summary>
        public ToolStripTagControl(IData tag, bool showImage, IData owner, UIFacade uiFacade)
            : this(tag, showImage, uiFacade)
        {
            this.owner = owner;
            menuManager = new SideBarMenuProxy(uiFacade);
        }

        public ToolStripTagControl(IData tag, bool showImage, UIFacade uiFacade)
        {
            ShowImage = showImage;
            Tag = (this.tag = tag);
            this.uiFacade = uiFacade;

            // Must run after ShowImage and tag are set because it reads both; a null tag throws
            // when Caption is read.
            InitializeComponent();

            menuManager = new SideBarMenuProxy(uiFacade);
        }

        /// <summary>
        /// Leaves tag, facade and proxy null, and skips styling and the MouseUp hookup.
        /// </summary>
        protected ToolStripTagControl()
        {
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void InitializeComponent()
        {
            if (ShowImage)
            {
                // Set image
                Image =
                    UIProxyIconsLibrary.Instance.GetIcon(tag.IconID);
                ImageScaling = ToolStripItemImageScaling.None;
            }

            // Set link style
            Font = MoreQuameLia.Theme.Fonts.DefaultLinkFont;
            LinkColor = MoreQuameLia.Theme.Colors.LinkFontColor;

            // Set tag name
            Text = string.IsNullOrEmpty(tag.Caption) ? "<no name>" : tag.Caption.Replace("&", "&&");

            IsLink = true;

            // Connect to event (not proxied)
            MouseUp +=
                OnTagClicked;
        }

        /// <summary>
        /// This event handler (Not proxied!) does Tag Click Event:
        /// On left click - Open Workspace.
        /// On right click - nothing.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        [Updated("Alex", "6/3/2013", Comment = "Removed Right Click Menu")]
        protected virtual void OnTagClicked(object sender, MouseEventArgs e)
        {
            // Only a left release acts; right and other buttons do nothing.
            switch (e.Button)
            {
                case MouseButtons.Right:
                    break;
                case MouseButtons.Left:
                    LocalDriversEngine.Instance.OpenWorkspacePage(tag.ID);
                    break;
            }
        }
    }
}
