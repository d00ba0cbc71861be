/*
 * A link label contract over IComeToLife and a custom tooltip, with sizing, ellipsis, colors, font
 * and link behavior, a combined text-and-tooltip setter, and click, double-click, mouse-click and
 * link-clicked events.
 */
using System;

using System.Drawing;
using System.Windows.Forms;

namespace AlriTia.Controls.Wall.Tech
{
    public interface ILink : IComeToLife, IHaveCustomTooltip
    {
        bool AutoSize { get; set; }
        RightToLeft RightToLeft { get; set; }
        bool AutoEllipsis { get; set; }        
        Color ActiveLinkColor { get; set; }
        Color LinkColor { get; set; }
        Font Font { get; set; }
        LinkBehavior LinkBehavior { get; set; }
        /// <summary>
        /// Only the text is required; the tooltip defaults to null and autoSize defaults to false.
        /// </summary>
        void SetTextAndToolTip(string text, string tooltip = null, bool autoSize = false);

        event EventHandler Click;
        event EventHandler DoubleClick;
        event MouseEventHandler MouseClick;        
        event LinkLabelLinkClickedEventHandler LinkClicked;        
    }
}
