/*
 * Carries the details of synchronization events from the code that raises them to the handlers.
 * Each type checks its constructor arguments and throws on missing or out-of-range values. Most
 * properties have private setters. Only the values a handler is meant to answer with have public
 * setters: ID, Cancel, Handled and NewInfo. Each type also has a private parameterless constructor
 * that only builds its static Empty instance with default values.
 */
using System;
using System.Data;

namespace Talnenor.Server.Client.Exchange
{
	using Data;
	using Server.API.Exchange;

	public class ObjectSynchronizedEventArgs : EventArgs
	{
		private string tableName;
		/// <summary>
		/// Maps the five known IMP_ table names to display labels. Any other name is returned
		/// unchanged, including the "" of Empty.
		/// </summary>
		public string Caption
		{
			get
			{
				switch (TableName)
				{
					case "IMP_Users":
						return "People";
					case "IMP_TagsTypes":
						return "Categories";
					case "IMP_Tags":
						return "Tags";
					case "IMP_ContentItems":
						return "Content Items";
					case "IMP_Documents":
						return "Documents";
					default: 
						return TableName;
				}
			}
		}
		private ObjectSynchronizedEventArgs()
		{
			TableName = "";
		}
		/// <summary>
		/// Chains to the private constructor first so TableName starts as "". The name is trimmed,
		/// so " IMP_Tags " gets the caption "Tags". A whitespace-only name passes IsNullOrEmpty and
		/// trims down to "".
		/// </summary>
		public ObjectSynchronizedEventArgs(string TableName) : this()
		{
			if (string.IsNullOrEmpty(TableName))
				throw new ArgumentNullException("TableName");
			this.TableName = TableName.Trim();
		}
		public string TableName
		{
			get { return tableName; }
			private set { tableName = value; }
		}
		/// <summary>
		/// Built by the private constructor, so its TableName is "" and its Caption is also "".
		/// </summary>
		public static readonly ObjectSynchronizedEventArgs Empty = new ObjectSynchronizedEventArgs();
	}

	public sealed class ItemSynchronizeEventArgs : EventArgs
	{
		private SynchronizeAction action;
		private System.Data.DataRow row;
		private string table;
		/// <summary>
		/// Unlike ObjectSynchronizedEventArgs, the table name is stored without trimming.
		/// </summary>
		public ItemSynchronizeEventArgs(string Table, System.Data.DataRow Row, SynchronizeAction Action) : this()
		{
			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");
			if (Row == null)
				throw new ArgumentNullException("Row");
			this.Table = Table;
			this.Row = Row;
			this.Action = Action;
		}
		private ItemSynchronizeEventArgs()
		{
			Row = null;
			Table = null;
			Action = SynchronizeAction.Undefined;
		}
		public SynchronizeAction Action
		{
			get { return action; }
			private set { action = value; }
		}
		public System.Data.DataRow Row
		{
			get { return row; }
			private set { row = value; }
		}
		public string Table
		{
			get { return table; }
			private set { table = value; }
		}
		~ItemSynchronizeEventArgs()
		{
		}

		/// <summary>
		/// Row and Table are null here and Action is Undefined, so code that reads Empty must allow
		/// for nulls.
		/// </summary>
		public static readonly ItemSynchronizeEventArgs Empty = new ItemSynchronizeEventArgs();
	}

	public sealed class BeforeNewClientItemSynchronizeEventArgs : EventArgs
	{
		private string table;
		private DataRow row;
		private ClientID id;
		private bool cancel;
		private bool handled;
		/// <summary>
		/// Only Table and Row are fixed at construction. ID, Cancel and Handled start at 0, false
		/// and false, and handlers may change them.
		/// </summary>
		public BeforeNewClientItemSynchronizeEventArgs(string Table, DataRow Row) : this()
		{
			if (string.IsNullOrEmpty(Table))
				throw new ArgumentNullException("Table");
			if (Row == null)
				throw new ArgumentNullException("Row");
			this.Table = Table;
			this.Row = Row;
		}
		private BeforeNewClientItemSynchronizeEventArgs()
		{
			Row = null;
			ID = 0;
			Cancel = false;
			Handled = false;
		}

		public string Table
		{
			get { return table; }
			private set { table = value; }
		}

		public DataRow Row
		{
			get { return row; }
			private set { row = value; }
		}

		public ClientID ID
		{
			get { return id; }
			set { id = value; }
		}

		public bool Cancel
		{
			get { return cancel; }
			set { cancel = value; }
		}

		public bool Handled
		{
			get { return handled; }
			set  { handled = value; }
		}
		~BeforeNewClientItemSynchronizeEventArgs()
		{
		}

		/// <summary>
		/// The new modifier hides EventArgs.Empty, so BeforeNewClientItemSynchronizeEventArgs.Empty
		/// gives this typed instance rather than the base one.
		/// </summary>
		public static readonly new BeforeNewClientItemSynchronizeEventArgs Empty = new BeforeNewClientItemSynchronizeEventArgs();
	}

	public sealed class TagEventArgs : EventArgs
	{
		private long? id;
		private long objectID;
		private long itemID;
		private long tagID;
		private bool handled;
		/// <summary>
		/// Checks run in the order ObjectID, ItemID, TagID, ID, and the first value that is not
		/// positive throws. ID is optional. Null skips its check and leaves the null set by the
		/// private constructor. For example, (5, 7, 9, null) is accepted with a null ID, but (5, 7,
		/// 9, 0) throws for "ID".
		/// </summary>
		public TagEventArgs(long ObjectID, long ItemID, long TagID, long? ID) : this()
		{
			if (ObjectID > 0) this.ObjectID = ObjectID; else throw new ArgumentOutOfRangeException("ObjectID");
			if (ItemID > 0) this.ItemID = ItemID; else throw new ArgumentOutOfRangeException("ItemID");
			if (TagID > 0) this.TagID = TagID; else throw new ArgumentOutOfRangeException("TagID");
			if (ID != null) if (ID > 0) this.ID = ID; else throw new ArgumentOutOfRangeException("ID");
		}
		/// <summary>
		/// Passes null, so ID stays unset.
		/// </summary>
		public TagEventArgs(long ObjectID, long ItemID, long TagID) : this(ObjectID, ItemID, TagID, null)
		{
		}
		private TagEventArgs()
		{
			ObjectID = 0;
			ItemID = 0;
			TagID = 0;
			ID = null;
			Handled = false;
		}

		public long? ID
		{
			get { return id; }
			private set { id = value; }
		}

		public long ObjectID
		{
			get { return objectID; }
			private set { objectID = value; }
		}

		public long ItemID
		{
			get { return itemID; }
			private set { itemID = value; }
		}

		public long TagID
		{
			get { return tagID; }
			private set { tagID = value; }
		}

		public bool Handled
		{
			get { return handled; }
			set { handled = value; }
		}
		~TagEventArgs()
		{
		}

		public static readonly new TagEventArgs Empty = new TagEventArgs();
	}

	public sealed class SynchronizeProgressEventArgs : EventArgs
	{
		private SynchronizeStage stage;
		private string table;
		/// <summary>
		/// Unlike the other types, a null table name is accepted and stored as "". Any other name
		/// is trimmed.
		/// </summary>
		public SynchronizeProgressEventArgs(string Table, SynchronizeStage Stage) : this()
		{
			if (Table == null)
				this.Table = "";
			else
				this.Table = Table.Trim();
			this.Stage = Stage;
		}
		private SynchronizeProgressEventArgs()
		{
			// Idle with an empty table is the default state carried by Empty.
			Stage = SynchronizeStage.Idle;
			Table = "";
		}

		public SynchronizeStage Stage
		{
			get { return stage; }
			private set { stage = value; }
		}

		public string Table
		{
			get { return table; }
			private set { table = value; }
		}
		~SynchronizeProgressEventArgs()
		{
		}

		public static readonly SynchronizeProgressEventArgs Empty = new SynchronizeProgressEventArgs();
	}

	public sealed class SharePointAccountEventArgs : EventArgs
	{
		private bool handled;
		private string newInfo;
		private long id;
		public long ID
		{
			get { return id; }
			private set { id = value; }
		}
		private string info;
		public string Info
		{
			get { return info; }
			private set { info = value; }
		}

		/// <summary>
		/// The getter falls back to Info until a new value is set, so it never returns null once
		/// Info has been set. Setting null clears both the new value and Handled. Any other value
		/// is trimmed, and Handled becomes true only when it differs from Info by ordinal
		/// comparison. With Info "abc", setting " abc " leaves Handled false, while setting "xyz"
		/// or "ABC" makes it true.
		/// </summary>
		public string NewInfo
		{
			get
			{
				return newInfo ?? Info;
			}
			set
			{
				if (value == null)
				{
					newInfo = null;
					handled = false;
				}
				else
				{
					newInfo = value.Trim();
					handled = newInfo != Info;
				}
			}
		}

		/// <summary>
		/// Has no setter, so it can change only as a side effect of assigning NewInfo.
		/// </summary>
		public bool Handled
		{
			get { return handled; }
		}

		/// <summary>
		/// ID must be positive. A null Info is stored as "" and any other Info is trimmed, so
		/// NewInfo comparisons run against trimmed text.
		/// </summary>
		public SharePointAccountEventArgs(long ID, string Info) : this()
		{
			if (ID <= 0)
				throw new ArgumentOutOfRangeException("ID");
			this.ID = ID;
			this.Info = (Info ?? "").Trim();
		}
		private SharePointAccountEventArgs()
		{
			newInfo = null;
			Info = "";
			ID = 0;
			handled = false;
		}
		~SharePointAccountEventArgs()
		{
		}

		public static readonly new SharePointAccountEventArgs Empty = new SharePointAccountEventArgs();
	}

	public sealed class InsertCollaborationItemEventArgs : EventArgs
	{
		private long? systemID;
		private long id;
		private string key;
		private string name;
		private int type;
		private string url;
		/// <summary>
		/// Checks run in the order SystemID (only when it is given), ID, Type, Key, Url, Name, and
		/// the first failure throws. Key, Url and Name are stored untrimmed, so whitespace-only
		/// strings pass.
		/// </summary>
		public InsertCollaborationItemEventArgs(long? SystemID,  long ID, string Key, string Name, int Type, string Url) : this()
		{
			if (SystemID != null)
				if (SystemID <= 0)
					throw new ArgumentOutOfRangeException("SystemID");
			if (ID <= 0)
				throw new ArgumentOutOfRangeException("ID");
			if (Type <= 0)
				throw new ArgumentOutOfRangeException("Type");
			if (string.IsNullOrEmpty(Key))
				throw new ArgumentNullException("Key");
			if (string.IsNullOrEmpty(Url))
				throw new ArgumentNullException("Url");
			if (string.IsNullOrEmpty(Name))
				throw new ArgumentNullException("Name");
			this.SystemID = SystemID;
			this.Type = Type;
			this.ID = ID;
			this.Key = Key;
			this.Url = Url;
			this.Name = Name;
		}
		/// <summary>
		/// Leaves SystemID, Key, Url and Name null and both numbers 0, values that the public
		/// constructor rejects.
		/// </summary>
		private InsertCollaborationItemEventArgs()
		{
			SystemID = null;
			Type = 0;
			ID = 0;
			Key = null;
			Url = null;
			Name = null;
		}

		public long? SystemID
		{
			get { return systemID; }
			private set { systemID = value; }
		}

		public long ID
		{
			get { return id; }
			private set { id = value; }
		}

		public string Key
		{
			get { return key; }
			private set { key = value; }
		}

		public string Name
		{
			get { return name; }
			private set { name = value; }
		}

		public int Type
		{
			get { return type; }
			private set { type = value; }
		}

		public string Url
		{
			get { return url; }
			private set { url = value; }
		}
		~InsertCollaborationItemEventArgs()
		{
		}

		public static readonly new InsertCollaborationItemEventArgs Empty = new InsertCollaborationItemEventArgs();
	}
}
