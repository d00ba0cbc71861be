/*
 * Static helpers that turn element selections into lists, counts, groupings and tag or share-with
 * collections, and that read category, workspace, comment and feed data. A selection is a
 * Dictionary<long, List<long>> that maps an object ID to the item IDs under it.
 * BuildDictionaryFromElements builds one from elements, and the list, count and collect methods
 * walk it back; several of them fetch each element header through Explore.Instance.GenerateHeader.
 * Category data comes from Tagging.Instance on each call, and Data keeps no state of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using AlriTia.Controls.Complex;
using static AlriTia.Extra.More.Generics;
using QuariVia.Data;
using QuariVia.Assistants;
using AlriTia.Proxies;
using System.Collections.ObjectModel;
using Diagnostic;

namespace AlriTia.Extra
{
    public sealed partial class MoreQuameLia
    {
        public sealed class Data {

            /// <summary>
            /// Values run from 0 to 12 in steps of one, and both GetCategories and
            /// GetDefaultCategory match a single value per case, so callers pass one member rather
            /// than a combination.
            /// </summary>
            [Flags]
            public enum CategoriesType
            {
                Custom = 0,
                Tags = 1,
                Groups = 2,
                Workspaces = 3,
                SuggestedTags = 4,
                SuggestedGroups = 5,
                SuggestedWorkspaces = 6,
                ActionTodo = 7,
                ActionRequest = 8,
                AllAction = 9,
                AllSuggested = 10,
                AllNonAction = 11,
                All = 12,
            }
            /// <summary>
            /// Has the same shape as GetCategories, so that method can be passed wherever this
            /// delegate is expected.
            /// </summary>
            public delegate List<CategoryClass> RetreiveCategoriesDelegate(CategoriesType type);
            /// <summary>
            /// Filter strings in the "description|pattern" form that Windows Forms file dialogs
            /// accept.
            /// </summary>
            public const string ImportableFileTypesFilter = "Comma Separated Values(CSV)|*.CSV";
            public const string ExportableFileTypesFilter = "Comma Separated Values(CSV)|*.CSV";


            #region Category Mapping

            public static List<CategoryClass> GetCategories(CategoriesType type)
            {
                List<QuariVia.Data.CategoryClass> items =null;
                // Only the four suggested types, Tags, Workspaces and All load anything; Custom,
                // Groups, the action types and AllNonAction leave items null, and the method then
                // returns null.
                switch (type)
                {
                    case CategoriesType.SuggestedTags:
                    case CategoriesType.SuggestedGroups:
                    case CategoriesType.SuggestedWorkspaces:
                    case CategoriesType.AllSuggested:
                        // Copied into a new list so that the RemoveAll below does not touch the
                        // suggested collection itself.
                        items = new List<QuariVia.Data.CategoryClass>(Tagging.Instance.SuggestedCategories);
                        break;
                    case CategoriesType.Tags:
                        items = Tagging.Instance.GetCategories(true);
                        break;
                    case CategoriesType.Workspaces:
                        items = Tagging.Instance.GetCategories(false);
                        break;
                    case CategoriesType.All:
                        items = Tagging.Instance.GetAllCategories();
                        break;
                }
                if (items != null) {
                    // Drops null entries and any category whose ID is 0 or whose caption is null
                    // or empty.
                    items.RemoveAll(delegate(CategoryClass category) {
                        return ((category != null) && (category.ID != 0) && (!String.IsNullOrEmpty(category.Caption))) ? false : true;
                    });
                }
                return items;
            }

            #endregion

            #region Elements

            public static List<IData> BuildListOfElements(Dictionary<long, List<long>> items)
            {
                // Makes one header per (object ID, item ID) pair in dictionary order and skips
                // pairs whose header is null. Example: {5: [1, 2], 7: [9]} makes three
                // GenerateHeader calls and yields at most three items. A null dictionary or a null
                // item list throws.
                List<IData> list = new List<IData>();

                foreach (KeyValuePair<long, List<long>> pair in items)
                {
                    long objectID = pair.Key;
                    foreach (long id in pair.Value)
                    {
                        IData data = Explore.Instance.GenerateHeader(objectID, id);
                        if(data != null) list.Add(data);
                    }
                }

                return list;
            }

            public static int CountElements(Dictionary<long, List<long>> items) {
                // Returns -1 for a null dictionary, which sets it apart from 0 for an empty one;
                // null item lists count as 0. Example: {5: [1, 2], 7: null} gives 2.
                if (items == null) return -1;

                int numberOfelements = 0;
                foreach (KeyValuePair<long, List<long>> pair in items) {
                    if (pair.Value != null)
                        numberOfelements = numberOfelements + pair.Value.Count;
                }
                return numberOfelements;
            }

            /// <summary>
            /// Map generic elements
            /// </summary> 
            public static List<T> BuildListOfElements<T>(Dictionary<long, List<long>> items, Func<long, long, T> func)
            {
                // Unlike the IData overload, a null dictionary gives an empty list, and whatever
                // func returns is added, null included, so the result has exactly one entry per
                // item ID.
                List<T> list = new List<T>();

                if (items == null) return list;
                foreach (KeyValuePair<long, List<long>> pair in items)
                {
                    long objectID = pair.Key;
                    foreach (long id in pair.Value)
                    {
                        list.Add(func(objectID, id));
                    }
                }

                return list;
            }

            
            public static Dictionary<long, List<long>> BuildDictionaryFromIDs(long objectID, long itemID) {                                
                // Builds a single-entry selection for one element, in the shape the other helpers
                // here take.
                return new Dictionary<long, List<long>> { { objectID, new List<long> { itemID } } }; 
            }

            public static Dictionary<long, List<long>> BuildDictionaryFromElements<T>(params T[] elements) where T : IData {
                // A null array gives an empty dictionary; otherwise the elements are copied into a
                // List and grouped by the List overload.
                if (elements == null) return new Dictionary<long, List<long>>();
                return BuildDictionaryFromElements<T>(new List<T>(elements));
            }

            public static Dictionary<long, List<long>> BuildDictionaryFromElements<T>(ReadOnlyCollection<T> elements) where T : IData {
                if (elements == null) return new Dictionary<long, List<long>>();
                return BuildDictionaryFromElements<T>(new List<T>(elements));
            }

            public static Dictionary<long, List<long>> BuildDictionaryFromElements<T>(List<T> elements) where T : IData
            {
                // Groups each element's CarrierID under its CarrierObjectID and keeps order and
                // duplicates. Example: elements with (CarrierObjectID, CarrierID) of (5, 1), (5,
                // 2) and (7, 3) give {5: [1, 2], 7: [3]}. A null list throws.
                Dictionary<long, List<long>> dictionary = new Dictionary<long, List<long>>();
                List<long> items;
                foreach(T element in elements){
                    if (!dictionary.TryGetValue(element.CarrierObjectID, out items))
                    {
                        dictionary[element.CarrierObjectID] = items = new List<long>();
                    }
                    items.Add(element.CarrierID);
                }
                return dictionary;
            }

            public static Dictionary<CategoryClass, List<T>> BuildElementDictionaryFromElements<T>(List<T> elements) where T : IData
            {
                // categories stores one lookup per CarrierObjectID, so GetCategory runs once per
                // distinct object ID, and all elements sharing that ID land under the same
                // CategoryClass instance.
                Dictionary<long, CategoryClass> categories = new Dictionary<long, CategoryClass>();
                Dictionary<CategoryClass, List<T>> items = new Dictionary<CategoryClass, List<T>>();
                // Shared fallback with ID 0 for object IDs that have no category; every such
                // element ends up in this single group.
                CategoryClass myCategory = new CategoryClass(0, "No Category", true, RootFolderENUM.custom);

                foreach (T element in elements)
                {
                    List<T> list;
                    CategoryClass category;
                    if (!categories.TryGetValue(element.CarrierObjectID, out category))
                    {
                        category = Tagging.Instance.GetCategory(element.CarrierObjectID) ?? myCategory;                        
                        categories[element.CarrierObjectID] = category;
                    }
                    if (!items.TryGetValue(category, out list)) items[category] = list = new List<T>();
                    list.Add(element);
                }
        
                return items;
            }

            #endregion

            #region Tags

            public static Dictionary<CategoryClass, List<ITag>> GetDictionaryOfCategoriesAndTags(bool includeHiddenTags)
            {                
                Dictionary<CategoryClass, List<ITag>> items = new Dictionary<CategoryClass, List<ITag>>();

                // Takes its categories from GetCategories(false), not from GetAllCategories as the
                // generic overload does.
                List<CategoryClass> categoriesToBuild = Tagging.Instance.GetCategories(false);

                foreach (CategoryClass cat in categoriesToBuild)
                {
                    List<ITag> itemBuilder = Tagging.Instance.GetCategoryItems(cat.ID);
                    // ConvertAll with an identity lambda copies the item list, and FindAll drops
                    // hidden tags unless includeHiddenTags is set. Dictionary.Add throws if the
                    // same category appears twice.
                    items.Add(cat, itemBuilder.ConvertAll<ITag>((tag) => tag).FindAll(delegate(ITag tag)
                    {
                        if (tag.Hidden && !includeHiddenTags) return false;
                        return true;
                    }));
                }

                return items;
            }

            public static Dictionary<C,List<T>> GetDictionaryOfCategoriesAndTags<C,T>(bool includeTags, bool includeHiddenTags, bool includeWorkspaces, bool withTodoRequest, bool withFolders,
                Converter<CategoryClass,C> categoryConverter, Converter<ITag,T> tagConverter) 
                where C : CategoryClass
                where T : ITag
            {                
                Dictionary<C, List<T>> items = new Dictionary<C, List<T>>();

                List<CategoryClass> categoriesToBuild = Tagging.Instance.GetAllCategories();                
                
                // Removes the Folders category by ID unless withFolders is true; the removal acts
                // on the list that GetAllCategories returned.
                if (!withFolders)
                    categoriesToBuild.RemoveAll((cat) => (cat.ID == (long)SystemObjects.Folders));                
                

                foreach (CategoryClass cat in categoriesToBuild)
                {
                    List<ITag> itemBuilder = Tagging.Instance.GetCategoryItems(cat.ID);
                    // The keys are the category converter's output, so the converter must give
                    // distinct keys or Add throws.
                    items.Add(categoryConverter(cat), itemBuilder.ConvertAll<T>(tagConverter).FindAll(delegate(T tag)
                    {
                        // A tag passes when it is a workspace and includeWorkspaces is set, or
                        // when it is not a workspace and includeTags is set, and then only if it
                        // is visible or includeHiddenTags is set. Example: a hidden workspace with
                        // includeWorkspaces true and includeHiddenTags false is dropped.
                        if (tag.IsWorkspace || includeTags)
                            if (!tag.IsWorkspace || includeWorkspaces)
                                return (!tag.Hidden || includeHiddenTags);
                        return false;
                    }));
                }

                return items;
            }

            public static Dictionary<CategoryClass, List<ITag>> GetDictionaryOfCategoriesAndGroups()
            {
                Dictionary<CategoryClass, List<ITag>> items = new Dictionary<CategoryClass, List<ITag>>();

                // Lists every item of every category from GetCategories(false), without filtering
                // out hidden or workspace items.
                List<CategoryClass> categoriesToBuild = Tagging.Instance.GetCategories(false);

                foreach (CategoryClass cat in categoriesToBuild)
                {
                    List<ITag> itemBuilder = Tagging.Instance.GetCategoryItems(cat.ID);
                    items.Add(cat, itemBuilder.ConvertAll<ITag>((tag) => tag));
                }

                return items;
            }

            public static Dictionary<CategoryClass, List<ITag>> GetDictionaryOfCategoriesAndWorkspaces()
            {
                Dictionary<CategoryClass, List<ITag>> items = new Dictionary<CategoryClass, List<ITag>>();

                // Built the same way as the groups method: every item of each category from
                // GetCategories(false), unfiltered.
                List<CategoryClass> categoriesToBuild = Tagging.Instance.GetCategories(false);

                foreach (CategoryClass cat in categoriesToBuild)
                {
                    List<ITag> itemBuilder = Tagging.Instance.GetCategoryItems(cat.ID);
                    items.Add(cat, itemBuilder.ConvertAll<ITag>((tag) => tag));
                }

                return items;
            }

            public static List<ITag> CollectElementsUnionOfTags(Dictionary<long, List<long>> elements)
            {
                // Concatenates the tags of every element, so a tag shared by several elements
                // appears once per element, where the Join methods below keep one per tag ID.
                // Example: two elements both tagged A give [A, A].
                List<ITag> list = new List<ITag>();

                foreach (KeyValuePair<long, List<long>> pair in elements)
                {
                    long objectID = pair.Key;
                    foreach (long id in pair.Value)
                    {
                        // The ?. operator skips elements whose header is null.
                        List<ITag> tags = Explore.Instance.GenerateHeader(objectID, id)?.Tags;
                        if (tags != null) list.AddRange(tags);
                    }
                }

                return list;
            }

            public static List<ITag> CollectElementsJoinOfTags(Dictionary<long, List<long>> elements)
            {
                // Uses LinkType 1, which reads tags from the element headers.
                return CollectElementsJoinOfTags(elements, 1);
            }
            public static List<ITag> CollectElementsJoinOfTags(Dictionary<long, List<long>> elements, int LinkType)
            {
                List<ITag> list = new List<ITag>();

                // Any exception goes to Errors.OnError, and the tags gathered so far are returned
                // instead of the exception propagating.
                try {
                    if (elements != null) {
                        foreach (KeyValuePair<long, List<long>> pair in elements) {
                            long objectID = pair.Key;
                            foreach (long id in pair.Value) {
                                List<ITag> tags = null;
                                // LinkType 2 looks tags up by item ID alone through
                                // General.Instance.GetMembersOfTags and ignores the object ID; any
                                // other value reads the tags on the element header.
                                if (LinkType == 2) tags = General.Instance.GetMembersOfTags(id);
                                else {
                                    IData content = Explore.Instance.GenerateHeader(objectID, id);
                                    if (content == null)
                                        continue;
                                    tags = content.Tags;
                                }
                                // Keeps the first tag seen for each ID, and each Exists call scans
                                // the whole list built so far. Example: tag sets {A, B} and {B, C}
                                // give [A, B, C].
                                if (tags != null) tags.ForEach(delegate(ITag tag) {
                                    if (!list.Exists(delegate(ITag item) { return item.ID == tag.ID; }))
                                        list.Add(tag);
                                });
                            }
                        }
                    }
                } catch (Exception exp) { Errors.OnError(null, exp); }

                return list;
            }

            public static List<IShareWith> CollectElementsJoinOfSharedWith(Dictionary<long, List<long>> elements)
            {
                List<IShareWith> list = new List<IShareWith>();

                // Uses the same first-wins de-duplication by ID as CollectElementsJoinOfTags but
                // has no exception handling; a null dictionary gives an empty list.
                if (elements != null) {
                    foreach (KeyValuePair<long, List<long>> pair in elements) {
                        long objectID = pair.Key;
                        foreach (long id in pair.Value) {
                            List<IShareWith> shareWithItems = Explore.Instance.GenerateHeader(objectID, id)?.ShareWith;
                            if (shareWithItems != null) shareWithItems.ForEach(delegate(IShareWith group) {
                                if (!list.Exists(delegate(IShareWith item) { return item.ID == group.ID; }))
                                    list.Add(group);
                            });
                        }
                    }
                }

                return list;
            }

            public static List<T> ExtractSubListByType<T>(System.Collections.ArrayList items) where T : class
            {
                List<T> list = new List<T>();

                if (items != null)
                {
                    foreach (object item in items)
                    {
                        // The as cast skips nulls and items of other types, and keeps the matching
                        // items in their original order.
                        T element = item as T;
                        if (element != null) list.Add(element);
                    }
                }

                return list;
            }
            #endregion

            #region Explore Resources

            public static QuariVia.Data.CategoryClass GetDefaultCategory(CategoriesType type)
            {
                switch (type)
                {                    
                    case CategoriesType.Groups:
                        // Groups and Workspaces map to fixed category IDs that are passed straight
                        // to GetCategory.
                        return Tagging.Instance.GetCategory(3002);
                    case CategoriesType.Workspaces:
                        return Tagging.Instance.GetCategory(3005);
                    // Any type without its own case falls through to MyTags (3000), the same ID
                    // as MetaData.DefaultCategoryID.
                    default:
                    case CategoriesType.Tags:
                    case CategoriesType.SuggestedTags:
                        return Tagging.Instance.GetCategory((long)SystemObjects.MyTags);
                }
            }

            #endregion

            #region Wall

            public static string GenerateWallOpenItemsString(AlriTia.Controls.Complex.NiceTree4 niceTree) {
                // The result starts with ";" and then adds the ID, the caption and ";" for each
                // opened group item whose Tag is IData, with no separator between ID and caption.
                // Example: opened groups with IDs 12 "Work" and 40 "Home" give ";12Work;40Home;";
                // with none opened the result is ";".
                List<NiceVirtualItem> groups = niceTree.ItemCollection;
                System.Text.StringBuilder builder = new System.Text.StringBuilder();
                builder.Append(";");
                foreach (NiceVirtualItem item in groups) {
                    if (item.IsGroup && item.Opened && item.Tag != null)
                    {
                         IData data = item.Tag as IData;
                         if (data != null)
                         {
                             builder.AppendFormat("{0}{1};", data.ID, data.Caption);
                         }
                    }
                }
                return builder.ToString();
            }

            #endregion

            #region Workspace

            public static List<IShareWith> GetWorkspaceMembers(long id)
            {
                // Removes the current user from the workspace's contacts and teams, as judged by
                // UIConfigurationProxy.IsItMe on each ID.
                return Tagging.Instance.GetContactsAndTeamsOf(id).FindAll(delegate(IShareWith contact) {
                    return !UIConfigurationProxy.IsItMe(contact.ID);
                });
            }

            #endregion

            #region Comment

            public static bool IsCommentBelongsToDiscussion(CommentClass comment, IData discussion)
            {

                // True when every ShareWith ID of the discussion also appears in the comment's
                // ShareWith; extra recipients on the comment are allowed. Example: discussion {1,
                // 2} with comment {1, 2, 3} gives true, but with comment {1} gives false. A
                // discussion with no ShareWith entries always gives true.
                foreach (IShareWith share in discussion.ShareWith) {                    
                    if (comment.ShareWith.Exists(delegate(IShareWith item)
                    {
                        return item.ID == share.ID;
                    }) == false)
                        return false;
                }

                return true;
            }

            #endregion 

            #region Feeds

            public static bool HasFollowedWorkspaces()
            {
                // Counts rows in the tags table that are starred and whose Hide and deleted values
                // are each 0 or NULL; one such row is enough for true.
                int count =
                    QuariVia.DataEngine.Instance.TableCount(
                    "tags",
                    "(Hide = 0 OR Hide IS Null) AND (deleted = 0 OR deleted IS NULL) AND (starred = 1)");

                return count > 0;
            }

            #endregion
           
        }
       
    }
}
