/*
 * A hover-friendly variant of the shared-with link adds a tooltip that names the people the
 * element is shared with. The tooltip is built on first request and cached until ResetEvents
 * clears it. Resets are reported through OnResetEvent. Position, size, visibility and drawing are
 * exposed through explicit IComeToLife members that forward to the control's own properties. Its
 * LostFocus, MouseLeave and MouseWheel events each hold at most one subscriber: adding a handler
 * detaches the one stored before it, and removing detaches whatever is stored, regardless of the
 * handler passed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.Controls.Complex.Workspace
{
    public class SharedWithLinkControlOver : SharedWithLinkControl, ISharedWithLinkControlOver, ILabel, IComeToLife, IHaveCustomTooltip
    {
        public bool IsTemp { get; set; }
        public HotSpot2 CurrentOwner { get; set; }

        /// <summary>
        /// Holds either a tooltip set from outside or the cached text built by ToolTipString; null
        /// means it must be rebuilt.
        /// </summary>
        private string customToolTip;
        private EventHandler LostFocusEventProxy;
        private EventHandler MouseLeaveEventProxy;
        private MouseEventHandler MouseWheelEventProxy;
        public Control control
        {
            get { return this; }
        }

        public string CustomToolTip
        {
            get { return customToolTip ?? ToolTipString; }
            set { customToolTip = value; }
        }

        private string ToolTipString
        {
            get
            {
                if (Disposing || IsDisposed || !IsHandleCreated)
                    return string.Empty;
                
                if (customToolTip == null)
                {
                    if (Element != null)
                    {
                        StringBuilder sb = new StringBuilder();

                        // Applies the same exclusion as LoadElement, so the tooltip and the link
                        // text count the same entries. data is null only when ShareWith is null,
                        // which the next check tests first.
                        var data = excludedID != 0 && Element.ShareWith != null ? Element.ShareWith.FindAll(item => item.ID != excludedID) : Element.ShareWith;

                        if (Element.ShareWith != null && data.Count > 0)
                        {
                            sb.Append("Shared with: ");

                            // Example with three entries A, B and C: the loop appends "A, " and
                            // "B, ", then Remove drops the trailing ", ", and " and" plus the last
                            // entry and a period follow. With one entry the loop is skipped, and
                            // Remove strips the ": " after "Shared with".
                            int lastUserIndex = data.Count - 1;

                            for (int i = 0; i < lastUserIndex; i++)
                            {
                                IShareWith member = data[i];
                                sb.AppendFormat("{0}, ", member.Caption);
                            }

                            sb.Remove(sb.Length - 2, 2);

                            if (lastUserIndex > 0)
                            {
                                sb.AppendFormat(" and", new object[0]);
                            }

                            sb.AppendFormat(" {0}", data[lastUserIndex]);
                            sb.Append(".");
                        }
                        else
                        {
                            // Reached when nothing is left after filtering, for instance when the
                            // only entry was the excluded one.
                            sb.Append("Sent only to you.");
                        }

                        customToolTip = sb.ToString();
                    }
                }
                // With no element loaded nothing is cached, so the link text serves as the
                // tooltip.
                return customToolTip ?? this.Text;
              

            }
        }

        public void ResetEvents()
        {
            // Clearing the cache makes the next CustomToolTip read rebuild the text from the
            // element's current members.
            customToolTip = null;
            InvokeOnResetEvent();
        }

        public event EventHandler OnResetEvent;

        private void InvokeOnResetEvent()
        {
            // The delegate is copied to a local so that a handler removed between the null check
            // and the call cannot leave a null delegate being invoked.
            EventHandler handler = OnResetEvent;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public new event EventHandler LostFocus
        {
            add
            {
                base.LostFocus -= LostFocusEventProxy;
                LostFocusEventProxy = value;
                base.LostFocus += LostFocusEventProxy;
            }
            remove
            {
                base.LostFocus -= LostFocusEventProxy;
                LostFocusEventProxy = null;
            }
        }

        public new event EventHandler MouseLeave
        {
            add
            {
                base.MouseLeave -= MouseLeaveEventProxy;
                MouseLeaveEventProxy = value;
                base.MouseLeave += MouseLeaveEventProxy;
            }
            remove
            {
                base.MouseLeave -= MouseLeaveEventProxy;
                MouseLeaveEventProxy = null;
            }
        }

        public new event MouseEventHandler MouseWheel
        {
            add
            {
                base.MouseWheel -= MouseWheelEventProxy;
                MouseWheelEventProxy = value;
                base.MouseWheel += MouseWheelEventProxy;
            }
            remove
            {
                base.MouseWheel -= MouseWheelEventProxy;
                MouseWheelEventProxy = null;
            }
        }

        #region ISharedWithLinkControlOver Members

        Color ISharedWithLinkControlOver.LinkColor
        {
            get
            {
                return LinkColor;
            }
            set
            {
                LinkColor = value;
            }
        }

        #endregion

        #region IComeToLife Members

        Point IComeToLife.Location
        {
            get
            {
                return Location;
            }
            set
            {
                Location = value;
            }
        }

        Rectangle IComeToLife.Bounds
        {
            get { return Bounds; }
            set { Bounds = value; }
        }

        Size IComeToLife.Size
        {
            get
            {
                return Size;
            }
            set
            {
                Size = value;
            }
        }

        bool IComeToLife.Visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }

        void IComeToLife.DrawToBitmap(Bitmap bitmap, Rectangle targetBounds)
        {
            DrawToBitmap(bitmap, targetBounds);
        }

        #endregion
    }

}
