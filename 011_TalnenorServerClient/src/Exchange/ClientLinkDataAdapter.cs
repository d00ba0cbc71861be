/*
 * Keeps the local [Links] table in step with link changes between two items. The public Update
 * decides whether a pair's link row should be inserted, soft-deleted or restored, and private
 * helpers run lazily built, reused parameterized commands for each case. Item IDs are resolved to
 * the content table that holds them, which is cached per instance, and from there to an object ID.
 * That object ID fills the row's object columns and decides the row's direction. Link types 0 and
 * 1 are handled as one kind: existence checks match either, inserts store 1 as 0, and deletes and
 * restores for type 1 also touch type 0. Commands and the cache live until Dispose.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;

namespace Talnenor.Server.Client.Exchange
{
    using Talnenor.Server.API.Exchange;

    [Diagnostic.Support("support@vendor.example")]
    internal sealed class ClientLinkDataAdapter :
        IDisposable
    {
        public ClientLinkDataAdapter() { }

        /// <summary>
        /// Runs the same Dispose path when the caller never disposed, so the reused commands are
        /// still released.
        /// </summary>
        ~ClientLinkDataAdapter() { this.Dispose(); }

        /// <summary>
        /// The Disposed flag makes repeat calls do nothing beyond re-nulling the fields, and later
        /// calls to Update throw ObjectDisposedException.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (!this.Disposed)
                {
                    this.Disposed = true;

                    if (this.ExistsCommand != null)
                        this.ExistsCommand.Dispose();
                    if (this.GetObjectIDCommand != null)
                        this.GetObjectIDCommand.Dispose();
                    if (this.InsertCommand != null)
                        this.InsertCommand.Dispose();
                    if (this.DeleteCommand != null)
                        this.DeleteCommand.Dispose();
                    if (this.UpdateCommand != null)
                        this.UpdateCommand.Dispose();
                    if (this.GetItemTableCache != null)
                        this.GetItemTableCache.Clear();

                    // Reached only on the first successful pass, so the finalizer is skipped once
                    // the commands are gone.
                    GC.SuppressFinalize(this);
                }
            }
            finally
            {
                // Runs even if one of the command Dispose calls throws, so no half-disposed
                // command is left reachable for reuse.
                this.ExistsCommand = null;
                this.GetObjectIDCommand = null;
                this.InsertCommand = null;
                this.DeleteCommand = null;
                this.UpdateCommand = null;
                this.GetItemTableCache = null;
            }
        }

        /// <summary>
        /// Returns true when the stored state now matches the request. For example, with no row for
        /// the pair and IsDeleted = true there is nothing to remove, so the result is true without
        /// touching the database. An existing row with IsDeleted = false is restored through the
        /// private Update rather than inserted again.
        /// </summary>
        public bool Update(ClientID Item1, ClientID Item2, int Type, bool IsDeleted)
        {
            var retVal = false;
            // Validation comes before the disposal check, so bad IDs report
            // ArgumentOutOfRangeException even on a disposed instance; Item2 also may not be the
            // same item as Item1.
            if (!(Item1 > 0L))
                throw new ArgumentOutOfRangeException("Item1");
            if (Item2 <= 0L || (IDWrapper)Item1 == (IDWrapper)Item2)
                throw new ArgumentOutOfRangeException("Item2");
            if (this.Disposed)
                throw new ObjectDisposedException(this.GetType().FullName);
            else
            {
                var exists = this.Exists(Item1, Item2, Type);
                // Exists matches the pair in either direction, so Delete and the private Update
                // also search both directions. Insert runs only when no row exists and the link is
                // not being deleted.
                if (exists)
                {
                    if (IsDeleted)
                        retVal = this.Delete(Item1, Item2, Type);
                    else
                        retVal = this.Update(Item1, Item2, Type);
                }
                else
                    retVal = (IsDeleted || this.Insert(Item1, Item2, Type));
                // The message is built only on failure and goes to debug output only; the false
                // result still reaches the caller.
                if (!retVal)
                {
                    Debug.WriteLine(
                        "Failed to update " + (exists ? "" : "not") +
                        " existed link <" + ((IDWrapper)Item1).ID + "," + ((IDWrapper)Item2).ID +
                        "> (IsDeleted = " + IsDeleted + ")");
                }
            }
            return retVal;
        }

        /// <summary>
        /// Returns false instead of throwing on invalid input. Matches the pair in either
        /// direction. A query with Type 0 also matches rows stored with type 1: Type 0 finds rows
        /// of type 0 or 1, and Type 1 also finds rows of type 0 or 1.
        /// </summary>
        private bool Exists(ClientID Item1, ClientID Item2, int Type)
        {
            var retVal = false;
            if (Item1 <= 0L || Item2 <= 0L || (IDWrapper)Item1 == (IDWrapper)Item2 ||
                Type < 0)
                return false;
            else
            {
                // Built once per instance, with parameters declared up front; each call below only
                // rewrites their values before executing.
                if (this.ExistsCommand == null)
                {
                    var command = Helpers.SqlHelper.CreateCommand(
                        "SELECT [id] " +
                        "FROM [Links] " +
                        "WHERE ([from_item_id] = @Item1 AND " +
                        "[to_item_id] = @Item2 OR " +
                        "[from_item_id] = @Item2 AND " +
                        "[to_item_id] = @Item1) " +
                        "AND ([linktype_id] = @Type OR " +
                        "(@Type = 0 AND [linktype_id] = 1) OR " +
                        "(@Type = 1 AND [linktype_id] = 0)) " +
                        "LIMIT 1");
                    var p = command.CreateParameter();
                    p.ParameterName = "@Item1";
                    p.DbType = System.Data.DbType.Int64;
                    command.Parameters.Add(p);
                    p = command.CreateParameter();
                    p.ParameterName = "@Item2";
                    p.DbType = System.Data.DbType.Int64;
                    command.Parameters.Add(p);
                    p = command.CreateParameter();
                    p.ParameterName = "@Type";
                    p.DbType = System.Data.DbType.Int32;
                    command.Parameters.Add(p);

                    this.ExistsCommand = command;
                }
                // Items are bound unordered because the WHERE clause already checks both
                // directions.
                this.ExistsCommand.Parameters["@Item1"].Value = Item1;
                this.ExistsCommand.Parameters["@Item2"].Value = Item2;
                this.ExistsCommand.Parameters["@Type"].Value = (Type < 0 ? 0 : Type);

                // ID > 0: exists
                // ID = 0: not exists
                retVal = (Helpers.SqlHelper.ExecuteScalar<long>(this.ExistsCommand, true) > 0L);

                return retVal;
            }
        }

        /// <summary>
        /// Returns the name of the first table in LocalContentTables whose [id] column holds this
        /// ID, or null when ID is not positive or no table has it.
        /// </summary>
        public string GetItemTable(long ID)
        {
            if (!(ID > 0L))
                return null;
            else
            {
                var retVal = (string)null;
                if (this.GetItemTableCache == null)
                    this.GetItemTableCache = new Dictionary<long, string>();
                // Only hits are cached, so an ID found in no table queries all five tables again
                // on every call.
                if (!this.GetItemTableCache.TryGetValue(ID, out retVal))
                {
                    using (var command = Helpers.SqlHelper.CreateCommand(""))
                    {
                        // The loop order of LocalContentTables decides the answer when an ID
                        // appears in more than one table; the break stops the search after the
                        // first match.
                        foreach (var table in ClientLinkDataAdapter.LocalContentTables)
                        {
                            if (!string.IsNullOrEmpty(retVal))
                                break;

                            // The ID is a long formatted into the text, and the table name comes
                            // from the fixed list, so one reused command serves every table.
                            command.CommandText = string.Format(
                                "SELECT [id] " +
                                "FROM [{0}] " +
                                "WHERE [id] = {1} " +
                                "LIMIT 1", table, ID);
                            var exists = Helpers.SqlHelper.ExecuteScalar<long>(command, true);
                            if (exists == ID)
                                retVal = table;
                        }
                        // A hit is added only after a TryGetValue miss, so Add cannot meet a
                        // duplicate key here.
                        if (!string.IsNullOrEmpty(retVal))
                            this.GetItemTableCache.Add(ID, retVal);
                    }
                }
                return retVal;
            }
        }

        /// <summary>
        /// Returns 0 for a non-positive ID or an ID found in no content table. The "tagstypes"
        /// table always yields the fixed value 3000 without a query. Any other table is asked for
        /// the row's [objectid].
        /// </summary>
        public long GetObjectID(long ID)
        {
            if (!(ID > 0L))
                return 0L;
            else
            {
                var table = this.GetItemTable(ID);

                if (string.IsNullOrEmpty(table))
                    return 0L;
                else if (string.Compare(table, "tagstypes", true) == 0)
                    return 3000L;
                else
                {
                    var command = Helpers.SqlHelper.CreateCommand(string.Format(
                        "SELECT [objectid] " +
                        "FROM [{0}] " +
                        "WHERE [id] = {1}", table, ID));
                    // This command is built per call, not cached, because the table name changes;
                    // finally disposes it on every path, including return.
                    try
                    {
                        var retVal = Helpers.SqlHelper.ExecuteScalar<long>(command, false);
                        if (retVal > 0L)
                            return retVal;

                        // Reached only when the row's [objectid] is not positive; a "people" row
                        // then falls back to the Contacts category, and other tables give 0.
                        if (string.Compare(table, "people", true) == 0)
                            return Talnenor.Server.API.SystemCategories.Contacts;
                    }
                    finally
                    {
                        if (command != null)
                            command.Dispose();
                    }
                    return 0L;
                }
            }
        }

        /// <summary>
        /// Only the listed ObjectID values can count as content, and then only when the item's row
        /// lives in "people", "contentitems" or "documents". A null table from GetItemTable
        /// compares unequal to all three, so the result is false.
        /// </summary>
        public bool IsContentObject(long ObjectID, long ID)
        {
            switch (ObjectID)
            {
                case 3000L:
                case 3105L:
                case 3107L:
                case 3108L:
                case 3303L:
                case 3309L:
                case 3311L:
                case 3312L:
                case 3314L:
                case 3704L:
                case 3705L:
                    var table = this.GetItemTable(ID);
                    return string.Compare(table, "people", true) == 0 ||
                           string.Compare(table, "contentitems", true) == 0 ||
                           string.Compare(table, "documents", true) == 0;

                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Returns true when the link was written and also when it was deliberately skipped; false
        /// only when NewID yields a non-positive key.
        /// </summary>
        private bool Insert(ClientID Item1, ClientID Item2, int Type)
        {
            if (!(Item1 > 0L))
                throw new ArgumentOutOfRangeException("Item1");
            if (Item2 <= 0L || (IDWrapper)Item2 == (IDWrapper)Item1)
                throw new ArgumentOutOfRangeException("Item2");
            if (Type < 0)
                throw new ArgumentOutOfRangeException("Type");

            // Pairs flagged by ClientLinkCollection.IsInvalidHelpLink are reported as success
            // without writing a row.
            if (Exchange.ClientLinkCollection.IsInvalidHelpLink(((IDWrapper)Item1).ID, ((IDWrapper)Item2).ID))
                return true;
            else
            {
                if (this.InsertCommand == null)
                {
                    var command = Helpers.SqlHelper.CreateCommand(
                        "INSERT INTO [Links] " +
                        "([id], " +
                        "[source_object_id], " +
                        "[target_object_id]," +
                        "[from_item_id]," +
                        "[to_item_id]," +
                        "[deleted]," +
                        "[synched], " +
                        "[synchdate], " +
                        "[linktype_id], " +
                        "[synchext]) " +
                        "VALUES (@ID, @Object1, @Object2, @Item1, @Item2, 0, 1, @SynchDate, @Type, 1)");
                    var p = command.CreateParameter();
                    p.ParameterName = "@ID";
                    p.DbType = System.Data.DbType.Int64;
                    command.Parameters.Add(p);
                    p = command.CreateParameter();
                    p.ParameterName = "@Object1";
                    p.DbType = System.Data.DbType.Int64;
                    command.Parameters.Add(p);
                    p = command.CreateParameter();
                    p.ParameterName = "@Object2";
                    p.DbType = System.Data.DbType.Int64;
                    command.Parameters.Add(p);
                    p = command.CreateParameter();
                    p.ParameterName = "@Item1";
                    p.DbType = System.Data.DbType.Int64;
                    command.Parameters.Add(p);
                    p = command.CreateParameter();
                    p.ParameterName = "@Item2";
                    p.DbType = System.Data.DbType.Int64;
                    command.Parameters.Add(p);
                    p = command.CreateParameter();
                    p.ParameterName = "@SynchDate";
                    p.DbType = System.Data.DbType.DateTime;
                    command.Parameters.Add(p);
                    p = command.CreateParameter();
                    p.ParameterName = "@Type";
                    p.DbType = System.Data.DbType.Int32;
                    command.Parameters.Add(p);

                    this.InsertCommand = command;
                }
                // If either item has no object ID the link is skipped but still reported as true,
                // so Update logs no failure for it.
                var objectID1 = this.GetObjectID(Item1);
                if (!(objectID1 > 0L))
                    return true;
                var objectID2 = this.GetObjectID(Item2);
                if (!(objectID2 > 0L))
                    return true;

                var key = NewID();
                // Sides are swapped only when Item1 is not a content object and Item2 is. For
                // example, if only Item2 is a content object, the row is stored with Item2 as
                // [from_item_id] and its object ID in [source_object_id]. The ID and object values
                // always move together.
                if (key > 0L)
                {
                    // Swap if nececssary:
                    var swap = !this.IsContentObject(objectID1, Item1);
                    if (swap)
                        swap = this.IsContentObject(objectID2, Item2);

                    this.InsertCommand.Parameters["@Object1"].Value = (!swap ? objectID1 : objectID2);
                    this.InsertCommand.Parameters["@Object2"].Value = (!swap ? objectID2 : objectID1);
                    this.InsertCommand.Parameters["@Item1"].Value = (!swap ? Item1 : Item2);
                    this.InsertCommand.Parameters["@Item2"].Value = (!swap ? Item2 : Item1);
                    // Type 1 is stored as 0, matching how Exists treats the two as equivalent; for
                    // example Type 2 is stored as 2, and Type 1 becomes 0.
                    this.InsertCommand.Parameters["@Type"].Value = (Type >= 0 && Type != 1 ? Type : 0);
                    this.InsertCommand.Parameters["@ID"].Value = key;

                    // The new row is written with [deleted] = 0, [synched] = 1 and [synchext] = 1,
                    // stamped with local time.
                    this.InsertCommand.Parameters["@SynchDate"].Value = DateTime.Now;

                    Helpers.SqlHelper.ExecuteNonQuery(this.InsertCommand);
                    return true;
                }
                else
                    return false;
            }
        }

        /// <summary>
        /// Soft-deletes by setting [deleted] = 1 on rows for the pair in either direction with
        /// exactly this type; it returns true unless execution throws.
        /// </summary>
        private bool Delete(ClientID Item1, ClientID Item2, int Type)
        {
            if(!(Item1 > 0L))
                throw new ArgumentOutOfRangeException("Item1");
            if(Item2 <= 0L || (IDWrapper)Item2 == (IDWrapper)Item1)
                throw new ArgumentOutOfRangeException("Item2");
            if (Type < 0)
                throw new ArgumentOutOfRangeException("Type");

            // Built once and reused; item, type and date parameters are all rewritten on each
            // call.
            if (this.DeleteCommand == null)
            {
                var command = Helpers.SqlHelper.CreateCommand(
                    "UPDATE [Links] "+
                    "SET [deleted] = 1, " +
                    "[synched] = 1, " +
                    "[synchdate] = @SynchDate " +
                    "WHERE ([from_item_id] = @Item1 " +
                    "AND [to_item_id] = @Item2 " +
                    "OR [from_item_id] = @Item2 " +
                    "AND [to_item_id] = @Item1) " +
                    "AND ([linktype_id] = @Type)");
                var p = command.CreateParameter();
                p.ParameterName = "@Item1";
                p.DbType = System.Data.DbType.Int64;
                command.Parameters.Add(p);
                p = command.CreateParameter();
                p.ParameterName = "@Item2";
                p.DbType = System.Data.DbType.Int64;
                command.Parameters.Add(p);
                p = command.CreateParameter();
                p.ParameterName = "@SynchDate";
                p.DbType = System.Data.DbType.DateTime;
                command.Parameters.Add(p);
                p = command.CreateParameter();
                p.ParameterName = "@Type";
                p.DbType = System.Data.DbType.Int32;
                command.Parameters.Add(p);

                this.DeleteCommand = command;
            }
            this.DeleteCommand.Parameters["@Item1"].Value = Item1;
            this.DeleteCommand.Parameters["@Item2"].Value = Item2;
            this.DeleteCommand.Parameters["@Type"].Value = Type;

            this.DeleteCommand.Parameters["@SynchDate"].Value = DateTime.Now;

            Helpers.SqlHelper.ExecuteNonQuery(this.DeleteCommand);
            // Because Insert stores type 1 as 0, a delete for type 1 repeats with type 0 so the
            // stored row is also marked. The repeat call with 0 does not recurse again.
            if (Type == 1)
                return this.Delete(Item1, Item2, 0);
            else
                return true;
        }

        /// <summary>
        /// Mirror of Delete that clears [deleted] to restore a link; like Delete it matches both
        /// directions and exactly this type.
        /// </summary>
        private bool Update(ClientID Item1, ClientID Item2, int Type)
        {
            if (!(Item1 > 0L))
                throw new ArgumentOutOfRangeException("Item1");
            if (Item2 <= 0L || (IDWrapper)Item2 == (IDWrapper)Item1)
                throw new ArgumentOutOfRangeException("Item2");
            if (Type < 0)
                throw new ArgumentOutOfRangeException("Type");

            if (this.UpdateCommand == null)
            {
                var command = Helpers.SqlHelper.CreateCommand(
                    "UPDATE [Links] "+
                    "SET [deleted] = 0, " +
                    "[synched] = 1, " +
                    "[synchdate] = @SynchDate " +
                    "WHERE ([from_item_id] = @Item1 " +
                    "AND [to_item_id] = @Item2 " +
                    "OR [from_item_id] = @Item2 " +
                    "AND [to_item_id] = @Item1) " +
                    "AND ([linktype_id] = @Type)");
                var p = command.CreateParameter();
                p.ParameterName = "@Item1";
                p.DbType = System.Data.DbType.Int64;
                command.Parameters.Add(p);
                p = command.CreateParameter();
                p.ParameterName = "@Item2";
                p.DbType = System.Data.DbType.Int64;
                command.Parameters.Add(p);
                p = command.CreateParameter();
                p.ParameterName = "@SynchDate";
                p.DbType = System.Data.DbType.DateTime;
                command.Parameters.Add(p);
                p = command.CreateParameter();
                p.ParameterName = "@Type";
                p.DbType = System.Data.DbType.Int32;
                command.Parameters.Add(p);

                this.UpdateCommand = command;
            }
            this.UpdateCommand.Parameters["@Item1"].Value = Item1;
            this.UpdateCommand.Parameters["@Item2"].Value = Item2;
            this.UpdateCommand.Parameters["@Type"].Value = Type;

            this.UpdateCommand.Parameters["@SynchDate"].Value = DateTime.Now;

            Helpers.SqlHelper.ExecuteNonQuery(this.UpdateCommand);
            // Same type 1 to type 0 repeat as in Delete, so the row Insert stored as 0 is restored
            // too.
            if (Type == 1)
                return this.Update(Item1, Item2, 0);
            else
                return true;
        }

        /// <summary>
        /// The key source is the General.NewID delegate; calling this before that delegate is
        /// assigned throws NullReferenceException.
        /// </summary>
        private long NewID()
        {
            if(General.NewID == null)
                throw new NullReferenceException();
            return General.NewID();
        }

        /// <summary>
        /// Set at the start of the first Dispose and checked by the public Update.
        /// </summary>
        private bool Disposed = false;

        /// <summary>
        /// Maps an item ID to the content table that holds it; created on first lookup and cleared
        /// on Dispose.
        /// </summary>
        private Dictionary<long, string> GetItemTableCache = null;
        /// <summary>
        /// Each command field is created lazily on first use and reused, and each call rewrites its
        /// shared parameters before executing.
        /// </summary>
        private DbCommand DeleteCommand;
        private DbCommand ExistsCommand;
        private DbCommand GetObjectIDCommand;
        private DbCommand InsertCommand;
        private DbCommand UpdateCommand;

        /// <summary>
        /// Search order for GetItemTable; the first table holding an ID wins, so reordering can
        /// change which table an ID resolves to.
        /// </summary>
        private static readonly string[] LocalContentTables = new string[]
        {
            "tags",
            "tagstypes",
            "contentitems",
            "documents",
            "people",
        };
    }
}
