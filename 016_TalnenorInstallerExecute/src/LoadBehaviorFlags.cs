using System;

namespace GardaRia.Talnenor.Installer.Execute
{
    /// <summary>
    /// Office add-in LoadBehavior bits (HKCU\Software\Microsoft\Office\Outlook\Addins\{ProgID}\LoadBehavior).
    /// </summary>
    [Flags]
    public enum LoadBehaviorFlags
    {
        CONNECTED = 1,
        LOAD_AT_STARTUP = 2,
    }
}
