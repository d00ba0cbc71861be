/*
 * Translates field names for the people table between the server's Users.Fields constants and the
 * client's column names. The two methods hold the same 18 pairs in opposite directions, so a new
 * field needs a branch in both. Matching ignores case, unknown names return an empty string, and
 * null or empty input throws ArgumentNullException. One shared object is exposed through Instance.
 */
using System;
using Talnenor.Server.API;
using Talnenor.Server.API.Tables;

namespace Talnenor.Server.Client.Helpers
{
    /// <summary>
    /// Sealed, with a private constructor, so Instance is the only object of this type.
    /// </summary>
    public sealed class UsersFieldMapping : FieldMapping
    {
        private UsersFieldMapping() { }

        #region FieldMapping Members

        /// <summary>
        /// Constant table name reported for this mapping.
        /// </summary>
        public override string Table
        {
            get { return "people"; }
        }

        ~UsersFieldMapping()
        {
        }

        /// <summary>
        /// Most client names are the lowercased member name, but FullName maps to "name", Hidden to
        /// "hide", Followers to "following" and CreatorID to "creator".
        /// </summary>
        public override string ServerToClient(string Field)
        {
            // Empty input is rejected with ArgumentNullException as well as null.
            if (String.IsNullOrEmpty(Field))
                throw new ArgumentNullException("Field");
            // The first case-insensitive match wins, so Users.Fields.FullName in any casing
            // returns "name".
            if (String.Compare(Field, Users.Fields.Followers, true) == 0)
                return "following";
            else if (String.Compare(Field, Users.Fields.CreateDate, true) == 0)
                return "crdate";
            else if (String.Compare(Field, Users.Fields.Details, true) == 0)
                return "details";
            else if (String.Compare(Field, Users.Fields.Hidden, true) == 0)
                return "hide";
            else if (String.Compare(Field, Users.Fields.Address, true) == 0)
                return "address";
            else if (String.Compare(Field, Users.Fields.Email, true) == 0)
                return "email";
            else if (String.Compare(Field, Users.Fields.Fax, true) == 0)
                return "fax";
            else if (String.Compare(Field, Users.Fields.FirstName, true) == 0)
                return "firstname";
            else if (String.Compare(Field, Users.Fields.FullName, true) == 0)
                return "name";
            else if (String.Compare(Field, Users.Fields.HomePhone, true) == 0)
                return "homephone";
            else if (String.Compare(Field, Users.Fields.IM, true) == 0)
                return "im";
            else if (String.Compare(Field, Users.Fields.LastName, true) == 0)
                return "lastname";
            else if (String.Compare(Field, Users.Fields.Title, true) == 0)
                return "title";
            else if (String.Compare(Field, Users.Fields.WorkPhone, true) == 0)
                return "workphone";
            else if (String.Compare(Field, Users.Fields.ID, true) == 0)
                return "id";
            else if (String.Compare(Field, Users.Fields.Company, true) == 0)
                return "company";
            else if (String.Compare(Field, Users.Fields.CreatorID, true) == 0)
                return "creator";
            else if (String.Compare(Field, Users.Fields.Team, true) == 0)
                return "team";
            // An unmapped server field returns an empty string instead of throwing.
            return "";
        }

        /// <summary>
        /// Reverse lookup: "NAME" returns Users.Fields.FullName and "Hide" returns
        /// Users.Fields.Hidden. Each client name appears once, so the branch order changes only the
        /// number of comparisons, not the result.
        /// </summary>
        public override string ClientToServer(string Field)
        {
            if (String.IsNullOrEmpty(Field))
                throw new ArgumentNullException("Field");
            if (String.Compare(Field, "crdate", true) == 0)
                return Users.Fields.CreateDate;
            else if (String.Compare(Field, "details", true) == 0)
                return Users.Fields.Details;
            else if (String.Compare(Field, "hide", true) == 0)
                return Users.Fields.Hidden;
            else if (String.Compare(Field, "address", true) == 0)
                return Users.Fields.Address;
            else if (String.Compare(Field, "email", true) == 0)
                return Users.Fields.Email;
            else if (String.Compare(Field, "fax", true) == 0)
                return Users.Fields.Fax;
            else if (String.Compare(Field, "firstname", true) == 0)
                return Users.Fields.FirstName;
            else if (String.Compare(Field, "name", true) == 0)
                return Users.Fields.FullName;
            else if (String.Compare(Field, "homephone", true) == 0)
                return Users.Fields.HomePhone;
            else if (String.Compare(Field, "im", true) == 0)
                return Users.Fields.IM;
            else if (String.Compare(Field, "lastname", true) == 0)
                return Users.Fields.LastName;
            else if (String.Compare(Field, "title", true) == 0)
                return Users.Fields.Title;
            else if (String.Compare(Field, "workphone", true) == 0)
                return Users.Fields.WorkPhone;
            else if (String.Compare(Field, "id", true) == 0)
                return Users.Fields.ID;
            else if (String.Compare(Field, "following", true) == 0)
                return Users.Fields.Followers;
            else if (String.Compare(Field, "company", true) == 0)
                return Users.Fields.Company;
            else if (String.Compare(Field, "team", true) == 0)
                return Users.Fields.Team;
            else if (String.Compare(Field, "creator", true) == 0)
                return Users.Fields.CreatorID;
            // An unknown client name falls through to an empty string.
            return "";
        }

        #endregion

        /// <summary>
        /// Created once at type initialisation; the class keeps no per-instance data.
        /// </summary>
        public static readonly UsersFieldMapping Instance = new UsersFieldMapping();
    }
}
