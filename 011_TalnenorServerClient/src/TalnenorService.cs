/*
 * Wraps a remote collaboration web service as a client that reads, writes and synchronizes table
 * rows, links, users, resources and workspace content. Most operations follow the same steps:
 * check disposal and arguments, start a per-operation stopwatch, build a request whose
 * DataRequestArgsEx header is copied from DataRequestArgs.Default, and pass it to a typed private
 * GetResponse overload. Those overloads go through the overridden generic GetResponse, which
 * requires API.General.Client to be set. They then turn server-reported errors into exceptions
 * that reach OnError, so the caller gets null, false or zero instead. Large writes are split into
 * batches, link updates into chunks, and positive CanView answers are cached per instance.
 */
using System;
using Diagnostic;
using System.Collections.Generic;

using System.IO;
using System.Xml;

using Talnenor.Server.API;
using Talnenor.Server.API.Exchange;

using GardaRia.Web.Services;
using GardaRia.Web.Services.Client;

using CollaborationWebService = GardaRia.Web.Services.Client.CollaborationWebService;

namespace Talnenor.Server.Client
{
	/// <summary>
	/// Service client over CollaborationWebService.CollaborationService. The base class holds the
	/// Service instance, the Disposed flag, OnError and availability checks; this class adds one
	/// typed request method per server operation and the public or internal operations built on
	/// them.
	/// </summary>
	[Diagnostic.Support("support@vendor.example")]
	internal sealed class TalnenorService : BaseService<CollaborationWebService.CollaborationService>, IImperaService
	{
		/// <summary>
		/// Cache of positive CanView answers, keyed first by user, then by table (both
		/// case-insensitive under the current culture), then by row ID. It is created on the first
		/// CanView call and is never cleared by this class.
		/// </summary>
		private Dictionary<string, Dictionary<string, Dictionary<long, bool>>> CanViewCache;
		/// <summary>
		/// Services.Init runs before the factory is asked for a client, so every proxy the base
		/// class creates comes from an initialized service layer.
		/// </summary>
		protected override CollaborationWebService.CollaborationService CreateService()
		{
			Services.Init();
			return ServiceFactory.Instance.CreateCollaborationService();
		}
		/// <summary>
		/// Any exception from aborting the proxy is swallowed, so Abort can be called on a faulted
		/// or half-built connection without throwing.
		/// </summary>
		public override void Abort()
		{
			try
			{
				if (Service != null) Service.Abort();
			}
			catch
			{
			}
		}
		internal TalnenorService()
		{
		}
		/// <summary>
		/// Read from API.General on every access, so it follows session changes made elsewhere.
		/// </summary>
		private string SessionId => API.General.SessionId;
		/// <summary>
		/// Only the availability answer is returned; the service instance produced by the base
		/// overload is discarded.
		/// </summary>
		internal bool AssertIsServiceAvailable()
		{
			CollaborationWebService.CollaborationService S;
			return AssertIsServiceAvailable(out S);
		}
		/// <summary>
		/// Read from ServicesNeutralizer on each access, so that global flag can suspend exchange
		/// calls without touching this instance.
		/// </summary>
		protected override bool Suspend => ServicesNeutralizer.SuspendExchangeService;
		/// <summary>
		/// Every typed request passes through here. An empty API.General.Client throws before the
		/// base class sends anything. Because response is reset to default first, a false return
		/// from the base leaves callers with null.
		/// </summary>
		protected override bool GetResponse<ResponseT, RequestT>(RequestT E, GetResponseDelegate<ResponseT, RequestT> getResponse, out ResponseT response)
		{
			response = default(ResponseT);
			if (string.IsNullOrEmpty(API.General.Client))
				throw new NullReferenceException("UNDEFINED CLIENT (0x04D255CEF40)");
			return base.GetResponse(E, getResponse, out response);
		}
		/// <summary>
		/// Read path used by Fill and Select. Argument checks throw straight to the caller.
		/// Anything thrown inside the try is reported through OnError and turns the return into
		/// null: the server's own exception in R.ex, a result that was not handled, or an
		/// unsuccessful result. A result with Handled true and Suceed false therefore yields null,
		/// not a partly filled result.
		/// </summary>
		private CollaborationWebService.DataReadResultEx GetResponse(CollaborationWebService.DataReadArgsEx e)
		{
			CollaborationWebService.DataReadResultEx R = null;
			if (e == null) throw new ArgumentNullException("e");
			if (string.IsNullOrEmpty(e.Table))
				throw new ArgumentNullException("Table");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out R))
				{
					// Server-side exceptions travel back inside the result and are rethrown here
					// so they reach OnError the same way local ones do.
					if (R.ex != null) throw R.ex;
					if (!R.Handled) throw new NoResponseException("(0x04D250A88B5)");
					if (!R.Suceed)
						throw new UnexpectedFailureException("(0x04D250A98C2)");
				}
			}
			catch (Exception ex)
			{
				R = null;
				OnError(ex);
			}
			return R;
		}
		/// <summary>
		/// Write path, called once per batch by Execute. Unlike the read path, Suceed is not
		/// checked. A row-count mismatch only raises a warning-level assertion, and the result is
		/// still returned. With a batch of 50 rows and AffectedRows 48, the warning fires and
		/// Execute still adds 48.
		/// </summary>
		private CollaborationWebService.DataWriteResultEx GetResponse(CollaborationWebService.DataWriteArgsEx e)
		{
			CollaborationWebService.DataWriteResultEx R = null;
			if (e == null) throw new ArgumentNullException("e");
			if (string.IsNullOrEmpty(e.Table))
				throw new ArgumentNullException("Table");
			try
			{
				if (GetResponse<CollaborationWebService.DataWriteResultEx, CollaborationWebService.DataWriteArgsEx>(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out R))
				{
					if (R.ex != null) throw R.ex;
					if (!R.Handled) throw new NoResponseException("(0x04D250ADCD0)");
					if (R.AffectedRows != e.Values.Length)
						Debug.Assert(this, R.AffectedRows == e.Values.Length, "number of row that were affected is not equals to number of rows that were sent.", new object[]
						{
							R.AffectedRows,
							e.Values.Length
						}, AssertTreat.Warning);
				}
			}
			catch (Exception ex)
			{
				R = null;
				OnError(ex);
			}
			return R;
		}
		/// <summary>
		/// GetChanges path. A missing table name throws before the request is attempted. Server
		/// errors and unhandled results become OnError plus a null return, and no success flag is
		/// checked.
		/// </summary>
		private CollaborationWebService.GetChangesResultEx GetResponse(CollaborationWebService.GetChangesArgsEx e)
		{
			CollaborationWebService.GetChangesResultEx response = null;
			if (e == null) throw new ArgumentNullException("e");
			if (string.IsNullOrEmpty(e.Table))
				throw new ArgumentNullException("Table");
			try
			{
				if (GetResponse<CollaborationWebService.GetChangesResultEx, CollaborationWebService.GetChangesArgsEx>(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x04D250AEE83)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		/// <summary>
		/// GetNewItems path. It validates the table name like the read path but checks only the
		/// returned exception and Handled.
		/// </summary>
		private CollaborationWebService.GetNewItemsResultEx GetResponse(CollaborationWebService.GetNewItemsArgsEx e)
		{
			CollaborationWebService.GetNewItemsResultEx response = null;
			if (e == null) throw new ArgumentNullException("e");
			if (string.IsNullOrEmpty(e.Table))
				throw new ArgumentNullException("Table");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x04D250B017E)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		/// <summary>
		/// From this overload on, no table name is checked. Each one only requires a non-null
		/// argument object and then applies the same exception, Handled and OnError handling.
		/// </summary>
		private CollaborationWebService.UpdateLinksResultEx GetResponse(CollaborationWebService.UpdateLinksArgsEx e)
		{
			CollaborationWebService.UpdateLinksResultEx response = null;
			if (e == null) throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x04D2511028B)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		/// <summary>
		/// Used by CleanClientHistory. The Suceed flag is not checked here; the caller reads it as
		/// its own result.
		/// </summary>
		private CollaborationWebService.ClearClientHistoryResultEx GetResponse(CollaborationWebService.ClearClientHistoryArgsEx e)
		{
			CollaborationWebService.ClearClientHistoryResultEx response = null;
			if (e == null) throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x04D25116740)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		private CollaborationWebService.GetAvailableResourcesResultEx GetResponse(CollaborationWebService.GetAvailableResourcesArgsEx e)
		{
			CollaborationWebService.GetAvailableResourcesResultEx response = null;
			if (e == null)
				throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x04D251179ED)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		private CollaborationWebService.GetResourcesResultEx GetResponse(CollaborationWebService.GetResourcesArgsEx e)
		{
			CollaborationWebService.GetResourcesResultEx response = null;
			if (e == null)
				throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x04D251199E9)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		/// <summary>
		/// Used by AddResource, which, like CleanClientHistory, reads Suceed itself rather than
		/// having it checked here.
		/// </summary>
		private CollaborationWebService.AddResourceResultEx GetResponse(CollaborationWebService.AddResourceArgsEx e)
		{
			CollaborationWebService.AddResourceResultEx response = null;
			if (e == null)
				throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x04D2511BB3C)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		private CollaborationWebService.TranslateUsersResultEx GetResponse(CollaborationWebService.TranslateUsersArgsEx e)
		{
			CollaborationWebService.TranslateUsersResultEx response = null;
			if (e == null)
				throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x04E7BA945ED)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		private CollaborationWebService.WriteStatisticRecordResultEx GetResponse(CollaborationWebService.WriteStatisticRecordArgsEx e)
		{
			CollaborationWebService.WriteStatisticRecordResultEx response = null;
			if (e == null)
				throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x04D2511CB98)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		private CollaborationWebService.GetChangedTablesResultEx GetResponse(CollaborationWebService.GetChangedTablesArgsEx e)
		{
			CollaborationWebService.GetChangedTablesResultEx response = null;
			if (e == null) throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x04EC9DB59EA)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		private CollaborationWebService.GetExtIDResultEx GetResponse(CollaborationWebService.GetExtIDArgsEx e)
		{
			CollaborationWebService.GetExtIDResultEx response = null;
			if (e == null) throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x050CC732E2B)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		private CollaborationWebService.AddUsersResultEx GetResponse(CollaborationWebService.AddUsersArgsEx e)
		{
			CollaborationWebService.AddUsersResultEx response = null;
			if (e == null) throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x050CC732E2A)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		private CollaborationWebService.RemoveUndefinedClientRowsResultEx GetResponse(CollaborationWebService.RemoveUndefinedClientRowsArgsEx e)
		{
			CollaborationWebService.RemoveUndefinedClientRowsResultEx response = null;
			if (e == null) throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x050CC732E2B)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		private CollaborationWebService.UpdateWorkspaceContentResultEx GetResponse(CollaborationWebService.UpdateWorkspaceContentArgsEx e)
		{
			CollaborationWebService.UpdateWorkspaceContentResultEx response = null;
			if (e == null) throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x050CC732E3B)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		private CollaborationWebService.UpdateClientExchangeResultEx GetResponse(CollaborationWebService.UpdateClientExchangeArgsEx e)
		{
			CollaborationWebService.UpdateClientExchangeResultEx response = null;
			if (e == null) throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x050CC735E31)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		/// <summary>
		/// Used by CanView. A null return here leaves CanView answering false.
		/// </summary>
		private CollaborationWebService.CanViewResultEx GetResponse(CollaborationWebService.CanViewArgsEx e)
		{
			CollaborationWebService.CanViewResultEx response = null;
			if (e == null) throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x050CC735E32)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		private CollaborationWebService.GetUserInfoResultEx GetResponse(CollaborationWebService.GetUserInfoArgsEx e)
		{
			CollaborationWebService.GetUserInfoResultEx response = null;
			if (e == null) throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x050DC7A5E32)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		/// <summary>
		/// Used by UpdateBusinessActivitiesCube, whose arguments carry no DataRequestArgsEx header.
		/// The client check in the generic GetResponse still applies.
		/// </summary>
		private CollaborationWebService.UpdateBusinessActivitiesCubeResultEx GetResponse(CollaborationWebService.UpdateBusinessActivitiesCubeArgsEx e)
		{
			CollaborationWebService.UpdateBusinessActivitiesCubeResultEx response = null;
			if (e == null) throw new ArgumentNullException("e");
			try
			{
				if (GetResponse(e, E => TalnenorWebServiceWrapper.GetResponse(Service, E), out response))
				{
					if (response.ex != null) throw response.ex;
					if (!response.Handled) throw new NoResponseException("(0x050DC7A5E42)");
				}
			}
			catch (Exception ex)
			{
				response = null;
				OnError(ex);
			}
			return response;
		}
		/// <summary>
		/// Asks the server for the row IDs of Table matching Filter and Sort and returns R.Items as
		/// given, or null when the request failed. A null filter or sort becomes an empty string,
		/// and other values are trimmed, so " a = 1 " is sent as "a = 1".
		/// </summary>
		internal long[] Fill(string Table, string Filter, string Sort)
		{
			long[] values = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");
			if (Filter == null) Filter = "";
			else Filter = Filter.Trim();
			if (Sort == null) Sort = "";
			else Sort = Sort.Trim();
			// The stopwatch starts before the try and stops in the finally, so failed calls are
			// timed as well.
			Stopwatch.Get(GetType(), "Fill").Start();
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				// Fill sends function code 1 and Select sends 2 through the same DataReadArgsEx
				// request type.
				CollaborationWebService.DataReadArgsEx arguments = new CollaborationWebService.DataReadArgsEx
				{
					Function = 1,
					Table = Table,
					Filter = Filter,
					Sort = Sort,
					Args = new CollaborationWebService.DataRequestArgsEx
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					}
				};
				Debug.WriteLine("Fill([" + Table + "],\"" + Filter + "\",\"" + Sort + "\")");
				CollaborationWebService.DataReadResultEx R = GetResponse(arguments);
				if (R != null)
				{
					values = R.Items;
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "Fill").Stop();
			}
			return values;
		}
		/// <summary>
		/// Fetches full rows for the given IDs and parses each returned string into a
		/// DataValueCollection. A null or empty Items array throws ArgumentNullException. When the
		/// server returns no strings, the result is null rather than an empty dictionary.
		/// </summary>
		internal Dictionary<long, DataValueCollection> Select(string Table, long[] Items)
		{
			Dictionary<long, DataValueCollection> values = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");
			if (Items == null || Items.Length <= 0)
				throw new ArgumentNullException("Items");
			Stopwatch.Get(GetType(), "Select").Start();
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.DataReadArgsEx arguments = new CollaborationWebService.DataReadArgsEx
				{
					Function = 2,
					Table = Table,
					Items = Items,
					Args = new CollaborationWebService.DataRequestArgsEx
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					}
				};
				Debug.WriteLine(string.Concat("Select([", Table, "],{", Items.Length, "})"));
				CollaborationWebService.DataReadResultEx R = GetResponse(arguments);
				if (R != null && R.Values != null && R.Values.Length > 0)
				{
					values = new Dictionary<long, DataValueCollection>();
					foreach (string V in R.Values)
					{
						// Parsing uses API.General.TimeZone, so date values in the rows depend on
						// the configured zone.
						var VC = DataValueCollection.FromString(V, API.General.TimeZone);
						// Strings that fail to parse, parse to an ID of zero or less, or repeat an
						// earlier ID are dropped. For returned IDs 4, 4 and 0, only the first row
						// with ID 4 is kept.
						if (VC != null && VC.ID > 0 && !values.ContainsKey(VC.ID))
							values.Add(VC.ID, VC);
					}
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "Select").Stop();
			}
			return values;
		}
		/// <summary>
		/// Shared write loop for Delete, Insert and Update, which differ only in the Function code.
		/// Each value is serialized with ToString and sent in batches of at most 50 non-null rows,
		/// reusing one arguments object. AffectedRows from successful batches are summed; a failed
		/// batch adds nothing, and later batches still run. For 120 values the server gets batches
		/// of 50, 50 and 20, and the return is the sum of the three counts.
		/// </summary>
		private int Execute(string Table, IEnumerable<DataValueCollection> Values, int Function)
		{
			int affectedRows = 0;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");
			if (Values == null)
				throw new ArgumentNullException("Values");
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.DataWriteArgsEx arguments = new CollaborationWebService.DataWriteArgsEx
				{
					Function = Function,
					Table = Table,
					Args = new CollaborationWebService.DataRequestArgsEx
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					}
				};
				Debug.WriteLine("Execute([" + Table + "])");
				using (IEnumerator<DataValueCollection> E = Values.GetEnumerator())
				{
					E.Reset();
					bool finished = false;
					do
					{
						var items = new List<string>();
						// Fills one batch. A null item is skipped without counting toward the 50.
						// Running out of items sets finished, so the outer loop stops after
						// sending what was gathered.
						do
						{
							if ((finished = !E.MoveNext())) break;
							var value = E.Current;
							if (value == null) continue;
							items.Add(value.ToString());
						} while (!finished && items.Count < 50);
						// An empty batch occurs only when the enumerator ran out before any
						// non-null item was gathered, so the loop ends without sending an extra,
						// empty request.
						if (items.Count > 0)
						{
							// ToArray copies the list before Clear, so clearing the list does not
							// empty the batch being sent.
							arguments.Values = items.ToArray();
							items.Clear();
							CollaborationWebService.DataWriteResultEx batchResult = GetResponse(arguments);
							if (batchResult != null) affectedRows += batchResult.AffectedRows;
						}
						else finished = true;
					} while (!finished);
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			return affectedRows;
		}
		/// <summary>
		/// Delete, Insert and Update each time their own call and pass 8, 16 and 4 respectively to
		/// Execute. The argument and disposal checks all happen inside Execute.
		/// </summary>
		internal int Delete(string Table, IEnumerable<DataValueCollection> Values)
		{
			Stopwatch.Get(GetType(), "Delete").Start();
			int R = Execute(Table, Values, 8);
			Stopwatch.Get(GetType(), "Delete").Stop();
			return R;
		}
		internal int Insert(string Table, IEnumerable<DataValueCollection> Values)
		{
			Stopwatch.Get(GetType(), "Insert").Start();
			int R = Execute(Table, Values, 16);
			Stopwatch.Get(GetType(), "Insert").Stop();
			return R;
		}
		internal int Update(string Table, IEnumerable<DataValueCollection> Values)
		{
			Stopwatch.Get(GetType(), "Update").Start();
			int R = Execute(Table, Values, 4);
			Stopwatch.Get(GetType(), "Update").Stop();
			return R;
		}
		/// <summary>
		/// Sends the client's view of Table's content for a workspace and wraps the answer in
		/// ContentChanges. An empty Content array is allowed and is sent as is. The return is null
		/// when the request failed.
		/// </summary>
		internal ContentChanges GetChanges(string Table, ClientContent[] Content, long Workspace)
		{
			ContentChanges values = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");
			if (Content == null) throw new ArgumentNullException("Content");
			Stopwatch.Get(GetType(), "GetChanges").Start();
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.GetChangesArgsEx arguments = new CollaborationWebService.GetChangesArgsEx
				{
					Table = Table,
					Workspace = Workspace,
					Args = new CollaborationWebService.DataRequestArgsEx
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					},
					Items = Array.ConvertAll(Content, (C) =>
					{
						// Each ClientContent is copied field by field into the wire type. Element
						// stays null when the client item has no element identifier.
						return new CollaborationWebService.ClientContentEx
						{
							ID = C.ID,
							IsDeleted = C.IsDeleted,
							SynchID = C.SynchID,
							Table = C.Table,
							Element = (C.Element == null ? null : new CollaborationWebService.SerializableElementIdentifierEx
							{
								ID = C.Element.ID,
								Table = C.Element.Table,
								Fields = C.Element.Fields,
								Values = C.Element.Values
							})
						};
					})
				};
				CollaborationWebService.GetChangesResultEx R = GetResponse(arguments);
				if (R != null)
				{
					values = new ContentChanges(R);
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "GetChanges").Stop();
			}
			return values;
		}
		/// <summary>
		/// Builds a map from server ID to element identifier for the items the server reports as
		/// newly added. A null ServerAdded gives a null result. For ServerAdded {7, 9} and Elements
		/// with IDs 7, 8 and 9, the result holds entries for 7 and 9 only.
		/// </summary>
		internal Dictionary<ServerID, ElementIdentifier> GetNewItems(string Table, long Workspace)
		{
			Dictionary<ServerID, ElementIdentifier> values = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");
			Stopwatch.Get(GetType(), "GetNewItems").Start();
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				bool contentItems = string.Compare(Table, "IMP_ContentItems", true) == 0;
				CollaborationWebService.GetNewItemsArgsEx arguments = new CollaborationWebService.GetNewItemsArgsEx
				{
					Table = Table,
					Workspace = Workspace,
					Args = new CollaborationWebService.DataRequestArgsEx
					{
						Client = defaults.Client,
						User = defaults.User,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						Version = defaults.Version
					}
				};
				CollaborationWebService.GetNewItemsResultEx result = GetResponse(arguments);
				if (result != null && result.ServerAdded != null)
				{
					// ServerAdded IDs are first collected into a set, ignoring null, non-positive
					// and repeated entries. Elements are then kept only if their ID is in that
					// set.
					var addedIds = new Dictionary<long, bool>();
					foreach (CollaborationWebService.ServerIDEx added in result.ServerAdded)
						if (added != null && added.ID > 0 && !addedIds.ContainsKey(added.ID))
							addedIds.Add(added.ID, true);
					values = new Dictionary<ServerID, ElementIdentifier>();
					foreach (CollaborationWebService.SerializableElementIdentifierEx element in result.Elements)
					{
						if (element != null && element.ID > 0 && addedIds.ContainsKey(element.ID))
						{
							var serverId = (ServerID)element.ID;
							var value = new SerializableElementIdentifier
							{
								ID = element.ID,
								Table = element.Table,
								Fields = element.Fields,
								Values = element.Values
							};
							values.Add(serverId, value.ToElementIdentifier());
						}
					}
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "GetNewItems").Stop();
			}
			return values;
		}
		/// <summary>
		/// Sends one chunk of links. Server-side error text is written to the debug output under
		/// UPDATE_LINKS_ERROR but does not fail the call. The server's link list is taken only for
		/// the chunk marked Last; earlier chunks return null.
		/// </summary>
		private CollaborationWebService.ClientLinkEx[] UpdateLinks(CollaborationWebService.DataRequestArgsEx Args, CollaborationWebService.ClientLinkEx[] Links, bool Last, long Workspace)
		{
			var result = (CollaborationWebService.ClientLinkEx[])null;
			var e = new CollaborationWebService.UpdateLinksArgsEx
			{
				Args = Args,
				Links = Links,
				Last = Last,
				Workspace = Workspace
			};
			Debug.WriteLine(Links.Length + " link(s) were sent to server.");
			CollaborationWebService.UpdateLinksResultEx r = GetResponse(e);
			if (r != null)
			{
				if (!string.IsNullOrEmpty(r.Errors))
					System.Diagnostics.Debug.WriteLine(r.Errors, "UPDATE_LINKS_ERROR");
				if (e.Last) result = r.Links;
			}
			return result;
		}
		/// <summary>
		/// Converts client links to wire form and sends them, then converts the server's final link
		/// list back. Fewer than 100 links go in one request; larger sets go in chunks of 100. All
		/// chunks share the same request header.
		/// </summary>
		internal ClientLink[] UpdateLinks(ClientLink[] Links, long Workspace)
		{
			ClientLink[] values = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (Links == null) throw new ArgumentNullException("Links");
			Stopwatch.Get(GetType(), "UpdateLinks").Start();
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.DataRequestArgsEx Args = new CollaborationWebService.DataRequestArgsEx
				{
					Client = defaults.Client,
					Company = defaults.Company,
					SessionId = defaults.SessionId,
					User = defaults.User,
					Version = defaults.Version
				};
				CollaborationWebService.ClientLinkEx[] wireLinks = Array.ConvertAll(Links, (link) => new CollaborationWebService.ClientLinkEx
				{
					FromId = (CollaborationWebService.ServerIDEx)(long)link.FromId,
					ID = (CollaborationWebService.ClientIDEx)((long)link.ID),
					IsDeleted = link.IsDeleted,
					ToId = (CollaborationWebService.ServerIDEx)((long)link.ToId),
					Type = link.Type
				});
				CollaborationWebService.ClientLinkEx[] returned = null;
				// Exactly 100 links take the loop branch but still make one request, because the
				// first pass covers them all and marks it Last.
				if (wireLinks.Length < 100)
				{
					returned = UpdateLinks(Args, wireLinks, true, Workspace);
				}
				else
				{
					// The chunk array is reused between passes. Array.Copy overwrites its first
					// count slots, and the array is shrunk only on a final partial pass, so no
					// links from the previous chunk are sent again.
					CollaborationWebService.ClientLinkEx[] chunk = new CollaborationWebService.ClientLinkEx[100];
					int sent = 0;
					bool isLast = false;
					while (!isLast)
					{
						// Worked example: 250 links are sent as 100, 100 and 50. On the last pass
						// count is 50, the chunk is shrunk to 50, sent reaches 250, and isLast becomes true.
						int count = wireLinks.Length - sent;
						if (count > chunk.Length) count = chunk.Length;
						else isLast = true;
						Array.Copy(wireLinks, sent, chunk, 0, count);
						if (count < chunk.Length)
							Array.Resize(ref chunk, count);
						sent += count;
						// isLast is recomputed from the position here, so the value set on the line
						// above never decides the loop by itself.
						isLast = sent >= wireLinks.Length;
						// returned keeps only the result of the last call, because UpdateLinks returns
						// links only when Last is set.
						returned = UpdateLinks(Args, chunk, isLast, Workspace);
					}
				}
				if (returned != null)
				{
					// Link type 1 coming back from the server is mapped to 0, and every other type
					// is kept. A returned Type of 1 reaches callers as 0, while 2 stays 2.
					values = Array.ConvertAll(returned, (link) => new ClientLink
					{
						FromId = (ServerID)((long)link.FromId),
						ID = (ClientID)(long)link.ID,
						IsDeleted = link.IsDeleted,
						ToId = (ServerID)((long)link.ToId),
						Type = ((link.Type == 1) ? 0 : link.Type)
					});
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "UpdateLinks").Stop();
			}
			return values;
		}
		/// <summary>
		/// Asks the server to clear this client's history. The return is the server's Suceed flag,
		/// or false when the request failed.
		/// </summary>
		internal bool CleanClientHistory()
		{
			bool result = false;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			Stopwatch.Get(GetType(), "CleanClientHistory").Start();
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.ClearClientHistoryArgsEx arguments = new CollaborationWebService.ClearClientHistoryArgsEx()
				{
					Args = new CollaborationWebService.DataRequestArgsEx()
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					}
				};
				CollaborationWebService.ClearClientHistoryResultEx R = GetResponse(arguments);
				if (R != null)
				{
					result = R.Suceed;
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "CleanClientHistory").Stop();
			}
			return result;
		}
		/// <summary>
		/// Returns the server's ID list for the given table and field. Both names must be
		/// non-empty, and the result is null after a failure.
		/// </summary>
		internal long[] GetAvailableResources(string Table, string Field)
		{
			long[] result = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");
			if (string.IsNullOrEmpty(Field)) throw new ArgumentNullException("Field");
			Stopwatch.Get(GetType(), "GetAvailableResources").Start();
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.GetAvailableResourcesArgsEx arguments = new CollaborationWebService.GetAvailableResourcesArgsEx()
				{
					Args = new CollaborationWebService.DataRequestArgsEx()
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					},
					Table = Table,
					Field = Field
				};
				CollaborationWebService.GetAvailableResourcesResultEx R = GetResponse(arguments);
				if (R != null)
				{
					result = R.Items;
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "GetAvailableResources").Stop();
			}
			return result;
		}
		/// <summary>
		/// Sends the given row IDs of Table to the server for removal. Nothing is sent for a null
		/// or empty list. The server's result is not inspected, so a failure shows up only through
		/// OnError.
		/// </summary>
		internal void RemoveUndefinedClientRows(string Table, long[] Items)
		{
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			Stopwatch.Get(GetType(), "RemoveUndefinedClientRows").Start();
			if (Items != null && Items.Length > 0)
				try
				{
					DataRequestArgs defaults = DataRequestArgs.Default;
					CollaborationWebService.RemoveUndefinedClientRowsArgsEx arguments = new CollaborationWebService.RemoveUndefinedClientRowsArgsEx()
					{
						Args = new CollaborationWebService.DataRequestArgsEx()
						{
							Client = defaults.Client,
							Company = defaults.Company,
							SessionId = defaults.SessionId,
							User = defaults.User,
							Version = defaults.Version
						},
						Items = Items,
						Table = Table
					};
					CollaborationWebService.RemoveUndefinedClientRowsResultEx R = GetResponse(arguments);
					if (R != null)
					{
					}
				}
				catch (Exception E)
				{
					OnError(E);
				}
				finally
				{
					Stopwatch.Get(GetType(), "RemoveUndefinedClientRows").Stop();
				}
		}
		/// <summary>
		/// Fetches picture, reference and ID for each requested resource. Returns null when Items
		/// is empty, the request fails, or the server returns no items.
		/// </summary>
		internal ResourceInfo[] GetResources(long[] Items)
		{
			ResourceInfo[] result = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			Stopwatch.Get(GetType(), "GetResources").Start();
			if (Items != null && Items.Length > 0)
				try
				{
					DataRequestArgs defaults = DataRequestArgs.Default;
					CollaborationWebService.GetResourcesArgsEx arguments = new CollaborationWebService.GetResourcesArgsEx()
					{
						Args = new CollaborationWebService.DataRequestArgsEx()
						{
							Client = defaults.Client,
							Company = defaults.Company,
							SessionId = defaults.SessionId,
							User = defaults.User,
							Version = defaults.Version
						},
						Items = Items
					};
					CollaborationWebService.GetResourcesResultEx R = GetResponse(arguments);
					if (R != null)
						if (R.Items != null && R.Items.Length > 0)
							result = Array.ConvertAll(R.Items, (resource) => new ResourceInfo
							{
								Picture = resource.Picture,
								Reference = resource.Reference,
								ID = resource.ID
							});
				}
				catch (Exception E)
				{
					OnError(E);
				}
				finally
				{
					Stopwatch.Get(GetType(), "GetResources").Stop();
				}
			return result;
		}
		/// <summary>
		/// Sends user names to the server and returns its ID array as given. The result is null
		/// when Users is empty or the call fails.
		/// </summary>
		internal long[] TranslateUsers(string[] Users)
		{
			long[] result = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			Stopwatch.Get(GetType(), "TranslateUsers").Start();
			if (Users != null && Users.Length > 0)
				try
				{
					DataRequestArgs defaults = DataRequestArgs.Default;
					CollaborationWebService.TranslateUsersArgsEx arguments = new CollaborationWebService.TranslateUsersArgsEx()
					{
						Args = new CollaborationWebService.DataRequestArgsEx()
						{
							Client = defaults.Client,
							Company = defaults.Company,
							SessionId = defaults.SessionId,
							User = defaults.User,
							Version = defaults.Version
						},
						Users = Users
					};
					CollaborationWebService.TranslateUsersResultEx R = GetResponse(arguments);
					if (R != null) result = R.Users;
				}
				catch (Exception E)
				{
					OnError(E);
				}
				finally
				{
					Stopwatch.Get(GetType(), "TranslateUsers").Stop();
				}
			return result;
		}
		/// <summary>
		/// Item must pass its own Validate check before any request is made. The return is the
		/// server's Suceed flag, or false on failure.
		/// </summary>
		internal bool AddResource(ResourceInfo Item)
		{
			bool result = false;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (Item == null) throw new ArgumentNullException("Item");
			if (!Item.Validate())
				throw new ArgumentException("INVALID RESOURCE ITEM (0x04CC5C27946)", "Item");
			Stopwatch.Get(GetType(), "AddResource").Start();
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.AddResourceArgsEx arguments = new CollaborationWebService.AddResourceArgsEx()
				{
					Args = new CollaborationWebService.DataRequestArgsEx()
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					},
					Item = new CollaborationWebService.ResourceInfoEx()
					{
						Picture = Item.Picture,
						Reference = Item.Reference,
						ID = Item.ID
					}
				};
				CollaborationWebService.AddResourceResultEx R = GetResponse(arguments);
				if (R != null)
				{
					result = R.Suceed;
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "AddResource").Stop();
			}
			return result;
		}
		/// <summary>
		/// Explicit interface implementation, reachable only through an IImperaService reference.
		/// Copies the record's client, command, count, session and user into the wire type and
		/// returns the server's Suceed flag.
		/// </summary>
		bool IImperaService.WriteStatisticRecord(StatisticRecord Item)
		{
			bool result = false;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (Item == null) throw new ArgumentNullException("Item");
			Stopwatch.Get(GetType(), "WriteStatisticRecord").Start();
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.WriteStatisticRecordArgsEx arguments = new CollaborationWebService.WriteStatisticRecordArgsEx()
				{
					Args = new CollaborationWebService.DataRequestArgsEx()
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					},
					Item = new CollaborationWebService.StatisticRecordEx
					{
						Client = Item.Client,
						Command = Item.Command,
						Count = Item.Count,
						Session = Item.Session,
						User = Item.User
					}
				};
				CollaborationWebService.WriteStatisticRecordResultEx R = GetResponse(arguments);
				if (R != null)
				{
					result = R.Suceed;
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "WriteStatisticRecord").Stop();
			}
			return result;
		}
		/// <summary>
		/// Availability probe called by the base class. The echo value is passed to the service,
		/// and its return is handed back unchanged.
		/// </summary>
		protected override int InvokeIsAvailableMethod(CollaborationWebService.CollaborationService Service, int Echo)
		{
			if (Service == null) throw new ArgumentNullException("Service");
			return Service.IsAvailable(Echo);
		}
		/// <summary>
		/// Asks which of the named tables changed on the server and returns the server's list.
		/// Tables is passed through without checks, and unlike most operations this one is not
		/// timed.
		/// </summary>
		public string[] GetChangedTables(string[] Tables)
		{
			string[] values = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.GetChangedTablesArgsEx arguments = new CollaborationWebService.GetChangedTablesArgsEx
				{
					Args = new CollaborationWebService.DataRequestArgsEx
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					},
					Tables = Tables
				};
				CollaborationWebService.GetChangedTablesResultEx R = GetResponse(arguments);
				if (R != null)
				{
					values = R.Tables;
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			return values;
		}
		/// <summary>
		/// The version reported to the base class is read from API.General.Version on each access.
		/// </summary>
		protected override int Version
		{
			get
			{
				return API.General.Version;
			}
		}
		/// <summary>
		/// Maps external IDs to server IDs from an XML answer whose root holds Item elements with
		/// ExtCID and ExtID attributes. An array that is non-null but empty still throws
		/// ArgumentNullException. Null is returned when no XML comes back. For Item ExtCID a with
		/// ExtID 12 followed by Item ExtCID a with ExtID 15, the result maps a to 12.
		/// </summary>
		Dictionary<string, long> IImperaService.GetExtID(string[] ExtCID)
		{
			Dictionary<string, long> values = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (ExtCID == null || ExtCID.Length <= 0) throw new ArgumentNullException("ExtCID");
			Stopwatch.Get(GetType(), "GetExtID").Start();
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.GetExtIDArgsEx arguments = new CollaborationWebService.GetExtIDArgsEx
				{
					Args = new CollaborationWebService.DataRequestArgsEx
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					},
					ExtCID = ExtCID
				};
				CollaborationWebService.GetExtIDResultEx R = GetResponse(arguments);
				if (R != null && !string.IsNullOrEmpty(R.CIDXml))
					using (StringReader S = new StringReader(R.CIDXml))
					{
						XmlDocument D = new XmlDocument();
						// With XmlResolver set to null, the document does not resolve external
						// entities or DTDs while loading the server's text.
						D.XmlResolver = null;
						D.Load(S);
						if (D.HasChildNodes)
						{
							// The Item nodes are the children of the document's root element.
							XmlNode N = D.DocumentElement.FirstChild;
							values = new Dictionary<string, long>();
							for (; N != null; N = N.NextSibling)
							{
								// Items with fewer than two attributes, a missing or empty
								// attribute, or an ExtID that does not parse to a positive long
								// are skipped. For a repeated ExtCID, the first value wins.
								if (N.Name != "Item" || N.Attributes == null || N.Attributes.Count <= 1) continue;
								XmlAttribute extCidAttribute = N.Attributes["ExtCID"];
								XmlAttribute extIdAttribute = N.Attributes["ExtID"];
								if (extCidAttribute == null || string.IsNullOrEmpty(extCidAttribute.Value)) continue;
								if (extIdAttribute == null || string.IsNullOrEmpty(extIdAttribute.Value)) continue;
								long ID;
								if (long.TryParse(extIdAttribute.Value, out ID) && ID > 0)
									if (!values.ContainsKey(extCidAttribute.Value))
										values.Add(extCidAttribute.Value, ID);
							}
						}
					}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "GetExtID").Stop();
			}
			return values;
		}
		/// <summary>
		/// Interface entry that forwards to the public AddUsers. Because of params, interface
		/// callers can pass IDs one by one.
		/// </summary>
		int IImperaService.AddUsers(params long[] Users)
		{
			return AddUsers(Users);
		}
		/// <summary>
		/// Builds the same Request XML that AddUsers sends, without compressing or sending it.
		/// Returns an empty string for null or empty input and null when no ID yields a user. Users
		/// is sorted in place, so the caller's array order changes.
		/// </summary>
		internal static string GetAddUsersArgsXml(long[] Users)
		{
			if (Users == null || Users.Length <= 0) return "";
			Array.Sort(Users);
			var users = new List<AddUsersRequest.User>();
			for (int i = 0; i < Users.Length; i++)
			{
				long u = Users[i];
				// After sorting, an ID equal to the previous one is skipped, so each ID is looked
				// up once. For {5, 3, 5} the sorted array is {3, 5, 5}, and the second 5 is
				// ignored.
				if (i > 0 && u <= Users[i - 1]) continue;
				AddUsersRequest.User user = GetUser(u);
				if (user == null) continue;
				users.Add(user);
			}
			if (users.Count > 0)
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				var request = new AddUsersRequest
				{
					Users = users.ToArray()
				};
				var Doc = new XmlDocument();
				XmlNode N = Doc.CreateNode(XmlNodeType.Element, "", "Request", "");
				N = Doc.AppendChild(N);
				request.Write(N);
				return N.OuterXml;
			}
			else return null;
		}
		/// <summary>
		/// Registers local people with the server and writes the server IDs back into the local
		/// people table. IDs are sorted in place and deduplicated, and each is turned into a user
		/// by GetUser. The Request XML is compressed and sent, and the compressed Response is read
		/// back. Null or empty input returns 0 before timing starts.
		/// </summary>
		public int AddUsers(long[] Users)
		{
			int affectedRows = 0;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (Users == null || Users.Length <= 0) return 0;
			Stopwatch.Get(GetType(), "AddUsers").Start();
			try
			{
				Array.Sort(Users);
				var users = new List<AddUsersRequest.User>();
				for (int i = 0; i < Users.Length; i++)
				{
					long u = Users[i];
					if (i > 0 && u <= Users[i - 1]) continue;
					AddUsersRequest.User user = GetUser(u);
					if (user == null) continue;
					users.Add(user);
				}
				if (users.Count > 0)
				{
					DataRequestArgs defaults = DataRequestArgs.Default;
					var request = new AddUsersRequest
					{
						Users = users.ToArray()
					};
					var Doc = new XmlDocument();
					Doc.XmlResolver = null;
					// The resolver is cleared here because the same document is reused below to
					// load the server's response.
					XmlNode N = Doc.AppendChild(Doc.CreateNode(XmlNodeType.Element, "", "Request", ""));
					request.Write(N);
					byte[] Content = Compression.Compress(N.OuterXml);
					var arguments = new CollaborationWebService.AddUsersArgsEx
					{
						Args = new CollaborationWebService.DataRequestArgsEx
						{
							Client = defaults.Client,
							Company = defaults.Company,
							SessionId = defaults.SessionId,
							User = defaults.User,
							Version = defaults.Version
						},
						ArgsXml = Content
					};
					// The users were already copied into request.Users by ToArray and serialized,
					// so clearing the list does not affect the data sent.
					users.Clear();
					CollaborationWebService.AddUsersResultEx R = GetResponse(arguments);
					if (R != null && R.ResultXml != null)
					{
						// RemoveAll empties the request content so the same instance, with its
						// resolver setting, can load the response.
						Doc.RemoveAll();
						string xml = Compression.Decompress(R.ResultXml);
						Doc.LoadXml(xml);
						// Only a top-level Response element is read. Any other root leaves N null,
						// nothing is updated, and the method returns 0.
						N = Doc["Response"];
						if (N != null)
						{
							var response = new AddUsersResponse();
							if (response.Read(N))
								if (response.Users != null && response.Users.Length > 0)
								{
									// One parameterized command is built and reused for every
									// pair; only the two parameter values change per row.
									using (var q = Helpers.SqlHelper.CreateCommand("UPDATE [people] SET [synchid] = @synchid, [synched] = 0 WHERE [id] = @ID"))
									{
										Helpers.SqlHelper.AddParameter(q, "@ID", System.Data.DbType.Int64);
										Helpers.SqlHelper.AddParameter(q, "@synchid", System.Data.DbType.Int64);
										foreach (var u in response.Users)
										{
											if (u == null) continue;
											// Pairs with a missing or non-positive Source or
											// Target are skipped and not counted. Each remaining
											// pair sets synchid to Target and synched to 0 on the
											// people row whose id is Source. The return counts
											// executed updates, not rows the database reported as
											// changed.
											if (u.Source == null || u.Source.Value <= 0) continue;
											if (u.Target == null || u.Target.Value <= 0) continue;
											q.Parameters["@ID"].Value = u.Source.Value;
											q.Parameters["@synchid"].Value = u.Target.Value;
											Helpers.SqlHelper.ExecuteNonQuery(q);
											affectedRows++;
										}
									}
								}
						}
					}
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "AddUsers").Stop();
			}
			return affectedRows;
		}
		/// <summary>
		/// Returns null when the ID fails the IMP_Users validation or no matching row exists. Only
		/// rows not marked deleted and without a positive synchid qualify, so people who already
		/// have a synchid are left out. Email is trimmed and lower-cased, and a null name falls
		/// back to that email.
		/// </summary>
		private static AddUsersRequest.User GetUser(long ID)
		{
			if (!Helpers.DataHelper.Validate("IMP_Users", ID, true)) return null;
			using (var command = Helpers.SqlHelper.CreateCommand("SELECT [email], [name] FROM [people] WHERE [id] = @ID AND ([deleted] IS NULL OR [deleted] = 0) AND ([synchid] IS NULL OR NOT ([synchid] > 0)) LIMIT 1"))
			{
				Helpers.SqlHelper.AddParameter(command, "@ID", System.Data.DbType.Int64);
				command.Parameters["@ID"].Value = ID;
				Dictionary<string, object> R = Helpers.SqlHelper.ReadRow(command);
				if (R == null) return null;
				string Email = ((string)R["email"] ?? "").Trim().ToLower();
				string Name = ((string)R["name"] ?? Email).Trim();
				return new AddUsersRequest.User
				{
					Email = Email,
					ID = ID,
					Name = Name
				};
			}
		}
		/// <summary>
		/// Sends the whole Content document as text and parses the server's reply into a new
		/// document. An empty reply yields an empty document; null means the request failed.
		/// </summary>
		public XmlDocument UpdateWorkspaceContent(XmlDocument Content)
		{
			XmlDocument values = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (Content == null) throw new ArgumentNullException("Content");
			Stopwatch.Get(GetType(), "UpdateWorkspaceContent").Start();
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.UpdateWorkspaceContentArgsEx arguments = new CollaborationWebService.UpdateWorkspaceContentArgsEx
				{
					Args = new CollaborationWebService.DataRequestArgsEx
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					},
					Request = Content.OuterXml
				};
				CollaborationWebService.UpdateWorkspaceContentResultEx R = GetResponse(arguments);
				if (R != null)
				{
					values = new XmlDocument();
					values.XmlResolver = null;
					if (!string.IsNullOrEmpty(R.Response))
						values.LoadXml(R.Response);
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "UpdateWorkspaceContent").Stop();
			}
			return values;
		}
		/// <summary>
		/// Serializes Conversion through its Write method and sends it together with the PreClean
		/// flag. Returns false without a request when Conversion has no entries. Otherwise returns
		/// the server's Updated flag and passes back its UndefinedItems, which stay null after a
		/// failure.
		/// </summary>
		public bool UpdateClientExchange(string Table, ClientExchangeConversionTable Conversion, bool preClean, out long[] undefinedItems)
		{
			bool values = false;
			undefinedItems = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");
			if (Conversion == null) throw new ArgumentNullException("Conversion");
			if (Conversion.Count <= 0) return false;
			System.Diagnostics.Debug.WriteLine("Table: " + Table + ",Count: " + Conversion.Count, "UpdateClientExchange");
			Stopwatch.Get(GetType(), "UpdateClientExchange").Start();
			try
			{
				string content = null;
				using (var C = new StringWriter())
				{
					Conversion.Write(C);
					content = C.ToString();
				}
				// Returning here still runs the finally block, so the stopwatch is stopped.
				if (string.IsNullOrEmpty(content)) return false;
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.UpdateClientExchangeArgsEx arguments = new CollaborationWebService.UpdateClientExchangeArgsEx
				{
					Args = new CollaborationWebService.DataRequestArgsEx
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					},
					Table = Table,
					Conversion = content,
					PreClean = preClean
				};
				CollaborationWebService.UpdateClientExchangeResultEx R = GetResponse(arguments);
				if (R != null)
				{
					undefinedItems = R.UndefinedItems;
					values = R.Updated;
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "UpdateClientExchange").Stop();
			}
			return values;
		}
		/// <summary>
		/// Returns false for an ID of zero or less without a request. Otherwise the cache is
		/// consulted first, and only a true answer is stored, so a denied ID is asked again on
		/// every call. The request carries defaults.User from DataRequestArgs; the User argument
		/// only selects the cache slot.
		/// </summary>
		public bool CanView(string User, string Table, long ID)
		{
			bool result = false;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (string.IsNullOrEmpty(Table)) throw new ArgumentNullException("Table");
			if (string.IsNullOrEmpty(User)) throw new ArgumentNullException("User");
			if (ID <= 0) return false;
			System.Diagnostics.Debug.WriteLine("Table: " + Table + ",User: " + User, "CanView");
			Stopwatch.Get(GetType(), "CanView").Start();
			try
			{
				if (CanViewCache == null)
					CanViewCache = new Dictionary<string, Dictionary<string, Dictionary<long, bool>>>(StringComparer.CurrentCultureIgnoreCase);
				// Missing user and table levels are created on demand, so after the first call for
				// a user and table, only the ID lookup remains.
				if (!CanViewCache.TryGetValue(User, out Dictionary<string, Dictionary<long, bool>> t))
				{
					t = new Dictionary<string, Dictionary<long, bool>>(StringComparer.CurrentCultureIgnoreCase);
					CanViewCache.Add(User, t);
				}
				if (!t.TryGetValue(Table, out Dictionary<long, bool> r))
				{
					r = new Dictionary<long, bool>();
					t.Add(Table, r);
				}
				// A cached ID returns true at once, and the finally block still stops the
				// stopwatch.
				if (r.TryGetValue(ID, out result)) return result;
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.CanViewArgsEx arguments = new CollaborationWebService.CanViewArgsEx()
				{
					Args = new CollaborationWebService.DataRequestArgsEx()
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					},
					Table = Table,
					ID = ID
				};
				CollaborationWebService.CanViewResultEx R = GetResponse(arguments);
				if (R != null) result = R.Can;
				// Add cannot collide here, because an ID already in the cache returned earlier.
				if (result) r.Add(ID, true);
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "CanView").Stop();
			}
			return result;
		}
		/// <summary>
		/// Email must pass API.Validations.IsEmail, or ArgumentNullException is thrown even for
		/// non-null text. The server's info is copied into a UserInfo, and the result is null when
		/// the request failed.
		/// </summary>
		public UserInfo GetUserInfo(string Email)
		{
			UserInfo result = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (!API.Validations.IsEmail(Email))
				throw new ArgumentNullException("Email");
			Stopwatch.Get(GetType(), "GetUserInfo").Start();
			try
			{
				DataRequestArgs defaults = DataRequestArgs.Default;
				CollaborationWebService.GetUserInfoArgsEx arguments = new CollaborationWebService.GetUserInfoArgsEx()
				{
					Args = new CollaborationWebService.DataRequestArgsEx()
					{
						Client = defaults.Client,
						Company = defaults.Company,
						SessionId = defaults.SessionId,
						User = defaults.User,
						Version = defaults.Version
					},
					Email = Email
				};
				CollaborationWebService.GetUserInfoResultEx R = GetResponse(arguments);
				if (R != null)
				{
					CollaborationWebService.UserInfoEx info = R.Info;
					string UserEmail = info.Email;
					string Name = info.Name;
					string Image = info.Image;
					bool IsMember = info.IsMember;
					bool IsRegistered = info.IsRegistered;
					DateTime? LastVisit;
					// LastVisit is null when HasVisit is false, whatever date the wire object
					// holds.
					LastVisit = (!info.HasVisit ? (DateTime?)null : info.LastVisit);
					result = new UserInfo(UserEmail, Name, Image, IsMember, IsRegistered, LastVisit);
				}
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "GetUserInfo").Stop();
			}
			return result;
		}
		/// <summary>
		/// Closes and then disposes the proxy, ignoring any error from either. base.Dispose always
		/// runs afterwards, so base cleanup happens even when closing fails.
		/// </summary>
		protected override void Dispose()
		{
			try
			{
				if (service != null)
				{
					service.Close();
					service.Dispose();
				}
			}
			catch
			{
			}
			finally
			{
				base.Dispose();
			}
		}
		/// <summary>
		/// Stamps the collection with the local client UID and user before checking IsReady, so the
		/// check sees those values. A collection that is not ready returns null with no request.
		/// The server's items are deserialized only when the response is handled and non-empty.
		/// </summary>
		public BusinessActivitiesCubeItemCollection UpdateBusinessActivitiesCube(BusinessActivitiesCubeItemCollection Items)
		{
			BusinessActivitiesCubeItemCollection R = null;
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (Items == null) throw new ArgumentNullException("Items");
			Stopwatch.Get(GetType(), "UpdateBusinessActivitiesCube").Start();
			try
			{
				Items.Client = General.ClientUID;
				Items.User = General.LocalUser;
				if (!Items.IsReady) return null;
				CollaborationWebService.UpdateBusinessActivitiesCubeArgsEx arguments = new CollaborationWebService.UpdateBusinessActivitiesCubeArgsEx()
				{
					Items = Items.Serialize()
				};
				CollaborationWebService.UpdateBusinessActivitiesCubeResultEx response = GetResponse(arguments);
				if (response != null)
					if (response.Handled)
						if (response.Items != null && response.Items.Length > 0)
							R = BusinessActivitiesCubeItemCollection.Deserialize(response.Items);
			}
			catch (Exception E)
			{
				OnError(E);
			}
			finally
			{
				Stopwatch.Get(GetType(), "UpdateBusinessActivitiesCube").Stop();
			}
			return R;
		}
		/// <summary>
		/// Client-side copy of a GetChanges result as arrays of ID mappings, plus client-added IDs.
		/// If the whole result is null, every property stays null.
		/// </summary>
		internal sealed class ContentChanges : IContentChanges, IDisposable
		{
			public MappingID[] ServerDeleted { get; private set; }
			public MappingID[] ServerModified { get; private set; }
			public MappingID[] ClientDeleted { get; private set; }
			public MappingID[] ClientModified { get; private set; }
			public ClientID[] ClientAdded { get; private set; }
			public MappingID[] Conflicts { get; private set; }
			public ContentChanges(CollaborationWebService.GetChangesResultEx E)
			{
				if (E != null)
				{
					// Each mapping takes the numeric IDs out of the wire ClientID and ServerID
					// objects. A pair with ClientID.ID 4 and ServerID.ID 90 becomes a MappingID of
					// 4 and 90. A null server array becomes an empty one, so callers can iterate
					// without null checks.
					this.ServerDeleted = E.ServerDeleted == null ? new MappingID[0] : Array.ConvertAll(E.ServerDeleted, (X) => new MappingID()
					{
						ClientID = (ClientID)X.ClientID.ID,
						ServerID = (ServerID)X.ServerID.ID
					});
					this.ServerModified = E.ServerModified == null ? new MappingID[0] : Array.ConvertAll(E.ServerModified, (X) => new MappingID()
					{
						ClientID = (ClientID)X.ClientID.ID,
						ServerID = (ServerID)X.ServerID.ID
					});
					this.ClientDeleted = E.ClientDeleted == null ? new MappingID[0] : Array.ConvertAll(E.ClientDeleted, (X) => new MappingID()
					{
						ClientID = (ClientID)X.ClientID.ID,
						ServerID = (ServerID)X.ServerID.ID
					});
					this.ClientModified = E.ClientModified == null ? new MappingID[0] : Array.ConvertAll(E.ClientModified, (X) => new MappingID()
					{
						ClientID = (ClientID)X.ClientID.ID,
						ServerID = (ServerID)X.ServerID.ID
					});
					// ClientAdded carries only client IDs, so it converts to ClientID values
					// rather than mappings.
					this.ClientAdded = E.ClientAdded == null ? new ClientID[0] : Array.ConvertAll(E.ClientAdded, (X) => (ClientID)X.ID);
					this.Conflicts = E.Conflicts == null ? new MappingID[0] : Array.ConvertAll(E.Conflicts, (X) => new MappingID()
					{
						ClientID = (ClientID)X.ClientID.ID,
						ServerID = (ServerID)X.ServerID.ID
					});
				}
			}
			/// <summary>
			/// The finalizer runs the same cleanup when Dispose was never called. The Disposed flag
			/// keeps the body from running twice, and SuppressFinalize removes the finalizer after
			/// an explicit call.
			/// </summary>
			~ContentChanges()
			{
				((IDisposable)this).Dispose();
			}
			private bool Disposed = false;
			void IDisposable.Dispose()
			{
				try
				{
					if (!Disposed)
					{
						Disposed = true;
						if (this.ServerDeleted != null)
							Array.Clear(this.ServerDeleted, 0, this.ServerDeleted.Length);
						if (this.ServerModified != null)
							Array.Clear(this.ServerModified, 0, this.ServerModified.Length);
						if (this.ClientDeleted != null)
							Array.Clear(this.ClientDeleted, 0, this.ClientDeleted.Length);
						if (this.ClientModified != null)
							Array.Clear(this.ClientModified, 0, this.ClientModified.Length);
						if (this.ClientAdded != null)
							Array.Clear(this.ClientAdded, 0, this.ClientAdded.Length);
						GC.SuppressFinalize(this);
					}
				}
				catch (Exception ex)
				{
					// Errors during cleanup are reported only as warnings, and the finally block
					// still drops the array references.
					Errors.OnWarning(this, ex);
				}
				finally
				{
					this.ServerDeleted = null;
					this.ServerModified = null;
					this.ClientDeleted = null;
					this.ClientModified = null;
					this.ClientAdded = null;
				}
			}
		}
	}
}
