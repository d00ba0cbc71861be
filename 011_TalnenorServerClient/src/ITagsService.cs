/*
 * Service contract for creating, updating and deleting tags by id, refreshing tag members and
 * checking view rights.
 */
using GardaRia.Web.Services.Client;
using GardaRia.Web.Services;

namespace Talnenor.Server.Client
{
    public interface ITagsService
    {
        long AddTag(long ID, string Name, long Category, string UID, string CommandKey, long Parent);

        bool UpdateTagMembers(long ID, string CommandKey);

        /// <summary>
        /// This overload carries a tag's full state, including parents and children to add and
        /// remove.
        /// </summary>
        bool UpdateTag(long ID, string Name, int IsPublic, bool Followed, string[] Stages, long[] Parents, long[] deletedParents, long[] Children, long[] deletedChildren, string CommandKey, long Parent, string ShadowRootUID);

        bool UpdateTag(long ID, string Name, string CommandKey, long Parent);
        bool DeleteTag(long ID, string CommandKey);

        /// <summary>
        /// The nullable result allows a third answer besides yes and no.
        /// </summary>
        bool? CanView(long ID);
    }
}
