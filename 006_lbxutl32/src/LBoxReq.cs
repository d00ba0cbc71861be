/*
 * Routes requests raised on the gateway from OutlookRequestsGateway.Instance to static handlers in
 * this class. Connect(true) attaches one handler per gateway event, and Connect(false) detaches
 * the same set, so the two calls must be paired against the same gateway instance. Many handlers
 * just forward their arguments to Remote.LocalClient32 notify or request calls. SendEmail,
 * CreateOlkTaskEx, RegisterContact and DoTag first need Remote.LocalServer32.Logonex to succeed,
 * then work through MSO.UCOMIEX, Synchronizer or UtilEx. The first three of these write their
 * result back through a ref or out parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using QuariVia.Outlook;
using lbxutl32.Db;
using lbxutl32.Db.SyncObjects;

namespace lbxutl32
{
	public static class LBoxReq
	{
		/// <summary>
		/// Maps each flag to a recipient type, true to MAPI_TO and false to MAPI_CC, keeping input
		/// order and length. For example, {true, false, true} becomes {MAPI_TO, MAPI_CC, MAPI_TO}
		/// as ints. An empty array gives an empty result, and a null array throws when
		/// GetEnumerator is called on it.
		/// </summary>
		private static int[] PrepareRecipientTypes(bool[] fDefault)
		{
			List<int> ilist = new List<int>();

			System.Collections.IEnumerator isut = fDefault.GetEnumerator();
			// The non-generic enumerator yields each element as object, so Convert.ToBoolean turns
			// it back into a bool before the type is chosen.
			while (isut.MoveNext())
				ilist.Add((System.Convert.ToBoolean(isut.Current)) ? (int)LBPRecipientTypes.MAPI_TO : (int)LBPRecipientTypes.MAPI_CC);
			return ilist.ToArray();
		}
		#region event wiring functions (from the UI)

		/// <summary>
		/// Each += and -= builds a new delegate over the same static method, and removal still
		/// works because such delegates compare equal. Calling Connect(true) twice subscribes every
		/// handler twice, so each event then runs its handler twice until Connect(false) has also
		/// been called twice.
		/// </summary>
		public static void Connect(bool fConnect)
		{
			if (fConnect)
			{
				ClientRequest.OpenItem += new OutlookRequestsGateway.OpenItemDelegate(ClientRequest_OpenItem);
				ClientRequest.DoPreviewOutlookItem += new OutlookRequestsGateway.DoPreviewOutlookItemDelegate(ClientRequest_DoPreviewOutlookItem);
				ClientRequest.GetDocumentUID += new OutlookRequestsGateway.GetDocumentUIDDelegate(ClientRequest_GetDocumentUID);
				ClientRequest.SetDocumentUID += new OutlookRequestsGateway.SetDocumentUIDDelegate(ClientRequest_SetDocumentUID);
				ClientRequest.CreateOlkTaskEx += new OutlookRequestsGateway.CreateOlkTaskExDelegate(ClientRequest_CreateOlkTaskEx);
				ClientRequest.DoTag += new OutlookRequestsGateway.DoTagDelegate(ClientRequest_DoTag);
				ClientRequest.RegisterContact += new OutlookRequestsGateway.RegisterContactDelegate(ClientRequest_RegisterContact);
				ClientRequest.OpenContact += new OutlookRequestsGateway.OpenContactDelegate(ClientRequest_OpenContact);
				ClientRequest.SendEmail += new OutlookRequestsGateway.SendEmailDelegate(ClientRequest_SendEmail);
				ClientRequest.DoAction += new OutlookRequestsGateway.DoActionDelegate(ClientRequest_DoAction);
				ClientRequest.ExternalFilter += new OutlookRequestsGateway.ExternalFilterDelegate(ClientRequest_ExternalFilter);
				ClientRequest.AddActiveAttachment += new OutlookRequestsGateway.AddActiveAttachmentDelegate(ClientRequest_AddActiveAttachment);
				ClientRequest.AddActiveFile += new OutlookRequestsGateway.AddActiveFileDelegate(ClientRequest_AddActiveFile);
				// The AddActiveLink event is served by ClientRequest_AddActiveURL, and the detach
				// branch must name that same method for removal to take effect.
				ClientRequest.AddActiveLink += new OutlookRequestsGateway.AddActiveLinkDelegate(ClientRequest_AddActiveURL);
				ClientRequest.GetSelectedItems += new OutlookRequestsGateway.GetSelectedItemsDelegate(ClientRequest_GetSelectedItems);
				ClientRequest.ResetDocument += new OutlookRequestsGateway.ResetDocumentDelegate(ClientRequest_ResetDocument);
				ClientRequest.ExportItem += new OutlookRequestsGateway.ExportItemDelegate(ClientRequest_ExportItem);
				ClientRequest.SaveAsDocument += new OutlookRequestsGateway.SaveAsDocumentDelegate(ClientRequest_SaveAsDocument);
				ClientRequest.GetSelectData += new OutlookRequestsGateway.GetSelectDataDelegate(ClientRequest_GetSelectData);
				ClientRequest.JumpToBookMark += new OutlookRequestsGateway.JumpToBookmarkDelegate(ClientRequest_JumpToBookMark);
				ClientRequest.SetBookMark += new OutlookRequestsGateway.SetBookmarkDelegate(ClientRequest_SetBookMark);
				ClientRequest.CompareToDocument += new OutlookRequestsGateway.CompareToDocumentDelegate(ClientRequest_CompareToDocument);
				ClientRequest.ProtectDocument += new OutlookRequestsGateway.ProtectDocumentDelegate(ClientRequest_ProtectDocument);
				ClientRequest.UnProtectDocument += new OutlookRequestsGateway.UnProtectDocumentDelegate(ClientRequest_UnProtectDocument);
				ClientRequest.MakeItFinal += new OutlookRequestsGateway.MakeItFinalDelegate(ClientRequest_MakeItFinal);
				ClientRequest.OpenManageWorkspaceDialog += new OutlookRequestsGateway.OpenManageWorkspaceDialogDelegate(ClientRequest_OpenManageWorkspaceDialog);
			}
			else
			{
				ClientRequest.OpenItem -= new OutlookRequestsGateway.OpenItemDelegate(ClientRequest_OpenItem);
				ClientRequest.DoPreviewOutlookItem -= new OutlookRequestsGateway.DoPreviewOutlookItemDelegate(ClientRequest_DoPreviewOutlookItem);
				ClientRequest.GetDocumentUID -= new OutlookRequestsGateway.GetDocumentUIDDelegate(ClientRequest_GetDocumentUID);
				ClientRequest.SetDocumentUID -= new OutlookRequestsGateway.SetDocumentUIDDelegate(ClientRequest_SetDocumentUID);
				ClientRequest.CreateOlkTaskEx -= new OutlookRequestsGateway.CreateOlkTaskExDelegate(ClientRequest_CreateOlkTaskEx);
				ClientRequest.DoTag -= new OutlookRequestsGateway.DoTagDelegate(ClientRequest_DoTag);
				ClientRequest.RegisterContact -= new OutlookRequestsGateway.RegisterContactDelegate(ClientRequest_RegisterContact);
				ClientRequest.OpenContact -= new OutlookRequestsGateway.OpenContactDelegate(ClientRequest_OpenContact);
				ClientRequest.SendEmail -= new OutlookRequestsGateway.SendEmailDelegate(ClientRequest_SendEmail);
				ClientRequest.DoAction -= new OutlookRequestsGateway.DoActionDelegate(ClientRequest_DoAction);
				ClientRequest.ExternalFilter -= new OutlookRequestsGateway.ExternalFilterDelegate(ClientRequest_ExternalFilter);
				ClientRequest.AddActiveAttachment -= new OutlookRequestsGateway.AddActiveAttachmentDelegate(ClientRequest_AddActiveAttachment);
				ClientRequest.AddActiveFile -= new OutlookRequestsGateway.AddActiveFileDelegate(ClientRequest_AddActiveFile);
				ClientRequest.AddActiveLink -= new OutlookRequestsGateway.AddActiveLinkDelegate(ClientRequest_AddActiveURL);
				ClientRequest.GetSelectedItems -= new OutlookRequestsGateway.GetSelectedItemsDelegate(ClientRequest_GetSelectedItems);
				ClientRequest.ResetDocument -= new OutlookRequestsGateway.ResetDocumentDelegate(ClientRequest_ResetDocument);
				ClientRequest.ExportItem -= new OutlookRequestsGateway.ExportItemDelegate(ClientRequest_ExportItem);
				ClientRequest.SaveAsDocument -= new OutlookRequestsGateway.SaveAsDocumentDelegate(ClientRequest_SaveAsDocument);
				ClientRequest.GetSelectData -= new OutlookRequestsGateway.GetSelectDataDelegate(ClientRequest_GetSelectData);
				ClientRequest.JumpToBookMark -= new OutlookRequestsGateway.JumpToBookmarkDelegate(ClientRequest_JumpToBookMark);
				ClientRequest.SetBookMark -= new OutlookRequestsGateway.SetBookmarkDelegate(ClientRequest_SetBookMark);
				ClientRequest.CompareToDocument -= new OutlookRequestsGateway.CompareToDocumentDelegate(ClientRequest_CompareToDocument);
				ClientRequest.ProtectDocument -= new OutlookRequestsGateway.ProtectDocumentDelegate(ClientRequest_ProtectDocument);
				ClientRequest.UnProtectDocument -= new OutlookRequestsGateway.UnProtectDocumentDelegate(ClientRequest_UnProtectDocument);
				ClientRequest.MakeItFinal -= new OutlookRequestsGateway.MakeItFinalDelegate(ClientRequest_MakeItFinal);
				ClientRequest.OpenManageWorkspaceDialog -= new OutlookRequestsGateway.OpenManageWorkspaceDialogDelegate(ClientRequest_OpenManageWorkspaceDialog);
			}
		}
		#endregion


		#region impera-outlook request handler functionality
		/// <summary>
		/// Acts only when the local server environment is APPLICATION_SERVER and otherwise returns
		/// at once. The notify call is wrapped in an E_INT1 delegate and handed to
		/// CCHRNServer.BeginInvoke with Facade as its single argument.
		/// </summary>
		private static void ClientRequest_OpenManageWorkspaceDialog(int Facade)
		{
			if (Remote.LocalServer32.SERVER_ENVORONMENT_TYPE != Remote.LSENVIRONMENT.APPLICATION_SERVER) return;
			veltatra.Windows.Remote.CCHRNServer.BeginInvoke(new Remote.E_INT1(Remote.LocalClient32.E_NOTIFY_OpenMngDlg), new object[] { Facade });
		}
		private static void ClientRequest_MakeItFinal(bool Final)
		{
			Remote.LocalClient32.E_NOTIFY_MakeFinal(Final);
		}
		private static void ClientRequest_UnProtectDocument(long DocumentID)
		{
		}
		private static void ClientRequest_ProtectDocument(long DocumentID, string Password)
		{
		}
		private static void ClientRequest_CompareToDocument(string Path)
		{
			Remote.LocalClient32.E_NOTIFY_CmpDoc(Path);
		}
		public static void ClientRequest_SetBookMark(String BookMark)
		{
			// SetBookMark and JumpToBookMark share E_NOTIFY_SetBookmark and differ only in the
			// flag: true here, false for a jump.
			Remote.LocalClient32.E_NOTIFY_SetBookmark(BookMark, true);
		}

		public static void ClientRequest_JumpToBookMark(String BookMark)
		{
			Remote.LocalClient32.E_NOTIFY_SetBookmark(BookMark, false);
		}
		public static void ClientRequest_GetSelectData(out String Data, List<String> Bookmarks)
		{
			// Data is filled as an out value by E_NOTIFY_GetBookmarks. Bookmarks is passed as the
			// caller's own list object, so whatever that call does to it is visible to the caller.
			Remote.LocalClient32.E_NOTIFY_GetBookmarks(out Data, Bookmarks);
		}

		public static void ClientRequest_ExportItem(QuariVia.Data.IDisconnectedContent item)
		{
			// A null item still triggers the connect request, with 0 for both the facade and
			// component ids. ResetDocument uses the same call with false and zeros.
			if (null != item) Remote.LocalClient32.E_REQUEST_DoDocConnect(true, item.UIFacadeID, item.ComponentID);
			else Remote.LocalClient32.E_REQUEST_DoDocConnect(true, 0, 0);
		}
		public static void ClientRequest_ResetDocument()
		{
			Remote.LocalClient32.E_REQUEST_DoDocConnect(false, 0, 0);
		}
		public static void ClientRequest_GetSelectedItems(Dictionary<long, List<long>> e)
		{
		}
		#region attach
		public static void ClientRequest_AddActiveFile(String Path)
		{
			Remote.LocalClient32.E_REQUEST_DoAttach(Path);
		}
		public static void ClientRequest_AddActiveURL(String Index, String URL)
		{
			// Both Index and URL must be non-empty; if either is null or empty, the link is
			// ignored without any error.
			if (!string.IsNullOrEmpty(Index) && !string.IsNullOrEmpty(URL)) Remote.LocalClient32.E_REQUEST_DoHyperlink(Index, URL);
		}
		public static void ClientRequest_AddActiveAttachment(long ID)
		{
			// Ids of zero or below are ignored. A positive id is first written out by
			// UCOMIEX.Save, and its return value goes to the same E_REQUEST_DoAttach that
			// AddActiveFile uses for a path.
			if (ID > 0) Remote.LocalClient32.E_REQUEST_DoAttach(MSO.UCOMIEX.Save(ID));
		}
		#endregion
		/// <summary>
		/// ActionID is cast straight to syncMeldevoType, so its values must match that enum's
		/// numbering.
		/// </summary>
		public static void ClientRequest_DoAction(int H1, int H2, int ActionID, long OutlookID, long ExistingWorkspaceID)
		{
			SyncObjMeldevo.RunMeldevo(H1, H2, (syncMeldevoType)ActionID, OutlookID, ExistingWorkspaceID);
		}
		public static void ClientRequest_SendEmail(string Subject, string[] zName, string[] zEmai, bool[] fDefault, string[] zPath, string zHTML, string zPack, ref long ItemId, bool fHML, List<long> tags)
		{
			// Nothing is sent unless Logonex returns true, and in that case ItemId keeps the value
			// the caller passed in. fDefault becomes the recipient type array passed next to the
			// zEmai addresses.
			if (Remote.LocalServer32.Logonex())
				ItemId = MSO.UCOMIEX.SendMail(Subject, zEmai, PrepareRecipientTypes(fDefault), zHTML, fHML, tags);
		}
		public static void ClientRequest_CreateOlkTaskEx(long OwnerId, string zSubject, string zBody, DateTime DueDateUTC, List<long> lidRecipientsOrEmptyLongList, out long TaskId, string zuidWithVersion, Guid UID, bool CreateRequest, List<long> tags)
		{
			// The out parameter needs a value on every path, so TaskId starts at 0 and stays 0
			// when Logonex fails.
			TaskId = 0;
			if (Remote.LocalServer32.Logonex())
				TaskId = MSO.UCOMIEX.SendTaskRequest(OwnerId, lidRecipientsOrEmptyLongList, zSubject, zBody, DueDateUTC, tags);
		}
		public static void ClientRequest_OpenContact(long ID)
		{
		}
		public static void ClientRequest_OpenItem(long ObjectID, long ItemID)
		{
			MSO.UCOMIEX.ShowItem(ObjectID, ItemID);
		}
		public static void ClientRequest_DoPreviewOutlookItem(IntPtr hWin, long ItemID)
		{
		}
		public static void ClientRequest_RegisterContact(string ContactName, string Email, ref long ID)
		{
			if (Remote.LocalServer32.Logonex())
			{
				// The using block disposes the CRecipient once Synchronize has returned the id.
				// When Logonex fails, ID is left unchanged.
				using (MSO.CRecipient rec = new MSO.CRecipient(ContactName, Email))
				{
					ID = Synchronizer.Synchronize(rec);
				}
			}
		}
		public static void ClientRequest_DoTag(long ObjectID, long ItemID, List<long> WorkspaceIDs, int LinkTypeId, bool fTag)
		{
			if (Remote.LocalServer32.Logonex())
			{
				// Items that are not documents go to the client while RPC_E_FLAG_OLKMODE is set.
				// Documents, or any item when the flag is clear, are tagged through UtilEx, which
				// takes the workspace ids as an array copied from the list.
				if (LModule.RPC_E_FLAG_OLKMODE && !SyncUtil.IsDocument(ItemID))
					Remote.LocalClient32.E_REQUEST_DoTag(ObjectID, ItemID, WorkspaceIDs, LinkTypeId, fTag);
				else
					Remote.UtilEx.DoTag(ObjectID, ItemID, WorkspaceIDs.ToArray(), LinkTypeId, fTag);
			}
		}

		public static void ClientRequest_SetDocumentUID(string Path, bool fUID, String zRes)
		{
		}
		public static void ClientRequest_GetDocumentUID(string Path, bool fUID, ref String zRes)
		{
			// Whatever ReadPidNameUUID returns is turned into text by Convert.ToString before it
			// is written to zRes.
			zRes = Convert.ToString(MSO.UCOMIEX.ReadPidNameUUID(Path));
		}

		/// <summary>
		/// Two overloads share this name: the uid form returns the saved path through Path, while
		/// the document id form only forwards its arguments. The SaveAsDocumentDelegate in Connect
		/// binds whichever overload matches its signature.
		/// </summary>
		public static void ClientRequest_SaveAsDocument(string uid, ref string Path)
		{
			Path = MSO.UCOMIEX.Save(uid);
		}
		public static void ClientRequest_SaveAsDocument(long DocumentId, string Path)
		{
			Remote.LocalClient32.E_NOTIFY_SaveDoc(DocumentId, Path);
		}
		public static void ClientRequest_ExternalFilter(Dictionary<long, List<long>> filters, bool fUseANDFlag)
		{
			// Flattens the id lists of all keys into one list, skipping keys whose list is null,
			// and keeps duplicates. For example, {1: [5, 6], 2: null, 3: [6]} yields [5, 6, 6], in
			// the dictionary's key enumeration order. The key grouping does not reach DoFilter.
			List<long> ids = new List<long>();
			foreach (long key in filters.Keys)
				if (null != filters[key])
					ids.AddRange(filters[key]);
			Remote.LocalClient32.E_REQUEST_DoFilter(ids);
		}

		/// <summary>
		/// Neither this handler nor ClientRequest_UpdateNotifications is attached in Connect; both
		/// are public and call CrossAppCommunication directly.
		/// </summary>
		public static void ClientRequest_ShadowWorkspaceChanged(long Id)
		{
			QuariVia.Assistants.Application.CrossAppCommunication.DoCallRefreshSidebar(Id);
		}
		public static void ClientRequest_UpdateNotifications(int Count)
		{
			QuariVia.Assistants.Application.CrossAppCommunication.DoCallRefreshNotification(Count);
		}


		#endregion

		#region define some public properties to centralize access

		/// <summary>
		/// Each read returns OutlookRequestsGateway.Instance, so Connect subscribes or unsubscribes
		/// on whatever that property yields at the moment of the call.
		/// </summary>
		public static OutlookRequestsGateway ClientRequest
		{
			get { return OutlookRequestsGateway.Instance; }

		}
		#endregion
	}
}
