using System;

namespace Talnenor.Server.API
{
    /// <summary>
    /// The mapping system of the default/system categories.
    /// </summary>
    public static class SystemCategories
    {
        /// <summary>
        /// Custom Category for Help entries.
        /// </summary>
        public const long Help = 3333;
        /// <summary>
        /// Custom Category for General entries.
        /// </summary>
        public const long General2 = 3001;
        /// <summary>
        /// Standard catergory for General entries.
        /// </summary>
        public const long General = 3000;
        /// <summary>
        /// Standard category for Feeds. These entries 
        /// are normally hidden from users.
        /// </summary>
        public const long Feeds = 3200;
        /// <summary>
        /// Standard category for Tasks entries.
        /// </summary>
        public const long Tasks = 3303;
        /// <summary>
        /// Standard category for Request entries. These entries 
        /// are normally hidden from users.
        /// </summary>
        public const long Request = 3346;
        /// <summary>
        /// Standard category for ToDo entries. These entries 
        /// are normally hidden from users.
        /// </summary>
        public const long ToDo = 3347;
        /// <summary>
        /// Standard category for Teams. These entries 
        /// are normally hidden from users.
        /// </summary>
        public const long Teams = 3700;
        /// <summary>
        /// Standard category for Roles. These entries 
        /// are normally hidden from users.
        /// </summary>
        public const long Roles = 3702;
        /// <summary>
        /// Standard category for Topics. These entries 
        /// are normally hidden from users.
        /// </summary>
        public const long Topics = 3703;
        /// <summary>
        /// Standard category for Project Tasks. These entries 
        /// are normally hidden from users.
        /// </summary>
        public const long ProjectTasks = 3705;
        /// <summary>
        /// Standard category for Meeting Workspace. These entries 
        /// are normally hidden from users.
        /// </summary>
        public const long MeetingWorkspaces = 3706;
        /// <summary>
        /// Standard category for Task Workspaces. These entries 
        /// are normally hidden from users.
        /// </summary>
        public const long TaskWorkspaces = 3707;
        /// <summary>
        /// Standard category for Document Workspaces. These entries 
        /// are normally hidden from users.
        /// </summary>
        public const long DocumentWorkspaces = 3708;
        /// <summary>
        /// Standard category for SharedCompanies entries. These entries 
        /// are normally hidden from users.
        /// </summary>
        public const long SharedCompanies = 3709;
        /// <summary>
        /// Category to keep Address Book entries.
        /// </summary>
        public const long Contacts = 3309;
        /// <summary>
        /// Standard catergory for emails.
        /// </summary>
        public const long Emails = 3312;
        /// <summary>
        /// Standard catergory for comments.
        /// </summary>
        public const long Comments = 3311;
        /// <summary>
        /// Standard catergory for meetings.
        /// </summary>
        public const long Meetings = 3314;        
        /// <summary>
        /// Standard category for Folders. These entries 
        /// are normally hidden from users.
        /// </summary>
        public const long Folders = 3699;
        /// <summary>
        /// Category to keep Companies entries.
        /// </summary>
        public const long Companies = 3701;
        /// <summary>
        /// Category to keep CRM Accounts entries.
        /// </summary>
        public const long Accounts = 3751;
        /// <summary>
        /// Category to keep CRM Leads entries.
        /// </summary>
        public const long Leads = 3752;
        /// <summary>
        /// Category to keep CRM Opportunities entries.
        /// </summary>
        public const long Opportunities = 3753;
        /// <summary>
        /// Category to keep CRM Cases entries.
        /// </summary>
        public const long Cases = 3754;
        /// <summary>
        /// Category to keep CRM Potentials entries.
        /// </summary>
        public const long Potentials = 3755;
        /// <summary>
        /// Category to keep CRM Campaigns entries.
        /// </summary>
        public const long Campaigns = 3756;
        /// <summary>
        /// Category to keep CRM Solutions entries.
        /// </summary>
        public const long Solutions = 3757;
        /// <summary>
        /// Category to keep CRM Customers entries.
        /// </summary>
        public const long Customers = 3758;
        /// <summary>
        /// Catgory to keep Projects entries.
        /// </summary>
        public const long Projects = 3704;
        /// <summary>
        /// Catgory to keep Documents entries.
        /// </summary>
        public const long Documents = 3105;

        /// <summary>
        /// Gets the name of a given category.
        /// </summary>
        /// <param name="ID">The desired category.</param>
        /// <returns>The category name if exists, an empty string otherwise.</returns>
        public static string GetName(long ID)
        {
            // Unknown, zero and negative IDs yield an empty string, never null.
            string Name = "";
            if (ID > 0)
            {
                // General and General2 both map to "General", so a name round trip of 3001 returns
                // 3000. Teams maps to "Networks", not to its member name. IsDefined relies on
                // every listed constant producing a non-empty name here.
                if (ID == SystemCategories.General || ID == General2) Name = "General";
                else if (ID == Accounts) Name = "Accounts";
                else if (ID == Companies) Name = "Companies";
                else if (ID == Customers) Name = "Customers";
                else if (ID == Leads) Name = "Leads";
                else if (ID == Opportunities) Name = "Opportunities";
                else if (ID == Cases) Name = "Cases";
                else if (ID == Potentials) Name = "Potentials";
                else if (ID == Campaigns) Name = "Campaigns";
                else if (ID == Solutions) Name = "Solutions";
                else if (ID == Help) Name = "Help";
                else if (ID == Documents) Name = "Documents";
                else if (ID == Feeds) Name = "Feeds";
                else if (ID == Tasks) Name = "Tasks";
                else if (ID == Request) Name = "Request";
                else if (ID == ToDo) Name = "To-Do";
                else if (ID == Teams) Name = "Networks";
                else if (ID == Roles) Name = "Roles";
                else if (ID == Topics) Name = "Topics";
                else if (ID == Folders) Name = "Folders";
                else if (ID == Projects) Name = "Projects";
                else if (ID == ProjectTasks) Name = "Project Tasks";
                else if (ID == Meetings) Name = "Meetings";
                else if (ID == TaskWorkspaces) Name = "Task Workspaces";
                else if (ID == DocumentWorkspaces) Name = "Document Workspaces";
                else if (ID == Contacts) Name = "Contacts";
                else if (ID == Comments) Name = "Comments";
                else if (ID == Emails) Name = "Emails";
                else if (ID == MeetingWorkspaces) Name = "Meeting Workspaces";
                else if (ID == SharedCompanies) Name = "Shared Companies Workspaces";
                else if (ID == Folders) Name = "Folders";
            }
            return Name;
        }

        /// <summary>
        /// Gets the category id defined for a given category name
        /// </summary>
        /// <param name="Name">The category name.</param>
        /// <returns>The ID of the category with the specified name, 0 if category is not registered.</returns>
        public static long GetID(string Name)
        {
            // Null, empty and unregistered names give 0, which IsDefined, IsHidden and IsShadow
            // treat as not a category.
            long ID = 0;
            if (!string.IsNullOrEmpty(Name))
            {
                // Matching ignores case under the current culture. Each string must stay identical
                // to the one GetName returns, or name round trips break. "Task Workspaces" and
                // "Tasks" are whole-string matches, so their order does not matter.
                if (string.Compare(Name, "Customers", true) == 0) return Customers;                
                else if (string.Compare(Name, "Accounts", true) == 0) return Accounts;                
                else if (string.Compare(Name, "Companies", true) == 0) return Companies;                
                else if (string.Compare(Name, "Leads", true) == 0) return Leads;                
                else if (string.Compare(Name, "Opportunities", true) == 0) return Opportunities;                
                else if (string.Compare(Name, "Cases", true) == 0) return Cases;                
                else if (string.Compare(Name, "Potentials", true) == 0) return Potentials;                
                else if (string.Compare(Name, "Campaigns", true) == 0) return Campaigns;                
                else if (string.Compare(Name, "Solutions", true) == 0) return Solutions;                
                else if (string.Compare(Name, "Help", true) == 0) return Help;                
                else if (string.Compare(Name, "General", true) == 0) return SystemCategories.General;                
                else if (string.Compare(Name, "Shared Companies Workspaces", true) == 0) return SharedCompanies;                
                else if (string.Compare(Name, "Documents", true) == 0) return Documents;                
                else if (string.Compare(Name, "Request", true) == 0) return Request;                
                else if (string.Compare(Name, "Folders", true) == 0) return Folders;                
                else if (string.Compare(Name, "To-Do", true) == 0) return ToDo;                
                else if (string.Compare(Name, "Networks", true) == 0) return Teams;                
                else if (string.Compare(Name, "Roles", true) == 0) return Roles;                
                else if (string.Compare(Name, "Topics", true) == 0) return Topics;                
                else if (string.Compare(Name, "Projects", true) == 0) return Projects;                
                else if (string.Compare(Name, "Project Tasks", true) == 0) return ProjectTasks;                
                else if (string.Compare(Name, "Meetings", true) == 0) return Meetings;                
                else if (string.Compare(Name, "Task Workspaces", true) == 0) return TaskWorkspaces;                
                else if (string.Compare(Name, "Tasks", true) == 0) return Tasks;                
                else if (string.Compare(Name, "Document Workspaces", true) == 0) return DocumentWorkspaces;                
                else if (string.Compare(Name, "Contacts", true) == 0) return Contacts;                
                else if (string.Compare(Name, "Feeds", true) == 0) return Feeds;                
                else if (string.Compare(Name, "Meeting Workspaces", true) == 0) return MeetingWorkspaces;                
                else if (string.Compare(Name, "Emails", true) == 0) return Emails;                
                else if (string.Compare(Name, "Comments", true) == 0) return Comments;
            }
            return ID;
        }

        /// <summary>
        /// Hidden generic categories
        /// </summary>
        public static readonly long[] HiddenCategories = new long[] { SharedCompanies, Request, ToDo };

        /// <summary>
        /// Categories that belongs to all conversations.
        /// </summary>
        public static readonly long[] ConversationCategories = new long[] { Tasks, Meetings, Emails, General, Comments, General2 };

        /// <summary>
        /// Categories that belongs to CRM
        /// </summary>
        public static readonly long[] CRMCategories = new long[] { Companies, Leads, Opportunities, Cases, Potentials, Campaigns, Solutions, Projects, Contacts, Customers };

        /// <summary>
        /// Read-Only categories that cannot be manually set (shadow categories)
        /// </summary>
        public static readonly long[] ShadowCategories = new long[] { Topics, Projects, ProjectTasks, MeetingWorkspaces, TaskWorkspaces, DocumentWorkspaces };

        /// <summary>
        /// Caches the joined text of ShadowCategories. An empty or null value means not yet
        /// computed.
        /// </summary>
        private static string shadowCategoriesText;

        /// <summary>
        /// Gets a comma separated string containing a list of categories that are shadow.
        /// </summary>
        public static string ShadowCategoriesText
        {
            get
            {
                // Built on first read, for example "3703,3704,3705,3706,3707,3708". Concurrent
                // first reads may build it more than once, with identical results. Later changes
                // to ShadowCategories elements are not reflected once cached.
                if (string.IsNullOrEmpty(SystemCategories.shadowCategoriesText)) SystemCategories.shadowCategoriesText = string.Join(",", Array.ConvertAll<long, string>(ShadowCategories, delegate(long C) { return C.ToString(); }));
                return SystemCategories.shadowCategoriesText;
            }
        }

        /// <summary>
        /// Returns true if the given category is system defined.
        /// </summary>
        /// <param name="ID">The category ID.</param>
        /// <returns>True if is system defined</returns>
        public static bool IsDefined(long ID)
        {
            // A category counts as defined exactly when GetName knows it, so adding a constant
            // also needs a GetName branch.
            return (ID > 0 && !string.IsNullOrEmpty(GetName(ID)));
        }

        /// <summary>
        /// Returns true if the given category belongs to conversation list.
        /// </summary>
        /// <param name="ID">The category ID.</param>
        /// <returns>True if the given category belongs to conversation list.</returns>
        public static bool IsConversation(long ID)
        {
            // The lookup does no positive check. General2 counts as a conversation category even
            // though GetName reports it as "General".
            return Array.Exists<long>(ConversationCategories, delegate(long C) { return ID == C; });
        }

        /// <summary>
        /// Returns true if is a hidden category
        /// </summary>
        /// <param name="ID">The category ID</param>
        /// <param name="hideShadow">Hide ReadOnly shadow categories</param>
        /// <returns>True if is a hidden category</returns>
        public static bool IsHidden(long ID, bool hideShadow)
        {
            // Zero and negative IDs always count as hidden, while unknown positive IDs never do,
            // even with hideShadow.
            if (ID <= 0) return true;
            if (!IsDefined(ID)) return false;
            return Array.Exists<long>(HiddenCategories, delegate(long C) { return ID == C; }) || (hideShadow && IsShadow(ID));
        }

        /// <summary>
        /// Check if a category is a read-only category
        /// </summary>
        /// <param name="ID">The category ID</param>
        /// <returns>True if this is a shadow category</returns>
        public static bool IsShadow(long ID)
        {
            // Unlike IsHidden, a non-positive ID is reported as not shadow.
            if (ID <= 0) return false;
            return Array.Exists<long>(ShadowCategories, delegate(long C) { return ID == C; });
        }
    }
}
