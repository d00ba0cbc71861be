/*
 * Records, for each workspace ID, which IDs each content table holds, as workspace → table name →
 * long array, comparing table names case-insensitively. SetContent replaces a table's array whole
 * and GetContent returns it. A null from GetContent means the table was never set, while an empty
 * array means it was set to nothing. Serialization stores each workspace's table map as its own
 * byte array under the workspace ID, and the constructor rebuilds those maps with the
 * case-insensitive comparer.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO.Compression;
using Talnenor.Server.API;

namespace Talnenor.Server.API
{
  [Serializable]
  public class RealTimeWorkspaceContent : ISerializable
  {
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private Dictionary<Int64, Dictionary<string, Int64[]>> items;

    public RealTimeWorkspaceContent()
    {
      this.items = new Dictionary<long, Dictionary<string, Int64[]>>();
    }

    protected RealTimeWorkspaceContent(SerializationInfo info, StreamingContext context)
      : this()
    {
      byte[] serializedInnerBuffer = SerializationHelper.GetValue<byte[]>(info, "items");
      Dictionary<Int64, byte[]> outerDictionary = SerializationHelper.Deserialize<Dictionary<Int64, byte[]>>(serializedInnerBuffer);
      if (outerDictionary.Count > 0)
      {
        byte[] innerBuffer;
        Dictionary<string, Int64[]> deserializedInnerDictionary;
        foreach (var outerItem in outerDictionary)
        {
          innerBuffer = outerItem.Value;
          if (!(innerBuffer.Length > 0))
            continue;
          deserializedInnerDictionary = SerializationHelper.Deserialize<Dictionary<string, Int64[]>>(innerBuffer);
          // Copying restores case-insensitive table lookup on the rebuilt map; the temporary is
          // then cleared.
          this.items.Add(outerItem.Key, new Dictionary<string, Int64[]>(deserializedInnerDictionary, StringComparer.CurrentCultureIgnoreCase));
          deserializedInnerDictionary.Clear();
        }
      }
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      Dictionary<Int64, byte[]> traversableItems = new Dictionary<long, byte[]>();

      byte[] innerData;
      if (this.items != null && this.items.Count > 0)
      {
        foreach (var item in this.items)
        {
          // Workspaces with no tables are left out, so they do not survive a round trip.
          if (!(item.Value.Count > 0))
            continue;
          innerData = SerializationHelper.Serialize<Dictionary<string, Int64[]>>(item.Value);
          traversableItems.Add(item.Key, innerData);
        }
      }

      byte[] serializedInnerBuffer = SerializationHelper.Serialize<Dictionary<Int64, byte[]>>(traversableItems);
      info.AddValue("items", serializedInnerBuffer, typeof(byte[]));
    }

    ~RealTimeWorkspaceContent()
    {
      try
      {
        if (this.items != null)
        {
          foreach (var item in this.items.Values)
            item.Clear();
          this.items.Clear();
        }
      }
      catch { }
      finally
      {
        this.items = null;
      }
    }

    public byte[] Serialize()
    {
      return SerializationHelper.Serialize<RealTimeWorkspaceContent>(this);
    }

    public static RealTimeWorkspaceContent Deserialize(byte[] data)
    {
      return SerializationHelper.Deserialize<RealTimeWorkspaceContent>(data);
    }

    public bool Contains(Int64 Workspace, string Table)
    {
      if (String.IsNullOrEmpty(Table) || Workspace <= 0 || this.items.Count <= 0)
        return false;
      Dictionary<string, Int64[]> table;
      if (!this.items.TryGetValue(Workspace, out table) || table.Count <= 0)
        return false;
      // A table set with a null or empty array still counts as present here.
      return table.ContainsKey(Table);
    }

    public void SetContent(Int64 Workspace, string Table, Int64[] Content)
    {
      if (!(Workspace > 0))
        throw new ArgumentOutOfRangeException("Workspace");
      if (String.IsNullOrEmpty(Table))
        throw new ArgumentNullException("Table");

      Dictionary<string, long[]> table;
      if (!this.items.TryGetValue(Workspace, out table))
      {
        table = new Dictionary<string, long[]>(StringComparer.CurrentCultureIgnoreCase);
        this.items.Add(Workspace, table);
      }
      if (table.ContainsKey(Table))
        table.Remove(Table);
      // The caller's array is kept as is, not copied, so later changes to it, or to the array
      // GetContent returns, show through. Null is stored as an empty array.
      table.Add(Table, Content == null ? new long[] { } : Content);
    }

    public Int64[] GetContent(Int64 Workspace, string Table)
    {
      if (String.IsNullOrEmpty(Table) || Workspace <= 0 || this.items.Count <= 0)
        return null;
      Dictionary<string, long[]> table;
      if (!this.items.TryGetValue(Workspace, out table) || table.Count <= 0)
        return null;

      Int64[] regItems;
      if (!table.TryGetValue(Table, out regItems))
        return null;
      return regItems;
    }
  }
}
