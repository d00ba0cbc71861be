/*
 * Driver identifiers held as long values, each paired with a lowercase Description name.
 */
using System.ComponentModel;

namespace QuariVia.Drivers
{
    /// <summary>
    /// Drivers Enum
    /// </summary>
    public enum DriversEnums : long
    {
        [Description("windowsfolders")]
        WindowsFolders = 998L,

        [Description("teamimperaboxfolders")]
        TeamImperaBoxFolders = 1009L
    }

}
