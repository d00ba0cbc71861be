/*
 * Holds the string keys that name item fields: identity and dates, contact data, mail headers and
 * bodies, task and appointment fields, links between objects, and sync and collaboration markers.
 * Each member is a public const string, so the C# compiler copies its value into every assembly
 * that reads it, and changing a key means those assemblies must be rebuilt too. The keys mix lower
 * case, mixed case and snake case, so one written with different case is a different string.
 */
namespace lbxutl32.Db
{
   /// <summary>
   /// Static and made only of constants, so it is never instantiated and its members are read as
   /// sysfield.piidName and the like.
   /// </summary>
   public static class sysfield
  {
    public const string piidId = "id";
    public const string piidCrDate = "crdate";
    public const string piidName = "name";
    public const string piidDetails = "details";
    public const string piidEmail = "email";
    public const string piidEmails = "emails";
    public const string piidFirstName = "firstname";
    public const string piidLastName = "lastname";
    public const string piidWorkPhone = "workphone";
    public const string piidMobile = "mobile";
    public const string piidUID = "uid";
    /// <summary>
    /// Unlike its neighbours, this key repeats the constant's own name, prefix included.
    /// </summary>
    public const string piidUUID = "piidUUID";
    public const string piidExtId = "extid";
    public const string piidCaption = "caption";
    public const string piidShadowof = "shadowof";
    public const string piidObjectId = "objectid";
    /// <summary>
    /// Differs from piidFolder only in letter case, so an ordinal, case-sensitive comparison treats
    /// the two as separate keys.
    /// </summary>
    public const string piidOutlookFolder = "OutlookFolder";
    public const string piidSender = "sender";
    public const string piidSelfparent = "selfparent";
    public const string piidStatus = "status";
    public const string piidAllDayEvent = "IsAllDayEvent";
    public const string piidCompleted = "Completed";
    public const string piidHash = "hash";
    public const string piidScanned = "scanned";
    public const string piidGroupKey = "groupkey";
    public const string piidRecieved = "recieved";
    public const string piidTo = "to";
    public const string piidCc = "cc";
    public const string piidRootUid = "rootuid";
    /// <summary>
    /// Has the same value, "starred", as piidStarred, so either constant names one and the same
    /// field.
    /// </summary>
    public const string piidMarked = "starred";
    public const string piidFolder = "outlookfolder";
    public const string piidSent = "sent";
    public const string piidHasAttach = "hasattachments";
    public const string piidStartDate = "startdate";
    public const string piidEndDate = "enddate";
    public const string piidDueDate = "duedate";
    public const string piidLocation = "location";
    public const string piidOriginalUID = "originaluid";
    public const string piidOriginalGroupKey = "originalgroupkey";
    public const string piidSenderName = "sendername";
    public const string piidIsEmail = "IsEmail";
    public const string piidSenderEmail = "senderemail";
    public const string piidOriginalMessage = "originalmessage";
    /// <summary>
    /// The HTML body key is separate from piidOriginalMessage, so a reader of one body form does
    /// not get the other.
    /// </summary>
    public const string piidHtml = "originalmessagehtml";
    public const string piidDeleted = "deleted";
    public const string piidExtension = "extension";
    public const string piidSize = "size";
    public const string piidParentID = "parentid";
    public const string piidPriority = "priority";
    public const string piidStarred = "starred";
    public const string piidchrn = "chrn";
    public const string piidchrnt = "chrnt";
    public const string piidirty = "dirty";
    public const string piidConfidential = "confidential";
    /// <summary>
    /// These link keys, from linktype_id to to_item_id, use snake case, and each names one column
    /// of a link record.
    /// </summary>
    public const string piidLinktypeId = "linktype_id";
    public const string piidSourceObjID = "source_object_id";
    public const string piidFromItemId = "from_item_id";
    public const string piidToObjID = "target_object_id";
    public const string piidToItemId = "to_item_id";
    public const string piidSynchId = "synchid";
    public const string piidThreadId = "threadid";
    public const string piidSuggested = "suggest";
    public const string piidCreator = "creator";
    public const string piidFollowedUp = "followup";
    public const string piidStateId = "stateid";
    public const string piidTypeId = "type_id";
    public const string piidState = "state";
    public const string piidImperaID = "ImperaID";
    public const string piidImperaType = "ImperaType";
    public const string piidCollaborationTools = "CollaborationTools";
    public const string piidCollaborationTool = "CollaborationTool";
    public const string piidIsPublic = "ispublic";
    public const string piidIsGroup = "is_group";
    public const string piidIsWorkSpace = "IsWorkSpace";
    public const string piidTemplateID = "TemplateID";
    public const string piidIsSharingContent = "IsSharingContent";
    public const string piidDocId = "doc_id";
    public const string piidDocUniqueId = "obj_id";
    public const string piidUniqueID = "UniqueID";
    public const string piidStorage = "storedfile";
    public const string piidMfdate = "modifydate";
    public const string piidHash2 = "hash2";
    public const string piidClbid = "CollaborationSpaceId";
  }

}
