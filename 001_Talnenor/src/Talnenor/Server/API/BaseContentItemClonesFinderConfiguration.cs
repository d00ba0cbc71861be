using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using System.Data.SqlTypes;
using System.Data.Common;

namespace Talnenor.Server.API
{
    /// <summary>
    /// Configuration di base per implementazione BaseContentItemClonesFinder
    /// </summary>
    public abstract class BaseContentItemClonesFinderConfiguration
    {
        #region abstract components

        /// <summary>
        /// Subclasses supply the provider-specific command, so the finder logic stays independent
        /// of SQL Server, OLE DB or ODBC.
        /// </summary>
        public abstract DbCommand CreateCommand(DbConnection Connection, string CommandText);
        /// <summary>
        /// A null Size leaves the parameter length to the provider, which suits fixed-width types
        /// such as integers and dates.
        /// </summary>
        public abstract DbParameter AddParameter(DbCommand Command, string Name, DbType Type, int? Size = null);
        
        /// <summary>
        /// Appone l'insieme dei valori ai parametri specificati
        /// </summary>
        /// <param name="Command">comando</param>
        /// <param name="Inputs">insieme dei valori</param>
        public abstract DbDataReader ExecuteReader(DbCommand Command, Dictionary<string, Object> Inputs);

        /// <summary>
        /// Appone l'insieme dei valori ai parametri specificati
        /// </summary>
        /// <typeparam name="T">tipo da estrarre</typeparam>
        /// <param name="Command">comando</param>
        /// <param name="Inputs">insieme dei valori</param>
        /// <param name="Nullable">restituisce anche null</param>
        public abstract T ExecuteScalar<T>(DbCommand Command, Dictionary<string, Object> Inputs, bool Nullable) where T : struct;
                
        /// <summary>
        /// Appone l'insieme dei valori ai parametri specificati
        /// </summary>
        /// <param name="Command">comando</param>
        /// <param name="Inputs">insieme dei valori</param>
        public abstract void ExecuteNonQuery(DbCommand Command, Dictionary<string, Object> Inputs);

        #endregion

        #region fields
            /// <summary>
            /// Each field_ property returns a column name as the concrete database spells it, so
            /// the queries and the reader code agree on naming.
            /// </summary>
            public abstract string field_id { get; }
            public abstract string field_recieved { get; }
            public abstract string field_crdate { get; }
            public abstract string field_sender { get; }
            public abstract string field_cloneid { get; }

            public abstract string field_cc { get; }
            public abstract string field_to { get; }

            public abstract string field_creator { get; }

            public abstract string field_objectid { get; }
            public abstract string field_caption { get; }
            public abstract string field_details { get; }

            public abstract string field_startdate { get; }
            public abstract string field_enddate { get; }
            public abstract string field_duedate { get; }

            public abstract string field_name { get; }
            public abstract string field_extension { get; }
        #endregion

        #region required queries
        /// <summary>
        /// The command texts are fixed by the subclass; their parameter names must match the keys
        /// passed in the Inputs dictionaries.
        /// </summary>
        public abstract string ReadCommandText1 { get; }

        public abstract string ReadCommandText2 { get; }

        public abstract string GetAttachmentsCommandText { get; }

        public abstract string FindSameCommandText { get; }

        public abstract string FindSameEmailCommandText { get; }

        public abstract string FindSameTaskCommandText { get; }

        public abstract string FindSameMeetingCommandText { get; }

        public abstract string ExistsCommandText { get; }

        public abstract string UpdateCloneCommandText { get; }

        public abstract string ResetCloneCommandText { get; }

        /// <summary>
        /// This is an array so that several setup statements can be run in sequence before the
        /// searches.
        /// </summary>
        public abstract string[] PrepareCommandText { get; }

        #endregion

        #region helpers

        /// <summary>
        /// Esegue il comando senza valori per i parametri
        /// </summary>
        /// <param name="Command">comando</param>
        public DbDataReader ExecuteReader(DbCommand Command)
        {
            // The cast picks the dictionary overload, so this call does not resolve back to
            // itself; null means no values are assigned to parameters.
            return ExecuteReader(Command, (Dictionary<string, Object>)null);
        }

        /// <summary>
        /// Esegue il comando senza valori per i parametri
        /// </summary>
        /// <typeparam name="T">tipo da estrarre</typeparam>
        /// <param name="Command">comando</param>
        /// <param name="Nullable">restituisce anche null</param>
        public T ExecuteScalar<T>(DbCommand Command, bool Nullable) where T : struct
        {
            // The cast keeps overload resolution on the abstract version; how a null result is
            // handled is still controlled by Nullable.
            return ExecuteScalar<T>(Command, (Dictionary<string, Object>)null, Nullable);
        }

        /// <summary>
        /// Esegue il comando senza valori per i parametri
        /// </summary>
        /// <param name="Command">comando</param>
        public void ExecuteNonQuery(DbCommand Command)
        {
            // A null dictionary leaves any parameters already set on the command unchanged as far
            // as this base class is concerned.
            ExecuteNonQuery(Command, (Dictionary<string, Object>)null);
        }

        #endregion
    }


}
