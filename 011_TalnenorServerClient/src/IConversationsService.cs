/*
 * Contract for refreshing one conversation by id, optionally with comments and attachments.
 */
namespace Talnenor.Server.Client
{
    public interface IConversationsService
    {
        long UpdateConversation(long ID, bool updateComments, bool updateAttachments, bool Force, string CommandKey);
    }
}
