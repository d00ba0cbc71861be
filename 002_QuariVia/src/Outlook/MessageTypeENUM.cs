/*
 * Outlook message kinds numbered 0 to 10, each with a short Description marker.
 */
using System.ComponentModel;

namespace QuariVia.Outlook
{
    public enum MessageTypeENUM
    {
        [Description("Ø")]
        RegularMessage = 0,
        
        [Description("N")]
        PublicTagAdded = 1,
        
        [Description("NG")]
        GroupNotificationNew = 2,
        
        [Description("M")]
        GroupNotificationModification = 3,


        [Description("U")]
        PublicTagRemoved = 4,

        /// <summary>
        /// Values 5 through 9 all carry this same Description, so looking up a value from its
        /// Description text cannot tell these kinds apart.
        /// </summary>
        [Description("ΙΙ")]
        DiscussedDocument = 5,

        [Description("ΙΙ")]
        DiscussedLink = 6,

        [Description("ΙΙ")]
        DiscussedAttachedItem = 7,

        [Description("ΙΙ")]
        DiscussedMeeting = 8,

        [Description("ΙΙ")]
        DiscussedTask = 9,

        [Description("F")]
        FollowUpUpdate = 10
    }
    
}
