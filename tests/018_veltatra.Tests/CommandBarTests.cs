using System;
using System.Collections.Generic;
using veltatra;
using veltatra.Interop.Office;
using Xunit;

public class CommandBarTests
{
    // A host command bar reached the way Office's is: late-bound properties and v-table slots.
    public class HostControl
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
        public int Width { get; set; }
        public object Style { get; set; }
        public object State { get; set; }
    }

    public class HostControls
    {
        public readonly List<HostControl> Items = new List<HostControl>();
        [CCOM.Slot(10)] public int Count => Items.Count;
        [CCOM.Slot(9)]
        public uint Add(IntPtr self, object type, object id, object parameter, object before, object temporary, out IntPtr p)
        {
            // This host cannot make drop-downs, as a host may refuse a control.
            if (Convert.ToInt32(type) == (int)MsoControlType.msoControlDropdown) { p = IntPtr.Zero; return 0x80004005; }
            var c = new HostControl { Type = Convert.ToInt32(type), InstanceId = Items.Count + 1 };
            Items.Add(c);
            p = CCOM.Register(c);
            return 0;
        }
        [CCOM.Slot(11)]
        public uint Item(IntPtr self, object index, out IntPtr p)
        {
            var c = index is int i ? (i > 0 && i <= Items.Count ? Items[i - 1] : null) : Items.Find(x => x.Caption == (string)index);
            p = c == null ? IntPtr.Zero : CCOM.Register(c);
            return c == null ? 1u : 0u;
        }
    }

    public class HostBar
    {
        public HostControls Controls { get; } = new HostControls();
        public object FindControl(object type = null, object id = null, object tag = null, object visible = null, object recursive = null) => null;
    }

    enum Toolbar
    {
        [cspc(ID = "ID_OPEN", Caption1 = "Open", BeginGroup = true, Width = 99)] Open,
        [cspc(ID = "ID_LIST", Caption1 = "List", T = MsoControlType.msoControlDropdown)] List,
        [cspc(ID = "ID_FIND", Caption1 = "Find", T = MsoControlType.msoControlComboBox, Width = 120, Enabled = false)] Find,
    }

    [Fact]
    public void BarIsBuiltFromTheTaggedEnumFields()
    {
        var host = new HostBar();
        using (var bar = new MSOCommandBarSinkHelper())
        {
            Assert.True(bar.BindToObject(host));
            bar.Controls.Load(typeof(CommandBarTests).Assembly, typeof(Toolbar));

            Assert.Equal(2, host.Controls.Count);
            HostControl open = host.Controls.Items[0], find = host.Controls.Items[1];
            Assert.Equal(("Open", "ID_OPEN", "ID_OPEN", (int)MsoControlType.msoControlButton), (open.Caption, open.Tag, open.Parameter, open.Type));
            Assert.True(open.BeginGroup);
            Assert.Equal(0, open.Width);                       // width is for edit, drop-down, pop-up and combo box only
            Assert.Equal(MsoButtonStyle.msoButtonAutomatic, open.Style);
            Assert.Equal(("Find", "ID_FIND", (int)MsoControlType.msoControlComboBox, 120), (find.Caption, find.Tag, find.Type, find.Width));
            Assert.False(find.Enabled);
            Assert.IsType<MSOCommandBarButtonSinkHelper>(bar["ID_OPEN"]);
            Assert.IsType<MSOCommandBarComboBoxSinkHelper>(bar["ID_FIND"]);
        }
    }
}
