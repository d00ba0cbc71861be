/*
 * Static helpers that link mail-store objects, keyed by msoId and object type, to rows in the
 * application database. The syncobj table maps an msoId to a state row (a tag, space or type), and
 * CollaborationSpaces holds a box row that points back at that state. Sync runs the chain: it
 * reads the display name, creates or renames the syncobj row, finds or creates the tag row and
 * stores its id as stateid, creates or updates the box row, then refreshes tools and raises a
 * modified notification. Each step opens its own SyncObjInfo, so later steps read the rows that
 * earlier steps wrote.
 */
using System.Collections.Generic;
using System.Data;
using QuariVia.Assistants;
using pelvevio.sqlite32;
using veltatra.MAPI;
using MSO = lbxutl32.MSO;

namespace lbxutl32.Db.SyncObjects
{
  static class SyncObjUtl
  {
    // Sql
    public static readonly CSQliteSvr32 AppDb = Synchronizer.CAPP;
    /// <summary>
    /// Any syncstate other than space, syncobj or tag falls through to the TagsTypes table.
    /// </summary>
    public static string GetTable(syncstate e) { switch (e) { case syncstate.space: return "CollaborationSpaces"; case syncstate.syncobj: return "syncobj"; case syncstate.tag: return "Tags"; default: return "TagsTypes"; } }
    /// <summary>
    /// GetActiveObjectId returns FOLDER_OBJECT_ID for folders and DEFAULT_OBJECT_ID for everything
    /// else; GetUpdateObjectArgs never writes DEFAULT_OBJECT_ID as an objectid.
    /// </summary>
    public const long DEFAULT_OBJECT_ID = 3000, FOLDER_OBJECT_ID = 3699, LINKTYPEID = 1;
    public static bool FLAG_AUTOCONVERT_FOLDERS_TO_TAGS { get { return true; } }
    /// <summary>
    /// Only dstlst maps to list; every other objtype becomes folder, and GetObjType maps the two
    /// values back.
    /// </summary>
    public static sncobjtype GetSyncType(MSO.objtype e) { return e == MSO.objtype.dstlst ? sncobjtype.list : sncobjtype.folder; }
    public static MSO.objtype GetObjType(sncobjtype e) { return e == sncobjtype.list ? MSO.objtype.dstlst : MSO.objtype.folder; }
    // Sql Queries
    public const string FORMAT_N3 = "[{0}]={1} AND [{2}]={3}", FORMAT_N3_2 = "[{0}]={1} AND [{2}]={3} AND [{4}] IS NOT NULL",
      FORMAT_N3_Z = "[{0}]={1} AND [{2}]='{3}'", FORMAT_N4 = "[{0}]={1} AND [{2}]={3} AND [{4}]={5}", FORMAT_HUB = "[{0}]='{1}' AND [{2}]='{3}' AND [{4}]=1";
    /// <summary>
    /// Numeric values are inserted unquoted, so SQL_ID(5) gives "[id]=5"; only FORMAT_N3_Z and
    /// FORMAT_HUB quote their values.
    /// </summary>
    public static string SQL_ID(long id) { return string.Format("[{0}]={1}", "id", id); }
    /// <summary>
    /// Enums are cast to int, so this filters on "[type_id]=N AND [stateid]=7", where N is the
    /// type's integer value and 7 is the state id passed in.
    /// </summary>
    public static string SQL_ID(sncobjtype T, long StateId) { return string.Format(FORMAT_N3, "type_id", (int)T, "stateid", StateId); }
    public static string SQL_EXTID(sncobjtype T, long msoId) { return string.Format(FORMAT_N3, "type_id", (int)T, "extid", msoId); }
    public static string SQL_EXTID(syncstate T, long msoId) { return string.Format(FORMAT_N3, "state", (int)T, "extid", msoId); }
    public static string SQL_TOOL(sncobjtype T, syncstate S, long Id) { return string.Format(FORMAT_N4, "CollaborationTool", (int)T, "ImperaType", (int)S, "ImperaID", Id); }
    /// <summary>
    /// FORMAT_N3_2 adds an IS NOT NULL test, so space rows without a CollaborationTool are
    /// excluded.
    /// </summary>
    public static string SQL_TOOLS(long Id, syncstate S) { return string.Format(FORMAT_N3_2, "ImperaID", Id, "ImperaType", (int)S, "CollaborationTool"); }
    /// <summary>
    /// The caption is the only quoted value, so single quotes are doubled: "it's" becomes 'it''s'.
    /// A null name formats as an empty string, so the filter becomes caption=''.
    /// </summary>
    public static string SQL_ITEMNAME(long ObjectId, string zName) { return string.Format(FORMAT_N3_Z, "objectid", ObjectId, "caption", zName == null ? null : zName.Replace("'", "''")); }
    public static string GetSyncName(sncobjtype T, long msoId) { return System.Convert.ToString(GetSyncField(T, msoId, "name")); }
    public static string GetToolsFromMso(sncobjtype T, long msoId) {
      // Gathers the CollaborationTool of every space row whose ImperaID and ImperaType match this
      // object's state, then joins them through CStringSplt.
      var vs = new CStringSplt(); using (var inf = new SyncObjInfo(T, msoId))
      using (var t = AppDb.SQlSelectTable(GetTable(syncstate.space), "CollaborationTool", SQL_TOOLS(inf.StateId, inf.State), -1))
        foreach (DataRow r in t.Rows) vs.Add(System.Convert.ToString(r[0]));
      return vs.ToString();
    }
    /// <summary>
    /// Reads one column of the syncobj row that matches the type and the external msoId.
    /// </summary>
    public static object GetSyncField(sncobjtype T, long msoId, string z) { return AppDb.SQlReadField(GetTable(syncstate.syncobj), z, SQL_EXTID(T, msoId)); }
    /// <summary>
    /// Takes two lookups: the row's state value picks the table, and its stateid picks the row
    /// inside it.
    /// </summary>
    public static object GetSysField(sncobjtype T, long msoId, string z) { return AppDb.SQlReadField(GetTable(GetSyncState(T, msoId)), z, SQL_ID(GetSyncStateID(T, msoId))); }
    /// <summary>
    /// Id is treated as the state id of a folder tag; the field itself is read from the mail store
    /// through Synchronizer.ReadField and not from the database.
    /// </summary>
    public static object GetFieldMsoFromSysId(long Id, string Field, bool fHubdb) { return Synchronizer.ReadField(GetMsoIdFromSysId(Id, syncstate.tag, sncobjtype.folder), Field); }
    /// <summary>
    /// Reverse lookup from a state row to its msoId, which must match stateid, type and state
    /// together.
    /// </summary>
    public static long GetMsoIdFromSysId(long StateId, syncstate S, sncobjtype T) { return System.Convert.ToInt64(AppDb.SQlReadField(GetTable(syncstate.syncobj), "extid", string.Format(FORMAT_N4, "stateid", StateId, "type_id", (int)T, "state", (int)S))); }
    public static long GetSyncMsoId(sncobjtype T, long StateId) { return System.Convert.ToInt64(AppDb.SQlReadField(GetTable(syncstate.syncobj), "extid", SQL_ID(T, StateId))); }
    public static long GetSyncStateID(sncobjtype T, long msoId) { return System.Convert.ToInt64(GetSyncField(T, msoId, "stateid")); }
    public static long GetActiveObjectId(sncobjtype T) { return T == sncobjtype.folder ? FOLDER_OBJECT_ID : DEFAULT_OBJECT_ID; }
    /// <summary>
    /// r starts at zero, so the result depends only on T: 3699 for folders and 3000 otherwise.
    /// </summary>
    public static long GetActiveObjectId(sncobjtype T, long msoId) { var r = 0L; return r > 0 ? r : GetActiveObjectId(T); }
    public static long GetSyncID(sncobjtype T, long msoId) { return System.Convert.ToInt64(GetSyncField(T, msoId, "id")); }
    /// <summary>
    /// An object counts as synced only when its syncobj id converts to a positive number.
    /// </summary>
    public static bool SyncExists(sncobjtype T, long msoId) { return System.Convert.ToInt64(AppDb.SQlReadField(GetTable(syncstate.syncobj), "id", SQL_EXTID(T, msoId))) > 0; }
    public static bool CalcStateIdFromCategoryId(syncstate S, long ObjectId, string zName, ref long ID)
    {
      const syncstate T = syncstate.tag;
      // The tag is looked up only when ID is not already positive and both ObjectId and name are
      // present; otherwise ID stays as passed in. The method returns true when ID ends positive,
      // whether it was given or found.
      if (ObjectId > 0 && !string.IsNullOrEmpty(zName) && ID <= 0) ID = System.Convert.ToInt64(AppDb.SQlReadField(GetTable(T), "id", SQL_ITEMNAME(ObjectId, zName)));
      return ID > 0;
    }
    // State Master Table
    public static bool UpdateStateField(syncstate T, long StateId, string z, object Value) { return AppDb.SQlUpdate(GetTable(T), z, SQL_ID(StateId), Value); }
    /// <summary>
    /// Writes several columns in one update to the row with this id.
    /// </summary>
    public static bool UpdateStateField(syncstate T, long StateId, IDictionary<string, object> args) { return AppDb.SQlUpdate(GetTable(T), SQL_ID(StateId), args); }
    public static bool GetMsoId(MAPIOBJECT pUnk, bool fRelease, out long msoId)
    {
      var sys = new MSO.CFolder(pUnk, fRelease);
      // If the MAPI object has no msoId yet, Synchronize registers the folder to obtain one; the
      // wrapper is released afterwards in both cases.
      if ((msoId = MSO.UCOMIEX.MAPIOBJECT2MsoId(pUnk, false)) <= 0) msoId = Synchronizer.Synchronize(sys);
      sys.Release(); return msoId > 0;
    }
    public static bool ValidateSyncObjectInfo(sncobjtype T, long msoId, string zName, object State)
    {
      var fUpdate = false;
      // Upsert of the syncobj row: an existing row only gets its name refreshed, while a new row
      // also receives id, extid, type and state.
      if (SyncExists(T, msoId)) fUpdate = AppDb.SQlUpdate(GetTable(syncstate.syncobj), SQL_EXTID(T, msoId), GetSyncObjectUpdateArgs(zName));
      else fUpdate = AppDb.SQlCreate(GetTable(syncstate.syncobj), string.Empty, GetSyncObjectCreateArgs(zName, msoId, T, State), true);
      return fUpdate;
    }
    public static bool ValidateSysObjectInfo(sncobjtype T, long msoId, object NewStateId)
    {
      //Sync the tag
      using (var inf = new SyncObjInfo(T, msoId))
        if (inf.ValidInfo)
        {
          // A null NewStateId converts to 0, which lets the creation branch below run.
          var StateId = System.Convert.ToInt64(NewStateId);
          var ObjId = GetActiveObjectId(T, msoId);
          if (inf.IsNullState)
          {
            // A tag row is created only when none is found under ObjId by name and no id was
            // supplied; the new id is taken back from the args it was created with. When a tag is
            // found or an id was given, a deleted state row is restored instead.
            if (!CalcStateIdFromCategoryId(inf.State, ObjId, inf.Name, ref StateId) && StateId == 0) { var args = GetCrObjectArgs(inf, ObjId); AppDb.SQlCreate(inf.GetDb, string.Empty, args, true); StateId = System.Convert.ToInt64(args["id"]); }
            else if (inf.Deleted) inf.UpdateState("deleted", 0);
            // Succeeds only if stateid was stored and is positive.
            return inf.UpdateSync("stateid", StateId) && StateId > 0;
          }
          else return inf.UpdateObjectId(ObjId);
        }
      return false;
    }
    public static bool ValidateBoxInfo(sncobjtype T, long msoId)
    {
      var fUpdate = false;
      using (var inf = new SyncObjInfo(T, msoId))
        if (inf.ValidInfo && !inf.IsNullState)
          fUpdate = inf.HasBox ? AppDb.SQlUpdate(GetTable(syncstate.space), SQL_ID(inf.BoxId), GetCollaborationSpaceUpdateArgs(inf)) : AppDb.SQlCreate(GetTable(syncstate.space), string.Empty, GetCollaborationSpaceCrArgs(inf), true);
      return fUpdate;
    }
    public static bool Sync(sncobjtype T, long msoId, object StateId, object State)
    {
      // Each step runs only if the one before it succeeded; a later failure returns false but
      // leaves earlier writes in place.
      var fSync = false;
      using (var Mapi = new MSO.CMpiObjInfo(MSO.UCOMIEX.MsoId2MAPIOBJECT(msoId)))
        if (!string.IsNullOrEmpty(Mapi.DisplayName))
          if (ValidateSyncObjectInfo(T, msoId, Mapi.DisplayName, State))
            if (ValidateSysObjectInfo(T, msoId, StateId))
              using (var inf = new SyncObjInfo(T, msoId))
                if (ValidateBoxInfo(T, msoId))
                {
                  inf.UpdateTools();
                  // Notifies with the state read after the updates above, so a newly created tag
                  // is reported.
                  DBNotify.OnNotify_ObjectModified(inf.State, inf.StateId); fSync = true;
                }
      return fSync;
    }
    public static bool Sync(long msoId, sncobjtype T, bool fCallSync, object State = null)
    {
      var f = false;
      // With fCallSync false this only checks that the object exists; an msoId of zero or less
      // always returns false.
      if (msoId > 0) f = fCallSync ? Sync(T, msoId, null, State) : SyncExists(T, msoId);
      return f;
    }
    public static bool SyncFolder(long msoId) { return Sync(sncobjtype.folder, msoId, null, null); }
    public static bool SyncList(long msoId) { return Sync(sncobjtype.list, msoId, null, null); }
    public static IDictionary<string, object> GetSyncObjectUpdateArgs(string zName) { return new Dictionary<string, object>() { { "name", zName } }; }
    /// <summary>
    /// State is used only when it is a syncstate; any other value, null included, falls back to
    /// GetCrObjectState, which returns tag.
    /// </summary>
    public static IDictionary<string, object> GetSyncObjectCreateArgs(string zName, long msoId, sncobjtype T, object State) { var args = new Dictionary<string, object>() { { "id", Synchronizer.NextId(false) }, { "name", zName }, { "extid", msoId }, { "type_id", (int)T } }; if (State != null && State is syncstate) args.Add("state", (int)(syncstate)State); else args.Add("state", (int)GetCrObjectState(T, msoId)); return args; }
    public static syncstate GetCrObjectState(sncobjtype T, long msoId) { return syncstate.tag; }
    public static syncstate GetSyncState(sncobjtype T, long msoId) { return (syncstate)System.Convert.ToInt32(GetSyncField(T, msoId, "state")); }
    /// <summary>
    /// A deleted box has its CollaborationTool reset to 0.
    /// </summary>
    public static IDictionary<string, object> GetCollaborationSpaceUpdateArgs(SyncObjInfo e) { return new Dictionary<string, object>(System.StringComparer.InvariantCultureIgnoreCase) { { "deleted", e.Deleted }, { "CollaborationTool", (int)(e.Deleted ? 0 : e.TYPE) } }; }
    public static IDictionary<string, object> GetCollaborationSpaceCrArgs(SyncObjInfo e) { return new Dictionary<string, object>(System.StringComparer.InvariantCultureIgnoreCase) { { "id", Synchronizer.NextId(true) }, { "name", e.Name }, { "ImperaID", e.StateId }, { "ImperaType", (int)e.State }, { "CollaborationTool", (int)e.TYPE }, { "crdate", System.DateTime.Now }, { "creator", LModule.RPC_E_LUSERID }, { "deleted", false } }; }
    /// <summary>
    /// name and caption are both set to the object name, so CalcStateIdFromCategoryId can find the
    /// row again by caption.
    /// </summary>
    public static IDictionary<string, object> GetCrObjectArgs(SyncObjInfo obj, long ObjId) { return new Dictionary<string, object>(System.StringComparer.InvariantCultureIgnoreCase) { { "id", Synchronizer.NextId(true) }, { "objectid", ObjId }, { "name", obj.Name }, { "caption", obj.Name }, { "is_group", false }, { "deleted", false }, { "IsWorkSpace", true }, { "ispublic", SyncObjInfo.GetPublicState }, { "TemplateID", SyncObjInfo.CRTEMPLATEID }, { "crdate", System.DateTime.Now }, { "creator", LModule.RPC_E_LUSERID }, { "UniqueID", General.Instance.GenerateShortUID() } }; }
    /// <summary>
    /// Can return an empty dictionary when the row is not deleted and its objectid needs no change.
    /// </summary>
    public static IDictionary<string, object> GetUpdateObjectArgs(SyncObjInfo obj, long ObjId) { var args = new Dictionary<string, object>(System.StringComparer.InvariantCultureIgnoreCase); if (obj.Deleted) args.Add("deleted", 0); if (ObjId != DEFAULT_OBJECT_ID && ObjId != obj.ObjectId) args.Add("objectid", ObjId); return args; }
    public static List<SyncObjInfo> AutoSyncMulty(MAPIOBJECT pUnk, bool fRelease) { return new List<SyncObjInfo>() { AutoSyncSingle(pUnk, fRelease) }; }
    public static SyncObjInfo AutoSyncSingle(MAPIOBJECT pUnk, bool fRelease)
    {
      var inf = new SyncObjInfo(); long msoId;
      var sys = new MSO.CFolder(pUnk, fRelease);
      if (sys.IsUserDefined)
        if (GetMsoId(pUnk, false, out msoId)) { var f = false; if (!(f = Sync(msoId, sncobjtype.folder, false, null))) if (FLAG_AUTOCONVERT_FOLDERS_TO_TAGS) f = Sync(msoId, sncobjtype.folder, true, null); if (f) inf.BindToId(sncobjtype.folder, msoId); }
      sys.Release(); return inf;
    }
    public static List<long> Sync(MSO.CMessage msg)
    {
      var StateIdList = new List<long>();
      using (var esmg = new MSO.CMessageInfo(msg))
      using (var mpi = new MsoItemInfo(esmg.ID))
        if (mpi.StateId > 0)
        {
          // The parent folder is auto-synced only for items that already have a positive state id;
          // the list then holds one state id per sync result.
          var lstSync = AutoSyncMulty(msg.Parent.MAPIOBJECT, false);
          if (lstSync.Count > 0)
            foreach (var c in lstSync) StateIdList.Add(c.StateId);
        }
      return StateIdList;
    }
    public static List<long> Sync(MSO.CFolder obj)
    {
      // Follows the same steps as the message overload, but any exception is swallowed, giving an
      // empty or partly filled list.
      var StateIdList = new List<long>(); try { using (var esmg = new MSO.CFolderInfo(obj)) using (var mpi = new MsoItemInfo(esmg.ID))
          if (mpi.StateId > 0)
          {
            var lstSync = AutoSyncMulty(obj.MAPIOBJECT, false);
            if (lstSync.Count > 0)
              foreach (var c in lstSync) StateIdList.Add(c.StateId);
          } } catch (System.Exception) { }
      return StateIdList;
    }
  }
}
