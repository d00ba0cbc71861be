/*
 * Keeps the ordered row IDs of one table and loads the row objects only when they are asked for.
 * Fill replaces Cursors with the ID list from the service. The ID indexer, ItemAt, Locate and the
 * Enumerator then pull uncached rows into Items in batches through GetItems and Reload. Add
 * creates rows locally in the Added state, and Update later sends the inserts, updates and deletes
 * to the service in that order. Count and position always come from Cursors, so a row can be
 * counted without being loaded yet.
 */
using System;
using Diagnostic;
using System.Collections;
using System.Collections.Generic;

namespace Talnenor.Server.Client.Data
{
  public sealed class DataRowCollection : DataItemCollection<DataRow>
  {
    /// <summary>
    /// Row IDs in the order Service.Fill returned them, with IDs from Add appended at the end.
    /// Positions used by ItemAt and the Enumerator index into this list.
    /// </summary>
    private List<long> Cursors = new List<long>();
    /// <summary>
    /// Cache of rows already loaded, keyed and sorted by ID. It can hold fewer rows than Cursors
    /// lists, because rows load on demand.
    /// </summary>
    private SortedList<long, DataRow> Items = new SortedList<long, DataRow>();
    /// <summary>
    /// Column defaults that seed every row created by Add. Lookups ignore case under the current
    /// culture.
    /// </summary>
    private Dictionary<string, IConvertible> DefaultValues = new Dictionary<string, IConvertible>(StringComparer.CurrentCultureIgnoreCase);
    public DataRowCollection(DataTable Table)
      : base(Table)
    {
      foreach (DataColumn column in Table.Columns)
      {
        // Dictionary.Add throws if two column names differ only by case, so such a table cannot
        // build this collection.
        DefaultValues.Add(column.ColumnName, column.DefaultValue);
      }
    }
    /// <summary>
    /// Disposes every cached row, then nulls all three fields in the finally block, even if a row's
    /// Dispose throws.
    /// </summary>
    public override void Dispose()
    {
      try
      {
        if (DefaultValues != null)
          DefaultValues.Clear();
        if (Cursors != null)
          Cursors.Clear();
        if (Items != null)
        {
          foreach (DataRow row in Items.Values)
          {
            if (row != null)
              row.Dispose();
          }
          Items.Clear();
        }
      }
      finally 
      {
        DefaultValues = null;
        Items = null;
        Cursors = null;
      }
    }
    #region Properties
    public override int Count
    { get { if (Disposed) throw new ObjectDisposedException(GetType().FullName); return Cursors.Count; } }
    #endregion Properties
    #region IEnumerable<DataRow>
    public override IEnumerator<DataRow> GetEnumerator()
    {
      if (Disposed) throw new ObjectDisposedException(GetType().FullName);
      return new Enumerator(this);
    }
    #endregion IEnumerable<DataRow>
    #region Lists like
    /// <summary>
    /// Obtine itemul corespunzator indexului din colectie.
    /// </summary>
    public DataRow ItemAt(int index)
    {
      if (Disposed) throw new ObjectDisposedException(GetType().FullName);
      // The index is a position in Cursors, not an ID. For example, ItemAt(0) returns the row for
      // the first ID that Fill returned.
      if ((index < 0) || (index >= Count)) throw new ArgumentOutOfRangeException("index");
      return this[Cursors[index]];
    }
    #endregion Lists like
    /// <summary>
    /// Looks up by ID. An ID absent from Cursors returns null with a debug warning. An uncached ID
    /// triggers a batch load starting at its position. If Reload reports a partial batch, the
    /// result is null even when this ID did arrive, but the rows that arrived stay in Items for the
    /// next call.
    /// </summary>
    public DataRow this[long ID]
    {
      get 
      {
        DataRow row = null;
        if (Disposed) throw new ObjectDisposedException(GetType().FullName);
        if (!Contains(ID))
        {
          System.Diagnostics.Debug.WriteLine("ITEM #" + ID + " NOT EXISTS", "WARNING");
          return null;
        }
        if (!Items.TryGetValue(ID, out row))
        {
          if (!Reload(GetItems(ID)) || !Items.TryGetValue(ID, out row)) row = null;
        }
        return row;
      }
    }
    /// <summary>
    /// Tries the indexer up to three times. A thrown exception is logged and followed by a 1 ms
    /// sleep; a null result simply moves on to the next attempt. It returns null if all three
    /// attempts fail.
    /// </summary>
    public DataRow TryGet(long ID)
    {
      DataRow row = null;
      if (Disposed) throw new ObjectDisposedException(GetType().FullName);
      //  Cand DBMS-ul nu raspunde un timp, caz intalnit 
      //  cand primim sute alerte pe bufferul de date 
      //  si exista in paralel alte citiri din DBMS.
      for (int i = 0; ((row == null) && (i < 3)); i++)
      {
        try
        {
          row = this[ID];
        }
        catch (Exception x)
        {
          System.Diagnostics.Debug.WriteLine(x.Message);
          System.Threading.Thread.Sleep(1);
        }
      }
      return row;
    }
    /// <summary>
    /// Scans forward from the ID's position over at most 128 Cursors entries and collects at most
    /// 64 IDs not yet in Items. For example, with ID at position 10 of 500 and nothing cached, it
    /// returns the IDs at positions 10 to 73. The ID must be in Cursors, because IndexOf returning
    /// -1 would make Cursors[-1] throw; the indexer checks Contains first.
    /// </summary>
    private long[] GetItems(long ID)
    {
      long[] result = null;
      List<long> MissingIDs = new List<long>();
      int Start = Cursors.IndexOf(ID);
      for (int I = 0; ((Start < Cursors.Count) && (MissingIDs.Count < 64) && (I < 128)); I++)
      {
        ID = Cursors[Start];
        if (!Items.ContainsKey(ID)) MissingIDs.Add(ID);
        Start++;
      }
      result = MissingIDs.ToArray();
      MissingIDs.Clear();
      MissingIDs = null;
      return result;
    }
    private TalnenorService Service 
    { get { return Table.Service; } }
    /// <summary>
    /// Fetches the values for the given IDs in one Service.Select call. It creates rows for IDs not
    /// yet in Items and calls Load on rows that are. An empty array returns false without calling
    /// the service.
    /// </summary>
    private bool Reload(long[] items)
    {
      bool result = false;
      if (Disposed || (Items == null)) throw new ObjectDisposedException(GetType().FullName);
      if (items == null) throw new ArgumentNullException("items");
      if (items.Length <= 0) return false;
      Stopwatch _Stopwatch = Stopwatch.StartNew(GetType(), "Reload");
      if (Table == null) throw new NullReferenceException("UNDEFINED TABLE (0x04AAE483D74)");
      if (Service == null) throw new GardaRia.Web.Services.UndefinedServiceException("(0x04D25095853)");
      Dictionary<long, Talnenor.Server.API.DataValueCollection> data = Service.Select(Table.TableName, items);
      int loadedCount = 0;
      if (data != null) 
        if (data.Count > 0)
        {
        long ID = 0;
        DataRow row = null;
        foreach (Talnenor.Server.API.DataValueCollection _Values in data.Values)
          if (_Values != null)
          {
            ID = _Values.ID;
            row = null;
            if (!Items.TryGetValue(ID, out row))
            {
              // New rows built from server data go into Items. Their ID is taken from the returned
              // values, not from the requested array.
              row = new DataRow(Table, ID, _Values);
              Items.Add(ID, row);
              loadedCount++;
            }
            else if (row.Load(_Values)) loadedCount++; 
          }
        }
        // True only if every requested ID was counted. For example, 64 requested and 63 returned
        // gives false, and so does an existing row whose Load returned false.
        result = (loadedCount == items.Length);
      _Stopwatch.Stop();
      return result;
    }
    #region ICollection<DataRow>
    #region ICollection<DataRow>.Contains(DataRow)
    public bool Contains(long ID)
    {
      // IDs of zero or below are never treated as present. Any other ID is a linear search over
      // Cursors.
      if ((ID <= 0) || (Count <= 0)) return false;
      return Cursors.Contains(ID);
    }
    #endregion ICollection<DataRow>.Contains(DataFields)
    #region ICollection<DataRow>.Add(DataRow)
    /// <summary>
    /// Appends the ID to Cursors and builds the row from the column defaults. It marks the row
    /// Added, then applies each given value through the row's indexer. The row reaches the server
    /// only on the next Update. A non-positive or duplicate ID throws.
    /// </summary>
    public DataRow Add(long ID, IDictionary<string, IConvertible> Values)
    {
      DataRow result = null;
      if (ID <= 0) throw new ArgumentOutOfRangeException("ID");
      if (Disposed) throw new ObjectDisposedException(GetType().FullName);
      if (Contains(ID)) throw new InvalidOperationException("ITEM #" + ID + " ALREADY EXISTS");
      int Index = Cursors.Count;
      Cursors.Insert(Index, ID);
      result = new DataRow(Table, ID, DefaultValues);
      Items.Add(ID, result);
      result.SetRowState(System.Data.DataRowState.Added);
      //  Setez valorile fiind unknown de database.
      if ((Values != null) && (Values.Count > 0))
      {
        foreach (KeyValuePair<string, IConvertible> field in Values)
        {
          result[field.Key] = field.Value;
        }
      }
      return result;
    }
    #endregion ICollection<DataRow>.Add(DataFields)
    #endregion ICollection<DataRow>
    /// <summary>
    /// Inspects only rows in Items, so rows that were never loaded are not considered.
    /// </summary>
    internal bool HasChanges()
    {
      if (Disposed) throw new ObjectDisposedException(GetType().FullName);
      foreach (DataRow item in Items.Values)
        if (item != null)
          switch (item.RowState)
          {
            case System.Data.DataRowState.Added:
            case System.Data.DataRowState.Deleted:
            case System.Data.DataRowState.Modified:
              return true;
          }
      return false;
    }
    internal DataRow[] GetChanges()
    {
      if (Disposed) throw new ObjectDisposedException(GetType().FullName);
      List<DataRow> result = new List<DataRow>();
      // Rows come out in ascending ID order, because Items is a SortedList.
      foreach (DataRow item in Items.Values)
        if (item != null)
          switch (item.RowState)
          {
            case System.Data.DataRowState.Added:
            case System.Data.DataRowState.Deleted:
            case System.Data.DataRowState.Modified:
              result.Add(item);
              break;
          }
      return result.ToArray();
    }
    /// <summary>
    /// Disposes and drops every cached row, then reloads Cursors from Service.Fill using the
    /// table's filter and sort. Rows load lazily afterwards. An exception goes to Errors.OnError
    /// and returns false; if it occurs after the clearing, the collection is left empty.
    /// </summary>
    internal bool Fill()
    {
      if (Disposed) throw new ObjectDisposedException(GetType().FullName);
      Stopwatch _Stopwatch = Stopwatch.StartNew(GetType(), "Fill");
      try
      {
        //  Validare nume sistem.
        if (Table == null) throw new NullReferenceException("UNDEFINED TABLE (0x04AA9AC9BAD)");
        //  Sterg toate inregistrarile apelate.
        Cursors.Clear();
        foreach (DataRow row in Items.Values) if (row != null) row.Dispose();
        Items.Clear();
        //  Golesc cache-ul.
        Cursors.Clear();
        //  Validare serviciu.
        if (Service == null) throw new GardaRia.Web.Services.UndefinedServiceException("(0x04AA9AC76FE)");
        // Only IDs come back here; row values are fetched later by Reload.
        long[] results = Service.Fill(Table.TableName, Table.Filter, Table.Sort);
        if ((results != null) && (results.Length > 0)) Cursors.AddRange(results);
        results = null;
      }
      catch (Exception x)
      {
        Errors.OnError(this, x);
        return false;
      }
      finally
      {
        _Stopwatch.Stop();
      }
      return true;
    }
    /// <summary>
    /// Splits cached rows by state and sends each group as a single service call: inserts, then
    /// updates, then deletes. After each call, that group's rows become Unchanged, and deleted rows
    /// are removed from Cursors and Items and disposed. If a call throws, earlier groups have
    /// already been reset, later groups keep their states, and the method returns false.
    /// </summary>
    internal bool Update()
    {
      if (Disposed) throw new ObjectDisposedException(GetType().FullName);
      Stopwatch _Stopwatch = Stopwatch.StartNew(GetType(), "Update");
      try
      {
        //  Validare nume sistem.
        if (Table == null) throw new NullReferenceException("UNDEFINED TABLE (0x04AA9ACC780)");
        List<DataRow> deleted = new List<DataRow>();
        List<DataRow> added = new List<DataRow>();
        List<DataRow> modified = new List<DataRow>();
        DataRow row = null;
        foreach (DataRow item in Items.Values)
        {
          row = item;
          if (row != null)
          {
            switch (row.RowState)
            {
              case System.Data.DataRowState.Added: added.Add(row); continue;
              case System.Data.DataRowState.Deleted: deleted.Add(row); continue;
              // Only Modified leaves the switch and reaches the Add below; every other state
              // continues the loop.
              case System.Data.DataRowState.Modified: break;
              default: continue;
            }
            modified.Add(row);
          }
        }
        List<Talnenor.Server.API.DataValueCollection> Values = new List<Talnenor.Server.API.DataValueCollection>();
        int affectedRows = 0;
        if (added.Count > 0)
        {
          foreach (DataRow item in added)
          {
            row = item;
            Values.Add(row.Items);
          }
          if (Service == null) throw new GardaRia.Web.Services.UndefinedServiceException("(0x04AA9ACAEB8)");
          affectedRows += Service.Insert(Table.TableName, Values);
          foreach (DataRow item in added)
          {
            row = item;
            row.SetRowState(System.Data.DataRowState.Unchanged);
          }
          added.Clear();
        }
        added = null;
        // One Values list is reused for all three groups, so it must be cleared between them or a
        // later call would resend earlier rows.
        Values.Clear();
        if (modified.Count > 0)
        {
          foreach (DataRow item in modified)
          {
            row = item;
            Values.Add(row.Items);
          }
          if (Service == null) throw new GardaRia.Web.Services.UndefinedServiceException("(0x04AA9ACAEB7)");
          affectedRows += Service.Update(Table.TableName, Values);
          foreach (DataRow item in modified)
          {
            row = item;
            row.SetRowState(System.Data.DataRowState.Unchanged);
          }
          modified.Clear();
        }
        modified = null;
        Values.Clear();
        if (deleted.Count > 0)
        {
          foreach (DataRow item in deleted)
          {
            row = item;
            // A deleted row's values are cleared and only the ID field is written back, so the
            // delete call receives just the key.
            row.Items.Clear();
            row.Items[Talnenor.Server.API.Tables.Table.Fields.ID] = row.Items.ID;
            Values.Add(row.Items);
          }
          if (Service == null) throw new GardaRia.Web.Services.UndefinedServiceException("(0x04AA9ACAEB6)");
          affectedRows += Service.Delete(Table.TableName, Values);
          foreach (DataRow item in deleted)
          {
            row = item;
            Cursors.Remove(row.ID);
            Items.Remove(row.ID);
            row.Dispose();
          }
          deleted.Clear();
        }
        deleted = null;
        Values.Clear();
        Values = null;
        _Stopwatch.Stop();
      }
      catch (Exception x)
      {
        Errors.OnError(this, x);
        return false;
      }
      finally
      {
        _Stopwatch.Stop();
      }
      return true;
    }
    /// <summary>
    /// Returns the first match among cached rows in ID order. Failing that, it walks Cursors in
    /// cursor order, loading rows through the indexer, so a miss can load the whole table in
    /// batches. Match may receive null when a load fails, and cached rows are tested again in the
    /// second pass.
    /// </summary>
    internal DataRow Locate(Predicate<DataRow> Match)
    {
      DataRow result = null;
      if (Match == null) throw new ArgumentNullException("Match");
      if (Disposed) throw new ObjectDisposedException(GetType().FullName);
      if (Count > 0)
      {
        //  Se cauta prin nodurile deja incarcate
        DataRow candidate = null;
        if (Items.Count > 0)
        {
          foreach (DataRow item in Items.Values)
          {
            candidate = item;
            if (Match(candidate))
            {
              result = candidate;
              break;
            }
          } 
        }
        //  sau in toate nodurile din cursor.
        if (result == null)
        {
          foreach (long item in Cursors)
          {
            candidate = this[item];
            if (Match(candidate))
            {
              result = candidate;
              break;
            }
          }
        }
      }
      return result;
    }
    #region Nested Classes
    /// <summary>
    /// Walks the collection by position through ItemAt, so each Current can load rows lazily. Count
    /// is read again on every MoveNext, so IDs appended during enumeration are visited.
    /// </summary>
    private sealed class Enumerator : IEnumerator<DataRow>
    {
      #region Members
      private readonly DataRowCollection Collection;
      private bool Disposed = false;
      private bool EOF = false;
      private int CurrentIndex;
      #endregion Members
      #region Constructors
      public Enumerator(DataRowCollection Collection)
      {
        if (Collection == null) throw new ArgumentNullException("Collection");
        this.Collection = Collection;
        Reset();
      }
      ~Enumerator()
      { Dispose(); }
      #endregion Constructors
      #region IDisposable
      void IDisposable.Dispose()
      { Dispose(); }
      /// <summary>
      /// Only the first call does any work, so disposing twice or finalizing after Dispose is
      /// harmless.
      /// </summary>
      private void Dispose()
      {
        try
        {
          if (!Disposed)
          {
            Disposed = true;
            GC.SuppressFinalize(this);
          }
        }
        catch (Exception x)
        {
          Errors.OnWarning(this, x);
        }
        finally
        {
        }
      }
      #endregion IDisposable
      #region IEnumerator
      object IEnumerator.Current
      { get { return this.Current; } }
      #region Properties
      private int Count
      { get { if ((Disposed) || (Collection == null)) return 0; return Collection.Count; } }
      #endregion Properties
      #region IEnumerator<DataRow>
      public DataRow Current
      {
        get
        {
          if (Disposed) throw new ObjectDisposedException(GetType().FullName);
          // Out-of-range positions yield null instead of throwing, including before the first
          // MoveNext, when CurrentIndex is -1.
          if ((CurrentIndex >= 0) && (CurrentIndex < Count)) return Collection.ItemAt(CurrentIndex);
          return null;
        }
      }
      #endregion IEnumerator<DataRow>
      public bool MoveNext()
      {
        if (Disposed) throw new ObjectDisposedException(GetType().FullName);
        if (!EOF)
        {
          // After Reset, CurrentIndex is -1, so the first MoveNext lands on position 0.
          if (CurrentIndex < 0) CurrentIndex = 0;
          else CurrentIndex++;
          // Once EOF is set, MoveNext keeps returning false until Reset, even if Count later
          // grows.
          EOF = (CurrentIndex >= Count);
        }
        return (!EOF);
      }
      public void Reset()
      {
        if (Disposed) throw new ObjectDisposedException(GetType().FullName);
        CurrentIndex = -1;
        EOF = false;
      }
      #endregion IEnumerator
    }
    #endregion Nested Classes
  }
}
