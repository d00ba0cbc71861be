/*
 * Carries out workspace commands on the folder sync object identified by msoId. RunMeldevo is the
 * entry point. It calls PrepareMeldevo, which dispatches to one meldevo* method, reads the
 * object's Name and StateId, and calls ResetUI on success. For the create, add and remove
 * commands, RunMeldevo then requests a folder sync, through the Outlook client or through LModule
 * depending on the server environment. The create and add methods proceed only when the probe
 * SyncObjUtl.Sync(msoId, folder, false) returns false. The set, remove and open methods proceed
 * only when that probe returns true.
 */
using System;

namespace lbxutl32.Db.SyncObjects
{
    internal static class SyncObjMeldevo
    {
        /// <summary>
        /// The object's name fills {0}; the message is passed with every sync request that
        /// RunMeldevo sends.
        /// </summary>
        private const string UPDATE_MESSAGE = "Updating the '{0}' workspace content";

        /// <summary>
        /// Sets ispublic to 0 on a newly tagged folder. It returns false if the probe returns true
        /// or the tagging Sync fails; otherwise it returns the result of UpdateState.
        /// </summary>
        public static bool meldevoCreateDiscrete(long msoId)
        {
            bool isOK = false;

            // The second if has no braces and is the body of the first, so the tagging Sync runs
            // only when the probe returns false.
            if (!SyncObjUtl.Sync(msoId, sncobjtype.folder, false))
                if (SyncObjUtl.Sync(msoId, sncobjtype.folder, true, syncstate.tag))
                {
                    using (SyncObjInfo sncobj = new SyncObjInfo(sncobjtype.folder, msoId))
                    {
                        isOK = sncobj.UpdateState("ispublic", 0);
                    }
                }
            return isOK;
        }
        /// <summary>
        /// Follows the same steps as meldevoCreateDiscrete but sets ispublic to 1.
        /// </summary>
        public static bool meldevoCreateSotial(long msoId)
        {
            bool isOK = false;

            if (!SyncObjUtl.Sync(msoId, sncobjtype.folder, false))
                if (SyncObjUtl.Sync(msoId, sncobjtype.folder, true, syncstate.tag))
                {
                    using (SyncObjInfo sncobj = new SyncObjInfo(sncobjtype.folder, msoId))
                    {
                        isOK = sncobj.UpdateState("ispublic", 1);
                    }
                }
            return isOK;
        }
        /// <summary>
        /// Sets ispublic to 1 and, only for a tagged object, sends the share notification. The
        /// result is FIsShared read afterwards, not the result of UpdateState.
        /// </summary>
        public static bool meldevoCreateShared(long msoId)
        {
            bool isOK = false;

            if (!SyncObjUtl.Sync(msoId, sncobjtype.folder, false))
                if (SyncObjUtl.Sync(msoId, sncobjtype.folder, true, syncstate.tag))
                {
                    using (SyncObjInfo sncobj = new SyncObjInfo(sncobjtype.folder, msoId))
                    {
                        if (sncobj.UpdateState("ispublic", 1))
                            if ( sncobj.State == syncstate.tag ) NeedRevission.NotifyShareWorkspace(sncobj.ObjectId, sncobj.StateId, true);

                        isOK = sncobj.FIsShared;
                    }
                }
            return isOK;
        }
        /// <summary>
        /// A shared, tagged object first gets an unshare notification, then ispublic 0. It counts
        /// as a success only if the object then reads as neither shared nor public. Any other
        /// object just gets ispublic 0.
        /// </summary>
        public static bool meldevoSetAsDiscrete(long msoId)
        {
            bool isOK = false;

            if (SyncObjUtl.Sync(msoId, sncobjtype.folder, false))
            {
                using (SyncObjInfo sncobj = new SyncObjInfo(sncobjtype.folder, msoId))
                {
                    if ((sncobj.FIsShared) && (sncobj.State == syncstate.tag))
                    {
                        NeedRevission.NotifyShareWorkspace(sncobj.ObjectId, sncobj.StateId, false);
                        sncobj.UpdateState("ispublic", 0);
                        isOK = (!sncobj.FIsShared) && (!sncobj.FIsPublic);
                    }
                    else
                        isOK = sncobj.UpdateState("ispublic", 0);
                }
            }
            return isOK;
        }
        /// <summary>
        /// In the shared, tagged path only the unshare notification is sent and UpdateState is not
        /// called. Success depends on FIsShared and FIsPublic as read after the notification.
        /// </summary>
        public static bool meldevoSetAsSotial(long msoId)
        {
            bool isOK = false;

            if (SyncObjUtl.Sync(msoId, sncobjtype.folder, false))
            {
                using (SyncObjInfo sncobj = new SyncObjInfo(sncobjtype.folder, msoId))
                {
                    if ((sncobj.FIsShared) && (sncobj.State == syncstate.tag))
                    {
                        NeedRevission.NotifyShareWorkspace(sncobj.ObjectId, sncobj.StateId, false);
                        isOK = (!sncobj.FIsShared) && (sncobj.FIsPublic);
                    }
                    else
                        isOK = sncobj.UpdateState("ispublic", 1);
                }
            }
            return isOK;
        }
        /// <summary>
        /// Acts only on an object that is not shared and is tagged. Every other case returns false,
        /// including an object that is already shared.
        /// </summary>
        public static bool meldevoSetAsShared(long msoId)
        {
            bool isOK = false;

            if (SyncObjUtl.Sync(msoId, sncobjtype.folder, false))
            {
                using (SyncObjInfo sncobj = new SyncObjInfo(sncobjtype.folder, msoId))
                {
                    if ((!sncobj.FIsShared) && (sncobj.State == syncstate.tag))
                    {
                        NeedRevission.NotifyShareWorkspace(sncobj.ObjectId, sncobj.StateId, true);
                        isOK = sncobj.FIsShared;
                    }
                }
            }
            return isOK;
        }
        /// <summary>
        /// Links the folder to the existing workspace given by StateId through the four-argument
        /// Sync overload, and only when the probe returns false.
        /// </summary>
        public static bool meldevoAddToExisting(long msoId, long StateId)
        {
            bool isOK = false;

            if (!SyncObjUtl.Sync(msoId, sncobjtype.folder, false))
                isOK = SyncObjUtl.Sync(sncobjtype.folder, msoId, StateId,
                    syncstate.tag);

            return isOK;
        }
        /// <summary>
        /// Deletes the database rows only after RemoveTool succeeds. The space row is found using
        /// State and StateId from the still-open object, and the syncobj row is found by msoId.
        /// </summary>
        public static bool meldevoRemove(long msoId)
        {
            bool isOK = false;

            if (SyncObjUtl.Sync(msoId, sncobjtype.folder, false))
            {
                using (SyncObjInfo sncobj = new SyncObjInfo(sncobjtype.folder, msoId))
                {
                    if (sncobj.RemoveTool(sncobjtype.folder))
                    {
                        SyncObjUtl.AppDb.SQlDelete(SyncObjUtl.GetTable(syncstate.space),
                            SyncObjUtl.SQL_TOOL(sncobjtype.folder, sncobj.State, sncobj.StateId));
                        SyncObjUtl.AppDb.SQlDelete(SyncObjUtl.GetTable(syncstate.syncobj),
                            SyncObjUtl.SQL_EXTID(sncobjtype.folder, msoId));
                        isOK = true;
                    }
                }
            }
            return isOK;
    }
        /// <summary>
        /// Returns true whether or not anything was done; the open notification is sent only for a
        /// tagged object.
        /// </summary>
        public static bool meldevoOpen(long msoId)
        {
            if (SyncObjUtl.Sync(msoId, sncobjtype.folder, false))
            {
                using (SyncObjInfo sncobj = new SyncObjInfo(sncobjtype.folder, msoId))
                {
                    if (sncobj.State == syncstate.tag) NeedRevission.NotifyOpenWorkspaceProfile(sncobj.StateId);
                }
            }
            return true;
        }

        /// <summary>
        /// A msoId of zero or less returns false with no work done. H1 and H2 are passed as ints to
        /// the Outlook client and wrapped in IntPtr for LModule.
        /// </summary>
        public static bool RunMeldevo(int H1, int H2, syncMeldevoType command, long msoId, long arg)
        {
            bool isOK = false;

            if (msoId > 0)
            {
                long WorkspaceId; string zName;
                // This is an assignment inside the condition: isOK holds PrepareMeldevo's result,
                // and that result is returned even when no sync request is sent.
                if (isOK = PrepareMeldevo(command, msoId, arg, out WorkspaceId, out zName))
                {
                    switch (command)
                    {
                        case syncMeldevoType.meldevoCreateDiscrete:
                        case syncMeldevoType.meldevoCreateSotial:
                        case syncMeldevoType.meldevoCreateShared:
                        case syncMeldevoType.meldevoAddToExisting:
                        case syncMeldevoType.meldevoRemove:
                            {
                                // In any environment other than the two listed, no request is
                                // sent, but isOK stays as PrepareMeldevo set it.
                                switch (Remote.LocalServer32.SERVER_ENVORONMENT_TYPE)
                                {
                                    case Remote.LSENVIRONMENT.OUTLOOK:
                                        Remote.LocalClient32.E_REQUEST_SyncFolder(H1, H2, msoId, WorkspaceId, string.Format(UPDATE_MESSAGE, zName), command);
                                        break;
                                    case Remote.LSENVIRONMENT.APPLICATION_SERVER:
                                        LModule.E_DoSync(new IntPtr(H1), new IntPtr(H2), msoId, WorkspaceId, string.Format(UPDATE_MESSAGE, zName), command);
                                        break;
                                }
                                break;
                            }
                    }
                }
            }
            return isOK;
        }

        /// <summary>
        /// Opens its own SyncObjInfo, separate from the one each meldevo* method opens, to report
        /// the name and workspace id back to RunMeldevo. On failure WorkspaceId can remain 0 and
        /// zName empty for a remove command, while other commands still read them.
        /// </summary>
        private static bool PrepareMeldevo(syncMeldevoType command, long msoId, long arg, out long WorkspaceId, out string zName)
        {
            bool isOK = false; zName = string.Empty; WorkspaceId = 0;
            using (SyncObjInfo sncobj = new SyncObjInfo(sncobjtype.folder, msoId))
            {
                // For remove, the name and StateId are read before meldevoRemove deletes the
                // object's rows.
                if ( command == syncMeldevoType.meldevoRemove )
                {
                    zName       = sncobj.Name;
                    WorkspaceId = sncobj.StateId;
                }

                switch (command)
                {
                    case syncMeldevoType.meldevoCreateDiscrete: isOK = meldevoCreateDiscrete(msoId); break;
                    case syncMeldevoType.meldevoCreateSotial: isOK = meldevoCreateSotial(msoId); break;
                    case syncMeldevoType.meldevoCreateShared: isOK = meldevoCreateShared(msoId); break;
                    case syncMeldevoType.meldevoSetAsDiscrete: isOK = meldevoSetAsDiscrete(msoId); break;
                    case syncMeldevoType.meldevoSetAsSotial: isOK = meldevoSetAsSotial(msoId); break;
                    case syncMeldevoType.meldevoSetAsShared: isOK = meldevoSetAsShared(msoId); break;
                    case syncMeldevoType.meldevoAddToExisting: isOK = meldevoAddToExisting(msoId, arg); break;
                    case syncMeldevoType.meldevoRemove: isOK = meldevoRemove(msoId); break;
                    case syncMeldevoType.meldevoOpen: isOK = meldevoOpen(msoId); break;
                }

                // For every other command they are read after the command has run.
                if(command != syncMeldevoType.meldevoRemove )
                {
                    zName       = sncobj.Name;
                    WorkspaceId = sncobj.StateId;
                }

                // ResetUI runs only after a successful command.
                if (isOK) sncobj.ResetUI();
            }
            return isOK;
        }
    }
}
