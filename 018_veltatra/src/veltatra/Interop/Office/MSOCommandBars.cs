using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using veltatra.Office.Outlook;
using veltatra.WinAPI;
using veltatra.Windows.Panes;

namespace veltatra.Interop.Office
{
    /// <summary>Describes one command-bar control built by MSOCommandBarControlsSinkHelper.Load from an enum field.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class cspc : Attribute
    {
        public MsoControlType T = MsoControlType.msoControlButton;
        public MsoButtonStyle S = MsoButtonStyle.msoButtonAutomatic;
        public MsoButtonState state = MsoButtonState.msoButtonUp;
        public string ID, Caption1, FaceId1, FaceId2, MaskId1, MaskId2;
        public string PathFace = "S", PathMask = "A";
        public bool UseDefault = true, Visible = true, Enabled = true, BeginGroup, UserControl, UserDrowDown;
        public int Width;
    }

    /// <summary>
    /// Turns an image into an OLE picture for a button face (through WinForms' AxHost helper); where the runtime
    /// has no OLE pictures (Mono), into a managed picture holding a copy of the image.
    /// </summary>
    public sealed class picdsp : AxHost
    {
        picdsp() : base("00000000-0000-0000-0000-000000000000") { }
        public static object ImageToPictureDisp(Image img)
        {
            try { return GetIPictureDispFromPicture(img); }
            catch (NotImplementedException) { return new Picture(img); }
        }

        /// <summary>A bitmap picture (PICTYPE_BITMAP) standing in for an OLE picture; sizes in HIMETRIC (screen pixels at 96 dpi).</summary>
        public sealed class Picture : IPictureDisp
        {
            public readonly Image Image;
            int handle;
            internal Picture(Image img) { Image = (Image)img.Clone(); }
            public int Handle => handle != 0 ? handle : handle = (Image as Bitmap)?.GetHbitmap().ToInt32() ?? 0;
            public int hPal { get; set; }
            public short Type => 1;
            public int Width => Image.Width * 2540 / 96;
            public int Height => Image.Height * 2540 / 96;
            public void Render(int hdc, int x, int y, int cx, int cy, int xSrc, int ySrc, int cxSrc, int cySrc, IntPtr prc)
            {
                using (var g = Graphics.FromHdc(new IntPtr(hdc))) g.DrawImage(Image, x, y, cx, cy);
            }
        }
    }

    /// <summary>The IDispatch side of a bound command-bar object.</summary>
    public sealed class MSOIDispObj : IDisposable
    {
        IntPtr disp;
        public bool Inherit(IntPtr pUnk) { Release(); return CCOM.QueryInterface(pUnk, ref IIDLIB.IID_IDispatch, out disp); }
        public void Release() { CCOM.Release(disp); disp = IntPtr.Zero; }
        public void Dispose() => Release();
    }

    /// <summary>Common properties of an Office command-bar control, by late binding.</summary>
    public class MSOCommandBarControl : OLObject
    {
        protected override Guid IID => IIDLIB.IID_IMsoCommandBarControl;
        public string Caption { get => Convert.ToString(Get("Caption")); set => Set("Caption", value); }
        public string Tag { get => Convert.ToString(Get("Tag")); set => Set("Tag", value); }
        public string Parameter { get => Convert.ToString(Get("Parameter")); set => Set("Parameter", value); }
        public bool Enabled { get => Convert.ToBoolean(Get("Enabled")); set => Set("Enabled", value); }
        public bool Visible { get => Convert.ToBoolean(Get("Visible")); set => Set("Visible", value); }
        public bool BeginGroup { get => Convert.ToBoolean(Get("BeginGroup")); set => Set("BeginGroup", value); }
        public int Width { get => Convert.ToInt32(Get("Width")); set => Set("Width", value); }
        public int Height => Convert.ToInt32(Get("Height"));
        public int Left => Convert.ToInt32(Get("Left"));
        public int Top => Convert.ToInt32(Get("Top"));
        public int Id => Convert.ToInt32(Get("Id"));
        public int InstanceId => Convert.ToInt32(Get("InstanceId"));
        public int Index => Convert.ToInt32(Get("Index") ?? 0);
    }

    /// <summary>A typed command-bar control: its own interface plus the common control part.</summary>
    public class MSOCommandBarItem : OLObject
    {
        public readonly MSOCommandBarControl Control = new MSOCommandBarControl();
        public override bool BindToPtr(IntPtr pUnk) => base.BindToPtr(pUnk) && Control.BindToPtr(pUnk);
        public override void Release() { Control.Release(); base.Release(); }
    }

    public class MSOCommandBarButton : MSOCommandBarItem
    {
        protected override Guid IID => IIDLIB.IID_IMsoCommandBarButton;
        public MsoButtonStyle Style { get => (MsoButtonStyle)Convert.ToInt32(Get("Style")); set => Set("Style", value); }
        public MsoButtonState State { get => (MsoButtonState)Convert.ToInt32(Get("State")); set => Set("State", value); }
        public object VB6Picture { get => Get("Picture"); set => Set("Picture", value); }
        public object VB6Mask { get => Get("Mask"); set => Set("Mask", value); }
    }

    /// <summary>Base of the typed control helpers: the pane that can stand on the control, and the parent list.</summary>
    public abstract class MSOCommandBarItemSinkHelper<T> : ICommandBarControlEx, IBind, IDisposable where T : MSOCommandBarItem, new()
    {
        bool disposed;
        public readonly T SinkHelper = new T();
        public MSOCommandBarControlsSinkHelper Parent { get; }
        public TPane Window { get; }
        protected MSOCommandBarItemSinkHelper(MSOCommandBarControlsSinkHelper parent) { Parent = parent; Window = new TPane(this); }
        public MSOCommandBarControl Control => SinkHelper.Control;
        public virtual bool BindToObject(object Unk) { Release(); return SinkHelper.BindToObject(Unk) && Control.BindToObject(Unk) && Advise(); }
        public virtual bool BindToPtr(IntPtr pUnk) { Release(); return SinkHelper.BindToPtr(pUnk) && Advise(); }
        protected virtual bool Advise() => true;
        public virtual void Release() { if (!disposed) SinkHelper.Release(); }
        public void OnUIActivate() => Window.ShowAttach(Parent.CommandBar.HostWindow.Hwnd, Control);
        public bool EnsureControl() { Window.Properties.Visible = true; Window.Properties.SetActive(true); return IntPtr.Zero != Window.Handle; }
        public bool Accessible => !disposed;
        public void Dispose() { if (disposed) return; Release(); Window.Dispose(); disposed = true; }
    }

    public class MSOCommandBarButtonSinkHelper : MSOCommandBarItemSinkHelper<MSOCommandBarButton>
    {
        public readonly EComBtn_SinkHelper Events = new EComBtn_SinkHelper();
        public MSOCommandBarButtonSinkHelper(MSOCommandBarControlsSinkHelper parent) : base(parent) { Events.Parent = this; }
        protected override bool Advise() { var iid = typeof(ICommandBarButtonEvents).GUID; SinkHelper.m_COMSINK.Advise(Events, ref iid); return true; }
    }

    public class MSOCommandBarComboBox : MSOCommandBarItem { protected override Guid IID => IIDLIB.IID_IMsoCommandBarComboBox; }

    public class MSOCommandBarComboBoxSinkHelper : MSOCommandBarItemSinkHelper<MSOCommandBarComboBox>
    {
        public readonly EComComboBx_SinkHelper Events = new EComComboBx_SinkHelper();
        public MSOCommandBarComboBoxSinkHelper(MSOCommandBarControlsSinkHelper parent) : base(parent) { Events.Parent = this; }
        protected override bool Advise() { var iid = typeof(ICommandBarComboBoxEvents).GUID; SinkHelper.m_COMSINK.Advise(Events, ref iid); return true; }
    }

    public class MSOCommandBarPopUp : MSOCommandBarItem { protected override Guid IID => IIDLIB.IID_IMsoCommandBarPopUp; }

    public class MSOCommandBarPopUpSinkHelper : MSOCommandBarItemSinkHelper<MSOCommandBarPopUp>
    {
        public readonly MSOCommandBarControlsSinkHelper Controls;
        public MSOCommandBarPopUpSinkHelper(MSOCommandBarControlsSinkHelper parent) : base(parent) { Controls = new MSOCommandBarControlsSinkHelper(this); }
        public ICommandBarControlEx this[string index] => Controls[index];
        protected override bool Advise() => Controls.BindToObject(SinkHelper.Get("Controls"));
        public override void Release() { Controls?.Release(); base.Release(); }
    }

    public class MSOCommandBar : OLObject
    {
        protected override Guid IID => IIDLIB.IID_IMsoCommandBar;
        public MsoBarProtection Protection { get => (MsoBarProtection)Convert.ToInt32(Get("Protection")); set => Set("Protection", value); }
        public bool Visible { get => Convert.ToBoolean(Get("Visible")); set => Set("Visible", value); }
        public string Name => Convert.ToString(Get("Name"));
        public IntPtr FindControl(object type, object id, object tag, object visible, object recursive)
            => Ptr(Call("FindControl", type, id, tag, visible, recursive));
    }

    [ComVisible(false)]
    public class MSOCommandBarSinkHelper : IBind, IDisposable
    {
        public readonly MSOCommandBar SinkHelper = new MSOCommandBar();
        public readonly MSOCommandBarControlsSinkHelper Controls;
        /// <summary>The bar's own window (class MsoCommandBar, titled with the bar's name), found by Load.</summary>
        public readonly Csbcls HostWindow = new Csbcls();
        public MSOCommandBarsSinkHelper Parent { get; internal set; }
        public MSOCommandBarSinkHelper() { Controls = new MSOCommandBarControlsSinkHelper(this); }
        public ICommandBarControlEx this[string index] => Controls[index];
        public bool BindToObject(object Unk) => SinkHelper.BindToObject(Unk) && Controls.BindToObject(SinkHelper.Get("Controls"));
        public bool BindToPtr(IntPtr pUnk) => SinkHelper.BindToPtr(pUnk) && Controls.BindToObject(SinkHelper.Get("Controls"));
        public void Release() { Controls.Release(); HostWindow.Release(); SinkHelper.Release(); }
        public void Dispose() { Release(); Controls.Dispose(); HostWindow.Dispose(); }
    }

    public class MSOCommandBars : OLObject
    {
        protected override Guid IID => IIDLIB.IID_IMsoCommandBars;
        public IntPtr LPActiveMenuBar => GetPtr("ActiveMenuBar");
    }

    /// <summary>The command bars of an explorer, inspector or document window.</summary>
    [ComVisible(false)]
    public class MSOCommandBarsSinkHelper : List<MSOCommandBarSinkHelper>, IBind, IDisposable
    {
        public readonly MSOCommandBars SinkHelper = new MSOCommandBars();
        public readonly EComBars_SinkHelper Events = new EComBars_SinkHelper();
        public object Parent { get; set; }
        public bool Connected => SinkHelper.Object != null;
        public MSOCommandBarsSinkHelper() { Events.Parent = this; }
        public MSOCommandBarSinkHelper this[string name]
        {
            get
            {
                foreach (var b in this) if (string.Equals(b.SinkHelper.Name, name, StringComparison.OrdinalIgnoreCase)) return b;
                return Connected ? Add(OLObject.Ptr(SinkHelper.Call("Item", name))) : null;
            }
        }
        public bool BindToObject(object Unk)
        {
            if (!SinkHelper.BindToObject(Unk)) return false;
            var iid = typeof(ICommandBarsEvents).GUID;
            SinkHelper.m_COMSINK.Advise(Events, ref iid);
            return true;
        }
        public bool BindToPtr(IntPtr pUnk) => SinkHelper.BindToPtr(pUnk);
        /// <summary>The wrapper of a bar pointer: the one already held, or a new one bound to it.</summary>
        public MSOCommandBarSinkHelper GetObject(IntPtr pUnk, bool fRelease)
        {
            MSOCommandBarSinkHelper found = null;
            object o = OLObject.Obj(pUnk);
            foreach (var b in this) if (b.SinkHelper.Object != null && b.SinkHelper.Object.Equals(o)) { found = b; break; }
            if (fRelease) CCOM.Release(pUnk);
            return found;
        }
        public MSOCommandBarSinkHelper Add(IntPtr pUnk)
        {
            if (pUnk == IntPtr.Zero) return null;
            var found = GetObject(pUnk, false);
            if (found != null) { CCOM.Release(pUnk); return found; }
            var bar = new MSOCommandBarSinkHelper { Parent = this };
            bool ok = bar.BindToPtr(pUnk);
            CCOM.Release(pUnk);
            if (!ok) { bar.Dispose(); return null; }
            base.Add(bar);
            return bar;
        }
        public MSOCommandBarSinkHelper Add(string name, object position, object menuBar, object temporary)
            => this[name] ?? Add(OLObject.Ptr(SinkHelper.Call("Add", name, position, menuBar, temporary)));
        /// <summary>The named bar (added when missing) with the controls of the [cspc] fields of T, shown as asked.</summary>
        public MSOCommandBarSinkHelper Load(Assembly asm, Type T, string name, bool visible)
        {
            var bar = Add(name, MsoBarPosition.msoBarTop, Type.Missing, true);
            if (bar == null) return null;
            bar.Controls.Load();
            bar.Controls.Load(asm, T);
            bar.SinkHelper.Visible = visible;
            // the user controls' panes go on the bar's window, in the frame's dock
            bar.HostWindow.Hwnd = USER32.FindWindowEx(USER32.FindWindowEx((Parent as IWin32Window)?.Handle ?? IntPtr.Zero, IntPtr.Zero, "MsoCommandBarDock", null), IntPtr.Zero, "MsoCommandBar", name);
            bar.Controls.OnUIActivate();
            return bar;
        }
        /// <summary>Wraps the controls the held bars already have, so they can be found by caption.</summary>
        public void Load() { foreach (var b in this) b.Controls.Load(); }
        public void Release() { foreach (var b in this) b.Dispose(); Clear(); SinkHelper.Release(); }
        public void Dispose() => Release();
    }
}
