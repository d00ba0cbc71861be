using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Ipc;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Threading;

using veltatra.MAPI;
using veltatra.Panes;
using veltatra.Windows.Remote;

using pelvevio;
using pelvevio.Impera;

using QuariVia.Configurations;
using QuariVia.Assistants;
using QuariVia.Assistants.Application;
using QuariVia.Data;
using QuariVia.Drivers;
using QuariVia.Outlook;
using QuariVia.Presentations;
using QuariVia.StgEx;


using AlriTia;

using lbxutl32.Db;
using lbxutl32.Db.SyncObjects;
using lbxutl32.MSO;
using lbxutl32.MSO.Exchange;
using lbxutl32.MSO.Outlook;
using lbxutl32.UI;
using lbxutl32.UI.Forms;

using O = lbxutl32.MSO.Outlook.IEXOBJECTS;
using M = lbxutl32.MSO.Exchange.OXOBJECTS;
 

namespace lbxutl32.Remote
{
    public static class LocalServer32
    {
        #region Internals

        /// <summary>
        /// When true, E_Initialize skips registration lookup, database checks, process starts and
        /// module notices, and instead marks the user registered with a fixed user id.
        /// </summary>
        public static readonly bool FLAG_DEBUG_MODE = false;

        /// <summary>
        /// Delegate over LModule.E_DoSync; E_HANDLE_Synchronize queues it on CCHRNServer with two
        /// window handles, two ids, a text and a syncMeldevoType.
        /// </summary>
        internal static readonly E_SYNC pSync = new E_SYNC(LModule.E_DoSync);

        /// <summary>
        /// Stack of all open Impera documents.
        /// </summary>
        internal static readonly CDocStack DocStack = new CDocStack();
        internal static readonly CDocAutostack Autostack = new CDocAutostack();
        /// <summary>
        /// Raises E_Afterfiledeleted, which the static constructor wires to
        /// E_HANDLE_MELDEVO_DELETED; E_Initialize hands it the server window handle through
        /// Loadhandle.
        /// </summary>
        internal static readonly Shellnotify32 SNotify = new Shellnotify32();   
        #endregion

        #region Constructor

        static LocalServer32()
        {
            // Gives the repeat check in E_HANDLE_MELDEVO_SHELLEX a defined starting value.
            LAST_SHELLEX = string.Empty;

            // Subscribed once for the life of the process; deleted files are desynchronized only
            // while the database flag is set (see E_HANDLE_MELDEVO_DELETED).
            SNotify.E_Afterfiledeleted
                += E_HANDLE_MELDEVO_DELETED;
        }

        #endregion
       
        #region Privates

        private static bool FLAG_CLIENTLOGONCOMPLETE
        {
            get;
            set;
        }


        /// <summary>
        /// Set by BindLocalServer32; it decides which of the three dispatchers accepts an incoming
        /// call, and the bookmark, compare, inspector and system-item handlers return early unless
        /// it is OPUSAPP.
        /// </summary>
        public static LSENVIRONMENT SERVER_ENVORONMENT_TYPE
        {
            get;
            set;
        }

        /// <summary>
        /// Sent-mail table notifications reach EMap.Next only while the user is registered and the
        /// database is usable; otherwise they are dropped, not held back.
        /// </summary>
        private static void globalMdbEvent_E_NewSentmailNotification(IMAPITABLE pTbl, TABLE_NOTIFICATION e)
        {
            if (!LModule.RPC_E_FLAG_REGSTATE || !LModule.RPC_E_FLAG_DBSTATE)
                return;

            EMap.Next(pTbl, e);
        }

        /// <summary>
        /// Same gate as the sent-mail handler, applied to object notifications from the message
        /// store.
        /// </summary>
        private static void globalMdbEvent_E_ObjectNotification(IMAPIOBJECT pMdb, OBJECT_NOTIFICATIONEX e)
        {
            if (!LModule.RPC_E_FLAG_REGSTATE || !LModule.RPC_E_FLAG_DBSTATE)
                return;

            EMap.Next(pMdb, e);
        }
        #endregion

        #region Reactors

        /// <summary>
        /// Always returns true; an exception in the setup is only written to debug output, so
        /// subscriptions made before the failure stay in place and later steps are skipped.
        /// </summary>
        public static bool BindLocalServer32(LSENVIRONMENT e)
        {
            #region On Startup

            // Stored before the call subscription so that the first routed call already sees the
            // right environment.
            SERVER_ENVORONMENT_TYPE = e;

            try
            {
                #region Local Server Response Events

                // Every environment subscribes to incoming calls, so Outlook and document-app
                // processes also receive them here.
                LModuleEvents
                    .ESource32.E_NextCall
                    += ESource_E_NextCall;

                // Outlook and document-app processes stop here; the MAPI logon, registration
                // events and initialization belong to the application server only.
                if ( e != LSENVIRONMENT.APPLICATION_SERVER)
                    return true;

                E_HANDLE_Logon(true);

                #endregion

                #region Impera Server Events

                SignupAssistant.RegistrationChanged
                    += E_Handle_AfterRegisterProcedure;

                #endregion


                #region Processing On StartupEvents

                // Read now so the mailbox notifications subscribed next are filtered with the
                // current registration; E_Initialize reads it again later.
                LModule.RPC_E_FLAG_REGSTATE = RegistrationAssistant.Instance.IsRegistered;

                #endregion

                #region MAPI Session Events

                globalMdbEvent.E_ObjectNotification 
                    += globalMdbEvent_E_ObjectNotification;

                globalMdbEvent.E_NewSentmailNotification
                    += globalMdbEvent_E_NewSentmailNotification;

                #endregion

                LUIUtils.OnConnection();


                // Queued rather than called, so registration checks, process starts and module
                // notices run later on the CCHRNServer side and not inside this setup.
                CCHRNServer
                    .BeginInvoke(new MethodInvoker(E_Initialize), null);

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
 
            #endregion


            return true;
        }

        /// <summary>
        /// vaArgs[0] is compared as a string with the module name for this environment and
        /// vaArgs[1] is the nested argument array passed on. For example, an Outlook process that
        /// receives a call addressed to EX_MODULE_NAME matches no branch and ignores it.
        /// </summary>
        private static void ESource_E_NextCall ( object[] vaArgs )
        {
           
            if ( vaArgs == null || vaArgs.Length == 0 )
                return;

            if (SERVER_ENVORONMENT_TYPE == LSENVIRONMENT.APPLICATION_SERVER
                && Convert.ToString(vaArgs[0]) == Properties.Resources.EX_MODULE_NAME)
                ESource_E_NextCall_EventHandler(vaArgs[1] as object[]);

            else if (SERVER_ENVORONMENT_TYPE == LSENVIRONMENT.OUTLOOK
                && Convert.ToString(vaArgs[0]) == Properties.Resources.EX_OUTLOOK_MODULE_NAME)
                ESource_E_NextCall_EventHandlerOl(vaArgs[1] as object[]);

            else if (SERVER_ENVORONMENT_TYPE == LSENVIRONMENT.OPUSAPP
                && Convert.ToString(vaArgs[0]) == Properties.Resources.EX_OPUS_MODULE_NAME)
                ESource_E_NextCall_EventHandlerDc(vaArgs[1] as object[]);

            else if (SERVER_ENVORONMENT_TYPE == LSENVIRONMENT.APPLICATION_SERVER)
                if (Convert.ToString(vaArgs[0]) == "E_ModuleShutdown")
                {
                    // Passing false releases without starting a new process, so the shutdown
                    // notice cannot start a restart loop.
                    Release(false);
                    Application.Exit();
                    // Under Mono, Exit inside a dialog's loop ends only that loop; the process ends here.
                    Environment.Exit(0);
                }

        }

        /// <summary>
        /// va[0] is the LSEVENT code and each case reads its own positions after it. The casts
        /// unbox, so the sender must box the exact type: a long sent where (int) is read throws
        /// InvalidCastException. Cases here run on the calling thread; codes not listed fall
        /// through to the queued dispatcher.
        /// </summary>
        private static void ESource_E_NextCall_EventHandler( object[] va )
        {
            switch ( (LSEVENT) va[0]) 
            {
                case LSEVENT.E_SYNCFOLDER:
                    
                    // The two ints are window handles, turned into IntPtr in E_HANDLE_Synchronize;
                    // va[6] is cast to syncMeldevoType there.
                    E_HANDLE_Synchronize ( (int) va[1], (int) va[2], (long) va[3],
                        (long) va[4], (string) va[5], (int) va[6] );
                    
                    break;
                
                // va[1] is a link id as long and va[2] a bool, passed straight to LocalClient32.
                case LSEVENT.E_DBLINK:

                    LocalClient32.E_NOTIFY_DbLink ( (long) va[1], (bool)va[2] );

                    break;

                case LSEVENT.E_DBWORKSPACE:

                    LocalClient32.E_NOTIFY_DbContainer ( (long) va[1] );

                    break;

                // Convert.ToString turns a null path into an empty string instead of throwing.
                case LSEVENT.E_SAVEDOC:

                    E_HANDLE_MELDEVO_SAVEDOC( (long) va[1],
                        Convert.ToString ( va[2] ) );

                    break;

                // The two ints are a frame key and an owner window handle, followed by the object
                // id and item id.
                case LSEVENT.E_MAKETOPIC:

                    E_HANDLE_MELDEVO_MAKETOPIC((int)va[1],
                        (int)va[2], (long)va[3], (long)va[4]);

                    break;

                case LSEVENT.E_OPENTOPIC:

                    E_HANDLE_MELDEVO_TOPIC ( (int) va[1],
                        (int) va[2], (long) va[3], (long) va[4] );

                    break;

                case LSEVENT.E_OPENTAGGINGDIALOG:

                    E_HANDLE_MELDEVO_TAG ( (int) va[1],
                        (int) va[2], (long) va[3], (long) va[4] );

                    break;

                case LSEVENT.E_OPENATTACHMENTDIALOG:

                    E_HANDLE_MELDEVO_ATTACH ( (int) va[1], (int) va[2],
                        (long) va[3], (long) va[4] );

                    break;

                // A direct string cast lets the uuid be null; va[4] picks the sending or receiving
                // path in E_NOTIFY_ItemSync.
                case LSEVENT.E_ITEMSYNC:

                    E_NOTIFY_ItemSync ( (long) va[1],
                        (long) va[2], ( string) va[3], (bool) va[4] );

                    break;

                case LSEVENT.E_MAILOGONCOMPLETE:

                    E_HANDLE_Logon ( true );

                    break;


                case LSEVENT.E_QUIT:

                    E_HANDLE_QUIT();

                    break;


                case LSEVENT.E_RELEASE:

                    E_HANDLE_RELEASE();

                    break;


                case LSEVENT.E_PASS:

                    E_HANDLE_MELDEVO_PASS( (int) va[1],
                        Convert.ToString( va[2] ) );

                    break;

                // Codes handled in neither switch are ignored silently by the queued dispatcher.
                default:

                    ESource_E_NextCall_EventHandlerAsync(va);

                    break;
            }
        }

        /// <summary>
        /// Every case unpacks its arguments now and queues the handler on CCHRNServer, so a bad
        /// cast throws here in the caller and the handler itself runs later.
        /// </summary>
        private static void ESource_E_NextCall_EventHandlerAsync(object[] va)
        {

            switch ( (LSEVENT) va[0] )
            {
                case LSEVENT.E_FILTER:

                    CCHRNServer.BeginInvoke(
                        new E_INT1( E_HANDLE_MELDEVO_FILTEREX ),
                        new object[] { (int) va[1] } );

                    break;


                case LSEVENT.E_MANAGEWORKSPACES:

                    CCHRNServer.BeginInvoke(
                        new E_INT1(E_HANDLE_MELDEVO_MANAGEEX),
                        new object[] { (int)va[1] } );

                    break;


                // Two ids and two strings are packed in the order E_HANDLE_DocClosed declares:
                // connection id, id, path, uuid.
                case LSEVENT.E_DOCCLOSE:

                    CCHRNServer.BeginInvoke (
                        new E_LONG3 (E_HANDLE_DocClosed),
                            new Object[] 
                                { (long) va[1], (long) va[2],
                                    Convert.ToString( va[3] ),
                                    Convert.ToString( va[4] ) });

                    break;


                case LSEVENT.E_ABOUT:

                    CCHRNServer.BeginInvoke (
                        new E_INT1(E_HANDLE_MELDEVO_ABOUT),
                            new object[] { (int) va[1] } );

                    break;


                case LSEVENT.E_SYNCLB:

                    CCHRNServer.BeginInvoke (
                        new E_INT1(E_HANDLE_MELDEVO_SNCLB),
                            new object[] { (int) va[1] } );

                    break;


                case LSEVENT.E_REGISTER:

                    CCHRNServer.BeginInvoke (
                        new e_reg(E_HANDLE_MELDEVO_REGISTER),
                            new Object[] { (int) va[1],
                                Convert.ToString( va[2] ),
                                Convert.ToString( va[3] ) });

                    break;

                // va[1] true opens the sign-in form for the active frame; false signs out.
                case LSEVENT.E_REGISTEREX:

                    CCHRNServer.BeginInvoke(
                        new E_BOOL1(E_HANDLE_MELDEVO_LOGON),
                        new object[] { (bool) va[1] } );

                    break;

                case LSEVENT.E_TRAYEVENT:

                    CCHRNServer.BeginInvoke(
                        new E_INT1(E_HANDLE_MELDEVO_TRAY),
                        new object[] { (int) va[1]});

                    break;

                    
                // Carries an owner window handle, a user name and an email address for
                // E_HANDLE_LogOnEx.
                case LSEVENT.E_LOGONEX:

                    CCHRNServer.BeginInvoke(
                        new _elog(E_HANDLE_LogOnEx),
                        new object[] { (int)va[1],
                            Convert.ToString( va[2]),
                            Convert.ToString( va[3]) });

                    break;

                case LSEVENT.E_FIELDNOTIFY:

                    CCHRNServer.BeginInvoke(
                        new E_INT1(E_HANDLE_MELDEVO_FIELDNOTIFY),
                        new object[] { (int)va[1] });

                    break;

                case LSEVENT.E_FIELDNOTIFY2:

                    CCHRNServer.BeginInvoke(
                        new E_LONG1(E_HANDLE_MELDEVO_FIELDNOTIFY2),
                        new object[] { (long) va[1] });

                    break;


                // va[1] is a file path from the shell; E_HANDLE_MELDEVO_SHELLEX filters it before
                // anything is done.
                case LSEVENT.E_SHELLEX:

                    CCHRNServer.BeginInvoke(
                        new e_vas(E_HANDLE_MELDEVO_SHELLEX),
                        new object[] { (string)va[1] } );

                    break;


                case LSEVENT.E_DBCHANGED:

                    CCHRNServer.BeginInvoke(
                        new E_LONG1(E_HANDLE_MELDEVO_DBCHANGEDEX),
                        new object[] {(long)va[1]});

                    break;

                case LSEVENT.E_DOCOPENEDEX:

                    CCHRNServer.BeginInvoke(
                        new E_LONG1(E_HANDLE_MELDEVO_DOCOPENEDEX),
                        new object[] { (long) va[1] } );

                    break;
                
            }
        }



        /// <summary>
        /// Here the code is read with Convert.ToInt32, so any numeric boxed type is accepted,
        /// unlike the other dispatchers, which unbox to LSEVENT directly.
        /// </summary>
        private static void ESource_E_NextCall_EventHandlerOl( object[] va )
        {
            switch ( Convert.ToInt32(va[0]) )
            {
                // Reconnects the database before E_InitializeWorker, which starts the worker only
                // when the registration and database flags are set; the client is told last,
                // asynchronously.
                case (int) LSEVENT.E_CLIENTLOGONCOMPLETE:

                    ImperaDb.Instance.Reconnect();

                    E_InitializeWorker();

                    LModuleEvents.NotifyAsync(
                        new MethodInvoker(LModuleEvents.NotifyClientLogonComplete), null);
   
                    break;

                case (int) LSEVENT.E_DOTAG: // call the tag dlg I.E.

                    // The long/long[] overload forwards the tag request to UtilEx.DoTag; it does
                    // not open the dialog that the int overload opens.
                    E_HANDLE_MELDEVO_TAG(
                        (long) va[1], (long) va[2], (long[]) va[3], (int) va[4], (bool)va[5]);

                    break;

                case (int) LSEVENT.E_ADDATTACHMENT:

                    E_HADNLE_MELDEVO_ATTACH(
                        ( string) va[1] );

                    break;

                case (int) LSEVENT.E_ADDHYPERLINK:

                    // va[1] is the address and va[2] the display text; E_HADNLE_MELDEVO_ATTACH swaps
                    // them when it notifies.
                    E_HADNLE_MELDEVO_ATTACH(
                        ( string) va[1], (string)va[2]);

                    break;

                case (int) LSEVENT.E_FILTER:

                    // The id array is copied into a new List<long> before the asynchronous notice,
                    // so NotifyFilter gets a list.
                    E_HANDLE_MELDEVO_FILTER(
                        ( long[] ) va[1] );

                    break;

                case (int) LSEVENT.E_SERVERLOAD:

                    // Queued on CCHRNClient rather than CCHRNServer, unlike the other queued
                    // handlers in this file.
                    CCHRNClient.BeginInvoke(
                        new MethodInvoker(E_HANDLE_SERVER_LOAD), null);

                    break;
            }
        }


        /// <summary>
        /// Calls routed to this dispatcher come only to a process whose environment is OPUSAPP.
        /// </summary>
        private static void ESource_E_NextCall_EventHandlerDc ( object[] va )
        {
            switch ( (LSEVENT) va[0] )
            {
                // Connect and disconnect share one handler; the direction comes from the bool in
                // va[1], not from the event code.
                case LSEVENT.E_DOCCONNECT:

                    E_HANDLE_MELDEVO_DCONNECT((bool) va[1], (int) va[2], (int) va[3]);

                    break;

                case LSEVENT.E_DOCDISCONNECT:

                    E_HANDLE_MELDEVO_DCONNECT((bool) va[1], (int) va[2], (int) va[3]);

                    break;

                case LSEVENT.E_SETBOOKMARK:

                    E_HANDLE_MELDEVO_ADDBOOKMARK ((string) va[1]);

                    break;

                case LSEVENT.E_JUMP2BOOKMARK:

                    E_HANDLE_MELDEVO_JUMP2BOOKMARK ((string) va[1]);

                    break;

                case LSEVENT.E_GETBOOKMARKINFO:

                    E_HANDLE_MELDEVO_GETBKINFO ();

                    break;

                case LSEVENT.E_COMPARE:

                    E_HANDLE_MELDEVO_COMPARE ((string) va[1]);

                    break;

                case LSEVENT.E_INSPECTOR:

                    E_HANDLE_MELDEVO_INSPECTOR ( (int)va[1], (long)va[2]);

                    break;

                case LSEVENT.E_SYSITEMCHANGE:

                    E_HANDLE_MELDEVO_SYSITEMCHANGE ((long) va[1]);

                    break;

                case LSEVENT.E_FINAL:

                    E_HANDLE_MELDEVO_FINAL ((bool) va[1]);

                    break;

                case LSEVENT.E_AUTOCONNECTFROMSERVER:

                    // The string is the connected document passed by E_NotifyAutoconnect,
                    // forwarded to NotifyConnectdocument on CCHRNClient.
                    E_HANDLE_AUTOCONNECTFROMSERVER((string) va[1]);

                    break;
            }
        }


        #endregion

        #region LocalServer Event Handlers

        private static void E_HANDLE_DocClosed( long ConnectionId,
            long Id, string zPath, string uuid)
        {
            // A record is kept when either id is positive: (0, 5) is stored, (0, 0) is ignored.
            if ( ConnectionId > 0 || Id > 0 )
                DocStack.Documents.Add ( 
                   new CDocStackInfo() { ImperaID = ConnectionId, ID = Id, Path = zPath, piiduuid = uuid });
        }


        private static void E_HANDLE_Synchronize ( int H1, int H2,
            long extId, long StateId, string Text, int command )
        {
            // The two ints become IntPtr handles and the command int is cast to syncMeldevoType
            // before the queued call.
            CCHRNServer.BeginInvoke (
                pSync, new Object[] { new IntPtr ( H1 ), new IntPtr ( H2 ),
                    extId, StateId, Text, (syncMeldevoType)command });
        }

       
        /// <summary>
        /// Signature matching E_HANDLE_LogOnEx, needed to queue it through BeginInvoke.
        /// </summary>
        private delegate void _elog(int H, string z1, string z2);

        private static void E_HANDLE_LogOnEx(int H, string zUserName, string zEmailAddress)
        {
            // Only an unregistered user during boot is sent to the sign-in form; in every other
            // case the client is told that logon is complete.
            if (!LModule.RPC_E_FLAG_REGSTATE && LModule.RPC_E_FLAGBOOT)
                 E_HANDLE_MELDEVO_REGISTER (H, zUserName, zEmailAddress);
            else CCHRNServer.BeginInvoke(new MethodInvoker(LocalClient32.E_NOTIFY_ClientLogonComplete), null);
        }

        private static void E_HANDLE_Logon(bool fRegisterTemplate)
        {
            // On a successful bind, the IMAP accounts are stored; INDEXING_COMPLETED is copied
            // from RPC_E_FLAGOLACC only while it is false, so once true it stays true here.
            if (MAPISUPPORT.Session.BindLocalServer(true))
            {
                LModule.RPC_E_VAOLKACC = OXAPPUTIL.GetIMAPAccounts();

                if (!LModuleRegistry.INDEXING_COMPLETED)
                    LModuleRegistry.INDEXING_COMPLETED = LModule.RPC_E_FLAGOLACC;
            }
        }

        private static void E_HANDLE_MELDEVO_TAG(long ObjectID, long ItemID, long[] WorkspaceIDs, int LinkTypeId, bool fTag)
        {
            LModuleEvents.NotifyAsync(new E_TAG1(UtilEx.DoTag), new Object[]
            {
                 ObjectID, ItemID, WorkspaceIDs, LinkTypeId, fTag
                
                
            });
        }

        private static void E_HANDLE_MELDEVO_TAG(int H1, int H2, long ObjectId, long Id)
        {
            // H1 is the key into LUIUtils.EFrames and H2 becomes the dialog's owner handle; the
            // final argument is false, while MAKETOPIC passes true.
            CCHRNServer.BeginInvoke(
                new E_DLG1(LUIUtils.EFrames[H1].Facade.Dialogs.OpenTaggingTagsAndWorkspacesWindow), new Object[]
                    { (IntPtr) H2, ObjectId, Id, false });
        }

        private static void E_HANDLE_MELDEVO_ATTACH(int H1, int H2, long ObjectId, long Id)
        {
            CCHRNServer.BeginInvoke(
                new E_DLG1(
                LUIUtils.EFrames[H1].Facade.Dialogs.DocumentSelectionDialog), new Object[]
                    { (IntPtr) H2, ObjectId, Id, false });
        }

        private static void E_HANDLE_MELDEVO_TOPIC(int H1, int H2, long ObjectId, long Id)
        {
            // Opens the shadow workspace page for the object and item ids through
            // LocalDriversEngine.
            CCHRNServer.BeginInvoke(
                    new E_LONG2(LocalDriversEngine.Instance.OpenShadowWorkspacePage), new Object[]
                        { ObjectId, Id });

        }

        private static void E_HANDLE_MELDEVO_MAKETOPIC(int H1, int H2, long ObjectId, long Id)
        {
            // Invoke, not BeginInvoke, so the dispatcher waits until the make-a-topic dialog call
            // returns.
            CCHRNServer.Invoke(
                new E_DLG1(LUIUtils.EFrames[H1].Facade.Dialogs.MakeItATopic),
                new Object[] { (IntPtr)H2, ObjectId, Id, true });
        }

        private static void E_HADNLE_MELDEVO_ATTACH(
            string zPath)
        {

            // The attachment path reaches the client through an asynchronous notice.
            LModuleEvents.NotifyAsync(
                new E_STR1(LModuleEvents.NotifyClientAttach), new Object[]
                    { zPath });
        }

        private static void E_HADNLE_MELDEVO_ATTACH(
            string zURL, string zText)
        {

            LModuleEvents.NotifyAsync(
                new E_STR2(LModuleEvents.NotifyClientHyperlink), new Object[]
                    { zText, zURL });
        }


        private static void E_HANDLE_MELDEVO_FILTER(
            long [] Ids)
        {
            // NotifyFilter receives the copied id list on the asynchronous path.
            LModuleEvents.NotifyAsync(
                new pnotify3(LModuleEvents.NotifyFilter),
                    new Object[] { new List<long>(Ids) });

        }


        private static void E_HANDLE_MELDEVO_DCONNECT(
            bool fConnect, int H1, int H2)
        {
            LModuleEvents.NotifyAsync(new pnotify5(
                LModuleEvents.NotifyClientDocConnect),
                    new Object[] { fConnect, H1, H2 });
        }


        private static void E_HANDLE_MELDEVO_FILTEREX(int H)
        {
            // H serves both as the frame key and as the owner handle; the two zero ids and the
            // callback are fixed.
            LUIUtils.EFrames[H].Facade.Dialogs.OpenWorkspacesFilterWindow(
                (IntPtr) H, 0, 0, true, NeedRevission.UINotify_OpenFilterControlCallback );
        }

        private static void E_HANDLE_MELDEVO_MANAGEEX(int H)
        {
            LocalClient32.E_NOTIFY_OpenMngDlg(H);
        }

        private static void E_HANDLE_MELDEVO_ABOUT(int H)
        {
            // Modal, owned by the window H, positioned relative to it, and disposed when closed.
            using (frmAbout dlg = new frmAbout())
            {
                CWindow owner = new CWindow((IntPtr)H);

                dlg.UpdateFormLocation(owner.Handle);

                dlg.ShowDialog(owner);
            };

        }

        private static void E_HANDLE_MELDEVO_SNCLB(int H)
        {
            // Shows the Exchange sync progress form for owner window H.
            ExchangeSynchronizeProgressForm.Show((IntPtr) H);
        }

        private static void E_HANDLE_MELDEVO_REGISTER(int H, string N, string E)
        {
            // Opens the sign-in form owned by window H with the email prefilled; failures only go
            // to debug output, so the caller carries on.
            try
            {
                Debug.WriteLine(" << CALLING SIGNIN >> ");

                SignupAssistant.Instance.OpenSignupForm( new CWindow( new IntPtr ( H ) ), E, false );

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }

        }

        private static void E_HANDLE_MELDEVO_UNREGISTER()
        {
            try
            {
                // Sign-out errors are swallowed in the same way as sign-in errors.
                Debug.WriteLine(" << CALLING SIGNOUT >> ");

                SignupAssistant.Instance.Logout();

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }

        private static void E_HANDLE_MELDEVO_LOGON(bool logon)
        {
            // Uses the active module frame id as the owner and the stored user name and email.
            if (logon)
                E_HANDLE_MELDEVO_REGISTER((int)LModuleEvents.ActiveModuleFrameId, LModule.RPC_E_USERNAME, LModule.RPC_E_USERMAIL);
            else
                E_HANDLE_MELDEVO_UNREGISTER();
        }

        private static void E_HANDLE_MELDEVO_TRAY(int H)
        {
            // The int is cast to IcotrayCId without a range check.
            Tray.OnClick((IcotrayCId) H);
        }

        /// <summary>
        /// Saves opened document
        /// </summary>
        /// <param name="Id">Opened document Id</param>
        private static void E_HANDLE_MELDEVO_SAVEDOC ( long Id, string zPath )
        {
            // Saves the opened document with the given id to zPath.
            UCOMIEX.Save ( Id, zPath );
        }

        private static void E_HANDLE_MELDEVO_GETBKINFO ( )
        {
            // Bookmark handling applies only in the document-app environment.
            if ( SERVER_ENVORONMENT_TYPE != LSENVIRONMENT.OPUSAPP )
                    return;

                LModuleEvents.NotifyGetbookmarks ();
        }


        private static void E_HANDLE_MELDEVO_COMPARE ( string zName )
        {
            if ( SERVER_ENVORONMENT_TYPE != LSENVIRONMENT.OPUSAPP )
                return;

            LModuleEvents.NotifyCompare ( zName );
        }

        private static void E_HANDLE_MELDEVO_ADDBOOKMARK ( string zName )
        {
            if ( SERVER_ENVORONMENT_TYPE != LSENVIRONMENT.OPUSAPP )
                return;

            // A null or empty bookmark name is ignored without a notice.
            if ( string.IsNullOrEmpty ( zName ) )
                return;
            else
                LModuleEvents.NotifyAddbookmark ( zName );
            
        }


        private static void E_HANDLE_MELDEVO_JUMP2BOOKMARK ( string zName )
        {
            if ( SERVER_ENVORONMENT_TYPE != LSENVIRONMENT.OPUSAPP )
                return;

            // Jumps only to a named bookmark; null or empty names are dropped.
            if ( string.IsNullOrEmpty ( zName ) )
                return;
            else
                LModuleEvents.NotifyGotobookmark ( zName );
        }

        
        private static void E_HANDLE_MELDEVO_INSPECTOR ( int Handle, long Id )
        {
            if ( SERVER_ENVORONMENT_TYPE != LSENVIRONMENT.OPUSAPP )
                return;

            // The int handle is widened to IntPtr for the inspector notice.
            LModuleEvents.NotifyInspector ( new IntPtr ( Handle ), Id );
        }

        private static void E_HANDLE_MELDEVO_SYSITEMCHANGE ( long Id )
        {
            if ( SERVER_ENVORONMENT_TYPE != LSENVIRONMENT.OPUSAPP )
                return;

            LModuleEvents.NotifySysitemchange ( Id );
        }


        private static void E_HANDLE_MELDEVO_FIELDNOTIFY ( int Id )
        {
            // Forwards the id to CrossAppCommunication for a refresh notice.
            CrossAppCommunication.DoCallRefreshNotification ( Id );
        }

        private static void E_HANDLE_MELDEVO_FIELDNOTIFY2 ( long Id )
        {
            CrossAppCommunication.DoCallRefreshSidebar ( Id );
        }


        /// <summary>
        /// Paths pass several gates in order: a valid file not already in Livedox, not a
        /// case-insensitive repeat of the last path, a registered user with a usable database, and
        /// a positive user id. For example "C:\a.docx" followed by "c:\A.DOCX" runs once.
        /// </summary>
        private static void E_HANDLE_MELDEVO_SHELLEX ( string va )
        {
            bool fShell;

            if ( !FileStgEx.IsValidFile ( va ) || ( fShell = FileStgEx.IsInLivedox ( va ) ) )
                return;

            if ( StringComparer.InvariantCultureIgnoreCase.Compare ( LAST_SHELLEX, va ) == 0 )
                return;


            if ( !LModule.RPC_E_FLAG_REGSTATE || !LModule.RPC_E_FLAG_DBSTATE )
                return;

            if ( !( LModule.RPC_E_LUSERID > 0 ) )
                return;


            // Stored only after every gate passes, so a path rejected for registration or database
            // state is tried again when sent later.
            LAST_SHELLEX = va;

           

            // Waits briefly before the explorer notice; the reason is not shown.
            Thread.Sleep ( 100 );

            Debug.WriteLine ( va );

            CallExplorer ( va );

            // The first check found the file outside Livedox, so the refresh runs only if it has
            // since become part of it and its auto-connect hash verifies.
            if ( FileStgEx.IsInLivedox ( va ) )
                if ( FileStgEx.VerifyAutoConnectObjectHash ( va ) )
                    FilesManager.Instance.Refresh ( va );
        }

        /// <summary>
        /// Only one path is remembered: the sequence A, B, A runs A twice.
        /// </summary>
        private static string LAST_SHELLEX
        {
            get;
            set;
        }

        private static void E_HANDLE_MELDEVO_DBCHANGEDEX(long Id)
        {
            // Content-change failures are only written to debug output.
            try
            {
                LocalDriversEngine.Instance.OnContentItemChanged(Id);

            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }

        private static void E_HANDLE_MELDEVO_DOCOPENEDEX(long Id)
        {
            CrossAppCommunication.DoCallAfterDocumentOpenedEx(Id);
        }


        private static void E_HANDLE_MELDEVO_PASS(int H, string data)
        {
            // Modal password dialog owned by window H.
            using (frmPassword dlg = new frmPassword())
            {
                dlg.ShowDialog(
                    new CWindow( new IntPtr(H)));
            };
        }


        private static void E_HANDLE_MELDEVO_FINAL(bool final)
        {
            LModuleEvents.NotifyFinal(final);
        }

        private static void E_HANDLE_AUTOCONNECTFROMSERVER(string z)
        {
            CCHRNClient
                .BeginInvoke(new e_vas(LModuleEvents.NotifyConnectdocument),
                    new object[] { z });
        }

        private static void E_HANDLE_SERVER_LOAD()
        {
            LModuleEvents.NotifyServerload();
        }

        private static void E_HANDLE_MELDEVO_DELETED(string path)
        {
            // Deletions are ignored while the database flag is off; otherwise desynchronizing the
            // path is queued on CCHRNServer.
            if (string.IsNullOrEmpty(path) || !LModule.RPC_E_FLAG_DBSTATE)
                return;

            CCHRNServer.BeginInvoke(new e_vas(Synchronizer.Desynchronize),
                new object[] { path });
        }


        private static void E_Handle_AfterRegisterProcedure(object sender, EventArgs e)
        {
            Debug.WriteLine(" << E_Handle_AfterRegisterProcedure >> ");

            // Broadcasts the after-registration notice, then reports logon complete before
            // checking the new state.
            LModuleEvents.ESource32.Notify(new object[] { Properties.Resources.EX_AfterRegistrationProcedure });

            LocalClient32.E_NOTIFY_ClientLogonComplete();


            // A registered user gets a database reconnect and refreshed user data; otherwise
            // Release(true) restarts the process.
            if (LModule.RPC_E_FLAG_REGSTATE)
            {
                ImperaDb.Instance.Reconnect();

                E_Setupusermail();
            }
            else
                Release(true);
        }

        #endregion

        #region Others

        /// <summary>
        /// Notify about item synchronization
        /// </summary>
        /// <param name="ObjectId"></param>
        /// <param name="Id"></param>
        /// <param name="fSent">Synccmd</param>
        public static void E_NOTIFY_ItemSync ( long ObjectId, long Id, string uuid, bool fSent )
        {
            // The registry debug flag turns item sync notices off entirely.
            if ( LModuleRegistry.FLAG_DEBUGMODE )
                return;

            // Sent items pass their uuid to the gateway; received items pass an empty string
            // instead.
            if ( fSent )
                ImperaRequestsGateway.Instance .OnSendingtItem ( Id, ObjectId, uuid );

            else
                ImperaRequestsGateway.Instance .OnRecievedItem ( Id, ObjectId, string.Empty );
        }

        public static void E_Initialize()
        {
            // Normal startup order: registration, database state, user id, LBoxReq connect, tray
            // app start, sign-in or user setup, notices to the other modules, then shell
            // notifications.
            if (!FLAG_DEBUG_MODE)
            {
                LModule.RPC_E_FLAG_REGSTATE = RegistrationAssistant.Instance.IsRegistered;

                // The database counts as usable only when it is operational and the server is
                // available.
                LModule.RPC_E_FLAG_DBSTATE = ImperaDatabaseOperator.Instance.IsDatabaseOperational
                    && LModule.FLAG_CHRNDB_SERVER_AVAILABLE;


                LModule.RPC_E_LUSERID = RegistrationAssistant.Instance.MyUserID;

                LBoxReq.Connect( true );


                // The tray app's process is not kept, unlike the worker, which E_InitializeWorker
                // stores.
                E_InitializeWorker_Ex(ApplicationPath.LiveDoxIconTrayAppPath);

                // An unregistered user gets the sign-in form with 0 as its owner handle.
                if (!LModule.RPC_E_FLAG_REGSTATE)
                    E_HANDLE_MELDEVO_REGISTER(0, string.Empty, LModule.RPC_E_USERMAIL);
                else
                    E_Setupusermail();


                // E_LOGONEX is sent once to the Outlook module and once to the document-app
                // module.
                CCHRNServer.ESource32.Notify(new object[] { Properties.Resources.EX_OUTLOOK_MODULE_NAME, new object[] { (int)LSEVENT.E_LOGONEX } });
                CCHRNServer.ESource32.Notify(new object[] { Properties.Resources.EX_OPUS_MODULE_NAME, new object[] { (int)LSEVENT.E_LOGONEX } });

                // The shell notifier is bound to the server window last.
                SNotify.Loadhandle(CCHRNServer.Window.Handle);
            }
            else
            {
                // Debug mode keeps only the server availability check and fixes the other two
                // values.
                LModule.RPC_E_FLAG_DBSTATE = LModule.FLAG_CHRNDB_SERVER_AVAILABLE;
                LModule.RPC_E_FLAG_REGSTATE = true;
                LModule.RPC_E_LUSERID = 1024;
            }
        }

        /// <summary>
        /// The service helper starts only for a registered user whose database is usable, and only
        /// while the one this process started is not running.
        /// </summary>
        public static void E_InitializeWorker ()
        {
            try
            {
                // The Worker check keeps a second copy from starting: a later call while it runs
                // does nothing, and after it exits the next call starts a new one.
                if (LModule.RPC_E_FLAG_REGSTATE && LModule.RPC_E_FLAG_DBSTATE && (Worker == null || Worker.HasExited))
                    Worker = E_InitializeWorker_Ex(ApplicationPath.LiveDoxServiceAppPath);

            }
            catch(Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
        }

        /// <summary>
        /// Does nothing for an empty path or a file that does not exist; start failures are only
        /// written to debug output. Gives the started process, or null.
        /// </summary>
        public static Process E_InitializeWorker_Ex (string appPath )
        {
            if (string.IsNullOrEmpty ( appPath ) )
                return null;

            try
            {
                // A path that does not exist returns null without an exception.
                if ( File.Exists( appPath ) )
                    return System.Diagnostics.Process.Start(appPath);
                    
            }
            catch (Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
            return null;
        }

        public static void E_RefreshEx ( IntPtr H1, IntPtr H2, long ObjectId, long Id, long IdEx )
        {
            // Looks up the frame by H1, then its folder strip control, and passes the three ids as
            // one object array.
            LUIUtils.EFrames [H1] [SysCtrlType.FolderStrip].OnDatachanged ( new Object[] { ObjectId, Id, IdEx } );
        }

        
        /// <summary>
        /// Notify module that a document has been connected 
        /// </summary>
        /// <param name="z"></param>
        public static void E_NotifyAutoconnect(string z)
        {
            // Sends E_AUTOCONNECTFROMSERVER to the document-app module; there the dispatcher
            // queues NotifyConnectdocument on CCHRNClient.
            if ( string.IsNullOrEmpty(z) )
                return;

            // call the event handler
            LModuleEvents.ESource32.Notify(
                new object[] { Properties.Resources.EX_OPUS_MODULE_NAME, 
                    new object[] { (int) LSEVENT.E_AUTOCONNECTFROMSERVER, z } });
        }


        /// <summary>
        /// called from instance of outlook or opus app , or by user action
        /// </summary>
        public static void Release( bool fRestart )
        {
            try
            {
                // The MAPI session is released before the two synchronizers.
                if (!FLAG_RELEASED_SATE)
                {
                    MAPISUPPORT.Session.Release();

                    Synchronizer.CAPP.Release();
                    Synchronizer.CHUB.Release();
                }

            }
            catch(Exception ex)
            {
                Debug.Write(ex.Message);
            }

            // Set even when the teardown threw, so later calls never retry it.
            FLAG_RELEASED_SATE = true;

            if (fRestart)
            {
                // The notice reaches this process too and ends it (ESource_E_NextCall), so the new one starts first.
                Application.Restart();
                E_NotifyShutdown();
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// The helper processes this server started (tray, worker) close with it on the shutdown
        /// notice (see LModuleEvents.CloseOnModuleShutdown).
        /// </summary>
        private static void E_NotifyShutdown()
        {
            LModuleEvents.ESource32.Notify("E_ModuleShutdown");
        }

        /// <summary>
        /// Releases without exiting; the process keeps running.
        /// </summary>
        public static void E_HANDLE_QUIT()
        {
            Debug.WriteLine("E_HANDLE_QUIT");

            if (!FLAG_RELEASED_SATE)
                Release(false);
           
        }

        /// <summary>
        /// release called from outlook and opus app
        /// </summary>
        public static void E_HANDLE_RELEASE()
        {
            // Releases first, then tells the helpers to close, then exits; Environment.Exit also
            // ends the process if Application.Exit does not.
            Release(false);

            E_NotifyShutdown();

            Application.Exit();

            Environment.Exit(0);
        }

        public static bool Logonex()
        {
            // Binds with false, whereas E_HANDLE_Logon binds with true.
            return MAPISUPPORT.Session.BindLocalServer(false);
        }

        /// <summary>
        /// Posts a two-element notice: the word "explorer" followed by the path.
        /// </summary>
        public static void CallExplorer(string z)
        {
            // call the event handler
            LModuleEvents.ESource32.Notify(new object[] { "explorer", z });
        }
        #endregion

        #region Privates

        /// <summary>
        /// Guards Release so the MAPI and synchronizer teardown runs at most while it is unset.
        /// </summary>
        private static bool FLAG_RELEASED_SATE
        {
            get;
            set;
        }

        /// <summary>
        /// The worker process started by E_InitializeWorker.
        /// </summary>
        private static Process Worker
        {
            get;
            set;
        }

        private static void E_HANDLE_ClientLogonCompleteEx(bool fAdvise)
        {
            MAPISUPPORT.Session.BindLocalServer(fAdvise); 
        }

        /// <summary>
        /// The email is copied only when a current user exists; the finally block still refreshes
        /// database state and user id and queues E_InitializeWorker, even if reading the user
        /// failed.
        /// </summary>
        public static void E_Setupusermail()
        {
            try
            {
                if (QuariVia.Assistants.General.Instance.MyUser != null)
                    LModule.RPC_E_USERMAIL = QuariVia.Assistants.General.Instance.MyUser.Email;

            }
            catch(Exception ex)
            {
                Debug.WriteLine(ex.Message);
            }
            finally
            {
                LModule.RPC_E_FLAG_DBSTATE = ImperaDatabaseOperator.Instance.IsDatabaseOperational
                    && LModule.FLAG_CHRNDB_SERVER_AVAILABLE;

                LModule.RPC_E_LUSERID = RegistrationAssistant.Instance.MyUserID;

                CCHRNServer.BeginInvoke(new MethodInvoker(E_InitializeWorker), null);
            }
            
        }
#endregion
    }
}
