/*
 * Email kinds numbered 1 to 4: three member-change notification subjects and a leave-workspace
 * message.
 */
namespace QuariVia.Presentations
{
    public enum EmailTypesEnum
    {
        NotificationMemberAddedSubject = 1,
        NotificationMembersModifiedSubject = 2,
        NotificationsMembersRemovedSubject = 3,
        LeaveWorkspace = 4
    }
}
