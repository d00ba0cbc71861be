using System;
using System.Drawing;
using System.Windows.Forms;
using veltatra.Interop.Office;
using veltatra.MAPI;
using veltatra.Windows.Panes;
using Xunit;

// WinForms under Mono keeps one UI thread: the window tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class PropertyTagTests
{
    [Fact]
    public void TagSplitsIntoTypeAndIdAndItsValueIsFormattedByType()
    {
        uint entryId = util_pt.RELATIVEPROPTAG(PT.PT_BINARY, (int)PIDTAG.PidTagEntryId);
        Assert.Equal(0x0FFF0102u, entryId);
        Assert.Equal(PT.PT_BINARY, util_pt.LOWORD(entryId));
        Assert.Equal((uint)PIDTAG.PidTagEntryId, util_pt.HIWORD(entryId));
        Assert.Equal("0AFF10", util_pt.GetRealPropertyValue(new byte[] { 0x0A, 0xFF, 0x10 }, entryId));

        var common = new Guid("00062008-0000-0000-C000-000000000046");
        Assert.Equal("{00062008-0000-0000-C000-000000000046}", util_pt.GetRealPropertyValue(common.ToByteArray(), util_pt.RELATIVEPROPTAG(PT.PT_CLSID, 0x6800)));
        Assert.Equal(unchecked((int)0x8004010F), util_pt.GetRealPropertyValue(unchecked((int)0x8004010F), util_pt.RELATIVEPROPTAG(PT.PT_ERROR, 0x0037)));
        Assert.False(util_pt.IsMultiValue(0x8001001F));
        Assert.True(util_pt.IsMultiValue(0x8001101F));
        Assert.False(util_pt.IsMultiValue(0x0037001F));
    }
}

public class PaneLayoutTests
{
    [Fact]
    public void DockedPaneTakesItsWidthFromTheHostWindowAndGivesItBackWhenHidden()
    {
        E_ModuleControl.CreateControlHandle();
        using (var form = new Form { ClientSize = new Size(400, 300) })
        using (var host = new Panel { Bounds = new Rectangle(0, 0, 400, 300) })
        using (var panes = new TPanes())
        {
            form.Controls.Add(host);
            panes.SetBase(host.Handle);
            TPane left = panes.TDockLeft;
            left.Properties.Size = 80;
            left.Properties.Visible = true;
            panes.UpdateLayout(false);

            Assert.Equal(new Rectangle(80, 0, 320, 300), host.Bounds);
            Assert.Same(form, left.Component.Parent);
            Assert.Equal(new Rectangle(0, 0, 80, 300), left.Component.Bounds);

            // A view without icons hid the pane; back on an icon view it is shown again.
            form.Show();
            veltatra.WinAPI.USER32.ShowWindow(left.Handle, veltatra.WinAPI.SW.SW_HIDE);
            panes.UpdateVisibility();
            Assert.True(left.Component.Visible);

            left.Properties.Visible = false;
            panes.UpdateLayout(false);

            Assert.Equal(new Rectangle(0, 0, 400, 300), host.Bounds);
            Assert.False(left.Component.Visible);
        }
    }
}
