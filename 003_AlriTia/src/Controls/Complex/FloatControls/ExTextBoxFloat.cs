/*
 * Shows text as a painted, read-only box and, when clicked or activated, opens a multiline
 * ExTextBox inside a FlatWindow placed over the control, so editing appears to happen in place.
 * Each edit is copied back into Text and raised as TextChangedEvent. While the editor is open, a
 * low-level mouse hook watches left-button presses. The first press outside the control's
 * rectangle brings the window under the cursor forward and removes the hook. The window's Closing
 * handler also removes the hook, copies the final text and repaints.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AlriTia.Controls.Tagging;
using static AlriTia.Extra.More;
using AlriTia.SimpleControls;
using UIInfrastructure.Strategies;

using Point = System.Drawing.Point;
using AlriTia.Windows;
using AlriTia.Windows.Abstracts;

namespace AlriTia.Controls.Complex.FloatControls;

[ToolboxItem(true)]
public partial class ExTextBoxFloat : Control, IDialogPaneProxy
{
    [DllImport("user32.dll", EntryPoint = "mouse_event", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
    public static extern void mouse_event(uint dwFlags, uint dx, uint dy, uint cButtons, nuint dwExtraInfo);

    private const int MOUSEEVENTF_LEFTDOWN = 0x02;
    private const int MOUSEEVENTF_LEFTUP = 0x04;
    private const int WM_LBUTTONDOWN = 0x0201;

    /// <summary>
    /// Silver border pen and white fill brush are created once in the constructor and reused by
    /// every paint.
    /// </summary>
    private readonly Brush brush;
    private readonly Pen pen;
    /// <summary>
    /// Offscreen image that OnPaint redraws in full; it starts at 1x1 and, on every paint, is
    /// disposed and replaced at the control's current size.
    /// </summary>
    private Image Buffer = new Bitmap(1, 1);
    /// <summary>
    /// False while the hook waits; set true after the first outside press, so later presses are
    /// ignored until SetMouseHook runs again.
    /// </summary>
    private bool clicked = false;
    /// <summary>
    /// Editor of the current or last opened float; each OpenFloat replaces it with a new instance.
    /// </summary>
    private ExTextBox textBox;
    
    public ExTextBoxFloat()
    {
        InitializeComponent();
        HoldCloseOnDeactivate = false;
        pen = new Pen(Color.Silver);
        brush = new SolidBrush(Color.White);
    }


    protected override void OnPaint(PaintEventArgs pe)
    {
        base.OnPaint(pe);
        pe.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;
        // The whole control is drawn at its origin; the Graphics' clip limits what the blit changes.
        var clip = ClientRectangle;
        // A Bitmap cannot have zero width or height, so an empty control is skipped.
        if (clip.Width < 1 || clip.Height < 1) return;
        Buffer.Dispose();
        // Example: a 100x20 control gets a 100x20 bitmap. The border is drawn as 0,0,99,19, so its
        // right and bottom lines fall on the last pixel column and row rather than outside the
        // image. Text is laid out in 3,3,94,14.
        Buffer = new Bitmap(clip.Width, clip.Height);
        using (var g = Graphics.FromImage(Buffer))
        {
            g.FillRectangle(brush, clip);
            g.DrawRectangle(pen, new Rectangle(clip.X, clip.Y, clip.Width - 1, clip.Height - 1));
            g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            // Text is drawn in black; only when it is null or empty does StandByText appear, in
            // gray, as a placeholder.
            if (!string.IsNullOrEmpty(Text))
                g.DrawString(Text, Font, Brushes.Black, new Rectangle(3, 3, clip.Width - 6, clip.Height - 6));
            else
            if (!string.IsNullOrEmpty(StandByText))
                g.DrawString(StandByText, Font, Brushes.Gray, new Rectangle(3, 3, clip.Width - 6, clip.Height - 6));
        }

        pe.Graphics.DrawImage(Buffer, 0, 0);
    }

    protected override void OnMouseClick(MouseEventArgs e)
    {
        base.OnMouseClick(e);
        OpenFloat();
    }

    private void OpenFloat()
    {
        // The editor has the same size as this control and sits at the window's origin, so it
        // covers the control exactly.
        textBox = new ExTextBox { Multiline = true, Location = new Point(0, 0), Size = Size };
        textBox.SetBackground(FactoryBackgrounds.BoundedBox(Color.Silver, Color.White), Color.White);
        textBox.Text = Text;
        // Puts the caret at the end: Text "abc" gives SelectionStart 3, and a null Text gives 0
        // through TextLength.
        textBox.SelectionStart = TextLength;
        textBox.SelectionLength = 0;
        textBox.TextChangedEvent += textBox_TextChangedEvent;
        textBox.Anchor = AnchorStyles.Top | AnchorStyles.Left;
        var pt = PointToScreen(Point.Empty);
        // The window opens at the control's top-left corner in screen coordinates.
        var floatWindow = DialogsAssistant.GetWindow<FlatWindow>(textBox, pt, Size);
        floatWindow.AutoSize = false;
        floatWindow.Size = Size;
        floatWindow.Proxy = this;
        floatWindow.ShadowVisible = false;
        floatWindow.Closing += floatWindow_Closing;
        floatWindow.Show();
        // Pairs with RemoveMouseHook, which is called either from Listen or from
        // floatWindow_Closing.
        SetMouseHook();
    }

    public event EventHandler? TextChangedEvent;

    private void textBox_TextChangedEvent(object? sender, EventArgs e)
    {
        // Keeps Text in step with every keystroke, so readers of Text see the edit before the
        // float closes.
        Text = textBox.Text;
        InvokeTextChangedEvent(e);
    }

    private void InvokeTextChangedEvent(EventArgs e)
    {
        if (TextChangedEvent != null) TextChangedEvent(this, e);
    }

    /// <summary>
    /// Unhooks first, then takes the editor's final text and repaints the painted view.
    /// </summary>
    private void floatWindow_Closing(object? sender, CancelEventArgs e)
    {
        RemoveMouseHook();
        Text = textBox.Text;
        Invalidate();
    }

    public bool CanParentCloseOnDeactivate => true;
    public bool HoldCloseOnDeactivate { get; set; }
    public string? StandByText { get; set; }

    /// <summary>
    /// Null and empty both give 0.
    /// </summary>
    public int TextLength => string.IsNullOrEmpty(Text) ? 0 : Text.Length;


    public void Clear()
    {
        // The repaint lets the StandByText placeholder show.
        Text = null;
        Invalidate();
    }

    public void Activate()
    {
        // Opens the editor without a mouse click, by the same path as OnMouseClick.
        OpenFloat();
    }

    private void SetMouseHook()
    {
        clicked = false;
        // The delegate stays in a field while the hook (a message filter) is set, and
        // RemoveMouseHook clears it.
        HookDelegate = Listen;
        // The returned handle is what CallNextHookEx and UnhookWindowsHookEx receive later.
        _hookID = Win32API.SetHook(HookDelegate);
    }

    private Win32API.LowLevelMouseProc? HookDelegate;

    private static nint _hookID = IntPtr.Zero;


    /// <summary>
    /// Only the first left-button press outside this control's rectangle is acted on. The window
    /// under the cursor is brought forward, the press goes on to it, and the hook is removed.
    /// Presses inside leave the editor open.
    /// </summary>
    private nint Listen(int nCode, nint wParam, IntPtr lParam)
    {
        // A negative nCode, or any message other than left-button down, skips straight to the
        // pass-on below.
        if (!clicked)
            if ((nCode >= 0) && (WM_LBUTTONDOWN == (int)wParam))
                try
                {
                    var cursorPosition = Cursor.Position;
                    // Cursor.Position is in screen coordinates; converting it lets ClientRectangle
                    // test it. For example, a press 5 pixels left of the control gives X = -5 and
                    // counts as outside.
                    var clientPoint = PointToClient(cursorPosition);
                    var isInside = ClientRectangle.Contains(clientPoint);
                    if (!isInside)
                    {
                        clicked = true;
                        var windowUnderCursor = Win32API.WindowFromPoint(cursorPosition.X, cursorPosition.Y);
                        var broughtForward = Win32API.SetForegroundWindow(windowUnderCursor);
                        Debug.WriteLine($"outside. Inside: {(broughtForward ? windowUnderCursor.ToString() : "unknown")}");
                        // The hook (a WinForms message filter) lets the press through to its
                        // target, so it is not replayed with user32's mouse_event.
                        RemoveMouseHook();
                    }
                    else
                        Debug.WriteLine("inside");
                }
                catch (Exception e)
                {
                    // Errors are logged and swallowed, so the message still reaches
                    // CallNextHookEx.
                    Debug.WriteLine(e.Message);
                }

        // Every message, acted on or not, is passed to the next hook.
        return Win32API.CallNextHookEx(_hookID, nCode, wParam, lParam);
    }


    private void RemoveMouseHook()
    {
        // The HookDelegate guard means a second call, such as from floatWindow_Closing after
        // Listen has already unhooked, does not unhook again.
        if (HookDelegate != null) Win32API.UnhookWindowsHookEx(_hookID);
        HookDelegate = null;
    }
}
