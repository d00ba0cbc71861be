using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using Talnenor.Server.API;
using Talnenor.Server.Client.Helpers;

namespace Talnenor.Server.Client
{
    /// <summary>
    /// Search ranges (in months) used when looking for clones of a content item.
    /// </summary>
    internal enum ConnectionTypes : byte
    {
        /// <summary>
        /// A connection between stations: copies arrive within about a month of each other.
        /// </summary>
        Connection = 1,
    }

    /// <summary>
    /// The clone finder's queries for the local SQLite store (tables contentitems and documents).
    /// </summary>
    internal sealed class ContentItemClonesFinderConfiguration : BaseContentItemClonesFinderConfiguration
    {
        public static readonly ContentItemClonesFinderConfiguration Instance = new ContentItemClonesFinderConfiguration();

        private ContentItemClonesFinderConfiguration() { }

        private const string Live = "([deleted] IS NULL OR [deleted] = 0)";

        public override DbCommand CreateCommand(DbConnection Connection, string CommandText) { return SqlHelper.CreateCommand(CommandText); }
        public override DbParameter AddParameter(DbCommand Command, string Name, DbType Type, int? Size = null) { return SqlHelper.AddParameter(Command, Name, Type, Size); }
        public override DbDataReader ExecuteReader(DbCommand Command, Dictionary<string, object> Inputs) { return SqlHelper.ExecuteReader(Command, Inputs); }
        public override T ExecuteScalar<T>(DbCommand Command, Dictionary<string, object> Inputs, bool Nullable) { return SqlHelper.ExecuteScalar<T>(Command, Inputs, Nullable); }
        public override void ExecuteNonQuery(DbCommand Command, Dictionary<string, object> Inputs) { SqlHelper.ExecuteNonQuery(Command, Inputs); }

        public override string field_id => "id";
        public override string field_recieved => "recieved";
        public override string field_crdate => "crdate";
        public override string field_sender => "sender";
        public override string field_cloneid => "cloneid";
        public override string field_cc => "cc";
        public override string field_to => "to";
        public override string field_creator => "creator";
        public override string field_objectid => "objectid";
        public override string field_caption => "caption";
        public override string field_details => "details";
        public override string field_startdate => "startdate";
        public override string field_enddate => "enddate";
        public override string field_duedate => "duedate";
        public override string field_name => "name";
        public override string field_extension => "extension";

        public override string ReadCommandText1 => "SELECT [recieved], [crdate], [caption], [objectid], [creator], [to], [cc], [cloneid], [sender] FROM [contentitems] WHERE [id] = {0} LIMIT 1";
        public override string ReadCommandText2 => "SELECT [details], [startdate], [enddate], [duedate] FROM [contentitems] WHERE [id] = {0} LIMIT 1";
        public override string GetAttachmentsCommandText => "SELECT [name], [extension] FROM [documents] WHERE [parentid] = {0} AND " + Live;
        public override string FindSameCommandText => "SELECT [id], [to], [cc], [recieved], [crdate] FROM [contentitems] WHERE NOT [id] = @ID AND [objectid] {0} AND [sender] = @From AND [caption] = @Subject AND " + Live;
        public override string FindSameEmailCommandText => "SELECT [id], [details] FROM [contentitems] WHERE [id] IN ({0})";
        public override string FindSameTaskCommandText => "SELECT [id], [duedate], [enddate] FROM [contentitems] WHERE [id] IN ({0})";
        public override string FindSameMeetingCommandText => "SELECT [id], [duedate], [startdate], [enddate] FROM [contentitems] WHERE [id] IN ({0})";
        public override string ExistsCommandText => "SELECT [id] FROM [contentitems] WHERE [id] = {0} AND " + Live + " LIMIT 1";
        public override string UpdateCloneCommandText => "UPDATE [contentitems] SET [cloneid] = {1} WHERE [id] = {0}";
        public override string ResetCloneCommandText => "UPDATE [contentitems] SET [cloneid] = NULL WHERE [cloneid] = {0}";
        public override string[] PrepareCommandText => null;
    }

    /// <summary>
    /// Finds the local content item another one is a copy of (same sender, subject, recipients and
    /// attachments), for the local user.
    /// </summary>
    internal sealed class ContentItemClonesFinder : BaseContentItemClonesFinder
    {
        public static readonly ContentItemClonesFinder Instance = new ContentItemClonesFinder();

        private ContentItemClonesFinder() : base(ContentItemClonesFinderConfiguration.Instance) { }

        public long Find(long ID, byte RangeInMonths)
        {
            try
            {
                return base.Find(General.Connection, General.LocalUserID, ID, RangeInMonths);
            }
            catch (Exception ex)
            {
                Diagnostic.Errors.OnError(this, ex);
            }
            return 0;
        }
    }
}
