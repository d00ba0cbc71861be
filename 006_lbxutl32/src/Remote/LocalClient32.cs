/*
 * Sends requests and notifications from this module to other modules. Nearly every method packs an
 * object array whose first element is an operation code, the int value of an EOutgoingRPC member,
 * and passes it with a module name from Resources to LModuleEvents.ESource32.Notify. Many methods
 * first check LocalServer32.SERVER_ENVORONMENT_TYPE. On the application server some of them do the
 * work locally (TagToWorkspaceEngine, UCOMIEX.Save, LocalServer32, LocalDriversEngine) instead of
 * sending, and some send nothing at all. Window handles go out as Int32 values.
 * E_NOTIFY_GetBookmarks also uses shared LModule fields as a return channel that the receiver
 * fills.
 */
namespace lbxutl32.Remote
{
	using System;
	using System.Linq;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using System.Runtime.CompilerServices;

	using QuariVia.Data;
	using QuariVia.Drivers;

	using QuariVia.Assistants;

	using EOT = lbxutl32.Remote.LocalModuleRemoteInvoke.EOutgoingRPC;

	using lbxutl32;
	using lbxutl32.MSO;
	using lbxutl32.Db;
	using lbxutl32.Properties;

	using lbxutl32.UI;
	using lbxutl32.UI.Forms;

	public static partial class	LocalClient32
	{
		/// <summary>
		/// Sends the window handle with the name and SMTP address to the main module under
		/// OPT_LogonEx.
		/// </summary>
		public static void	E_REQUEST_LogonEx(IntPtr H, string zName, string zSMTP)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_LogonEx, H.ToInt32(), zName, zSMTP}
	        );
		}

		/// <summary>
		/// Reports the logon state to the main module under OPT_AppLogonEx. It sends no handle.
		/// </summary>
		public static void	E_NOTIFY_LogonEx(bool fLogon)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_AppLogonEx, fLogon}
	        );
		}
	}

	public static partial class LocalClient32
	{
		/// <summary>
		/// The sync command enum is sent as its int value, so renumbering syncMeldevoType breaks the
		/// receiver.
		/// </summary>
		public static void	E_REQUEST_SyncFolder(int H1, int H2, long msoId, long WorkspaceId, string Text, Db.SyncObjects.syncMeldevoType command)
		{
			// Payload order is code, H1, H2, msoId, WorkspaceId, Text, command, and the receiver
			// reads the values by position.
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_SyncFolder, H1, H2, msoId, WorkspaceId, Text, (int)command}
	        );
		}

		public static void	E_REQUEST_DoTag(long ObjectID, long ItemID, List<long>WorkspaceIDs, int LinkTypeId, bool fTag)
		{
			// The list is copied to a long[], the shape that UtilEx.DoTag takes. A null list
			// throws here before anything is sent.
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_OUTLOOK_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_DoTag, ObjectID, ItemID, WorkspaceIDs.ToArray(), LinkTypeId, fTag}
	        );
		}

		public static void	E_REQUEST_DoHyperlink(string zURL, string zText)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_OUTLOOK_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_DoHyperlink, zURL, zText}
	        );
		}

		public static void	E_REQUEST_DoAttach(string zPath)
		{
			// A null or empty path sends nothing.
			if(!String.IsNullOrEmpty(zPath))
			{
				LModuleEvents.ESource32.Notify
				(
					Resources.EX_OUTLOOK_MODULE_NAME
		            ,	new object[]{(int)EOT.OPT_DoAttach, zPath}
		        );
			}
		}
		
		public static void	E_REQUEST_DoFilter(List<long>L)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_OUTLOOK_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_DoFilter, L.ToArray()}
	        );
		}

		public static void	E_REQUEST_DoDocConnect(bool fConnect, int H1, int H2)
		{
			// One method serves both directions: fConnect picks OPT_DocConnect or
			// OPT_DocDisconnect, and the flag is also sent as the second element.
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_OPUS_MODULE_NAME
	            ,	new object[]{(fConnect) ? (int)EOT.OPT_DocConnect : (int)EOT.OPT_DocDisconnect, fConnect, H1, H2}
	        );
		}

		/// <summary>
		/// This and the methods below it send only the operation code and the handle as an int, or
		/// add the other handle and the two ids, to the main module.
		/// </summary>
		public static void	E_REQUEST_MELDEVO_FILTER(IntPtr H1)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_UCOM_FILTER, H1.ToInt32()}
	        );
		}

		public static void	E_REQUEST_MELDEVO_MANAGE(IntPtr H1)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_UCOM_MANAGE, H1.ToInt32()}
	        );
		}

		public static void	E_REQUEST_MELDEVO_MAKETAG(IntPtr H1, IntPtr Handle, long ObjectId, long Id)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_UCOM_MAKETAG, H1.ToInt32(), Handle.ToInt32(), ObjectId, Id}
	        );
		}

		public static void	E_REQUEST_MELDEVO_TAG(IntPtr H1, IntPtr Handle, long ObjectId, long Id)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_UCOM_TAG, H1.ToInt32(), Handle.ToInt32(), ObjectId, Id}
	        );
		}

		public static void	E_REQUEST_MELDEVO_ATTACH(IntPtr H1, IntPtr Handle, long ObjectId, long Id)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_UCOM_ATTACH, H1.ToInt32(), Handle.ToInt32(), ObjectId, Id}
	        );
		}

		public static void	E_REQUEST_MELDEVO_TOPIC(IntPtr H1, IntPtr Handle, long ObjectId, long Id)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_UCOM_TOPIC, H1.ToInt32(), Handle.ToInt32(), ObjectId, Id}
	        );
		}

		public static void	E_REQUEST_MELDEVO_ABOUT(IntPtr H1)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_UCOM_ABOUT, H1.ToInt32()}
	        );
		}

		public static void	E_REQUEST_MELDEVO_REGISTER(IntPtr H1, string zName, string zMail)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_UCOM_REGISTER, H1.ToInt32(), zName, zMail}
	        );
		}

		public static void	E_REQUEST_MELDEVO_SYNCLB(IntPtr H1)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_UCOM_SYNCLIB, H1.ToInt32()}
	        );
		}
	}

	public static partial class LocalClient32
	{
		/// <summary>
		/// Sends nothing while LModuleRegistry.FLAG_DEBUGMODE is set.
		/// </summary>
		public static void	E_NOTIFY_DocClosed(ITDocInfo e)
		{
			if(!LModuleRegistry.FLAG_DEBUGMODE)
				LModuleEvents.ESource32.Notify
				(
					Resources.EX_MODULE_NAME
		            ,	new object[]
		            	{
		            		(int)EOT.OPT_DocClosed
		            	,	e.ConnectionId
		            	,	e.TalnenorId
		            	,	e.FullName
		            	,	e.piidUUID
		            	}
		        );
		}

		public static void	E_NOTIFY_ItemSync(long ObjectId, long Id, string uuid, bool fSent)
		{
			// Outside the application server this notifies the main module. On the application
			// server the same four values go straight to LocalServer32.E_NOTIFY_ItemSync.
			if(LocalServer32.SERVER_ENVORONMENT_TYPE != LSENVIRONMENT.APPLICATION_SERVER)
				LModuleEvents.ESource32.Notify
				(
					Resources.EX_MODULE_NAME
		            ,	new object[]{(int)EOT.OPT_AppItemSynced, ObjectId, Id, uuid, fSent}
		        );
			else LocalServer32.E_NOTIFY_ItemSync(ObjectId, Id, uuid, fSent);
		}

		/// <summary>
		/// A null message, or one that neither can save data nor has submittedex set, is ignored.
		/// Otherwise the database ids come from a MsoItemInfo built on the message's info ID, both
		/// objects are disposed afterwards, and the parent folder's sent-items flag becomes fSent.
		/// </summary>
		public static void	E_NOTIFY_ItemSync(CMessage e)
		{
			if(null != e)
			{
				if(e.CanSaveData || e.submittedex)
				{
					using(var Info = new CMessageInfo(e))
					using(var db = new MsoItemInfo(Info.ID))
					{
						E_NOTIFY_ItemSync
						(
							db.SysObjectId
			            ,	db.SysId
			            ,	e.piidNameUUID
			            ,	e.Parent.Info.FLAG_SENTITEMS
			            );
					}
				}
			}
		}

		public static void	E_NOTIFY_ClientLogonComplete()
		{
			// The three LModule fields are set before the notify, so anything reading them while
			// the Outlook module handles OPT_LogonData already sees the new state. The database
			// state is true only when the database is operational and the server is available.
			LModule.RPC_E_FLAG_REGSTATE 	= RegistrationAssistant.Instance.IsRegistered;
			LModule.RPC_E_FLAG_DBSTATE 		= ImperaDatabaseOperator.Instance.IsDatabaseOperational && LModule.FLAG_CHRNDB_SERVER_AVAILABLE;
			LModule.RPC_E_LUSERID			= RegistrationAssistant.Instance.MyUserID;

			LModuleEvents.ESource32.Notify
			(
				Resources.EX_OUTLOOK_MODULE_NAME
	            ,	new object[]
	            	{
	            		(int)EOT.OPT_LogonData
		            ,	RegistrationAssistant.Instance.IsRegistered
		            ,	RegistrationAssistant.Instance.MyUserID
		            ,	RegistrationAssistant.Instance.RegisterUserID
			        }
			);
		}

		public static void	E_NOTIFY_MAPILogonComplete()
		{
			// Registers the PST template and the UI before announcing OPT_MAPILogonComplete, so
			// both are in place when receivers react.
			MSO.Exchange.OXAPPUTIL.RegisterPSTTemplate(false);
			UCOMIEX.RegisterUIEx();
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_MAPILogonComplete}
	        );
		}

		public static void	E_NOTIFY_DbLink(long Id, bool fDelete)
		{
			// On the application server the link change is handled locally: fDelete chooses
			// removal or creation. Elsewhere the id and flag are sent to the main module.
			if(LocalServer32.SERVER_ENVORONMENT_TYPE == LSENVIRONMENT.APPLICATION_SERVER)
			{
				if(fDelete)
					TagToWorkspaceEngine.OnLinkRemoved(Id);
				else TagToWorkspaceEngine.OnLinkCreated(Id);
			}
			else LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_AppDbLink, Id, fDelete}
	        );
		}

		public static void	E_NOTIFY_DbItemChanged(long Id)
		{
			// Sends only in the OUTLOOK environment. In every other environment the call does
			// nothing.
			if( LocalServer32.SERVER_ENVORONMENT_TYPE == LSENVIRONMENT.OUTLOOK)
			{
				LModuleEvents.ESource32.Notify
				(
					Resources.EX_MODULE_NAME
		            ,	new object[]{(int)EOT.OPT_AppDbItemChanged, Id}
		        );
			}
		}

		public static void	E_NOTIFY_DbContainer(long Id)
		{
			// On the application server this fires the workspace change locally with true.
			// Elsewhere it notifies the main module.
			if( LocalServer32.SERVER_ENVORONMENT_TYPE == LSENVIRONMENT.APPLICATION_SERVER)
			{
				TagToWorkspaceEngine.FireOnWorkspaceChanged(Id, true);
			}
			else LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_AppDbContainer, Id}
	        );
		}

		public static void	E_NOTIFY_CmpDoc(string z)
		{
			// Unlike its neighbours this sends only on the application server, and only for a
			// non-empty string.
			if(!String.IsNullOrEmpty(z))
				if(LocalServer32.SERVER_ENVORONMENT_TYPE == LSENVIRONMENT.APPLICATION_SERVER)
				{
					LModuleEvents.ESource32.Notify
					(
						Resources.EX_OPUS_MODULE_NAME
			            ,	new object[]{(int)EOT.OPT_AppCmpDoc, z}
			        );
				}
		}

		public static void	E_NOTIFY_Pass(IntPtr handle, string data)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_Pass, handle.ToInt32(), data}
	        );
		}
	}

	public static partial class LocalClient32
	{
		/// <summary>
		/// Outside the application server the save is requested from the main module. On the
		/// application server UCOMIEX.Save runs directly.
		/// </summary>
		public static void	E_NOTIFY_SaveDoc(long Id, string zPath)
		{
			if(LocalServer32.SERVER_ENVORONMENT_TYPE != LSENVIRONMENT.APPLICATION_SERVER)
				LModuleEvents.ESource32.Notify
				(
					Resources.EX_MODULE_NAME
		            ,	new object[]{(int)EOT.OPT_DocSave, Id, zPath}
		        );
			else UCOMIEX.Save(Id, zPath);
		}

		public static void	E_NOTIFY_GetBookmarks(out string zText, List<string>c)
		{
			// zText is set first so it is empty on the early return, where c is left untouched.
			zText = String.Empty;
			if(LModuleRegistry.FLAG_DEBUGMODE || LocalServer32.SERVER_ENVORONMENT_TYPE != LSENVIRONMENT.APPLICATION_SERVER)
				return;
			// Resets the shared fields so values from an earlier call are not returned. If the
			// receiver writes nothing, c gains one empty string and zText stays empty.
			LModule.RPC_E_SELECTION	= String.Empty;
			LModule.RPC_E_VABSTRARR	= new [] {String.Empty};
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_OPUS_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_Bookmark}
	        );
			// Reads the shared fields straight after Notify returns, so it sees only what the
			// receiver wrote before that point.
			c.AddRange(LModule.RPC_E_VABSTRARR);
			zText = LModule.RPC_E_SELECTION;
		}

		public static void	E_NOTIFY_SetBookmark(string zName, bool fSet)
		{
			// Same guard as E_NOTIFY_GetBookmarks: only on the application server and outside
			// debug mode. fSet chooses set or revert.
			if(LModuleRegistry.FLAG_DEBUGMODE || LocalServer32.SERVER_ENVORONMENT_TYPE != LSENVIRONMENT.APPLICATION_SERVER)
				return;
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_OPUS_MODULE_NAME
	            ,	new object[]{(fSet) ? (int)EOT.OPT_SetBookmark : (int)EOT.OPT_RevertBookmark, zName}
	        );
		}

		public static void	E_NOTIFY_Inspector(IntPtr handle, CMessage e)
		{
			// Sends the handle with the message's AppID and disposes the info object afterwards.
			using(var Info = new CMessageInfo(e))
			{
				LModuleEvents.ESource32.Notify
				(
					Resources.EX_OPUS_MODULE_NAME
		            ,	new object[]{(int)EOT.OPT_Inspector, handle.ToInt32(), Info.AppID}
		        );
			}
		}

		public static void	E_NOTIFY_ItemChanged(long Id)
		{
			// Ids of zero or below are ignored.
			if(Id > 0)
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_OPUS_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_ItemChanged, Id}
	        );
		}

		public static void	E_NOTIFY_OpenMngDlg(int Id)
		{
			// Sends no message. It shows frmSpace modally, owned by the window whose handle is Id,
			// and disposes the form once the dialog closes.
			using(var frm = new frmSpace())
			{
				frm.ShowDialog
				(
					new CWindow
					(
						new IntPtr(Id)
			        )
			    );
			}
		}

		public static void	E_NOTIFY_MakeFinal(bool flag)
		{
			LModuleEvents.ESource32.Notify
			(
				Resources.EX_OPUS_MODULE_NAME
	            ,	new object[]{(int)EOT.OPT_DoMakeFinal, flag}
	        );
		}

		public static void	E_NOTIFY_DbObjectChanged(long Id, bool IsWorkspace)
		{
			// Acts only on the application server, calling LocalDriversEngine directly instead of
			// notifying.
			if(LocalServer32.SERVER_ENVORONMENT_TYPE != LSENVIRONMENT.APPLICATION_SERVER)
				return;
			LocalDriversEngine.Instance.WorkspaceChangedByManage(Id, IsWorkspace);
		}
	}
}
