using System;
using System.Drawing;
using System.Windows.Forms;
using veltatra.Panes;
using veltatra.Windows.Remote;
using Xunit;

public class RemoteHostingTests
{
    [Fact]
    public void ServerControlStandsInTheClientPlaceholderGetsItsDataAndIsReleasedWithIt()
    {
        var hosted = new Panel();
        object[] data = null;
        e_localctrl give = (IntPtr frame, int id, ref Control c) => c = hosted;
        e_uiactivate activated = (frame, t, isData, view, va) => { if (isData && view == hosted) data = va; };
        using (var server = new Form())
        {
            Assert.NotEqual(IntPtr.Zero, server.Handle);
            CCHRNServer.BindToWindow(server);
            CCHRNServer.E_GETUSERCONTROL += give;
            CCHRNServer.E_OnUIActivate += activated;
            try
            {
                using (var client = new Form())
                {
                    TCHRNCtrl placeholder = CCHRNClient.CreateControl((IntPtr)4711, DockType.Left);
                    placeholder.Size = new Size(120, 60);
                    client.Controls.Add(placeholder);
                    Assert.NotEqual(IntPtr.Zero, placeholder.Handle);
                    placeholder.OnDataChanged("subject", 7);

                    Assert.Same(placeholder, hosted.Parent);
                    Assert.Equal(new Size(120, 60), hosted.Size);
                    Assert.Equal(new object[] { "subject", 7 }, data);

                    // A change reported from a worker thread reaches the server on the control's thread.
                    var worker = new System.Threading.Thread(() => placeholder.OnDataChanged("later", 8));
                    worker.Start();
                    while (worker.IsAlive) Application.DoEvents();
                    Assert.Equal(new object[] { "later", 8 }, data);

                    placeholder.Dispose();
                    Assert.True(hosted.IsDisposed);
                }
            }
            finally
            {
                CCHRNServer.E_GETUSERCONTROL -= give;
                CCHRNServer.E_OnUIActivate -= activated;
            }
        }
    }
}
