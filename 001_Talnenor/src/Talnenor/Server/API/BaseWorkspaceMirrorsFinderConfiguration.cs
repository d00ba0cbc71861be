/*
 * An abstract base that a concrete subclass fills in with string settings, a set of command texts
 * and ADO.NET helpers for building and running commands against a DbConnection. The string
 * properties and command texts are all abstract, so each subclass decides their content. The
 * execution helpers come in pairs: an abstract form taking an Inputs dictionary, and a concrete
 * overload without it that forwards null as Inputs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Talnenor.Server.API
{
    public abstract class BaseWorkspaceMirrorsFinderConfiguration
    {

        /// <summary>
        /// Every field_ property, and the table properties below, is a read-only string that each
        /// concrete subclass must supply; this base class never reads them itself.
        /// </summary>
        public abstract string field_id
        {
            get;
        }

        public abstract string field_creator
        {
            get;
        }

        public abstract string field_objectid
        {
            get;
        }

        public abstract string field_caption
        {
            get;
        }

        public abstract string field_uid
        {
            get;
        }

        public abstract string field_mirrors
        {
            get;
        }

        public abstract string field_cloneid
        {
            get;
        }

        public abstract string field_threadid
        {
            get;
        }

        public abstract string field_category
        {
            get;
        }

        public abstract string TableName
        {
            get;
        }

        public abstract string ContentItemsTable
        {
            get;
        }

        public abstract string DocumentsTable
        {
            get;
        }

        public abstract string field_name
        {
            get;
        }
        
        public abstract string field_extension
        {
            get;
        }

        /// <summary>
        /// The subclass decides how a command is created and bound to the given connection with the
        /// given text.
        /// </summary>
        public abstract DbCommand CreateCommand(DbConnection Connection, string CommandText);

        /// <summary>
        /// Size is optional and defaults to null, so implementations must handle a parameter with
        /// no explicit size.
        /// </summary>
        public abstract DbParameter AddParameter(DbCommand Command, string Name, DbType Type, int? Size = null);

        /// <summary>
        /// The overloads further down call each abstract Execute and Read method with Inputs set to
        /// null, so every implementation has to accept a null dictionary as meaning no inputs.
        /// </summary>
        public abstract DbDataReader ExecuteReader(DbCommand Command, Dictionary<string, object> Inputs);
        
        /// <summary>
        /// T is limited to value types; the Nullable flag is passed through unchanged by the
        /// two-argument overload, and its handling is left to the subclass.
        /// </summary>
        public abstract T ExecuteScalar<T>(DbCommand Command, Dictionary<string, object> Inputs, bool Nullable)
            where T : struct;

        public abstract string ExecuteStringScalar(DbCommand Command, Dictionary<string, object> Inputs);

        public abstract void ExecuteNonQuery(DbCommand Command, Dictionary<string, object> Inputs);

        /// <summary>
        /// T must implement IComparable; the shown code places no other limits on the element type.
        /// </summary>
        public abstract T[] ReadArray<T>(DbCommand Command, Dictionary<string, object> Inputs)
            where T : IComparable;

        /// <summary>
        /// Each concrete overload from here to ExecuteNonQuery only forwards to its abstract
        /// counterpart with null Inputs, so it adds no behaviour of its own.
        /// </summary>
        public string ExecuteStringScalar(DbCommand Command) { return ExecuteStringScalar(Command, null); }

        public T[] ReadArray<T>(DbCommand Command)
            where T : IComparable
        { return ReadArray<T>(Command, null); }

        public DbDataReader ExecuteReader(DbCommand Command) { return ExecuteReader(Command, null); }

        public T ExecuteScalar<T>(DbCommand Command, bool Nullable)
            where T : struct
        { return ExecuteScalar<T>(Command, null, Nullable); }

        public void ExecuteNonQuery(DbCommand Command) { ExecuteNonQuery(Command, null); }

        /// <summary>
        /// The command-text properties from here to the end are abstract strings, and each subclass
        /// returns the text for its own data source.
        /// </summary>
        public abstract string ReadCommandText
        {
            get;
        }

        public abstract string FindSameCommandText1
        {
            get;
        }

        public abstract string FindSameCommandText2
        {
            get;
        }

        public abstract string SetMirrorsCommandText
        {
            get;
        }

        public abstract string GetMirrorsCommandText
        {
            get;
        }

        public abstract string ExistsCommandText
        {
            get;
        }

        public abstract string SearchCommandText
        {
            get;
        }

        public abstract string FindCollaboratedItemsByCreatorCommandText
        {
            get;
        }

        public abstract string FindCollaboratedItemsByLinkCommandText
        {
            get;
        }

        public abstract string GetShadowContentItemsCommandText
        {
            get;
        }

        public abstract string FindInContentItemsCommandText
        {
            get;
        }

        public abstract string GetShadowParentsCommandText
        {
            get;
        }

        public abstract string GetNamesCommandText
        {
            get;
        }

        public abstract string GetShadowAttachmentsCommandText
        {
            get;
        }

        public abstract string GetWorkspaceCollaboratorCommandText
        {
            get;
        }

    }
}
