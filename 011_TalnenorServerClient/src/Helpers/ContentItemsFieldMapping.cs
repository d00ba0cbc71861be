/*
 * Translates field names for the contentitems table between the server's ContentItems.Fields
 * constants and the client's lowercase column names. ServerToClient and ClientToServer cover the
 * same 30 pairs, each the inverse of the other, so adding a field means adding a branch to both.
 * Both compare without regard to case, return an empty string for a name they do not know, and
 * throw ArgumentNullException for null or empty input. The private constructor and static Instance
 * field leave a single shared object for every lookup.
 */
using System;
using Talnenor.Server.API;
using Talnenor.Server.API.Tables;

namespace Talnenor.Server.Client.Helpers
{
    /// <summary>
    /// Sealed, with a private constructor, so callers always go through Instance.
    /// </summary>
    public sealed class ContentItemsFieldMapping : FieldMapping
    {
        private ContentItemsFieldMapping() { }

        #region FieldMapping Members

        /// <summary>
        /// Fixed table name, the same literal on every call.
        /// </summary>
        public override string Table
        {
            get { return "contentitems"; }
        }

        ~ContentItemsFieldMapping()
        {
        }

        /// <summary>
        /// Most pairs only lowercase the member name, but several rename it: Subject becomes
        /// "caption", Recipients "to", Followers "following", ShadowWorkspace "shadowof" and
        /// FeedWorkspace "originitemid".
        /// </summary>
        public override string ServerToClient(string Field)
        {
            // An empty string throws ArgumentNullException just as null does, so "" cannot be used
            // to mean "no field".
            if (String.IsNullOrEmpty(Field))
                throw new ArgumentNullException("Field");
            // Branches are tried in order and the first case-insensitive match wins. Lookup cost
            // grows with position: ContentItems.Fields.CC is the 25th branch, so reaching it takes
            // 24 non-matching comparisons before "cc" is returned.
            if (String.Compare(Field, ContentItems.Fields.CreateDate, true) == 0)
                return "crdate";
            else if (String.Compare(Field, ContentItems.Fields.UID, true) == 0)
                return "uid";
            else if (String.Compare(Field, ContentItems.Fields.GroupKey, true) == 0)
                return "groupkey";
            else if (String.Compare(Field, ContentItems.Fields.RootUID, true) == 0)
                return "rootuid";
            else if (String.Compare(Field, ContentItems.Fields.ID, true) == 0)
                return "id";
            else if (String.Compare(Field, ContentItems.Fields.IsCompleted, true) == 0)
                return "completed";
            else if (String.Compare(Field, ContentItems.Fields.IsRequested, true) == 0)
                return "requested";
            else if (String.Compare(Field, ContentItems.Fields.SenderID, true) == 0)
                return "sender";
            else if (String.Compare(Field, ContentItems.Fields.ObjectID, true) == 0)
                return "objectid";
            else if (String.Compare(Field, ContentItems.Fields.CreatorID, true) == 0)
                return "creator";
            else if (String.Compare(Field, ContentItems.Fields.ThreadID, true) == 0)
                return "threadid";
            else if (String.Compare(Field, ContentItems.Fields.Subject, true) == 0)
                return "caption";
            else if (String.Compare(Field, ContentItems.Fields.Details, true) == 0)
                return "details";
            else if (String.Compare(Field, ContentItems.Fields.ReceiveDate, true) == 0)
                return "recieved";
            else if (String.Compare(Field, ContentItems.Fields.Followers, true) == 0)
                return "following";
            else if (String.Compare(Field, ContentItems.Fields.ShadowWorkspace, true) == 0)
                return "shadowof";
            else if (String.Compare(Field, ContentItems.Fields.ToDoWorkspace, true) == 0)
                return "todoworkspace";
            else if (String.Compare(Field, ContentItems.Fields.RequestWorkspace, true) == 0)
                return "requestworkspace";
            else if (String.Compare(Field, ContentItems.Fields.Stage, true) == 0)
                return "stage";
            else if (String.Compare(Field, ContentItems.Fields.DueDate, true) == 0)
                return "duedate";
            else if (String.Compare(Field, ContentItems.Fields.IsConfidential, true) == 0)
                return "confidential";
            else if (String.Compare(Field, ContentItems.Fields.Recipients, true) == 0)
                return "to";
            else if (String.Compare(Field, ContentItems.Fields.RequestorID, true) == 0)
                return "requestor";
            else if (String.Compare(Field, ContentItems.Fields.CloneID, true) == 0)
                return "cloneid";
            else if (String.Compare(Field, ContentItems.Fields.CC, true) == 0)
                return "cc";
            else if (String.Compare(Field, ContentItems.Fields.StartDate, true) == 0)
                return "startdate";
            else if (String.Compare(Field, ContentItems.Fields.EndDate, true) == 0)
                return "enddate";
            else if (String.Compare(Field, ContentItems.Fields.FeedWorkspace, true) == 0)
                return "originitemid";
            else if (String.Compare(Field, ContentItems.Fields.IsEmail, true) == 0)
                return "isemail";
            else if (String.Compare(Field, ContentItems.Fields.Discuss, true) == 0)
                return "discuss";            
            // With no match the method returns an empty string rather than throwing, so a caller
            // sees "" for any server field not listed above.
            return "";    
        }

        /// <summary>
        /// Inverse of ServerToClient. The branch order differs, but every one of the 30 client
        /// names appears exactly once, so the order affects only the number of comparisons, never
        /// the result.
        /// </summary>
        public override string ClientToServer(string Field)
        {
            // Same guard as ServerToClient: null and "" both throw.
            if (String.IsNullOrEmpty(Field))
                throw new ArgumentNullException("Field");
            // Comparison ignores case under the current culture, so "TO" and "to" both return
            // ContentItems.Fields.Recipients, and "Caption" returns ContentItems.Fields.Subject.
            if (String.Compare(Field, "crdate", true) == 0)
                return ContentItems.Fields.CreateDate;
            else if (String.Compare(Field, "following", true) == 0)
                return ContentItems.Fields.Followers;
            else if (String.Compare(Field, "startdate", true) == 0)
                return ContentItems.Fields.StartDate;
            else if (String.Compare(Field, "enddate", true) == 0)
                return ContentItems.Fields.EndDate;
            else if (String.Compare(Field, "uid", true) == 0)
                return ContentItems.Fields.UID;
            else if (String.Compare(Field, "rootuid", true) == 0)
                return ContentItems.Fields.RootUID;
            else if (String.Compare(Field, "groupkey", true) == 0)
                return ContentItems.Fields.GroupKey;
            else if (String.Compare(Field, "id", true) == 0)
                return ContentItems.Fields.ID;
            else if (String.Compare(Field, "completed", true) == 0)
                return ContentItems.Fields.IsCompleted;
            else if (String.Compare(Field, "requested", true) == 0)
                return ContentItems.Fields.IsRequested;
            else if (String.Compare(Field, "sender", true) == 0)
                return ContentItems.Fields.SenderID;
            else if (String.Compare(Field, "objectid", true) == 0)
                return ContentItems.Fields.ObjectID;
            else if (String.Compare(Field, "creator", true) == 0)
                return ContentItems.Fields.CreatorID;
            else if (String.Compare(Field, "threadid", true) == 0)
                return ContentItems.Fields.ThreadID;
            else if (String.Compare(Field, "caption", true) == 0)
                return ContentItems.Fields.Subject;
            else if (String.Compare(Field, "details", true) == 0)
                return ContentItems.Fields.Details;
            else if (String.Compare(Field, "recieved", true) == 0)
                return ContentItems.Fields.ReceiveDate;
            else if (String.Compare(Field, "shadowof", true) == 0)
                return ContentItems.Fields.ShadowWorkspace;
            else if (String.Compare(Field, "todoworkspace", true) == 0)
                return ContentItems.Fields.ToDoWorkspace;
            else if (String.Compare(Field, "requestworkspace", true) == 0)
                return ContentItems.Fields.RequestWorkspace;
            else if (String.Compare(Field, "stage", true) == 0)
                return ContentItems.Fields.Stage;
            else if (String.Compare(Field, "duedate", true) == 0)
                return ContentItems.Fields.DueDate;
            else if (String.Compare(Field, "confidential", true) == 0)
                return ContentItems.Fields.IsConfidential;
            else if (String.Compare(Field, "to", true) == 0)
                return ContentItems.Fields.Recipients;
            else if (String.Compare(Field, "requestor", true) == 0)
                return ContentItems.Fields.RequestorID;
            else if (String.Compare(Field, "cloneid", true) == 0)
                return ContentItems.Fields.CloneID;
            else if (String.Compare(Field, "cc", true) == 0)
                return ContentItems.Fields.CC;
            else if (String.Compare(Field, "originitemid", true) == 0)
                return ContentItems.Fields.FeedWorkspace;
            else if (String.Compare(Field, "isemail", true) == 0)
                return ContentItems.Fields.IsEmail;
            else if (String.Compare(Field, "discuss", true) == 0)
                return ContentItems.Fields.Discuss;
            // An unknown client name falls through to an empty string instead of an exception.
            return "";
        }

        #endregion

        /// <summary>
        /// Created once at type initialisation; the mapping holds no mutable state, so this one
        /// object serves every caller.
        /// </summary>
        public static readonly ContentItemsFieldMapping Instance = new ContentItemsFieldMapping();
    }
}
