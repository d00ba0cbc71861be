/*
 * Caches content-table rows as table name → row ID → column name → value, comparing table and
 * column names case-insensitively. GetRow is the path for writing: it resolves the table name
 * against ContentTables.ToArray, creates the table and row when needed and returns the live column
 * dictionary. Serialization turns each non-empty row into its own byte array keyed "Table_hexID",
 * and the deserialization constructor splits those keys back apart. The nested Enumerator walks
 * tables and then their rows, optionally limited to one table, and yields RowInterator snapshots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using Talnenor.Server.API;

namespace Talnenor.Server.API
{
  [Serializable]
  public class RealTimeRowCollection : ISerializable, ICollection
  {
    [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
    private readonly Dictionary<string, Dictionary<long, Dictionary<string, object>>> Rows;

    public RealTimeRowCollection()
    {
      this.Rows = new Dictionary<string, Dictionary<long, Dictionary<string, object>>>(StringComparer.CurrentCultureIgnoreCase);
    }

    protected RealTimeRowCollection(SerializationInfo info, StreamingContext context)
      : this()
    {
      byte[] collectionData = SerializationHelper.GetValue<byte[]>(info, "items");
      Dictionary<string, byte[]> sourceDictionary = SerializationHelper.Deserialize<Dictionary<string, byte[]>>(collectionData);

      if (sourceDictionary.Count > 0)
      {
        byte[] innerBuffer;
        Dictionary<string, object> deserializedInnerDictionary;
        string tableName;
        Dictionary<long, Dictionary<string, object>> outerDictionary;
        string tableIDString;
        Int64 tableID;
        foreach (var item in sourceDictionary)
        {
          innerBuffer = item.Value;
          // An empty buffer holds no row and is skipped.
          if (!(innerBuffer.Length > 0))
            continue;

          deserializedInnerDictionary = SerializationHelper.Deserialize<Dictionary<string, object>>(innerBuffer);
          // The key is split at its last underscore, so table names may contain underscores. For
          // example, "Task_Items_ff" gives table "Task_Items" and hex "ff", which is ID 255. A key
          // with no underscore makes LastIndexOf return -1, and Substring then throws.
          tableName = item.Key.Substring(0, item.Key.LastIndexOf('_'));

          outerDictionary = null;
          if (!this.Rows.TryGetValue(tableName, out outerDictionary))
          {
            outerDictionary = new Dictionary<long, Dictionary<string, object>>();
            this.Rows.Add(tableName, outerDictionary);
          }
          tableIDString = item.Key.Substring(tableName.Length + 1);
          tableID = Convert.ToInt64(tableIDString, 16);

          // The row is copied into a new dictionary so column lookup is case-insensitive whatever
          // comparer the deserialized copy carries. The temporary is then cleared.
          outerDictionary.Add(tableID, new Dictionary<string, object>(deserializedInnerDictionary, StringComparer.CurrentCultureIgnoreCase));
          deserializedInnerDictionary.Clear();
        }
      }
    }

    void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
    {
      Dictionary<string, byte[]> traversableItems = new Dictionary<string, byte[]>();
      string key;
      byte[] innerData;
      foreach (var item in this.Rows)
        foreach (var row in item.Value)
        {
          // Rows with no columns are skipped, so a row that GetRow created and nobody filled is
          // lost on a serialization round trip.
          if (!(row.Value.Count > 0))
            continue;

          // {1:x} writes the ID in lower-case hex: table "Task" with ID 255 gives "Task_ff", which
          // the constructor parses back in base 16.
          key = string.Format("{0}_{1:x}", item.Key, row.Key);
          innerData = SerializationHelper.Serialize<Dictionary<string, object>>(row.Value);
          traversableItems.Add(key, innerData);
        }

      byte[] collectionData = SerializationHelper.Serialize<Dictionary<string, byte[]>>(traversableItems);
      info.AddValue("items", collectionData , typeof(byte[]));
    }

    ~RealTimeRowCollection()
    {
      try
      {
        if (this.Rows != null)
        {
          foreach (var item in this.Rows.Values)
            item.Clear();
          this.Rows.Clear();
        }
      }
      catch { }
    }

    public byte[] Serialize()
    {
      return SerializationHelper.Serialize<RealTimeRowCollection>(this);
    }

    public static RealTimeRowCollection Deserialize(byte[] data)
    {
      return SerializationHelper.Deserialize<RealTimeRowCollection>(data);
    }

    public IDictionary<string, object> GetRow(string Table, long ID)
    {
      // ID must be positive, and Table must match an entry of ContentTables.ToArray
      // case-insensitively. The matched spelling then replaces the caller's.
      if (String.IsNullOrEmpty(Table))
        throw new ArgumentNullException("Table");
      if (!(ID > 0))
        throw new ArgumentOutOfRangeException("ID");

      var tableName = Array.Find<string>(ContentTables.ToArray, (T) => String.Compare(Table, T, true) == 0);
      if (String.IsNullOrEmpty(tableName))
        throw new ArgumentOutOfRangeException("Table", tableName, "Unknown content table");
      Table = tableName;

      Dictionary<long, Dictionary<string, object>> innerTable;
      if (!this.Rows.TryGetValue(Table, out innerTable))
      {
        innerTable = new Dictionary<long, Dictionary<string, object>>();
        this.Rows.Add(Table, innerTable);
      }

      Dictionary<string, object> row;
      if (!innerTable.TryGetValue(ID, out row))
      {
        row = new Dictionary<string, object>(StringComparer.CurrentCultureIgnoreCase);
        innerTable.Add(ID, row);
      }

      // The live dictionary is returned, so the caller sets columns directly in it. Remove clears
      // this same dictionary.
      return row;
    }

    public IDictionary<string, object> Find(long ID)
    {
      if (ID <= 0 || this.Rows.Count <= 0)
        return null;

      Dictionary<string, object> row;
      // Searches every table and returns the first row with that ID in dictionary enumeration
      // order. When several tables hold the ID, this code does not fix which row comes back.
      foreach (Dictionary<long, Dictionary<string, object>> item in this.Rows.Values)
      {
        if (item.TryGetValue(ID, out row))
          return row;
      }
      return null;
    }

    public bool HasRows
    {
      get
      {
        // A table holding only empty rows still counts, because only row counts are checked, not
        // column counts.
        foreach (Dictionary<long, Dictionary<string, object>> item in this.Rows.Values)
          if (item.Count > 0)
            return true;
        return false;
      }
    }

    public bool Contains(string Table, long ID)
    {
      if (String.IsNullOrEmpty(Table) || ID <= 0)
        return false;
      Dictionary<long, Dictionary<string, object>> innerTable;
      // Unlike GetRow, the table name is not resolved through ContentTables, only matched
      // case-insensitively. A row with no columns counts as absent.
      if (!this.Rows.TryGetValue(Table, out innerTable))
        return false;
      Dictionary<string, object> row;
      if (!innerTable.TryGetValue(ID, out row))
        return false;
      return row.Count > 0;
    }

    public void Remove(string Table, long ID)
    {
      if (String.IsNullOrEmpty(Table) || ID <= 0 || this.Rows.Count <= 0)
        return;
      Dictionary<long, Dictionary<string, object>> innerTable;
      if (!this.Rows.TryGetValue(Table, out innerTable) || innerTable.Count <= 0)
        return;

      Dictionary<string, object> row;
      if (!innerTable.TryGetValue(ID, out row))
        return;
      // The table entry stays even after its last row is removed. Clearing the row also empties
      // any dictionary a caller got from GetRow for it.
      innerTable.Remove(ID);
      row.Clear();
    }

    IEnumerator IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    public int Count
    {
      get
      {
        int result = 0;
        // Counts every row in every table, empty rows included.
        foreach (Dictionary<long, Dictionary<string, object>> item in this.Rows.Values)
          result += item.Values.Count;
        return result;
      }
    }

    public Enumerator GetEnumerator()
    {
      return GetEnumerator(null); 
    }

    public Enumerator GetEnumerator(string FilterTable)
    {
      return new Enumerator(this, FilterTable);
    }

    public class Enumerator : IEnumerator<RowInterator>
    {
      private readonly IEnumerator<KeyValuePair<string, Dictionary<long, Dictionary<string, object>>>> Rows;

      private IEnumerator<KeyValuePair<long, Dictionary<string, object>>> innerRows;

      private readonly string FilterTable;

      public Enumerator(RealTimeRowCollection Rows, string FilterTable)
      {
        if (Rows == null)
          throw new ArgumentNullException("Rows");

        this.Rows = Rows.Rows.GetEnumerator();
        // A null or empty filter leaves FilterTable null, which means every table. A name not
        // found in ContentTables becomes "", which makes MoveNext return false at once.
        if (!String.IsNullOrEmpty(FilterTable))
          this.FilterTable = Array.Find<string>(ContentTables.ToArray, (T) => String.Compare(T, FilterTable, true) == 0) ?? "";
      }

      ~Enumerator()
      {
        ((IDisposable)this).Dispose();
      }

      /// <summary>
      /// Only the table enumerator is disposed; the finalizer runs the same code.
      /// </summary>
      void IDisposable.Dispose()
      {
        try
        {
          var item = this.Rows;
          if (item != null)
            item.Dispose();
        }
        catch { }
      }

      object IEnumerator.Current
      {
        get { return this.Current; }
      }

      public RowInterator Current
      {
        get
        {
          // The snapshot is built once per position and cleared by MoveNext, so repeated reads of
          // Current return the same object.
          if (this.current == null)
            this.current = new RowInterator(this.Table, this.ID, this.Row);
          return this.current;
        }
      }

      public string Table
      {
        get
        {
          if (this.current != null)
            return current.Table;
          // Until Current has been built, these read straight from the underlying table and row
          // enumerators.
          return this.Rows.Current.Key;
        }
      }

      public Int64 ID
      {
        get
        {
          if (this.current != null)
            return current.ID;
          return this.innerRows == null ? 0 : this.innerRows.Current.Key;
        }
      }

      public IDictionary<string, object> Row
      {
        get
        {
          if (this.current != null)
            return current.Row;
          return this.innerRows == null ? null : this.innerRows.Current.Value;
        }
      }

      private RowInterator current = null;

      /// <summary>
      /// Adding or removing tables or rows during enumeration makes the underlying Dictionary
      /// enumerators throw on their next MoveNext.
      /// </summary>
      public bool MoveNext()
      {
        this.current = null;
        if (this.FilterTable == "")
          return false;

        // With no table open, tables are skipped until one matches the filter, and then its rows
        // are opened. A table with no rows is closed and the search goes on by recursion, one
        // level per empty table.
        if (this.innerRows == null)
        {
          while (true)
          {
            if (!this.Rows.MoveNext())
              return false;

            if (this.FilterTable == null || String.Compare(this.FilterTable, this.Rows.Current.Key, true) == 0)
              break;
            else
              continue;
          }
          this.innerRows = this.Rows.Current.Value.GetEnumerator();
          if (this.innerRows.MoveNext())
            return true;
          this.innerRows.Dispose();
          this.innerRows = null;
          return this.MoveNext();
        }
        else if (this.innerRows.MoveNext())
          return true;
        else
        {
          // When a table's rows run out, its enumerator is disposed and the recursive call moves
          // on to the next matching table.
          this.innerRows.Dispose();
          this.innerRows = null;
          return this.MoveNext();
        }
      }

      public void Reset()
      {
        throw new NotSupportedException();
      }
    }

    public class RowInterator
    {
      public string Table { get; private set; }
      public Int64 ID { get; private set; }
      public IDictionary<string, object> Row { get; private set; }

      public RowInterator(
        string Table, 
        Int64 ID, 
        IDictionary<string, object> Row)
      {
        // A null table becomes "" and a non-positive ID becomes 0.
        this.Table = Table ?? "";
        this.ID = ID > 0 ? ID : 0;
        this.Row = Row;
      }
    }

    void ICollection.CopyTo(Array array, int index)
    {
      // A negative index copies nothing, and copying stops without error once the array is full.
      if (index < 0)
        return;
      using (Enumerator item = this.GetEnumerator())
        while (item.MoveNext() && index < array.Length)
          array.SetValue(item.Current, index++);
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    bool ICollection.IsSynchronized
    {
      get { return false; }
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    object ICollection.SyncRoot
    {
      get { return this; }
    }
  }
}
