/*
 * Gives the original-message button single-slot events. For Click, MouseClick, LostFocus,
 * MouseLeave and MouseWheel, adding a handler detaches the previous one from the base event and
 * keeps only the new one in a proxy field. ResetEvents clears the click handler and tooltip, then
 * raises OnResetEvent.
 */
using System;
using System.ComponentModel;
using AlriTia.Controls.Wall.Items;
using AlriTia.Controls.Wall.Tech;

namespace AlriTia.SimpleControls.Buttons
{
  [ToolboxItem(false)]
  class ExShowOriginalMessageButtonOver : ExShowOriginalMessageButton, IButton, IComeToLife, IHaveCustomTooltip
  {
    #region IButton
    public event EventHandler OnResetEvent;
    private void InvokeOnResetEvent() => OnResetEvent?.Invoke(this, EventArgs.Empty);

    public HotSpot2 CurrentOwner { get; set; }
    public bool IsTemp { get; set; }
    public string CustomToolTip { get; set; }
    public System.Windows.Forms.Control control => this;
    public void ResetEvents()
    {
      // This goes through the custom remove accessor, which ignores the passed value and detaches
      // whatever ClickProxy holds. The other proxied events are left attached.
      Click -= null;
      CustomToolTip = null;
      // Raised after clearing, so listeners see no click handler and no tooltip.
      InvokeOnResetEvent();
    }

    #region control
    /// <summary>
    /// `new` hides the base event only for callers typed as this class; code holding the button as
    /// a Control still adds to the base event and stacks.
    /// </summary>
    public new event EventHandler Click
    {
      add
      {
        // Detaching first keeps the slot single: adding A and then B leaves only B firing.
        base.Click -= ClickProxy;
        ClickProxy = value;
        base.Click += ClickProxy;
      }
      remove
      {
        base.Click -= ClickProxy;
        ClickProxy = null;
      }
    }

    /// <summary>
    /// Routes through the hiding Click, so a second registration replaces the first instead of
    /// adding to it.
    /// </summary>
    public override void RegisterToClick(EventHandler handler)
    {
      Click += handler;
    }

    EventHandler ClickProxy = null;

    /// <summary>
    /// The same replace-on-add, clear-on-remove pattern as Click.
    /// </summary>
    public new event System.Windows.Forms.MouseEventHandler MouseClick
    {
      add
      {
        base.MouseClick -= MouseClickProxy;
        MouseClickProxy = value;
        base.MouseClick += MouseClickProxy;
      }
      remove
      {
        base.MouseClick -= MouseClickProxy;
        MouseClickProxy = null;
      }
    }
    System.Windows.Forms.MouseEventHandler MouseClickProxy = null;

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
    EventHandler LostFocusEventProxy = null;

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
    EventHandler MouseLeaveEventProxy = null;

    public new event System.Windows.Forms.MouseEventHandler MouseWheel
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
    System.Windows.Forms.MouseEventHandler MouseWheelEventProxy = null;
    #endregion
    #endregion
  }
}
