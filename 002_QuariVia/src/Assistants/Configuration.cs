using System;
using System.Globalization;
using GardaRia.Utils;

namespace QuariVia.Assistants
{
    /// <summary>
    /// Product options. Every option is a local setting: a value under the current user's
    /// registry key "...\Impera\Settings", so it is kept across instances and processes.
    /// </summary>
    public sealed class Configuration
    {
        public static readonly Configuration Instance = new Configuration();

        public enum SideBarTabsENUM { Conversation = 0, Documents = 1 }

        private static string SettingsKey { get { return Registry.CurrentUserRegistryKeyFullName + "\\Settings"; } }

        private Configuration() { }

        public static string GetLocalSettings(string name, string defaultValue)
        {
            string v = Registry.GetValue(SettingsKey, name);
            return string.IsNullOrEmpty(v) ? defaultValue : v;
        }

        public static void SetLocalSettings(string name, string value)
        {
            Registry.SetValue(SettingsKey, name, value ?? "");
        }

        private static bool GetBool(string name, bool defaultValue)
        {
            string v = GetLocalSettings(name, null);
            return v == null ? defaultValue : (v == "1" || string.Equals(v, "true", StringComparison.OrdinalIgnoreCase));
        }

        private static void SetBool(string name, bool value) { SetLocalSettings(name, value ? "1" : "0"); }

        private static int GetInt(string name, int defaultValue)
        {
            int i;
            return int.TryParse(GetLocalSettings(name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out i) ? i : defaultValue;
        }

        private static void SetInt(string name, int value) { SetLocalSettings(name, value.ToString(CultureInfo.InvariantCulture)); }

        #region Process state
        private static int errorsCount;
        /// <summary>Errors counted in this process.</summary>
        public static int ErrorsCount { get { return errorsCount; } set { errorsCount = value; } }

        public static bool IsApplicationTerminated { get; private set; }

        public static string TerminationReason { get; private set; }

        /// <summary>Marks the application terminated; later database checks then fail.</summary>
        public static void TerminateApplication(string reason)
        {
            TerminationReason = reason;
            IsApplicationTerminated = true;
            System.Diagnostics.Trace.WriteLine("Application terminated: " + reason);
        }

        public static bool EnterpriseEdition { get { return GetBool("EnterpriseEdition", false); } }
        public static bool IsDeveloper { get { return GetBool("IsDeveloper", false); } }
        public static bool Staging { get { return CurrentConfiguration() == ProductConfiguration.Staging; } }

        /// <summary>Production unless the company node holds Staging=1.</summary>
        public static ProductConfiguration CurrentConfiguration()
        {
            return Registry.GetValue(Registry.CurrentUserCompanyNodeFullName, "Staging") == "1" ? ProductConfiguration.Staging : ProductConfiguration.Production;
        }
        #endregion

        #region Options
        public bool DisableServer { get { return GetBool("DisableServer", false); } set { SetBool("DisableServer", value); } }
        public bool EnableStatistics { get { return GetBool("EnableStatistics", true); } set { SetBool("EnableStatistics", value); } }
        public bool SuspendShellCommunicationRecieved { get { return GetBool("SuspendShellCommunicationRecieved", false); } set { SetBool("SuspendShellCommunicationRecieved", value); } }
        public bool GettingStarted { get { return GetBool("GettingStarted", true); } set { SetBool("GettingStarted", value); } }
        public bool HideGettingStarted { get { return GetBool("HideGettingStarted", false); } set { SetBool("HideGettingStarted", value); } }
        /// <summary>Number of invitations the user may still send.</summary>
        public int Invitations { get { return GetInt("Invitations", 0); } set { SetInt("Invitations", value); } }
        public System.Windows.Forms.View DocumentViewState { get { return (System.Windows.Forms.View)GetInt("DocumentViewState", (int)System.Windows.Forms.View.Details); } set { SetInt("DocumentViewState", (int)value); } }
        public bool DontShowCollaborationWarningAgain { get { return GetBool("DontShowCollaborationWarningAgain", false); } set { SetBool("DontShowCollaborationWarningAgain", value); } }
        public bool TaggingInWorkspaceAutoSend { get { return GetBool("TaggingInWorkspaceAutoSend", false); } set { SetBool("TaggingInWorkspaceAutoSend", value); } }
        public bool LastWorkspaceFeedState { get { return GetBool("LastWorkspaceFeedState", false); } set { SetBool("LastWorkspaceFeedState", value); } }
        public string UI_TaggingDropDownLastOpenedItems { get { return GetLocalSettings("UI_TaggingDropDownLastOpenedItems", ""); } set { SetLocalSettings("UI_TaggingDropDownLastOpenedItems", value); } }
        public string UI_FilterDropDownLastOpenedItems { get { return GetLocalSettings("UI_FilterDropDownLastOpenedItems", ""); } set { SetLocalSettings("UI_FilterDropDownLastOpenedItems", value); } }
        public bool UI_ShowUIDebugOutput { get { return GetBool("UI_ShowUIDebugOutput", false); } set { SetBool("UI_ShowUIDebugOutput", value); } }
        public bool TagDialog_ShowOnlyFavoriteAndRecentDefault { get { return GetBool("TagDialog_ShowOnlyFavoriteAndRecentDefault", false); } set { SetBool("TagDialog_ShowOnlyFavoriteAndRecentDefault", value); } }
        public bool ShareDialog_ShowOnlyFavoriteAndRecentDefault { get { return GetBool("ShareDialog_ShowOnlyFavoriteAndRecentDefault", false); } set { SetBool("ShareDialog_ShowOnlyFavoriteAndRecentDefault", value); } }
        public SideBarTabsENUM SidebarTabDefault { get { return (SideBarTabsENUM)GetInt("SidebarTabDefault", 0); } set { SetInt("SidebarTabDefault", (int)value); } }
        public bool MyEmailsArePrivate { get { return GetBool("MyEmailsArePrivate", true); } set { SetBool("MyEmailsArePrivate", value); } }
        public bool CreateWorkspaceForWindowsFoldersCreated { get { return GetBool("CreateWorkspaceForWindowsFoldersCreated", false); } set { SetBool("CreateWorkspaceForWindowsFoldersCreated", value); } }
        public bool CreateWindowsFoldersForMyWorkspacesOnlyFollowed { get { return GetBool("CreateWindowsFoldersForMyWorkspacesOnlyFollowed", false); } set { SetBool("CreateWindowsFoldersForMyWorkspacesOnlyFollowed", value); } }
        public bool CreateWindowsFoldersForMyWorkspaces { get { return GetBool("CreateWindowsFoldersForMyWorkspaces", false); } set { SetBool("CreateWindowsFoldersForMyWorkspaces", value); } }
        public bool CreateOutlookFoldersForStarredWorkspaces { get { return GetBool("CreateOutlookFoldersForStarredWorkspaces", false); } set { SetBool("CreateOutlookFoldersForStarredWorkspaces", value); } }
        public bool CreateOutlookFolderForEachWorkspaceCreated { get { return GetBool("CreateOutlookFolderForEachWorkspaceCreated", false); } set { SetBool("CreateOutlookFolderForEachWorkspaceCreated", value); } }
        public bool AutomaticallyConvertNewFolderToTag { get { return GetBool("AutomaticallyConvertNewFolderToTag", false); } set { SetBool("AutomaticallyConvertNewFolderToTag", value); } }
        public bool AutomateTalnenorBoxWebFolders { get { return GetBool("AutomateTalnenorBoxWebFolders", false); } set { SetBool("AutomateTalnenorBoxWebFolders", value); } }
        public bool AddPackagesToWindowsFoldersContent { get { return GetBool("AddPackagesToWindowsFoldersContent", false); } set { SetBool("AddPackagesToWindowsFoldersContent", value); } }
        public bool SetMyTagsPublicAsDefault { get { return GetBool("SetMyTagsPublicAsDefault", false); } set { SetBool("SetMyTagsPublicAsDefault", value); } }
        public bool KeywordsAutomation { get { return GetBool("KeywordsAutomation", false); } set { SetBool("KeywordsAutomation", value); } }
        public bool SupportPublish { get { return GetBool("SupportPublish", true); } set { SetBool("SupportPublish", value); } }
        public bool EnableProtect { get { return GetBool("EnableProtect", true); } set { SetBool("EnableProtect", value); } }
        public bool SkipWelcome { get { return GetBool("SkipWelcome", false); } set { SetBool("SkipWelcome", value); } }
        public int Step { get { return GetInt("Step", 0); } set { SetInt("Step", value); } }
        public bool Step2Done { get { return GetBool("Step2Done", false); } set { SetBool("Step2Done", value); } }
        /// <summary>Whether getting-started step (0-based) was done; kept as bits of one setting.</summary>
        public bool PassedGettinsStartedStep(int step) { return step >= 0 && step < 31 && (GetInt("PassedGettinsStartedSteps", 0) & (1 << step)) != 0; }
        public void SetPassedGettinsStartedStep(int step) { if (step >= 0 && step < 31) SetInt("PassedGettinsStartedSteps", GetInt("PassedGettinsStartedSteps", 0) | (1 << step)); }
        public long DefaultWebFolderBoxID { get { long l; return long.TryParse(GetLocalSettings("DefaultWebFolderBoxID", "0"), out l) ? l : 0; } set { SetLocalSettings("DefaultWebFolderBoxID", value.ToString(CultureInfo.InvariantCulture)); } }
        public string SharePointHost { get { return GetLocalSettings("SharePointHost", ""); } set { SetLocalSettings("SharePointHost", value); } }
        public string SharePointMySiteRelativeURL { get { return GetLocalSettings("SharePointMySiteRelativeURL", ""); } set { SetLocalSettings("SharePointMySiteRelativeURL", value); } }
        public string sharePoint_CommunitiesSiteRelativeURL { get { return GetLocalSettings("sharePoint_CommunitiesSiteRelativeURL", ""); } set { SetLocalSettings("sharePoint_CommunitiesSiteRelativeURL", value); } }
        /// <summary>SharePoint user and password (the password kept encrypted, as for the driver accounts).</summary>
        public System.Net.NetworkCredential SharePointCredentials
        {
            get
            {
                string user = GetLocalSettings("SharePointUserName", ""), secret = GetLocalSettings("SharePointPassword", "");
                return new System.Net.NetworkCredential(user, string.IsNullOrEmpty(secret) ? "" : Registration.API.ConfidentialText.FromSecure(secret, false, 64).Text);
            }
            set
            {
                SetLocalSettings("SharePointUserName", value == null ? "" : value.UserName);
                SetLocalSettings("SharePointPassword", value == null || string.IsNullOrEmpty(value.Password) ? "" : Registration.API.ConfidentialText.FromInsecure(value.Password, true, 64).Text);
            }
        }

        /// <summary>Address of the web portal; the PortalURL setting overrides the product default.</summary>
        public string PortalURL()
        {
            return GetLocalSettings("PortalURL", Talnenor.Server.Client.Services.PortalUrl);
        }
        #endregion
    }
}
