/*
 * Maps the database's item records to live MAPI objects in the shared MAPISUPPORT.Session, and
 * uses that mapping to save attachments, write named properties, submit mail and task items, show
 * items, and adjust registry and message-class settings. MsoItemInfo supplies an object type, and
 * that type decides which entry ids (store, parent, entry, attachment number) go to
 * Session.GetObject. The Save overloads and WritePidNameIdWorks first read an "extid" field as a
 * MsoId and then resolve it through MsoId2MAPIOBJECT. SendMail and SendTaskRequest put the session
 * online around SubmitObject, which links tags and returns the stored AppID.
 */
using System;
using System.Runtime.InteropServices;
using veltatra.MAPI;
using veltatra.OLE32;
using veltatra.WinAPI;

using lbxutl32.MSO.Exchange;
namespace lbxutl32.MSO
{
  public static class UCOMIEX
  {
    /// <summary>
    /// Folders are opened by store and entry id, messages also need the parent entry id, and
    /// attachments add the attachment number. Any other object type gives null.
    /// </summary>
    public static veltatra.MAPI.MAPIOBJECT MsoId2MAPIOBJECT(System.Int64 MsoId) {
      using (lbxutl32.Db.MsoItemInfo i = new lbxutl32.Db.MsoItemInfo(MsoId)) {
        // If the loaded record's piidID differs from the requested id, the item is treated as not
        // found.
        if (i.piidID != MsoId)
          return null;
        switch (i.T) {
          case veltatra.MAPI.MAPI_OBJTYPE.MAPI_FOLDER:
            return veltatra.MAPI.MAPISUPPORT.Session.GetObject(i.piidSEntryID, i.piidEntryID);
          case veltatra.MAPI.MAPI_OBJTYPE.MAPI_MESSAGE:
            return veltatra.MAPI.MAPISUPPORT.Session.GetObject(i.piidSEntryID, i.piidPEntryID, i.piidEntryID);
          case veltatra.MAPI.MAPI_OBJTYPE.MAPI_ATTACH:
            return veltatra.MAPI.MAPISUPPORT.Session.GetObject(i.piidSEntryID, i.piidPEntryID, i.piidEntryID, i.piidNUM);
          default:
            return null;
        }
      }
    }
    /// <summary>
    /// The SMTP address is tried first. The display name is resolved only when zSMTP is empty or
    /// did not resolve; for example, an empty zSMTP with a non-empty zName resolves by name. The
    /// result is null when neither resolves.
    /// </summary>
    public static veltatra.MAPI.MAPIOBJECT Name2IMAPIOBJECT(System.String zName, System.String zSMTP) {
      veltatra.MAPI.IMAPIOBJECT ret = null;

      if (!System.String.IsNullOrEmpty(zSMTP))
        veltatra.MAPI.MAPISUPPORT.Session.Support.ResolveName(zSMTP, true, out ret);
      if (null == ret && !System.String.IsNullOrEmpty(zName))
        veltatra.MAPI.MAPISUPPORT.Session.Support.ResolveName(zName, true, out ret);

      return (null != ret) ? new veltatra.MAPI.MAPIOBJECT(ret, true) : null;
    }
    /// <summary>
    /// Uses the same type dispatch as MsoId2MAPIOBJECT, but the id comes from SyncUtil.SysId2HubId
    /// and there is no piidID match check.
    /// </summary>
    public static veltatra.MAPI.MAPIOBJECT SysId2MAPIOBJECT(System.Int64 ObjectId, System.Int64 Id) {
      using (lbxutl32.Db.MsoItemInfo i = new lbxutl32.Db.MsoItemInfo(lbxutl32.Db.SyncUtil.SysId2HubId(ObjectId, Id))) {
        
        switch (i.T) {
          case veltatra.MAPI.MAPI_OBJTYPE.MAPI_FOLDER:
            return veltatra.MAPI.MAPISUPPORT.Session.GetObject(i.piidSEntryID, i.piidEntryID);
          case veltatra.MAPI.MAPI_OBJTYPE.MAPI_MESSAGE:
            return veltatra.MAPI.MAPISUPPORT.Session.GetObject(i.piidSEntryID, i.piidPEntryID, i.piidEntryID);
          case veltatra.MAPI.MAPI_OBJTYPE.MAPI_ATTACH:
            return veltatra.MAPI.MAPISUPPORT.Session.GetObject(i.piidSEntryID, i.piidPEntryID, i.piidEntryID, i.piidNUM);
        }
      }
      return null;
    }

    /// <summary>
    /// The ID is read before any release. With fRelease set, the caller's object is released and
    /// disposed, so the caller must not use it afterwards. Assigning null only clears the local
    /// parameter.
    /// </summary>
    public static System.Int64 MAPIOBJECT2MsoId(MAPIOBJECT obj, bool fRelease) {
      System.Int64 ret = 0;
      CMpiObjInfo mpInfo;

      using (mpInfo = new CMpiObjInfo(obj)) { ret = mpInfo.ID; }

      if (fRelease && null != obj) { obj.Release(); obj.Dispose(); obj = null; }

      return ret;
    }
 
    /// <summary>
    /// Splits the item's category list on CStringSplt.ch and writes it as a multi-valued Unicode
    /// named property in the public-strings namespace. SaveChanges runs only if SetProps succeeded.
    /// The result is false when the item cannot be resolved or the set fails.
    /// </summary>
    public static System.Boolean WritePidNameIdWorks(System.Int64 msoId) {
      using (veltatra.MAPI.MAPIOBJECT obj = MsoId2MAPIOBJECT(msoId)) {
        if (null != obj)
          if (obj.SetProps(new object[] { PRPSPCMSG.LPS_PUBLIC_STRINGS }, new object[] { PRPSPCMSG.PidNameIdWorks }, new PT[] { PT.PT_MV_UNICODE }, new object[] { lbxutl32.Db.SyncUtil.getCategories2List(msoId).Split(lbxutl32.Db.CStringSplt.ch) }))
            return obj.SaveChanges(MAPI_SAVE_FLAGS.KEEP_OPEN_READWRITE | MAPI_SAVE_FLAGS.MAPI_DEFERRED_ERRORS);
      }
      return false;
    }
    /// <summary>
    /// Stores zRes as a VT_LPWSTR in the user-defined property set of the file at zPath.
    /// </summary>
    public static System.Boolean WritePidNameUUID(System.String zPath, System.String zRes) {
      return veltatra.OLE32.DCOM.WriteMultiple(zPath, ref PRPDCM.FMTID_UDP, new object[] { PRPSPCMSG.PidNameUUID }, new object[] { zRes }, new System.Runtime.InteropServices.VarEnum[] { System.Runtime.InteropServices.VarEnum.VT_LPWSTR });
    }
    /// <summary>
    /// ReadMultiple returns an array with one entry per requested property; only the first entry is
    /// returned.
    /// </summary>
    public static System.Object ReadPidNameUUID(System.String zPath) {
      return ((System.Object[])veltatra.OLE32.DCOM.ReadMultiple(zPath, ref PRPDCM.FMTID_UDP, new object[] { PRPSPCMSG.PidNameUUID }))[0];
    }
    /// <summary>
    /// Finds the attachment row by piidUUID, converts its extid to a MsoId and returns the name
    /// that SaveAttach reports.
    /// </summary>
    public static System.String Save(System.String uuid) {
      System.String zName = System.String.Empty;
   
      using (veltatra.MAPI.MAPIOBJECT obj = MsoId2MAPIOBJECT(System.Convert.ToInt64(lbxutl32.Db.Synchronizer.ReadField(lbxutl32.MSO.objtype.attachment, lbxutl32.Db.Synchronizer.SQL_FIELD_STRING("piidUUID", uuid), "extid"))))
        veltatra.MAPI.MAPISUPPORT.Session.SaveAttach(obj, false, out zName);
      
      return zName;
    }
    /// <summary>
    /// Does the same as the uuid overload, but looks up the attachment row by its numeric id.
    /// </summary>
    public static System.String Save(System.Int64 id) {
      System.String zName = System.String.Empty;
      using (veltatra.MAPI.MAPIOBJECT obj = MsoId2MAPIOBJECT(System.Convert.ToInt64(lbxutl32.Db.Synchronizer.ReadField(lbxutl32.MSO.objtype.attachment, lbxutl32.Db.Synchronizer.SQL_FIELD_LONG("id", id), "extid"))))
        veltatra.MAPI.MAPISUPPORT.Session.SaveAttach(obj, false, out zName);

      return zName;
    }
    public static System.Int64 GetFileSize(System.String z) {
      veltatra.WinAPI.WIN32_FILE_ATTRIBUTE_DATA fad = new veltatra.WinAPI.WIN32_FILE_ATTRIBUTE_DATA();
      // Level 0 is the standard-information level that fills WIN32_FILE_ATTRIBUTE_DATA. Only its
      // low 32-bit size half is returned.
      veltatra.WinAPI.KERNEL32.GetFileAttributesEx(z, 0, ref fad);
      return fad.nFileSizeLow;
    }
    public static System.Boolean Save(long Id, System.String zPath) {
      bool ret = false;
      object stream;
      object res;
      MAPIOBJECT ao;
      using (ao = MsoId2MAPIOBJECT(System.Convert.ToInt64(lbxutl32.Db.Synchronizer.ReadField(lbxutl32.MSO.objtype.attachment, lbxutl32.Db.Synchronizer.SQL_FIELD_LONG("id", Id), "extid")))) {
      // PR_ATTACH_DATA_BIN is opened as an IStream with deny-write sharing. The result is true
      // only when both the open and HrStreamToFile succeed.
      if (null != ao && veltatra.CCOM.SUCCEEDED(ao.INTERFACE.OpenProperty(OXTAG.PR_ATTACH_DATA_BIN, OXTAG.IID_ISTREAM, (UInt32)VOPTS.STGM_SHARE_DENY_WRITE, 0, out stream))) {
          ret = veltatra.CCOM.SUCCEEDED(veltatra.MAPI.MAPISUPPORT.Session.Support.HrStreamToFile((System.Runtime.InteropServices.ComTypes.IStream)stream, zPath, true, out res));
          // The stream is released here, before the attachment object goes out of scope.
          veltatra.CCOM.ReleaseComObj(stream);
        }

      }
     
      veltatra.CCOM.ReleaseComObj(ao);
      return ret;
    }

    public static System.Int64 SendMail(System.String Subject, System.String[] zEmail, System.Int32[] T, System.String zBody, System.Boolean fHTML, System.Collections.Generic.List<System.Int64> tags) {
      System.Int64 ret = 0;

      // The session is switched online only for the submission and switched back afterwards. The
      // return value is the AppID of the prepared message.
      veltatra.MAPI.MAPISUPPORT.Session.Support.WorkOnline(true);
      ret = SubmitObject(lbxutl32.MSO.Exchange.OXMAIL.PrepareMessage(Subject, zBody, fHTML, zEmail, T, false), true, tags);
      veltatra.MAPI.MAPISUPPORT.Session.Support.WorkOnline(false);

      return ret;
    }
    public static System.Int64 SendTaskRequest(System.Int64 lSenderId, System.Collections.Generic.List<System.Int64> lRecipientIds, System.String Subject, System.String Body, System.DateTime DueDateUTC, System.Collections.Generic.List<System.Int64> tags) {
      // One guid is shared by every recipient's request in this call.
      System.Guid guid = System.Guid.NewGuid();
      System.Int64 ret = 0;

      System.Collections.Generic.List<System.Int64>.Enumerator i;

      veltatra.MAPI.MAPISUPPORT.Session.Support.WorkOnline(true);
      i = lRecipientIds.GetEnumerator();

      using (CUserInfo uSender = new CUserInfo(LModule.RPC_E_LUSERID))  {
        // A sender whose ID is not positive sends nothing and returns 0.
        if (uSender.ID > 0) {
          if (lRecipientIds.Count == 0) {
            // With no recipients, the session goes offline first and a plain task is stored
            // without being submitted (fSend false).
            veltatra.MAPI.MAPISUPPORT.Session.Support.WorkOnline(false);
            ret = SubmitObject(lbxutl32.MSO.Exchange.OXTASKREQUEST.PrepareTask(Subject, Body, DueDateUTC, uSender.Name), false, tags);
          } else
            while (i.MoveNext())
              using (CUserInfo uRecipient = new CUserInfo(i.Current)) 
                if (uRecipient.ID > 0)
                  ret = SubmitObject(lbxutl32.MSO.Exchange.OXTASKREQUEST.PrepareTaskRequest(Subject, Body, DueDateUTC, guid, uSender.Name, uRecipient.Name, uRecipient.Email, false), true, tags);
        }
      }

      veltatra.MAPI.MAPISUPPORT.Session.Support.WorkOnline(false);

      return ret;
    }

    /// <summary>
    /// A null obj returns 0. Otherwise tags are linked only when the list is non-empty, AppID is
    /// taken before submission, and SubmitMessage runs only when fSend is set.
    /// </summary>
    public static System.Int64 SubmitObject(veltatra.MAPI.IMAPIOBJECT obj, System.Boolean fSend, System.Collections.Generic.List<System.Int64> tags) {
      System.Int64 id = 0;

      if (null != obj)
        using (MAPIOBJECT mio = new veltatra.MAPI.MAPIOBJECT(obj, false)) {
          using (CMessage message = new CMessage(mio, false, true))
            using (CMessageInfo messageInfo = new CMessageInfo(message)) {
              if (tags != null && tags.Count > 0)
                lbxutl32.Db.LinkDb.Link(message, tags, 1, false);

              id = messageInfo.AppID;

              if (fSend)
                veltatra.MAPI.MAPISUPPORT.Session.Support.SubmitMessage(obj, 1);
            }
        }

      return id;
    }
    public static System.Boolean ShowItem(System.Int64 ObjectId, System.Int64 Id) {
      // Recipients go to ShowContact, which returns false.
      if (lbxutl32.Db.sysinfo.GetObjType(ObjectId) == objtype.recipient)
       return ShowContact(Id);
      else {
        // Other items are resolved by system id and shown non-modally. The result is true only
        // when ShowMessageNonModal returns 0, and the object is disposed in the finally block
        // either way.
        MAPIOBJECT obj = SysId2MAPIOBJECT(ObjectId, Id);

        try {
          if (null != obj)
            return 0 == MAPISUPPORT.Session.Support.ShowMessageNonModal(obj.INTERFACE);
        }
        finally {
          if (obj != null) obj.Dispose();
        }
        
        return false;
      }


    }
    public static System.Boolean ShowContact(System.Int64 Id) {
      return false;
    }

    /// <summary>
    /// Resolves a single named property from the property-set bytes in clsid and the name or id in
    /// iid, with the create flag set. It then replaces the type part of the returned tag with T and
    /// sets value. The result is false for a null object or interface, a failed lookup, or anything
    /// other than exactly one id.
    /// </summary>
    public static System.Boolean SetPropEx(MAPIOBJECT obj, System.Byte[] clsid, System.Object iid, veltatra.MAPI.PT T, System.Object value) {
      bool ret = false;
      uint[] pid;

      if (null == obj || null == obj.INTERFACE)
        return false;
      if (veltatra.CCOM.SUCCEEDED(obj.INTERFACE.GetIDsFromNames(1, new object[] { new object[] { clsid }, new object[] { iid } }, true, out pid))) {
        if (pid != null && pid.Length == 1) {
          pid[0] = veltatra.MAPI.PSETID.CHANGE_PROP_TYPE(pid[0], T);
          ret = veltatra.CCOM.SUCCEEDED(obj.INTERFACE.SetProps(pid, new object[] { value }));
        }
      }
     
      return ret;
    }

    /// <summary>
    /// Checks the AppCompatFlags Layers key under both the native and the Wow6432Node paths of the
    /// chosen hive. For value names containing any of the four executable names, it removes every
    /// space-separated token that contains RUNASADMIN. For example, "~ RUNASADMIN HIGHDPIAWARE"
    /// becomes "~ HIGHDPIAWARE".
    /// </summary>
    public static void RegisterUIEx(System.Boolean fLocal) {
      string[] prgs = new string[] { "OUTLOOK.EXE", "WINWORD.EXE", "POWERPNT.EXE", "EXCEL.EXE" };

      try {
        foreach (string NodePath in new string[] { @"SOFTWARE\", @"SOFTWARE\Wow6432Node\" })
          using (Microsoft.Win32.RegistryKey registry = fLocal ? Microsoft.Win32.Registry.LocalMachine : Microsoft.Win32.Registry.CurrentUser) {
            if (null != registry) using (Microsoft.Win32.RegistryKey reg = registry.OpenSubKey(System.String.Format(@"{0}Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers", NodePath), true)) {
              if (null != reg) {
                foreach (string name in reg.GetValueNames()) {
                  System.String vName = System.Convert.ToString(name);
                  foreach (System.String prg in prgs)
                    if (vName.IndexOf(prg, System.StringComparison.InvariantCultureIgnoreCase) >= 0) {
                      bool exists = false;
                      System.Collections.Generic.List<System.String> values = new System.Collections.Generic.List<System.String>();
                      // Empty tokens produced by repeated spaces are kept, so the joined value
                      // keeps their spacing.
                      foreach (System.String value in System.Convert.ToString(reg.GetValue(vName)).Split(new char[] { ' ' })) {
                        System.String vValue = System.Convert.ToString(value);
                        if (!System.String.IsNullOrEmpty(vValue) && vValue.IndexOf("RUNASADMIN", System.StringComparison.InvariantCultureIgnoreCase) >= 0)
                          exists = true;
                        else
                          values.Add(vValue.Trim());
                      }

                      // A value is rewritten only when a RUNASADMIN token was found, so values
                      // without one are left untouched.
                      if (exists)
                        reg.SetValue(vName, System.String.Join(" ", values.ToArray()));
                    }
                }
              }
            }
          }
      }
      catch (System.Exception ex) {
        // Any failure, such as lacking write access to the hive, stops the scan, and only the
        // message reaches debug output.
        System.Diagnostics.Debug.WriteLine(ex.Message);
      }
    }
    public static void RegisterUIEx() {
      // Registers the IDS_IPM_TAG message class with the executing assembly and the two tag icon
      // resources.
      veltatra.MAPI.MAPIRESEXUTIL.Register(System.Reflection.Assembly.GetExecutingAssembly(),
        lbxutl32.Properties.Resources.IDS_IPM_TAG,
        new System.String[] { lbxutl32.Properties.Resources.IDI_TAGS, lbxutl32.Properties.Resources.IDI_TAGL });
    }
    public static void RegisterUIEx(CMessage e) {

      using (CMessageInfo mi = new CMessageInfo(e))
      using (lbxutl32.Db.MsoItemInfo mMso = new lbxutl32.Db.MsoItemInfo(mi.ID)) {
        // Only savable messages that are not junk or deleted, are not in a user-defined parent
        // folder, and have IDS_IPM_NOTE as their current or original class are changed. Because
        // the original class is checked too, an item set to the tag class earlier still qualifies
        // and can revert.
        if (e.CanSaveData && !e.IsJunkOrDeleted && !e.Parent.IsUserDefined)
          if (e.PR_MessageClass == lbxutl32.Properties.Resources.IDS_IPM_NOTE || e.PR_OriginalMessageClass == lbxutl32.Properties.Resources.IDS_IPM_NOTE) {
            bool ct = lbxutl32.Db.SyncUtil.IsCategorized(mMso.piidID);

            // A categorized item becomes IDS_IPM_TAG, keeps IDS_IPM_NOTE as its original class and
            // gets icon -1. An uncategorized item goes back to IDS_IPM_NOTE with an empty original
            // class. Nothing is saved here.
            e.PR_MessageClass           = ct ? lbxutl32.Properties.Resources.IDS_IPM_TAG : lbxutl32.Properties.Resources.IDS_IPM_NOTE;
            e.PR_OriginalMessageClass   = ct ? lbxutl32.Properties.Resources.IDS_IPM_NOTE : System.String.Empty;
            // An uncategorized item uses the stored piidIco, and a stored 0 becomes -1.
            e.PR_IconIndex              = ct ? -1 : ((mMso.piidIco != 0) ? mMso.piidIco : -1);
          }
      }
    }
  
  }
}
