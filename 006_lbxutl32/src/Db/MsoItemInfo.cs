/*
 * Loads one row of the msoHub table into an in-memory record and offers computed views of it on
 * both the hub and system side. The public constructor reads nine columns by row id and copies
 * them into the piid properties and T. The computed properties query the hub or the system store
 * again on every get; nothing is cached. Dispose follows the standard pattern, but no resources
 * are released.
 */
using System;
using System.Collections.Generic;

namespace lbxutl32.Db
{
    public class MsoItemInfo : IDisposable
    {
        private long id;
        public long piidID
        {
            get => id;
            set => id = value;
        }

        private long parent;
        public long piidParent
        {
            get => parent;
            set => parent = value;
        }

        private int num;
        public int piidNUM
        {
            get => num;
            set => num = value;
        }

        private int ico;
        public int piidIco
        {
            get => ico;
            set => ico = value;
        }

        private string sEntryId;
        public string piidSEntryID
        {
            get => sEntryId;
            set => sEntryId = value;
        }

        private string pEntryId;
        public string piidPEntryID
        {
            get => pEntryId;
            set => pEntryId = value;
        }

        private string entryId;

        public string piidEntryID
        {
            get => entryId;
            set => entryId = value;
        }

        private string key;
        public string piidKey
        {
            get => key;
            set => key = value;
        }

        private veltatra.MAPI.MAPI_OBJTYPE objType;
        public veltatra.MAPI.MAPI_OBJTYPE T
        {
            get => objType;
            set => objType = value;
        }

        /// <summary>
        /// Translated from T through sysinfo.GetObjType on each read, so it follows any later
        /// change to T.
        /// </summary>
        public MSO.objtype SysType
        {
            get { return sysinfo.GetObjType(T); }
        }
        
        /// <summary>
        /// Reads the Parent column of the row whose id is piidParent, which is the parent's parent,
        /// not this row's own parent.
        /// </summary>
        public long ParentId
        {
            get
            {
                return
                    Convert.ToInt64(Synchronizer.CHUB.SQlReadField("msoHub", "Parent", string.Format("[{0}]={1}", "id", piidParent)));
            }
        }
        /// <summary>
        /// Every branch asks for a folder state but chooses a different folder id. A folder uses
        /// its own id, and an ordinary item uses its parent. An attachment goes up two levels: with
        /// parent message 12 whose Parent is 5, the state of folder 5 is returned.
        /// </summary>
        public long StateId
        {
            get
            {
                if (T == veltatra.MAPI.MAPI_OBJTYPE.MAPI_FOLDER)
                    return SyncObjects.SyncObjUtl.GetSyncStateID(SyncObjects.sncobjtype.folder, piidID);
                else if (T == veltatra.MAPI.MAPI_OBJTYPE.MAPI_ATTACH)
                    return SyncObjects.SyncObjUtl.GetSyncStateID(SyncObjects.sncobjtype.folder, ParentId);
                else
                    return SyncObjects.SyncObjUtl.GetSyncStateID(SyncObjects.sncobjtype.folder, piidParent);
            }
        }
        /// <summary>
        /// Maps this row's hub id to the matching system-side id; SysObjectId and ReadSysFieldLong
        /// depend on it.
        /// </summary>
        public long SysId
        {
            get { return SyncUtil.HubId2SysId(piidID); }
        }
        public long SysObjectId
        {
            get { return Convert.ToInt64(Synchronizer.ReadField(SysType, SysId, "objectid")); }
        }
        /// <summary>
        /// Reads any named column of the system row chosen by SysType and SysId, so it only makes
        /// sense once T and piidID are set.
        /// </summary>
        public long ReadSysFieldLong(string fieldName)
        {
            return Convert.ToInt64(Synchronizer.ReadField(SysType, SysId, fieldName));
        }
        public List<long> MsoAttachmentIds
        {
            get
            {
                return SyncUtil.getHubAttachmentIds(piidID);
            }
        }
        public List<long> SysAttachmentIds
        {
            get
            {
                return SyncUtil.getSysAttachmentIds(piidID);
            }
        }
        // Track whether Dispose has been called.
        private bool disposed = false;
        
        private MsoItemInfo()
        { }
        /// <summary>
        /// An msoId of zero or less skips the query, leaving ids at 0, strings null and T at its
        /// default value.
        /// </summary>
        public MsoItemInfo(long msoId)
        {
            if (msoId > 0)  
            { 
            List<object> l = Synchronizer.CHUB.SQlReadFields("msoHub", IIDS, string.Format("[{0}]={1}", "id", msoId));
            // Values are copied only when exactly nine come back; any other count leaves the
            // object unfilled with no error. Indexes follow the IIDS order, so T comes from "objt"
            // at index 7 and piidIco from "code" at index 8.
            if (l.Count == 9)
            {
                this.piidID = Convert.ToInt64(l[0]);
                this.piidSEntryID = Convert.ToString(l[1]);
                this.piidPEntryID = Convert.ToString(l[2]);
                this.piidEntryID = Convert.ToString(l[3]);
                this.piidKey = Convert.ToString(l[4]);
                this.piidParent = Convert.ToInt64(l[5]);
                this.piidNUM = Convert.ToInt32(l[6]);
                this.piidIco = Convert.ToInt32(l[8]);
                this.T = (veltatra.MAPI.MAPI_OBJTYPE)Convert.ToInt32(l[7]);
            }
            }
        }
        
        public void Dispose()
        {
            Dispose(true);
            // Take yourself off the Finalization queue 
            // to prevent finalization code for this object
            // from executing a second time.
            GC.SuppressFinalize(this);
        }

        // Dispose(bool disposing) executes in two distinct scenarios.
        // If disposing equals true, the method has been called directly
        // or indirectly by a user's code.
        // If disposing equals false, the method has been called by the 
        // runtime from inside the finalizer.
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // No managed resources are held, so nothing is released here.
                if (disposing)
                {
                }

                // Note disposing has been done.
                disposed = true;
            }
        }

        // This destructor will run only if the Dispose method 
        // does not get called.
        ~MsoItemInfo()
        {
            Dispose(false);
        }
        /// <summary>
        /// The column order here fixes the index used for each value in the constructor; reordering
        /// or adding columns means changing those indexes and the count of nine.
        /// </summary>
        static string IIDS = string.Format("[{0}],[{1}],[{2}],[{3}],[{4}],[{5}],[{6}],[{7}],[{8}]", "id", "SEntryID", "PEntryID", 
            "EntryID", "Key", "Parent", "num", "objt", "code");
    }
}
