/*
 * Numeric keys for titles and captions, grouped in regions by use; every member has an explicit
 * value, so region order does not decide numbering and gaps remain where no member is defined.
 */
using System;

namespace QuariVia.Presentations
{
    /// <summary>
    /// Titles Enumeration
    /// </summary>
    /// <remarks>Use to extract strings from the project reoures
    /// by its enumeration id.</remarks> 
    public enum TitlesENUM
    {
        #region forms titles
        /// <summary>
        /// Selected folder on the workspaces tags tree control
        /// </summary>
        SelectedFolder = 1,
        /// <summary>
        /// Content Type category
        /// </summary>
        ContentTypeCategory = 2,
        /// <summary>
        /// General tags and workspaces category
        /// </summary>
        GeneralTagsAndWorkspacesCategory = 4,

        RecievedTagsAndWorkspacesCategory = 5,

        /// <summary>
        /// Numbering jumps from 5 to 9 here; 6 is taken by ContentTypesEmails further down, and 3,
        /// 7 and 8 belong to no member.
        /// </summary>
        RequestForCategroy  = 9,

        ContactsCategory = 10,

        BusinessEvents = 11,
        #endregion


        #region "Content Types" phrases and titles
        #region emails related
        /// <summary>
        /// Sits numerically among the form-title values; C# accepts duplicate enum values, so
        /// giving 6 to another member would make two names for one value.
        /// </summary>
        ContentTypesEmails = 6,
        #endregion

        #region meetings related
        ContentTypeMeetings = 12,
        #endregion

        #region tasks related
        ContentTypeTasks = 13,
        #endregion

        #region documents related
        ContentTypeDocuments = 14,
        #endregion

        #region links related
        ContentTypeLinks = 15,
        #endregion

        #region videos related
        ContentTypeVideos = 16,
        #endregion

        #region pictures related
        ContentTypePictures = 17,
        #endregion

        #region notification related
        ContentTypeNotification = 18,
        #endregion

        #region Business Event
        ContentTypeBusinessEvent = 19,
        #endregion

        #endregion

        #region "System tags" phrases and titles
        SystemTagsSent = 20,

        SystemTagsCompleted = 21,

        SystemTagsStarred = 22,

        SystemTagsUntagged = 23,

        SystemTagsUpcoming = 24,
        #endregion

        #region others

        /// <summary>
        /// After 25 numbering resumes at 31, leaving 26 to 30 unassigned.
        /// </summary>
        RootFolderSystem = 25,

        ToDoCategory = 31,

        ToDoReplyTag = 32,

        ToDoReviewTag = 33,
        
        ToDoFollowUpTag = 34,

        #endregion

        #region welcome form screen
        /// <summary>
        /// 35 to 37 are unassigned before this value.
        /// </summary>
        ConnectToExternalCollaborationSystem = 38,

        CollaborationSystem=39,

        /// <summary>
        /// 40 is skipped before this member; LabelsENUM has a member of the same name with value 1,
        /// and the two numberings are independent.
        /// </summary>
        FollowupCheckbox=41,

        ManualRegistration=42,

        #endregion

        #region  captions
        CompaniesObject=43,

        RolesObject=44,

        TopicsObject=45,

        TeamsObject=46,

        WorkspacesObject=47,


        CloseGettingStarted=48,

        ProjectsObject = 49, 

        ProjectTasksObject = 50,
        #endregion

        MeetingTagsCategory = 51,
        TasksTagsCategory = 52,
        DocumentsTagsCategory = 53,

        FollowedCategory = 54,

        #region More captions 

        /// <summary>
        /// 55 is unassigned before this value.
        /// </summary>
        FoldersObject=56,

        Selected=57,

        sure_close_tips=58

        #endregion
    }

}
