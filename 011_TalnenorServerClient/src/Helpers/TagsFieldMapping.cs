/*
 * Translates field names for the tags table between the server's Tags.Fields constants and the
 * client's column names. ServerToClient and ClientToServer list the same 26 pairs in opposite
 * directions, so adding a field needs a branch in each. Matching ignores case, an unmatched name
 * gives an empty string, and null or empty input throws ArgumentNullException. The private
 * constructor leaves the static Instance as the only object.
 */
using System;
using Talnenor.Server.API;
using Talnenor.Server.API.Tables;

namespace Talnenor.Server.Client.Helpers
{
    /// <summary>
    /// Sealed singleton; all access goes through the static Instance field.
    /// </summary>
    public sealed class TagsFieldMapping : FieldMapping
    {
        private TagsFieldMapping() { }

        #region FieldMapping Members

        /// <summary>
        /// Constant table name reported for this mapping.
        /// </summary>
        public override string Table
        {
            get { return "tags"; }
        }

        ~TagsFieldMapping()
        {
        }

        /// <summary>
        /// Several pairs rename rather than just lowercase: Name becomes "caption", Completed
        /// becomes "hide", Category becomes "objectid", Parent becomes "selfparent" and Followers
        /// becomes "following".
        /// </summary>
        public override string ServerToClient(string Field)
        {
            // Both null and "" are rejected with ArgumentNullException.
            if (String.IsNullOrEmpty(Field))
                throw new ArgumentNullException("Field");
            // The first case-insensitive match in this chain wins. For example, Tags.Fields.Parent
            // in any casing returns "selfparent", and Tags.Fields.SP_Url, the last branch, returns
            // "sp_url" only after 25 earlier comparisons fail.
            if (String.Compare(Field, Tags.Fields.CreateDate, true) == 0)
                return "crdate";
            else if (String.Compare(Field, Tags.Fields.Details, true) == 0)
                return "details";
            else if (String.Compare(Field, Tags.Fields.Completed, true) == 0)
                return "hide";
            else if (String.Compare(Field, Tags.Fields.Name, true) == 0)
                return "caption";
            else if (String.Compare(Field, Tags.Fields.Category, true) == 0)
                return "objectid";
            else if (String.Compare(Field, Tags.Fields.CreatorID, true) == 0)
                return "creator";
            else if (String.Compare(Field, Tags.Fields.RelateTo, true) == 0)
                return "relate_to";
            else if (String.Compare(Field, Tags.Fields.IsPublic, true) == 0)
                return "ispublic";
            else if (String.Compare(Field, Tags.Fields.IsWorkspace, true) == 0)
                return "isworkspace";
            else if (String.Compare(Field, Tags.Fields.IsRestricted, true) == 0)
                return "isrestricted";
            else if (String.Compare(Field, Tags.Fields.UseKeywords, true) == 0)
                return "usekeywords";
            else if (String.Compare(Field, Tags.Fields.Keywords, true) == 0)
                return "keywords";
            else if (String.Compare(Field, Tags.Fields.ID, true) == 0)
                return "id";
            else if (String.Compare(Field, Tags.Fields.StakeHolder, true) == 0)
                return "stakeholder";
            else if (String.Compare(Field, Tags.Fields.Stage, true) == 0)
                return "stage";
            else if (String.Compare(Field, Tags.Fields.ExtID, true) == 0)
                return "extid";
            else if (String.Compare(Field, Tags.Fields.DueDate, true) == 0)
                return "duedate";
            else if (String.Compare(Field, Tags.Fields.Values, true) == 0)
                return "values";
            else if (String.Compare(Field, Tags.Fields.LastUsed, true) == 0)
                return "lastused";
            else if (String.Compare(Field, Tags.Fields.Followers, true) == 0)
                return "following";
            else if (String.Compare(Field, Tags.Fields.Stages, true) == 0)
                return "stages";
            else if (String.Compare(Field, Tags.Fields.UID, true) == 0)
                return "uid";
            else if (String.Compare(Field, Tags.Fields.ShadowRootID, true) == 0)
                return "shadowrootid";
            else if (String.Compare(Field, Tags.Fields.Parent, true) == 0)
                return "selfparent";
            else if (String.Compare(Field, Tags.Fields.UniqueID, true) == 0)
                return "uniqueid";
            else if (String.Compare(Field, Tags.Fields.SP_Url, true) == 0)
                return "sp_url";
            // A server name with no branch yields an empty string rather than an exception.
            return "";
        }

        /// <summary>
        /// Reverse of ServerToClient. For example, "HIDE" returns Tags.Fields.Completed, "caption"
        /// returns Tags.Fields.Name and "objectid" returns Tags.Fields.Category.
        /// </summary>
        public override string ClientToServer(string Field)
        {
            if (String.IsNullOrEmpty(Field))
                throw new ArgumentNullException("Field");
            // The order differs from ServerToClient, but each of the 26 client names appears once,
            // so reordering changes only how many comparisons run, not which constant comes back.
            if (String.Compare(Field, "crdate", true) == 0)
                return Tags.Fields.CreateDate;
            else if (String.Compare(Field, "selfparent", true) == 0)
                return Tags.Fields.Parent;
            else if (String.Compare(Field, "details", true) == 0)
                return Tags.Fields.Details;
            else if (String.Compare(Field, "following", true) == 0)
                return Tags.Fields.Followers;
            else if (String.Compare(Field, "hide", true) == 0)
                return Tags.Fields.Completed;
            else if (String.Compare(Field, "caption", true) == 0)
                return Tags.Fields.Name;
            else if (String.Compare(Field, "id", true) == 0)
                return Tags.Fields.ID;
            else if (String.Compare(Field, "objectid", true) == 0)
                return Tags.Fields.Category;
            else if (String.Compare(Field, "ispublic", true) == 0)
                return Tags.Fields.IsPublic;
            else if (String.Compare(Field, "creator", true) == 0)
                return Tags.Fields.CreatorID;
            else if (String.Compare(Field, "relate_to", true) == 0)
                return Tags.Fields.RelateTo;
            else if (String.Compare(Field, "isrestricted", true) == 0)
                return Tags.Fields.IsRestricted;
            else if (String.Compare(Field, "isworkspace", true) == 0)
                return Tags.Fields.IsWorkspace;
            else if (String.Compare(Field, "usekeywords", true) == 0)
                return Tags.Fields.UseKeywords;
            else if (String.Compare(Field, "keywords", true) == 0)
                return Tags.Fields.Keywords;
            else if (String.Compare(Field, "stakeholder", true) == 0)
                return Tags.Fields.StakeHolder;
            else if (String.Compare(Field, "stage", true) == 0)
                return Tags.Fields.Stage;
            else if (String.Compare(Field, "extid", true) == 0)
                return Tags.Fields.ExtID;
            else if (String.Compare(Field, "values", true) == 0)
                return Tags.Fields.Values;
            else if (String.Compare(Field, "duedate", true) == 0)
                return Tags.Fields.DueDate;
            else if (String.Compare(Field, "lastused", true) == 0)
                return Tags.Fields.LastUsed;
            else if (String.Compare(Field, "stages", true) == 0)
                return Tags.Fields.Stages;
            else if (String.Compare(Field, "uid", true) == 0)
                return Tags.Fields.UID;
            else if (String.Compare(Field, "shadowrootid", true) == 0)
                return Tags.Fields.ShadowRootID;
            else if (String.Compare(Field, "uniqueid", true) == 0)
                return Tags.Fields.UniqueID;
            else if (String.Compare(Field, "sp_url", true) == 0)
                return Tags.Fields.SP_Url;
            // An unknown client name falls through to an empty string.
            return "";
        }

        #endregion

        /// <summary>
        /// Built once when the type initialises and shared by every caller.
        /// </summary>
        public static readonly TagsFieldMapping Instance = new TagsFieldMapping();
    }
}
