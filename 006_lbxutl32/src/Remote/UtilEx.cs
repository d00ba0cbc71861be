/*
 * DoTag links or unlinks an item to workspaces through LinkDb.Link, then notifies that the item
 * changed. Non-documents go through each message in their thread, found via GetThreadItems;
 * documents link once per workspace id.
 */
namespace lbxutl32.Remote
{
	using System;
	using System.Data;
	using System.Collections.Generic;

	using lbxutl32;
	using lbxutl32.Db;
	using lbxutl32.MSO;
	using lbxutl32.UI.Forms;


	public static class UtilEx
	{
		public static	void	DoTag(long ObjectID, long ItemID, long []WorkspaceIDs, int LinkTypeId, bool fTag)
		{
			// In both branches fTag is inverted before it reaches LinkDb.Link.
			if(!SyncUtil.IsDocument(ItemID))
			{
				using(var Item = GetThreadItems(ItemID))
				if(null != Item)
				foreach(DataRow r in Item.Rows)
				using(var jItem = SyncUtil.HubIdToCMessage((long)r[0]))
				{
					if(null != jItem)
					{
						LinkDb.Link
						(
							jItem
				        ,	new List<long>(WorkspaceIDs)
				        ,	LinkTypeId
				        ,	!fTag
				        );
				        jItem.Release();
					}
				}
			}
			else
			{
				foreach(Int64 j in WorkspaceIDs)
				{
					LinkDb.Link
					(
						false
			        ,	sysinfo.GetObjectId(objtype.attachment)
			        ,	ItemID
			        ,	SyncUtil.ReadObjectId(objtype.folder, j)
			        ,	j
			        ,	!fTag
			        ,	1
			        ,	0
			        ,	false
			        );
				}
			}
			LocalClient32.E_NOTIFY_ItemChanged(ItemID);
		}

		private	static DataTable	GetThreadItems(long Id)
		{
			// A non-positive id yields null, so DoTag skips the loop but still sends the change
			// notice.
			if(Id <= 0) return null;

			string fl = String.Format("{0}", "extid");
			return Synchronizer.CAPP.SQlSelectTable
	    	(
	    		"ContentItems"
	    	,	fl
	    	,	Synchronizer.SQL_FIELD_LONG("id", Id)
	    	,	1
	    	);
		}
	}
}
