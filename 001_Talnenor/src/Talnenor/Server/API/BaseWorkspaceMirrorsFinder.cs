/*
 * Finds, for a tag record in one table, another record it should be mirrored with, and reads and
 * rewrites each record's stored mirror list. Find drives the search. It checks the auto-merge mode
 * and the user's collaboration, then reads the record's metadata and collects candidates by shadow
 * UID or by case-insensitive name. Subclasses narrow those candidates by mode, existing mirrors
 * are dropped, and candidates the user collaborates on are preferred; shadow categories fall back
 * to content items or to attachments with matching file names. All SQL comes from Configuration as
 * format strings, with id lists spliced in batches of 10 or 50. Most helpers return sorted,
 * de-duplicated ids, each confirmed by its own existence query.
 */
using System;

using System.Data.Common;
using System.Diagnostics;
using System.Collections.Generic;

namespace Talnenor.Server.API
{
	/// <summary>
	/// Subclasses supply the company and shared mode filters and the merge step; every query here
	/// goes through the Configuration object and the connection passed in by the caller.
	/// </summary>
	public abstract class BaseWorkspaceMirrorsFinder
	{
		#region Fields

		/// <summary>
		/// Holds the SQL format strings, column names and command/reader helpers used by every
		/// query; each reader column name is lower-cased before comparison, so these names only
		/// match when lower-case. Set once by the constructor and never null.
		/// </summary>
		protected readonly BaseWorkspaceMirrorsFinderConfiguration Configuration;

		#endregion

		#region Search Methods

		/// <summary>
		/// Called by Find only for AutoMergeMode.Company and AutoMergeMode.Shared to narrow the
		/// candidate ids of record ID; Find tests the return for null and empty, so either ends the
		/// candidate path.
		/// </summary>
		protected abstract long[] ApplyCompanyAutoMode (DbConnection Connection, long ID, long[] items);
		protected abstract long[] ApplySharedAutoMode (DbConnection Connection, long ID, long[] items);

		public abstract bool Merge (DbConnection Connection, long User, long Source, long Target);

		/// <summary>
		/// Callback shape for PartialFindSame: it receives one batch and returns a found id, or 0
		/// or less when the batch has no match.
		/// </summary>
		private delegate long PartialFindSameDelegate (long[] Items);

		// -----------------------------------------------------------------
		// Partially searches same tags to evade the "ORA-01795 maximum number items in IN semantic" in Oracle, without a parameter
		// -----------------------------------------------------------------
		private long PartialFindSame (long[] items, PartialFindSameDelegate Func)
		{
			// Stays 0 unless a batch finds a match; the loop stops at the first positive result,
			// so later batches are never queried.
			long result = 0;
			if (Func == null) throw new ArgumentNullException ("Func");
			// -----------------------------------------------------------------
			// Note: In Oracle the IN statement is limited to 1000 items (2097151 in MySQL) therefore we must search in smaller batches
			//  ORA-01795 maximum number items in IN semantic
			// -----------------------------------------------------------------
			long[] subItems = new long[10];
			// The buffer holds 10 ids per batch and is reused for every call. Example: 23 items
			// give batches of 10, 10 and 3, with position moving 0, 10, 20, 23.
			int position = 0;
			while (result <= 0 && position < items.Length)
			{
				int count = items.Length - position;
				if (count > subItems.Length) count = subItems.Length;
				// Only the final batch can have fewer than 10 ids, so shrinking happens at most
				// once and the buffer never has to grow again.
				if (count < subItems.Length) Array.Resize (ref subItems, count);
				Array.Copy (items, position, subItems, 0, count);
				position += count;
				// Each batch has at most 10 ids, so the callback's FindSame call takes its direct
				// query path instead of recursing back here.
				result = Func (subItems);
			}
			return result;
		}

		#endregion

		#region Constructors

		/// <summary>
		/// Rejects a null configuration up front so every later member can use Configuration
		/// without checks.
		/// </summary>
		protected BaseWorkspaceMirrorsFinder (BaseWorkspaceMirrorsFinderConfiguration Configuration)
		{
			if (Configuration == null) throw new ArgumentNullException ("Configuration");
			this.Configuration = Configuration;
		}

		#endregion

		#region Find

		/// <summary>
		/// Returns the id of a record that ID should mirror for User under Mode, or 0 when none
		/// qualifies. Stages: same UID or name, narrowed by mode, existing mirrors removed, first
		/// candidate with an acceptable mirror list picked by FindSame; then, for shadow categories
		/// without a result, content items or attachments; finally any remaining candidate the user
		/// collaborates on overrides the earlier pick.
		/// </summary>
		protected long Find (DbConnection Connection, long User, long ID, AutoMergeMode Mode)
		{
			long result = 0;
			// Timed only for the debug trace in the finally block, which runs on every exit,
			// including the early returns of 0.
			Stopwatch Timer = Stopwatch.StartNew();
			try
			{
				// Only Company, Always and Shared continue; any other mode returns 0 without
				// touching the database.
				switch (Mode)
				{
					case AutoMergeMode.Company:
					case AutoMergeMode.Always:
					case AutoMergeMode.Shared:
						break;
					default:
						// -----------------------------------------------------------------
						// Mode = NotShared OR NotCompany OR None
						// -----------------------------------------------------------------
						return 0;
				}

				// User must be a collaborator of ID itself before any candidates are looked up.
				if (!IsWorkspaceCollaborator(Connection, User, ID)) return 0;

				// -----------------------------------------------------------------
				// For now we only accept a Tag as part of a collaboration
				// -----------------------------------------------------------------

				long category;
				string name;
				long creator;
				string uid;
				OptionsSet<long> mirrors;
				// Read returns true even when no row comes back, leaving name null, so the
				// empty-name check below is what rejects a missing record. Read also blanks uid
				// for non-shadow categories.
				if (!Read(Connection, User, ID, out category, out name, out creator, out uid, out mirrors)) return 0;
				if (string.IsNullOrEmpty(name)) return 0;
				if (category <= 0) return 0;

				// -----------------------------------------------------------------
				// A Folders (3699) or hidden category is not matched
				// -----------------------------------------------------------------
				if (category == SystemCategories.Folders || SystemCategories.IsHidden(category, false)) return 0;

				// Candidates sharing the shadow UID or, for non-shadow categories, the caption;
				// returned sorted, unique and existing, or null when the inputs are unusable.
				long[] items = FindSame(Connection, ID, User, category, name, uid);
				if (items != null && items.Length > 0)
				{
					// Always adds no filter and keeps every candidate; Company and Shared hand the
					// list to the subclass.
					switch (Mode)
					{
						case AutoMergeMode.Company:
							items = ApplyCompanyAutoMode(Connection, ID, items);
							break;
						case AutoMergeMode.Shared:
							items = ApplySharedAutoMode(Connection, ID, items);
							break;
					}
					// Dropping ids already in ID's mirror list keeps Find from proposing a record
					// ID is already mirrored with.
					if (!OptionsSet<long>.IsNullOrEmpty(mirrors))
					{
						// -----------------------------------------------------------------
						// Remove existing Mirrors from the results
						// -----------------------------------------------------------------
						items = Array.FindAll(items, delegate(long item) { return !(mirrors.Contains(item)); });
					}
				}
				// Picks the first candidate, in query order, that exists and whose own mirror list
				// does not contain its own id, or 0.
				if (items != null && items.Length > 0)
					result = FindSame(Connection, ID, User, items);

				// Shadow categories get a fallback search when the UID and name path found
				// nothing.
				if (SystemCategories.IsShadow(category))
				{
					// The body ends with an unconditional break, so it runs at most once and acts
					// as an if on result being 0 or less.
					while (!(result > 0))
					{
						switch (category)
						{
							case SystemCategories.Topics:
							case SystemCategories.MeetingWorkspaces:
							case SystemCategories.TaskWorkspaces:
								// -----------------------------------------------------------------
								// If the parent is shared in a Shadow
								// lets see if one of its Items is shared
								// -----------------------------------------------------------------
								items = FindInContentItems(Connection, User, ID, true);
								// items now holds these content items instead of the earlier
								// candidates, and the collaboration step below works on them.
								// Array.Find returns 0, the default for long, when every item
								// equals ID.
								if (items != null && items.Length > 0)
									result = Array.Find(items, delegate(long item) { return !(ID == item); });
								break;
							case SystemCategories.DocumentWorkspaces:
								// -----------------------------------------------------------------
								// If the parent is shared, lets see if one of its Attachments is shared
								// -----------------------------------------------------------------
								items = FindInAttachments(Connection, User, ID, uid);
								// Same pick over attachment ids; FindInAttachments returns null
								// for an empty uid, which Read produces for non-shadow categories
								// or a blank UID column.
								if (items != null && items.Length > 0)
									result = Array.Find(items, delegate(long item) { return !(ID == item); });
								break;
						}
						break;
					}
				}

				// Whatever items holds here, the filtered candidates or the shadow fallback ids,
				// is narrowed to records the user collaborates on by creator or by link.
				if (items != null && items.Length > 0)
					items = FindCollaboratedItems(Connection, User, ID, items);
				if (items != null && items.Length > 0)
				{
					// Mirrors are filtered again because the shadow fallback may have replaced
					// items with ids that were never filtered.
					if (!OptionsSet<long>.IsNullOrEmpty(mirrors))
					{
						// -----------------------------------------------------------------
						// Remove existing Mirrors from the results
						// -----------------------------------------------------------------
						items = Array.FindAll(items, delegate(long item) { return !(mirrors.Contains(item)); });
					}
					// -----------------------------------------------------------------
					// Note: Set the first valid value so it will give priority
					// -----------------------------------------------------------------
					long value = Array.Find(items, delegate(long item) { return !(ID == item); });
					// A collaborated candidate overrides any earlier result; the list is sorted
					// ascending, so this is the smallest id other than ID.
					if (value > 0) result = value;
				}
			}
			finally
			{
				Timer.Stop();
				Debug.WriteLine(Timer.Elapsed.ToString(), GetType().Name + ".Find(" + ID + ")");
			}
			return result;
		}
		/// <summary>
		/// Returns the first of items, other than ID, whose row exists and whose mirror list does
		/// not contain that row's own id. More than 10 ids are split into batches of 10 through
		/// PartialFindSame, stopping at the first batch with a hit.
		/// </summary>
		protected virtual long FindSame (DbConnection Connection, long ID, long User, long[] items)
		{
			if (items.Length > 10) return PartialFindSame(items, delegate(long[] subItems) { return FindSame(Connection, ID, User, subItems); });
			var field_id = Configuration.field_id;
			var field_mirrors = Configuration.field_mirrors;
			// Ids are joined with commas, e.g. 5, 12 and 40 give 5,12,40, and are formatted
			// straight into the command text instead of being bound as parameters.
			var cleanedItems = string.Join(",", Array.ConvertAll(items, delegate(long x) { return x.ToString(); }));
			var list = new List<long>();
			using (var command = Configuration.CreateCommand(Connection, string.Format(Configuration.FindSameCommandText2, cleanedItems)))
			using (var reader = Configuration.ExecuteReader(command))
			{
				if (reader != null)
				{
					while (reader.Read())
					{
						long subID = 0;
						OptionsSet<long> mirrors = null;
						// Columns are matched by lower-cased name; a non-positive id stops
						// scanning that row, and a NULL or non-positive id makes the row be
						// skipped.
						for (int i = 0; i < reader.FieldCount; i++)
							if (!reader.IsDBNull(i))
							{
								var name = reader.GetName(i).ToLower();
								if (name == field_id)
								{
									subID = reader.GetInt64(i);
									if (subID <= 0) break;
								}
								else if (name == field_mirrors)
								{
									var value = (reader.GetString(i) ?? "").Trim();
									// mirrors is only built from non-empty text; the assignment
									// relies on OptionsSet<long> converting from string.
									if (!string.IsNullOrEmpty(value)) mirrors = value;
								}
							}
						// Rows for ID itself are skipped, so a record never matches itself.
						if (subID <= 0 || ID == subID) continue;
						// Example: row 12 whose mirror text lists 3 and 7 is kept; row 12 whose
						// mirrors include 12 is dropped.
						if (mirrors == null || OptionsSet<long>.IsNullOrEmpty(mirrors) || !mirrors.Contains(subID))
							list.Add(subID);
					}
					// The reader is closed before the Exists queries below, which run new commands
					// on the same connection; an InvalidOperationException from Close is ignored.
					try
					{
						if (!reader.IsClosed) reader.Close();
					}
					catch (InvalidOperationException)
					{
					}
				}
			}
			// Candidates are checked one at a time, each with its own Exists query; the first that
			// exists wins and 0 means none did.
			foreach (var subID in list)
				if (Exists(Connection, Configuration.TableName, subID))
					return subID;
			return 0;
		}

		#endregion

		#region Read

		// Mirrors = text
		// Category = int64
		// Name = text
		// Creator = int64
		// UID = string

		private bool Read (DbConnection Connection, long User, long ID, out long Category, out string Name, out long Creator, out string UID, out OptionsSet<long> Mirrors)
		{
			// All outputs start empty so every early return leaves defined values. The result is
			// false only for a non-positive ID, an empty caption, or a non-positive or hidden
			// category; a missing row or a null reader still returns true.
			Category = 0;
			Name = null;
			Creator = 0;
			Mirrors = null;
			UID = null;
			if (!(ID > 0)) return false;
			// -----------------------------------------------------------------
			var field_caption = Configuration.field_caption;
			var field_uid = Configuration.field_uid;
			var field_creator = Configuration.field_creator;
			var field_mirrors = Configuration.field_mirrors;
			var field_objectid = Configuration.field_objectid;
			// -----------------------------------------------------------------
			// Note: Request without ACL level check, we only need the metadata of shared Tag to Merge
			// -----------------------------------------------------------------
			using (var command = Configuration.CreateCommand(Connection, string.Format(Configuration.ReadCommandText, ID)))
			using (var reader = Configuration.ExecuteReader(command))
			{
				if (reader != null)
				{
					string _mirrors = "";
					// Only the first row is read; later rows are ignored.
					if (reader.Read())
					{
						for (int i = 0; i < reader.FieldCount; i++)
							if (!reader.IsDBNull(i))
							{
								var name = reader.GetName(i).ToLower();
								if (name == field_caption)
								{
									Name = (reader.GetString(i) ?? "").Trim();
									if (string.IsNullOrEmpty(Name)) return false;
								}
								else if (name == field_uid)
								{
									UID = (reader.GetString(i) ?? "").Trim();
								}
								else if (name == field_mirrors)
								{
									_mirrors = (reader.GetString(i) ?? "").Trim();
								}
								else if (name == field_objectid)
								{
									Category = reader.GetInt64(i);
									// Hidden categories fail the whole read; Folders passes here
									// and is only rejected later by Find.
									if (Category <= 0 || SystemCategories.IsHidden(Category, false)) return false;
								}
								else if (name == field_creator)
								{
									Creator = reader.GetInt64(i);
									// A non-positive creator falls back to the requesting user; a
									// NULL creator column is skipped by the IsDBNull check and
									// leaves Creator at 0.
									if (!(Creator > 0)) Creator = User;
								}
							}
					}
					try
					{
						if (!reader.IsClosed) reader.Close();
					}
					catch (InvalidOperationException)
					{
					}
					// -----------------------------------------------------------------
					if (string.IsNullOrEmpty(UID) || !SystemCategories.IsShadow(Category)) UID = "";
					// Mirrors stays null when the column is NULL or blank, which Find treats the
					// same as an empty set.
					if (!string.IsNullOrEmpty(_mirrors)) Mirrors = _mirrors;
				}
			}
			return true;
		}

		#endregion

		#region FindSame

		/// <summary>
		/// Looks up records via FindSameCommandText1 with ID, UID and Name bound as parameters, and
		/// returns matching ids sorted, unique and existing. Returns null when ID or Category is
		/// non-positive or Name is empty.
		/// </summary>
		private long[] FindSame (DbConnection Connection, long ID, long User, long Category, string Name, string UID)
		{
			long[] result = null;
			if (ID > 0 && Category > 0 && !string.IsNullOrEmpty(Name))
			{
				using (var command = Configuration.CreateCommand(Connection, Configuration.FindSameCommandText1))
				{
					var list = new List<long>();

					var field_id = Configuration.field_id;
					var field_caption = Configuration.field_caption;
					var field_uid = Configuration.field_uid;
					var field_objectid = Configuration.field_objectid;

					Configuration.AddParameter(command, "@ID", System.Data.DbType.Int64).Value = ID;
					// UID is bound with size 64 and Name with size 255; Read has already trimmed
					// both.
					Configuration.AddParameter(command, "@UID", System.Data.DbType.String, 64).Value = UID;
					Configuration.AddParameter(command, "@Name", System.Data.DbType.String, 255).Value = Name;

					// Name-only matches wait in this queue so their collaborator checks, which run
					// their own commands, happen after the reader is closed.
					var queue = new Queue<long>();
					using (var reader = Configuration.ExecuteReader(command))
					{
						if (reader != null)
						{
							while (reader.Read())
							{
								long subID = 0;
								long subCategory = 0;
								string caption = null;
								string subUID = null;
								for (int i = 0; i < reader.FieldCount; i++)
									if (!reader.IsDBNull(i))
									{
										var name = reader.GetName(i).ToLower();
										if (name == field_id)
										{
											subID = reader.GetInt64(i);
											if (subID <= 0) break;
										}
										else if (name == field_caption)
											caption = (reader.GetString(i) ?? "").Trim();
										else if (name == field_uid)
											subUID = (reader.GetString(i) ?? "").Trim();
										else if (name == field_objectid)
										{
											subCategory = reader.GetInt64(i);
											// A row is rejected when its category is non-positive,
											// hidden or Folders, or when either side is a shadow
											// category and the two differ, so a shadow record only
											// matches the same shadow category.
											if (subCategory <= 0 || SystemCategories.IsHidden(subCategory, false)
												// -----------------------------------------------------------------
												// It cannot be a System Category (for now)
												// -----------------------------------------------------------------
												|| subCategory == SystemCategories.Folders
												)
											{
												subCategory = 0;
												break;
											}
											// -----------------------------------------------------------------
											// The Categories must be part of the same Collection
											//  Dossiers cannot be merged to Reports or Tables, etc...
											// -----------------------------------------------------------------
											if ((SystemCategories.IsShadow(subCategory) || SystemCategories.IsShadow(Category))
												&& subCategory != Category)
											{
												subCategory = 0;
												break;
											}
										}
									}
								// Rows need a positive id, an accepted category and a non-empty
								// caption. A shadow record is then accepted only through an equal,
								// non-empty UID and goes straight into the list; a non-shadow pair
								// is accepted through a case-insensitive caption match and queued.
								// Example: Name Budget matches caption BUDGET.
								if (subID <= 0 || subCategory <= 0 || string.IsNullOrEmpty(caption)) continue;
								// -----------------------------------------------------------------
								// The UID has precedence, but a Shadow must have the same UID
								// -----------------------------------------------------------------
								if (!string.IsNullOrEmpty(subUID) && UID == subUID)
									list.Add(subID);
								else if (!SystemCategories.IsShadow(subCategory) && !SystemCategories.IsShadow(Category) && string.Compare(caption, Name, true) == 0)
									queue.Enqueue(subID);
							}
							try
							{
								if (!reader.IsClosed) reader.Close();
							}
							catch (InvalidOperationException)
							{
							}
						}
					}
					// Queued name matches are kept only where User collaborates on that record;
					// UID matches skip this check.
					while (queue.Count > 0)
					{
						long subID = queue.Dequeue();
						if (IsWorkspaceCollaborator(Connection, User, subID))
							list.Add(subID);
					}
					// The combined list is sorted, de-duplicated and filtered to existing ids
					// before it is returned.
					result = RemoveNonExistTags(Connection, list).ToArray();
					list.Clear();
				}
			}
			return result;
		}

		#endregion

		#region Mirrors

		// -----------------------------------------------------------------
		// Note: returns only Mirror(s) that do exist in the Database
		// -----------------------------------------------------------------
		public long[] GetMirrors (DbConnection Connection, long User, long ID)
		{
			// Reads the stored mirror text for ID, converts it to ids and keeps only those Search
			// finds in the table. Never returns null; an empty array means no mirrors.
			long[] result = null;
			using (var command = Configuration.CreateCommand(Connection, string.Format(Configuration.GetMirrorsCommandText, ID)))
			{
				var text = Configuration.ExecuteStringScalar(command);
				if (!string.IsNullOrEmpty(text)) result = ((OptionsSet<long>)text).OptionsArray;
			}
			if (result != null && result.Length > 0)
				result = Search(Connection, Configuration.TableName, result);
			return result ?? new long[0];
		}
		public bool SetMirrors (DbConnection Connection, long User, long ID, params long[] Mirrors)
		{
			// Returns false without writing when no mirrors are given or ID is non-positive;
			// otherwise it always writes and returns true.
			if (Mirrors == null || Mirrors.Length <= 0 || ID <= 0) return false;
			// -----------------------------------------------------------------
			long[] items = null;
			// -----------------------------------------------------------------
			OptionsSet<long> mirrors = GetMirrors(Connection, User, ID);
			// The new ids are combined with the existing, already existence-checked set; the
			// conversions between OptionsSet<long> and long[] are implicit.
			if (OptionsSet<long>.IsNullOrEmpty(mirrors)) mirrors = Mirrors; else mirrors += Mirrors;
			// -----------------------------------------------------------------
			items = mirrors.OptionsArray;
			// Search drops ids no longer in the table and returns the rest ascending and unique,
			// which is the array whose OptionsText gets stored.
			if (items != null && items.Length > 0)
			{
				// -----------------------------------------------------------------
				// Remove non existent Tags
				// -----------------------------------------------------------------
				items = Search(Connection, Configuration.TableName, items);
			}
			// -----------------------------------------------------------------
			using (var command = Configuration.CreateCommand(Connection,
				string.Format(Configuration.SetMirrorsCommandText, (items == null || items.Length <= 0) ? "" : ((OptionsSet<long>)items).OptionsText, ID)
				))
			{
				// When no ids remain, the command is formatted with an empty string in place of
				// the list.
				Configuration.ExecuteNonQuery(command);
			}
			return true;
		}

		#endregion

    /// <summary>
    /// Returns the subset of Items that User collaborates on, with Tag passed to both queries,
    /// sorted and unique. Returns null for a non-positive User or null Items, and Items itself when
    /// it is empty.
    /// </summary>
    private long[] FindCollaboratedItems (DbConnection Connection, long User, long Tag, long[] Items)
    {
      if (User <= 0 || Items == null) return null;
      if (Items.Length <= 0) return Items;

      var list = new List<long>();

      var result = FindCollaboratedItemsByCreator(Connection, User, Tag, Items);
      if (result != null && result.Length > 0)
      {
        list.AddRange(result);
        // Ids found by creator are removed before the link query. Example: Items 4, 9, 15 with 9
        // found by creator leaves 4 and 15 for the link query.
        Items = Array.FindAll(Items, delegate (long ID) { return Array.IndexOf(result, ID) < 0; });
      }
      result = FindCollaboratedItemsByLink(Connection, User, Tag, Items);
      if (result != null && result.Length > 0)
        list.AddRange(result);

      // -----------------------------------------------------------------
      // Better performance if the values are ordered
      // -----------------------------------------------------------------
      if (list.Count > 1)
      {
        // Sorting, then removing entries equal to the previous one, leaves each id once; this
        // ascending order decides which id Find picks first.
        list.Sort();
        for (int i = 1; i < list.Count;)
          if (list[i] == list[i - 1])
            list.RemoveAt(i);
          else
            i++;
      }
      return list.ToArray();
    }
    /// <summary>
    /// Queries in batches of up to 50 ids, reusing one command and formatting User, the id list and
    /// Tag as arguments 0, 1 and 2; ids from all batches are concatenated unsorted.
    /// </summary>
    private long[] FindCollaboratedItemsByCreator(DbConnection Connection, long User, long Tag, long[] Items)
    {
      if (User <= 0 || Items == null) return null;
      if (Items.Length <= 0) return Items;

      int count = 0;
      var textItems = new System.Text.StringBuilder();
      var list = new List<long>();
      using (var command = Configuration.CreateCommand(Connection, ""))
      {
        for (int i = 0; i < Items.Length; i++)
        {
          var value = Items[i];
          if (textItems.Length > 0) textItems.Append(',');
          textItems.Append(value);
          count++;
          // A batch is sent when it reaches 50 ids or at the last item. Example: 120 items send
          // batches of 50, 50 and 20; 3 items send one batch of 3.
          if (count < 50 && i < Items.Length - 1) continue;
          command.CommandText = string.Format(Configuration.FindCollaboratedItemsByCreatorCommandText, User, textItems, Tag);
          textItems.Remove(0, textItems.Length);
          count = 0;
          var found = Configuration.ReadArray<long>(command);
          if (found != null && found.Length > 0) list.AddRange(found);
        }
      }
      return list.ToArray();
    }
    /// <summary>
    /// Same batching and arguments as the creator query, using the link command text.
    /// </summary>
    private long[] FindCollaboratedItemsByLink(DbConnection Connection, long User, long Tag, long[] Items)
    {
      if (User <= 0 || Items == null) return null;
      if (Items.Length <= 0) return Items;

      int count = 0;
      var textItems = new System.Text.StringBuilder();
      var list = new List<long>();
      using (var command = Configuration.CreateCommand(Connection, ""))
      {
        for (int i = 0; i < Items.Length; i++)
        {
          var value = Items[i];
          if (textItems.Length > 0) textItems.Append(',');
          textItems.Append(value);
          count++;
          if (count < 50 && i < Items.Length - 1) continue;
          command.CommandText = string.Format(Configuration.FindCollaboratedItemsByLinkCommandText, User, textItems, Tag);
          textItems.Remove(0, textItems.Length);
          count = 0;
          var found = Configuration.ReadArray<long>(command);
          if (found != null && found.Length > 0) list.AddRange(found);
        }
      }
      return list.ToArray();
    }

    #region FindInContentItems

    /// <summary>
    /// Collects ID's content items through GetShadowContentItemsCommandText, then keeps those in
    /// the Topics, MeetingWorkspaces and TaskWorkspaces categories. With Recursive set, kept items
    /// are expanded one more level; the inner call passes false.
    /// </summary>
    private long[] FindInContentItems (DbConnection Connection, long User, long ID, bool Recursive)
		{
			// -----------------------------------------------------------------
			// Reports, Tables, Tables and Collaborations
			// -----------------------------------------------------------------
			long[] items;
			using (var command = Configuration.CreateCommand(Connection, string.Format(Configuration.GetShadowContentItemsCommandText, ID)))
			{
				items = GetShadowContentItems(command, ID);
			}
			// -----------------------------------------------------------------
			return FindInContentItems(Connection, User, items, new long[3] { SystemCategories.Topics, SystemCategories.MeetingWorkspaces, SystemCategories.TaskWorkspaces }, Recursive);
			// -----------------------------------------------------------------
		}
		/// <summary>
		/// Filters Items to those in Categories via FindInContentItemsCommandText, 50 ids per
		/// query, and returns them sorted, unique and existing; null when Items is null or empty.
		/// </summary>
		private long[] FindInContentItems (DbConnection Connection, long User, long[] Items, long[] Categories, bool Recursive)
		{
			if (Items == null || Items.Length <= 0) return null;
			// Categories is required; an empty array throws the same exception as null.
			if (Categories == null || Categories.Length <= 0) throw new ArgumentNullException ("Categories");
			// -----------------------------------------------------------------
			// Note: Oracle does not support 'SELECT' in 'IN' clause
			// -----------------------------------------------------------------
			int count = 0;
			var textItems = new System.Text.StringBuilder();
			var list = new List<long>();
			// -----------------------------------------------------------------
			using (var command = Configuration.CreateCommand(Connection, ""))
			{
				for (int i = 0; i < Items.Length; i++)
				{
					var value = Items[i];
					if (textItems.Length > 0) textItems.Append(',');
					textItems.Append(value);
					count++;
					// Argument 0 is the batch of ids and argument 1 the category test: several
					// categories give IN (a,b,c), a single one gives = a.
					if (count < 50 && i < Items.Length - 1) continue;
					// -----------------------------------------------------------------
					command.CommandText = string.Format(Configuration.FindInContentItemsCommandText, textItems,
							// -----------------------------------------------------------------
							// Needed for Oracle, which requires one space between both strings
							// -----------------------------------------------------------------
							Categories.Length > 1 ? "IN (" + string.Join(",", Array.ConvertAll(Categories, C => C.ToString())) + ")" : "= " + Categories[0]
						);
					// -----------------------------------------------------------------
					textItems.Remove(0, textItems.Length);
					count = 0;
					// -----------------------------------------------------------------
					var found = Configuration.ReadArray<long>(command);
					if (found != null && found.Length > 0) list.AddRange(found);
				}
			}
			// -----------------------------------------------------------------
			if (list.Count > 0)
			{
				// Sorting lets the loop drop duplicates by comparing with the previous entry and
				// lets the merge below insert children in order.
				list.Sort();
				// The index only advances when the entry at i is kept, so removals need no index
				// adjustment.
				for (int i = 0; i < list.Count;)
					if (list[i] <= 0)
						list.RemoveAt(i);
					else if (i > 0 && list[i] == list[i - 1])
						list.RemoveAt(i);
					else if (!Recursive)
						i++;
					else
					{
						// -----------------------------------------------------------------
						// Recursive
						// -----------------------------------------------------------------
						var items = FindInContentItems(Connection, User, list[i], false);
						// items comes back sorted and unique from the non-recursive call, because
						// it ends in RemoveNonExistTags; the two-pointer merge below depends on
						// that.
						if (items != null && items.Length > 0)
						{
							// -----------------------------------------------------------------
							// Better performance if the values are ordered
							// -----------------------------------------------------------------
							int j = 0, k = 0;
							// j walks the children and k the list: equal values advance both, a
							// larger child skips a list entry, a smaller child is inserted at k.
							// Example: list 3, 8 with children 5, 8 gives 3, 5, 8.
							while (j < items.Length && k < list.Count)
							{
								if (items[j] == list[k])
								{
									j++;
									k++;
								}
								else if (items[j] > list[k])
									k++;
								else if (items[j] < list[k])
								{
									// An insertion at or before i shifts the current entry right,
									// so i moves with it and still points at the expanded id.
									if (!(k > i)) i++;
									list.Insert(k++, items[j++]);
								}
							}
							// Once the cursor is past index 1, Recursive is switched off and later
							// entries are kept without expansion. Children larger than every list
							// entry are then appended at the end.
							if (i > 1) Recursive = false;
							while (j < items.Length)
								list.Insert(k++, items[j++]);
						}
						i++;
					}
			}
			// Final pass sorts again, drops non-positive and duplicate ids and keeps only those
			// Exists confirms, one query per id.
			return RemoveNonExistTags(Connection, list).ToArray();
		}
		/// <summary>
		/// Reads id, thread and clone columns from Command's rows and returns every positive id
		/// among them, sorted and unique. ID is only validated here; the caller has already
		/// formatted it into the command.
		/// </summary>
		private long[] GetShadowContentItems (DbCommand Command, long ID)
		{
			if (!(ID > 0)) throw new ArgumentOutOfRangeException ("ID");
			var list = new List<long>();
			// -----------------------------------------------------------------
			var field_id = Configuration.field_id;
			var field_threadid = Configuration.field_threadid;
			var field_cloneid = Configuration.field_cloneid;
			// -----------------------------------------------------------------
			using (var reader = Configuration.ExecuteReader(Command))
			{
				if (reader != null)
				{
					while (reader.Read())
					{
						long subID = 0, thread = 0, clone = 0;
						for (int i = 0; i < reader.FieldCount; i++)
						{
							var name = reader.GetName(i).ToLower();
							if (name == field_id)
							{
								subID = reader.GetInt64(i);
								if (subID <= 0) break;
							}
							else if (name == field_threadid)
							{
								thread = reader.GetInt64(i);
								// A thread or clone equal to the row id is zeroed here, but this
								// only catches it when the id column came first, which is why the
								// adds below compare again.
								if (thread <= 0 || thread == subID) thread = 0;
							}
							else if (name == field_cloneid)
							{
								clone = reader.GetInt64(i);
								if (clone <= 0 || clone == subID) clone = 0;
							}
						}
						if (subID <= 0) continue;
						list.Add(subID);
						if (thread > 0 && thread != subID) list.Add(thread);
						if (clone > 0 && clone != subID) list.Add(clone);
					}
					try
					{
						if (!reader.IsClosed) reader.Close();
					}
					catch (InvalidOperationException)
					{
					}
				}
			}
			// -----------------------------------------------------------------
			if (list.Count > 1)
			{
				// -----------------------------------------------------------------
				// Better performance if the values are ordered
				// -----------------------------------------------------------------
				list.Sort();
				for (int i = 1; i < list.Count;)
					if (list[i] == list[i - 1])
						list.RemoveAt(i);
					else
						i++;
			}
			return list.ToArray();
		}

		#endregion

		#region FindInAttachments

		/// <summary>
		/// Returns ids, among the rows of GetShadowParentsCommandText for ID, whose normalized
		/// names appear in the names GetNames returns for ID and UID; null when UID is empty.
		/// </summary>
		private long[] FindInAttachments (DbConnection Connection, long User, long ID, string UID)
		{
			if (string.IsNullOrEmpty(UID)) return null;
			// -----------------------------------------------------------------
			long[] items;
			// The parent rows are parsed by GetShadowContentItems, so their thread and clone ids
			// are searched too.
			using (var command = Configuration.CreateCommand(Connection, string.Format(Configuration.GetShadowParentsCommandText, ID)))
			{
				items = GetShadowContentItems(command, ID);
			}
			// -----------------------------------------------------------------
			return GetShadowAttachments(Connection, User, ID, items, UID);
			// -----------------------------------------------------------------
		}
		/// <summary>
		/// Returns the distinct names for ID and UID, each ending in its extension, sorted
		/// case-insensitively in the current culture so GetShadowAttachments can binary-search them
		/// with the same comparer.
		/// </summary>
		private string[] GetNames (DbConnection Connection, long ID, string UID)
		{
			var list = new List<string>();
			using (var command = Configuration.CreateCommand(Connection, string.Format(Configuration.GetNamesCommandText, ID)))
			{
				Configuration.AddParameter(command, "@UID", System.Data.DbType.String, 64).Value = UID;
				using (var reader = Configuration.ExecuteReader(command))
				{
					if (reader != null)
					{
						var field_name = Configuration.field_name;
						var field_extension = Configuration.field_extension;
						while (reader.Read())
						{
							string name = "";
							string extension = "";
							for (int i = 0; i < reader.FieldCount; i++)
								if (!reader.IsDBNull(i))
								{
									var column = reader.GetName(i).ToLower();
									if (column == field_name)
									{
										name = (reader.GetString(i) ?? "").Trim();
										if (string.IsNullOrEmpty(name)) break;
									}
									else if (column == field_extension)
									{
										extension = (reader.GetString(i) ?? "").Trim();
									}
								}
							if (string.IsNullOrEmpty(name)) continue;
							// Extensions are normalized to start with a dot and appended unless
							// already present. Example: report with pdf gives report.pdf,
							// report.PDF with .pdf stays, and report with no extension gets a
							// trailing dot.
							if (string.IsNullOrEmpty(extension)) extension = ".";
							else if (!extension.StartsWith(".")) extension = "." + extension;
							if (!name.EndsWith(extension, StringComparison.CurrentCultureIgnoreCase)) name += extension;
							list.Add(name);
						}
						try
						{
							if (!reader.IsClosed) reader.Close();
						}
						catch (InvalidOperationException)
						{
						}
					}
				}
			}
			// -----------------------------------------------------------------
			if (list.Count > 1)
			{
				// Duplicates are removed with a case-insensitive compare, so names differing only
				// in case count once.
				list.Sort(StringComparer.CurrentCultureIgnoreCase);
				for (int i = 1; i < list.Count;)
					if (string.Compare(list[i], list[i - 1], true) == 0)
						list.RemoveAt(i);
					else
						i++;
			}
			return list.ToArray();
		}
		/// <summary>
		/// Queries Items in batches of 50 through GetShadowAttachmentsCommandText, normalizes each
		/// row's name exactly as GetNames does and keeps the row id when that name is in names; the
		/// result is neither sorted nor unique. Returns null for null Items or no names, and Items
		/// when it is empty.
		/// </summary>
		private long[] GetShadowAttachments (DbConnection Connection, long User, long ID, long[] Items, string UID)
		{
			if (Items == null) return null;
			if (Items.Length <= 0) return Items;
			// -----------------------------------------------------------------
			var names = GetNames(Connection, ID, UID);
			if (names == null || names.Length <= 0) return null;
			// -----------------------------------------------------------------
			int count = 0;
			var textItems = new System.Text.StringBuilder();
			var list = new List<long>();
			using (var command = Configuration.CreateCommand(Connection, ""))
			{
				for (int i = 0; i < Items.Length; i++)
				{
					var value = Items[i];
					if (textItems.Length > 0) textItems.Append(',');
					textItems.Append(value);
					count++;
					if (count < 50 && i < Items.Length - 1) continue;
					// -----------------------------------------------------------------
					command.CommandText = string.Format(Configuration.GetShadowAttachmentsCommandText, textItems);
					// -----------------------------------------------------------------
					textItems.Remove(0, textItems.Length);
					count = 0;
					// -----------------------------------------------------------------
					using (var reader = Configuration.ExecuteReader(command))
					{
						if (reader != null)
						{
							var field_id = Configuration.field_id;
							var field_name = Configuration.field_name;
							var field_extension = Configuration.field_extension;
							while (reader.Read())
							{
								long subID = 0;
								string name = "";
								string extension = "";
								for (int j = 0; j < reader.FieldCount; j++)
									if (!reader.IsDBNull(j))
									{
										var column = reader.GetName(j).ToLower();
										if (column == field_id)
										{
											subID = reader.GetInt64(j);
											if (subID <= 0) break;
										}
										else if (column == field_name)
										{
											name = (reader.GetString(j) ?? "").Trim();
											if (string.IsNullOrEmpty(name)) break;
										}
										else if (column == field_extension)
										{
											extension = (reader.GetString(j) ?? "").Trim();
										}
									}
								if (subID <= 0 || string.IsNullOrEmpty(name)) continue;
								if (string.IsNullOrEmpty(extension)) extension = ".";
								else if (!extension.StartsWith(".")) extension = "." + extension;
								// Identical normalization on both sides makes report with pdf here
								// equal report.pdf from GetNames; BinarySearch needs names sorted
								// with this comparer, which GetNames provides.
								if (!name.EndsWith(extension, StringComparison.CurrentCultureIgnoreCase)) name += extension;
								// -----------------------------------------------------------------
								if (Array.BinarySearch(names, name, StringComparer.CurrentCultureIgnoreCase) >= 0)
									list.Add(subID);
							}
							try
							{
								if (!reader.IsClosed) reader.Close();
							}
							catch (InvalidOperationException)
							{
							}
						}
					}
				}
			}
			// -----------------------------------------------------------------
			return list.ToArray();
		}

		#endregion

		#region RemoveNonExistTags

		/// <summary>
		/// Sorts List in place, drops non-positive and repeated ids, removes ids Exists cannot
		/// find, and returns the same list instance. Example: 9, 0, 4, 9 becomes 4, 9 when both
		/// exist.
		/// </summary>
		private List<long> RemoveNonExistTags (DbConnection Connection, List<long> List)
		{
			if (List.Count > 0)
			{
				List.Sort();
				for (int i = 0; i < List.Count;)
					if (!(List[i] > 0))
						List.RemoveAt(i);
					else if (i > 0 && List[i - 1] == List[i])
						List.RemoveAt(i);
					else if (!Exists(Connection, Configuration.TableName, List[i]))
						List.RemoveAt(i);
					else
						i++;
			}
			return List;
		}

		#endregion
		
		#region IsWorkspaceCollaborator

		/// <summary>
		/// True only when the collaborator query for User and ID returns User itself; non-positive
		/// ids return false without a query.
		/// </summary>
		private bool IsWorkspaceCollaborator (DbConnection Connection, long User, long ID)
		{
			if (User <= 0 || ID <= 0) return false;
			using (var command = Configuration.CreateCommand(Connection, string.Format(Configuration.GetWorkspaceCollaboratorCommandText, User, ID)))
			{
				long collaborator = Configuration.ExecuteScalar<long>(command, true);
				return (collaborator == User);
			}
		}

		#endregion

		#region Search

		/// <summary>
		/// Confirms ID by a scalar query on Table that must return the same id; an empty Table
		/// throws, a non-positive ID returns false without a query.
		/// </summary>
		public bool Exists (DbConnection Connection, string Table, long ID)
		{
			if (string.IsNullOrEmpty(Table)) throw new ArgumentNullException ("Table");
			if (!(ID > 0)) return false;
			using (var command = Configuration.CreateCommand(Connection, string.Format(Configuration.ExistsCommandText, Table, ID)))
			{
				long value = Configuration.ExecuteScalar<long>(command, true);
				return (value == ID);
			}
		}
		/// <summary>
		/// Returns the ids of Items found in Table, queried in batches of 50, sorted and unique. A
		/// null input gives an empty array and an empty input is returned as is, both before Table
		/// is checked.
		/// </summary>
		private long[] Search (DbConnection Connection, string Table, long[] Items)
		{
			if (Items == null) return new long[0];
			if (!(Items.Length > 0)) return Items;
			if (string.IsNullOrEmpty(Table)) throw new ArgumentNullException ("Table");
		
			int count = 0;
			var textItems = new System.Text.StringBuilder();
			var result = new List<long>();
			using (var command = Configuration.CreateCommand(Connection, ""))
			{
				for (int i = 0; i < Items.Length; i++)
				{
					var value = Items[i];
					if (textItems.Length > 0) textItems.Append(',');
					textItems.Append(value);
					count++;
					// Example: 51 ids send one batch of 50 and then a batch of 1.
					if (count < 50 && i < Items.Length - 1) continue;
					// -----------------------------------------------------------------
					command.CommandText = string.Format(Configuration.SearchCommandText, Table, textItems);
					// -----------------------------------------------------------------
					textItems.Remove(0, textItems.Length);
					count = 0;
					// -----------------------------------------------------------------
					long[] items = Configuration.ReadArray<long>(command);
					if (items != null && items.Length > 0) result.AddRange(items);
				}
			}
			// -----------------------------------------------------------------
			// Better performance if the values are ordered
			// -----------------------------------------------------------------
			if (result.Count > 1)
			{
				result.Sort();
				for (int i = 1; i < result.Count;)
					if (result[i] == result[i - 1])
						result.RemoveAt(i);
					else
						i++;
			}
			// -----------------------------------------------------------------
			return result.ToArray();
		}

		#endregion
	}
}
