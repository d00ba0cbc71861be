/*
 * Static pass-through methods that forward tag, category and workspace operations to the shared
 * Tagging.Instance object and hand back its results. Some wrappers unpack arguments first, such as
 * reading the ID off a TagClass or CategoryClass, turning a member list into IDs, or filling
 * trailing parameters with fixed values. The class keeps no state, so every call depends on
 * Tagging.Instance being usable.
 */
using System.Collections.Generic;
using QuariVia.Data;
using QuariVia.Assistants;

namespace AlriTia.Proxies
{
    /// <summary>
    /// contains proxy functions that wrap TaggingAssistant instance methods. the reason for the existance of this class is to remove dependancy on the actual location of TaggingAssistant class (in case we ever 
    /// decide to move it)
    /// </summary>
    public sealed class DataProxy
    {       
        public static CategoryClass CreateTagsCategory(string name,bool isSingleChoice)
        {
            AlriTia.Extra.DebugT.WriteLine("TODO : DataProxy : CreateTagCategory(string) : assistant should return CategoryClass and not just the ID");
            // Two calls are needed because CreateTagCategory yields only the new category's ID,
            // which is then passed to GetCategory to fetch the full object.
            long objectID = Tagging.Instance.CreateTagCategory(name, isSingleChoice);
            return Tagging.Instance.GetCategory(objectID);            
        }
        public static void ModifyTag(TagClass tag, string caption, long objectID, int Public, string description, string keywords, bool hidden, long parentTagID, long redirectID, bool useKeywords)
        {
            // The tag is used twice: its ID selects the record to change and the object itself is
            // passed along, so a null tag throws before the call is made.
            Tagging.Instance.ModifyTag(tag.ID, caption, objectID, Public, description, keywords, hidden, parentTagID, tag, redirectID, useKeywords);
        }
        public static void ModifyWorkspace(TagClass item, string caption, long objectID, string description, List<IShareWith> members, List<ContactClass> Admins, bool isRestricted, int _public)
        {
            // The two trailing arguments are always false and null here, so callers of this
            // wrapper cannot set them.
            Tagging.Instance.ModifyWorkspace(item.ID, caption, objectID, description, members, Admins, isRestricted, _public,false,null);
        }
        public static CategoryClass GetCategory(long objectID)
        {
            return Tagging.Instance.GetCategory(objectID);
        }
        public static TagClass CreateTag(string caption, long objectID, bool isPublic, string description, string keywords)
        {
            return Tagging.Instance.CreateTagObject(caption, objectID, isPublic, description, keywords, null);
        }
        public static TagClass CreateWorkspace(string caption, long objectID)
        {
            return Tagging.Instance.CreateWorkspace(caption, objectID);
        }
        public static TagClass CreateGroup<T>(string caption, string description, List<T> members, bool isRestricted) where T :QuariVia.Data.IData
        {
            return null;
        }
        public static TagClass CreateWorkspace<T>(string caption, long objectID, string description, List<T> members, bool isRestricted, List<long> collaborationToolIDs,int ispublic) where T:IData
        {
            // Members are reduced to their IDs before the call, e.g. members with IDs 4, 7 and 9
            // become the list {4, 7, 9}; a null members list throws here.
            return Tagging.Instance.CreateWorkspaceObject(caption, objectID, description, members.ConvertAll<long>(member => member.ID), isRestricted, ispublic,false,null,collaborationToolIDs);
        }
        public static bool RemoveTag(ITag tag)
        {
            return Tagging.Instance.RemoveTag(tag);
        }
        public static bool RemoveCategory(CategoryClass category)
        {
            return Tagging.Instance.RemoveCategory(category.ID);
        }
    }
}
