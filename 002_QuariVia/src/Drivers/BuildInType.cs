/*
 * Built-in object kinds numbered 1 to 4, each mapped to a short Description code.
 */
using System.ComponentModel;

namespace QuariVia.Drivers
{
    public enum BuildInType
    {
        [Description("engcat")]
        Category = 1,
        [Description("engws")]
        Workspace = 2,
        [Description("engdoc")]
        Document = 3,
        [Description("engusr")]
        User = 4
    }
}
