/*
 * Counts how often the current user interacts with an object under a workspace or account, keeping
 * one counter row per user, workspace ID and object in the RelationsCube table. Workspace
 * additions pass their IDs straight through unless the category is Teams or zero, while sent and
 * received interactions resolve contacts to account IDs under the Accounts category. Every route
 * ends in AddRelation, which reads the current count and then inserts a row or increments it.
 * Exceptions go to Errors.OnError instead of propagating.
 */
using Talnenor.Server.API;
using Diagnostic;

namespace QuariVia.Assistants
{
    public class RelationsCubeEngine
	{

        /// <summary>
        /// Shared instance; the class keeps no state of its own, so callers use this one.
        /// </summary>
        public static readonly RelationsCubeEngine Instance = new RelationsCubeEngine(); 

		public void OnAddingContentToWorkspace(long WorkspaceID, long CategoryID, long InteractedObjectID)  
		{
			if (CategoryID == SystemCategories.Teams || CategoryID == 0)
			{
				return;	
			}
			AddRelation(WorkspaceID, CategoryID, InteractedObjectID);
		}

        public void OnInteractingSending(OptionsSet<long> Contacts, long InteractedObjectID)
        {
            try
            {
                System.Collections.Generic.List<long> Accounts = new System.Collections.Generic.List<long>();

				// Contacts with no account ID above zero are skipped, and duplicates are dropped
				// so an account is counted once per send. For example, two contacts both on
				// account 7 give a single increment for 7.
				foreach (long ContactID in Contacts)
				{
					long AccountID = General.Instance.GetAccountID(ContactID);
					if (AccountID > 0)
					{
						if (! Accounts.Contains(AccountID))
						{
							Accounts.Add(AccountID);	
						}
					}
			    }
			
				foreach (long AccountID in Accounts)
                {
					AddRelation(AccountID, SystemCategories.Accounts, InteractedObjectID);
                }
			}
			catch (System.Exception Ex)
			{
                Errors.OnError(this, Ex);	
			}
        }

        public void OnInteractingRecieving(long ContactID, long InteractedObjectID)
        {
            try
            {
                System.Collections.Generic.List<long> Accounts = new System.Collections.Generic.List<long>();

				// Only one contact is involved here, so the list never holds more than one
				// account.
				long AccountID = General.Instance.GetAccountID(ContactID);
				if (AccountID > 0)
				{
					if (! Accounts.Contains(AccountID))
					{
						Accounts.Add(AccountID);	
					}
				}
			
				if (AccountID > 0)
                {
					AddRelation(AccountID, SystemCategories.Accounts, InteractedObjectID);
                }
			}
			catch (System.Exception Ex)
			{
                Errors.OnError(this, Ex);	
			}
			
		}

		private void AddRelation(long WorkspaceID, long CategoryID, long InteractedObjectID)
		{
            try
            {
                // The lookup ignores the category, so one object under the same workspace ID
                // shares a single row whatever category it came with. A count of zero is taken to
                // mean no row yet.
                long q = GetRelationQ(General.Instance.MyUserID, WorkspaceID, InteractedObjectID);

                if (q == 0)
                {
                    CreateRelation(General.Instance.MyUserID, WorkspaceID, CategoryID, InteractedObjectID);
                }
                else
                {
                    // With a stored count of 3 the row is rewritten to 4.
                    IncreaseRelation(General.Instance.MyUserID, WorkspaceID, InteractedObjectID, (int)q + 1);
                }
            }
            catch (System.Exception Ex)
            {
                Errors.OnError(this, Ex);	
            }
        }

        private void CreateRelation(long ContactID, long ItemID, long ObjectID, long InteractedObjectID)
        {
            try
            {
                System.Collections.Generic.Dictionary<string, object> rData = new System.Collections.Generic.Dictionary<string, object>();
                rData.Add("contactid", ContactID);
                rData.Add("workspaceid", ItemID);
                rData.Add("InteractedObjectID", InteractedObjectID);
                // The ObjectID parameter carries the category ID passed from AddRelation.
                rData.Add("categoryid", ObjectID);
                rData.Add("Q", 1);
                rData.Add("synched", 0);
                rData.Add("deleted", 0);
                DataEngine.Instance.CreateRow("RelationsCube", rData);
            }
            catch (System.Exception Ex)
            {
                Errors.OnError(this, Ex);	
            }
		}

        private void IncreaseRelation(long ContactID, long WorkspaceID, long InteractedObjectID, int Q)
        {
            // Resetting Synched to 0 marks the changed row as not yet synched, like a newly
            // created one.
            DataEngine.Instance.ExecuteSQL("Update RelationsCube SET Q = " + Q + ", Synched = 0 WHERE (ContactID = " + ContactID + " AND WorkspaceID = " + WorkspaceID + " AND InteractedObjectID = " + InteractedObjectID + ")");    
        }

        private long GetRelationQ(long ContactID, long WorkspaceID, long InteractedObjectID)
        {
            return DataEngine.Instance.ExecuteScalar<long>("Select Q from RelationsCube where contactid = " + ContactID + " AND WorkspaceID = " + WorkspaceID + " AND InteractedObjectID = " + InteractedObjectID + " LIMIT 1");
        }
	}
}
