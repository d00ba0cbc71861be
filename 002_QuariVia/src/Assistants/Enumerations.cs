using System;
using System.Linq;
using Microsoft.Win32;
using System.Windows.Forms;
using QuariVia.Extentions;
using Talnenor.Server.API;

using System.Xml.Serialization;
using LiveBox;

namespace QuariVia.Assistants
{
    /// <summary>
    /// Bit flags, so values combine. Other is 0, and HasFlag(Other) is true for every value. Test
    /// membership with a bitwise AND instead.
    /// </summary>
    [Flags]
    public enum KnownApplications
    {
        Other = 0x0000,
        LiveBoxUI = 0x0001,
        LiveDox = 0x0002,
        LiveBoxQATests = 0x0004,
        LiveDoxService = 0x0008,
        LiveBoxToolbox = 0x0010,
        LiveBoxQA = 0x0020,
        /// <summary>
        /// Union of all six bits, 0x3F. Any member except Other overlaps it.
        /// </summary>
        LiveBoxApplication = 
      LiveBoxUI | LiveBoxQATests | LiveDoxService | LiveDox | LiveBoxToolbox | LiveBoxQA,
    }

    public enum ProductConfiguration
    {
        /// <summary>
        /// Production is 0, which makes it default(ProductConfiguration). An unset field or an
        /// unparsed value lands on Production.
        /// </summary>
        Production = 0, //DO NOT exchange Production and Staging order
        Staging = 1
    }


    public enum RelationsTypeENUM
    {
        Unknown = 0,
        ContactCommunicatedWithContact = 1,
        /// <summary>
        /// The members after this one take implicit values 2 through 7. Inserting a member shifts
        /// all later values.
        /// </summary>
        EmailsSentToContacts,
        EmailsRecievedFromContacts,
        DocumentsToContacts,
        MeetingToCotacts,
        TaskToContact,
        BusinessEventToContact
    }

    public enum TaggingScope
    {
        /// <summary>
        /// Numbering starts at 1, so default 0 is not a named scope.
        /// </summary>
        WallFilters = 1,
        TaggingWindow = 2,
        FilterWindow = 3,
        TopicsTagging = 4,

        ConnectToExisting = 5,

        UserDefined = 6,
        UserDefinedNoTodoOrRequest = 7,
        Default = 8,
        Trash = 9,
        All = 10,
        AllWorkspaces = 11,
        Public = 12,
        Business = 13,
        Workspaces = 14,
    }

    /// <summary>
    /// Enumeration commonly used in the RulesEditor and RulesEditorHandler
    /// </summary>
    public enum RuleActionENUM
    {
        Star = 1,
        Tag = 2,
        Share = 3,
    }



    public enum SuggestionsCommandsENUM
    {
        SuggestionWizard = 1,
        Explain = 2,
    }
	
    /// <summary>
    /// Do not remove items from this enum, but deprecate items instead
    /// </summary>
    public enum SystemObjects : long
    {
        Keyword = 3358,
        CheckListItem = 3356,

        FollowedContacts = 2996,
        FollowedWorkspaces = 2997,
        SentNotification = 2998,


        /// <summary>
        /// Values are listed out of numeric order. Look up by value, not by position.
        /// </summary>
        ContentTypes = 1,

        Notifications = 2999,
        Links = 3106,
        Folders = 3699,
        EMails = 3312,
        Comments = 3311,
        Meetings = 3314,
        Tasks = 3303,
        /// <summary>
        /// GetItemsWaitingToSynch in Statistics filters contentitems on this value.
        /// </summary>
        BusinessEvents = 3200,
        Documents = 3105,
        Videos = 3107,
        Picture = 3108,
        MyTags = 3000,
        Contacts = 3309,
        /// <summary>
        /// Companies and Accounts both equal 3751, so the two compare equal and converting 3751
        /// back yields a single name.
        /// </summary>
        Companies = 3751,
        SharedCompanies = 3709,
        Roles = 3702,
        Topics = 3703,
        Projects = 3704,
        ProjectsTasks = 3705,
        Teams = 3700,
        MeetingsWorkspaces = 3706,
        DocumentsWorkspaces = 3708,
        TasksWorkspaces = 3707,
        Help = 3333,
        Accounts = 3751,
        Leads = 3752,
        Opportunities = 3753,
        Cases = 3754,
        Potentials = 3755,
        Campaigns = 3756,
        Solutions = 3757,

        Emails = EMails,
        OutlookEmails = 3313,
        SentEmails = 3315,
        Images = Picture,
        Tags = MyTags,
        All = 0,
        Company = Companies,
        LiveDoxFile = 3109,

    }

    /// <summary>
    /// Enumerables associated with data file exporter
    /// </summary>
    public enum DataFileType
    {
        CSV = 0
    }

}

namespace QuariVia.Assistants.Suggestion
{
    /// <summary>
    /// Enumeration holding suggestion types.
    /// </summary>
    public enum SuggestionTypeENUM
    {
        Company = 1,
        Role = 2,
        Topic = 3,
        ImportantContact = 4,
        Workgroups = 5
    }
}

namespace QuariVia.Data
{
    public enum DataUpdateType
    {
        DataChanged = 1,
        TagsChanged = 2,
        ConntectedDataChanged = 3,
        Read = 4,
        TopicUpdated = 5,
        Existence = 6,
        Move = 7
    }

    public enum BusinessActivitiesCubePeriod
    {
        /// <summary>
        /// 0 is the default, so an unset period reads as NoPeriod.
        /// </summary>
        NoPeriod = 0,
        Week = 7
    }
}

namespace QuariVia.Assistants.Application
{
    /// <summary>
    /// ShellEventType Enuemration.
    /// </summary>
    public enum ShellEventType
    {
        /// <summary>
        /// Add to LiveBox Shear command.
        /// </summary>
        Add2LiveBox = 0,

        /// <summary>
        /// Add to "Workspace 1" Shear command.
        /// </summary>
        Add2Workspace1 = 1,

        /// <summary>
        /// Share 1 Shear command.
        /// </summary>
        Share1 = 2,

        /// <summary>
        /// Browse Shear command.
        /// </summary>
        Browse = 3,

        /// <summary>
        /// Add to "Workspace" 2 Shear command.
        /// </summary>
        Add2Workspace2 = 4,

        /// <summary>
        /// Share 2 Shear command.
        /// </summary>
        Share2 = 5,

        /// <summary>
        /// Remove file from LiveBox Shear command.
        /// </summary>
        Remove = 6,

        /// <summary>
        /// Copy link to clipboard Shear command.
        /// </summary>
        CopyPublicLink = 7,

        /// <summary>
        /// MoveOrRename command
        /// </summary>
        MoveOrRename = 0x100,

        /// <summary>
        /// Content changed command
        /// </summary>
        ContentChanged = 0x101,

        AddFile = 0x102,

        open = 0x103
    }
}
