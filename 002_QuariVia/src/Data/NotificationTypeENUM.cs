/*
 * Notification kinds numbered 1 to 4, each tagged with a two-letter Description code.
 */
using System.ComponentModel;

namespace QuariVia.Data
{
    public enum NotificationTypeENUM
    {
        [Description("CU")]
        ContentUpdate = 1,
        [Description("PU")]
        PeopleUpdate = 2,
        [Description("II")]
        Invitation = 3,
        [Description("NP")]
        NewPost = 4
    }
}
