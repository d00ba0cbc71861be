/*
 * Holds one user's real-time notification list together with a checkpoint, a user map, a row cache
 * and workspace content, and serializes all of them in one payload. A checkpoint is a number made
 * from a UTC date by GenerateCheckPoint. CheckPoint only moves forward and never goes below
 * MinimumCheckPoint. Users, Rows and Content are created on first access, and each is stored as a
 * nested byte array that the deserialization constructor reads back under the same lower-case
 * name. After deserialization each item's Collection points back to this instance, as CreateNew
 * sets it for new items.
 */
using System;
using System.Collections.Generic;
using Talnenor.Server.Integration;
using System.Runtime.Serialization;
using System.Collections;
using System.Runtime.Serialization.Formatters.Binary;
using System.Diagnostics;
using System.Security.Permissions;

namespace Talnenor.Server.API
{
  [Serializable]
  public class RealTimeNotificationCollection : BaseCollection<RealTimeNotificationInfo, RealTimeNotificationCollection>
  {
    [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private static Nullable<long> minimumCheckPoint;
    public static long MinimumCheckPoint
    {
      get
      {
        if (!minimumCheckPoint.HasValue)
          minimumCheckPoint = RealTimeNotificationCollection.GenerateCheckPoint(DateTime.UtcNow.AddMonths(-1));
        return minimumCheckPoint.Value;
      }
    }

    [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RealTimeWorkspaceContent content;

    [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<long> checkPoint;

    [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly string user;

    [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Nullable<DateTime> companyUpdatedUtc;
    public Nullable<DateTime> CompanyUpdatedUtc
    {
      get { return companyUpdatedUtc; }
      // Any date in year 2000 or earlier is treated as no date and stored as null.
      set { companyUpdatedUtc = value.HasValue && value.Value.Year > 2000 ? (Nullable<DateTime>)value.Value : null; }
    }

    [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private UsersDictionary users;

    [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private RealTimeRowCollection rows;

    private bool isNewStation;
    public bool IsNewStation
    {
      get { return isNewStation; }
      set { isNewStation = value; }
    }

    protected RealTimeNotificationCollection()
    { }

    public RealTimeNotificationCollection(string User)
      : this()
    {
      // The user must pass Validations.IsEmail; otherwise construction fails with the rejected
      // value as the parameter name.
      if (!Validations.IsEmail(User))
        throw new ArgumentOutOfRangeException(User);
      this.user = User;
    }

    public string User { get { return this.user ?? ""; } }
    public long CheckPoint
    {
      get
      {
        // An unset or non-positive checkpoint falls back to MinimumCheckPoint, and that value is
        // stored, so later setter calls compare against it.
        if (!checkPoint.HasValue || checkPoint.Value <= 0)
          checkPoint = RealTimeNotificationCollection.MinimumCheckPoint;
        return checkPoint.Value;
      }
      set
      {
        // Values below the floor are ignored, and so is any value not greater than the current
        // one, so the checkpoint only increases.
        if (value < RealTimeNotificationCollection.MinimumCheckPoint)
          return;
        if (!checkPoint.HasValue || checkPoint.Value < value)
          checkPoint = value;
      }
    }

    protected RealTimeNotificationCollection(SerializationInfo info, StreamingContext context)
      : base(info, context)
    {
      SerializationInfoEnumerator e = info.GetEnumerator();
      while (e.MoveNext())
      {
        byte[] collectionData;

        // Entries are matched by trimmed lower-case name, so these cases must stay in step with
        // the names written in GetObjectData; unknown names are skipped.
        switch (e.Name.Trim().ToLower())
        {
          case "checkpoint":
            this.checkPoint = (long)e.Value;
            break;

          case "isnewstation":
            this.IsNewStation = (bool)e.Value;
            break;

          case "user":
            this.user = (string)e.Value;
            break;

          case "companyupdatedutc":
            this.companyUpdatedUtc = (DateTime)e.Value;
            // The same year rule as the CompanyUpdatedUtc setter, applied straight to the field.
            if (!(this.companyUpdatedUtc.Value.Year > 2000))
              this.companyUpdatedUtc = null;
            break;

          case "users":
            collectionData = SerializationHelper.GetValue<byte[]>(info, "users");
            this.users = SerializationHelper.Deserialize<UsersDictionary>(collectionData);
            break;

          case "rows":
            collectionData = SerializationHelper.GetValue<byte[]>(info, "rows");
            this.rows = RealTimeRowCollection.Deserialize(collectionData);
            break;

          case "content":
            collectionData = SerializationHelper.GetValue<byte[]>(info, "content");
            this.content = RealTimeWorkspaceContent.Deserialize(collectionData);
            break;
        }
      }
      // Each item restored by the base constructor is linked back to this collection, as CreateNew
      // does for new items.
      foreach (RealTimeNotificationInfo item in this)
        item.Collection = this;
    }

    ~RealTimeNotificationCollection()
    {
      try
      { }
      catch { }
      finally
      {
        this.users = null;
        this.rows = null;
        this.content = null;
      }
    }

    [SecurityPermission(SecurityAction.Demand, SerializationFormatter = true)]
    protected override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      info.AddValue("user", this.User);
      info.AddValue("checkpoint", this.CheckPoint);
      info.AddValue("isnewstation", this.IsNewStation);
      // A null date is written as DateTime.MinValue, and because that value falls in year 1 it
      // reads back as null.
      info.AddValue("companyupdatedutc", this.CompanyUpdatedUtc.GetValueOrDefault());

      // Each nested structure becomes its own byte array; a null result is stored as an empty
      // array so the entry is always present.
      byte[] collectionData = SerializationHelper.Serialize<UsersDictionary>(this.Users);
      info.AddValue("users", collectionData ?? new byte[0], typeof(byte[]));

      collectionData = this.Rows.Serialize();
      info.AddValue("rows", collectionData ?? new byte[0], typeof(byte[]));

      collectionData = this.Content.Serialize();
      info.AddValue("content", collectionData ?? new byte[0], typeof(byte[]));

      // Sorting with RealTimeNotificationInfo.Comparer.Default before the base class writes the
      // items fixes the stored order. It also reorders the live collection.
      this.Sort();
      base.GetObjectData(info, context);
    }

    public UsersDictionary Users
    {
      get
      {
        // Created on first access, so callers and GetObjectData never get null.
        if (this.users == null)
          this.users = new UsersDictionary();
        return this.users;
      }
    }

    public RealTimeRowCollection Rows
    {
      get
      {
        if (this.rows == null)
          this.rows = new RealTimeRowCollection();
        return this.rows;
      }
    }

    public RealTimeWorkspaceContent Content
    {
      get
      {
        if (this.content == null)
          this.content = new RealTimeWorkspaceContent();
        return this.content;
      }
    }

    public RealTimeNotificationInfo CreateNew()
    {
      return new RealTimeNotificationInfo() { Collection = this };
    }

    public static long GenerateCheckPoint(DateTime dateUtc)
    {
      // Years up to 2000 give 0, which CheckPoint and Find treat as no checkpoint. The check also
      // keeps AddYears(-2000) from going below year 1, where DateTime throws.
      if (!(dateUtc.Year > 2000))
        return 0;
      // Shifting back 2000 years and scaling by 7 keeps dates in order. For example, 1 Jan 2001
      // becomes 1 Jan 0001, whose Ticks are 0, so it maps to 0, and each later tick adds 7.
      return dateUtc.AddYears(-2000).Ticks * 7;
    }

    public void Sort()
    {
      this.Items.Sort(RealTimeNotificationInfo.Comparer.Default);
    }

    public RealTimeNotificationInfo Find(long CheckPoint)
    {
      // Non-positive checkpoints never match. The scan is linear and returns the first item with
      // an equal checkpoint.
      if (CheckPoint <= 0 || this.Count <= 0)
        return null;
      foreach (RealTimeNotificationInfo item in this)
        if (item.CheckPoint == CheckPoint)
          return item;
      return null;
    }

    public IEnumerable<RealTimeNotificationInfo> FindAll
      (
        Nullable<RealTimeNotificationActionType> Action = null,
        Nullable<long> Workspace = null,
        Nullable<long> ContentItemID = null
      )
    {
      // A null argument leaves that field unfiltered, and every given argument must match; null
      // items are always excluded.
      return base.FindAll(x =>
      {
        if (x == null)
          return false;
        if (Action.HasValue)
          if (!(x.ActionType == Action.Value))
            return false;
        if (Workspace.HasValue)
          if (!(x.Workspace == Workspace.Value))
            return false;
        if (ContentItemID.HasValue)
          if (!(x.ContentItemID == ContentItemID.Value))
            return false;
        return true;
      });
    }

    public RealTimeNotificationInfo Find
      (
        Nullable<RealTimeNotificationActionType> Action = null,
        Nullable<long> Workspace = null,
        Nullable<long> ContentItemID = null
      )
    {
      // getting fist from result.
      IEnumerator<RealTimeNotificationInfo> enumerator = this.FindAll(Action, Workspace, ContentItemID).GetEnumerator();
      // Returns the first match in the collection's current order, or null when nothing matches.
      // Calling Sort first makes that order the comparer's.
      return enumerator.MoveNext() ? enumerator.Current : null;
    }
  }
}
