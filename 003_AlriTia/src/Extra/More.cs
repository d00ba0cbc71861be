using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace AlriTia.Extra
{
    /// <summary>
    /// General helpers of the UI: images by file name, generic event arguments and delegates,
    /// the window calls the controls make, and DataRow readers.
    /// </summary>
    public static class More
    {
        /// <summary>
        /// The image files are not in the tree: every name gives a new blank (transparent) 16x16
        /// placeholder, so a caller may dispose what it gets.
        /// </summary>
        public static Image GetImage(string file)
        {
            return GetBitmap(file);
        }

        public static Bitmap GetBitmap(string file)
        {
            return new Bitmap(16, 16);
        }

        public static class Generics
        {
            public class EventArgs<T> : System.EventArgs
            {
                public T Item { get; private set; }

                public EventArgs(T item)
                {
                    Item = item;
                }
            }

            public class EventArgs<T1, T2> : System.EventArgs
            {
                public T1 Value { get; private set; }
                public T2 Value2 { get; private set; }

                public EventArgs(T1 value, T2 value2)
                {
                    Value = value;
                    Value2 = value2;
                }
            }

            /// <summary>
            /// An EventArgs&lt;T&gt; the handler can cancel, so it can be passed on to handlers of the item.
            /// </summary>
            public class CancelEventArgs<T> : EventArgs<T>
            {
                public bool Cancel { get; set; }

                public CancelEventArgs(T item) : this(item, false) { }

                public CancelEventArgs(T item, bool cancel) : base(item)
                {
                    Cancel = cancel;
                }
            }

            public static bool ReturnTrue<T>(T item) { return true; }

            public static bool ReturnFalse<T>(T item) { return false; }

            public static void Nop() { }

            public static bool IsDefault<T>(T item)
            {
                return EqualityComparer<T>.Default.Equals(item, default(T));
            }

            /// <summary>
            /// "A" + separator + "B" + ... + end; an empty or null list gives the empty string.
            /// </summary>
            public static string ListToString<T>(IEnumerable<T> list, string separator, string end, Converter<T, string> converter)
            {
                if (list == null)
                    return string.Empty;
                var parts = new List<string>();
                foreach (T item in list)
                    parts.Add(converter(item));
                return parts.Count == 0 ? string.Empty : string.Join(separator, parts.ToArray()) + end;
            }

            /// <summary>
            /// Walks several collections one after the other.
            /// </summary>
            public class EnumeratorMulti : IEnumerable
            {
                private readonly IEnumerable[] collections;

                public EnumeratorMulti(params IEnumerable[] collections)
                {
                    this.collections = collections;
                }

                public IEnumerator GetEnumerator()
                {
                    foreach (IEnumerable collection in collections)
                        if (collection != null)
                            foreach (object item in collection)
                                yield return item;
                }
            }
        }

        public static class Forms
        {
            /// <summary>
            /// An entry of a list control: the object and the caption shown for it.
            /// </summary>
            public class ListItem<T>
            {
                public virtual T Obj { get; set; }
                public string Caption { get; set; }

                public ListItem() { }

                public ListItem(T obj, string caption)
                {
                    Obj = obj;
                    Caption = caption;
                }

                public override string ToString()
                {
                    return Caption;
                }
            }
        }

        public static class ExtensionMethods
        {
            public static class DataRow
            {
                public static string ExtractString(System.Data.DataRow row, string column)
                {
                    return QuariVia.Extentions.DataRowExtention.ExtractString(row, column);
                }

                public static long ExtractInt64(System.Data.DataRow row, string column)
                {
                    return QuariVia.Extentions.DataRowExtention.ExtractInt64(row, column);
                }

                public static bool ExtractBoolean(System.Data.DataRow row, string column)
                {
                    return QuariVia.Extentions.DataRowExtention.ExtractBoolean(row, column);
                }
            }
        }

        /// <summary>
        /// The window calls of the UI, done with WinForms so they also run where user32 and
        /// shell32 do not exist. Handles are those of this process's controls.
        /// </summary>
        public static class Win32API
        {
            public enum WindowMessages
            {
                WM_CLOSE = 0x0010,
                WM_LBUTTONDOWN = 0x0201,
                WM_RBUTTONDOWN = 0x0204,
                WM_PARENTNOTIFY = 0x0210,
            }

            public enum SHELLICONS
            {
                SI_UNKNOWN = 0,
                SI_FOLDER_CLOSED = 3,
                SI_FOLDER_OPEN = 4,
                SI_FLOPPY_35 = 6,
                SI_REMOVABLE = 7,
                SI_HDD = 8,
                SI_NETWORKDRIVE = 9,
                SI_NETWORKDRIVE_DISCONNECTED = 10,
                SI_CDROM = 11,
                SI_RAMDISK = 12,
                SI_MYCOMPUTER = 15,
                SI_DESKTOP = 34,
                SI_STAR = 43,
            }

            public struct POINTAPI
            {
                public int x;
                public int y;
            }

            public delegate nint LowLevelMouseProc(int nCode, nint wParam, IntPtr lParam);

            private static Control FromHandle(IntPtr handle)
            {
                return Control.FromHandle(handle);
            }

            public static int Get_LowOrder(IntPtr value)
            {
                return (int)((long)value & 0xFFFF);
            }

            public static bool GetCursorPos(ref POINTAPI point)
            {
                Point p = Cursor.Position;
                point.x = p.X;
                point.y = p.Y;
                return true;
            }

            public static bool ScreenToClient(int hWnd, ref POINTAPI point)
            {
                Control control = FromHandle((IntPtr)hWnd);
                if (control == null)
                    return false;
                Point p = control.PointToClient(new Point(point.x, point.y));
                point.x = p.X;
                point.y = p.Y;
                return true;
            }

            public static void SetCapture(int hWnd)
            {
                Control control = FromHandle((IntPtr)hWnd);
                if (control != null)
                    control.Capture = true;
            }

            public static void ReleaseCapture(int hWnd)
            {
                Control control = FromHandle((IntPtr)hWnd);
                if (control != null)
                    control.Capture = false;
            }

            public static bool MoveWindow(int hWnd, int x, int y, int width, int height)
            {
                Control control = FromHandle((IntPtr)hWnd);
                if (control == null)
                    return false;
                control.SetBounds(x, y, width, height);
                return true;
            }

            /// <summary>
            /// WM_CLOSE closes the form of the handle; other messages have no managed meaning here.
            /// </summary>
            public static IntPtr SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
            {
                Control control = FromHandle(hWnd);
                if (msg == (int)WindowMessages.WM_CLOSE && control != null)
                {
                    Form form = control as Form ?? control.FindForm();
                    if (form != null)
                        form.Close();
                }
                return IntPtr.Zero;
            }

            public static IntPtr GetActiveWindow()
            {
                Form form = Form.ActiveForm;
                return form == null ? IntPtr.Zero : form.Handle;
            }

            /// <summary>
            /// The innermost visible control of this process's open forms under the screen point.
            /// </summary>
            public static IntPtr WindowFromPoint(int x, int y)
            {
                var point = new Point(x, y);
                foreach (Form form in Application.OpenForms)
                {
                    if (!form.Visible || !form.Bounds.Contains(point))
                        continue;
                    Control control = form;
                    Control child;
                    while ((child = control.GetChildAtPoint(control.PointToClient(point), GetChildAtPointSkip.Invisible)) != null)
                        control = child;
                    return control.Handle;
                }
                return IntPtr.Zero;
            }

            public static bool SetForegroundWindow(IntPtr hWnd)
            {
                Control control = FromHandle(hWnd);
                Form form = control == null ? null : (control as Form ?? control.FindForm());
                if (form == null)
                    return false;
                form.Activate();
                return true;
            }

            private static readonly Dictionary<nint, MouseFilter> hooks = new Dictionary<nint, MouseFilter>();
            private static nint lastHook;

            /// <summary>
            /// Calls the procedure for every mouse-button message of this application's windows
            /// (a message filter; the messages still go on to their windows).
            /// </summary>
            public static nint SetHook(LowLevelMouseProc proc)
            {
                var filter = new MouseFilter(proc);
                Application.AddMessageFilter(filter);
                nint id = ++lastHook;
                hooks[id] = filter;
                return id;
            }

            public static bool UnhookWindowsHookEx(nint hook)
            {
                MouseFilter filter;
                if (!hooks.TryGetValue(hook, out filter))
                    return false;
                hooks.Remove(hook);
                Application.RemoveMessageFilter(filter);
                return true;
            }

            public static nint CallNextHookEx(nint hook, int nCode, nint wParam, IntPtr lParam)
            {
                return 0;
            }

            private class MouseFilter : IMessageFilter
            {
                private readonly LowLevelMouseProc proc;

                public MouseFilter(LowLevelMouseProc proc)
                {
                    this.proc = proc;
                }

                public bool PreFilterMessage(ref Message m)
                {
                    if (m.Msg >= (int)WindowMessages.WM_LBUTTONDOWN && m.Msg <= 0x020E)
                        proc(0, m.Msg, IntPtr.Zero);
                    return false;
                }
            }

            public static Cursor CreateCursor(Bitmap bitmap, int xHotSpot, int yHotSpot)
            {
                return new Cursor(bitmap.GetHicon());
            }

            /// <summary>
            /// Shortens a path to at most maxLength - 1 characters, keeping its start and its last
            /// part: "C:\Projects\...\file.txt".
            /// </summary>
            public static string TruncatePath(string path, int maxLength)
            {
                int max = maxLength - 1;
                if (path == null || path.Length <= max)
                    return path;
                string name = Path.GetFileName(path.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                string tail = "..." + Path.DirectorySeparatorChar + name;
                if (tail.Length >= max)
                    return "..." + name.Substring(Math.Max(0, name.Length - (max - 3)));
                return path.Substring(0, max - tail.Length) + tail;
            }

            public static SHELLICONS DriveTypeToIconEnum(DriveType driveType, bool isReady)
            {
                switch (driveType)
                {
                    case DriveType.Removable: return SHELLICONS.SI_REMOVABLE;
                    case DriveType.Fixed: return SHELLICONS.SI_HDD;
                    case DriveType.Network: return isReady ? SHELLICONS.SI_NETWORKDRIVE : SHELLICONS.SI_NETWORKDRIVE_DISCONNECTED;
                    case DriveType.CDRom: return SHELLICONS.SI_CDROM;
                    case DriveType.Ram: return SHELLICONS.SI_RAMDISK;
                    default: return SHELLICONS.SI_UNKNOWN;
                }
            }

            /// <summary>
            /// The system icon library is not available: a blank icon of the asked size.
            /// </summary>
            public static Icon ExtractShellIcon(SHELLICONS icon, bool large)
            {
                int size = large ? 32 : 16;
                using (var bitmap = new Bitmap(size, size))
                    return Icon.FromHandle(bitmap.GetHicon());
            }

            /// <summary>
            /// The icon associated with the file (the index is not used), or a blank one.
            /// </summary>
            public static Icon ExtractIconFromExe(string file, int index, bool large)
            {
                if (File.Exists(file))
                {
                    Icon icon = Icon.ExtractAssociatedIcon(file);
                    if (icon != null)
                        return icon;
                }
                return ExtractShellIcon(SHELLICONS.SI_UNKNOWN, large);
            }
        }
    }
}
