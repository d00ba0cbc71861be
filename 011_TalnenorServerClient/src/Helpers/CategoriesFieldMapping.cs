/*
 * Translates field names for the tagstypes table in both directions, between server names matched
 * against Categories.Fields constants and lowercase client column names. One shared object,
 * reached through Instance, serves every lookup. Both methods compare without regard to case,
 * return an empty string when nothing matches, and throw on null or empty input. ClientToServer
 * accepts the same 16 client names that ServerToClient can produce, so a new field needs a branch
 * in each method.
 */
using System;
using Talnenor.Server.API;
using Talnenor.Server.API.Tables;

namespace Talnenor.Server.Client.Helpers
{
    public sealed class CategoriesFieldMapping : FieldMapping
    {
        /// <summary>
        /// Private, so the static Instance field is the only object this class creates.
        /// </summary>
        private CategoriesFieldMapping() { }

        #region FieldMapping Members

        /// <summary>
        /// Constant table name that this mapping reports on every call.
        /// </summary>
        public override string Table
        {
            get { return "tagstypes"; }
        }

        ~CategoriesFieldMapping()
        {
        }

        /// <summary>
        /// Walks the if-chain top to bottom and returns the client name for the first
        /// Categories.Fields constant that matches. For example, Categories.Fields.Team in any
        /// letter case yields "teamid", and Details yields "description".
        /// </summary>
        public override string ServerToClient(string Field)
        {
            // An empty string is rejected with ArgumentNullException as well, not only null.
            if (String.IsNullOrEmpty(Field))
                throw new ArgumentNullException("Field");
            // String.Compare with ignoreCase true uses the current culture, so the casing of Field
            // never decides which branch is taken.
            if (String.Compare(Field, Categories.Fields.Name, true) == 0)
                return "name";
            else if (String.Compare(Field, Categories.Fields.CreateDate, true) == 0)
                return "crdate";
            else if (String.Compare(Field, Categories.Fields.ID, true) == 0)
                return "id";
            else if (String.Compare(Field, Categories.Fields.IsSingle, true) == 0)
                return "singlechoice";
            else if (String.Compare(Field, Categories.Fields.IsPublic, true) == 0)
                return "ispublic";
            else if (String.Compare(Field, Categories.Fields.CreatorID, true) == 0)
                return "creator";
            else if (String.Compare(Field, Categories.Fields.ExtID, true) == 0)
                return "extid";
            else if (String.Compare(Field, Categories.Fields.ExtCID, true) == 0)
                return "extcid";
            else if (String.Compare(Field, Categories.Fields.AddPrefix, true) == 0)
                return "addprefix";
            else if (String.Compare(Field, Categories.Fields.Details, true) == 0)
                return "description";
            else if (String.Compare(Field, Categories.Fields.Planner, true) == 0)
                return "plannerid";
            else if (String.Compare(Field, Categories.Fields.Prefix, true) == 0)
                return "prefix";
            else if (String.Compare(Field, Categories.Fields.Setting, true) == 0)
                return "setting";
            else if (String.Compare(Field, Categories.Fields.Stages, true) == 0)
                return "stages";
            else if (String.Compare(Field, Categories.Fields.Team, true) == 0)
                return "teamid";
            else if (String.Compare(Field, Categories.Fields.Company, true) == 0)
                return "company";
            // A server name with no branch falls through to an empty string instead of an
            // exception, so callers get "" back for an unmapped field.
            return "";
        }

        /// <summary>
        /// Reverse lookup from client column name to server field name. Names such as
        /// "singlechoice", "plannerid" and "teamid" differ from the server members IsSingle,
        /// Planner and Team, so a simple case change cannot stand in for this table.
        /// </summary>
        public override string ClientToServer(string Field)
        {
            if (String.IsNullOrEmpty(Field))
                throw new ArgumentNullException("Field");
            // The branch order differs from ServerToClient, but each client name appears once, so
            // the order changes only how many comparisons run, not the result.
            if (String.Compare(Field, "name", true) == 0)
                return Tags.Fields.Name;
            else if (String.Compare(Field, "id", true) == 0)
                return Tags.Fields.ID;
            else if (String.Compare(Field, "singlechoice", true) == 0)
                return Categories.Fields.IsSingle;
            else if (String.Compare(Field, "crdate", true) == 0)
                return Tags.Fields.CreateDate;
            else if (String.Compare(Field, "ispublic", true) == 0)
                return Categories.Fields.IsPublic;
            else if (String.Compare(Field, "creator", true) == 0)
                return Categories.Fields.CreatorID;
            else if (String.Compare(Field, "extid", true) == 0)
                return Categories.Fields.ExtID;
            else if (String.Compare(Field, "extcid", true) == 0)
                return Categories.Fields.ExtCID;
            else if (String.Compare(Field, "addprefix", true) == 0)
                return Categories.Fields.AddPrefix;
            else if (String.Compare(Field, "description", true) == 0)
                return Categories.Fields.Details;
            else if (String.Compare(Field, "plannerid", true) == 0)
                return Categories.Fields.Planner;
            else if (String.Compare(Field, "prefix", true) == 0)
                return Categories.Fields.Prefix;
            else if (String.Compare(Field, "setting", true) == 0)
                return Categories.Fields.Setting;
            else if (String.Compare(Field, "stages", true) == 0)
                return Categories.Fields.Stages;
            else if (String.Compare(Field, "teamid", true) == 0)
                return Categories.Fields.Team;
            else if (String.Compare(Field, "company", true) == 0)
                return Categories.Fields.Company;
            // An unrecognised client name yields an empty string, the same fallback as
            // ServerToClient.
            return "";
        }

        #endregion

        /// <summary>
        /// Built once when the type initialises and shared afterwards; the class keeps no
        /// per-instance data.
        /// </summary>
        public static readonly CategoriesFieldMapping Instance = new CategoriesFieldMapping();
    }
}
