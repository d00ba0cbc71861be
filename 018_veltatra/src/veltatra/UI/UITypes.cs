using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using veltatra.Interop.Office;
using veltatra.Windows.Panes;

namespace veltatra.UI
{
    public enum VisualState { Normal, Selected, Checked }
    public enum SkinVersion { v7, v10 }
    public enum SysThemeType { Classic, Blue, Olive, Silver }
}

namespace veltatra.UI.MAPI
{
    /// <summary>The kind of colour a category is drawn with; callers use the values 2 (a folder) and 3 (a workspace tag).</summary>
    public enum TCategoryColor { }

    /// <summary>One Outlook category as drawn in the category pane.</summary>
    public class TCategory
    {
        Rectangle rect;
        public long ID { get; set; }
        public TCategoryColor ColorType { get; set; }
        public Image Icon { get; set; }
        public string Text;
        public Color Color = SystemColors.Highlight;
        public bool Checked;
        public Rectangle GetRect() => rect;
        public void SetRect(Rectangle r) => rect = r;
        public Rectangle GetCheckRect() => new Rectangle(rect.Right - rect.Height, rect.Top, rect.Height, rect.Height);
        public Rectangle GetTextRect() => new Rectangle(rect.Left + 4, rect.Top, Math.Max(0, rect.Width - rect.Height - 4), rect.Height);
        public Color GetBackgroundColor() => Color;
        public Color GetUpBorderColor() => ControlPaint.Dark(Color);
    }

    /// <summary>The category pane: the categories of the current item; a click is reported to the module.</summary>
    public class TCtgCtrl : Control
    {
        public readonly List<TCategory> Categories;
        /// <summary>The window pane the control fills.</summary>
        public TPane Pane => (Parent as TPaneCtrl)?.Pane;
        public TCtgCtrl() : this(new List<TCategory>()) { }
        public TCtgCtrl(List<TCategory> categories) { Categories = categories; DoubleBuffered = true; Dock = DockStyle.Fill; }
        protected override void OnPaint(PaintEventArgs e)
        {
            KWKGraphics.CalculateCategoryRects(Categories, Width, Height);
            foreach (var c in Categories) { KWKGraphics.DrawCategory(e, c); KWKGraphics.DrawCategoryName(c, e); }
            base.OnPaint(e);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            foreach (var c in Categories)
                if (c.GetRect().Contains(e.Location)) { bool handled = false; E_ModuleControl.RaiseCategoryItemClicked(this, c, c.GetCheckRect().Contains(e.Location), ref handled); break; }
            base.OnMouseClick(e);
        }
    }
}

namespace veltatra.Windows
{
    public interface IUIFrameHandle { IntPtr FrameId { get; } }
    public interface IBindControl
    {
        Control ContainedControl { get; }
        bool BindControlRequired { get; }
        bool CanAccessControl { get; }
        object Context { get; }
        Control BindToControl(Control c);
    }
}

namespace veltatra.Windows.Sidbar
{
    public enum FrameOrientation { Default, RTL, Left }
    public enum TGripAction { Normal, Drag, Close, Expand, Collapes }
}

namespace veltatra.MAPI
{
    /// <summary>Folder descriptor of the product's MAPI server (its interface id is not in the tree).</summary>
    [System.Runtime.InteropServices.InterfaceType(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMAPIFOLDERDESCRIPTOR
    {
        uint FLAG_ROOT(out object ob); uint FLAG_INBOX(out object ob); uint FLAG_OUTBOX(out object ob); uint FLAG_SENTITEMS(out object ob);
        uint FLAG_WASTEBASKET(out object ob); uint FLAG_DRAFT(out object ob); uint FLAG_JUNK(out object ob); uint FLAG_RSS(out object ob);
        uint IsInbox(out object ob); uint IsSentItems(out object ob); uint IsUserDefined(out object ob);
    }
}
