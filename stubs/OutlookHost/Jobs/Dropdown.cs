// Stands in for the user's click on the tag drop-down of the Outlook 2007 toolbar "olkchrnbar": the window system's
// mouse press and release at the control's place on the bar's window (faked with XTest under Xvfb). Job: Dropdown.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using veltatra.OLE32;
using veltatra.Windows.Panes;

namespace OutlookHost
{
    static partial class Program
    {
        [DllImport("libXtst.so.6")] static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, UIntPtr delay);
        [DllImport("libXtst.so.6")] static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, UIntPtr delay);

        /// <summary>
        /// With Offer selected, the user clicks the toolbar's tag drop-down (MELDEVO_TAGBAR). One line: the panes on the
        /// bar's window (visible ones), the requests to the app server during the click (opcode, control type) and
        /// whether the drop-down is open.
        /// </summary>
        static void Dropdown()
        {
            Activate(Explorer);
            Explorer.BringToFront(); // the click lands on the topmost window there (other hosts may share the display)
            Explorer.Select(Offer);
            Pump(() => false, 300);
            var bar = Explorer.CommandBars.Bars.First(b => b.Name == "olkchrnbar").Controls;
            var tag = bar.Find(null, "MELDEVO_TAGBAR");
            var sent = new List<string>();
            var bus = new wnchrnESource32(true);
            InterProcessNotification seen = va => { if (va[1] is object[] r) sent.Add(va[0] + " " + r[0] + " " + (r.Length > 2 ? r[2] : "")); };
            bus.E_NextCall += seen;
            IntPtr display = XOpenDisplay(IntPtr.Zero);
            XTestFakeMotionEvent(display, -1, tag.Left + tag.Width / 2, tag.Top + tag.Height / 2, UIntPtr.Zero);
            XTestFakeButtonEvent(display, 1, true, UIntPtr.Zero);
            XTestFakeButtonEvent(display, 1, false, UIntPtr.Zero);
            XCloseDisplay(display);
            Pump(() => false, 1000);
            bus.E_NextCall -= seen;
            var panes = bar.Window.Controls.OfType<TPaneCtrl>().ToList();
            Console.WriteLine("dropdown: panes " + panes.Count + " (" + panes.Count(p => p.Visible) + " visible); bus " + string.Join(", ", sent)
                + "; open " + panes.Any(p => p.DropFrameHost.Visible));
        }
    }
}
