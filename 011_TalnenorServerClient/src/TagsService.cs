/*
 * Mirrors local tag records to a remote tags web service through one shared instance. Each public
 * operation first checks Enabled, maps local ids to server ids through DataHelper sync info, and
 * builds an Args object. It sends that object through a typed GetResponse overload, which gets the
 * client via AssertIsServiceAvailable and turns any exception into OnError plus a default result.
 * On success the local row's sync info is updated. Relations and members travel as XML strings
 * from GetRelations and GetMembers. IsLocalSynchronized reads the local tags, links, contentitems
 * and documents tables to decide whether HasTagChanged needs to ask the server at all.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using Errors = Diagnostic.Errors;
using System.Reflection;
using System.Xml;


namespace Talnenor.Server.Client
{
  sealed class TagsService : GardaRia.Web.Services.BaseService<GardaRia.Web.Services.Client.TagsWebService.TagsService>, ITagsService
  {
    /// <summary>
    /// Single shared instance; the constructor is private, so all callers go through this field.
    /// </summary>
    public static readonly TagsService Instance = new TagsService();
    /// <summary>
    /// Enabled returns the negation of this flag as its last check, so setting the neutralizer flag
    /// turns every public operation into a no-op.
    /// </summary>
    protected override bool Suspend { get { return ServicesNeutralizer.SuspendTagsService; } }

    /// <summary>
    /// Exceptions from aborting the client are swallowed, so Abort never throws.
    /// </summary>
    public override void Abort()
    {
      try
      { if (Service != null) Service.Abort(); }
      catch
      { }
    }
    /// <summary>
    /// Services.Init runs before the factory is asked for a client, each time a client is created.
    /// </summary>
    protected override GardaRia.Web.Services.Client.TagsWebService.TagsService CreateService()
    {
      Services.Init();
      return GardaRia.Web.Services.Client.ServiceFactory.Instance.CreateTagsService();
    }

    private TagsService()
    { }

    /// <summary>
    /// Close is called before Dispose, and any failure in either is ignored; base.Dispose still
    /// runs from the finally block.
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
      { }
      finally
      { base.Dispose(); }
    }


    /// <summary>
    /// Returns whatever int the remote IsAvailable call returns for the given Echo value.
    /// </summary>
    protected override int InvokeIsAvailableMethod(GardaRia.Web.Services.Client.TagsWebService.TagsService Service, int Echo)
    {
      if (Service == null) { throw new ArgumentNullException("Service"); }

      return Service.IsAvailable(Echo);
    }



    /// <summary>
    /// These three values are read from General on every access, so each request carries the
    /// current version, client and user.
    /// </summary>
    protected override int Version { get { return Talnenor.Server.API.General.Version; } }
    private string ClientUID { get { return Talnenor.Server.API.General.Client; } }
    private string User { get { return Talnenor.Server.API.General.User; } }

    /// <summary>
    /// Sends an add request and returns the server's long value, or 0 when the service is
    /// unavailable, the base GetResponse reports failure, or anything throws.
    /// </summary>
    private long GetResponse(GardaRia.Web.Services.Client.TagsWebService.AddTagArgsEx e)
    {
      long ret = 0;

      // The null check sits outside the try, so a null argument reaches the caller instead of
      // being reported through OnError.
      if (e == null) { throw new ArgumentNullException("e"); }

      try
      {
        GardaRia.Web.Services.Response<long> r;

        // The lambda captures the client obtained from AssertIsServiceAvailable, and the base
        // GetResponse only reaches the wrapper through it.
        if (AssertIsServiceAvailable(out var Service))
          if (GetResponse(e, E => TagsServiceWrapper.GetResponse(Service, E), out r))
            ret = r.Value;
      }
      catch (Exception x)
      {
        ret = 0;
        OnError(x);
      }

      return ret;
    }

    /// <summary>
    /// Same pattern as the add overload, for updates; false means unavailable, rejected, or an
    /// exception routed to OnError.
    /// </summary>
    private bool GetResponse(GardaRia.Web.Services.Client.TagsWebService.UpdateTagArgsEx e)
    {
      bool ret = false;

      if (e == null) { throw new ArgumentNullException("e"); }

      try
      {
        GardaRia.Web.Services.Response<bool> r;

        if (AssertIsServiceAvailable(out var Service))
          if (GetResponse(e, E => TagsServiceWrapper.GetResponse(Service, E), out r))
            ret = r.Value;
      }
      catch (Exception x)
      {
        ret = false;
        OnError(x);
      }

      return ret;
    }

    /// <summary>
    /// Same pattern for deletes; DeleteTag removes the local row only when this returns true.
    /// </summary>
    private bool GetResponse(GardaRia.Web.Services.Client.TagsWebService.DeleteTagArgsEx e)
    {
      bool ret = false;

      if (e == null) { throw new ArgumentNullException("e"); }

      try
      {
        GardaRia.Web.Services.Response<bool> r;

        if (AssertIsServiceAvailable(out var Service))
          if (GetResponse(e, E => TagsServiceWrapper.GetResponse(Service, E), out r))
            ret = r.Value;
      }
      catch (Exception x)
      {
        ret = false;
        OnError(x);
      }

      return ret;
    }

    /// <summary>
    /// Same pattern for change checks; failure reads as "not changed" because the result defaults
    /// to false.
    /// </summary>
    private bool GetResponse(GardaRia.Web.Services.Client.TagsWebService.HasTagChangedArgsEx e)
    {
      bool ret = false;

      if (e == null) { throw new ArgumentNullException("e"); }

      try
      {
        GardaRia.Web.Services.Response<bool> r;

        if (AssertIsServiceAvailable(out var Service))
          if (GetResponse(e, E => TagsServiceWrapper.GetResponse(Service, E), out r))
            ret = r.Value;
      }
      catch (Exception x)
      {
        ret = false;
        OnError(x);
      }

      return ret;
    }

    /// <summary>
    /// Checks run in a fixed order: positive Version, non-empty ClientUID, a User that passes
    /// IsEmail, then not suspended. The first failing check writes its Debug line and returns
    /// false.
    /// </summary>
    public bool Enabled
    {
      get
      {
        if (Version <= 0) { Debug.WriteLine("UNDEFINED VERSION", "TAGS SERVICE IS DISABLED"); return false; }
        if (string.IsNullOrEmpty(ClientUID)) { Debug.WriteLine("UNDEFINED CLIENTUID", "TAGS SERVICE IS DISABLED"); return false; }
        if (!Talnenor.Server.API.Validations.IsEmail(User)) { Debug.WriteLine("UNDEFINED USER", "TAGS SERVICE IS DISABLED"); return false; }
        return !Suspend;
      }
    }
    /// <summary>
    /// Returns the server id of the new tag, the existing server id if the tag is already synched,
    /// or 0 when disabled or when validation or the parent lookup stops it. Invalid arguments throw
    /// rather than return 0.
    /// </summary>
    public long AddTag(long ID, string Name, long CategoryID, string UID, string CommandKey, long Parent)
    {
      if (!Enabled) return 0;

      if (ID <= 0) { throw new ArgumentOutOfRangeException("ID"); }
      if (CategoryID <= 0) { throw new ArgumentOutOfRangeException("CategoryID"); }
      if (Talnenor.Server.API.SystemCategories.IsHidden(CategoryID, false)) { throw new ArgumentOutOfRangeException("CategoryID", CategoryID, "cannot add hidden category"); }

      if (string.IsNullOrEmpty(Name)) { throw new ArgumentNullException("Name"); }
      // UID may be empty except for shadow categories.
      if (string.IsNullOrEmpty(UID) && Talnenor.Server.API.SystemCategories.IsShadow(CategoryID)) { throw new ArgumentNullException("UID"); }


      // Validate with "IMP_Tags" returning false stops the add with 0 before anything is sent.
      if (!Helpers.DataHelper.Validate("IMP_Tags", ID, true)) return 0;


      long CategoryID_ = 0;
      // A positive sync value means the tag already exists on the server, so that id is returned
      // and no second add is sent.
      long SynchID = Helpers.DataHelper.GetSynchInfo("tags", ID);
      if (SynchID > 0) return SynchID;

      // A missing or self-referencing parent means no parent. Otherwise the parent must already
      // have a server id. For example, Parent 9 with no sync info returns 0 and sends nothing.
      if (Parent <= 0 || Parent == ID) CategoryID_ = 0;
      else
      {
        CategoryID_ = Helpers.DataHelper.GetSynchInfo("tags", Parent);
        if (CategoryID_ <= 0) return 0;
      }

      string CategoryName = "";
      long TypeSynchID;
      // System-defined categories are sent unchanged with an empty name. Other categories are
      // replaced by their synched type id when one exists.
      if (!Talnenor.Server.API.SystemCategories.IsDefined(CategoryID))
      {
        if ((TypeSynchID = Helpers.DataHelper.GetSynchInfo("tagstypes", CategoryID)) > 0)
          CategoryID = TypeSynchID;
        else
        {
          // An unsynched custom category keeps its local id, and its local name is sent with it. A
          // deleted or missing type throws "undefined category".
          CategoryName = Helpers.SqlHelper.ExecuteScalar<string>(
            @"SELECT [name] FROM [tagstypes]" +
            @" WHERE [id] = '" + CategoryID + @"'" +
            @" AND ([deleted] IS NULL OR [deleted] = 0) LIMIT 1", true);
          if (string.IsNullOrEmpty(CategoryName)) { throw new ArgumentOutOfRangeException("CategoryID", CategoryID, "undefined category"); }
        }
      }



      GardaRia.Web.Services.Client.TagsWebService.AddTagArgsEx e = new GardaRia.Web.Services.Client.TagsWebService.AddTagArgsEx()
      {
        CategoryID = CategoryID,
        CategoryName = CategoryName,
        ClientUID = ClientUID,
        ID = ID,
        Name = Name,
        User = User,
        Version = Version,
        UID = UID,
        ParentID = CategoryID_,
        CommandKey = CommandKey,
      };

      // Only a positive server id is stored against the local row.
      long SynchID_ = GetResponse(e);
      if (SynchID_ > 0) SetSynched(ID, SynchID_);
      return SynchID_;
    }
    /// <summary>
    /// Reads parents, children, workspace settings and members from the local database, then sends
    /// a full update. Any exception goes to Errors.OnError and the result is false.
    /// </summary>
    private bool UpdateTag(long ID, string Name, long? SynchID, string CommandKey, long Parent)
    {
      bool r = false;

      try
      {
        // The false/true argument selects live versus deleted relations; both sets are passed on
        // so the server receives removals too.
        long[] Parents = Helpers.DataHelper.GetTagParents(ID, false);
        long[] Children = Helpers.DataHelper.GetTagChildren(ID, false);

        long[] deletedParents = Helpers.DataHelper.GetTagParents(ID, true);
        long[] deletedChildren = Helpers.DataHelper.GetTagChildren(ID, true);

        string Stages;
        int? IsPublic = null;
        string Followers;
        long? WorkspaceSynchID;
        string ShadowRootUID;

        // A tag whose workspace cannot be loaded is not sent.
        if (!Helpers.DataHelper.LoadWorkspace(ID, out Stages, out IsPublic, out Followers, out WorkspaceSynchID, out ShadowRootUID)) return false;

        // A stored value "a,b" becomes ["a","b"]; null or empty gives an empty array, never null.
        string[] Stages_ = string.IsNullOrEmpty(Stages) ? new string[0] : Stages.Split(',');

        // Followers is converted to a set of ids; the tag counts as followed when that set holds
        // the local user's id.
        Talnenor.Server.API.OptionsSet<long> ws = (Talnenor.Server.API.OptionsSet<long>)Followers;
        bool Followed_ = ws != null && ws.Contains(General.LocalUserID);

        // Server id choice: the given SynchID if positive, else the workspace's stored SynchID if positive,
        // else the local ID itself.
        SynchID = SynchID.HasValue && SynchID.Value > 0 ? SynchID : (WorkspaceSynchID.HasValue && WorkspaceSynchID.Value > 0 ? WorkspaceSynchID : ID);

        long[] Members, deletedMembers;
        GetTagMembers(ID, out Members, out deletedMembers);

        // The chosen server id is passed as the ID of the full update, which looks up its own sync
        // info from that value.
        if (UpdateTag(SynchID.Value, Name, IsPublic, Members, deletedMembers, Followed_, Stages_, Parents, deletedParents, Children, deletedChildren,
          CommandKey, Parent, ShadowRootUID))
        {
          // After a successful update, a chosen id that differs from the local id is recorded as
          // the local row's sync info.
          if (SynchID.Value != ID) Helpers.DataHelper.SetSynchInfo("tags", ID, SynchID.Value);
          r = true;
        }
      }
      catch (Exception x) { Errors.OnError(this, x); }

      return r;
    }
    /// <summary>
    /// Sends the full update for a tag that already has a server id. Returns false when disabled,
    /// unsynched, when the parent cannot be mapped, or when the server call fails.
    /// </summary>
    private bool UpdateTag(long ID, string Name, int? IsPublic, long[] Members, long[] deletedMembers, bool? Followed,
      string[] Stages, long[] Parents, long[] deletedParents, long[] Children, long[] deletedChildren, string CommandKey,
      long Parent, string ShadowRootUID)
    {
      Debug.WriteLine("UpdateTag for:" + Name);

      if (!Enabled) return false;

      if (ID <= 0) { throw new ArgumentOutOfRangeException("ID"); }

      long Parent_ = 0;

      long SynchID = Helpers.DataHelper.GetSynchInfo("tags", ID);
      if (SynchID <= 0) return false;

      // IsPublic is sent only for values 0 to 2; for example, 5 or -1 becomes null.
      if (IsPublic.HasValue && (IsPublic.Value < 0 || IsPublic.Value > 2)) IsPublic = null;

      // No parent is sent when the parent is missing, is the tag itself, or equals its server id.
      // A mapped parent that is unsynched or resolves to this tag's own server id aborts the
      // update.
      if (Parent <= 0 || Parent == ID || Parent == SynchID) Parent_ = 0;
      else
      {
        Parent_ = Helpers.DataHelper.GetSynchInfo("tags", Parent);
        if (Parent_ <= 0 || Parent_ == SynchID) return false;
      }


      // Null Stages and ShadowRootUID become an empty array and an empty string, while null
      // relation and member arrays still produce XML with empty groups.
      GardaRia.Web.Services.Client.TagsWebService.UpdateTagArgsEx e = new GardaRia.Web.Services.Client.TagsWebService.UpdateTagArgsEx()
      {
        ClientUID = ClientUID,
        ID = SynchID,
        Name = Name,
        User = User,
        Version = Version,
        Stages = Stages ?? new string[0],
        IsPublic = IsPublic,
        Followed = Followed,
        Relations = GetRelations(Parents, deletedParents, Children, deletedChildren),
        Members = GetMembers(Members, deletedMembers),
        CommandKey = CommandKey,
        ParentID = Parent_,
        RootShadowUID = ShadowRootUID ?? "",
      };

      bool r = GetResponse(e);

      // Marks the row synched after a successful update; null keeps the stored server id.
      if (r) SetSynched(ID, null);

      return r;
    }
    /// <summary>
    /// Only rows already flagged deleted locally and holding a positive server id are sent. The
    /// local row is removed only after the server confirms, so a failed call leaves it for a later
    /// retry.
    /// </summary>
    public bool DeleteTag(long ID, string CommandKey)
    {
      if (!Enabled) return false;

      if (ID <= 0) { throw new ArgumentOutOfRangeException("ID"); }

      // A tag that is not marked deleted locally returns false without contacting the server.
      if (!Helpers.DataHelper.IsDeleted("tags", ID)) return false;
      long SynchID = Helpers.DataHelper.GetSynchInfo("tags", ID, null, true);
      if (SynchID <= 0) return false;

      GardaRia.Web.Services.Client.TagsWebService.DeleteTagArgsEx e = new GardaRia.Web.Services.Client.TagsWebService.DeleteTagArgsEx()
      {
        ClientUID = ClientUID,
        ID = SynchID,
        User = User,
        Version = Version,
        CommandKey = CommandKey,
      };

      if (!GetResponse(e)) return false;
      

      // The local row is removed outright once the server has accepted the delete.
      using (DbCommand cm = Helpers.SqlHelper.CreateCommand("DELETE FROM tags WHERE ID = " + ID))
      {
        Helpers.SqlHelper.ExecuteNonQuery(cm);
      }
      return true;
    }
    /// <summary>
    /// A null SynchID is passed through unchanged to SetSynchInfo.
    /// </summary>
    private void SetSynched(long ID, long? SynchID)
    {
      Talnenor.Server.Client.Helpers.DataHelper.SetSynchInfo("tags", ID, SynchID);
    }
    /// <summary>
    /// Explicit-argument update: Name is required and members are always read from local links
    /// rather than passed in.
    /// </summary>
    bool ITagsService.UpdateTag(long ID, string Name, int IsPublic, bool Followed, string[] Stages, long[] Parents, long[] deletedParents, long[] Children,
      long[] deletedChildren, string CommandKey, long Parent, string ShadowRootUID)
    {
      if (string.IsNullOrEmpty(Name)) { throw new ArgumentNullException("Name"); }

      GetTagMembers(ID, out var Members, out var deletedMembers);
      return UpdateTag(ID, Name, IsPublic, Members, deletedMembers, Followed, Stages, Parents, deletedParents, Children, deletedChildren,
        CommandKey, Parent, ShadowRootUID);
    }
    /// <summary>
    /// Sends only a membership change: Name, Followed, stages and relations are null, and IsPublic
    /// is fixed at 2. The null relation arrays yield empty Parents and Children groups.
    /// </summary>
    bool ITagsService.UpdateTagMembers(long ID, string CommandKey)
    {
      int IsPublic = 2;

      GetTagMembers(ID, out var Members, out var deletedMembers);

      return UpdateTag(ID, null, IsPublic, Members, deletedMembers, null, null, null, null, null, null, CommandKey, 0, null);
    }
    /// <summary>
    /// Splits people linked to this tag by not-yet-synched links into live and deleted members,
    /// sorted and without repeats. The outputs start as null and stay null if the query throws,
    /// because errors are only reported.
    /// </summary>
    public void GetTagMembers(long ID, out long[] items, out long[] deletedItems)
    {
      items = null;
      deletedItems = null;
      if (ID <= 0) { throw new ArgumentOutOfRangeException("ID"); }

      try
      {
        List<long> items_ = new List<long>();
        List<long> deletedItems_ = new List<long>();

        // Only links whose synched flag is null or 0 are read, so already-synched memberships are
        // not resent.
        using (DbCommand cm = Helpers.SqlHelper.CreateCommand(
          @"SELECT [people].[id], [links].[deleted] FROM [links] INNER JOIN [people]" +
          @" ON [links].[from_item_id] = [people].[id] WHERE ([links].[synched] IS NULL OR [links].[synched] = 0)" +
          @" AND [links].[to_item_id] = " + ID))
        {
          using (DbDataReader dr = Helpers.SqlHelper.ExecuteReader(cm))
          {
            if (dr != null)
            {
              // Column ordinals are looked up once, on the first row that needs them, and reused
              // for later rows.
              int? fID = null, fSynchID = null;

              while (dr.Read())
              {
                if (!fID.HasValue) fID = dr.GetOrdinal("id");
                // Rows with a null or non-positive person id are skipped.
                if (dr.IsDBNull(fID.Value)) { continue; }
                long ID_ = dr.GetInt64(fID.Value);
                if (ID_ <= 0) { continue; }

                // A null deleted flag counts as live; only a true flag moves the id into the
                // deleted list.
                if (!fSynchID.HasValue) fSynchID = dr.GetOrdinal("deleted");
                (!dr.IsDBNull(fSynchID.Value) && dr.GetBoolean(fSynchID.Value) ? deletedItems_ : items_).Add(ID_);
              }
              Helpers.SqlHelper.Close(dr);
            }
          }
        }

        // Sorting and removing neighbours that repeat dedupes the list, for example [5,3,5]
        // becomes [3,5].
        if (items_.Count > 1)
        {
          items_.Sort();
          for (int i = 1; i < items_.Count; )
            if (items_[i] == items_[i - 1]) items_.RemoveAt(i); else i++;
        }
        // The live list is fixed here, so the deleted pass below can only shrink the deleted list,
        // never the live one.
        items = items_.ToArray();

        if (deletedItems_.Count > 0)
        {
          deletedItems_.Sort();
          // The deleted list is sorted, then each entry is dropped if it is also a live member
          // (binary search needs the live list sorted, which holds only when it has more than one
          // entry) or repeats the previous deleted entry. A single deleted entry is checked the
          // same way.
          for (int i = 0; i < deletedItems_.Count; )
            if (items_.BinarySearch(deletedItems_[i]) >= 0) deletedItems_.RemoveAt(i);
            else
              if (i > 0 && deletedItems_[i] == deletedItems_[i - 1]) deletedItems_.RemoveAt(i);
            else i++;
        }
        deletedItems = deletedItems_.ToArray();
      }
      catch (Exception x) { Errors.OnError(this, x); }
    }
    /// <summary>
    /// Adds one relation element whose ID attribute is the related tag's server id. Tags with no
    /// positive server id are silently left out.
    /// </summary>
    private static void LoadRelation(XmlNode Root, long ID, string Name, bool Deleted)
    {
      long SynchID = Helpers.DataHelper.GetSynchInfo("tags", ID);
      var doc_ = Root.OwnerDocument;
      if (SynchID <= 0 || doc_ == null) return;

      var relationElement = (XmlElement)Root.AppendChild(doc_.CreateElement(Name));
      if (relationElement.Attributes == null) return;

      relationElement.Attributes.Append(doc_.CreateAttribute("ID")).Value = SynchID.ToString();
      relationElement.Attributes.Append(doc_.CreateAttribute("Deleted")).Value = (Deleted ? "true" : "false");
    }

    /// <summary>
    /// Builds a Relations document with a Parents group and a Children group, holding live entries
    /// first and then deleted ones. Ids are filtered to positive values, sorted and deduped, so
    /// Parents [4,2,4,-1] emits Parent elements for 2 and 4 only.
    /// </summary>
    public static string GetRelations(long[] Parents, long[] deletedParents, long[] Children, long[] deletedChildren)
    {
      var doc_ = new XmlDocument();
      var Root = doc_.AppendChild(doc_.CreateNode(XmlNodeType.Element, "", "Relations", ""));

      var groupNode = Root.AppendChild(doc_.CreateNode(XmlNodeType.Element, "", "Parents", ""));
      // Parents and deletedParents are reassigned to their sorted, filtered copies, which the
      // child filters below binary-search.
      if (Parents != null && Parents.Length > 0)
      {
        Parents = Array.FindAll(Parents, P => P > 0);
        Array.Sort(Parents);
        for (int i = 0; i < Parents.Length; i++)
        {
          long ID = Parents[i];
          // After sorting, an id is emitted only if it is larger than its predecessor, which skips
          // repeats.
          if (i == 0 || ID > Parents[i - 1]) LoadRelation(groupNode, ID, "Parent", false);
        }
      }
      if (deletedParents != null && deletedParents.Length > 0)
      {
        deletedParents = Array.FindAll(deletedParents, P => P > 0);
        Array.Sort(deletedParents);
        for (int i = 0; i < deletedParents.Length; i++)
        {
          long ID = deletedParents[i];
          if (i == 0 || ID > deletedParents[i - 1]) LoadRelation(groupNode, ID, "Parent", true);
        }
      }

      groupNode = Root.AppendChild(doc_.CreateNode(XmlNodeType.Element, "", "Children", ""));
      if (Children != null && Children.Length > 0)
      {
        Children = Array.FindAll(Children, C => C > 0);

        // Any child that also appears as a live or deleted parent is dropped, so Parents [2] with
        // Children [2,6] emits only 6 as a child.
        if (Parents != null) Children = Array.FindAll(Children, C => C > 0 && Array.BinarySearch(Parents, C) < 0);
        if (deletedParents != null) Children = Array.FindAll(Children, C => C > 0 && Array.BinarySearch(deletedParents, C) < 0);

        Array.Sort(Children);
        for (int i = 0; i < Children.Length; i++)
        {
          long ID = Children[i];
          if (i == 0 || ID > Children[i - 1]) LoadRelation(groupNode, ID, "Child", false);
        }
      }
      if (deletedChildren != null && deletedChildren.Length > 0)
      {
        deletedChildren = Array.FindAll(deletedChildren, C => C > 0);
        if (Parents != null) deletedChildren = Array.FindAll(deletedChildren, C => C > 0 && Array.BinarySearch(Parents, C) < 0);
        if (deletedParents != null) deletedChildren = Array.FindAll(deletedChildren, C => C > 0 && Array.BinarySearch(deletedParents, C) < 0);

        Array.Sort(deletedChildren);
        for (int i = 0; i < deletedChildren.Length; i++)
        {
          long ID = deletedChildren[i];
          if (i == 0 || ID > deletedChildren[i - 1]) LoadRelation(groupNode, ID, "Child", true);
        }
      }


      // The result is the serialized XML string, never null; empty input gives empty Parents and
      // Children elements.
      return doc_.OuterXml;
    }
    /// <summary>
    /// Passes a null SynchID, so the server id comes from the workspace or falls back to the local
    /// id.
    /// </summary>
    bool ITagsService.UpdateTag(long ID, string Name, string CommandKey, long Parent)
    {
      return UpdateTag(ID, Name, null, CommandKey, Parent);
    }
    /// <summary>
    /// Returns null when the tag should not be checked (no object, deleted, or a link with no
    /// usable other end) and false when anything local is still unsynched. True means the tag and
    /// everything tied to it are synched. SynchID is set only if the synchid column was reached.
    /// </summary>
    private bool? IsLocalSynchronized(long ID, out DateTime? LastUsed, out long? SynchID)
    {
      bool? ret = null;

      if (ID <= 0) { throw new ArgumentOutOfRangeException("ID"); }


      bool Enough = false;

      LastUsed = null;
      SynchID = null;

      // Column order matters: lastused comes before synchdate, so the date comparison below
      // already has LastUsed.
      using (DbCommand cm = Helpers.SqlHelper.CreateCommand(
          @"SELECT lastused,deleted,objectid, synched," +
          @"  synchid, synchdate FROM [tags] WHERE id = " + ID + " LIMIT 1"))
      {
        using (DbDataReader dr = Helpers.SqlHelper.ExecuteReader(cm))
        {
          if (dr != null && dr.Read())
            for (int q = 0; q < dr.FieldCount; q++)
            {
              // The scan stops at the first decisive column, so later columns, including synchid,
              // may be left unread.
              if (Enough || ret.HasValue) break;

              // Any null column in the tag row marks it unsynchronized.
              if (dr.IsDBNull(q)) { ret = false; continue; }

              string fName = dr.GetName(q).ToLower();

              switch (fName)
              {
                case "objectid": { if (dr.GetInt64(q) <= 0) Enough = true; break; }
                case "synched": { if (!dr.GetBoolean(q)) ret = false; break; }
                case "deleted": { if (dr.GetBoolean(q)) Enough = true; break; }
                case "synchid": { SynchID = dr.GetInt64(q); if (!(SynchID > 0)) ret = false; break; }
                case "lastused": { LastUsed = dr.GetDateTime(q); break; }
                // Compares synchdate against lastused by year, month, day and hour, stopping at
                // the first larger part. For example, on the same day a tag used at 14:50 and
                // synched at 14:10 counts as synched, while one synched at 13:59 does not. Minutes
                // are ignored.
                case "synchdate":
                  {
                    if (LastUsed.HasValue)
                    {
                      var SynchDate = dr.GetDateTime(q);
                      if (SynchDate.Year < LastUsed.Value.Year) ret = false;
                      else if (SynchDate.Year > LastUsed.Value.Year) break;

                      if (SynchDate.Month < LastUsed.Value.Month) ret = false;
                      else if (SynchDate.Month > LastUsed.Value.Month) break;

                      if (SynchDate.Day < LastUsed.Value.Day) ret = false;
                      else if (SynchDate.Day > LastUsed.Value.Day) break;

                      if (SynchDate.Hour < LastUsed.Value.Hour) ret = false;
                    }
                    break;
                  }
              }
            }
          Helpers.SqlHelper.Close(dr);
        }
      }
      // Here Enough is checked before false; after the links scan the order is reversed.
      if (Enough) return null; if (ret.HasValue && !ret.Value) return false;

      List<long> SynchIDs = new List<long>();

      // Collects the other endpoint of every link touching this tag, returning false on an
      // unsynched or incomplete link.
      using (DbCommand cm = Helpers.SqlHelper.CreateCommand(
          @"SELECT synched,from_item_id, to_item_id FROM Links WHERE" +
          @" (from_item_id = " + ID + @") OR (to_item_id = " + ID + ")"))
      {
        using (DbDataReader dr = Helpers.SqlHelper.ExecuteReader(cm))
        {
          if (dr != null)
            while (dr.Read())
            {
              long? SynchID_ = null;

              for (int q = 0; q < dr.FieldCount; q++)
              {
                if (Enough || ret.HasValue) break;

                if (dr.IsDBNull(q)) { ret = false; continue; }

                string fName = dr.GetName(q).ToLower();

                switch (fName)
                {
                  // A non-positive endpoint sets Enough, and continue moves straight on to the
                  // next column.
                  case "to_item_id":
                  case "from_item_id":
                    {
                      long ID_ = dr.GetInt64(q);
                      if (!(ID_ > 0)) { Enough = true; continue; }
                      if (ID_ != ID) SynchID_ = ID_;
                      break;
                    }
                  case "synched":
                    {
                      if (!dr.GetBoolean(q)) ret = false;
                      break;
                    }
                }
              }

              // A row without another endpoint, including a self-link or a row cut short by an
              // earlier decision, sets Enough.
              if (!SynchID_.HasValue || !(SynchID_.Value > 0)) Enough = true; else SynchIDs.Add(SynchID_.Value);
            }
          Helpers.SqlHelper.Close(dr);
        }
      }
      // An unsynched link wins over Enough at this point, so the result is false rather than null.
      if (ret.HasValue && !ret.Value) return false; if (Enough) return null;

      using (DbCommand cm = Helpers.SqlHelper.CreateCommand(
        @"SELECT id FROM contentitems WHERE (todoworkspace = " + ID + @" OR shadowof = " + ID + @" OR requestworkspace = " + ID + @")" +
        @" AND (synched IS NULL OR synched = 0 OR synchid IS NULL OR NOT (synchid > 0)) LIMIT 1"))
      {
        long SynchID_ = Helpers.SqlHelper.ExecuteScalar<long>(cm, true);
        if (SynchID_ > 0) return false;
      }
      // The same check for documents that are shadows of this tag.
      using (DbCommand cm = Helpers.SqlHelper.CreateCommand(
        @"SELECT id FROM documents WHERE shadowof =  " + ID +
        @" AND (synched IS NULL OR synched = 0 OR synchid IS NULL OR NOT (synchid > 0)) LIMIT 1"))
      {
        long SynchID_ = Helpers.SqlHelper.ExecuteScalar<long>(cm, true);
        if (SynchID_ > 0) return false;
      }

      // The linked ids are deduped, then matched against every unsynched content item and document
      // id; any match means a linked item is still pending.
      if (SynchIDs.Count > 0)
      {
        if (SynchIDs.Count > 1)
        {
          SynchIDs.Sort();
          for (int i = 1; i < SynchIDs.Count; ) if (SynchIDs[i] == SynchIDs[i - 1]) SynchIDs.RemoveAt(i); else i++;
        }

        using (DbCommand cm = Helpers.SqlHelper.CreateCommand(
            @"SELECT id FROM contentitems WHERE (synched IS NULL OR synched = 0 OR synchid IS NULL OR" +
            @" NOT (synchid > 0))"))
        {
          long[] SynchIDs_ = Helpers.SqlHelper.Read<long>(cm);
          if (SynchIDs_ != null && SynchIDs_.Length > 0)
          {
            int i_ = 0, j_ = 0;
            // Walks both lists together, advancing the side with the smaller value, and returns
            // false on the first shared id.
            while (i_ < SynchIDs.Count && j_ < SynchIDs_.Length)
            {
              if (SynchIDs[i_] == SynchIDs_[j_]) return false;
              else if (SynchIDs[i_] < SynchIDs_[j_]) i_++; else j_++;
            }
          }
        }

        using (DbCommand cm = Helpers.SqlHelper.CreateCommand(
          @"SELECT id FROM documents WHERE (synched IS NULL OR synched = 0 OR synchid IS NULL OR" +
          @" NOT (synchid > 0))"))
        {
          long[] SynchIDs_ = Helpers.SqlHelper.Read<long>(cm);
          if (SynchIDs_ != null && SynchIDs_.Length > 0)
          {
            int i_ = 0, j_ = 0;
            while (i_ < SynchIDs.Count && j_ < SynchIDs_.Length)
            {
              if (SynchIDs[i_] == SynchIDs_[j_]) return false;
              else if (SynchIDs[i_] < SynchIDs_[j_]) i_++; else j_++;
            }
          }
        }
      }

      return true;
    }
    /// <summary>
    /// Returns false when disabled or when there is nothing to check. It returns true without
    /// asking the server when local data is unsynched or there is no server id, and otherwise asks
    /// the server.
    /// </summary>
    public bool HasTagChanged(long ID)
    {
      if (!Enabled) return false;

      if (ID <= 0) { throw new ArgumentOutOfRangeException("ID"); }

      DateTime? LastUsed;
      long? SynchID;
      bool? ret = IsLocalSynchronized(ID, out LastUsed, out SynchID);
      if (!ret.HasValue) return false; if (!ret.Value || !SynchID.HasValue || !(SynchID.Value > 0)) return true;

      // LastUsed is shifted by General.TimeZone hours; a missing value, or one before year 2000,
      // is replaced by the fixed value written in this line.
      LastUsed = LastUsed.HasValue && LastUsed.Value.Year >= 2000 ? LastUsed.Value.AddHours(Talnenor.Server.API.General.TimeZone) : new DateTime(2000, 1, 1);

      return HasTagChanged(SynchID.Value, LastUsed.Value);
    }
    /// <summary>
    /// Asks the server whether the tag with this server id changed since LastUsed; failures read as
    /// false.
    /// </summary>
    private bool HasTagChanged(long SynchID, DateTime LastUsed)
    {
      if (SynchID <= 0) { throw new ArgumentOutOfRangeException("SynchID"); }
      GardaRia.Web.Services.Client.TagsWebService.HasTagChangedArgsEx e =
        new GardaRia.Web.Services.Client.TagsWebService.HasTagChangedArgsEx()
        {
          ClientUID = ClientUID,
          ID = SynchID,
          User = User,
          LastUsed = LastUsed,
          Version = Version,
        };

      return GetResponse(e);
    }

    /// <summary>
    /// Returns null for a non-positive id or when the Exchange call throws, the exception going to
    /// OnError.
    /// </summary>
    public bool? CanView(long ID)
    {
      bool? ret = null;

      if (ID <= 0) { return null; }
      try { ret = ((TalnenorService)Services.Instance.Exchange).CanView(General.LocalUser, "IMP_Tags", ID); }
      catch (Exception x) { OnError(x); }

      return ret;
    }

    /// <summary>
    /// Builds a Members document with live members first and then deleted ones, filtered to
    /// positive ids, sorted and deduped. Unlike GetRelations, the two lists are not checked against
    /// each other here.
    /// </summary>
    private string GetMembers(long[] Members, long[] deletedMembers)
    {
      var doc_ = new XmlDocument();
      var Root = doc_.AppendChild(doc_.CreateNode(XmlNodeType.Element, "", "Members", ""));

      if (Members != null && Members.Length > 0)
      {
        Members = Array.FindAll(Members, P => P > 0);
        Array.Sort(Members);
        for (int i = 0; i < Members.Length; i++)
        {
          long ID = Members[i];
          if (i == 0 || ID > Members[i - 1]) LoadMember(Root, ID, "Member", false);
        }
      }
      if (deletedMembers != null && deletedMembers.Length > 0)
      {
        deletedMembers = Array.FindAll(deletedMembers, P => P > 0);
        Array.Sort(deletedMembers);
        for (int i = 0; i < deletedMembers.Length; i++)
        {
          long ID = deletedMembers[i];
          if (i == 0 || ID > deletedMembers[i - 1]) LoadMember(Root, ID, "Member", true);
        }
      }
      return doc_.OuterXml;
    }
    /// <summary>
    /// Adds one member element carrying the person's server id and email. If no server id exists,
    /// AddUsers is called with an empty array and the lookup is repeated once.
    /// </summary>
    private void LoadMember(XmlNode Root, long ID, string Name, bool Deleted)
    {
      long SynchID = Helpers.DataHelper.GetSynchInfo("people", ID);
      var doc_ = Root.OwnerDocument;
      if (SynchID <= 0)
      {
        Services.ClientExchange.AddUsers(new long[] { });
        SynchID = Helpers.DataHelper.GetSynchInfo("people", ID);
      }
      // People still without a server id are left out of the document.
      if (SynchID <= 0 || doc_ == null) return;
      // The email is taken from a non-deleted people row matching either the local id or the
      // server id. An empty result leaves the member out.
      string email = Helpers.SqlHelper.ExecuteScalar<string>(
        @"SELECT [email] FROM [people] WHERE ([deleted] IS NULL OR [deleted] = 0) AND ([id] = " +
        ID + @" OR [synchid] = " + SynchID + @") LIMIT 1", true);
      if (string.IsNullOrEmpty(email)) return;

      var memberElement = (XmlElement)Root.AppendChild(doc_.CreateElement(Name));
      if (memberElement.Attributes == null) return;

      memberElement.Attributes.Append(doc_.CreateAttribute("ID")).Value = SynchID.ToString();
      memberElement.Attributes.Append(doc_.CreateAttribute("Email")).Value = email;
      memberElement.Attributes.Append(doc_.CreateAttribute("Deleted")).Value = (Deleted ? "true" : "false");
    }
  }
}
