/*
 * Keeps a table's columns keyed by field name, compared case-insensitively under the current
 * culture, so lookup and enumeration follow sorted name order, not the order fields were added.
 * Add wraps each field in a column bound to the owning table, and Dispose disposes the columns and
 * drops the list.
 */
using System;
using System.Data;
using System.Collections.Generic;

using Talnenor.Server.API.Tables;

namespace Talnenor.Server.Client.Data
{
	public sealed class DataColumnCollection : DataItemCollection<DataColumn>
	{
		private SortedList<string, DataColumn> Items;

		internal DataColumnCollection(DataTable Table) : base(Table)
		{
			// "Id" and "ID" are one key, and positions from IndexOf or the int indexer shift when
			// a name sorting earlier is added.
			Items = new SortedList<string, DataColumn>(StringComparer.CurrentCultureIgnoreCase);
		}

		public override void Dispose()
		{
			try
			{
				if (Items != null)
				{
					foreach (DataColumn Column in Items.Values)
					{
						if (Column != null) Column.Dispose();
					}
					Items.Clear();
				}
			}
			finally
			{
				// In finally so the list is dropped even if a column's Dispose throws.
				Items = null;
			}
		}

		public override int Count
		{
			get
			{
				if (Disposed) throw new ObjectDisposedException(GetType().FullName);
				if (Items == null) throw new NullReferenceException("UNDEFINED COLLECTION");
				return Items.Count;
			}
		}

		public override IEnumerator<DataColumn> GetEnumerator()
		{
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (Items == null) throw new NullReferenceException("UNDEFINED COLLECTION");
			return Items.Values.GetEnumerator();
		}

		internal int Add(params Field[] Fields)
		{
			int Result = 0;
			if (Fields == null || Fields.Length <= 0) throw new ArgumentNullException("Fields");
			if (Disposed) throw new ObjectDisposedException(GetType().FullName);
			if (Items == null) throw new NullReferenceException("UNDEFINED COLLECTION");
			// Fields are added one by one, so when a later field is empty or duplicated, earlier
			// ones stay added.
			foreach (Field Field in Fields)
			{
				if (string.IsNullOrEmpty(Field.Name)) throw new NullReferenceException("UNDEFINED FIELD");
				if (Items.ContainsKey(Field.Name)) throw new DuplicateNameException("FIELD [" + Field.Name + "] ALREADY ADDED");
				Items.Add(Field.Name, new DataColumn(Table, Field));
				Result++;
			}
			return Result;
		}

		public bool Contains(string Name)
		{
			return !string.IsNullOrEmpty(Name) && Count > 0 && Items.ContainsKey(Name);
		}

		public int IndexOf(string Name)
		{
			if (Contains(Name)) return Items.IndexOfKey(Name);
			return -1;
		}

		public DataColumn this[int Index]
		{
			get
			{
				// An out-of-range index gives null instead of throwing.
				if (Index >= 0 && Index < Count) return Items.Values[Index];
				else return null;
			}
		}

		public DataColumn this[string Name]
		{
			get
			{
				DataColumn Result = null;
				if (string.IsNullOrEmpty(Name)) throw new ArgumentNullException("Name");
				if (Count > 0) if (!Items.TryGetValue(Name, out Result)) Result = null;
				return Result;
			}
		}
	}
}
