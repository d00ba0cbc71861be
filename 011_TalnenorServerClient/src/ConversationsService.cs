/*
 * Turns local content items into XML rows, sends them to a remote conversations web service, and
 * records the server ID it gets back as sync info for each item. Callers enter through
 * IConversationsService.UpdateConversation, which rejects a repeated call for an ID already in
 * progress, picks the item to upload, and calls UpdateContentItem. UpdateContentItem reuses
 * existing sync info unless a forced update is allowed, builds the row with GetContentItemRow, and
 * posts it through UpdateConversation(string) and GetResponse. It then optionally repeats the work
 * for the item's comments and attachments. Exceptions in these update paths go to OnError instead
 * of propagating, and the shared Instance supplies the Session value sent with every request.
 */
using Talnenor.Server.Client.Helpers;
using GardaRia.Web.Services;
using GardaRia.Web.Services.Client;
using GardaRia.Web.Services.Client.ConversationsWebService;
using System;
using Diagnostic;
using ConversationsService_Client = GardaRia.Web.Services.Client.ConversationsWebService.ConversationsService;

namespace Talnenor.Server.Client
{
    [Diagnostic.Support("support@vendor.example")]
	internal sealed class ConversationsService : BaseService<ConversationsService_Client>, IConversationsService
	{
		/// <summary>
		/// IDs whose upload is running through the interface entry point. The list is created on
		/// first use, and a second call for an ID already listed returns 0 at once.
		/// </summary>
		private System.Collections.Generic.List<long> UploadingConversations;
		/// <summary>
		/// A random GUID string fixed when the instance is built and sent as the "Session" field of
		/// every request this instance makes.
		/// </summary>
		private readonly string Session;

		protected override bool Suspend
		{
			get { return ServicesNeutralizer.SuspendConversationsService; }
		}

		/// <summary>
		/// Any failure while aborting the underlying client is swallowed, so this method never
		/// throws.
		/// </summary>
		public override void Abort()
		{
			try
			{
				if (Service != null)
					Service.Abort();
			}
			catch
			{ }
		}

		/// <summary>
		/// Calls Services.Init before asking the shared ServiceFactory for a new conversations
		/// client.
		/// </summary>
		protected override ConversationsService_Client CreateService()
		{
			Services.Init();
			return ServiceFactory.Instance.CreateConversationsService();
		}

		/// <summary>
		/// Private, so the static Instance field is the only way to obtain the service.
		/// </summary>
		private ConversationsService()
		{
			Session = System.Convert.ToString(Guid.NewGuid());
		}

		protected override bool GetResponse<ResponseT, RequestT>(RequestT e, GetResponseDelegate<ResponseT, RequestT> getResponse, out ResponseT response)
		{
			response = default(ResponseT);
			return base.GetResponse<ResponseT, RequestT>(e, getResponse, out response);
		}

		/// <summary>
		/// Passes the echo value to the client's IsAvailable call and returns its result; a null
		/// client raises ArgumentNullException.
		/// </summary>
		protected override int InvokeIsAvailableMethod(ConversationsService_Client Service, int Echo)
		{
			if (Service == null)
				throw new ArgumentNullException("Service");
			return Service.IsAvailable(Echo);
		}

		protected override int Version
		{
			get { return Talnenor.Server.API.General.Version; }
		}

		~ConversationsService() { }

		/// <summary>
		/// Closes and disposes the client and ignores any failure; base.Dispose runs afterwards in
		/// every case because it sits in finally.
		/// </summary>
		protected override void Dispose()
		{
			try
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
				{ }
			}
			finally
			{
				base.Dispose();
			}
		}

		/// <summary>
		/// Rejects non-positive IDs and returns 0 while the same ID is still being processed.
		/// Otherwise it runs the private overload, turning any exception into a result of 0 plus an
		/// OnError call. The ID is removed in finally, so a failed attempt does not block later
		/// ones.
		/// </summary>
		long IConversationsService.UpdateConversation(long ID, bool updateComments, bool updateAttachments, bool Force, string CommandKey)
		{
			if (ID <= 0)
				throw new ArgumentOutOfRangeException("ID");

			if (UploadingConversations == null)
				UploadingConversations = new System.Collections.Generic.List<long>();

			if (UploadingConversations.Contains(ID))
				return 0;

			UploadingConversations.Add(ID);

			long updateContentItemResult;
			try
			{
				updateContentItemResult = UpdateConversation(ID, updateComments, updateAttachments, Force, CommandKey);
			}
			catch (System.Exception exception)
			{
				updateContentItemResult = 0;
				OnError(exception);
			}
			finally
			{
				UploadingConversations.Remove(ID);
			}
			return updateContentItemResult;
		}

		/// <summary>
		/// Delegate passed to GetResponse. It reads the four string fields set by
		/// UpdateConversation(string) and forwards them to the web service, returning null when
		/// AssertIsServiceAvailable fails.
		/// </summary>
		private Response<long> UpdateConversation(Request e)
		{
			if (!AssertIsServiceAvailable(out var svc))
				return null;

			return new Response<long>(svc.UpdateConversation
				((string)e["Client"], (string)e["User"], (string)e["Session"], (string)e["Row"]));
		}

		/// <summary>
		/// With updateComments, DataHelper.GetThreadID maps the ID to its thread ID; otherwise the
		/// ID itself is used only if CanBeUpdate accepts it. A result of 0 or less returns 0
		/// without contacting the service, and the upload always includes workspace data.
		/// </summary>
		private long UpdateConversation(long ID, bool updateComments, bool updateAttachments, bool Force, string CommandKey)
		{
			long threadID;
			if (updateComments)
				threadID = DataHelper.GetThreadID(ID, true);
			else
				threadID = CanBeUpdate(ID) ? ID : 0;

			if (threadID > 0)
				return UpdateContentItem(threadID, updateComments, updateAttachments, Force, true, CommandKey);

			return 0;
		}

		/// <summary>
		/// An item qualifies only if the query returns this same ID for a row that is not marked
		/// deleted and is marked scanned, and DataHelper.Validate also accepts it for
		/// IMP_ContentItems.
		/// </summary>
		private bool CanBeUpdate(long ID)
		{
			if (ID <= 0)
				return false;

			if (SqlHelper.ExecuteScalar<long>("SELECT [id] FROM [contentitems] " +
				"WHERE ([deleted] IS NULL OR [deleted] = 0) " +
				"AND NOT ([scanned] IS NULL OR [scanned] = 0) " +
				"AND [id] = " + ID + "  LIMIT 1", true) != ID)
				return false;

			return DataHelper.Validate("IMP_ContentItems", ID, true);
		}

		/// <summary>
		/// Uploads one content item and, if asked, its comments and attachments. It returns the
		/// server ID, or the stored sync info ID when an unforced call finds one. It returns 0 when
		/// the item is rejected, has no row, or the service answers 0 or less. After an exception
		/// it returns whatever ID had been obtained before the failure.
		/// </summary>
		internal long UpdateContentItem(long ID, bool updateComments, bool updateAttachments, bool Force, bool updateWorkspaces, string CommandKey)
		{
			long contentItemID = 0L;
			try
			{
				// A forced update counts only if DataHelper.CanForceUpdate allows it for this
				// item. Example: an unforced call for item 7 with sync info 300 writes 300 back
				// and returns 300 without building a row.
				Force = Force && DataHelper.CanForceUpdate("contentitems", ID);
				if (!Force)
				{
					long synchInfoID = DataHelper.GetSynchInfo("contentitems", ID, null, false);
					if (synchInfoID > 0)
					{
						DataHelper.SetSynchInfo("contentitems", ID, synchInfoID, false);
						return synchInfoID;
					}
				}
				if (!CanBeUpdate(ID))
					return 0;

				string contentItemRow = GetContentItemRow(ID, updateWorkspaces, CommandKey);
				if (string.IsNullOrEmpty(contentItemRow))
					return 0;

				contentItemID = UpdateConversation(contentItemRow);
				if (contentItemID <= 0)
					return 0L;

				// Sync info is stored before the children are processed, so a later failure on a
				// comment or attachment does not change the parent's result.
				DataHelper.SetSynchInfo("contentitems", ID, contentItemID, false);

				if (updateComments)
				{
					long[] comments = DataHelper.GetComments(ID);
					if (comments != null && comments.Length > 0)
					{
						string commentUID;
						long commentSynchInfoID;
						long commentSynchID;
						foreach (long commentID in comments)
						{
							if (DataHelper.GetContentItem(commentID, out commentUID, out commentSynchInfoID, out commentSynchID))
							{
								// A comment whose sync info is already set is skipped unless Force
								// is on. Comments are uploaded unforced, without their own
								// comments and without workspace data.
								if (Force || (commentSynchInfoID <= 0L))
								{
									commentSynchInfoID = Instance.UpdateContentItem(commentID, false, updateAttachments, false, false, CommandKey);
									if (commentSynchInfoID > 0L)
										DataHelper.SetSynchInfo("contentitems", commentID, commentSynchInfoID, false);
								}
							}
						}
					}
				}
				if (updateAttachments)
				{
					// Only a null list is skipped; an empty array simply loops zero times.
					long[] attachments = DataHelper.GetAttachments(ID);
					if (attachments != null)
					{
						string documentRow;
						long documentItemID;
						foreach (long attachmentID in attachments)
						{
							if (DataHelper.GetDocumentItem(attachmentID, out documentRow, out documentItemID))
							{
								// Attachments go through the Documents service, and the returned
								// ID is stored as sync info under the documents table.
								if (Force || (documentItemID <= 0L))
								{
									documentItemID = Talnenor.Server.Client.Documents.Instance.UpdateDocument(documentRow, true, CommandKey);
									if (documentItemID > 0L)
										DataHelper.SetSynchInfo("documents", attachmentID, documentItemID, false);
								}
							}
						}
					}
				}
			}
			catch (System.Exception exception)
			{
				OnError(exception);
			}
			return contentItemID;
		}

		/// <summary>
		/// Reads one non-deleted contentitems row and writes it as a single Content XML element. It
		/// returns null via OnWarning when the uid, rootuid, objectid, sender, creator, ShadowOf
		/// workspace or thread is invalid. It throws for a non-positive ID or when no local user is
		/// set.
		/// </summary>
		private string GetContentItemRow(long ID, bool updateWorkspaces, string CommandKey)
		{
			if (ID <= 0)
				throw new ArgumentOutOfRangeException("ID");

			long currentUserID = General.LocalUserID;
			if (currentUserID <= 0)
				throw new System.NullReferenceException("undefined user");

			DateTime crDate = default(DateTime),
							startDate = default(DateTime),
							dueDate = default(DateTime),
							endDate = default(DateTime),
							recieved = default(DateTime);
			string uid = null,
						groupKey = null,
						caption = null,
						details = null,
						following = null,
						rootUID = null,
						stage = null,
						to = null;

			bool completed = false, requested = false, discuss = false, isConfidential = false;

			long synchID = 0,
					 objectID = 0,
					 creatorID = 0,
					 threadID = 0,
					 shadowOfID = 0,
					 todoWorkspaceID = 0,
					 requestWorkspaceID = 0,
					 priority = 0,
					 senderID = 0;

			using (var command = SqlHelper.CreateCommand("SELECT " +
	"[startdate],[enddate],[discuss],[crdate],[uid],[groupkey],[rootuid],[completed],[requested],[sender],[objectid],[creator],[synchid],[priority],[stage],[duedate], [threadid],[caption],[details],[recieved],[following],[shadowof],[todoworkspace],[requestworkspace],[to],[confidential] " +
	"FROM contentitems WHERE (deleted IS NULL OR deleted = 0) AND (id = @ID) LIMIT 1"))
			{
				command.AddParameter("@ID", System.Data.DbType.Int64).Value = ID;
				var row = command.ReadRow();
				// When no row is found every variable keeps its default, so uid stays null and the
				// method leaves through the [uid] warning below.
				if (row != null && row.Count > 0)
				{
					crDate = DataHelper.GetValue<DateTime>(row, "crdate");
					discuss = DataHelper.GetValue<bool>(row, "discuss");
					dueDate = DataHelper.GetValue<DateTime>(row, "duedate");
					startDate = DataHelper.GetValue<DateTime>(row, "startdate");
					endDate = DataHelper.GetValue<DateTime>(row, "enddate");

					uid = (DataHelper.GetValue<string>(row, "uid") ?? "").Trim();
					groupKey = (DataHelper.GetValue<string>(row, "groupkey") ?? "").Trim();
					stage = (DataHelper.GetValue<string>(row, "stage") ?? "").Trim();

					rootUID = (DataHelper.GetValue<string>(row, "rootuid") ?? "").Trim();

					synchID = DataHelper.GetValue<long>(row, "synchid");
					completed = DataHelper.GetValue<bool>(row, "completed");
					requested = DataHelper.GetValue<bool>(row, "requested");
					senderID = DataHelper.GetValue<long>(row, "sender");
					objectID = DataHelper.GetValue<long>(row, "objectid");
					creatorID = DataHelper.GetValue<long>(row, "creator");
					threadID = DataHelper.GetValue<long>(row, "threadid");
					caption = (DataHelper.GetValue<string>(row, "caption") ?? "").Trim();
					details = (DataHelper.GetValue<string>(row, "details") ?? "").Trim();
					recieved = DataHelper.GetValue<DateTime>(row, "recieved");
					following = (DataHelper.GetValue<string>(row, "following") ?? "").Trim();

					shadowOfID = DataHelper.GetValue<long>(row, "shadowof");
					todoWorkspaceID = DataHelper.GetValue<long>(row, "todoworkspace");
					requestWorkspaceID = DataHelper.GetValue<long>(row, "requestworkspace");

					priority = DataHelper.GetValue<long>(row, "priority");

					isConfidential = DataHelper.GetValue<bool>(row, "confidential");
					to = (DataHelper.GetValue<string>(row, "to") ?? "").Trim();
				}
			}

			if (string.IsNullOrEmpty(caption))
				caption = "";

			if (string.IsNullOrEmpty(uid))
				return OnWarning<string> ("content item #" + ID + " has invalid [uid]");

			if (string.IsNullOrEmpty(rootUID))
				return OnWarning<string> ("content item #" + ID + " has invalid [rootuid]");

			// A creation date in year 1900 or earlier, such as an unset DateTime, is replaced with
			// the current UTC time.
			DateTime utcCreationDate = ConvertToUtc(crDate) ?? DateTime.UtcNow;

			if (objectID <= 0)
				return OnWarning<string> ("content item #" + ID + " has invalid [objectid]");
			// A missing sender or creator falls back to the local user, and a missing synchid
			// falls back to the local ID, which becomes the Content ID attribute.
			if (senderID <= 0)
				senderID = currentUserID;
			if (synchID <= 0)
				synchID = ID;
			if (creatorID <= 0)
				creatorID = currentUserID;

			// Received dates before 2000 count as unset and take the UTC creation date; later ones
			// are shifted to UTC.
			if (recieved.Year < 2000)
				recieved = utcCreationDate;
			else
				recieved = ConvertToUtc(recieved) ?? utcCreationDate;

			if (threadID < 0)
				threadID = 0;

			if (shadowOfID < 0)
				shadowOfID = 0;
			if (todoWorkspaceID < 0)
				todoWorkspaceID = 0;
			if (requestWorkspaceID < 0)
				requestWorkspaceID = 0;

			if (priority < 0)
				priority = 0;

			// Dates before 2000 are treated as unset and reset to MinValue. A missing start takes
			// the end date: start unset with end 2021-03-01 gives start 2021-03-01 and no end.
			endDate = ConvertToUtc(endDate) ?? default(DateTime);
			if (endDate.Year < 2000)
				endDate = default(DateTime);

			startDate = ConvertToUtc(startDate) ?? default(DateTime);
			if (startDate.Year < 2000)
			{
				startDate = endDate;
				endDate = default(DateTime);
			}

			// Dates are swapped so that StartDate is never later than EndDate; an unset end
			// (MinValue) leaves the start in place.
			if (endDate.Year >= 2000 && endDate < startDate)
			{
				DateTime swap = endDate;
				endDate = startDate;
				startDate = swap;
			}

			dueDate = ConvertToUtc(dueDate) ?? default(DateTime);

			// The following column is converted implicitly to a set of user IDs, and Follow is
			// true when that set contains the local user.
			Talnenor.Server.API.OptionsSet<long> followSet = following;
			bool follow = followSet.Contains(currentUserID);

			System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
			var xmlItem = xmlDoc.AppendChild(xmlDoc.CreateElement("", "Content", ""));
			if (xmlItem.Attributes == null)
				return null;

			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "ID", "")).Value = synchID.ToString();
			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "CreateDate", "")).Value = utcCreationDate.ToString("yyyy-MM-dd HH:mm:ss tt");
			// EndDate is written only together with a valid StartDate, and DueDate only when its
			// year is 2000 or later.
			if (startDate.Year >= 2000)
			{
				xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "StartDate", "")).Value = startDate.ToString("yyyy-MM-dd HH:mm:ss tt");
				if (endDate.Year >= 2000)
					xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "EndDate", "")).Value = endDate.ToString("yyyy-MM-dd HH:mm:ss tt");
			}
			if (dueDate.Year >= 2000)
				xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "DueDate", "")).Value = dueDate.ToString("yyyy-MM-dd HH:mm:ss tt");

			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "RootUID", "")).Value = rootUID;
			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "UID", "")).Value = uid;
			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "Stage", "")).Value = stage;
			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "GroupKey", "")).Value = groupKey;
			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "CommandKey", "")).Value = CommandKey ?? "";

			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "Completed", "")).Value = completed ? "true" : "false";
			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "Follow", "")).Value = follow ? "true" : "false";
			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "Discuss", "")).Value = discuss ? "true" : "false";

			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "Requested", "")).Value = requested ? "true" : "false";
			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "Object", "")).Value = objectID.ToString();

			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "Recieved", "")).Value = recieved.ToString("yyyy-MM-dd HH:mm:ss tt");
			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "Object", "")).Value = objectID.ToString();

			xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "Priority", "")).Value = priority.ToString();

			// Sender and Creator are filled in through DataHelper.LoadUser; if either fails, the
			// whole row is abandoned with a warning.
			if (!DataHelper.LoadUser(xmlItem, "Sender", senderID))
				return OnWarning<string> ("content item #" + ID + " has invalid [sender]");

			if (!DataHelper.LoadUser(xmlItem, "Creator", creatorID))
				return OnWarning<string> ("content item #" + ID + " has invalid [creator]");

			if (updateWorkspaces)
			{
				if (!DataHelper.LoadWorkspace(xmlItem, "ShadowOf", shadowOfID, rootUID, CommandKey))
					return OnWarning<string> ("cannot load tag #" + shadowOfID);
				DataHelper.LoadWorkspace(xmlItem, "ToDo", todoWorkspaceID, "", CommandKey);
				DataHelper.LoadWorkspace(xmlItem, "Request", requestWorkspaceID, "", CommandKey);
				DataHelper.LoadTags(xmlItem, "contentitems", ID, CommandKey, "Tags", null, shadowOfID);
			}

			// An item in another item's thread points to that thread. If the thread has no sync
			// info yet, it is first uploaded unforced without comments or attachments, and its
			// sync ID goes into the Thread element. Such items are always marked IsConfidential
			// true and list no recipients.
			if (threadID != 0 && threadID != ID)
			{
				string threadUID;
				long synchInfoID, threadSynchID;
				if (!DataHelper.GetContentItem(threadID, out threadUID, out synchInfoID, out threadSynchID))
					return OnWarning<string>("invalid [threadid] in item #" + ID);

				if (synchInfoID <= 0)
				{
					synchInfoID = Instance.UpdateContentItem(threadID, false, false, false, true, CommandKey);
					if (synchInfoID <= 0)
						return OnWarning<string>("invalid [threadid] in item #" + ID);
				}

				if (synchInfoID <= 0)
					synchInfoID = threadID;

				var xmlThread = xmlItem.AppendChild(xmlDoc.CreateElement("", "Thread", ""));
				xmlThread.Attributes.Append(xmlDoc.CreateAttribute("", "UID", "")).Value = threadUID;
				xmlThread.Attributes.Append(xmlDoc.CreateAttribute("", "ID", "")).Value = synchInfoID.ToString();

				xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "IsConfidential", "")).Value = "true";

				// When the body is empty, the caption moves into the body and the subject stays
				// empty.
				if (string.IsNullOrEmpty(details))
				{
					details = caption;
					caption = "";
				}
			}
			else
			{
				// Items outside another thread keep their own confidential flag. Their Recipients
				// element gets one User entry per ID in the to column, and failures to load a
				// recipient are ignored.
				xmlItem.Attributes.Append(xmlDoc.CreateAttribute("", "IsConfidential", "")).Value = isConfidential ? "true" : "false";

				Talnenor.Server.API.OptionsSet<long> toSet = to;
				var xmlUserList = xmlItem.AppendChild(xmlDoc.CreateElement("", "Recipients", ""));
				foreach (var userID in toSet.OptionsArray)
					DataHelper.LoadUser(xmlUserList, "User", userID);
			}

			// Subject and Body are written last as trimmed text elements.
			AddTextNode(xmlItem, "Subject", caption);
			AddTextNode(xmlItem, "Body", details);

			var contentItemRow = xmlDoc.OuterXml;

			xmlItem = null;
			xmlDoc = null;

			return contentItemRow;
		}

		/// <summary>
		/// Appends an element whose text is the trimmed value, with null written as empty. It does
		/// nothing for a node that belongs to no document.
		/// </summary>
		private static void AddTextNode(System.Xml.XmlNode Node, string Name, string Value)
		{
			Value = (Value ?? "").Trim();

			if (Node.OwnerDocument == null)
				return;

			Node.AppendChild(Node.OwnerDocument.CreateElement("",
					Name, System.String.Empty)).InnerText = Value;
		}

		/// <summary>
		/// Null and any year of 1900 or earlier count as unset and give null; otherwise
		/// General.TimeZone hours are subtracted. Example: with TimeZone 2, 14:00 becomes 12:00.
		/// </summary>
		private DateTime? ConvertToUtc(DateTime? value)
		{
			if (!value.HasValue || value.Value.Year <= 1900)
				return null;

			return value.Value.AddHours(-Talnenor.Server.API.General.TimeZone);
		}

		/// <summary>
		/// Reports the message through Errors.OnWarning and returns default(T), so string callers
		/// return null.
		/// </summary>
		private static T OnWarning<T>(string message)
		{
			Errors.OnWarning(typeof(ConversationsService), message);
			return default(T);
		}

		/// <summary>
		/// Fills the request with the client UID, local user, this instance's Session and the XML
		/// row, then calls GetResponse with the Request overload as the delegate. It returns the
		/// response converted to long, or 0 when GetResponse returns false or anything throws. An
		/// empty row throws before the try block.
		/// </summary>
		private long UpdateConversation(string Row)
		{
			long id = 0;
			if (string.IsNullOrEmpty(Row))
				throw new ArgumentNullException(nameof(Row));

			try
			{
				var e = new Request();
				e["Client"] = General.ClientUID;
				e["User"] = General.LocalUser;
				e["Session"] = Session;
				e["Row"] = Row;

				Talnenor.Server.Client.Exchange.ClientExchange.Instance.AddUsers(new long[0]);

				Response<long>
				r = null;

				if (GetResponse<Response<long>, Request>
					(e, UpdateConversation, out r))
					id = r;
			}
			catch (System.Exception exception)
			{
				OnError(exception);
			}
			return id;
		}

		/// <summary>
		/// The single shared instance, also used for the nested comment and thread uploads above.
		/// </summary>
		public static readonly ConversationsService Instance = new ConversationsService();
	}
}
