/*
 * Picks out rows of the local Tags, People, TagsTypes, ContentItems and Documents tables that
 * still await synchronization, and decides which of them may be sent for a given workspace. Each
 * class passes its own name and the workspace to ClientObjectCollection. It supplies a fill query
 * returning id, synchid and deleted for rows whose synched flag is null or 0, plus an identifier
 * query with an Int64 @ID parameter. ValidateItem overrides reject items whose parent or thread is
 * not synchronized yet and set IsRepeat so they are tried again later. IsLinked overrides walk
 * parent or thread chains in the database, carrying a Stack of visited IDs so a cycle ends the
 * walk with false.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Diagnostics;

using Microsoft.Win32;

using Talnenor.Server.API;
using Talnenor.Server.Client.Helpers;

namespace Talnenor.Server.Client.Exchange
{
	/// <summary>
	/// Collection of tags. Groups and hidden system categories are left out, publicity is refreshed
	/// before sending, and folders wait for their parent folder.
	/// </summary>
	internal sealed class TagsClientContentCollection : ClientObjectCollection
	{
		private DbCommand GetCategoryIDCommand = null;
		private DbCommand IsCategoryCommand = null;

		public TagsClientContentCollection(long Workspace)
			: base("IMP_Tags", Workspace)
		{
		}

		~TagsClientContentCollection()
		{
		}

		/// <summary>
		/// The finally block clears both fields even if disposing one command throws, so a later
		/// call never reuses a disposed command; base.Dispose then runs last.
		/// </summary>
		public override void Dispose()
		{
			try
			{
				if(GetCategoryIDCommand != null)
					GetCategoryIDCommand.Dispose();
				if (IsCategoryCommand != null)
					IsCategoryCommand.Dispose();
			}
			finally
			{
				GetCategoryIDCommand = null;
				IsCategoryCommand = null;
			}

			base.Dispose();
		}

		protected override DbCommand CreateFillCommand()
		{
			DbCommand Command = null;
			string CommandText;
			try
			{
				// The hidden category IDs are joined with commas into the NOT IN list, so two
				// hidden IDs give a clause of the form NOT ([objectid] IN (a,b)).
				CommandText = "SELECT [ID] AS [id],[synchid] AS [synchid], [deleted] AS [deleted] FROM [Tags] WHERE (IsGroup IS NULL OR IsGroup = 0)" + "  AND " +
					"([synched] IS NULL OR [synched] = 0) AND NOT ([objectid] IN (" + string.Join(",", Array.ConvertAll<long, string>(SystemCategories.HiddenCategories, C => C.ToString())) + "))";
				Command = SqlHelper.CreateCommand(CommandText);
				Command.CommandText = CommandText;
			}
			catch (Exception e)
			{
				this.OnError(e);
			}

			return Command;
		}

		protected override DbCommand CreateIdentifierCommand()
		{
			DbCommand Command = null;
			try
			{
				// Besides the tag's own columns, the joins add the creator's email, the category
				// name and the parent tag's synchid, returned as parent. LIMIT 1 keeps a single
				// row per ID.
				Command = SqlHelper.CreateCommand("SELECT Tags.ID, Tags.UID, Tags.caption, Tags.creator, Tags.IsPublic, Tags.company, Tags.objectid, People.email AS creatoremail, TagsTypes.Name AS categoryname, Tags_1.synchid AS parent" +
						" FROM Tags LEFT OUTER JOIN Tags Tags_1 ON Tags.selfparent = Tags_1.ID LEFT OUTER JOIN People ON Tags.creator = People.id LEFT OUTER JOIN TagsTypes ON Tags.objectid = TagsTypes.id WHERE Tags.ID = @ID LIMIT 1");

				DbParameter Parameter = Command.CreateParameter();
				Parameter.ParameterName = "@ID";
				Parameter.DbType = DbType.Int64;
				Command.Parameters.Add(Parameter);
			}
			catch (Exception e)
			{
				this.OnError(e);
			}

			return Command;
		}

		/// <summary>
		/// Order matters: publicity is corrected first, then the category is checked, then folder
		/// readiness, and finally whether a non-system category is already synchronized.
		/// </summary>
		protected override bool ValidateItem(long ID)
		{
			if (base.ValidateItem(ID))
			{
				bool Update;
				int TagPublicity = GetTagPublicity(ID, out Update);
				if (Update)
				{
					// The WHERE clause leaves rows that already hold the value untouched. Setting
					// synched to 0 makes the fill query pick the tag up again.
					using (DbCommand Command = SqlHelper.CreateCommand(@"UPDATE [tags] SET [ispublic] = " + TagPublicity + ", [synched] = 0 WHERE ([ispublic] IS NULL OR NOT [ispublic] = " + TagPublicity + ") AND [id] = " + ID))
					{
						SqlHelper.ExecuteNonQuery(Command);
					}
				}

				if (GetCategoryIDCommand == null)
				{
					GetCategoryIDCommand = SqlHelper.CreateCommand("SELECT [objectid] FROM [Tags] WHERE [id] = @ID LIMIT 1");
					DbParameter GetCategoryIDParameter = GetCategoryIDCommand.CreateParameter();
					GetCategoryIDParameter.ParameterName = "@ID";
					GetCategoryIDParameter.DbType = DbType.Int64;
					GetCategoryIDCommand.Parameters.Add(GetCategoryIDParameter);
				}
				GetCategoryIDCommand.Parameters["@ID"].Value = ID;
				long CategoryID = SqlHelper.ExecuteScalar<long>(GetCategoryIDCommand, false);
				// A result of zero or below means the tag has no category, and such a tag is never
				// sent.
				if (CategoryID <= 0)
					return false;
				// Tags of the Help category are sent only when the local user's address ends with the
				// support domain, compared ignoring case.
				if (CategoryID == SystemCategories.Help && !this.CanSendHelpWorkspaces)
					return false;

				// Null means the tag is not a folder and counts as ready. False means a folder
				// ancestor is missing or unsynchronized, so the item is deferred through IsRepeat
				// rather than dropped.
				bool? IsReady = this.IsFolderReady(ID);
				if (!(IsReady ?? true))
				{
					Debug.WriteLine("Item #" + ID + " is skipped becuase its parent isn't synchronized yet.", this.GetType().FullName);
					this.IsRepeat = true;
					return false;
				}

				// System-defined categories are accepted without asking whether their tagstypes
				// row is synchronized.
				if (SystemCategories.IsDefined(CategoryID))
					return true;

				if (IsCategoryCommand == null)
				{
					IsCategoryCommand = SqlHelper.CreateCommand(@"SELECT [id] FROM [tagstypes] WHERE ([id]=@ID) AND NOT ([synched] IS NULL OR [synched] = 0) ");
					DbParameter Parameter = IsCategoryCommand.CreateParameter();
					Parameter.ParameterName = "@ID";
					Parameter.DbType = DbType.Int64;
					IsCategoryCommand.Parameters.Add(Parameter);
				}
				IsCategoryCommand.Parameters["@ID"].Value = CategoryID;

				// The query returns an id only when the category row has a nonzero synched flag,
				// so a tag of an unsynchronized custom category waits for its category.
				CategoryID = SqlHelper.ExecuteScalar<long>(IsCategoryCommand, true);
				return CategoryID > 0;
			}

			return false;
		}

		/// <summary>
		/// Returns 1 when the stored ispublic is 1, leaving Update false. Otherwise it counts
		/// non-deleted links of linktype 2 from non-deleted people other than the creator and
		/// returns 0 for none or 2 for any. Example: stored null (read as 0) with three such people
		/// gives 2 and Update true. An ID of 0 or below returns -1.
		/// </summary>
		private int GetTagPublicity(long ID, out bool Update)
		{
			Update = false;
			if (ID <= 0)
				return -1;
			using (DbCommand Command = SqlHelper.CreateCommand(""))
			{
				Command.CommandText = "SELECT [ispublic] FROM [tags] WHERE [id] = " + ID + " LIMIT 1";
				int Publicity = SqlHelper.ExecuteScalar<int>(Command, true);
				// A negative stored value is treated as 0, so only 1 short-circuits.
				if (Publicity < 0) Publicity = 0;
				if (Publicity == 1)
					return 1;
				Command.CommandText = "SELECT [creator] FROM [tags] WHERE [id] = " + ID + " LIMIT 1";
				long TagCreator = SqlHelper.ExecuteScalar<long>(Command, false);
				// Without a creator the local user is excluded from the count instead.
				if (TagCreator <= 0)
					TagCreator = General.LocalUserID;

				Command.CommandText = @"SELECT     COUNT(People.id) AS CollaboratorsCount FROM         Links INNER JOIN People ON Links.from_item_id = People.id WHERE     (Links.deleted IS NULL OR Links.deleted = 0) AND " +
						@"(People.deleted IS NULL OR People.deleted = 0) AND (Links.linktype_id = 2) AND (Links.to_item_id = " + ID + ") AND NOT (People.id = " + TagCreator + ") ";
				int LinksCount = SqlHelper.ExecuteScalar<int>(Command, false);
				int Result = (LinksCount < 1 ? 0 : 2);
				Update = (Result != Publicity);
				return Result;
			}
		}

		private bool CanSendHelpWorkspaces
		{
			get
			{
				return !string.IsNullOrEmpty(General.LocalUser) && General.LocalUser.EndsWith("@support-staff.example", StringComparison.CurrentCultureIgnoreCase);
			}
		}

		/// <summary>
		/// Starts each check with an empty visited stack.
		/// </summary>
		public bool? IsFolderReady(long ID)
		{
			Stack<long> Stack = new Stack<long>();
			return this.IsFolderReady(ID, Stack, false);
		}

		/// <summary>
		/// Walks up the selfparent chain of folder tags (the Folders category). Returns null only when the
		/// starting tag is not a folder, so the caller treats it as ready. Inside the walk a
		/// non-folder ancestor gives false.
		/// </summary>
		private bool? IsFolderReady(long ID, Stack<long> Stack, bool innerCall)
		{
			// A null stack is an error. An ID of 0 or below is not ready and returns before
			// anything is pushed.
			if (Stack == null) throw new ArgumentNullException("Stack");
			if (ID <= 0)
				return false;
			try
			{
				// Seeing an ID again means the parent chain loops, and the walk stops with false.
				if (Stack.Contains(ID))
					return false;
				Stack.Push(ID);
				long CategoryID = SqlHelper.ExecuteScalar<long>("SELECT [objectid] FROM [tags] WHERE [id] = " + ID + " LIMIT 1", false);
				if (CategoryID <= 0)
					return false;
				if (CategoryID != SystemCategories.Folders)
					return innerCall ? false : (bool?)null;

				// A parent of 0 or the tag's own ID marks the top of the chain, which is ready.
				long ParentTag = SqlHelper.ExecuteScalar<long>("SELECT [selfparent] FROM [tags] WHERE [id] = " + ID + " LIMIT 1", true);
				if (ParentTag <= 0 || ParentTag == ID)
					return true;
				// The parent must be non-deleted and carry a positive synchid. Otherwise this
				// folder is not ready yet.
				long SynchedParent = SqlHelper.ExecuteScalar<long>("SELECT [synchid] FROM [tags] WHERE ([deleted] IS NULL OR [deleted] = 0) AND [id] = " + ParentTag + " LIMIT 1", true);
				if (SynchedParent <= 0)
					return false;
				// innerCall is true from here on, so a parent outside the Folders category gives
				// false instead of null.
				return this.IsFolderReady(ParentTag, Stack, true);
			}
			finally
			{
				// The entry is popped only when it is this call's own ID on top, so an early
				// return never removes an entry pushed by an outer call.
				if (Stack.Count > 0 && ID == Stack.Peek())
					Stack.Pop();
			}
		}

		/// <summary>
		/// A tag counts as linked when there is no workspace (0 or below) or the base check
		/// succeeds. Otherwise its selfparent chain among objectid 3699 rows is searched.
		/// </summary>
		protected override bool IsLinked(long ID)
		{
			Stack<long> Stack = new Stack<long>();
			return IsLinked(ID, Stack);
		}

		private bool IsLinked(long ID, Stack<long> Stack)
		{
			if (ID <= 0)
				return false;
			if (Workspace <= 0 || base.IsLinked(ID))
			{
				return true;
			}


			// The stack is checked only after the cheap workspace and base tests have failed.
			if (Stack == null) throw new ArgumentNullException("Stack");
			try
			{
				if (Stack.Contains(ID))
					return false;
				Stack.Push(ID);
				// First test: the tag sits directly under the workspace.
				long Parent = SqlHelper.ExecuteScalar<long>("SELECT [selfparent] FROM [tags] WHERE [objectid] = " + 3699L + " AND [id] = " + ID + " AND [selfparent] = " + Workspace + " LIMIT 1", true);
				if (Parent == Workspace)
					return true;
				// Second test: the workspace row sits directly under this tag.
				Parent = SqlHelper.ExecuteScalar<long>("SELECT [selfparent] FROM [tags] WHERE [objectid] = " + 3699L + " AND [selfparent] = " + ID + " AND [id] = " + Workspace + " LIMIT 1", true);
				if (Parent == ID)
					return true;
				// Otherwise the walk climbs one level and repeats the tests. A parent of 0 or the
				// tag itself ends the chain with false.
				Parent = SqlHelper.ExecuteScalar<long>("SELECT [selfparent] FROM [tags] WHERE [objectid] = " + 3699L + " AND [id] = " + ID + " LIMIT 1", true);
				if (Parent <= 0 || Parent == ID)
					return false;
				return this.IsLinked(Parent, Stack);
			}
			finally
			{
				if (Stack.Count > 0 && ID == Stack.Peek())
					Stack.Pop();
			}
		}
	}

	/// <summary>
	/// Collection of people. Only unsynchronized rows with a non-empty email are read, and IsLinked
	/// always returns true, so the workspace never filters them.
	/// </summary>
	internal sealed class UsersClientContentCollection : ClientObjectCollection
	{
		public UsersClientContentCollection(long Workspace)
			: base("IMP_Users", Workspace)
		{
		}

		~UsersClientContentCollection()
		{
		}

		protected override DbCommand CreateFillCommand()
		{
			DbCommand Command = null;
			try
			{
				string CommandText = @"SELECT [ID] AS [id],[synchid] AS [synchid], [deleted] AS [deleted] FROM [People] WHERE " +
					"([synched] IS NULL OR [synched] = 0) AND (NOT [email] IS NULL AND NOT [email] = '')";
				Command = SqlHelper.CreateCommand(CommandText);
			}
			catch (Exception e)
			{
				this.OnError(e);
			}

			return Command;
		}

		protected override DbCommand CreateIdentifierCommand()
		{
			DbCommand Command = null;
			try
			{
				Command = SqlHelper.CreateCommand("SELECT [id], [email] FROM [people] WHERE ([id] = @ID)");

				DbParameter Parameter = Command.CreateParameter();
				Parameter.ParameterName = "@ID";
				Parameter.DbType = DbType.Int64;
				Command.Parameters.Add(Parameter);
			}
			catch (Exception e)
			{
				this.OnError(e);
			}

			return Command;
		}

		protected override bool IsLinked(long ID)
		{
			return true;
		}
	}

	/// <summary>
	/// Collection of categories. IsLinked accepts only the custom category whose ID equals
	/// CategoryID from the base class, and any system-defined category is rejected.
	/// </summary>
	internal sealed class TagsTypesClientContentCollection : ClientObjectCollection
	{
		public TagsTypesClientContentCollection(long Workspace)
			: base("IMP_TagsTypes", Workspace)
		{
		}

		~TagsTypesClientContentCollection()
		{
		}

		protected override DbCommand CreateFillCommand()
		{
			DbCommand Command = null;
			try
			{
				string CommandText = @"SELECT [ID] AS [id],[synchid] AS [synchid], [deleted] AS [deleted] FROM [TagsTypes] WHERE ([synched] IS NULL OR [synched] = 0)";
				Command = SqlHelper.CreateCommand(CommandText);
			}
			catch (Exception e)
			{
				this.OnError(e);
			}

			return Command;
		}

		protected override DbCommand CreateIdentifierCommand()
		{
			DbCommand Command = null;
			try
			{
				Command = SqlHelper.CreateCommand("SELECT [id], [name], [company] FROM [tagstypes] WHERE ([id] = @ID)");

				DbParameter Parameter = Command.CreateParameter();
				Parameter.ParameterName = "@ID";
				Parameter.DbType = DbType.Int64;
				Command.Parameters.Add(Parameter);
			}
			catch (Exception e)
			{
				this.OnError(e);
			}

			return Command;
		}

		protected override bool ValidateItem(long ID)
		{
			return base.ValidateItem(ID);
		}

		protected override bool IsLinked(long ID)
		{
			if (ID <= 0 || SystemCategories.IsDefined(ID))
				return false;
			return CategoryID == ID;
		}
	}

	/// <summary>
	/// Collection of content items. The fill query takes only scanned, unsynchronized rows with a
	/// non-empty uid whose objectid is outside the listed pair. A clone is taken only when its
	/// cloneid is 0, null or its own id.
	/// </summary>
	internal sealed class ContentItemsClientContentCollection : ClientObjectCollection
	{
		public ContentItemsClientContentCollection(long Workspace)
			: base("IMP_ContentItems", Workspace)
		{
		}

		~ContentItemsClientContentCollection()
		{
		}

		protected override DbCommand CreateFillCommand()
		{
			DbCommand Command = null;
			try
			{
				string CommandText = "SELECT [id] AS [id],[synchid] AS [synchid], [deleted] AS [deleted] FROM [ContentItems] WHERE " +
					"NOT ([scanned] IS NULL OR [scanned] = 0) AND  " +
					"([synched] IS NULL OR [synched] = 0) AND (NOT (objectid IN (2998,2999))) AND (NOT (ContentItems.uid IS NULL OR ContentItems.uid = '')) " +
					"AND ([cloneid] IS NULL OR [cloneid] = 0 OR [cloneid]=[id]) ";
				Command = SqlHelper.CreateCommand(CommandText);
			}
			catch (Exception e)
			{
				this.OnError(e);
			}

			return Command;
		}

		protected override DbCommand CreateIdentifierCommand()
		{
			DbCommand Command = null;
			try
			{
				Command = SqlHelper.CreateCommand("SELECT [id], [uid] FROM [contentitems] WHERE ([id] = @ID)");

				DbParameter Parameter = Command.CreateParameter();
				Parameter.ParameterName = "@ID";
				Parameter.DbType = DbType.Int64;
				Command.Parameters.Add(Parameter);
			}
			catch (Exception e)
			{
				this.OnError(e);
			}

			return Command;
		}

		/// <summary>
		/// An item that is requested, is a shadow, or already has a synchid passes at once.
		/// Otherwise its thread chain must be ready, and an item inside a thread then takes the
		/// validation result of its thread head.
		/// </summary>
		protected override bool ValidateItem(long ID)
		{
			if (base.ValidateItem(ID))
			{
				long tmpid = SqlHelper.ExecuteScalar<long>("SELECT [id] FROM [contentitems] WHERE [id] = " + ID + " AND (NOT (requested IS NULL OR requested = 0) OR (NOT shadowof IS NULL AND shadowof > 0) OR (NOT synchid IS NULL AND synchid > 0)) LIMIT 1", true);
				if (tmpid > 0)
					return true;

				bool? IsReady = this.IsItemReady(ID);
				if (!(IsReady ?? true))
				{
					Debug.WriteLine("Item #" + ID + " is skipped becuase its parent isn't synchronized yet.", this.GetType().FullName);
					this.IsRepeat = true;
					return false;
				}

				// A threadid of 0, null or the item's own id means the item starts its own thread,
				// and the item is accepted.
				long ThreadID = SqlHelper.ExecuteScalar<long>("SELECT [threadid] FROM [contentitems] WHERE ([id] = " + ID + ") AND NOT ([threadid] IS NULL OR [threadid] = 0 OR [threadid] = [id]) LIMIT 1", true);
				if (ThreadID > 0)
					return ValidateItem(ThreadID);
				return true;
			}

			// An item that fails the base validation ends here and returns false.
			return false;
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		public bool? IsItemReady(long ID)
		{
			Stack<long> Stack = new Stack<long>();
			return this.IsItemReady(ID, Stack, false);
		}

		/// <summary>
		/// Same walk as the folder check but along threadid. At each step the thread head must be
		/// non-deleted with a positive synchid. A thread root returns true.
		/// </summary>
		private bool? IsItemReady(long ID, Stack<long> Stack, bool innerCall)
		{
			if (Stack == null) throw new ArgumentNullException("Stack");
			if (ID <= 0)
				return false;
			try
			{
				if (Stack.Contains(ID))
					return false;
				Stack.Push(ID);
				long ThreadID = SqlHelper.ExecuteScalar<long>("SELECT [threadid] FROM [contentitems] WHERE [id] = " + ID + " LIMIT 1", true);
				if (ThreadID <= 0 || ThreadID == ID)
					return true;
				long SynchedParent = SqlHelper.ExecuteScalar<long>("SELECT [synchid] FROM [contentitems] WHERE ([deleted] IS NULL OR [deleted] = 0) AND [id] = " + ThreadID + " LIMIT 1", true);
				if (SynchedParent <= 0)
					return false;
				return this.IsItemReady(ThreadID, Stack, true);
			}
			finally
			{
				if (Stack.Count > 0 && ID == Stack.Peek())
					Stack.Pop();
			}
		}

		protected override bool IsLinked(long ID)
		{
			Stack<long> Stack = new Stack<long>();
			return this.IsLinked(ID, Stack);
		}

		/// <summary>
		/// Searches downward instead of upward. The item is linked when it, or an item in its
		/// thread, is a shadow of the workspace, or when any child thread item is linked in turn.
		/// </summary>
		private bool IsLinked(long ID, Stack<long> Stack)
		{
			if (ID <= 0)
				return false;
			if (Workspace <= 0 || base.IsLinked(ID))
			{
				return true;
			}

			if (Stack == null) throw new ArgumentNullException("Stack");
			try
			{
				if (Stack.Contains(ID))
					return false;
				Stack.Push(ID);
				// Matches the item itself or any row whose threadid is this item.
				long ParentID = SqlHelper.ExecuteScalar<long>("SELECT [shadowof] FROM [contentitems] WHERE ([shadowof] = "
					+ Workspace + ") AND ([id] = " + ID + " OR [threadid] = " + ID + ") LIMIT 1", true);
				if (ParentID == Workspace)
					return true;

				long[] children;
				// The children are the rows threaded under this item, excluding rows that point to
				// themselves.
				using (DbCommand Command = SqlHelper.CreateCommand("SELECT [id] FROM [contentitems] WHERE [threadid] = " + ID + " AND NOT ([threadid] IS NULL OR [threadid]<0 OR [threadid]=0 OR [threadid]=[id])"))
					children = SqlHelper.Read<long>(Command, (Dictionary<string, object>)null);
				// A null or empty result means there are no children to search.
				if (children == null || children.Length <= 0)
					return false;
				foreach (long C in children)
				{
					if (this.IsLinked(C, Stack))
						return true;
				}
				return false;
			}
			finally
			{
				if (Stack.Count > 0 && ID == Stack.Peek())
					Stack.Pop();
			}
		}
	}

	/// <summary>
	/// Collection of documents with a non-empty uid. A document attached to a content item waits
	/// until that item is synchronized.
	/// </summary>
	internal sealed class DocumentsClientContentCollection : ClientObjectCollection
	{
		public DocumentsClientContentCollection(long Workspace)
			: base("IMP_Documents", Workspace)
		{
		}

		~DocumentsClientContentCollection()
		{
		}

		public override void Dispose()
		{
			base.Dispose();
		}

		protected override DbCommand CreateFillCommand()
		{
			DbCommand Command = null;
			try
			{
				string CommandText = "SELECT [id] AS [id],[synchid] AS [synchid], [deleted] AS [deleted] FROM [Documents] WHERE " +
					@" ([synched] IS NULL OR [synched] = 0) AND (NOT ([uid] IS NULL OR [uid] = '')) ";

				Command = SqlHelper.CreateCommand(CommandText);
			}
			catch (Exception e)
			{
				this.OnError(e);
			}

			return Command;
		}

		protected override DbCommand CreateIdentifierCommand()
		{
			DbCommand Command = null;
			try
			{
				Command = SqlHelper.CreateCommand("SELECT [id], [uid] FROM [documents] WHERE ([id] = @ID)");

				DbParameter Parameter = Command.CreateParameter();
				Parameter.ParameterName = "@ID";
				Parameter.DbType = DbType.Int64;
				Command.Parameters.Add(Parameter);
			}
			catch (Exception e)
			{
				this.OnError(e);
			}

			return Command;
		}

		protected override bool ValidateItem(long ID)
		{
			if (base.ValidateItem(ID))
			{
				// A shadow document, or one that already has a synchid, is accepted without
				// checking its parent.
				long tmpid = SqlHelper.ExecuteScalar<long>("SELECT [id] FROM [Documents] WHERE [id] = " + ID + " AND ((NOT shadowof IS NULL AND shadowof > 0) OR (NOT synchid IS NULL AND synchid > 0)) LIMIT 1", true);
				if (tmpid > 0)
					return true;
				DbCommand Command;
				using (Command = SqlHelper.CreateCommand("SELECT parentid FROM Documents WHERE (Documents.id = @ID) LIMIT 1"))
				{
					DbParameter parmID = Command.CreateParameter();
					parmID.ParameterName = "@ID";
					parmID.DbType = DbType.Int64;
					Command.Parameters.Add(parmID);

					Command.Parameters["@ID"].Value = ID;
					tmpid = SqlHelper.ExecuteScalar<long>(Command, true);
				}

				// A parentid of 0 means the document belongs to no content item, so nothing has to
				// be synchronized first.
				if (tmpid == 0)
					return true;

				using (Command = SqlHelper.CreateCommand("SELECT ContentItems.synched FROM ContentItems INNER JOIN Documents ON ContentItems.ID = Documents.parentid WHERE (Documents.id = @ID) LIMIT 1"))
				{
					DbParameter parmID = Command.CreateParameter();
					parmID.ParameterName = "@ID";
					parmID.DbType = DbType.Int64;
					Command.Parameters.Add(parmID);

					Command.Parameters["@ID"].Value = ID;
					// The parent content item's synched flag is returned directly. Example: a
					// parent with synched 0 gives false, and the document stays pending.
					return SqlHelper.ExecuteScalar<bool>(Command, true);
				}
			}

			return false;
		}

		/// <summary>
		/// Beyond the workspace and base checks, a document is linked only when its shadowof equals
		/// the workspace. Unlike tags and content items, no chain is walked.
		/// </summary>
		protected override bool IsLinked(long ID)
		{
			if (ID <= 0)
				return false;
			if (Workspace <= 0 || base.IsLinked(ID))
			{
				return true;
			}

			using (DbCommand Command = SqlHelper.CreateCommand("SELECT [shadowof] FROM [documents] WHERE [id] = @ID LIMIT 1"))
			{
				SqlHelper.AddParameter(Command, "@ID", System.Data.DbType.Int64);
				Command.Parameters["@ID"].Value = ID;
				long ParentID = SqlHelper.ExecuteScalar<long>(Command, true);
				if (ParentID == Workspace)
					return true;
			}
			return false;
		}
	}
}
