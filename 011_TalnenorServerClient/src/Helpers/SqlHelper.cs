using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using Talnenor.Server.Client.Sql;
using Diagnostic;

namespace Talnenor.Server.Client.Helpers
{
    /// <summary>
    /// Helper for data bases operations.
    /// </summary>
    [Support("support@contact.example")]
    public static class SqlHelper
    {
        #region Fields

        private static EventHandler dataError;
        private static bool suspend = false;

        #endregion

        #region Properties

        /// <summary>
        /// Gets/Sets an option to suspend every call to the server and return null from all calls
        /// </summary>
        public static bool SuspendCalls
        {
            set { suspend = value; } 
            get { return suspend; }
        }

        /// <summary>
        /// Gets Talnenor database service.
        /// </summary>
        public static pelvevio.Impera.ImperaDb Service
        {
            get { return pelvevio.Impera.ImperaDb.Instance; }
        }

        #endregion

        #region SqlSelectTableInfo method

        /// <summary>
        /// Returns the reader information for a command, or null while calls are suspended. Only
        /// commands without parameters try the direct table-info call. If that call returns null,
        /// ExecuteReaderInfo is used instead.
        /// </summary>
        static object[] CallExecuteReader(DbCommand command)
        {
            if (SuspendCalls)
                return null;
            // if the command is simple - execute it on the server without execute reader which can do an overhead.
            object[] result = (command.Parameters.Count > 0) ? null : Service.Svr32.SQlSelectTableInfo(command.CommandText);
            // if the server doesn't support simple commands - call ExecuteReader and return the information from the reader.
            if (result == null)
            {
                result = Service.ExecuteReaderInfo(command);
            }
            return result;
        }
        /// <summary>
        /// Same two-step pattern as CallExecuteReader, but it returns a whole DataTable.
        /// </summary>
        static DataTable CallCreateTable(DbCommand command)
        {
            if (SuspendCalls)
                return null;
            // if the command is simple - execute it on the server without execute reader which can do an overhead.
            DataTable result = (command.Parameters.Count > 0) ? null : Service.Svr32.SQlSelectTable(command.CommandText);
            // if the server doesn't support simple commands - call ExecuteReader and return the information from the reader.
            if (result == null)
            {
                result = Service.ExecuteReader(command);
            }
            return result;
        }
        static object CallExecuteScalar(DbCommand command)
        {
            if (SuspendCalls)
                return null;
            // a command with kept (binary and other) parameters goes through ExecuteScalar, which binds them.
            return (command.Parameters.Count > 0) ? Service.ExecuteScalar(command) : Service.Svr32.SQlReadField(command.CommandText);
        }
        static void CallExecuteNonQuery(DbCommand command)
        {
            if (SuspendCalls)
                return;
            // sends the text alone when no parameter is kept, and binds the kept (binary and other) parameters otherwise.
            Service.ExecuteNonQuery(command);
        }
        static bool CallInsertRow(string tableName, IDictionary<string, object> args)
        {
            if (SuspendCalls)
                return false;
            return Service.Svr32.SQlCreate(tableName, args);
        }
        static bool CallUpdateRow(string tableName, string filter, IDictionary<string, object> args)
        {
            if (SuspendCalls)
                return false;
            // A null filter is sent as an empty string. The property summary on UpdateRow
            // describes that as updating every row.
            return Service.Svr32.SQlUpdate(tableName, filter ?? string.Empty, args);
        }
        static object CallReadBinary(string tableName, string fieldName, string filter)
        {
            if (SuspendCalls)
                return null;
            return Service.Svr32.SQlReadField(tableName, fieldName, filter);
        }

        #endregion

        /// <summary>
        /// Raised when a sql error occurred.
        /// </summary>
        public static event EventHandler DataError
        {
            add
            {
                // Lock-free add. The combine is retried until no other thread has replaced the
                // delegate between the read and the compare-exchange, so a concurrent subscribe is
                // never lost.
                for (; ; )
                {
                    EventHandler oldValue = SqlHelper.dataError;
                    EventHandler newValue = (EventHandler)Delegate.Combine(oldValue, value);

                    if (System.Threading.Interlocked.CompareExchange<EventHandler>(ref SqlHelper.dataError, newValue, oldValue) == oldValue)
                        break;
                }
            }
            remove
            {
                // Same retry loop for removal.
                for (; ; )
                {
                    EventHandler oldValue = SqlHelper.dataError;
                    EventHandler newValue = (EventHandler)Delegate.Remove(oldValue, value);

                    if (System.Threading.Interlocked.CompareExchange<EventHandler>(ref SqlHelper.dataError, newValue, oldValue) == oldValue)
                        break;
                }
            }
        }
        /// <summary>
        /// Sends a data error notification.
        /// </summary>
        public static bool OnDataError()
        {
            // The field is read twice, so a listener removed in between can make the invoke throw
            // NullReferenceException. The catch then turns that into false.
            if (SqlHelper.dataError != null)
            {
                try
                {
                    SqlHelper.dataError(typeof(SqlHelper), EventArgs.Empty);
                    return true;
                }
                catch { }
            }
            return false;
        }

        /// <summary>
        /// Change a value type to the specific type.
        /// </summary>
        /// <typeparam name="T">Destination type</typeparam>
        /// <param name="value">Source value</param>
        public static T ChangeType<T>(object value)
        {
            if (ReferenceEquals(value, null) || Object.Equals(value, default(T)))
                return default(T);
            if (value is T)
                return (T)value;
            if (value is IConvertible)
                return (T)Convert.ChangeType(value, typeof(T));

            throw new InvalidCastException("Cannot convert " + value.GetType().FullName + " to " + typeof(T).FullName);
        }

        /// <summary>
        /// Adds a new parameter to the specified sql command.
        /// </summary>
        /// <param name="Command">Sql Command</param>
        /// <param name="Name">Parameter name.</param>
        /// <param name="Type">Parameter type.</param>
        /// <param name="Size">Parameter size.</param>
        public static DbParameter AddParameter(this DbCommand Command, string Name, DbType Type, int? Size = null)
        {
            DbParameter param = null;

            if (Command == null)
                throw new ArgumentNullException("Command");

            param = Command.CreateParameter();
            param.ParameterName = Name;
            param.DbType = Type;
            if (Size != null)
                param.Size = Size.Value;

            Command.Parameters.Add(param);

            return param;
        }
        /// <summary>
        /// Executes a sql command and returns the first column of the first row in the result set returned by the query (return NULL if the command doesn't select).
        /// </summary>
        /// <typeparam name="T">The destination type of the first column</typeparam>
        /// <param name="Command">Command that should be executed</param>
        /// <param name="Nullable">true to return null if the value is null, false to return default value instead.</param>
        /// <returns>the first column of the first row in the result set (null if no information is selected).</returns>
        public static T ExecuteScalar<T>(DbCommand Command, bool Nullable = false)
        {
            return ExecuteScalar<T>(Command, null, Nullable);
        }
        /// <summary>
        /// Executes a sql command but don't returns values.
        /// </summary>
        /// <param name="Command">Command that should be executed</param>
        /// <returns>true if the command executed successfully, false otherwise</returns>
        public static bool ExecuteNonQuery(DbCommand Command)
        {
            return ExecuteNonQuery(Command, null);
        }
        /// <summary>
        /// Executes a sql command and returns the result.
        /// </summary>
        /// <param name="Command">Command that should be executed</param>
        /// <returns>DbDataReader object that contains the result information</returns>
        public static DbDataReader ExecuteReader(DbCommand Command)
        {
            return ExecuteReader(Command, null);
        }
        /// <summary>
        /// Executes a command and returns all information as array.
        /// </summary>
        /// <typeparam name="T">Value type</typeparam>
        /// <param name="Command">Command that should be execute</param>
        /// <returns>Array of T elements, each one created from separate row on the command's result</returns>
        public static T[] Read<T>(DbCommand Command)
            where T : IComparable
        {
            return Read<T>(Command, null);
        }
        /// <summary>
        /// Executes a sql command and returns the first row in the result.
        /// </summary>
        /// <param name="Command">Command that should be executed</param>
        /// <returns>A name:value pair dictionary for the first row in the result or NULL if no values selected</returns>
        public static Dictionary<string, object> ReadRow(this DbCommand Command)
        {
            return ReadRow(Command, null);
        }
        /// <summary>
        /// Gives a typed zero or false for a null column, so ReadRow values can be unboxed without
        /// null checks. Strings and other reference types stay null. Any failure while reading the
        /// field type also yields null.
        /// </summary>
        static object DbDefault(DbDataReader Reader, int index)
        {
            try
            {
                Type ft = Reader.GetFieldType(index);
                if (ft == null)
                    return null;
                switch (Type.GetTypeCode(ft))
                {
                    case TypeCode.Boolean: return false;
                    case TypeCode.Char: return '\0';
                    case TypeCode.DateTime: return new DateTime();
                    case TypeCode.Byte:
                    case TypeCode.Decimal:
                    case TypeCode.Double:
                    case TypeCode.Int16:
                    case TypeCode.Int32:
                    case TypeCode.Int64:
                    case TypeCode.SByte:
                    case TypeCode.Single:
                    case TypeCode.UInt16:
                    case TypeCode.UInt32:
                    // Converting the boxed int 0 gives a zero of the exact column type, for
                    // example 0m for decimal.
                    case TypeCode.UInt64: return Convert.ChangeType(0, ft);
                }
            }
            catch (Exception) { }
            return null;
        }

        /// <summary>
        /// Create a command object with the specified command value.
        /// </summary>
        /// <param name="CommandText">Command value that should be used</param>
        /// <returns>SQL command</returns>
        public static DbCommand CreateCommand(string CommandText)
        {
            SqlCommand ret = new SqlCommand();
            ret.CommandText = CommandText;
            return ret;
        }
        /// <summary>
        /// Executes a sql command and returns the first column of the first row in the result schema (throws DataException - if cannot execute the command, InvalidCastException - if cannot convert the output to destination type)
        /// </summary>
        /// <typeparam name="T">The destination type of the first column</typeparam>
        /// <param name="CommandText">Command that should be executed</param>
        /// <param name="Nullable">true to return null if the value is null, false to return default value instead.</param>
        /// <returns>The value of the first column in the first row selected (null or default value if no row selected)</returns>
        public static T ExecuteScalar<T>(string CommandText, bool Nullable = false)
        {
            using (DbCommand command = CreateCommand(CommandText))
            {
                return ExecuteScalar<T>(command, null, Nullable);
            }
        }
        /// <summary>
        /// Executes a command and returns the information as array.
        /// </summary>
        /// <typeparam name="T">Array element type.</typeparam>
        /// <param name="Command">Command that should be executed</param>
        /// <param name="Inputs">Collection of parameters to be used in the command (null for no parameters)</param>
        /// <returns>Array created from the returned value from the command</returns>
        public static T[] Read<T>(DbCommand Command, Dictionary<string, object> Inputs)
            where T : IComparable
        {
            T[] ret = null;
            if (Command == null)
                throw new ArgumentNullException("Command");

            if (Inputs != null && Inputs.Count > 0)
            {
                foreach (KeyValuePair<string, object> kv in Inputs)
                {
                    // Inputs must name existing parameters. The values are set on the command and
                    // then turned into literals by ExecuteReader.
                    DbParameter param = Command.Parameters[kv.Key];
                    if (param == null)
                        throw new ArgumentException("parameter [" + kv.Key + "] doesn't exist", "Inputs");
                    param.Value = kv.Value;
                }
            }

            DbDataReader reader = ExecuteReader(Command);
            try
            {
                if (reader != null)
                {
                    List<T> rows = new List<T>();
                    var comparer = System.Collections.Generic.Comparer<T>.Default;
                    while (reader.Read())
                    {
                        if (reader.IsDBNull(0))
                            continue;
                        // A direct cast, so the column type must match T exactly. An int column
                        // read as long throws InvalidCastException.
                        T val = (T)reader.GetValue(0);
                        if (ReferenceEquals(val, null) || comparer.Compare(val, default(T)) == 0)
                            continue;
                        rows.Add(val);
                    }
                    Close(reader);
                    // remove duplicate rows and sort the array
                    if (rows.Count > 1)
                    {
                        // Sorting first puts equal values next to each other, so one pass that
                        // drops a value equal to its predecessor removes all duplicates.
                        rows.Sort();
                        int i = 1;
                        while (i < rows.Count)
                        {
                            if (comparer.Compare(rows[i - 1], rows[i]) == 0)
                                rows.RemoveAt(i);
                            else
                                i++;
                        }
                    }

                    ret = rows.ToArray();
                    rows.Clear();
                    rows = null;
                }
            }
            finally
            {
                if (reader != null)
                    reader.Dispose();
            }

            return ret;
        }
        /// <summary>
        /// Executes a command and returns one row of the selected result.
        /// </summary>
        /// <param name="Command">Command to be executed</param>
        /// <param name="Inputs">Collection of parameters to be used in the command (null for no parameters)</param>
        /// <returns>A dictionary of the selected values (null if no values selected or the result was null)</returns>
        public static Dictionary<string, object> ReadRow(DbCommand Command, Dictionary<string, object> Inputs)
        {
            Dictionary<string, object> ret = null;
            try
            {
                if (Command == null)
                    throw new ArgumentNullException("Command");

                if (Inputs != null && Inputs.Count > 0)
                {
                    foreach (KeyValuePair<string, object> kv in Inputs)
                    {
                        DbParameter param = Command.Parameters[kv.Key];
                        if (param == null)
                            throw new ArgumentException("parameter [" + kv.Key + "] doesn't exist", "Inputs");
                        param.Value = kv.Value;
                    }
                }

                DbDataReader reader = ExecuteReader(Command);
                try
                {
                    if (reader != null)
                    {
                        if (reader.Read())
                        {
                            ret = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
                            for (int i = 0; i < reader.FieldCount; i++)
                            {
                                string name = reader.GetName(i);
                                object val = reader.IsDBNull(i) ? DbDefault(reader, i) : reader.GetValue(i);
                                ret.Add(name, val);
                            }
                        }
                        Close(reader);
                    }
                }
                finally
                {
                    if (reader != null)
                        reader.Dispose();
                }
            }
            catch (Exception ex)
            {
                Errors.OnError(null, ex);
            }

            return ret;
        }

        /// <summary>
        /// Closes a given reader.
        /// </summary>
        /// <param name="Reader">Reader to be closed</param>
        public static void Close(DbDataReader Reader)
        {
            try
            {
                // Close can throw InvalidOperationException on some readers. That error is ignored
                // so cleanup never fails.
                if (Reader != null && !Reader.IsClosed)
                    Reader.Close();
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Writes inserts, then updates, then deletes, each with its own command. A missing or
        /// empty command skips that kind of change. It stops at the first failed row without
        /// accepting changes.
        /// </summary>
        static bool UpdateDataTable(DbDataAdapter Adapter, DataTable Table)
        {
            if (Adapter == null || Table == null)
                return false;
            // Insert the added rows
            DbCommand command = Adapter.InsertCommand;
            if (command != null && !string.IsNullOrEmpty(command.CommandText))
            {
                using (DataTable tmpTable = Table.GetChanges(DataRowState.Added))
                {
                    if (tmpTable != null)
                    {
                        try
                        {
                            tmpTable.BeginLoadData();
                            if (!UpdateDataTable(command, tmpTable))
                                return false;
                        }
                        finally
                        {
                            tmpTable.EndLoadData();
                        }
                    }
                }
            }
            // Update the modified rows
            command = Adapter.UpdateCommand;
            if (command != null && !string.IsNullOrEmpty(command.CommandText))
            {
                using (DataTable tmpTable = Table.GetChanges(DataRowState.Modified))
                {
                    if (tmpTable != null)
                    {
                        try
                        {
                            tmpTable.BeginLoadData();
                            if (!UpdateDataTable(command, tmpTable))
                                return false;
                        }
                        finally
                        {
                            tmpTable.EndLoadData();
                        }
                    }
                }
            }
            // Update the deleted rows
            command = Adapter.DeleteCommand;
            if (command != null && !string.IsNullOrEmpty(command.CommandText))
            {
                using (DataTable tmpTable = Table.GetChanges(DataRowState.Deleted))
                {
                    if (tmpTable != null)
                    {
                        try
                        {
                            // Deleted rows cannot be read through their current version.
                            // RejectChanges on the copy restores their values, so the delete
                            // command can read the key columns.
                            tmpTable.RejectChanges();
                            tmpTable.BeginLoadData();
                            if (!UpdateDataTable(command, tmpTable))
                                return false;
                        }
                        finally
                        {
                            tmpTable.EndLoadData();
                        }
                    }
                }
            }
            // accept the table's changes
            Table.AcceptChanges();

            return true;
        }
        /// <summary>
        /// Removes the parameters in the given command.
        /// </summary>
        /// <param name="Command">Command that contains parameters (and command textS)</param>
        /// <param name="Inputs">Inputs value that should be used instead of parameters</param>
        /// <returns>DbCommand that doesn't contain any parameters</returns>
        public static DbCommand RemoveCommandParameters(DbCommand Command, Dictionary<string, object> Inputs)
        {
            if (Command == null)
                return null;
            DbCommand ret = CreateCommand(Command.CommandText);
            // Case-insensitive so that the "@Name" spelling used in the text need not match the
            // parameter name exactly.
            Dictionary<string, string> paramValue = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            object inputValue;
            foreach (DbParameter param in Command.Parameters)
            {
                try
                {
                    // A null entry in Inputs is stored as DBNull, so it gets the null literal of
                    // its type below.
                    if (Inputs != null && Inputs.Count > 0)
                    {
                        if (Inputs.TryGetValue(param.ParameterName, out inputValue))
                            param.Value = ReferenceEquals(inputValue, null) ? DBNull.Value : inputValue;
                    }
                    string value = null;
                    switch (param.DbType)
                    {
                        case DbType.AnsiString:
                        case DbType.AnsiStringFixedLength:
                        case DbType.String:
                        case DbType.StringFixedLength:
                            // Quotes are doubled so the value stays one literal. Example: O'Brien
                            // -> 'O''Brien'. Null becomes an empty string, not SQL NULL.
                            if (ReferenceEquals(param.Value, null) || param.Value is DBNull)
                                value = "''";
                            else
                                value = ("'" + param.Value.ToString().Replace("'", "''") + "'");
                            break;
                        case DbType.Currency:
                        case DbType.Decimal:
                        case DbType.Double:
                        case DbType.Single:
                            // Formatted with three decimals and then trailing '0' and '.' are
                            // trimmed. Example: 2.5 -> "2.500" -> "2.5". Null becomes 0.
                            if (ReferenceEquals(param.Value, null) || param.Value is DBNull)
                                value = "0";
                            else
                                value = string.Format(CultureInfo.InvariantCulture, "{0:0.000}", param.Value).TrimEnd('0').TrimEnd('.');
                            break;
                        case DbType.Byte:
                        case DbType.Int16:
                        case DbType.Int32:
                        case DbType.Int64:
                        case DbType.SByte:
                        case DbType.UInt16:
                        case DbType.UInt32:
                        case DbType.UInt64:
                            // Integers are converted to a number and written in invariant form, for
                            // example 42 -> "42". Null becomes 0.
                            if (ReferenceEquals(param.Value, null) || param.Value is DBNull)
                                value = "0";
                            else
                                value = Convert.ToDecimal(param.Value, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture);
                            break;
                        // Booleans become 1 or 0, and null becomes 0.
                        case DbType.Boolean:
                            if (ReferenceEquals(param.Value, null) || param.Value is DBNull)
                                value = "0";
                            else
                                value = ((bool)param.Value) ? "1" : "0";
                            break;
                        case DbType.Date:
                        case DbType.DateTime:
                        case DbType.Time:
                        case DbType.DateTime2:
                            // Dates are written as 'yyyy-MM-dd HH:mm:ss', so fractions of a second
                            // are dropped. Only null dates become SQL NULL. A value that is not a
                            // DateTime throws an InvalidCastException on the cast.
                            if (ReferenceEquals(param.Value, null) || param.Value is DBNull)
                                value = "NULL";
                            else
                                value = "'" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", (DateTime)param.Value) + "'";
                            break;
                        // Binary and any unlisted type cannot be written as text. They stay as
                        // real parameters on the new command, and their "@name" stays in the text.
                        case DbType.Binary:
                        default:
                            {
                                DbParameter newParam = ret.CreateParameter();
                                newParam.ParameterName = param.ParameterName;
                                newParam.DbType = param.DbType;
                                newParam.Value = (ReferenceEquals(param.Value, null) || param.Value is DBNull) ? DBNull.Value : param.Value;
                                newParam.IsNullable = newParam.Value is DBNull;
                                if (param.Size > 0)
                                    newParam.Size = param.Size;
                                ret.Parameters.Add(newParam);
                            }
                            break;
                    }
                    // Only types that produced a literal are substituted. A duplicate parameter
                    // name makes Add throw, and that is reported through the catch below.
                    if (value != null)
                        paramValue.Add(param.ParameterName, value);
                }
                catch (Exception ex)
                {
                    // The failing command, parameter name, type and value are attached to the
                    // exception before it is rethrown. Data.Add throws if the same key is already
                    // present.
                    ex.Data.Add("RemoveCommandParameters_Command", Command.CommandText);
                    ex.Data.Add("RemoveCommandParameters_Parameter", param.ParameterName);
                    ex.Data.Add("RemoveCommandParameters_ParameterType", param.DbType.ToString());
                    ex.Data.Add("RemoveCommandParameters_ParameterValue", (ReferenceEquals(param.Value, null) || param.Value is DBNull) ? "NULL" : param.Value.ToString());
                    throw ex;
                }
            }

            // Substitution runs once, after all values are known. It uses the copied text, so the
            // caller's command text is left unchanged.
            ret.CommandText = ReplaceParameterWithValue(ret.CommandText, paramValue);
            return ret;
        }
        static string ReplaceParameterWithValue(string commandText, Dictionary<string, string> items)
        {
            // An empty command text is rejected here rather than returned, so callers must pass
            // real text.
            if (string.IsNullOrEmpty(commandText))
                throw new ArgumentNullException("commandText");
            // With nothing to substitute, or no "@" at all, the text is returned as is and no scan
            // is done.
            if (items == null || items.Count <= 0 || commandText.IndexOf('@') < 0)
                return commandText;

            StringBuilder sb = new StringBuilder();
            string command = commandText;
            // i is the next quote or "@" to handle, and j is the start of the text not yet copied
            // to sb.
            int i = command.IndexOfAny(new char[] { '\'', '@' });
            int j = 0;
            while (i >= 0)
            {
                // Copies the plain text between the last handled token and this one.
                sb.Append(commandText.Substring(j, i - j));
                char c = commandText[i++];
                int k;
                // A literal runs from this quote to the next quote. A doubled quote inside a value
                // ('O''Brien') is read as two adjacent literals, and copying both verbatim gives
                // the same output.
                if (c == '\'')  // str literal
                {
                    sb.Append('\'');
                    k = -1;
                    if (i < commandText.Length)
                        k = commandText.IndexOf('\'', i);
                    // The next character is the closing quote, so this is the empty literal ''.
                    if (k == i)
                        sb.Append('\'');
                    else if (k > i)
                        sb.Append(commandText, i, k - i + 1);
                    else
                        throw new Exception("missing '");
                    i = k + 1;
                }
                else            // parameter
                {
                    // A parameter name is the run of letters, digits and underscores after "@". A
                    // bare "@" gives the name "@", which normally has no entry and is copied back.
                    k = i;
                    for (; k < commandText.Length; k++)
                        if (!Char.IsLetterOrDigit(commandText[k]) && commandText[k] != '_')
                            break;
                    string pname = '@' + commandText.Substring(i, k - i);
                    string val = null;
                    // Lookup goes through the case-insensitive dictionary built by
                    // RemoveCommandParameters, so "@ID" and "@id" match. Names with no literal
                    // value (binary and other kept parameters) are left in the text.
                    if (items.TryGetValue(pname, out val))
                        sb.Append(val);
                    else
                        sb.Append(pname);
                    i = k;
                }
                j = i;
                // Stops once the end is reached so IndexOfAny is never called with a start past
                // the string.
                if (i < commandText.Length)
                    i = commandText.IndexOfAny(new char[] { '\'', '@' }, i);
                else
                    break;
            }

            // Copies the tail after the last token.
            if (j < commandText.Length)
                sb.Append(commandText.Substring(j, commandText.Length - j));

            return sb.ToString();
        }

        /// <summary>
        /// Runs the command once per row. Each parameter is bound to its SourceColumn. Parameters
        /// without a name, or whose source column is missing from the table, are not bound and keep
        /// their last value.
        /// </summary>
        static bool UpdateDataTable(DbCommand Command, DataTable Table)
        {
            List<string> parameters = new List<string>();
            // insert parameters
            foreach (var item in Command.Parameters)
            {
                DbParameter param = (DbParameter)item;
                string name = param.ParameterName;
                if (string.IsNullOrEmpty(name))
                    continue;
                if (!Table.Columns.Contains(param.SourceColumn))
                    continue;
                parameters.Insert(parameters.Count, name);
            }
            // update changes
            foreach (DataRow row in Table.Rows)
            {
                foreach (var item in parameters)
                {
                    string name = item;
                    DbParameter param = Command.Parameters[name];
                    object value = param.SourceVersion == DataRowVersion.Original && row.HasVersion(DataRowVersion.Original) ? row[param.SourceColumn, DataRowVersion.Original] : row[param.SourceColumn];
                    if (ReferenceEquals(value, null))
                        value = DBNull.Value;
                    param.Value = value;
                }
                // Each ExecuteNonQuery call builds literals from the current parameter values, so
                // they must be set before the call.
                if (!ExecuteNonQuery(Command))
                    return false;
            }

            return true;
        }
        /// <summary>
        /// Writes the changes of the given table using the adapter's commands.
        /// </summary>
        /// <param name="Adapter">Adapter that holds the insert, update and delete commands</param>
        /// <param name="Table">Table whose changes should be written</param>
        public static void UpdateTable(DbDataAdapter Adapter, DataTable Table)
        {
            if (Table == null)
                throw new ArgumentNullException("Table");
            if (Adapter == null)
                throw new ArgumentNullException("Adapter");
            bool updated = false;
            try
            {
                updated = UpdateDataTable(Adapter, Table);
            }
            catch (DBConcurrencyException)
            {
            }
            finally
            {
                // update table.
                if (updated)
                    Table.AcceptChanges();
            }
        }
        /// <summary>
        /// Uses adapter select command to create a data table
        /// </summary>
        /// <param name="Adapter">adapter that makes/updates the created table.</param>
        /// <returns>Returns the created table (throws exceptions on errors)</returns>
        public static DataTable CreateTable(DbDataAdapter Adapter)
        {
            if (Adapter == null)
                throw new ArgumentNullException("Adapter");
            // call the create table and fill it with the information of the select command
            return CreateTable(Adapter.SelectCommand, null, true);
        }
        #region createTable

        /// <summary>
        /// Finds the table name after the first " FROM " at or after start. It skips spaces and one
        /// "[" and reads letters, digits and underscores. Example: "SELECT a FROM [Orders] WHERE"
        /// -&gt; "Orders". Text that does not start with "SELECT " and is longer than "SELECT *
        /// FROM ?" returns null.
        /// </summary>
        static string GetTableName(string commandText, int start)
        {
            if (commandText == null)
                throw new ArgumentNullException("commandText");
            commandText = commandText.Trim();
            const string format = "SELECT * FROM ?";
            const string colids = "SELECT ";
            if (commandText.Length <= format.Length || !commandText.StartsWith("SELECT ", StringComparison.CurrentCultureIgnoreCase))
                return null;
            // The search never starts inside the "SELECT " keyword.
            if (start < colids.Length)
                start = colids.Length;
            if (start >= commandText.Length)
                return null;
            int pos = commandText.IndexOf(" FROM ", start, StringComparison.CurrentCultureIgnoreCase);
            if (pos < 0)
                return null;
            pos += " FROM".Length;
            while (pos < commandText.Length && commandText[pos] == ' ')
                pos++;
            // If the FROM is followed only by spaces, pos equals the length here and the index
            // throws.
            if (commandText[pos] == '[')
                pos++;
            // When the FROM is not followed by a letter, for example a subquery, the search
            // retries from the next " FROM ".
            if (!Char.IsLetter(commandText, pos))
                return GetTableName(commandText, pos);
            int end = pos;
            while (end < commandText.Length && (Char.IsLetterOrDigit(commandText[end]) || commandText[end] == '_'))
                end++;
            if (end <= pos)
                return null;
            return commandText.Substring(pos, end - pos);
        }
        /// <summary>
        /// Convert database type to system Type.
        /// </summary>
        /// <param name="type">Database type representing.</param>
        public static Type ConvertDbType(DbType type)
        {
            // Maps DbType to the CLR type used for DataTable columns. Unlisted types map to
            // object.
            switch (type)
            {
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength:
                case DbType.String:
                case DbType.StringFixedLength:
                {
                    return typeof(String);
                }
                case DbType.Boolean:
                {
                    return typeof(Boolean);
                }
                case DbType.Byte:
                {
                    return typeof(Byte);
                }
                case DbType.Date:
                case DbType.DateTime:
                case DbType.Time:
                case DbType.DateTime2:
                {
                    return typeof(DateTime);
                }
                case DbType.Currency:
                case DbType.Decimal:
                case DbType.VarNumeric:
                {
                    return typeof(Decimal);
                }
                case DbType.Double:
                {
                    return typeof(Double);
                }
                case DbType.Guid:
                {
                    return typeof(Guid);
                }
                case DbType.Int16:
                {
                    return typeof(Int16);
                }
                case DbType.Int32:
                {
                    return typeof(Int32);
                }
                case DbType.Int64:
                {
                    return typeof(Int64);
                }
                case DbType.Binary:
                case DbType.Object:
                {
                    return typeof(Byte[]);
                }
                case DbType.SByte:
                {
                    return typeof(SByte);
                }
                case DbType.Single:
                {
                    return typeof(Single);
                }
                case DbType.UInt16:
                {
                    return typeof(UInt16);
                }
                case DbType.UInt32:
                {
                    return typeof(UInt32);
                }
                case DbType.UInt64:
                {
                    return typeof(UInt64);
                }
                case DbType.DateTimeOffset:
                {
                    return typeof(DateTimeOffset);
                }
                default:
                {
                    return typeof(object);
                }
            }
        }
        #endregion

        #region ExecuteScalar

        /// <summary>
        /// Executes a sql command and returns the first column of the first row in the result schema (throws DataException - if cannot execute the command, InvalidCastException - if cannot convert the output to destination type)
        /// </summary>
        /// <typeparam name="T">The destination type of the first column</typeparam>
        /// <param name="Command">Command that should be executed</param>
        /// <param name="Inputs">Collection of parameters to be used in the command (null for no parameters)</param>
        /// <param name="Nullable">true to return null if the value is null, false to return default value instead.</param>
        /// <returns>The value of the first column in the first row selected (null or default value if no row selected)</returns>
        public static T ExecuteScalar<T>(DbCommand Command, Dictionary<string, object> Inputs, bool Nullable)
        {
            if (Command == null || string.IsNullOrEmpty(Command.CommandText))
                throw new ArgumentNullException("Command");

            string commandText = Command.CommandText;
            try
            {
                // Parameters that could not be turned into a literal stay on the query and are
                // sent with it.
                using (DbCommand query = RemoveCommandParameters(Command, Inputs))
                {
                    commandText = query.CommandText;
                    Type returnType = typeof(T);
                    if (returnType.IsArray)
                        throw new NotSupportedException("ExecuteScalar doesn't support array return value, please use ReadBinary instead.");
                    object ret = CallExecuteScalar(query);
                    if (ReferenceEquals(ret, null))
                    {
                        if (!Nullable)
                        {
                            switch (Type.GetTypeCode(returnType))
                            {
                                case TypeCode.Empty:
                                case TypeCode.Object:
                                case TypeCode.DBNull:
                                    {
                                        string msg = "ExecuteScalar<" + returnType.Name + "> return null value\nCommandText: " + commandText;
                                        Errors.OnWarning(typeof(SqlHelper), msg);
                                        OnDataError();
                                        break;
                                    }
                            }
                        }
                        return default(T);
                    }
                    return (ret is DBNull) ? default(T) : ChangeType<T>(ret);
                }
            }
            catch (Exception ex)
            {
                ex.Data.Add("ExecuteScalar_Return", typeof(T).Name);
                ex.Data.Add("ExecuteScalar_CommandText", commandText);
                throw ex;
            }
        }

        #endregion

        #region ExecuteNonQuery

        /// <summary>
        /// Executes a sql command but don't returns values.
        /// </summary>
        /// <param name="Command">Command that should be executed</param>
        /// <param name="Inputs">Collection of parameters to be used in the command (null for no parameters)</param>
        /// <returns>true if the command executed successfully, false otherwise</returns>
        public static bool ExecuteNonQuery(DbCommand Command, Dictionary<string, object> Inputs)
        {
            if (Command == null || string.IsNullOrEmpty(Command.CommandText))
                throw new ArgumentNullException("Command");

            string commandText = Command.CommandText;
            try
            {
                using (DbCommand query = RemoveCommandParameters(Command, Inputs))
                {
                    commandText = query.CommandText;
                    // Returns true whenever no exception is thrown, including while calls are
                    // suspended.
                    CallExecuteNonQuery(query);
                    return true;
                }
            }
            catch (Exception ex)
            {
                ex.Data.Add("ExecuteNonQuery_CommandText", commandText);
                throw ex;
            }
        }
        /// <summary>
        /// Executes a sql command and returns the result.
        /// </summary>
        /// <param name="Command">Command that should be executed</param>
        /// <param name="Inputs">Collection of parameters to be used in the command (null for no parameters)</param>
        /// <returns>Data reader contains the result (throws DataException if cannot execute the command)</returns>
        public static DbDataReader ExecuteReader(DbCommand Command, Dictionary<string, object> Inputs)
        {
            return ExecuteReader(Command, Inputs, true);
        }
        /// <summary>
        /// Executes a sql command and returns the result.
        /// </summary>
        /// <param name="Command">Command that should be executed</param>
        /// <param name="Inputs">Collection of parameters to be used in the command (null for no parameters)</param>
        /// <param name="throwError">should I throw an exception if there was an error?</param>
        /// <returns>Data reader contains the result</returns>
        public static DbDataReader ExecuteReader(DbCommand Command, Dictionary<string, object> Inputs, bool throwError)
        {
            if (Command == null || string.IsNullOrEmpty(Command.CommandText))
                throw new ArgumentNullException("Command");
            string commandText = Command.CommandText;
            try
            {
                using (DbCommand query = RemoveCommandParameters(Command, Inputs))
                {
                    commandText = query.CommandText;

                    object[] info = CallExecuteReader(query);
                    if (info == null || info.Length <= 0)
                    {
                        // An error is thrown only when the caller asked for it and a listener
                        // handled the data error. With no listener, a warning is logged and null
                        // is returned.
                        throwError &= OnDataError();
                        if (throwError)
                            throw new DataException("cannot execute data reader");
                        Errors.OnWarning(typeof(SqlHelper), "cannot execute data reader. command text is:\n" + commandText);
                        return null;
                    }

                    // Wraps the returned information in a reader that does not need an open
                    // connection.
                    return new SqlDataReader(info);
                }
            }
            catch (Exception ex)
            {
                ex.Data.Add("ExecuteReader_CommandText", commandText);
                throw ex;
            }
        }
        #endregion

        #region createTable
        /// <summary>
        /// Fallback for servers that return a ready-made table. An empty result throws unless a
        /// listener handled the data error, in which case null is returned.
        /// </summary>
        static DataTable createTable(DbCommand Command, Dictionary<string, object> Inputs)
        {
            using (DbCommand query = RemoveCommandParameters(Command, Inputs))
            {
                DataTable ret = CallCreateTable(query);
                if (ret == null || ret.Columns.Count <= 0)
                {
                    if (!OnDataError())
                        throw new DataException("cannot create table");
                    ret = null;
                }
                return ret;
            }
        }
        /// <summary>
        /// Execute a sql command and return a datatable that represent it.
        /// </summary>
        /// <param name="Command">SQL command that should be executed.</param>
        /// <param name="Inputs">Collection of parameters to be used in the command (null for no parameters)</param>
        /// <param name="throwError">if true - throws an exception on any error. if false - returns null on any error.</param>
        /// <returns>Returns the created table</returns>
        public static DataTable CreateTable(DbCommand Command, Dictionary<string, object> Inputs, bool throwError)
        {
            DataTable ret = null;
            if (Command == null || string.IsNullOrEmpty(Command.CommandText))
                throw new ArgumentNullException("Command");

            string commandText = Command.CommandText;
            try
            {
                commandText = Command.CommandText;
                string tableName = GetTableName(commandText, 0);
                if (string.IsNullOrEmpty(tableName))
                    throw new ArgumentException("unknown table", "Command");

                using (DbDataReader reader = ExecuteReader(Command, Inputs, false))
                {
                    if (reader == null)
                    {
                        // create table using server interface - some connections doesn't return reader or schema
                        // but return a complete datatable on the server.
                        ret = createTable(Command, Inputs);
                        if (string.IsNullOrEmpty(ret.TableName))
                            ret.TableName = tableName;
                    }
                    else
                    {
                        try
                        {
                            bool columnsAdded = false;
                            // The first row is read before columns are built. FieldCount is still
                            // valid, and the loop below consumes this row first.
                            bool haveRows = reader.HasRows && reader.Read();
                            if (reader.FieldCount > 0)
                            {
                                ret = new DataTable(tableName);
                                ret.BeginInit();
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    string n = reader.GetName(i);
                                    Type t = reader.GetFieldType(i);
                                    DataColumn c = new DataColumn(n, t);

                                    ret.Columns.Add(c);
                                    columnsAdded = true;
                                }
                                ret.EndInit();
                            }
                            if (!columnsAdded)
                                throw new DataException("cannot create table");
                            int beginload = 0;
                            while (haveRows)
                            {
                                // don't call begin and end load in every round that could be a long procees
                                if (beginload++ == 0)
                                    ret.BeginLoadData();
                                DataRow values = ret.NewRow();
                                for (int i = 0; i < reader.FieldCount; i++)
                                {
                                    string n = reader.GetName(i);
                                    object v = reader.IsDBNull(i) ? DBNull.Value : reader.GetValue(i);
                                    // Columns are filled by name, so a name repeated in the result
                                    // overwrites the earlier value.
                                    values[n] = v;
                                }
                                ret.Rows.Add(values);
                                haveRows = reader.Read();
                            }
                            if (beginload > 0)
                                ret.EndLoadData();
                        }
                        finally
                        {
                            if (!reader.IsClosed)
                                reader.Close();
                        }
                    }
                }
                ret.AcceptChanges();
            }
            catch (Exception ex)
            {
                // A partly built table is disposed, so callers get either a full table or null and
                // a warning.
                if (ret != null)
                    ret.Dispose();
                ret = null;
                ex.Data.Add("CreateTable_CommandText", commandText);
                if (throwError)
                    throw ex;
                Errors.OnWarning(typeof(SqlHelper), ex);
            }

            return ret;
        }
        #endregion

        #region SqlCreate

        /// <summary>
        /// Insert a new row to a SQL table.
        /// </summary>
        /// <param name="tableName">Name of the target table.</param>
        /// <param name="args">Name-value pairs of column name and its value</param>
        public static bool InsertRow(string tableName, IDictionary<string, object> args)
        {
            if (string.IsNullOrEmpty(tableName))
                throw new ArgumentNullException("tableName");
            try
            {
                return CallInsertRow(tableName, args);
            }
            catch (Exception ex)
            {
                ex.Data.Add("InsertRow_tableName", tableName);
                throw ex;
            }
        }
        #endregion

        #region SqlUpdate Methods

        /// <summary>
        /// Update(s) a SQL table.
        /// </summary>
        /// <param name="tableName">Name of target table</param>
        /// <param name="filter">A filter represents a sql "WHERE" clause, without the keyword. Null - update all</param>
        /// <param name="args">Name-value pairs of column name and its value</param>
        public static bool UpdateRow(string tableName, string filter, IDictionary<string, object> args)
        {
            if (string.IsNullOrEmpty(tableName))
                throw new ArgumentNullException("tableName");
            try
            {
                return CallUpdateRow(tableName, filter, args);
            }
            catch (Exception ex)
            {
                ex.Data.Add("UpdateRow_tableName", tableName);
                if (!string.IsNullOrEmpty(filter))
                    ex.Data.Add("UpdateRow_filter", filter);
                throw ex;
            }
        }
        #endregion

        #region SqlReadBinary Methods

        /// <summary>
        /// Read a field of binary type from the given table.
        /// </summary>
        /// <param name="tableName">Table name.</param>
        /// <param name="fieldName">Field name.</param>
        /// <param name="filter">A filter represents a sql "WHERE" clause, without the keyword.</param>
        /// <returns>Returns the binary value from db</returns>
        public static byte[] ReadBinary(string tableName, string fieldName, string filter)
        {
            if (string.IsNullOrEmpty(tableName))
                throw new ArgumentNullException("tableName");
            if (string.IsNullOrEmpty(fieldName))
                throw new ArgumentNullException("fieldName");
            if (string.IsNullOrEmpty(filter))
                throw new ArgumentNullException("filter");
            try
            {
                object value = CallReadBinary(tableName, fieldName, filter);
                return value as byte[];
            }
            catch (Exception ex)
            {
                ex.Data.Add("ReadBinary_tableName", tableName);
                ex.Data.Add("ReadBinary_fieldName", fieldName);
                ex.Data.Add("ReadBinary_filter", filter);
                throw ex;
            }
        }
        #endregion
    }
}
