/*
 * Writes UI debug messages to debug output only when the UI debug setting, read once at class
 * initialization, is on.
 */
using Microsoft.Win32;

namespace AlriTia.Extra
{
    internal class DebugT
    {
        public static bool ShowUIDebugOutput = QuariVia.Assistants.Configuration.Instance.UI_ShowUIDebugOutput;
        public static void WriteLine(string message)
        {
            System.Diagnostics.Debug.WriteLineIf(ShowUIDebugOutput, message);
        }
    }
}
