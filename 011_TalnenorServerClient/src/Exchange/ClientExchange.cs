/*
 * Runs two-way synchronization between local SQL tables (tags, tag types, documents, content
 * items, people, links and profile images) and a remote exchange service, through one lazily
 * created instance. Synchronize starts a session and clears sync history on first use. It then
 * exchanges each changed content table in SynchObject, then links in SynchLinks, then profile
 * images in SynchResources. Each table exchange applies the change lists the server returns, then
 * adds the server's new items, saves both sides and reports the id mapping back. Client and server
 * ids are translated through the ClientToServer and ServerToClient caches, which are filled from
 * conversion tables and SQL lookups and cleared by Reset before every run. IsStopping and Disposed
 * are checked throughout so a run can end early, and FinishSynchronize wakes a caller waiting in
 * EndSynchronize.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.Common;
using System.Data;
using System.Diagnostics;
using Errors = Diagnostic.Errors;
using System.Threading;
using System.Collections;
using System.IO;
using Talnenor.Server.Client.Helpers;
using Talnenor.Server.Client.Data;
using Talnenor.Server.Client.Data.Tables;
using Talnenor.Server.API.Tables;
using Talnenor.Server.API.Exchange;
using Talnenor.Server.API;
using DataRow = System.Data.DataRow;
using DataColumn = System.Data.DataColumn;
using DataTable = System.Data.DataTable;
using Tables = Talnenor.Server.API.Tables;

namespace Talnenor.Server.Client.Exchange
{
	[Diagnostic.Support("support@vendor.example")]
	internal sealed class ClientExchange : IDisposable, IClientExchange
	{
		#region Public Members

		/// <summary>
		/// Milliseconds passed to WaitOne in EndSynchronize. 3,600,000 ms is one hour, after which
		/// the wait returns even if synchronization has not signalled.
		/// </summary>
		private const int SynchronizeTimeout = 3600000;

		/// <summary>
		/// Local table names probed by HasClientSynchronized. TranslateForeignKeys also indexes
		/// this array directly: index 0 is "contentitems" and index 2 is "people", so reordering it
		/// changes which table those conversions query.
		/// </summary>
		private static readonly string[] ClientContentTables = new string[] { "contentitems", "links", "people", "tags", "tagstypes", "documents" };
		/// <summary>
		/// Local tables searched by LocateTable and GetContentItemObjectID. In LocateTable the
		/// first table holding a matching id or synchid wins and is cached, so the order decides
		/// which table an ambiguous id resolves to.
		/// </summary>
		private static readonly string[] ContentTables = new string[] { "contentitems", "tags", "people", "documents" };
		/// <summary>
		/// Backing field of Instance, created on first access.
		/// </summary>
		private static ClientExchange instance;
		/// <summary>
		/// Cooperative stop flag, set by StopSynchronize and by the service Error handler for
		/// non-web errors. Every loop in the exchange checks it and returns early, and only
		/// BeginSynchronize clears it again.
		/// </summary>
		private bool IsStopping = false;
		private bool Disposed = false;
		/// <summary>
		/// Ensures the service Error handler is attached once, on the first IsServiceAvailable
		/// call, rather than once per check.
		/// </summary>
		private bool initService = false;
		/// <summary>
		/// Cached parameterized commands, each created on first use and then reused with new
		/// parameter values. Dispose releases them.
		/// </summary>
		private System.Data.Common.DbCommand AddEventRelationRecordsCommand = null;
		private System.Data.Common.DbCommand GetEventRelatedContactsCommand = null;
		private System.Data.Common.DbCommand GetProfileImageCommand = null;
		private System.Data.Common.DbCommand GetUserProfileImageCommand = null;
		private System.Data.Common.DbCommand InsertProfileImageCommand = null;
		private System.Data.Common.DbCommand IsSystemCommand = null;
		private System.Data.Common.DbCommand IsTagItemCommand = null;
		private System.Data.Common.DbCommand LocateItemByUIDCommand = null;
		/// <summary>
		/// Created by EndSynchronize for its wait and set at the end of Synchronize and in Dispose,
		/// so a waiting caller wakes when a run finishes or the object is disposed.
		/// </summary>
		private AutoResetEvent FinishSynchronize = null;
		/// <summary>
		/// Client ids of content items that the exchange added, modified or deleted on the client
		/// side. Reset does not clear this list, and Dispose sets it to null, after which the adds
		/// are skipped.
		/// </summary>
		private List<long> UpdatedContentItems = new List<long>();
		/// <summary>
		/// Client ids that the server referenced but that have no local row. ModifyAtClient and
		/// DeleteFromClient collect them. SynchObject creates the list lazily, deduplicates it,
		/// hands it to RemoveUndefinedClientRows and clears it after each pass.
		/// </summary>
		private List<long> UndefinedClientRows = null;
		/// <summary>
		/// Memo for LocateTable, mapping an item id to the local table that holds it. Reset does
		/// not clear it, so entries carry over between synchronizations of the same instance.
		/// </summary>
		private Dictionary<long, string> ExistsCache = null;

		/// <summary>
		/// Conversion tables keyed by local table name, compared case-insensitively.
		/// GetLocalConversionTable replaces disposed entries on access.
		/// </summary>
		private Dictionary<string, ClientExchangeConversionTable> Conversions = new Dictionary<string, ClientExchangeConversionTable>(StringComparer.CurrentCultureIgnoreCase);
		/// <summary>
		/// Id caches in both directions, filled by LoadConvertionTable and by the SQL fallback in
		/// ConvertID. Reset clears them before every run through OnBeforeSynchronize.
		/// </summary>
		private Dictionary<ClientID, ServerID> ClientToServer = new Dictionary<ClientID, ServerID>();
		private Dictionary<ServerID, ClientID> ServerToClient = new Dictionary<ServerID, ClientID>();
		/// <summary>
		/// Keys of the form "[table].[field]" mapped to foreign key values that could not be
		/// translated. AddUnmatchItem uses it to warn once per distinct value.
		/// </summary>
		private Dictionary<string, List<long>> UnmatchForeignKeys = new Dictionary<string, List<long>>(StringComparer.CurrentCultureIgnoreCase);
		/// <summary>
		/// Throttle for LoadConvertionTable. One timestamp is shared by all tables, so a call for
		/// any table within 60 seconds of the last load returns without loading.
		/// </summary>
		private DateTime? LastConvertionTableLoadTime = null;
		/// <summary>
		/// Largest clamped run duration seen so far. SynchronizeElapsedPeriod turns it into the
		/// next interval in minutes.
		/// </summary>
		private TimeSpan? SynchronizeElapsedTiming = null;

		/// <summary>
		/// Resolved on every access from the shared services registry, so a replaced exchange
		/// service is picked up without resetting this object.
		/// </summary>
		public IImperaService Service { get { return Services.Instance.Exchange; } }

		/// <summary>
		/// Gives the caller the typed service only when IsServiceAvailable passes and the exchange
		/// is of that type. Exceptions from the check, such as ObjectDisposedException or the
		/// null-service exception, go to debug output and become false, so callers just skip their
		/// server call.
		/// </summary>
		private bool AssertIsServiceAvailable(out TalnenorService Service)
		{
			Service = null;
			try
			{
				if (this.IsServiceAvailable())
				{
					if (this.service != null)
					{
						Service = this.service;
						return true;
					}
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message, ex.GetType().FullName);
			}
			return false;
		}

		private TalnenorService service { get { return this.Service as TalnenorService; } }

		/// <summary>
		/// Throws when disposed or when the exchange is not of the typed service class, so a null
		/// service fails loudly here rather than returning false. The first call also attaches an
		/// Error handler. A WebException is only logged as a warning. Any other error raises
		/// IsStopping through StopSynchronize and is reported through OnError.
		/// </summary>
		private bool IsServiceAvailable()
		{
			if (this.Disposed)
				throw new ObjectDisposedException(this.GetType().FullName);

			TalnenorService service = this.service;
			if (service == null)
				throw new NullReferenceException("SERVICE IS UNDEFINED");

			if (!initService)
			{
				initService = true;
				service.Error += (object sender, ErrorEventArgs e) =>
				{
					if (e.GetException() is System.Net.WebException)
						Errors.OnWarning(this, e.GetException());
					else
					{
						this.StopSynchronize();
						this.OnError(e.GetException());
					}
				};
			}
			return service.IsServiceAvailable();
		}

		/// <summary>
		/// Returns the server items not yet known to the client for one table. The result is null
		/// when stopping, disposed or when the service is unavailable, and SynchObject treats null
		/// and empty alike.
		/// </summary>
		public Dictionary<ServerID, ElementIdentifier> GetNewItems(string Table, long Workspace)
		{
			Dictionary<ServerID, ElementIdentifier> items = null;
			if (this.IsStopping || this.Disposed)
				return items;

			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");

			TalnenorService service;
			if (!this.AssertIsServiceAvailable(out service))
				return null;

			// A positive client workspace id is translated to the server tag id. With Default 0, a
			// workspace that has no mapping becomes 0, just like passing no workspace.
			long ServerWorkspace = 0;
			if (Workspace > 0)
				ServerWorkspace = this.ConvertID((ClientID)Workspace, "tags", 0);

			items = service.GetNewItems(Table, ServerWorkspace);
			return items;
		}

		/// <summary>
		/// Sends the client's links and returns the server's link changes. When stopping it returns
		/// an empty array, but when the service is unavailable it returns null. SynchLinks skips
		/// both.
		/// </summary>
		private ClientLink[] UpdateLinks(ClientLink[] Links, long Workspace)
		{
			ClientLink[] items = null;
			if (this.IsStopping || this.Disposed)
				return new ClientLink[0];

			if (Links == null)
				throw new ArgumentNullException("Links");

			TalnenorService service;
			if (!this.AssertIsServiceAvailable(out service))
				return null;

			long ServerWorkspace = 0;
			if (Workspace > 0)
				ServerWorkspace = this.ConvertID((ClientID)Workspace, "tags", 0);


			items = service.UpdateLinks(Links, ServerWorkspace);
			return items;
		}

		/// <summary>
		/// Sends a snapshot of the client rows for one table and workspace, and receives the
		/// server's change lists. The return value is null when the service is unavailable.
		/// </summary>
		private IContentChanges GetChanges(ClientObjectCollection Items)
		{
			TalnenorService.ContentChanges items = null;

			if (Items == null)
				throw new ArgumentNullException("Items");

			TalnenorService service;
			if (!this.AssertIsServiceAvailable(out service))
				return null;

			ClientContent[] array = Items.ToArray();

			long ServerWorkspace = 0;
			if (Items.Workspace > 0)
				ServerWorkspace = this.ConvertID((ClientID)Items.Workspace, "tags", 0);

			items = service.GetChanges(Items.Table, array, ServerWorkspace);
			

			// The snapshot is only needed for the call, so its references are cleared once the
			// server has answered.
			Array.Clear(array, 0, array.Length);
			array = null;
			return items;
		}

		public void CleanClientHistory()
		{
			this.CleanClientHistory(this.service);
		}

		/// <summary>
		/// Acts only if the service reports itself available. It clears the server's history for
		/// this client first and then resets the local synch columns, so both sides start the next
		/// exchange from an unsynchronized state.
		/// </summary>
		private void CleanClientHistory(TalnenorService Service)
		{
			if (this.Disposed)
				throw new ObjectDisposedException(this.GetType().FullName);

			if (Service != null)
			{
				if (Service.IsAvailable || Service.IsServiceAvailable())
				{
					Service.CleanClientHistory();
					this.CleanAllSynchState();
				}
			}
		}

		private void CleanAllSynchState()
		{
			// All six local sync tables, links included, lose their synched, synchid and synchdate
			// values.
			string[] SynchTables = new string[] { "tags", "tagstypes", "documents", "contentitems", "people", "links" };
			foreach (string Table in SynchTables)
			{
				this.CleanSynchState(Table);
			}
		}

		private void CleanSynchState(string Table)
		{
			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");

			// The table name is concatenated into the SQL. The only caller passes the fixed names
			// above.
			using (DbCommand Command = SqlHelper.CreateCommand("UPDATE [" + Table + "] SET [synched] = 0, [synchid] = 0, [synchdate] = NULL"))
			{
				SqlHelper.ExecuteNonQuery(Command);
			}
		}

		/// <summary>
		/// Asks the server which of the given tables changed on its side. The result is null when
		/// stopping or when the service is unavailable.
		/// </summary>
		private string[] GetServerChangedTables(string[] Tables)
		{
			if (this.IsStopping || this.Disposed)
				return null;

			TalnenorService Service;
			if (!this.AssertIsServiceAvailable(out Service))
				return null;

			return Service.GetChangedTables(Tables);
		}

		/// <summary>
		/// Maps user email addresses to server user ids. The server's array is matched to the input
		/// by position, so callers must keep the order.
		/// </summary>
		private long[] TranslateUsers(string[] Users)
		{
			long[] Items = null;

			if (Users == null || Users.Length <= 0)
				return null;

			TalnenorService Service;
			if (!this.AssertIsServiceAvailable(out Service))
				return null;

			Items = Service.TranslateUsers(Users);
			return Items;
		}

		/// <summary>
		/// Forwards the cube items through the untyped service interface. The service counts as
		/// available if either IsAvailable or IsServiceAvailable is true. Null or empty input
		/// returns null without a call.
		/// </summary>
		public BusinessActivitiesCubeItemCollection UpdateBusinessActivitiesCube(BusinessActivitiesCubeItemCollection Items)
		{
			if (this.Disposed)
				throw new ObjectDisposedException(this.GetType().FullName);

			if (Items == null || Items.Count <= 0)
				return null;

			if (this.Service == null)
				return null;

			if (!this.Service.IsAvailable && !this.Service.IsServiceAvailable())
				return null;

			return this.Service.UpdateBusinessActivitiesCube(Items);
		}

		#endregion

		#region Singleton Design Pattern

		/// <summary>
		/// Lazily creates the single instance on first access, without locking. The private
		/// constructor prevents any other instance.
		/// </summary>
		public static ClientExchange Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ClientExchange();
				}

				return instance;
			}
		}

		#endregion

		public UserInfo GetUserInfo(string Email)
		{
			return Services.Instance.Exchange.GetUserInfo(Email);
		}

		/// <summary>
		/// Each exchange round gets a fresh GUID in "d" format, so the server calls of one round
		/// share a session id and the next round does not reuse it.
		/// </summary>
		private void BeginSession()
		{
			DataRequestArgs.Default.SessionId = Guid.NewGuid().ToString("d");
		}

		private ClientExchange()
		{
		}

		#region IDisposable Members

		/// <summary>
		/// The finalizer runs the same cleanup as Dispose. Dispose suppresses finalization once it
		/// has run.
		/// </summary>
		~ClientExchange()
		{
			((IDisposable)this).Dispose();
		}

		/// <summary>
		/// Disposed is set first so that running loops stop at their next check, and
		/// FinishSynchronize is set so that a caller blocked in EndSynchronize wakes. The cached
		/// commands and conversion tables are disposed, and failures are only reported as warnings.
		/// The finally block then sets every reference to null, even if disposal threw.
		/// </summary>
		void IDisposable.Dispose()
		{
			try
			{
				if (!this.Disposed)
				{
					this.Disposed = true;
					if (this.FinishSynchronize != null)
						this.FinishSynchronize.Set();


					if (this.AddEventRelationRecordsCommand != null)
						this.AddEventRelationRecordsCommand.Dispose();

					if (this.GetEventRelatedContactsCommand != null)
						this.GetEventRelatedContactsCommand.Dispose();

					if (this.IsSystemCommand != null)
						this.IsSystemCommand.Dispose();

					if (this.InsertProfileImageCommand != null)
						this.InsertProfileImageCommand.Dispose();

					if (this.GetUserProfileImageCommand != null)
						this.GetUserProfileImageCommand.Dispose();

					if (this.GetProfileImageCommand != null)
						this.GetProfileImageCommand.Dispose();

					if (this.IsTagItemCommand != null)
						this.IsTagItemCommand.Dispose();

					if (this.LocateItemByUIDCommand != null)
						this.LocateItemByUIDCommand.Dispose();

					if (this.Conversions != null)
					{
						foreach (ClientExchangeConversionTable Conversion in this.Conversions.Values)
							Conversion.Dispose();
						this.Conversions.Clear();
					}

					this.Reset();
					GC.SuppressFinalize(this);
				}
			}
			catch (Exception ex)
			{
				Errors.OnWarning(this, ex);
			}
			finally
			{
				this.Conversions = null;
				this.IsTagItemCommand = null;
				this.AddEventRelationRecordsCommand = null;
				this.GetEventRelatedContactsCommand = null;
				this.UpdatedContentItems = null;
				this.FinishSynchronize = null;
				this.ServerToClient = null;
				this.ClientToServer = null;
				this.UnmatchForeignKeys = null;
				this.GetUserProfileImageCommand = null;
				this.InsertProfileImageCommand = null;
				this.IsSystemCommand = null;
				this.GetProfileImageCommand = null;
				this.LocateItemByUIDCommand = null;
			}
		}

		/// <summary>
		/// Empties the id caches, the undefined-row list and each unmatched foreign key list.
		/// OnBeforeSynchronize calls it, so every run starts with fresh mappings while ExistsCache
		/// and UpdatedContentItems are kept.
		/// </summary>
		private void Reset()
		{
			if (this.ServerToClient != null)
				this.ServerToClient.Clear();

			if (this.ClientToServer != null)
				this.ClientToServer.Clear();

			if (this.UndefinedClientRows != null)
				this.UndefinedClientRows.Clear();

			if (this.UnmatchForeignKeys != null)
			{
				foreach (List<long> foreignKeys in this.UnmatchForeignKeys.Values)
					foreignKeys.Clear();
				this.UnmatchForeignKeys.Clear();
			}
		}

		#endregion

		/// <summary>
		/// True for any non-empty table name, so in SynchObject the ClientModified items of any
		/// named table go to ModifyAtServer rather than ModifyAtClient.
		/// </summary>
		private bool CanModifyAtServer(string Table)
		{
			return (!string.IsNullOrEmpty(Table));
		}

		/// <summary>
		/// The comparison is exact and case-sensitive. For the three listed tables, SynchObject
		/// does not delete a server row for a client deletion and only marks the client row
		/// synched.
		/// </summary>
		private bool CanDeleteFromServer(string Table)
		{
			return (Table != "IMP_Documents" && Table != "IMP_ContentItems" && Table != "IMP_Users");
		}

		/// <summary>
		/// Same three tables as above. For them, a server deletion only marks the client row
		/// synched with the server id, without deleting it.
		/// </summary>
		private bool CanDeleteFromClient(string Table)
		{
			return (Table != "IMP_Documents" && Table != "IMP_ContentItems" && Table != "IMP_Users");
		}

		private bool CanAddToServer(string Table)
		{
			return (!string.IsNullOrEmpty(Table));
		}

		/// <summary>
		/// True when any of the five change lists is non-empty. Conflicts are handled separately
		/// before this check and do not count.
		/// </summary>
		private bool HasChanges(TalnenorService.ContentChanges Changes)
		{
			if (Changes == null)
				return false;

			if (Changes.ClientAdded != null && Changes.ClientAdded.Length > 0)
				return true;

			if (Changes.ClientDeleted != null && Changes.ClientDeleted.Length > 0)
				return true;

			if (Changes.ClientModified != null && Changes.ClientModified.Length > 0)
				return true;

			if (Changes.ServerDeleted != null && Changes.ServerDeleted.Length > 0)
				return true;

			if (Changes.ServerModified != null && Changes.ServerModified.Length > 0)
				return true;

			return false;
		}

		/// <summary>
		/// Returns the foreign key definitions for the five content tables and null for any other
		/// name, in which case TranslateForeignKeys skips the key loop.
		/// </summary>
		private ForeignKey[] GetTableForeignKeys(string Table)
		{
			switch (Table)
			{
				case "IMP_Tags":
					return Tables.Tags.ForeignKeys.ToArray;
				case "IMP_TagsTypes":
					return Tables.Categories.ForeignKeys.ToArray;
				case "IMP_Documents":
					return Tables.Documents.ForeignKeys.ToArray;
				case "IMP_Users":
					return Tables.Users.ForeignKeys.ToArray;
				case "IMP_ContentItems":
					return Tables.ContentItems.ForeignKeys.ToArray;
			}
			return null;
		}

		/// <summary>
		/// Builds one id set from several comma-style option fields of a row, using the implicit
		/// string conversion of OptionsSet. Any exception in reading or parsing discards everything
		/// read so far and returns an empty set.
		/// </summary>
		private OptionsSet<long> GetRecipients(SolidifyDataRow Row, params string[] Fields)
		{
			OptionsSet<long> recipients = "";
			try
			{
				foreach (string Field in Fields)
				{
					string recipient = Talnenor.Server.API.General.Trim(Row.GetValue<string>(Field, ""));
					if (!string.IsNullOrEmpty(recipient))
						recipients += recipient;
				}
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
				recipients = "";
			}
			return recipients;
		}

		/// <summary>
		/// Reads the objectid of the row whose id equals ID from the content tables. It returns
		/// true and sets ObjectID only when the value found is positive.
		/// </summary>
		private bool GetContentItemObjectID(ClientID ID, out ClientID ObjectID)
		{
			ObjectID = 0;
			if (!object.ReferenceEquals(ID, null) && ID > 0)
			{
				foreach (string Table in ClientExchange.ContentTables)
				{
					using (System.Data.Common.DbCommand Command = SqlHelper.CreateCommand("SELECT [objectid] FROM [" + Table + "] WHERE [id] = @ID LIMIT 1"))
					{
						System.Data.Common.DbParameter ParameterID = Command.CreateParameter();
						ParameterID.ParameterName = "@ID";
						ParameterID.DbType = System.Data.DbType.Int64;
						Command.Parameters.Add(ParameterID);
						Command.Parameters["@ID"].Value = (long)ID;

						long objectid = SqlHelper.ExecuteScalar<long>(Command, true);
						if (objectid > 0)
							ObjectID = objectid;
					}
					break;
				}
			}
			return (ObjectID > 0);
		}

		/// <summary>
		/// Works through every API content table in order. A table gets a full exchange only when
		/// it is in the changed list, but every table gets UpdateClientExchange, so the server
		/// receives the current synched id mapping even for unchanged tables. It stops early on
		/// IsStopping or Disposed and always returns true.
		/// </summary>
		private bool SynchObject(long Workspace)
		{
			// A null result from GetChangedTables becomes an empty array, so only the
			// UpdateClientExchange calls run.
			string[] ChangedTables = this.GetChangedTables() ?? new string[0];
			foreach (string Table in Talnenor.Server.API.ContentTables.ToArray)
			{
				if (this.IsStopping || this.Disposed)
					break;

				// Table names are compared case-insensitively because the changed list may come
				// from either side.
				if (Array.Exists<string>(ChangedTables, delegate(string T) { return string.Compare(T, Table, true) == 0; }))
				{
					this.SynchObject(Table, Workspace);
				}

				this.UpdateClientExchange(Table, false, false);
			}
			return true;
		}

		/// <summary>
		/// Exchanges one table. It first applies the server's change lists in a fixed order:
		/// client-modified, server-modified, client-deleted, server-deleted, then client-added. It
		/// saves the server table and then the client table, and reports the mapping and undefined
		/// rows. A second phase adds server items that are new to the client. A stop request inside
		/// a loop returns true with nothing saved for that table.
		/// </summary>
		private bool SynchObject(string Name, long Workspace)
		{
			this.OnSynchronizeProgress(Name, SynchronizeStage.Idle);
			if (this.IsStopping || this.Disposed)
				return false;

			try
			{
				this.OnObjectSynchronizing(Name);

				// Closes the service connection, with a 20-second wait, before the per-table work
				// begins.
				service.Close(new TimeSpan(0, 0, 0, 20));

				Data.Tables.BaseTable contentTable = TablesFactory.Create(this.service, Name);
				try
				{
					if (contentTable == null)
						throw new NullReferenceException("UNDEFINED TABLE (0x04AF10E19D6)");

					int cnt = 0;

					Debug.WriteLine("Start Table: " + Name, "SynchObjects");
					this.OnSynchronizeProgress(Name, SynchronizeStage.Exchange);

					ClientObjectCollection items = ClientObjectCollection.Create(contentTable.TableName, Workspace);
					try
					{
						// The body runs at least once and repeats up to three passes in total
						// while the collection reports IsRepeat. Each pass starts its own session.
						if (items != null)
							while (cnt == 0 || (cnt < 3 && items.IsRepeat))
							{
								this.BeginSession();

								cnt++;

								TalnenorService.ContentChanges Changes = this.GetChanges(items) as TalnenorService.ContentChanges;
								try
								{
									if (Changes != null)
									{
										ClientObjectDataAdapter contentAdapter = ClientObjectDataAdapter.Create(contentTable.TableName);
										if (contentAdapter == null)
											throw new NullReferenceException("UNDEFINED ADAPTER (0x04AF10D2D92)");

										// The adapter must be prepared before CreateDataTable
										// builds the client table for this pass.
										contentAdapter.Prepare(true);
										using (DataTable clientTable = contentAdapter.CreateDataTable())
										{
											if (clientTable == null || string.IsNullOrEmpty(clientTable.TableName) || clientTable.Columns.Count <= 0)
												throw new NullReferenceException("UNDEFINED TABLE (0x04AF10F0494)");

											// Loads the server rows so that the Modify, Delete and
											// Add helpers can look them up by server id.
											contentTable.Fill();

											// Each conflict is resolved by OnConflict, which marks
											// the client row synched to the server id. Conflicts
											// it cannot resolve are only logged.
											if (Changes.Conflicts != null && Changes.Conflicts.Length > 0)
												foreach (MappingID item in Changes.Conflicts)
													if (!this.OnConflict(clientTable, Name, item.ClientID, item.ServerID))
														Errors.OnWarning(this, "CLIENT ITEM #" + ((IDWrapper)item.ClientID).ID + " AT TABLE [" + Name + "] CONFLICTS WITH SERVER ITEM #" + ((IDWrapper)item.ServerID).ID + ".");

											// The list is created on first use and otherwise kept,
											// and it is sorted when it holds more than one entry.
											if (this.UndefinedClientRows == null)
												this.UndefinedClientRows = new List<long>();
											else
												if (this.UndefinedClientRows.Count > 1)
													this.UndefinedClientRows.Sort();

											if (this.HasChanges(Changes))
											{
												MappingID[] mappedItems;

												mappedItems = Changes.ClientModified;
												if (mappedItems != null && mappedItems.Length > 0)
												{
													foreach (MappingID item in mappedItems)
													{
														if (this.IsStopping || this.Disposed)
															return true;

														if (this.CanModifyAtServer(contentTable.TableName))
														{
															if (!this.ModifyAtServer(item, clientTable, contentTable, contentAdapter))
																Errors.OnWarning(this, new ErrorEventArgs(new Exception("CANNOT MODIFY ITEM #" + item.ClientID + " at '" + contentTable.TableName + "' (0x04AF11D7F9C)")));
														}
														else
														{
															if (!this.ModifyAtClient(item, contentTable, clientTable, contentAdapter))
																Errors.OnWarning(this, new ErrorEventArgs(new Exception("CANNOT MODIFY ITEM #" + item.ClientID + " at '" + contentTable.TableName + "' (0x04B6D33D119)")));
														}
													}
													Debug.WriteLine(mappedItems.Length + " item(s) were called for modify at server");
												}

												this.OnSynchronizeProgress(Name, SynchronizeStage.Exchange);
												mappedItems = Changes.ServerModified;
												if (mappedItems != null && mappedItems.Length > 0)
												{
													foreach (MappingID item in mappedItems)
													{
														if (this.IsStopping || this.Disposed)
															return true;

														if (!this.ModifyAtClient(item, contentTable, clientTable, contentAdapter))
															Errors.OnWarning(this, new ErrorEventArgs(new Exception("CANNOT MODIFY ITEM #" + item.ClientID + " at '" + contentTable.TableName + "' (0x04AF11EB03C)")));
													}
													Debug.WriteLine(mappedItems.Length + " item(s) were called for modify at client");
												}

												this.OnSynchronizeProgress(Name, SynchronizeStage.Exchange);
												mappedItems = Changes.ClientDeleted;
												if (mappedItems != null && mappedItems.Length > 0)
												{
													foreach (MappingID item in mappedItems)
													{
														if (this.IsStopping || this.Disposed)
															return true;

														if (this.CanDeleteFromServer(contentTable.TableName))
														{
															if (!this.DeleteFromServer(item, contentTable, clientTable, contentAdapter))
																Errors.OnWarning(this, new ErrorEventArgs(new Exception("CANNOT DELETE ITEM #" + item.ClientID + " at '" + contentTable.TableName + "' (0x04AF119A5A6)")));
														}
														else
														{
															// For tables protected from server deletion, the
															// client row is marked synched with the server id
															// (clientToServer true), so synchdate is left as it
															// was.
															DataRow clientRow = this.GetDataRow(clientTable, "[id] = " + ((IDWrapper)item.ClientID).ID);
															if (clientRow != null)
																this.SetSynch(clientRow, ((IDWrapper)item.ServerID).ID, true);
														}
													}
													Debug.WriteLine(mappedItems.Length + " item(s) were called for delete from server");
												}

												this.OnSynchronizeProgress(Name, SynchronizeStage.Exchange);
												mappedItems = Changes.ServerDeleted;
												if (mappedItems != null && mappedItems.Length > 0)
												{
													foreach (MappingID item in mappedItems)
													{
														if (this.IsStopping || this.Disposed)
															return true;

														if (this.CanDeleteFromClient(contentTable.TableName))
														{
															if (!this.DeleteFromClient(item, contentTable.TableName, clientTable, contentAdapter))
																Errors.OnWarning(this, new ErrorEventArgs(new Exception("CANNOT DELETE ITEM #" + item.ServerID + " (0x04AF11F855F)")));
														}
														else
														{
															// For tables protected from client deletion, the row
															// is kept and marked synched with synchdate set,
															// because clientToServer is false.
															DataRow clientRow = this.GetDataRow(clientTable, "[id] = " + ((IDWrapper)item.ClientID).ID);
															if (clientRow != null)
																this.SetSynch(clientRow, ((IDWrapper)item.ServerID).ID, false);
														}
													}
													Debug.WriteLine(mappedItems.Length + " item(s) were called for delete from client");
												}

												this.OnSynchronizeProgress(Name, SynchronizeStage.Exchange);
												ClientID[] addedItems = Changes.ClientAdded;
												if (addedItems != null && addedItems.Length > 0)
												{
													foreach (ClientID ID in addedItems)
													{
														if (this.IsStopping || this.Disposed)
															return true;

														if (this.CanAddToServer(contentTable.TableName))
														{
															if (!this.AddToServer(ID, clientTable, contentTable, contentAdapter))
																Errors.OnWarning(this, new ErrorEventArgs(new Exception("CANNOT ADD ITEM #" + ID + " (0x04B6D3411CC)")));
														}
														else
														{
															// A null SynchID makes SetSynch keep a positive
															// synchid or copy the row's own id, the same id
															// AddToServer would have used.
															DataRow clientRow = this.GetDataRow(clientTable, "[id] = " + ID);
															if (clientRow != null)
																this.SetSynch(clientRow, null, true);
														}
													}
													Debug.WriteLine(addedItems.Length + " item(s) were called for add to server");
												}
											}

											// Translate Users (From Server)
											if (Name == "IMP_Users")
												this.TranslateUsers(clientTable);

											// When the server update fails, IsUpdate skips saving
											// the client table. Synched flags set in memory are
											// then lost, the rows stay unsynchronized locally, and
											// the next run retries them.
											bool IsUpdate = false;
											if (contentTable.HasChanges())
											{
												IEnumerable<Data.DataRow> Changed;
												Changed = contentTable.GetChanges();
												if (!contentTable.Update())
												{
													string Info = contentTable.GetData(Changed);
													Errors.OnError(this,
														new Exception("CANNOT UPDATE '" + Name + "' TABLE")
														{
															Data = { { "Table", Info.ToString() } }
														});

													IsUpdate = true;
												}
											}
											if (!IsUpdate)
												contentAdapter.UpdateDataTable(clientTable);

											// Reports the synched id mapping for this table to the
											// server right after both sides are saved.
											this.UpdateClientExchange(Name, false, false);

											// cleaning undefined of duplicates
											if (this.UndefinedClientRows.Count > 1)
											{
												this.UndefinedClientRows.Sort();
												for (int i = 1; i < this.UndefinedClientRows.Count; )
													if (this.UndefinedClientRows[i - 1] == this.UndefinedClientRows[i])
														this.UndefinedClientRows.RemoveAt(i);
													else
														i++;
											}

											long[] Undefined = this.UndefinedClientRows.ToArray();
											this.RemoveUndefinedClientRows(Name, Undefined);
											this.UndefinedClientRows.Clear();
										}

										this.OnSynchronizeProgress(Name, SynchronizeStage.Exchange);
										// Second phase: server items that the client does not have
										// yet.
										Dictionary<ServerID, ElementIdentifier> newItems = this.GetNewItems(contentTable.TableName, Workspace);
										if (newItems != null && newItems.Count > 0)
										{
											// Fill items from server
											contentTable.Fill();

											// Build uncertain items list
											List<ServerID> uncertainItems = new List<ServerID>(newItems.Keys);
											List<MappingID> claimedItems = new List<MappingID>();
											// Listeners of BeforeNewClientItemSynchronize may
											// cancel an item, which drops it, or claim it with
											// their own client id. A claimed item is removed from
											// the new list and updated through ModifyAtClient
											// instead of being inserted.
											foreach (ServerID ID in uncertainItems)
											{
												if (this.IsStopping || this.Disposed)
													return true;

												Data.DataRow Row = contentTable.Rows[ID];
												if (Row != null)
												{
													BeforeNewClientItemSynchronizeEventArgs e = new BeforeNewClientItemSynchronizeEventArgs(contentTable.TableName, Row);
													OnBeforeNewClientItemSynchronize(e);
													if (e.Cancel)
														newItems.Remove(ID);
													else
														if (e.Handled && e.ID > 0)
														{
															newItems.Remove(ID);
															MappingID item = new MappingID(e.ID, ID);
															claimedItems.Add(item);
														}
												}
											}
											Debug.WriteLine(newItems.Count + " new item(s) were detected at server.");

											// A fresh client table is needed because the one from
											// the change-list phase was disposed at the end of its
											// using block.
											using (DataTable clientTable = contentAdapter.CreateDataTable())
											{
												if (clientTable == null || string.IsNullOrEmpty(clientTable.TableName) || clientTable.Columns.Count <= 0)
													throw new NullReferenceException("UNDEFINED TABLE (0x04CB7A4F249)");

												# region Update Claimed Items

												foreach (MappingID item in claimedItems)
													if (!this.ModifyAtClient(item, contentTable, clientTable, contentAdapter))
														Errors.OnWarning(this, new ErrorEventArgs(new Exception("CANNOT MODIFY ITEM #" + item.ClientID + " (0x04CB8695B99)")));

												# endregion

												# region Update News

												foreach (KeyValuePair<ServerID, ElementIdentifier> pair in newItems)
												{
													if (this.IsStopping || this.Disposed)
														return true;

													ServerID ID = pair.Key;
													ElementIdentifier identifier = pair.Value;

													if (!this.AddToClient(ID, identifier, contentTable, clientTable, contentAdapter))
														Errors.OnWarning(this, new ErrorEventArgs(new Exception("CANNOT ADD ITEM #" + ID + " (0x04AF11F855F)")));
												}

												// Translate Users (From Server)
												if (Name == "IMP_Users")
													this.TranslateUsers(clientTable);

												// Same rule as in the first phase: a failed server
												// update means the client table is not saved.
												bool IsUpdate = false;
												if (contentTable.HasChanges())
												{
													Debug.WriteLine(newItems.Count + " item(s) were called for add to client");
													IEnumerable<Data.DataRow> Changed;
													Changed = contentTable.GetChanges();
													if (!contentTable.Update())
													{
														string Info = contentTable.GetData(Changed);
														Errors.OnError(this,
															new Exception("CANNOT UPDATE '" + Name + "' TABLE")
															{
																Data = { { "Table", Info.ToString() } }
															});

														IsUpdate = true;
													}
												}
												if (!IsUpdate)
													contentAdapter.UpdateDataTable(clientTable);

												# endregion
											}

											// Sends the mapping again so that rows added in this
											// phase are included.
											this.UpdateClientExchange(Name, false, false);
										}

										this.OnSynchronizeProgress(Name, SynchronizeStage.Exchange);
										Debug.WriteLine("End Table: " + Name, "SynchObjects");
									}
								}
								finally
								{
									// The change lists are disposed at the end of each pass,
									// including when an early return or exception leaves the pass.
									if (Changes != null)
										((IDisposable)Changes).Dispose();
								}
							}
					}
					finally
					{
						if (items != null)
							items.Dispose();
					}
				}
				finally
				{
					if (contentTable != null)
						contentTable.Dispose();
				}
				this.OnSynchronizeProgress(Name, SynchronizeStage.Idle);
				this.OnObjectSynchronized(Name);
			}
			catch (Exception ex)
			{
				// The table name and workspace are attached to the exception data before it is
				// rethrown to Synchronize, which reports it.
				ex.Data.Add("SynchObject.Name", Name);
				ex.Data.Add("SynchObject.Workspace", Workspace);
				throw ex;
			}
			return true;
		}

		/// <summary>
		/// True when the query result differs from ID, meaning the table has no row with that id.
		/// Non-positive ids count as not missing. The table name is concatenated into the SQL.
		/// </summary>
		private bool IsMissing(string Table, long ID)
		{
			if (Table == null)
				throw new ArgumentNullException("Table");

			if (ID <= 0)
				return false;

			return (SqlHelper.ExecuteScalar<long>("SELECT [id] FROM [" + Table + "] WHERE [id] = " + ID + " LIMIT 1", true) != ID);
		}

		/// <summary>
		/// Sends the client ids the server referenced but this client lacks, so the server side can
		/// drop them. It does nothing for an empty list, when stopping, or when the service is
		/// unavailable.
		/// </summary>
		private void RemoveUndefinedClientRows(string Table, long[] Items)
		{
			if (Items == null || Items.Length <= 0)
				return;

			if (this.IsStopping || this.Disposed)
				return;

			TalnenorService Service;
			if (!this.AssertIsServiceAvailable(out Service))
				return;

			Service.RemoveUndefinedClientRows(Table, Items);
		}

		/// <summary>
		/// Marks a live row as synchronized. It throws for deleted or detached rows and for rows
		/// without a named table. Without a positive SynchID, a positive synchid is kept and any
		/// other value becomes the row's own id; for example, a row with id 12345 and no synchid
		/// gets 12345. With a SynchID the value is stored, and synchdate is stamped only for
		/// server-to-client updates.
		/// </summary>
		private void SetSynch(DataRow Row, long? SynchID, bool clientToServer)
		{
			if (Row == null)
				throw new ArgumentNullException("Row");

			switch (Row.RowState)
			{
				case DataRowState.Deleted:
				case DataRowState.Detached:
					throw new ArgumentOutOfRangeException("Row");
			}

			if (Row.Table == null || string.IsNullOrEmpty(Row.Table.TableName))
				throw new ArgumentOutOfRangeException("Row");

			try
			{
				Row["synched"] = true;
				if (SynchID == null || SynchID.Value <= 0)
				{
					if (Row.IsNull("synchid") || ((long)Row["synchid"] <= 0))
						Row["synchid"] = Row["id"];
				}
				else
				{
					Row["synchid"] = SynchID.Value;
					if (!clientToServer)
						Row["synchdate"] = DateTime.Now;
				}

			}
			catch (Exception ex)
			{
				// Before rethrowing, the table name and a bracketed list of its columns are
				// attached to the exception data, to show which expected column is missing.
				ex.Data.Add("SetSynch.Table", Row.Table.TableName);

				StringBuilder Columns = new StringBuilder();
				foreach (DataColumn Column in Row.Table.Columns)
				{
					if (Columns.Length > 0)
						Columns.Append(',');

					Columns.AppendFormat("[{0}]", Column.ColumnName);
				}

				ex.Data.Add("SetSynch.Table.Columns", Columns.ToString());

				throw ex;
			}
		}

		/// <summary>
		/// Collects the distinct emails of rows without a synchid, using a case-insensitive key. It
		/// asks the server for their user ids and writes each positive id into synchid. The second
		/// loop updates every row carrying a translated email, including rows that shared the email
		/// with an unsynched one.
		/// </summary>
		private void TranslateUsers(DataTable Table)
		{
			if (Table == null)
				throw new ArgumentNullException("Table");

			if (Table.Rows.Count > 0)
			{
				SortedList<string, long> List = new SortedList<string, long>(StringComparer.CurrentCultureIgnoreCase);

				Table.BeginLoadData();
				foreach (DataRow Row in Table.Rows)
				{
					long SynchID = GetValue<long>(Row, "synchid", 0);
					if (SynchID <= 0)
					{
						string Email = GetValue<string>(Row, "email", "");
						if (!string.IsNullOrEmpty(Email) && !List.ContainsKey(Email))
							List.Add(Email, 0);
					}
				}
				Table.EndLoadData();

				// Rows are only written when the server answered with one id per email.
				if (this.TranslateUsers(List) > 0)
				{
					Table.BeginLoadData();
					foreach (DataRow Row in Table.Rows)
					{
						string Email = GetValue<string>(Row, "email", "");
						if (!string.IsNullOrEmpty(Email) && List.ContainsKey(Email))
						{
							long ServerID = List[Email];
							if (ServerID > 0)
								SetValue(Row, "synchid", ServerID);
						}
					}
					Table.EndLoadData();
				}
				List.Clear();
				List = null;
			}
		}

		/// <summary>
		/// Sends the emails in the sorted key order and writes the returned ids back by position.
		/// It returns the number of emails it assigned, or 0 when the reply is missing or has a
		/// different length.
		/// </summary>
		private int TranslateUsers(SortedList<string, long> List)
		{
			int nRet = 0;
			if (List.Count > 0)
			{
				string[] items = new string[List.Count];
				List.Keys.CopyTo(items, 0);
				long[] IDs = TranslateUsers(items);
				if (IDs != null && IDs.Length == items.Length)
				{
					nRet = 0;
					for (; nRet < items.Length; nRet++)
						List[items[nRet]] = IDs[nRet];
				}
				IDs = null;
				items = null;
			}
			return nRet;
		}

		/// <summary>
		/// Resolves a client/server id conflict by marking the client row synched to the server id
		/// with synchdate set. The table name is first normalized to its API spelling and must be a
		/// known content table. Only content items, documents and users are resolved; any other
		/// table, an empty table or a non-positive id returns false, and the caller only warns.
		/// </summary>
		private bool OnConflict(DataTable Table, string Object, ClientID SourceID, ServerID TargetID)
		{
			if (string.IsNullOrEmpty(Object))
				throw new ArgumentNullException("Object");
			if (Table == null)
				throw new ArgumentNullException("Table");
			Object = Array.Find<string>(Talnenor.Server.API.ContentTables.ToArray, delegate(string T) { return string.Compare(T, Object, true) == 0; });
			if (string.IsNullOrEmpty(Object))
				throw new ArgumentOutOfRangeException("Object");

			if (Table.Rows.Count <= 0)
				return false;

			if (object.ReferenceEquals(SourceID, null) || SourceID <= 0)
				return false;

			if (object.ReferenceEquals(TargetID, null) || TargetID <= 0)
				return false;

			switch (Object)
			{
				case "IMP_ContentItems":
				case "IMP_Documents":
				case "IMP_Users":
					DataRow Row = GetDataRow(Table, "[ID] = " + ((IDWrapper)SourceID).ID);
					if (Row == null)
						return false;

					SetSynch(Row, (long)TargetID, false);
					return true;
			}
			return false;
		}

		/// <summary>
		/// Copies one new client row into the server table. Ids below 10000 outside IMP_Users
		/// return true without sending. A duplicate or an item that fails validation returns false,
		/// and an item failing confidentiality returns true without sending. Otherwise the server
		/// row is added with the same numeric id, the client row is marked synched, and the new
		/// row's foreign keys are translated; an untranslatable critical key throws.
		/// </summary>
		private bool AddToServer(ClientID SourceID, DataTable Source, BaseTable Target, ClientObjectDataAdapter Adapter)
		{
			try
			{
				if (this.IsStopping || this.Disposed)
					return true;

				OnSynchronizeProgress(Target.TableName, SynchronizeStage.ClientToServer);
				if (SourceID <= 0)
					throw new ArgumentOutOfRangeException("SourceID");

				if (string.Compare(Target.TableName, "IMP_Users", true) != 0)
					if (SourceID < 10000)
						return true;

				DataRow Row = GetDataRow(Source, "[ID] = " + SourceID);
				if (Row == null)
					throw new NullReferenceException("UNDEFINED ROW #" + SourceID + " (0x04AF1871D06)");

				IContentTable contentTarget = Target as IContentTable;
				if (contentTarget == null)
					throw new NotSupportedException("UNSUPPORTED TABLE (0x04AF730E80F)");

				if (!this.OnValidateItem(Target.TableName, SourceID, false))
					return false;

				// A server row that already exists under this id counts as a duplicate and is not
				// overwritten.
				if (Target.Rows.Contains(SourceID))
				{
					Errors.OnWarning(this, new InvalidDataException("DUPLICATED ITEM (0x04AF1A19823)"));

					return false;
				}

				this.OnBeforeSynchronizeServerItem(Target.TableName, Row, SynchronizeAction.Insert);

				Dictionary<string, IConvertible> ColumnValues = new Dictionary<string, IConvertible>();
				foreach (DataColumn Column in Source.Columns)
				{
					// The adapter maps each client column to its server field. Columns with no
					// server counterpart are left out.
					string TargetColumn = Adapter.ClientToServer(Column.ColumnName);
					if (!string.IsNullOrEmpty(TargetColumn))
					{
						if (Row.IsNull(Column))
							ColumnValues.Add(TargetColumn, DBNull.Value);
						else
						{
							
							IConvertible value = (IConvertible)Row[Column];

							// Followers are not copied. For documents, content items and tags the
							// server value becomes the local user id if the row is starred and
							// otherwise empty; for users it is always empty.
							if ((string.Compare(Target.TableName, "IMP_Documents", true) == 0 && string.Compare(TargetColumn, Tables.Documents.Fields.Followers, true) == 0) ||
										(string.Compare(Target.TableName, "IMP_ContentItems", true) == 0 && string.Compare(TargetColumn, Tables.ContentItems.Fields.Followers, true) == 0)
										|| (string.Compare(Target.TableName, "IMP_Tags", true) == 0 && string.Compare(TargetColumn, Tables.Tags.Fields.Followers, true) == 0))
							{
								SolidifyDataRow SolidifyRow = (SolidifyDataRow)Row;
								bool Starred = SolidifyRow.GetValue<bool>("starred", false);
								if (Starred)
									value = General.LocalUserID.ToString();
								else
									value = "";
							}
                            else if (string.Compare(Target.TableName, "IMP_Users", true) == 0 && string.Compare(TargetColumn, Tables.Users.Fields.Followers, true) == 0)
								value = "";
							
							ColumnValues.Add(TargetColumn, value);
						}
					}
				}



				// Content items also carry the client UID. Recipients are rebuilt from the to and
				// cc fields plus the sender; for example, to "4", cc "7" and sender 9 give the set
				// {4, 7, 9}. A non-empty originaluid replaces the UID column value.
				if (string.Compare(Target.TableName, "IMP_ContentItems", true) == 0)
				{
					ColumnValues.Add(Tables.ContentItems.Fields.ClientUID, General.ClientUID);

					SolidifyDataRow SolidifyRow = (SolidifyDataRow)Row;

					OptionsSet<long> Recipients = new OptionsSet<long>();
					Recipients += SolidifyRow.GetValue<string>("to", "");
					Recipients += SolidifyRow.GetValue<string>("cc", "");

					// Keep the sender among the recipients
					long senderid = SolidifyRow.GetValue<long>("sender", 0);
					string OriginalUid = SolidifyRow.GetValue<string>("originaluid", "");
					if (senderid > 0)
						Recipients += senderid;

					if (ColumnValues.ContainsKey(Tables.ContentItems.Fields.Recipients))
						ColumnValues.Remove(Tables.ContentItems.Fields.Recipients);

					ColumnValues.Add(Tables.ContentItems.Fields.Recipients, Recipients.OptionsText);

					if (!string.IsNullOrEmpty(OriginalUid))
						ColumnValues[Tables.ContentItems.Fields.UID] = OriginalUid;
				}

				// A confidential item the local user may not see is skipped, and true is returned
				// so the caller raises no warning.
				if (string.Compare(Target.TableName, "IMP_Documents", true) == 0 ||
					string.Compare(Target.TableName, "IMP_ContentItems", true) == 0)
					if (!this.ValidateConfidentiality(Adapter, Row, Target.TableName))
						return true;

				// The server row reuses the client's numeric id. SetSynch with null then stores
				// that same id as the client row's synchid.
				ServerID ServerID = (ServerID)((IDWrapper)SourceID).ID;
				Data.DataRow TargetRow = Target.Rows.Add(ServerID, ColumnValues);

				if (TargetRow == null)
					throw new NullReferenceException("CANNOT ADD ROW (0x04AF1A22000)");

				ColumnValues.Clear();
				ColumnValues = null;

				this.SetSynch(Row, null, true);

				#region Handle Foreign Keys

				if (!this.TranslateForeignKeys(Target.TableName, (SolidifyDataRow)TargetRow, false, true))
					throw new Exception("CANNOT TRANSLATE NEW ITEM (0x04B16108B1D)");

				#endregion

				return true;
			}
			catch (Exception ex)
			{
				ex.Data.Add("AddToServer.SourceID", ((IDWrapper)SourceID).ID);
				if (Source != null)
					ex.Data.Add("AddToServer.Source", Source.TableName);

				throw ex;
			}
		}

		/// <summary>
		/// Inserts or refreshes a client row from a new server item. A server row missing from the
		/// loaded table returns false. Ids below 10000 outside IMP_Users return true without
		/// changes. When the adapter cannot insert, nothing is written, but content item ids are
		/// still recorded.
		/// </summary>
		private bool AddToClient(ServerID SourceID, ElementIdentifier Identifier, BaseTable Source, DataTable Target, ClientObjectDataAdapter Adapter)
		{
			try
			{
				if (this.IsStopping || this.Disposed)
					return true;

				OnSynchronizeProgress(Source.TableName, SynchronizeStage.ServerToClient);
				if (SourceID <= 0)
					throw new ArgumentOutOfRangeException("SourceID");

				if (Identifier == null)
					throw new ArgumentNullException("Identifier");

				Data.DataRow Row = Source.Rows.TryGet(SourceID);
				if (Row == null)
					return false;

				IContentTable contentSource = Source as IContentTable;
				if (contentSource == null)
					throw new NotSupportedException("UNSUPPORTED TABLE (0x04AF731A37F)");

				if (string.Compare(Source.TableName, "IMP_Users", true) != 0)
				{
					if (SourceID < 10000)
						return true;
				}

				ClientID ClientID = (ClientID)((IDWrapper)SourceID).ID;
				DataRow TargetRow = null;

				// A client row matching the identifier is refreshed instead of a second row being
				// inserted.
				TargetRow = ElementIdentifiers.Locate(Source.TableName, Target, Identifier);

				# region Validate Confidentiality

				if (string.Compare(Source.TableName, "IMP_Documents", true) == 0 ||
					string.Compare(Source.TableName, "IMP_ContentItems", true) == 0)
					if (!this.ValidateConfidentiality(Adapter, Row, Source.TableName))
					{
						// Even when the user may not see the item, an already matching client row
						// is linked to the server id, so it is not offered as new again.
						if (TargetRow != null)
							SetSynch(TargetRow, SourceID, false);

						return true;
					}

				# endregion

				if (Adapter.CanInsert)
				{
					if (TargetRow == null)
						TargetRow = Target.Rows.Add();
					else
						ClientID = (ClientID)this.GetValue<long>(TargetRow, "id", 0);

					// Copies every mapped server column, turning nulls into DBNull.
					foreach (Data.DataColumn Field in Source.Columns)
					{
						string TargetColumn = Adapter.ServerToClient(Field.ColumnName);
						if (!string.IsNullOrEmpty(TargetColumn))
							SetValue(TargetRow, TargetColumn, Row.IsNull(Field.ColumnName) ? DBNull.Value : Row[Field.ColumnName]);
					}
					SetValue(TargetRow, "id", ClientID);
					SetValue(TargetRow, "deleted", false);
					SetSynch(TargetRow, SourceID, false);

					// Tags and tag types received from the server get ispublic 2.
					if (string.Compare(Source.TableName, "IMP_Tags", true) == 0 ||
						string.Compare(Source.TableName, "IMP_TagsTypes", true) == 0)
						SetValue(TargetRow, "ispublic", 2);


					// A tag whose stakeholder is the local user is starred on the client.
					if (string.Compare(Source.TableName, "IMP_Tags", true) == 0 && !TargetRow.IsNull("stakeholder"))
					{
						bool Starred = !TargetRow.IsNull("starred") && (bool)TargetRow["starred"];
						if (!Starred)
						{
							long UserID = (long)TargetRow["stakeholder"];
							if (UserID > 0 && UserID == General.LocalUserID)
								TargetRow["starred"] = true;
						}
					}

					// Ensures the document name ends with its extension. For example, name
					// "report" with extension "pdf" becomes "report.pdf" with extension ".pdf". An
					// empty extension becomes "." and the name becomes "report.".
					if (string.Compare(Source.TableName, "IMP_Documents", true) == 0 && !TargetRow.IsNull("name"))
					{
						string name = (string)TargetRow["name"];
						string ext = TargetRow.IsNull("extension") ? "" : (string)TargetRow["extension"];
						if (string.IsNullOrEmpty(ext))
							ext = ".";
						if (!ext.StartsWith("."))
							ext = "." + ext;
						if (!name.EndsWith(ext, StringComparison.CurrentCultureIgnoreCase))
							name += ext;
						TargetRow["extension"] = ext;
						TargetRow["name"] = name;
					}

					#region Handle Foreign Keys

					// Translates the server ids in the new client row to client ids. An
					// untranslatable critical key throws and aborts the table.
					if (!this.TranslateForeignKeys(Source.TableName, (SolidifyDataRow)TargetRow, true, true))
						throw new Exception("CANNOT TRANSLATE NEW ITEM (0x04B16139ED5)");

					#endregion

					# region Followers

					if (string.Compare(Source.TableName, "IMP_Documents", true) == 0 ||
						string.Compare(Source.TableName, "IMP_ContentItems", true) == 0 ||
						string.Compare(Source.TableName, "IMP_Users", true) == 0 ||
						string.Compare(Source.TableName, "IMP_Tags", true) == 0)
					{
						string FollowersField = Adapter.ServerToClient("Followers");
						string Followers = Row.GetValue<string>("Followers", "");
						OptionsSet<long> FollowersSet = Followers ?? "";

						// SetSynch above has just set synched, so this takes the branch that sets
						// starred from whether the server's follower list contains the local user.
						bool IsSynched = (!TargetRow.IsNull("synched") && (bool)TargetRow["synched"]);
						bool IRequestedThis;
						if (IsSynched)
						{
							IRequestedThis = !OptionsSet<long>.IsNullOrEmpty(FollowersSet) && FollowersSet.Contains(General.LocalUserID);
							TargetRow["starred"] = IRequestedThis;
						}
						else
							IRequestedThis = (!TargetRow.IsNull("starred") && (bool)TargetRow["starred"]);

						if (IRequestedThis)
							FollowersSet += General.LocalUserID;
						else
							FollowersSet -= General.LocalUserID;

						TargetRow[FollowersField] = FollowersSet.ToString();
					}

					# endregion

					this.OnAfterSynchronizeClientItem(Source.TableName, TargetRow, SynchronizeAction.Insert);
				}

				if (this.UpdatedContentItems != null)
					if (string.Compare(Source.TableName, "IMP_ContentItems", true) == 0)
						this.UpdatedContentItems.Add(ClientID);

				return true;
			}
			catch (Exception ex)
			{
				ex.Data.Add("AddToClient.SourceID", ((IDWrapper)SourceID).ID);
				if (Source != null)
					ex.Data.Add("AddToClient.Source", Source.TableName);
				throw ex;
			}
		}

		/// <summary>
		/// Pushes one client row's edits onto its server row. Ids below 10000 outside IMP_Users and
		/// items hidden by confidentiality return true without changes. A failed validation or a
		/// missing row on either side returns false. Otherwise the mapped columns are copied with
		/// per-field merge rules, the client row is marked synched, and the server row's foreign
		/// keys are translated.
		/// </summary>
		private bool ModifyAtServer(MappingID item, DataTable Source, BaseTable Target, ClientObjectDataAdapter Adapter)
		{
			try
			{
				if (IsStopping || Disposed)
					return true;

				OnSynchronizeProgress(Target.TableName, SynchronizeStage.ClientToServer);

				if (string.Compare(Target.TableName, "IMP_Users", true) != 0)
					if (item.ClientID < 10000)
						return true;

				ServerID ID = item.ServerID;
				ClientID clientID = item.ClientID;

				if (ID <= 0)
					throw new ArgumentOutOfRangeException("Target");

				if (!this.OnValidateItem(Target.TableName, clientID, false))
					return false;

				Data.DataRow TargetRow = Target.Rows.TryGet(ID);
				if (TargetRow == null)
				{
					Errors.OnWarning(this,
						new NullReferenceException("UNDEFINED SERVER ROW #" + ID + " (0x04F17118F64)"));
					return false;
				}

				IContentTable contentTarget = Target as IContentTable;
				if (contentTarget == null)
					throw new NotSupportedException("UNSUPPORTED TABLE (0x04AF6247816)");

				DataRow Row = GetDataRow(Source, "[ID] = " + clientID);
				if (Row == null)
				{
					Errors.OnWarning(this,
						new NullReferenceException("UNDEFINED CLIENT ROW #" + ID + " (0x04AF1BA57C5)"));
					return false;
				}

				if (string.Compare(Target.TableName, "IMP_Documents", true) == 0 ||
									string.Compare(Target.TableName, "IMP_ContentItems", true) == 0)
					if (!this.ValidateConfidentiality(Adapter, Row, Target.TableName))
						return true;

				this.OnBeforeSynchronizeServerItem(Target.TableName, Row, SynchronizeAction.Modify);

				// Before copying, the client creator is overwritten with the client id of the
				// server's creator, so the creator is never pushed from the client.
				string creatorFieldName = Adapter.ClientToServer("creator");
				if (!string.IsNullOrEmpty(creatorFieldName))
					if (!TargetRow.IsNull(creatorFieldName))
						Row["creator"] = this.ConvertID((ServerID)TargetRow.GetValue<long>(creatorFieldName, 0), "people", null);


				foreach (Data.DataColumn TargetColumn in Target.Columns)
				{
					string sourceColumn = TargetColumn.ColumnName;
					string FieldName = Adapter.ServerToClient(sourceColumn);
					// id and deleted are skipped, as are fields the adapter does not allow to be
					// modified.
					if (!string.IsNullOrEmpty(FieldName))
						if (string.Compare(FieldName, "id", true) != 0 &&
							string.Compare(FieldName, "deleted", true) != 0)
						{
							if (Adapter.CanModify(FieldName))
							{
								IConvertible o = (IConvertible)(Row.IsNull(FieldName) ? DBNull.Value : Row[FieldName]);
								if (string.Compare(Target.TableName, "IMP_Tags", true) == 0)
								{
									if (string.Compare(FieldName, "lastused", true) == 0)
									{
										// For tags, lastused keeps the later of the two dates. For
										// example, a local date of the 3rd and a server date of
										// the 5th give the 5th.
										DateTime LocalLastUsed = Row.IsNull("lastused") ? DateTime.MinValue : (DateTime)Row["lastused"];
										DateTime ServerLastUsed = TargetRow.GetValue<DateTime>(sourceColumn, DateTime.MinValue);
										if (LocalLastUsed < ServerLastUsed)
											o = ServerLastUsed;
									}
									else if (string.Compare(FieldName, "uniqueid", true) == 0)
									{
										// A non-empty server uniqueid wins; otherwise the local
										// one is sent.
										string LocalUID = Row.IsNull("uniqueid") ? "" : (string)Row["uniqueid"];
										string ServerUID = TargetRow.GetValue<string>(sourceColumn, "");
										o = string.IsNullOrEmpty(ServerUID) ? LocalUID : ServerUID;
									}
								}

								if ((string.Compare(Target.TableName, "IMP_Documents", true) == 0 && string.Compare(sourceColumn, Tables.Documents.Fields.Followers, true) == 0) ||
									(string.Compare(Target.TableName, "IMP_ContentItems", true) == 0 && string.Compare(sourceColumn, Tables.ContentItems.Fields.Followers, true) == 0) ||
									(string.Compare(Target.TableName, "IMP_Users", true) == 0 && string.Compare(sourceColumn, Tables.Users.Fields.Followers, true) == 0) ||
									(string.Compare(Target.TableName, "IMP_Tags", true) == 0 && string.Compare(sourceColumn, Tables.Tags.Fields.Followers, true) == 0))
								{
									// The server follower list is kept, with only the local user
									// added or removed according to the client's starred flag.
									bool starred = !Row.IsNull("starred") && (bool)Row["starred"];
									string dynamicValue = TargetRow.GetValue<string>(sourceColumn, "") ?? "";
									OptionsSet<long> FollowersSet = (OptionsSet<long>)(dynamicValue ?? "");

									if (starred)
										o = (FollowersSet + General.LocalUserID).ToString();
									else
										o = (FollowersSet - General.LocalUserID).ToString();
								}


								if (string.Compare(Target.TableName, "IMP_Documents", true) == 0)
								{
									if (string.Compare(FieldName, "hash", true) == 0)
									{
										// A non-empty server hash is kept in place of the client
										// value.
										string hash = TargetRow.GetValue<string>(sourceColumn, "");
										if (!string.IsNullOrEmpty(hash))
											o = hash;
									}
								}

								if (string.Compare(Target.TableName, "IMP_ContentItems", true) == 0)
								{
									if (string.Compare(FieldName, "isemail", true) == 0)
									{
										// isemail becomes true if either side has it set.
										bool sqlValue = !Row.IsNull("isemail") && (bool)Row["isemail"];
										bool serverValue = TargetRow.GetValue<bool>(sourceColumn, false);
										o = sqlValue || serverValue;
									}
								}

								if (string.Compare(Target.TableName, "IMP_Users", true) == 0)
								{
									if (string.Compare(FieldName, "activelogonname", true) == 0)
									{
										// A non-empty server logon name wins over the local one.
										string LocalActiveLogonName = Row.IsNull("activelogonname") ? "" : (string)Row["activelogonname"];
										string ServerActiveLoginName = TargetRow.GetValue<string>(sourceColumn, "");
										o = string.IsNullOrEmpty(ServerActiveLoginName) ? LocalActiveLogonName : ServerActiveLoginName;
									}
								}

								TargetRow[sourceColumn] = o;
							}
						}
				}
				// Stores the server id as synchid. Because clientToServer is true, synchdate is
				// not touched.
				this.SetSynch(Row, ID, true);

				#region Handle Foreign Keys

				if (!this.TranslateForeignKeys(Target.TableName, (SolidifyDataRow)TargetRow, false, false))
					throw new Exception("CANNOT TRANSLATE NEW ITEM (0x04B16144602)");

				#endregion

				return true;
			}
			catch (Exception ex)
			{
				if (item != null)
					ex.Data.Add("ModifyAtServer.item.ClientID", item.ClientID);
				if (item != null)
					ex.Data.Add("ModifyAtServer.item.ServerID", item.ServerID);
				if (Source != null)
					ex.Data.Add("ModifyAtServer.Source", Source.TableName);

				throw ex;
			}
		}

		/// <summary>
		/// Pulls one server row's values into its client row. Ids below 10000 outside IMP_Users
		/// return true without changes. A missing client row is queued in UndefinedClientRows when
		/// the local table lacks it, and returns false, as does a missing server row. An item
		/// hidden by confidentiality returns true untouched. Otherwise the mapped columns are
		/// copied with merge rules, the row is marked synched and its foreign keys and followers
		/// are translated.
		/// </summary>
		private bool ModifyAtClient(MappingID item, BaseTable Source, DataTable Target, ClientObjectDataAdapter Adapter)
		{
			try
			{
				if (IsStopping || Disposed)
					return true;

				OnSynchronizeProgress(Source.TableName, SynchronizeStage.ServerToClient);

				ClientID ID = item.ClientID;
				if (ID <= 0)
					throw new ArgumentOutOfRangeException("Target");

				if (string.Compare(Source.TableName, "IMP_Users", true) != 0)
					if (item.ClientID < 10000)
						return true;

				DataRow Row = GetDataRow(Target, "[ID] = " + ID);
				if (Row == null)
				{
					// Only rows that the local table really lacks are queued. A row that exists
					// but is filtered out of the DataTable is not queued.
					if (this.IsMissing(Adapter.LocalTable, ID))
						this.UndefinedClientRows.Add(ID);

					Errors.OnWarning(this,
						new NullReferenceException("UNDEFINED CLIENT ROW #" + ID + " (0x04DEB71FA92)")
						{
							Data = {
								{ "Table", Target.TableName }
							}
						});
					return false;
				}

				ServerID ServerID = item.ServerID;
				if (ServerID <= 0)
					throw new ArgumentOutOfRangeException("Source");

				Data.DataRow TargetRow = Source.Rows.TryGet(ServerID);
				if (TargetRow == null)
				{
					Errors.OnWarning(this,
						new NullReferenceException("UNDEFINED SERVER ROW #" + ServerID + " (0x04DEB71FA92)")
						{
							Data = {
								{ "Table", Target.TableName }
							}
						});
					return false;
				}

				// The creator id is translated from the server's people id before the
				// confidentiality check reads the server row.
				string creatorFieldName = Adapter.ClientToServer(Tables.ContentItems.Fields.CreatorID);
				if (!string.IsNullOrEmpty(creatorFieldName))
					if (!TargetRow.IsNull(creatorFieldName))
						Row[Tables.ContentItems.Fields.CreatorID] = this.ConvertID((ServerID)TargetRow.GetValue<long>(creatorFieldName, 0), "people", null);

				if (string.Compare(Source.TableName, "IMP_Documents", true) == 0 ||
					string.Compare(Source.TableName, "IMP_ContentItems", true) == 0)
					if (!this.ValidateConfidentiality(Adapter, TargetRow, Source.TableName))
						return true;

				IContentTable contentSource = Source as IContentTable;
				if (contentSource == null)
					throw new NotSupportedException("UNSUPPORTED TABLE (0x04AF7326817)");

				foreach (DataColumn TargetColumn in Target.Columns)
				{
					string sourceColumn = TargetColumn.ColumnName;
					string FieldName = Adapter.ClientToServer(sourceColumn);
					if (!string.IsNullOrEmpty(FieldName))
						if (Adapter.CanModify(TargetColumn.ColumnName))
							if (string.Compare(FieldName, Tables.Table.Fields.ID, true) != 0 &&
								string.Compare(TargetColumn.ColumnName, "deleted", true) != 0)
							{
								IConvertible o = (IConvertible)(TargetRow.IsNull(FieldName) ? DBNull.Value : TargetRow[FieldName]);
								if (string.Compare(Source.TableName, "IMP_Tags", true) == 0)
								{
									if (string.Compare(FieldName, Tables.Tags.Fields.LastUsed) == 0)
									{
										DateTime LocalLastUsed = Row.IsNull(Tables.Tags.Fields.LastUsed.Name) ? DateTime.MinValue : (DateTime)Row[Tables.Tags.Fields.LastUsed.Name];
										DateTime ServerLastUsed = TargetRow.GetValue<DateTime>(Tables.Tags.Fields.LastUsed.Name, DateTime.MinValue);
										// For tags, lastused keeps the later date, mirroring
										// ModifyAtServer.
										if (ServerLastUsed < LocalLastUsed)
											o = LocalLastUsed;
									}
									else if (string.Compare(FieldName, Tables.Tags.Fields.UniqueID, true) == 0)
									{
										string LocalUID = Row.IsNull(Tables.Tags.Fields.UniqueID.Name) ? "" : (string)Row[Tables.Tags.Fields.UniqueID.Name];
										string ServerUID = TargetRow.GetValue<string>(Tables.Tags.Fields.UniqueID.Name, "");
										// A non-empty local uniqueid wins here, the reverse of the
										// server-side rule.
										o = (string.IsNullOrEmpty(LocalUID)) ? ServerUID : LocalUID;
									}
								}
								else if (string.Compare(Source.TableName, "IMP_ContentItems", true) == 0)
								{
									if (string.Compare(FieldName, Tables.ContentItems.Fields.IsEmail, true) == 0)
									{
										bool sqlValue = !Row.IsNull("isemail") && (bool)Row["isemail"];
										bool serverValue = TargetRow.GetValue<bool>(Tables.ContentItems.Fields.IsEmail.Name, false);
										// isemail becomes true if either side has it set.
										o = sqlValue || serverValue;
									}
								}
								SetValue(Row, TargetColumn.ColumnName, o);
							}
				}
				// The id is written back and the row is undeleted, because the copy loop skipped
				// both columns.
				SetValue(Row, "id", ID);
				SetValue(Row, "deleted", false);
				// Marks the row synched with the server id and stamps synchdate.
				SetSynch(Row, ((IDWrapper)item.ServerID).ID, false);

				if (string.Compare(Source.TableName, "IMP_Tags", true) == 0 && !Row.IsNull("stakeholder"))
				{
					bool Starred = !Row.IsNull("starred") && (bool)Row["starred"];
					if (!Starred)
					{
						long UserID = (long)Row["stakeholder"];
						if (UserID > 0 && UserID == General.LocalUserID)
							Row["starred"] = true;
					}
				}

				#region Handle Foreign Keys

				if (!this.TranslateForeignKeys(Source.TableName, (SolidifyDataRow)Row, true, false))
					throw new Exception("CANNOT TRANSLATE NEW ITEM (0x04B16148443)");

				#endregion

				#region Handle Followers

				if (string.Compare(Source.TableName, "IMP_Documents", true) == 0 ||
						string.Compare(Source.TableName, "IMP_ContentItems", true) == 0 ||
						string.Compare(Source.TableName, "IMP_Users", true) == 0 ||
						string.Compare(Source.TableName, "IMP_Tags", true) == 0)
				{
					string FollowersField = Adapter.ServerToClient("Followers");
					string Followers = TargetRow.GetValue<string>("Followers", "");
					OptionsSet<long> FollowersSet = (OptionsSet<long>)(Followers ?? "");

					// SetSynch has just set synched, so starred follows the server's follower list
					// and the list is then re-saved with the local user added or removed.
					bool IsSynched = (!Row.IsNull("synched") && (bool)Row["synched"]);
					bool IRequestedThis;
					if (IsSynched)
					{
						IRequestedThis = !OptionsSet<long>.IsNullOrEmpty(FollowersSet) && FollowersSet.Contains(General.LocalUserID);
						Row["starred"] = IRequestedThis;
					}
					else
						IRequestedThis = (!Row.IsNull("starred") && (bool)Row["starred"]);

					if (IRequestedThis)
						FollowersSet += General.LocalUserID;
					else
						FollowersSet -= General.LocalUserID;

					Row[FollowersField] = FollowersSet.ToString();
				}

				#endregion

				this.OnAfterSynchronizeClientItem(Source.TableName, Row, SynchronizeAction.Modify);

				if (this.UpdatedContentItems != null)
					if (string.Compare(Source.TableName, "IMP_ContentItems", true) == 0)
						this.UpdatedContentItems.Add(ID);

				return true;
			}
			catch (Exception ex)
			{
				if (item != null)
					ex.Data.Add("ModifyAtClient.item.ClientID", item.ClientID);
				if (item != null)
					ex.Data.Add("ModifyAtClient.item.ServerID", item.ServerID);
				if (Source != null)
					ex.Data.Add("ModifyAtClient.Source", Source.TableName);
				throw ex;
			}
		}

		/// <summary>
		/// Applies a client deletion to the server. It returns true without acting for ids below
		/// 10000 outside IMP_Users, for missing rows on either side, and for confidential items the
		/// user may not see. When there is a server id, the server row is deleted only if the local
		/// user created it; otherwise only the client row is marked synched. It returns false only
		/// when the server delete fails.
		/// </summary>
		private bool DeleteFromServer(MappingID item, BaseTable Table, DataTable ContentTable, ClientObjectDataAdapter Adapter)
		{
			try
			{
				if (IsStopping || Disposed)
					return true;

				OnSynchronizeProgress(Table.TableName, SynchronizeStage.ClientToServer);

				if (string.Compare(Table.TableName, "IMP_Users", true) != 0)
					if (item.ClientID < 10000)
						return true;

				ClientID ID = item.ClientID;

				if (ContentTable == null)
					throw new ArgumentNullException("ContentTable");

				if (ID <= 0)
					throw new ArgumentOutOfRangeException("ID");

				DataRow Row = GetDataRow(ContentTable, "[ID] = " + ((IDWrapper)ID).ID);
				if (Row == null)
				{
					Errors.OnWarning(this,
						new NullReferenceException("UNDEFINED ROW #" + ((IDWrapper)ID).ID + " (0x04C4130D795)")
						{
							Data = {
								{ "Table", Table.TableName }
							}
						});
					return true;
				}
				this.OnBeforeSynchronizeServerItem(Table.TableName, Row, SynchronizeAction.Delete);

				if (string.Compare(Table.TableName, "IMP_Documents", true) == 0 ||
					string.Compare(Table.TableName, "IMP_ContentItems", true) == 0)
					if (!this.ValidateConfidentiality(Adapter, Row, Table.TableName))
						return true;

				// A non-positive server id means the item never reached the server, so the client
				// row is just marked synched.
				ServerID ServerID = item.ServerID;
				if (ServerID > 0)
				{
					IContentTable contentTable = Table as IContentTable;
					if (contentTable == null)
						throw new NotSupportedException("UNSUPPORTED TABLE (0x04AF74E0F02)");

					Data.DataRow TargetRow = Table.Rows.TryGet(ServerID);
					if (TargetRow == null)
					{
						Errors.OnWarning(this,
							new NullReferenceException("UNDEFINED ROW #" + ((IDWrapper)ServerID).ID + " (0x04C4130D794)")
							{
								Data = {
									{ "Table", Table.TableName }
								}
							});
						return true;
					}

					// Translates the server creator to a client id to compare it with the local
					// user.
					string creatorLocalName = Adapter.ClientToServer(Tables.ContentItems.Fields.CreatorID);
					if (!string.IsNullOrEmpty(creatorLocalName))
						if (!TargetRow.IsNull(creatorLocalName))
						{
							ClientID creatorLocalID = this.ConvertID((ServerID)TargetRow.GetValue<long>(creatorLocalName, 0), "people", null);
							if ((long)creatorLocalID != General.LocalUserID)
							{
								SetSynch(Row, null, true); // change if a client deletes not his own collaboration item
								return true;
							}
						}

					if (!TargetRow.Delete())
						return false;
				}

				SetSynch(Row, null, true);
				return true;
			}
			catch (Exception ex)
			{
				if (item != null)
					ex.Data.Add("DeleteFromServer.item.ClientID", item.ClientID);
				if (item != null)
					ex.Data.Add("DeleteFromServer.item.ServerID", item.ServerID);
				if (Table != null)
					ex.Data.Add("DeleteFromServer.Table", Table.TableName);
				throw ex;
			}
		}

		/// <summary>
		/// Applies a server deletion to the client. Missing rows are queued as undefined when the
		/// local table lacks them and return true. Content items with a positive extid are kept.
		/// Otherwise the row is marked deleted in the DataTable and removed when the caller saves
		/// the table.
		/// </summary>
		private bool DeleteFromClient(MappingID item, string TableName, DataTable Table, ClientObjectDataAdapter Adapter)
		{
			try
			{
				if (IsStopping || Disposed)
					return true;

				OnSynchronizeProgress(TableName, SynchronizeStage.ServerToClient);

				ClientID ID = item.ClientID;

				if (ID <= 0)
					throw new ArgumentOutOfRangeException("ID");

				// This check uses the DataTable's name rather than TableName.
				if (string.Compare(Table.TableName, "IMP_Users", true) != 0)
					if (ID < 10000)
						return true;

				DataRow Row = GetDataRow(Table, "[ID] = " + ID);
				if (Row == null)
				{
					if (this.IsMissing(Adapter.LocalTable, (long)ID))
						this.UndefinedClientRows.Add((long)ID);

					Errors.OnWarning(this,
						new NullReferenceException("UNDEFINED ROW #" + ID + " (0x04AF1AFAA11)"));
					return true;
				}

				if (string.Compare(TableName, "IMP_ContentItems", true) == 0)
				{
					// The id comes from ClientID, so the SQL holds only a number.
					string sql = "SELECT extid FROM ContentItems WHERE ID = " + ((IDWrapper)ID).ID + " LIMIT 1";
					using (DbCommand sqlCommand = SqlHelper.CreateCommand(sql))
					{
						long Ext = SqlHelper.ExecuteScalar<long>(sqlCommand, true);
						if (Ext > 0)
							return true;
					}
				}

				if (string.Compare(TableName, "IMP_Documents", true) == 0 ||
					string.Compare(TableName, "IMP_ContentItems", true) == 0)
					if (!this.ValidateConfidentiality(Adapter, Row, TableName))
						return true;

				this.OnBeforeSynchronizeClientItem(TableName, Row, SynchronizeAction.Delete);

				Row.Delete();

				if (this.UpdatedContentItems != null)
					if (string.Compare(TableName, "IMP_ContentItems", true) == 0)
						this.UpdatedContentItems.Add(ID);

				return true;
			}
			catch (Exception ex)
			{
				if (item != null)
					ex.Data.Add("DeleteFromClient.item.ClientID", item.ClientID);
				if (item != null)
					ex.Data.Add("DeleteFromClient.item.ServerID", item.ServerID);
				if (!string.IsNullOrEmpty(TableName))
					ex.Data.Add("DeleteFromClient.TableName", TableName);
				throw ex;
			}
		}

		/// <summary>
		/// Inserts one relation row for each recipient not already related to the content item,
		/// through a cached parameterized command. It returns true when at least one row was
		/// inserted, and returns true without inserting when stopping or disposed.
		/// </summary>
		private bool AddEventRelationRecords(ClientID ID, long ObjectID, IEnumerable<long> Recipients)
		{
			int Cnt = 0;
			if (this.IsStopping || this.Disposed)
				return true;

			if (!object.ReferenceEquals(ID, null) && ID > 0)
				if (Recipients != null)
				{
					System.Data.Common.DbParameter ParamID;
					System.Data.Common.DbParameter ParamContactID;
					System.Data.Common.DbParameter ParamObjectID;
					System.Data.Common.DbParameter ParamKey;
					System.Data.Common.DbParameter ParamMfDate;

					if (this.AddEventRelationRecordsCommand == null)
					{
						// The timestamp is passed as a parameter, so every insert that reuses the
						// cached command writes the current date.
						this.AddEventRelationRecordsCommand = SqlHelper.CreateCommand("INSERT INTO [Relations] ([type],[contact_id],[item_id],[objectid],[Q],[mfdate],[threadid], [key]) VALUES (7, @ContantID, @ID, @ObjectID, 1, @MfDate, 0, @Key)");

						ParamID = this.AddEventRelationRecordsCommand.CreateParameter();
						ParamID.ParameterName = "@ID";
						ParamID.DbType = DbType.Int64;
						this.AddEventRelationRecordsCommand.Parameters.Add(ParamID);

						ParamObjectID = this.AddEventRelationRecordsCommand.CreateParameter();
						ParamObjectID.ParameterName = "@ObjectID";
						ParamObjectID.DbType = System.Data.DbType.Int64;
						this.AddEventRelationRecordsCommand.Parameters.Add(ParamObjectID);

						ParamContactID = this.AddEventRelationRecordsCommand.CreateParameter();
						ParamContactID.ParameterName = "@ContantID";
						ParamContactID.DbType = System.Data.DbType.Int64;
						this.AddEventRelationRecordsCommand.Parameters.Add(ParamContactID);

						ParamKey = this.AddEventRelationRecordsCommand.CreateParameter();
						ParamKey.ParameterName = "@Key";
						ParamKey.DbType = System.Data.DbType.AnsiString;
						this.AddEventRelationRecordsCommand.Parameters.Add(ParamKey);

						ParamMfDate = this.AddEventRelationRecordsCommand.CreateParameter();
						ParamMfDate.ParameterName = "@MfDate";
						ParamMfDate.DbType = System.Data.DbType.AnsiString;
						this.AddEventRelationRecordsCommand.Parameters.Add(ParamMfDate);
					}
					else
					{
						ParamID = this.AddEventRelationRecordsCommand.Parameters["@ID"];
						ParamContactID = this.AddEventRelationRecordsCommand.Parameters["@ContantID"];
						ParamObjectID = this.AddEventRelationRecordsCommand.Parameters["@ObjectID"];
						ParamKey = this.AddEventRelationRecordsCommand.Parameters["@Key"];
						ParamMfDate = this.AddEventRelationRecordsCommand.Parameters["@MfDate"];
					}

					// A null or empty related set means every recipient is inserted.
					OptionsSet<long> RelatedContacts = this.GetEventRelatedContacts(ID);
					foreach (long ContactID in Recipients)
						if (OptionsSet<long>.IsNullOrEmpty(RelatedContacts) || !RelatedContacts.Contains(ContactID))
						{
							// A key string is built from the current time in lowercase hexadecimal
							// for each row.
							string key = Convert.ToString(Math.Abs(DateTime.Now.ToBinary()), 16).ToLower();
							ParamID.Value = (long)ID;
							ParamObjectID.Value = ObjectID;
							ParamContactID.Value = ContactID;
							ParamKey.Value = key;
							ParamMfDate.Value = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
							SqlHelper.ExecuteNonQuery(this.AddEventRelationRecordsCommand);
							Cnt++;
						}
				}
			return Cnt > 0;
		}

		/// <summary>
		/// Lists the fields whose values may be system category ids. AddUnmatchItem lets such
		/// values pass without a warning.
		/// </summary>
		private bool IsObjectField(string Table, string Field)
		{
			switch (Table)
			{
				case "IMP_Tags":
					if (Field == Tables.Tags.Fields.Category)
						return true;
					break;
				case "IMP_ContentItems":
					if (Field == Tables.ContentItems.Fields.SenderID)
						return true;
					if (Field == Tables.ContentItems.Fields.ObjectID)
						return true;
					break;
				case "IMP_Documents":
					if (Field == Tables.Documents.Fields.ObjectID)
						return true;
					break;
			}
			return false;
		}

		/// <summary>
		/// Reads the positive contact ids already related to an item. It returns null when stopping
		/// or disposed, or when the reader is null.
		/// </summary>
		private OptionsSet<long> GetEventRelatedContacts(ClientID ID)
		{
			OptionsSet<long> items = null;
			if (!this.IsStopping && !this.Disposed)
			{
				if (ID <= 0)
					throw new ArgumentNullException("ID");

				System.Data.Common.DbParameter ParamID;
				if (this.GetEventRelatedContactsCommand == null)
				{
					this.GetEventRelatedContactsCommand = SqlHelper.CreateCommand("SELECT [contact_id] FROM [Relations] WHERE [item_id] = @ID");

					ParamID = this.GetEventRelatedContactsCommand.CreateParameter();
					ParamID.ParameterName = "@ID";
					ParamID.DbType = System.Data.DbType.Int64;
					this.GetEventRelatedContactsCommand.Parameters.Add(ParamID);
				}
				else
					ParamID = this.GetEventRelatedContactsCommand.Parameters["@ID"];

				ParamID.Value = (long)ID;

				using (DbDataReader Reader = SqlHelper.ExecuteReader(this.GetEventRelatedContactsCommand))
				{
					if (Reader != null)
					{
						items = new OptionsSet<long>();
						while (Reader.Read())
							if (!Reader.IsDBNull(0))
							{
								long ContactID = Reader.GetInt64(0);
								if (ContactID > 0)
									items += ContactID;
							}
						SqlHelper.Close(Reader);
					}
				}
			}
			return items;
		}

		/// <summary>
		/// Tells whether the id is one of the predefined system categories.
		/// </summary>
		private bool IsSystemObjectID(long ID)
		{
			return Talnenor.Server.API.SystemCategories.IsDefined(ID);
		}

		/// <summary>
		/// True as soon as any listed table has a row with synched set. False marks a first run,
		/// after which Synchronize clears the server history before exchanging.
		/// </summary>
		private bool HasClientSynchronized()
		{
			using (DbCommand Command = SqlHelper.CreateCommand(""))
			{
				foreach (string TableName in ClientContentTables)
				{
					Command.CommandText = "SELECT [id] FROM [" + TableName + "] WHERE NOT ([synched] IS NULL OR [synched] = 0) LIMIT 1";

					long id = SqlHelper.ExecuteScalar<long>(Command, true);
					if (id > 0L)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Finds API tables that have at least one unsynched local row with a positive id. Each
		/// query stops at the first hit. Tag groups do not count for IMP_Tags.
		/// </summary>
		private string[] GetClientChangedTables()
		{
			string[] items = null;
			List<string> tables = new List<string>();
			Dictionary<string, string> sqls = new Dictionary<string, string>()
			{
				{ "IMP_ContentItems", "SELECT [id] FROM [contentitems] WHERE ([synched] IS NULL OR [synched] = 0) AND ([id] > 0)  LIMIT 1" },
				{ "IMP_Documents", "SELECT [id] FROM [documents] WHERE ([synched] IS NULL OR [synched] = 0) AND ([id] > 0)  LIMIT 1" },
				{ "IMP_Users", "SELECT [id] FROM [people] WHERE ([synched] IS NULL OR [synched] = 0) AND ([id] > 0) LIMIT 1" },
				{ "IMP_Tags", "SELECT [id] FROM [tags] WHERE ([synched] IS NULL OR [synched] = 0) AND ([id] > 0) AND ([isgroup] IS NULL OR [isgroup] = 0) LIMIT 1" },
				{ "IMP_TagsTypes", "SELECT [id] FROM [tagstypes] WHERE ([synched] IS NULL OR [synched] = 0) AND ([id] > 0) LIMIT 1" }
			};
			using (DbCommand Command = SqlHelper.CreateCommand(""))
			{
				foreach (KeyValuePair<string, string> Pair in sqls)
				{
					Command.CommandText = Pair.Value;
					long id = SqlHelper.ExecuteScalar<long>(Command, true);
					if (id > 0)
						tables.Add(Pair.Key);
				}
			}

			items = tables.ToArray();
			tables.Clear();
			tables = null;
			return items;
		}

		/// <summary>
		/// Starts from the client-changed tables and asks the server only about the remaining ones.
		/// It merges both lists, removes duplicates and sorts the result into the API table order.
		/// For example, client {IMP_Users} plus server {IMP_Tags, IMP_Users} gives both tables in
		/// the order they appear in ContentTables.ToArray.
		/// </summary>
		private string[] GetChangedTables()
		{
			string[] items = null;

			string[] tables = this.GetClientChangedTables() ?? new string[0];
			// When every table already changed locally, the server is not asked.
			if (tables.Length < Talnenor.Server.API.ContentTables.ToArray.Length)
			{
				string[] unchangedTables = Array.FindAll<string>(Talnenor.Server.API.ContentTables.ToArray, delegate(string T) { return (!Array.Exists<string>(tables, delegate(string t) { return (string.Compare(T, t, true) == 0); })); });
				string[] serverChangedTables = this.GetServerChangedTables(unchangedTables);
				if (serverChangedTables != null && serverChangedTables.Length > 0)
				{
					List<string> all = new List<string>(tables);
					all.AddRange(serverChangedTables);
					if (all.Count > 1)
					{
						all.Sort(StringComparer.CurrentCultureIgnoreCase);
						for (int i = 1; i < all.Count; )
							if (all[i] == all[i - 1])
								all.RemoveAt(i);
							else
								i++;
					}
					tables = all.ToArray();
					all.Clear();
					all = null;
				}
				serverChangedTables = null;
			}
			if (tables != null && tables.Length > 0)
			{
				// Orders by position in the API table list, so tables are exchanged in that fixed
				// order.
				Comparison<string> Comparison = delegate(string x, string y)
				{
					if (string.IsNullOrEmpty(x))
						return (string.IsNullOrEmpty(y)) ? 0 : -1;

					if (string.IsNullOrEmpty(y))
						return -1;

					return Array.IndexOf(Talnenor.Server.API.ContentTables.ToArray, x).CompareTo(Array.IndexOf(Talnenor.Server.API.ContentTables.ToArray, y));
				};

				Array.Sort(tables, Comparison);
			}
			items = tables;

			return items;
		}

		/// <summary>
		/// With no ids given, it sends every undeleted person without a positive synchid. It
		/// returns the server's count, or 0 when there is nothing to send, the service is
		/// unavailable or an error occurs; errors are reported, not thrown.
		/// </summary>
		public int AddUsers(params long[] users)
		{
			try
			{
				if (users == null || users.Length <= 0)
					users = GetNonSynchUsers();

				if (users == null || users.Length <= 0)
					return 0;

				TalnenorService Service;
				if (!this.AssertIsServiceAvailable(out Service))
					return 0;

				return Service.AddUsers(users);
			}
			catch (Exception ex)
			{
				Errors.OnError(this, ex);
			}
			return 0;
		}

		#region Static Members

		/// <summary>
		/// Ids of undeleted people whose synchid is null or not positive.
		/// </summary>
		internal static long[] GetNonSynchUsers()
		{
			long[] items = null;

			using (DbCommand Command = SqlHelper.CreateCommand("SELECT [id] FROM [people] WHERE ([deleted] IS NULL OR [deleted] = 0) AND ([synchid] IS NULL OR NOT ([synchid] > 0)) "))
			{
				items = SqlHelper.Read<long>(Command);
			}

			return items;
		}

		#endregion

		/// <summary>
		/// Visibility check on a server row. It throws when the local user id is not positive. A
		/// row with no creator and no recipients is rejected. A non-confidential row, or one the
		/// local user created or sent, passes; otherwise the user must be among the recipients. For
		/// example, a confidential item with creator 5, recipients "5,8" and local user 8 passes.
		/// For content items, sender and creator fill in for each other.
		/// </summary>
		private bool ValidateConfidentiality(ClientObjectDataAdapter Adapter, Data.DataRow Row, string TableName)
		{
			if (Adapter == null)
				throw new ArgumentNullException("Adapter");
			if (Row == null)
				throw new ArgumentNullException("Row");

			if (string.IsNullOrEmpty(TableName))
				throw new ArgumentNullException("TableName");

			if (!(General.LocalUserID > 0))
                throw new NullReferenceException("UNDEFINED USER");

			bool IsConfidential;
			string Recipients;
			long CreatorID;
			long SenderID;
			// Documents have no recipients or sender, so only the creator can see a confidential
			// document.
			if (string.Compare(TableName, "IMP_ContentItems", true) == 0)
			{
				IsConfidential = Row.GetValue<bool>(Tables.ContentItems.Fields.IsConfidential, false);
				Recipients = Row.GetValue<string>(Tables.ContentItems.Fields.Recipients, "");
				CreatorID = Row.GetValue<long>(Tables.ContentItems.Fields.CreatorID, 0);
				SenderID = Row.GetValue<long>(Tables.ContentItems.Fields.SenderID, 0);
				if (SenderID <= 0)
					SenderID = CreatorID;
				if (CreatorID <= 0)
					CreatorID = SenderID;
			}
			else if (string.Compare(TableName, "IMP_Documents", true) == 0)
			{
				IsConfidential = Row.GetValue<bool>(Tables.Documents.Fields.IsConfidential, false);
				Recipients = "";
				CreatorID = Row.GetValue<long>(Tables.Documents.Fields.CreatorID, 0);
				SenderID = 0;
			}
			else
				throw new ArgumentOutOfRangeException("TableName");

			if (CreatorID <= 0 && string.IsNullOrEmpty(Recipients))
				return false;

			if (!IsConfidential || General.LocalUserID == CreatorID || General.LocalUserID == SenderID)
				return true;

			OptionsSet<long> Users = (OptionsSet<long>)Recipients;
			return Users.Contains(General.LocalUserID);
		}

		/// <summary>
		/// The same rule applied to a client row, with each server field name mapped to the client
		/// column through the adapter.
		/// </summary>
		private bool ValidateConfidentiality(ClientObjectDataAdapter Adapter, DataRow Row, string TableName)
		{
			if (Adapter == null)
				throw new ArgumentNullException("Adapter");
			if (Row == null)
				throw new ArgumentNullException("Row");
			if (string.IsNullOrEmpty(TableName))
				throw new ArgumentNullException("TableName");

			if (!(General.LocalUserID > 0))
                throw new NullReferenceException("UNDEFINED USER");

			bool IsConfidential;
			string Recipients;
			long CreatorID;
			long SenderID;
			if (string.Compare(TableName, "IMP_ContentItems", true) == 0)
			{
				IsConfidential = GetValue<bool>(Row, Adapter.ServerToClient(Tables.ContentItems.Fields.IsConfidential), false);
				Recipients = GetValue<string>(Row, Adapter.ServerToClient(Tables.ContentItems.Fields.Recipients), "");
				CreatorID = GetValue<long>(Row, Adapter.ServerToClient(Tables.ContentItems.Fields.CreatorID), 0);
				SenderID = GetValue<long>(Row, Adapter.ServerToClient(Tables.ContentItems.Fields.SenderID), 0);
				if (SenderID <= 0)
					SenderID = CreatorID;
				if (CreatorID <= 0)
					CreatorID = SenderID;
			}
			else if (string.Compare(TableName, "IMP_Documents", true) == 0)
			{
				IsConfidential = GetValue<bool>(Row, Adapter.ServerToClient(Tables.Documents.Fields.IsConfidential), false);
				Recipients = "";
				CreatorID = GetValue<long>(Row, Adapter.ServerToClient(Tables.Documents.Fields.CreatorID), 0);
				SenderID = 0;
			}
			else
				throw new ArgumentOutOfRangeException("TableName");

			if (CreatorID <= 0 && string.IsNullOrEmpty(Recipients))
				return false;

			if (!IsConfidential || General.LocalUserID == CreatorID || General.LocalUserID == SenderID)
				return true;

			OptionsSet<long> Users = (OptionsSet<long>)Recipients;
			return Users.Contains(General.LocalUserID);
		}

		/// <summary>
		/// Returns the first current row matching a DataTable.Select filter such as "[ID] = 12345".
		/// With IncludeDeleted, original rows are searched too and deleted or detached rows may be
		/// returned. Otherwise such rows are dropped and null is returned.
		/// </summary>
		private DataRow GetDataRow(DataTable Table, string Filter, bool IncludeDeleted = false)
		{
			DataRow item = null;
			if (Table != null && !string.IsNullOrEmpty(Filter) && Table.Rows.Count > 0)
			{
				DataRow[] Rows = Table.Select(Filter, "", DataViewRowState.CurrentRows);
				if (Rows.Length > 0)
					item = Rows[0];

				if (item == null && IncludeDeleted)
				{
					Rows = Table.Select(Filter, "", DataViewRowState.OriginalRows);
					if (Rows.Length > 0)
						item = Rows[0];
				}

				if (item != null)
				{
					switch (item.RowState)
					{
						case DataRowState.Unchanged:
						case DataRowState.Added:
						case DataRowState.Modified:
							break;
						case DataRowState.Deleted:
						case DataRowState.Detached:
							if (!IncludeDeleted)
								item = null;
							break;
					}
				}
			}
			return item;
		}

		/// <summary>
		/// Returns Default for a null row, an empty field, an unknown column, a null value, a
		/// deleted row, or a value that cannot be converted.
		/// </summary>
		private T GetValue<T>(DataRow Row, string Field, T Default = default(T))
		{
			T nRet = Default;
			try
			{
				if (Row != null && !string.IsNullOrEmpty(Field))
					if (Row.Table != null)
						if (Row.Table.Columns.Contains(Field) && !Row.IsNull(Field))
							nRet = SqlHelper.ChangeType<T>(Row[Field]);
			}
			catch (DeletedRowInaccessibleException)
			{
				nRet = Default;
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
				nRet = Default;
			}
			return nRet;
		}

		/// <summary>
		/// Assignment errors are written to debug output and swallowed, so an unknown column leaves
		/// the row as it was.
		/// </summary>
		private void SetValue(DataRow Row, string Field, object Value)
		{
			try
			{
				if (Row != null && !string.IsNullOrEmpty(Field))
					Row[Field] = Value;
			}
			catch (DeletedRowInaccessibleException ex)
			{
				Debug.WriteLine(ex.ToString());
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message);
			}
		}

		#region Resources

		/// <summary>
		/// Synchronizes profile images for the people table only, after raising the
		/// before-resources event.
		/// </summary>
		public bool SynchResources()
		{
			this.OnSynchronizeProgress("IMP_Resources", SynchronizeStage.Idle);
			this.OnBeforeSynchronizeResources();
			return this.SynchResources("IMP_Users", Tables.Users.Fields.PictureID.Name);
		}

		/// <summary>
		/// Downloads each available server image that has no local copy, except the local user's
		/// own. It then uploads the local user's current image if the server does not list it. A
		/// null or empty server list skips the download, and the upload check still runs.
		/// </summary>
		private bool SynchResources(string Table, string Field)
		{
			if (this.IsStopping || this.Disposed)
				return true;

			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");

			if (string.IsNullOrEmpty(Field))
				throw new ArgumentNullException("Field");

			this.OnSynchronizeProgress("IMP_Resources", SynchronizeStage.ServerToClient);
			// Read before the download, so the local user's own image is neither overwritten nor
			// compared with a stale value.
			long ProfileID = GetUserProfileImageID(General.LocalUserID);
			long[] AvailableResources = this.GetAvailableResources(Table, Field);
			if (AvailableResources != null && AvailableResources.Length > 0)
			{
				long[] LackResources = this.GetNewResources(AvailableResources);

				ResourceInfo[] Resources = this.GetResources(LackResources);

				LackResources = null;

				if (Resources != null && Resources.Length > 0)
				{
					foreach (ResourceInfo Resource in Resources)
					{
						// Only resources with a positive id that pass Validate are stored.
						if (Resource != null && Resource.ID > 0 && Resource.ID != ProfileID && Resource.Validate())
							this.InsertProfileImage(Resource.ID, Resource.PictureBin, Resource.Reference);
					}
				}
				Resources = null;
			}

			this.OnSynchronizeProgress("IMP_Resources", SynchronizeStage.ClientToServer);

			if (string.Compare(Table, "IMP_Users", true) == 0)
				return UpdateUserProfileImage(ProfileID, AvailableResources);
			else
			{
				AvailableResources = null;
				return true;
			}
		}

		/// <summary>
		/// Each call starts a new session before asking the server for its resource ids. It returns
		/// an empty array when stopping and null when the service is unavailable.
		/// </summary>
		private long[] GetAvailableResources(string Table, string Field)
		{
			long[] items = null;
			if (this.IsStopping || this.Disposed)
				return new long[0];

			TalnenorService Service;
			if (!this.AssertIsServiceAvailable(out Service))
				return null;

			this.BeginSession();

			items = Service.GetAvailableResources(Table, Field);
			return items;
		}

		/// <summary>
		/// Fetches the listed resources, returning null for an empty list or an unavailable
		/// service, and an empty array when stopping.
		/// </summary>
		private ResourceInfo[] GetResources(long[] Items)
		{
			ResourceInfo[] nRet = null;
			if (this.IsStopping || this.Disposed)
				return new ResourceInfo[0];

			TalnenorService Service;
			if (!this.AssertIsServiceAvailable(out Service))
				return null;

			if (Items != null && Items.Length > 0)
				nRet = Service.GetResources(Items);

			return nRet;
		}

		/// <summary>
		/// Uploads one resource after Validate. It returns false when stopping, when the service is
		/// unavailable or when validation fails.
		/// </summary>
		public bool AddResource(ResourceInfo Item)
		{
			if (this.IsStopping || this.Disposed)
				return false;

			if (Item == null)
				throw new ArgumentNullException("Item");

			TalnenorService Service;
			if (!this.AssertIsServiceAvailable(out Service))
				return false;

			if (Item.Validate())
				return Service.AddResource(Item);
			else
				return false;
		}

		/// <summary>
		/// Returns the server resource ids with no local profile image row, skipping non-positive
		/// ids. Array.BinarySearch assumes LocalResources is in ascending order.
		/// </summary>
		private long[] GetNewResources(long[] Resources)
		{
			long[] items = null;

			if (Resources == null || Resources.Length <= 0)
				return new long[0];

			using (DbCommand nCommand = SqlHelper.CreateCommand("SELECT [id] FROM [profileimages]"))
			{
				long[] LocalResources = SqlHelper.Read<long>(nCommand);

				List<long> LackResources = new List<long>();
				foreach (long item in Resources)
					if (item > 0 && Array.BinarySearch<long>(LocalResources, item) < 0)
						LackResources.Add(item);

				items = LackResources.ToArray();
				LackResources.Clear();
				LackResources = null;

				LocalResources = null;
			}
			return items;
		}

		/// <summary>
		/// Stores the image row, then points every person whose id or synchid equals User at the
		/// new image id. It throws for a non-positive id or an empty picture.
		/// </summary>
		private bool InsertProfileImage(long ID, byte[] Picture, long User)
		{
			if (IsStopping || Disposed)
				return true;

			if (ID <= 0)
				throw new ArgumentOutOfRangeException("ID");

			if (Picture == null || Picture.Length <= 0)
				throw new ArgumentNullException("Picture");

			SqlHelper.InsertRow("profileimages", new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase)
            {
                { "id", ID },
                { "picture", Picture }
            });

			if (this.InsertProfileImageCommand == null)
			{
				this.InsertProfileImageCommand = SqlHelper.CreateCommand("INSERT INTO [profileimages] ([id],[picture]) VALUES (@ID, @Picture)");

				DbParameter ParameterID = this.InsertProfileImageCommand.CreateParameter();
				ParameterID.ParameterName = "@ID";
				ParameterID.DbType = DbType.Int64;
				this.InsertProfileImageCommand.Parameters.Add(ParameterID);

				ParameterID = this.InsertProfileImageCommand.CreateParameter();
				ParameterID.ParameterName = "@Picture";
				ParameterID.DbType = DbType.Object;
				this.InsertProfileImageCommand.Parameters.Add(ParameterID);
			}

			if (User > 0)
				using (DbCommand Command = SqlHelper.CreateCommand("UPDATE [people] SET [imageid] = " + ID + " WHERE [id] = " + User + " OR [synchid] = " + User))
				{
					SqlHelper.ExecuteNonQuery(Command);
				}

			return true;
		}

		/// <summary>
		/// Looks up the profile image id of a local person through the people-to-image join. It
		/// returns 0 when none is found and when stopping.
		/// </summary>
		private long GetUserProfileImageID(long UserID)
		{
			long nRet = 0;
			if (this.IsStopping || this.Disposed)
				return 0;

			if (UserID <= 0)
				throw new ArgumentOutOfRangeException("UserID");

			if (this.GetUserProfileImageCommand == null)
			{
				this.GetUserProfileImageCommand = SqlHelper.CreateCommand("SELECT ProfileImages.id FROM People INNER JOIN ProfileImages ON People.imageid = ProfileImages.id WHERE (People.id = @ID) LIMIT 1");

				System.Data.Common.DbParameter ParameterID = GetUserProfileImageCommand.CreateParameter();
				ParameterID.ParameterName = "@ID";
				ParameterID.DbType = DbType.Int64;
				GetUserProfileImageCommand.Parameters.Add(ParameterID);
			}

			GetUserProfileImageCommand.Parameters["@ID"].Value = UserID;

			long PictureID = SqlHelper.ExecuteScalar<long>(GetUserProfileImageCommand, true);


			nRet = PictureID;
			if (nRet < 0)
				nRet = 0;
			return nRet;
		}

		/// <summary>
		/// Reads the picture bytes for an image id, with the id concatenated into the filter. It
		/// returns null when stopping.
		/// </summary>
		private byte[] GetProfileImage(long ID)
		{
			byte[] items = null;
			if (this.IsStopping || this.Disposed)
				return null;

			if (ID <= 0)
				throw new ArgumentOutOfRangeException("ID");

			if (GetProfileImageCommand == null)
			{
				GetProfileImageCommand = SqlHelper.CreateCommand("SELECT [picture] FROM [profileimages] WHERE [id] = @ID LIMIT 1");

				DbParameter ParameterID = GetProfileImageCommand.CreateParameter();
				ParameterID.ParameterName = "@ID";
				ParameterID.DbType = System.Data.DbType.Int64;
				GetProfileImageCommand.Parameters.Add(ParameterID);
			}

			items = SqlHelper.ReadBinary("profileimages", "picture", "[id]=" + ID);

			return items;
		}

		/// <summary>
		/// Uploads the local user's image only when one exists and the server's list lacks it; a
		/// null list counts as lacking it. For example, ProfileID 42 with the available list {7,
		/// 42} needs no upload.
		/// </summary>
		private bool UpdateUserProfileImage(long ProfileID, long[] AvailableResources)
		{
			if (ProfileID > 0)
				if (AvailableResources == null || !Array.Exists(AvailableResources, delegate(long ID) { return (ID == ProfileID); }))
					return this.UpdateUserProfileImage(General.LocalUserID, ProfileID);

			return true;
		}

		/// <summary>
		/// Sends the stored picture with the user id as its reference. It returns false when the
		/// picture cannot be read or the upload fails.
		/// </summary>
		private bool UpdateUserProfileImage(long UserID, long PictureID)
		{
			bool nRet = false;
			if (IsStopping || Disposed)
				return true;

			if (UserID <= 0)
				throw new ArgumentOutOfRangeException("UserID");

			if (PictureID <= 0)
				throw new ArgumentOutOfRangeException("PictureID");

			byte[] Picture = this.GetProfileImage(PictureID);
			if (Picture != null && Picture.Length > 0)
			{
				ResourceInfo Item = new ResourceInfo { ID = PictureID, PictureBin = Picture, Reference = UserID };
				nRet = AddResource(Item);
			}

			Picture = null;

			return nRet;
		}

		#endregion

		#region Replication

		/// <summary>
		/// Finds which content table holds an item, matching either the local id or the synchid,
		/// and caches hits. Misses are not cached, so an unknown id is queried again on every call.
		/// </summary>
		private string LocateTable(long itemID)
		{
			if (itemID <= 0)
				throw new ArgumentOutOfRangeException("itemID");

			if (this.ExistsCache == null)
				this.ExistsCache = new Dictionary<long, string>();

			string Result;
			if (this.ExistsCache.TryGetValue(itemID, out Result))
				return Result;

			using (DbCommand nCommand = SqlHelper.CreateCommand(""))
			{
				foreach (string Table in ClientExchange.ContentTables)
				{
					nCommand.CommandText = "SELECT [id] FROM [" + Table + "] WHERE ([id] = " + itemID + " OR [synchid] = " + itemID + ") LIMIT 1";

					long ID = SqlHelper.ExecuteScalar<long>(nCommand, true);
					// A row found by its own id or by its synchid (a server id) locates the item.
					if (ID > 0)
					{
						this.ExistsCache.Add(itemID, Table);
						return Table;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Adapter that ClientLinkCollection uses to turn client ids into server ids. An unmatched
		/// id becomes 0.
		/// </summary>
		private long convertClientId(long id, string table)
		{
			return this.ConvertID((ClientID)id, table, 0);
		}

		/// <summary>
		/// Sends the client's links with their ids converted to server ids, after first pushing the
		/// conversion tables collected by the link collection. It then applies each link change the
		/// server returns. Both ends must resolve to positive client ids that are not equal. A
		/// tagging handler gets the first chance, and the link adapter updates the rest.
		/// </summary>
		public bool SynchLinks(long Workspace)
		{
			ClientLink[] contentLinks = null;
			if (this.IsStopping || this.Disposed)
				return true;

			this.OnSynchronizeProgress("IMP_Links", SynchronizeStage.Idle);
			this.OnBeforeSynchronizeLinks();
			this.OnSynchronizeProgress("IMP_Links", SynchronizeStage.Exchange);
			this.BeginSession();

			using (ClientLinkCollection Links = new ClientLinkCollection(Workspace, convertClientId, LocateTable))
			{

				ClientLink[] items = Links.ToArray();


				this.OnSynchronizeProgress("Links", SynchronizeStage.ClientToServer);
				if (Links.Conversions != null)
					foreach(KeyValuePair<string,ClientExchangeConversionTable> Pair in Links.Conversions)
						this.UpdateClientExchange(Pair.Key,Pair.Value,false);

				contentLinks = this.UpdateLinks(items, Workspace);
				
				Array.Clear(items, 0, items.Length);
				items = null;
			}

			this.OnSynchronizeProgress("IMP_Links", SynchronizeStage.ServerToClient);
			if (contentLinks != null)
			{
				if (contentLinks.Length > 0)
				{
					using(ClientLinkDataAdapter Adapter = new ClientLinkDataAdapter())
					foreach (ClientLink Link in contentLinks)
					{
						if (this.IsStopping || this.Disposed)
							break;

						// Each end is located in a table first, so ConvertID queries the table
						// that holds it.
						string Table = LocateTable((long)Link.FromId);
						if (string.IsNullOrEmpty(Table))
							continue;

						ClientID Item1 = ConvertID(Link.FromId, Table, 0);
						if (Item1 <= 0)
							continue;

						Table = LocateTable((long)Link.ToId);
						if (string.IsNullOrEmpty(Table))
							continue;

						ClientID Item2 = ConvertID(Link.ToId, Table, 0);
						if (Item2 <= 0)
							continue;

						if (Item1 == Item2)
							continue;

						// When no handler takes the link, an adapter failure throws and ends the
						// whole synchronization.
						bool bHandled = HandleLink(Item1, Item2, Link.IsDeleted, Link.ID, Link.Type);
						if (!bHandled)
							if(!Adapter.Update(Item1, Item2, Link.Type, Link.IsDeleted)) 
							throw new Exception("CANNOT UPDATE LINK (0x04AFC21CF6D)");
					}
					Debug.WriteLine(contentLinks.Length + " link(s) were updated.");
				}
			}

			this.OnObjectSynchronized("IMP_Links");
			this.OnSynchronizeProgress("IMP_Links", SynchronizeStage.Idle);
			return true;

		}


		/// <summary>
		/// Handles a link only when one end is a tag and the other is a content item with an object
		/// id. The tagging event is raised to tag or untag, and the listener's Handled flag is
		/// returned.
		/// </summary>
		private bool HandleLink(ClientID Item1, ClientID Item2, bool IsDeleted, ClientID LinkID, int Type)
		{
			bool nRet = false;
			if (Item1 > 0 && Item2 > 0)
			{
				ClientID ObjectID;
				ClientID ItemID;
				ClientID TagID;
				if (GetTaggingInfo(Item1, Item2, out ObjectID, out ItemID, out TagID))
				{
					if (IsDeleted)
						nRet = OnUntagContentItem(ObjectID, ItemID, TagID, Type);
					else
						nRet = OnTagContentItem(ObjectID, ItemID, TagID, LinkID, Type);
					Diagnostic.Debug.Assert(this, nRet, "Tagging was not handled", ObjectID, ItemID, TagID);
				}
			}
			return nRet;
		}

		/// <summary>
		/// Accepts either order of the two ids. For example, (tag 20001, item 30005) and (item
		/// 30005, tag 20001) both give ItemID 30005 and TagID 20001. It succeeds only when all
		/// three outputs are positive.
		/// </summary>
		private bool GetTaggingInfo(ClientID ItemID1, ClientID ItemID2, out ClientID ObjectID, out ClientID ItemID, out ClientID TagID)
		{
			ItemID = 0;
			TagID = 0;
			ObjectID = 0;

			if (object.ReferenceEquals(ItemID1, null) || ItemID1 <= 0) throw new ArgumentOutOfRangeException("ItemID1");
			if (object.ReferenceEquals(ItemID1, null) || ItemID2 <= 0) throw new ArgumentOutOfRangeException("ItemID2");

			if (this.IsTagItem(ItemID1))
			{
				if (this.GetContentItemObjectID(ItemID2, out ObjectID))
				{
					ItemID = ItemID2;
					TagID = ItemID1;
				}
			}
			else
				if (this.GetContentItemObjectID(ItemID1, out ObjectID))
					if (this.IsTagItem(ItemID2))
					{
						ItemID = ItemID1;
						TagID = ItemID2;
					}

			return (ObjectID > 0 && ItemID > 0 && TagID > 0);
		}

		/// <summary>
		/// True when the tags table holds a row with this exact id.
		/// </summary>
		private bool IsTagItem(ClientID ID)
		{
			bool nRet = false;

			if (!object.ReferenceEquals(ID, null) && ID > 0)
			{
				if (IsTagItemCommand == null)
				{
					this.IsTagItemCommand = SqlHelper.CreateCommand("SELECT [id] FROM [tags] WHERE [id] = @ID LIMIT 1");

					System.Data.Common.DbParameter ParamID = this.IsTagItemCommand.CreateParameter();
					ParamID.ParameterName = "@ID";
					ParamID.DbType = DbType.Int64;
					this.IsTagItemCommand.Parameters.Add(ParamID);
				}

				IsTagItemCommand.Parameters["@ID"].Value = (long)ID;
				long res = SqlHelper.ExecuteScalar<long>(IsTagItemCommand, true);
				nRet = ((long)ID == res);
			}
			return nRet;
		}

		#endregion

		#region Events

		private void OnBeforeSynchronizeResources()
		{
			try
			{
				if (!this.Disposed)
					ExchangeEvents.OnBeforeSynchronizeResources(this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
		}

		/// <summary>
		/// Handled starts false, so a link counts as handled only when a listener sets it. Listener
		/// exceptions go to OnError and return false.
		/// </summary>
		private bool OnTagContentItem(long ObjectID, long ItemID, long TagID, long? LinkID, int Type)
		{
			bool nRet = false;
			try
			{
				TagEventArgs e = new TagEventArgs(ObjectID, ItemID, TagID, LinkID) { Handled = nRet };
				ExchangeEvents.OnTagContentItem(this, e);
				nRet = e.Handled;
				e = null;
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
			return nRet;
		}

		private bool OnUntagContentItem(long ObjectID, long ItemID, long TagID, int Type)
		{
			bool nRet = false;
			try
			{
				TagEventArgs e = new TagEventArgs(ObjectID, ItemID, TagID) { Handled = nRet };
				ExchangeEvents.OnUntagContentItem(this, e);
				nRet = e.Handled;
				e = null;
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
			return nRet;
		}

		/// <summary>
		/// Event wrappers such as this one pass listener exceptions to OnError instead of letting
		/// them abort the current item.
		/// </summary>
		private void OnBeforeSynchronizeServerItem(string Table, DataRow Row, SynchronizeAction Action)
		{
			try
			{
				ItemSynchronizeEventArgs e = new ItemSynchronizeEventArgs(Table, Row, Action);
				ExchangeEvents.OnBeforeSynchronizeServerItem(this, e);
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
		}

		private void OnAfterSynchronizeClientItem(string Table, DataRow Row, SynchronizeAction Action)
		{
			try
			{
				ItemSynchronizeEventArgs e = new ItemSynchronizeEventArgs(Table, Row, Action);
				ExchangeEvents.OnAfterSynchronizeClientItem(this, e);
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
		}

		private void OnBeforeSynchronizeClientItem(string Table, DataRow Row, SynchronizeAction Action)
		{
			try
			{
				ItemSynchronizeEventArgs e = new ItemSynchronizeEventArgs(Table, Row, Action);
				ExchangeEvents.OnBeforeSynchronizeClientItem(this, e);
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
		}

		/// <summary>
		/// A listener exception here leaves the event arguments as they were, so the item is
		/// neither cancelled nor claimed.
		/// </summary>
		private void OnBeforeNewClientItemSynchronize(BeforeNewClientItemSynchronizeEventArgs e)
		{
			try
			{
				ExchangeEvents.OnBeforeNewClientItemSynchronize(this, e);
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
		}

		private void OnObjectSynchronized(string TableName)
		{
			try
			{
				if (!this.Disposed)
				{
					ObjectSynchronizedEventArgs e = new ObjectSynchronizedEventArgs(TableName);
					ExchangeEvents.OnObjectSynchronized(this, e);
				}
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
		}

		/// <summary>
		/// Records the table being synchronized in the shared services state before raising the
		/// event.
		/// </summary>
		private void OnObjectSynchronizing(string TableName)
		{
			try
			{
				if (!this.Disposed)
				{
					Talnenor.Server.Client.Services.CurrentlySynchedObject = TableName;
					ObjectSynchronizedEventArgs e = new ObjectSynchronizedEventArgs(TableName);
					ExchangeEvents.OnObjectSynchronizing(this, e);
				}
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
		}

		/// <summary>
		/// Clears the id caches before listeners run, so every synchronization rebuilds its
		/// mappings.
		/// </summary>
		private void OnBeforeSynchronize()
		{
			try
			{
				this.Reset();
				if (!this.Disposed)
				{
					ExchangeEvents.OnBeforeSynchronize(this, EventArgs.Empty);
				}
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
		}

		private void OnAfterSynchronize()
		{
			try
			{
				if (!this.Disposed)
					ExchangeEvents.OnAfterSynchronize(this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
		}

		private void OnBeforeSynchronizeLinks()
		{
			try
			{
				if (!this.Disposed)
					ExchangeEvents.OnBeforeSynchronizeLinks(this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
		}

		/// <summary>
		/// Errors.OnError sits in finally, so the error is reported even if raising the exchange
		/// error event throws.
		/// </summary>
		private void OnError(Exception ex)
		{
			try
			{
				Debug.WriteLine(ex.ToString());
				ExchangeEvents.OnError(this, new ErrorEventArgs(ex));
			}
			finally
			{
				Errors.OnError(this, ex);
			}
		}

		private void OnSynchronizeProgress(string TableName, SynchronizeStage Stage)
		{
			try
			{
				if (!this.Disposed)
				{
					SynchronizeProgressEventArgs e = new SynchronizeProgressEventArgs(TableName, Stage);
					ExchangeEvents.OnSynchronizeProgress(this, e);
				}
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
		}

		/// <summary>
		/// False for an empty table, a non-positive id, when no listener handled the validation,
		/// when a listener marked the item invalid, or on error. Prepare is passed to listeners
		/// unchanged.
		/// </summary>
		internal bool OnValidateItem(string Table, long ID, bool Prepare)
		{
			try
			{
				if (string.IsNullOrEmpty(Table) || ID <= 0)
					return false;


				ValidateItemEventArgs e = new ValidateItemEventArgs(Table, ID, Prepare);
				if (!ExchangeEvents.OnValidateItem(this, e))
					return false;

				return !e.Invalid;
			}
			catch (Exception ex)
			{
				Errors.OnError(this, new ErrorEventArgs(ex));
			}
			return false;
		}

		/// <summary>
		/// Returns the location a listener supplies for an item. The result is null for invalid
		/// input, when no listener handled the query, or on error.
		/// </summary>
		private string OnLocationQuery(long ID, string UID)
		{
			string nRet = null;

			if (ID <= 0 || string.IsNullOrEmpty(UID))
				return null;

			LocationQueryEventArgs e = new LocationQueryEventArgs(ID, UID);
			try
			{
				if (!ExchangeEvents.OnLocationQuery(this, e))
					return null;

				if (e.Handled)
					nRet = e.Location;
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message, ex.GetType().FullName);
				nRet = null;
			}
			return nRet;
		}

		private void OnInsertCollaborationItem(InsertCollaborationItemEventArgs e)
		{
			if (e == null)
				return;

			try
			{
				ExchangeEvents.OnInsertCollaborationItem(this, e);
			}
			catch (Exception ex)
			{
				Debug.WriteLine(ex.Message, ex.GetType().FullName);
			}
		}

		#endregion

		/// <summary>
		/// Names without the IMP_ prefix pass through unchanged, and the five API content tables
		/// map to their local names. Any other IMP_ name, such as "IMP_Links", throws
		/// ArgumentOutOfRangeException.
		/// </summary>
		private string GetLocalTable(string Table)
		{
			if (!Table.StartsWith("IMP_", StringComparison.CurrentCultureIgnoreCase))
				return Table;

			switch (Table)
			{
				case "IMP_Users":
					return "people";
				case "IMP_Tags":
					return "tags";
				case "IMP_TagsTypes":
					return "tagstypes";
				case "IMP_ContentItems":
					return "contentitems";
				case "IMP_Documents":
					return "documents";
			}
			throw new ArgumentOutOfRangeException("Table");
		}

		/// <summary>
		/// Rewrites a row's id references to the other side. Server rows get server ids from client
		/// ids, and client rows get client ids from server ids. Each foreign key is translated in
		/// place; an untranslated critical key returns false, which makes every caller throw. For
		/// new content items with an object id, the to and cc lists are translated and relation
		/// records are added. Follower lists are translated for four tables. It returns true when
		/// stopping.
		/// </summary>
		private bool TranslateForeignKeys(string Table, SolidifyDataRow Row, bool Local, bool isNew)
		{
			if (this.IsStopping || this.Disposed)
				return true;

			if (Row == null)
				throw new ArgumentNullException("Row");

			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");

			if (!Row.IsClient && !Row.IsServer)
				throw new ArgumentOutOfRangeException("Row");

			ForeignKey[] Keys = this.GetTableForeignKeys(Table);

			long ID = 0;


			if (Keys != null && Keys.Length > 0)
				foreach (ForeignKey Key in Keys)
				{
					// Foreign key definitions use server field names, so client rows look up the
					// mapped client column.
					string field = Row.IsClient ? Helpers.FieldMapping.Instance(Table).ServerToClient(Key.Field) : Key.Field;
					if (!string.IsNullOrEmpty(field))
					{
						long fkValue = Row.GetValue<long>(field, 0);
						if (fkValue > 0)
						{
							string PrimaryTable = Array.Find<string>(Talnenor.Server.API.ContentTables.ToArray, delegate(string T) { return (string.Compare(T, Key.PrimaryTable, true) == 0); });
							string LocalTable = GetLocalTable(PrimaryTable);
							if (Row.IsServer)
								ID = ConvertID((ClientID)fkValue, LocalTable, 0);
							else
								if (Row.IsClient)
									ID = ConvertID((ServerID)fkValue, LocalTable, 0);

							// Only a changed value is written back. An untranslated value is left
							// in the row and recorded by AddUnmatchItem.
							if (ID > 0)
							{
									if (fkValue != ID)
									{
										Row.SetValue(field, ID);
									}
							}
							else
								if (ID <= 0)
									if (!this.AddUnmatchItem(Key, fkValue, Local))
										return false;
						}
					}
				}

			if (Table == "IMP_ContentItems")
				if (isNew)
				{
					long ObjectID = Row.GetValue<long>("objectid", 0);
					if (ObjectID > 0)
					{
						// Event Handling -> Add Contacts
						string field = Row.IsClient ? "to" : (string)Tables.ContentItems.Fields.Recipients;
						OptionsSet<long> recipients = "";
						OptionsSet<long> serverRecipients;
						{
							serverRecipients = this.GetRecipients(Row, field);
							if (!OptionsSet<long>.IsNullOrEmpty(serverRecipients))
							{
								foreach (long recipient in serverRecipients)
								{
									if (recipient > 0)
									{
										long LocalID = 0;
										if (Row.IsServer)
											LocalID = ConvertID((ClientID)recipient, ClientContentTables[2], 0);
										else
											if (Row.IsClient)
												LocalID = ConvertID((ServerID)recipient, "people", 0);
											else
												LocalID = 0;

										// A recipient without a mapping keeps its original id.
										recipients.Add((LocalID > 0) ? LocalID : recipient);
									}
								}
							}

							Row.SetValue(field, (string)recipients);

							field = Row.IsClient ? "cc" : (string)Tables.ContentItems.Fields.CC;
							recipients.Clear();
							serverRecipients = this.GetRecipients(Row, field);
							if (!OptionsSet<long>.IsNullOrEmpty(serverRecipients))
							{
								foreach (long recipient in serverRecipients)
								{
									if (recipient > 0)
									{
										long LocalID = 0;
										if (Row.IsServer)
											LocalID = ConvertID((ClientID)recipient, ClientContentTables[2], 0);
										else
											if (Row.IsClient)
												LocalID = ConvertID((ServerID)recipient, "people", 0);
											else
												LocalID = 0;

										recipients.Add((LocalID > 0) ? LocalID : recipient);
									}
								}
							}

							Row.SetValue(field, (string)recipients);
						}
						if (ObjectID > 0)
						{
							long LocalItemID = Row.GetValue<long>("ID", 0);
							ID = 0;
							if (LocalItemID > 0)
								if (Row.IsServer)
									ID = ConvertID((ServerID)LocalItemID, ClientContentTables[0], 0);
								else
									ID = LocalItemID;
							// When the row has no id, ID stays 0 and no relation is added.
							AddEventRelationRecords((ClientID)ID, ObjectID, recipients.OptionsArray);
						}
						serverRecipients = null;
						recipients = null;
					}
				}

			if (Table == "IMP_ContentItems" || Table == "IMP_Documents"
							 || Table == "IMP_Tags" || Table == "IMP_Users")
			{
				// Followers use the following column on client rows and the Followers field on
				// server rows. Unmapped ids are kept as they are.
				string field = Row.IsClient ? "following" : "Followers";
				OptionsSet<long> Followers = "";
				{
					OptionsSet<long> serverFollowers = this.GetRecipients(Row, field);
					if (!OptionsSet<long>.IsNullOrEmpty(serverFollowers))
					{
						foreach (long Follower in serverFollowers)
						{
							if (Follower > 0)
							{
								ID = 0;
								if (Row.IsServer)
									ID = ConvertID((ClientID)Follower, "people", 0);
								else
									if (Row.IsClient)
										ID = ConvertID((ServerID)Follower, "people", 0);
									else
										ID = 0;

								Followers.Add((ID > 0) ? ID : Follower);
							}
						}
					}

					Row.SetValue(field, (string)Followers);
				}
			}

			return true;
		}

		/// <summary>
		/// Resolves a server id to a client id through the cache, then through a query on synchid
		/// or id, caching the hits. For example, a local row with id 12000 and synchid 500 maps 500
		/// to 12000. With no match, Default is returned, or the server id itself when Default is
		/// null.
		/// </summary>
		private ClientID ConvertID(ServerID ID, string LocalTable, long? Default)
		{
			ClientID nRet = null;

			if (object.ReferenceEquals(ID, null))
				return 0;

			this.LoadConvertionTable(LocalTable);

			if (ID > 0 && !this.ServerToClient.TryGetValue(ID, out nRet))
			{
				if (string.IsNullOrEmpty(LocalTable))
					return 0;

				long value = SqlHelper.ExecuteScalar<long>("SELECT [id] FROM [" + LocalTable + "] WHERE [synchid] = " + ID + " OR [id] = " + ID + " LIMIT 1");
				if (value > 0)
					nRet = value;

				if (nRet > 0)
					this.ServerToClient.Add(ID, nRet);
			}

			if (object.ReferenceEquals(nRet, null))
				nRet = Default.HasValue ? Default.Value : ((IDWrapper)ID).ID;

			return nRet;
		}

		/// <summary>
		/// The reverse lookup returns the synchid of the local row whose id or synchid matches.
		/// With no match, Default is returned, or the client id itself when Default is null.
		/// </summary>
		private ServerID ConvertID(ClientID ID, string LocalTable, long? Default)
		{
			ServerID nRet = 0;

			if (object.ReferenceEquals(ID, null))
				return 0;

			this.LoadConvertionTable(LocalTable);

			if (ID > 0 && !ClientToServer.TryGetValue(ID, out nRet))
			{
				if (string.IsNullOrEmpty(LocalTable))
					return 0;

				long value = SqlHelper.ExecuteScalar<long>("SELECT [synchid] FROM [" + LocalTable + "] WHERE [synchid] = " + ID + " OR [id] = " + ID + " LIMIT 1");
				if (value > 0)
					nRet = value;

				if (nRet > 0)
					ClientToServer.Add(ID, nRet);
			}

			if (object.ReferenceEquals(nRet, null))
				nRet = Default.HasValue ? Default.Value : ((IDWrapper)ID).ID;

			return nRet;
		}

		/// <summary>
		/// Records each untranslated value once per key, so repeats stay silent. Object-field
		/// values that are system ids are also silent. For a critical key, false is returned for
		/// every occurrence, repeats included.
		/// </summary>
		private bool AddUnmatchItem(ForeignKey Key, long ID, bool Local)
		{
			string Name = "[" + Key.ForeignTable + "].[" + Key.Field + "]";

			List<long> items = null;
			if (!UnmatchForeignKeys.TryGetValue(Name, out items))
			{
				items = new List<long>();
				UnmatchForeignKeys.Add(Name, items);
			}

			if (!items.Contains(ID))
			{
				items.Add(ID);

				if (IsObjectField(Key.ForeignTable, Key.Field))
					if (IsSystemObjectID(ID))
						return true;

				Errors.OnWarning(this, Name + " = " + ID + " doesn't have matching foreign key value (to " + (Local ? "client" : "server") + ").");
			}

			if (IsCriticalForeignKey(Key))
			{
				Errors.OnWarning(this, Name + " = " + ID + " is critical foreign key value, so this item will be skipped.");

				return false;
			}
			return true;
		}

		/// <summary>
		/// Returns true only when Key.ForeignTable matches an entry of ContentTables, ignoring
		/// case, and that entry equals one of the switch's table names with one of the listed
		/// fields.
		/// </summary>
		private bool IsCriticalForeignKey(ForeignKey Key)
		{
			string PrimaryTable = Array.Find<string>(ClientExchange.ContentTables, delegate(string T) { return string.Compare(T, Key.ForeignTable, true) == 0; });
			if (!string.IsNullOrEmpty(PrimaryTable))
			{
				switch (PrimaryTable)
				{
					case "IMP_ContentItems":
						if (string.Compare(Key.Field, Tables.ContentItems.Fields.ThreadID, true) == 0 ||
							string.Compare(Key.Field, Tables.ContentItems.Fields.ShadowWorkspace, true) == 0)
							return true;
						break;
					case "IMP_Documents":
						if (string.Compare(Key.Field, Tables.Documents.Fields.ParentID, true) == 0 ||
							string.Compare(Key.Field, Tables.Documents.Fields.ShadowWorkspace, true) == 0)
							return true;
						break;
					case "IMP_Tags":
						if (string.Compare(Key.Field, Tables.Tags.Fields.Category, true) == 0 ||
							string.Compare(Key.Field, Tables.Tags.Fields.Parent, true) == 0)
							return true;
						break;
				}
			}
			return false;
		}

		/// <summary>
		/// Adds the table's synched pairs to both caches without overwriting existing entries. The
		/// shared 60-second throttle can skip a load for a different table.
		/// </summary>
		private void LoadConvertionTable(string Table)
		{
			if (string.IsNullOrEmpty(Table))
				return;

			if (this.LastConvertionTableLoadTime != null)
				if ((DateTime.Now - this.LastConvertionTableLoadTime.Value).TotalSeconds < 60)
					return;

			this.LastConvertionTableLoadTime = DateTime.Now;

			ClientExchangeConversionTable Conversion = this.GetLocalConversionTable(Table, null, null);
			if (Conversion != null)
			{
				foreach (KeyValuePair<long, long> Item in Conversion)
				{
					ClientID ClientID = (ClientID)Item.Key;
					ServerID ServerID = (ServerID)Item.Value;

					ServerID existingServerID;
					if (!this.ClientToServer.TryGetValue(ClientID, out existingServerID))
						this.ClientToServer.Add(ClientID, ServerID);

					ClientID existingClientID;
					if (!this.ServerToClient.TryGetValue(ServerID, out existingClientID))
						this.ServerToClient.Add(ServerID, ClientID);
				}
			}
		}

		/// <summary>
		/// Returns the cached conversion table for a local table. A missing or disposed one is
		/// replaced by a new empty table, which is then cached.
		/// </summary>
		public ClientExchangeConversionTable GetLocalConversionTable(string Table)
		{
			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");


			if (this.Conversions == null)
				this.Conversions = new Dictionary<string, ClientExchangeConversionTable>(StringComparer.CurrentCultureIgnoreCase);

			ClientExchangeConversionTable Conversion;
			if (!this.Conversions.TryGetValue(Table, out Conversion))
				Conversion = null;
			else if (Conversion.Disposed)
			{
				this.Conversions.Remove(Table);
				Conversion = null;
			}

			if(Conversion == null)
			{
				Conversion = new ClientExchangeConversionTable(false);
				if(this.Conversions != null)
					this.Conversions.Add(Table, Conversion);
			}

			return Conversion;
		}

		/// <summary>
		/// Clears and refills the shared cached table with the id and positive synchid pairs.
		/// Synched true keeps only synched rows, false keeps only unsynched rows and null keeps all
		/// rows. An optional SQL filter is appended.
		/// </summary>
		private ClientExchangeConversionTable GetLocalConversionTable(string Table, string Filter, bool? Synched)
		{
			ClientExchangeConversionTable Conversion = GetLocalConversionTable(Table);
			if (Conversion == null)
				return null;

			Conversion.Clear();
			using (DbCommand nCommand = SqlHelper.CreateCommand("SELECT id, synchid FROM [" + Table + "] WHERE NOT (synchid IS NULL) AND (synchid > 0)"))
			{
 				// For example, Synched true appends " AND NOT (synched IS NULL OR synched = 0)".
 				if(Synched.HasValue)
					nCommand.CommandText += " AND " + (Synched.Value ? "NOT" : "") + " (synched IS NULL OR synched = 0)";
				
				
				if(!string.IsNullOrEmpty(Filter))
					nCommand.CommandText += " AND (" + Filter + ")";
				

				DbDataReader Reader = SqlHelper.ExecuteReader(nCommand);
				try
				{
					Conversion.Fill(Reader);
					SqlHelper.Close(Reader);
				}
				finally
				{
					if (Reader != null)
						Reader.Dispose();
				}
			}
			return Conversion;
		}

		/// <summary>
		/// Writes each id to synchid pair into rows whose synchid is still unset. It then disposes
		/// and drops the cached conversion table so the next read reloads it.
		/// </summary>
		private void SetLocalConversionTable(string Table, ClientExchangeConversionTable Conversion)
		{
			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");

			if (Conversion == null || Conversion.Count <= 0)
				return;

			using (DbCommand nCommand = SqlHelper.CreateCommand("UPDATE [" + Table + "] SET synchid=@synchid WHERE (synchid IS NULL OR synchid = 0) AND (id = @id)"))
			{
				SqlHelper.AddParameter(nCommand, "@id", DbType.Int64);
				SqlHelper.AddParameter(nCommand, "@synchid", DbType.Int64);
				int nRet = 0;
				foreach (KeyValuePair<long, long> Pair in Conversion)
				{
					nCommand.Parameters["@id"].Value = Pair.Key;
					nCommand.Parameters["@synchid"].Value = Pair.Value;
					SqlHelper.ExecuteNonQuery(nCommand);
					nRet++;
				}

				if(this.Conversions != null)
				{
					ClientExchangeConversionTable OldConversion;
					if(this.Conversions.TryGetValue(Table,out OldConversion))
					{
						this.Conversions.Remove(Table);
						OldConversion.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Reports the mapping of every row, not only synched ones, after the server has cleaned
		/// its old mapping.
		/// </summary>
		public void UpdateTableClientExchange(string Table)
		{
			this.UpdateClientExchange(Table, true, true);
		}

		/// <summary>
		/// Tag groups are excluded from IMP_Tags. When All is false, only synched rows are
		/// reported.
		/// </summary>
		private bool UpdateClientExchange(string Table, bool All, bool preClean)
		{
			string LocalTable = GetLocalTable(Table);

			string filter = null;
			if (string.Compare(LocalTable, "tags", true) == 0)
				if (string.Compare(Table, "IMP_Tags", true) == 0)
					filter = "isgroup IS NULL OR isgroup = 0";


			ClientExchangeConversionTable Conversion = this.GetLocalConversionTable(LocalTable, filter, All ? null : (bool?)true);

			return this.UpdateClientExchange(Table, Conversion, preClean);
		}

		/// <summary>
		/// The server returns ids it does not recognize. Local rows with those synchids are reset
		/// to unsynchronized, so they are sent as new on the next run. It returns the server's
		/// success flag, or false when the service is unavailable.
		/// </summary>
		public bool UpdateClientExchange(string Table, ClientExchangeConversionTable Conversion, bool preClean)
		{
			TalnenorService Service;
			if (!this.AssertIsServiceAvailable(out Service))
				return false;

			long[] undefined;
			bool fSuccess = Service.UpdateClientExchange(Table, Conversion, preClean, out undefined);
			if (undefined == null || undefined.Length <= 0)
				return fSuccess;

			StringBuilder responseText = new StringBuilder();
			int i = 0;

			string LocalTable = GetLocalTable(Table);

			if (string.IsNullOrEmpty(LocalTable))
				return fSuccess;

			using (DbCommand command = SqlHelper.CreateCommand(""))
			{
				for (int n = 0; n < undefined.Length; n++)
				{
					long ID = undefined[n];
					if (ID > 0)
					{
						if (responseText.Length > 0)
							responseText.Append(',');
						responseText.Append(ID);
					}

					// The batch is flushed every 21 entries and at the end. For example, 45 ids
					// update at n = 20, n = 41 and n = 44. Non-positive ids are not written but
					// still count toward the batch size.
					if ((i++ >= 20) || (n >= undefined.Length - 1))
					{
						i = 0;
						if (responseText.Length > 0)
						{
							command.CommandText = "UPDATE [" + LocalTable + "] SET [synchid] = 0, [synched] = 0, [synchdate] = NULL WHERE [synchid] IN (" + responseText + ")";
							responseText.Remove(0, responseText.Length);

							SqlHelper.ExecuteNonQuery(command);
						}
					}
				}
			}

			return fSuccess;
		}

		#region Synchronize
		
		/// <summary>
		/// Minutes until the next run: 10 before any successful run, otherwise the recorded
		/// duration in whole minutes plus 2. For example, 3 minutes give 5, and the one-hour cap
		/// gives 62.
		/// </summary>
		public int SynchronizeElapsedPeriod
		{
			get
			{
				int nRet = 10;
				if (this.SynchronizeElapsedTiming.HasValue)
				{
					nRet = ((int)this.SynchronizeElapsedTiming.Value.TotalMinutes) + 2;
				}
				return nRet;
			}
		}

		public bool IsSynchronizing { get; private set; }

		public bool IsSynchronized { get; private set; }

		/// <summary>
		/// False when disposed or already synchronizing. IsServiceAvailable may throw, for example
		/// when the service is not of the expected type, rather than return false.
		/// </summary>
		public bool CanSynchronize()
		{
			if (this.Disposed)
				return false;

			if (!this.IsServiceAvailable())
				return false;

			return !this.IsSynchronizing;
		}

		/// <summary>
		/// Resets the run flags and runs Synchronize on the calling thread before returning. True
		/// means the run was allowed to start; errors inside it are reported through OnError, not
		/// by this value.
		/// </summary>
		public bool BeginSynchronize(bool MTA, long Workspace)
		{
			bool nRet = false;
			try
			{
				if (this.CanSynchronize())
				{
					this.IsStopping = false;
					this.IsSynchronized = false;
					this.FinishSynchronize = null;
					this.IsSynchronizing = true;

					this.Synchronize(Workspace);
					nRet = true;
				}
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
			return nRet;
		}

		/// <summary>
		/// Blocks for up to SynchronizeTimeout while a run is active, then asserts that it
		/// finished. It only waits when IsSynchronizing is still true at entry.
		/// </summary>
		public void EndSynchronize()
		{
			try
			{
				if (!this.Disposed && this.IsSynchronizing)
				{
					this.FinishSynchronize = new AutoResetEvent(false);
					this.FinishSynchronize.WaitOne(Talnenor.Server.Client.Exchange.ClientExchange.SynchronizeTimeout, false);
					Diagnostic.Debug.Assert(this, (!this.IsSynchronizing && this.IsSynchronized),
						"EndSynchronize failed",
						new object[] { this.IsSynchronizing, this.IsSynchronized },
						AssertTreat.BreakAfterAssert);
				}
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
			finally
			{
				this.FinishSynchronize = null;
			}
		}

		/// <summary>
		/// Runs in this order: session, before-sync event, history cleanup on the first run, table
		/// exchange, links, then resources, with resources only when no workspace is given. The
		/// finally block always closes the service, clears IsSynchronizing, wakes any waiter and
		/// raises the after-sync event, even after an error or an early return.
		/// </summary>
		private void Synchronize(long Workspace)
		{
			if (this.Disposed)
				throw new ObjectDisposedException(this.GetType().FullName);

			System.Diagnostics.Stopwatch s = System.Diagnostics.Stopwatch.StartNew();
			try
			{
				this.BeginSession();

				this.OnSynchronizeProgress(null, SynchronizeStage.Idle);
				this.OnBeforeSynchronize();
				Debug.WriteLine("Start Synchronize.", "Exchange");

				TalnenorService Service;

				// On the first run, server history is cleared so that the server offers everything
				// again. If the service is unavailable, the run ends here.
				if (!this.HasClientSynchronized())
				{
					this.OnSynchronizeProgress(null, SynchronizeStage.Exchange);
					if (!this.AssertIsServiceAvailable(out Service))
						return;
					this.CleanClientHistory(Service);
				}

				this.OnSynchronizeProgress(null, SynchronizeStage.Idle);
				if (!this.SynchObject(Workspace))
					throw new Exception("CANNOT SYNCH OBJECTS (0x04AE17C1C43)");

				if (this.IsStopping || this.Disposed)
					return;

				this.OnSynchronizeProgress(null, SynchronizeStage.Idle);
				if (!this.SynchLinks(Workspace))
					throw new Exception("CANNOT SYNCH LINKS (0x04AE17BEB7F)");

				this.OnSynchronizeProgress(null, SynchronizeStage.Idle);
				if (Workspace <= 0)
					if (!this.SynchResources())
						throw new Exception("CANNOT SYNCH RESOURCES (0x04CC60B630C)");

				// IsSynchronized is set only when every stage has completed.
				this.IsSynchronized = true;

				// Calc the next synchronize interval
				s.Stop();
				TimeSpan nMax = new TimeSpan(0, 1, 0, 0); // 1 hour by default (maximal period)
				TimeSpan nDefaultMax = new TimeSpan(0, 0, 3, 0); // 3 minutes by default (minimal period)
				// The duration is clamped between 3 minutes and 1 hour. For example, 90 seconds
				// become 3 minutes, 10 minutes stay 10 and 2 hours become 1 hour.
				TimeSpan nNext = s.Elapsed < nDefaultMax ? nDefaultMax : s.Elapsed;
				nNext = nNext > nMax ? nMax : nNext;

				s = null;

				// The stored timing only grows, so a single long run lengthens every later
				// interval.
				if (!this.SynchronizeElapsedTiming.HasValue || nNext > this.SynchronizeElapsedTiming.Value)
					this.SynchronizeElapsedTiming = nNext;
			}
			catch (Exception ex)
			{
				this.OnError(ex);
			}
			finally
			{
				if (this.service != null)
					this.service.Close();

				this.IsSynchronizing = false;
				if (s != null)
					s.Stop();
				s = null;

				if (this.FinishSynchronize != null)
					this.FinishSynchronize.Set();

				this.OnAfterSynchronize();

				Debug.WriteLine("Finish Synchronize.", "Exchange");
			}
		}

		/// <summary>
		/// Only sets the flag. The running exchange stops at its next check, and the current table
		/// may be left without either side saved.
		/// </summary>
		public void StopSynchronize()
		{
			this.IsStopping = true;
		}

		#endregion

	}
}
