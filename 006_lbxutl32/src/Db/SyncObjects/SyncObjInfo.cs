using System.Collections;
using System.Collections.Generic;
using System;
using System.Windows.Forms;
using veltatra; //libex.notify
using pelvevio; //libex.pfl

namespace lbxutl32.Db.SyncObjects
{
    /// <summary>Contains detailed information about the syncronized object</summary>
    class SyncObjInfo:IDisposable
    {

        #region Public Properties
        /// <summary>CreateObject templateId</summary>
        public static long CRTEMPLATEID { get { return 0; } }

        /// <summary>
        /// Return the publish status of a collaboration space.
        /// </summary>
        public static int GetPublicState
        {
            get
            {
                int m_ID = (int)CRTEMPLATEID;
                if (202 == m_ID) return 1;
                if (204 == m_ID) return 2;
                return 0;
            }
        }

        /// <summary>The synchronization type</summary>
        public sncobjtype TYPE 
        {
            get { return m_Type;}
        }

        /// <summary>The Synchronization state type</summary>
        public syncstate State 
        {   
            // State is read from the database on every access, so each property that depends on it
            // runs a fresh query and follows changes made elsewhere.
            get { return SyncObjUtl.GetSyncState(TYPE, MsoId);}
        }
        
        /// <summary>Identifies the current object</summary>
        public long MsoId 
        {   
            get { return m_msoId; }
        }

        /// <summary>Identifies the current object</summary>
        public long Id 
        {
            get { return SyncObjUtl.GetSyncID(TYPE, MsoId);}
        }
        
        /// <summary>Identifies the state of the object</summary>
        public long StateId 
        {   
            get { return SyncObjUtl.GetSyncStateID(TYPE, MsoId); }
        }
        
        /// <summary>Identifies the object hosting the state</summary>
        public long ObjectId     
        {
            get
            {
                // Only the tag state carries an object id; every other state gives 0.
                switch (State)
                {
                    case syncstate.tag: {return Convert.ToInt64(SyncObjUtl.AppDb.SQlReadField(SyncObjUtl.GetTable(syncstate.tag), "objectid", SyncObjUtl.SQL_ID(StateId)));}
                }
                return 0;
            }
        }

        /// <summary>Identifies the box connected to this object</summary>
        public long BoxId       
        {   
            get {return Convert.ToInt64 (SyncObjUtl.AppDb.SQlReadField(SyncObjUtl.GetTable(syncstate.space), "id", SyncObjUtl.SQL_TOOL(TYPE, State, StateId)));}
        }

        /// <summary>Return true if this object is logically deleted</summary>
        public bool Deleted
        {    
            get { return Convert.ToBoolean(SyncObjUtl.GetSysField(TYPE, MsoId, "deleted"));}
        }

        /// <summary>Return true if this object exists on the database</summary>
        public bool HasBox
        {
            get { return BoxId > 0; }
        }

        /// <summary>Return true if this object is a valid object</summary>
        public bool ValidInfo 
        {
            // The && skips the Id lookup when MsoId is zero or less.
            get{ return (MsoId > 0 && Id > 0 );}
        }

        /// <summary>Returns true if isn't valid attached state</summary>
        public bool IsNullState
        {
            get
            {
                long Id;
                // A StateId of zero or less counts as null without a query; otherwise a missing or
                // non-positive id in the state table also counts as null.
                if (StateId <= 0 || (Id = Convert.ToInt64(SyncObjUtl.AppDb.SQlReadField(SyncObjUtl.GetTable(State), "id", SyncObjUtl.SQL_ID(StateId)))) <= 0) return true;
                return false;
            }
        }

        /// <summary>Return a collaboration spaces associated to the current object</summary>
        public string CollaborationSpaces
        {
            get { return Convert.ToString (SyncObjUtl.GetSysField(TYPE, MsoId, "CollaborationTools")); }
        }

        /// <summary>
        /// Return the name related to the current object
        /// </summary>
        public string Name
        {
            get { return SyncObjUtl.GetSyncName(TYPE, MsoId); }
        }

        /// <summary>Return the SQL_Table according to State Type</summary>
        public string GetDb
        {
            get { return SyncObjUtl.GetTable(State);   }
        }

        /// <summary>
        /// Return 1 if the current collaboration space is Public
        /// </summary>
		public int PUBLIC
		{
			get
			{
				switch (State)
				{
					// Only a tag state has a public flag; any positive value counts as public.
					case syncstate.tag: {return Convert.ToInt32(SyncObjUtl.GetSysField(TYPE, MsoId, "ispublic"));}
				}
				return 0;
			}
		}
        
        /// <summary>
        /// Returns a boolean that indicates if the current sync type exists.
        /// </summary>
        public bool FIsExist
        {
            get
            {
                bool Res = false;
                // Only a tag state can exist; any other state gives false even if its row is
                // present.
                if (State == syncstate.tag) Res = !(IsNullState);
                return Res;
            }
        }

        /// <summary>
        /// Return TRUE if the current collaboration space is Public
        /// </summary>
        public bool FIsPublic { get { return PUBLIC > 0; } }

		/// <summary>
		/// Return true if the current collaboration space is Share
		/// </summary>
		public bool FIsShared
		{
			get
			{
				switch (State)
				{
					case syncstate.tag: {return Convert.ToBoolean(SyncObjUtl.GetSysField(TYPE, MsoId, "IsSharingContent"));}
				}
				return false;
			}
		}
        #endregion Public Properties
        #region Public Methods

        private bool disposed = false;

        /// <summary>
        /// With no binding, MsoId is 0, so ValidInfo is false until BindToId is called.
        /// </summary>
        public SyncObjInfo() 
        {}

        public SyncObjInfo(sncobjtype T, long mso) : this()
        {
            BindToId(T, mso);
        }       

        /// <summary>
        /// Bind to another sync object.
        /// </summary>
        /// <param name="T">Sync type</param>
        /// <param name="mso">mso id</param>
        public void BindToId(sncobjtype T, long mso)
        {
            // Nothing is cached, so after a rebind every property reads the new object.
            m_Type = T;
            m_msoId = mso;
        }
     
        /// <summary>
        /// Update the objectId on the local sync object.Calling this method
        /// automatically updates the internal reference to this object.
        /// The object will be updated only if the new objectId is different from
        /// the existing objectId.
        /// </summary>
        /// <param name="NewObjectId">The new objectId value</param>
        /// <returns>Depending on the operation result</returns>
        public bool UpdateObjectId(long NewObjectId)
        {
            sncobjtype T = TYPE;
            long oid = SyncObjUtl.GetActiveObjectId(T);

            // A non-positive id, or one equal to the active object id, writes nothing and returns
            // true.
            if (NewObjectId > 0)
                if (NewObjectId != oid && ObjectId == oid)
                    return UpdateState("objectid", NewObjectId);

            return true;
        }

        /// <summary>
        /// Update the sync state given
        /// </summary>
        /// <param name="z">Column</param>
        /// <param name="Value">Value</param>
        public bool UpdateState(string z, object Value)
        {
            // The column must exist in the table of the current state; an unknown column writes
            // nothing and returns false.
            if (CheckField(z))
                return SyncObjUtl.UpdateStateField(State, StateId, z, Value);
            return false;
        }

        /// <summary>
        /// Update the sync state dictionary given
        /// </summary>
        /// <param name="args">Column->Value dictionary</param>
        public bool UpdateState(IDictionary<string, object> args)
        {            
            // Unlike the single-column overload, the column names are not checked here first.
            return SyncObjUtl.UpdateStateField(State, StateId, args);
        }

        /// <summary>
        /// Update the syncobj state given
        /// </summary>
        /// <param name="z">Column</param>
        /// <param name="Value">Value</param>
        public bool UpdateSync(string z, object Value)
        {
            // This writes to the syncobj table keyed by Id, not to the state table keyed by
            // StateId.
            return SyncObjUtl.AppDb.SQlUpdate(SyncObjUtl.GetTable(syncstate.syncobj), z, SyncObjUtl.SQL_ID(Id), Value);
        }

        /// <summary>
        /// Return true if the corrisponding state table has the given column
        /// </summary>
        /// <param name="z">Column</param>
        /// <returns>Depending on the method result, Return true if the corrisponding state table has the given column</returns>
        public bool CheckField(string z)
        {
            int i;
            // Only the existence of the column matters; its position is discarded.
            return SyncObjUtl.AppDb.SQlCheckColumn(SyncObjUtl.GetTable(State), z, out i);
        }

        /// <summary>
        /// Refresh Collaboration tools
        /// </summary>
        /// <returns>Depending on the method result, Return true if the Collaboration tools has been refreshed</returns>
        public bool UpdateTools()
        {
            // The stored list is replaced with the one built from the mso object, not merged with
            // it.
            return UpdateState("CollaborationTools", SyncObjUtl.GetToolsFromMso(TYPE, MsoId));
        }

        /// <summary>
        /// Remove the current CS from ToolList
        /// </summary>
        /// <param name="T">See sncobjtype</param>
        /// <returns>Depending on the method result, true if the CS has been removed</returns>
        public bool RemoveTool(sncobjtype T)
        {
            CStringSplt css = new CStringSplt(CollaborationSpaces);
            // Tools are stored by the integer value of their sync type, so the entry is removed by
            // that number as text.
            css.Remove(Convert.ToString((int)T));
            bool ris = UpdateState("CollaborationTools", css.ToString());
            return true;        
        }   
        #endregion Public Methods
        #region Private Properties

        private sncobjtype m_Type;
        private long m_msoId;
        #endregion Private Properties
        #region UISync
        
        /// <summary>
        /// Update the UI button of an object interacting with the sync layer.
        /// </summary>
        public void ResetUI()
        {
        }
        #endregion UISync

        #region IDisposable
        public void Dispose()
        {
            Dispose(true);
            // After an explicit Dispose the finalizer is not run.
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls do nothing after the first; there are no resources to release.
            if (!disposed)
            {
                if (disposing)
                {
                }
                disposed = true;
            }
        }
        // Use C# destructor syntax for finalization code.
        ~SyncObjInfo()
        {
            // Simply call Dispose(false).
            Dispose(false);
        }
        #endregion IDisposable

    }
}
