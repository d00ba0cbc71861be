using System.Windows.Forms;
using AlriTia.Extra;

namespace AlriTia.Controls.Complex.Tags
{
    /// <summary>
    /// Uses the same link font, colour and link style as ToolStripTagControl, but has no data,
    /// image or click handling.
    /// </summary>
    public class ToolStripGenericItem : ToolStripLabel
    {
        /// <summary>
        /// Initializes a new instance of the
        /// <see cref="ToolStripGenericItem"/> class.
        /// </summary>
        public ToolStripGenericItem()
        {
            InitializeComponent();

        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void InitializeComponent()
        {
            // Set link style
            Font = MoreQuameLia.Theme.Fonts.DefaultLinkFont;
            LinkColor = MoreQuameLia.Theme.Colors.LinkFontColor;

            IsLink = true;
        }
    }
}
