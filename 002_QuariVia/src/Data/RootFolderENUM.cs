/*
 * Root folder kinds; only None, System and Contacts carry Description text, and numbering jumps
 * from 1 to 4.
 */
using System.ComponentModel;

namespace QuariVia.Data
{
    public enum RootFolderENUM
    {
        [Description("none")]
        None = 0,

        [Description("system")]
        System = 1,

        [Description("Contacts")]
        Contacts = 4,

        RootFolderNone = 5,

        custom = 6,

        nonRoot = 7,

        _NoDefinition_ = 8
    }
}
