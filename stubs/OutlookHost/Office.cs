// Stands in for Office's shared UI objects that Outlook hands the add-in: the command bars of an explorer or
// inspector (CommandBars, CommandBar, CommandBarControls and their controls: late-bound members, and the v-table
// slots 018 calls marked [CCOM.Slot]; an explorer's added bar has its own window in the explorer's dock), the ribbon
// (IRibbonUI, IRibbonControl) and the custom-task-pane factory (ICTPFactory and its CustomTaskPane, by slots).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using veltatra;
using veltatra.Interop.Office;

namespace OutlookHost
{
    public sealed partial class CommandBarControl : Source
    {
        [CCOM.Slot(70)] public int Type { get; set; }
        [CCOM.Slot(49)] public int Id { get; set; }
        [CCOM.Slot(51)] public int InstanceId { get; set; }
        public string Caption { get; set; }
        public string Tag { get; set; }
        public string Parameter { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool BeginGroup { get; set; }
        int width = 24;
        /// <summary>At least 24 pixels, as Office keeps a control.</summary>
        public int Width { get => width; set => width = Math.Max(value, 24); }
        public int Height => 22;
        /// <summary>On screen: on its bar's window, after the visible controls before it.</summary>
        public int Left => Owner?.Window?.PointToScreen(new System.Drawing.Point(Owner.Items.TakeWhile(x => x != this).Where(x => x.Visible).Sum(x => x.Width), 0)).X ?? 0;
        public int Top => Owner?.Window?.PointToScreen(System.Drawing.Point.Empty).Y ?? 0;
        internal CommandBarControls Owner;
        public int Index { get; set; }
        public object Style { get; set; }
        public object State { get; set; }
        public object Picture { get; set; }
        public object Mask { get; set; }
        /// <summary>A pop-up's own controls.</summary>
        public CommandBarControls Controls { get; } = new CommandBarControls();
        /// <summary>A click on a button, as Office raises it: Click(Ctrl, ref CancelDefault).</summary>
        internal void Click() => Events(typeof(ICommandBarButtonEvents)).Raise("Click", this, false);
    }

    public sealed class CommandBarControls
    {
        static int instances;
        public readonly List<CommandBarControl> Items = new List<CommandBarControl>();
        /// <summary>The bar's window (a toolbar's: class MsoCommandBar), none for a pop-up's controls.</summary>
        internal Control Window;
        [CCOM.Slot(10)] public int Count => Items.Count;
        [CCOM.Slot(9)]
        public uint Add(IntPtr self, object type, object id, object parameter, object before, object temporary, out IntPtr p)
        {
            var c = new CommandBarControl { Type = Convert.ToInt32(type), Id = id is int i ? i : 1, InstanceId = ++instances, Parameter = parameter as string, Owner = this };
            int at = before is int b && b > 0 && b <= Items.Count ? b - 1 : Items.Count;
            Items.Insert(at, c);
            for (int n = 0; n < Items.Count; n++) Items[n].Index = n + 1;
            p = CCOM.Register(c);
            return 0;
        }
        [CCOM.Slot(11)]
        public uint Item(IntPtr self, object index, out IntPtr p)
        {
            var c = index is int i ? (i > 0 && i <= Items.Count ? Items[i - 1] : null) : Items.Find(x => x.Caption == Convert.ToString(index));
            p = c == null ? IntPtr.Zero : CCOM.Register(c);
            return c == null ? 1u : 0u;
        }
        /// <summary>A control by id or tag, searched through pop-ups.</summary>
        internal CommandBarControl Find(object id, object tag)
        {
            foreach (var c in Items)
            {
                if ((id is int i && c.Id == i) || (tag is string t && c.Tag == t)) return c;
                var inner = c.Controls.Find(id, tag);
                if (inner != null) return inner;
            }
            return null;
        }
    }

    public sealed partial class CommandBar : Source
    {
        public string Name { get; set; }
        public bool Visible { get; set; }
        public object Protection { get; set; } = 0;
        public CommandBarControls Controls { get; } = new CommandBarControls();
        public object FindControl(object type = null, object id = null, object tag = null, object visible = null, object recursive = null) => Controls.Find(id, tag);
    }

    /// <summary>An explorer's or inspector's bars: the menu bar ("Menu Bar") and those added by name.</summary>
    public sealed partial class CommandBars : Source
    {
        internal readonly List<CommandBar> Bars = new List<CommandBar>();
        /// <summary>The explorer's window: an added bar gets its own window (class MsoCommandBar, titled with its name) in its top dock (MsoCommandBarDock).</summary>
        internal Control Window;
        public CommandBars() { Bars.Add(new CommandBar { Name = "Menu Bar", Visible = true }); }
        public object ActiveMenuBar => Bars[0];
        public object Item(object name) => Bars.Find(b => string.Equals(b.Name, Convert.ToString(name), StringComparison.OrdinalIgnoreCase));
        public object Add(object name = null, object position = null, object menuBar = null, object temporary = null)
        {
            var bar = new CommandBar { Name = Convert.ToString(name) };
            if (Window != null)
                bar.Controls.Window = new Panel { Name = "MsoCommandBar", Text = bar.Name, Dock = DockStyle.Left, Width = 400, Parent = Window.Controls["MsoCommandBarDock"]
                    ?? new Panel { Name = "MsoCommandBarDock", Text = "MsoDockTop", Dock = DockStyle.Top, Height = 26, Parent = Window } };
            Bars.Add(bar);
            return bar;
        }
    }

    /// <summary>The ribbon Office hands the add-in's onLoad callback; counts what the add-in invalidates.</summary>
    public sealed partial class Ribbon : IRibbonUI
    {
        public readonly List<string> Invalidated = new List<string>();
        public void Invalidate() { Invalidated.Add("*"); }
        public void InvalidateControl(string Id) { Invalidated.Add(Id); }
    }

    /// <summary>A ribbon control as a callback receives it: its id, tag and the window (explorer or inspector) it is on.</summary>
    public sealed class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id, string tag, object context) { Id = id; Tag = tag; Context = context; }
        public string Id { get; }
        public object Context { get; }
        public string Tag { get; }
    }

    /// <summary>A custom task pane: a docked WinForms panel on the window it was made for.</summary>
    public sealed class CustomTaskPane
    {
        internal readonly Panel Panel = new Panel { Dock = DockStyle.Right, Width = 256, Visible = false };
        public CustomTaskPane(string title, Form window) { Title = title; window?.Controls.Add(Panel); }
        [CCOM.Slot(7)] public string Title { get; }
        [CCOM.Slot(12)] public Control ContentControl => Panel;
        [CCOM.Slot(10)] public bool Visible => Panel.Visible;
        [CCOM.Slot(11)] public void PutVisible(bool v) => Panel.Visible = v;
        [CCOM.Slot(13)] public int Height => Panel.Height;
        [CCOM.Slot(15)] public int Width => Panel.Width;
        [CCOM.Slot(16)] public void PutWidth(int v) => Panel.Width = v;
        [CCOM.Slot(17)] public int DockPosition { get; private set; } = 2;
        [CCOM.Slot(18)] public void PutDockPosition(int v) { DockPosition = v; Panel.Dock = v == 0 ? DockStyle.Left : DockStyle.Right; }
        [CCOM.Slot(19)] public int DockPositionRestrict { get; private set; }
        [CCOM.Slot(20)] public void PutDockPositionRestrict(int v) => DockPositionRestrict = v;
        [CCOM.Slot(21)] public void Delete() { Panel.Parent?.Controls.Remove(Panel); }
    }

    public sealed partial class CTPFactory : ICTPFactory
    {
        /// <summary>The host application's active window when no form has the focus (under Xvfb without a window manager none has).</summary>
        partial void ActiveWindow(ref Form window);
        /// <summary>Without a window the pane goes to the host application's active window.</summary>
        public object CreateCTP(string AxID, string zTitle, object Window)
        {
            Form window = (Window as Form) ?? Form.ActiveForm;
            if (window == null) ActiveWindow(ref window);
            return new CustomTaskPane(zTitle, window);
        }
    }
}
