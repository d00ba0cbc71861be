/*
 * Maps MAPI property names to numeric identifiers in an int-based enum whose values all fit in 16
 * bits. Each member above the trailing alias block carries a PidDsc attribute with a PR string, a
 * T value from PT and, for a few members, a Text. A value alone does not pick out one member: many
 * identifiers are declared under several names, sometimes with different T values, and the aliases
 * repeat earlier values with no attribute. Attribute data is reachable only by reflection on a
 * named field, so turning a number into a name first can land on a member whose attribute differs
 * or is missing.
 */
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace veltatra.MAPI
{
    /// <summary>
    /// https://msdn.microsoft.com/en-us/library/office/cc815472(v=exchg.80).aspx
    /// https://msdn.microsoft.com/en-us/library/office/cc815472.aspx
    /// https://msdn.microsoft.com/en-us/library/office/cc815953(v=exchg.80).aspx
    /// </summary>
    [ComVisibleAttribute(false)]
    public enum PIDTAG
    {

        /// <summary>
        /// Shares 0x39FF with PidTagAddressBookDisplayNamePrintable, which has the same PR string
        /// and T but no Text. Enum.GetName and ToString return an unspecified one of the names
        /// declared for a value. Text read back through a name recovered from the number may
        /// therefore be present or missing, depending on which member comes back.
        /// </summary>
        [PidDsc(PR = "PR_7BIT_DISPLAY_NAME", T = PT.PT_STRING8, Text = @"Contains a 7-bit ASCII representation of a messaging user's name.")]
        PidTag7BitDisplayName = 0x39FF,

        /// <summary>
        /// PidTagAbDefaultDir and PidTagAbDefaultPab sit at 0x3D06 and 0x3D07. The members valued
        /// from 0x3D00 to 0x3D1C are scattered through the file by name, but no value in that range
        /// is declared twice, so each of those numbers maps back to exactly one member.
        /// </summary>
        [PidDsc(PR = "PR_AB_DEFAULT_DIR", T = PT.PT_BINARY, Text = @"Contains the entry identifier of the address book container to display first.")]
        PidTagAbDefaultDir = 0x3D06,

        /// <summary>
        /// Text is a verbatim string, so a double quote added inside it would have to be written as
        /// two double quotes; backslashes and the parentheses need no escaping.
        /// </summary>
        [PidDsc(PR = "PR_AB_DEFAULT_PAB", T = PT.PT_BINARY, Text = @"Contains the entry identifier of the address book container to use as the personal address book (PAB).")]
        PidTagAbDefaultPab = 0x3D07,

        /// <summary>
        /// 0x3615 falls between PidTagContainerClass at 0x3613 and PidTagDefaultViewEntryId at
        /// 0x3616. Declaration order in this file follows names rather than numbers, and
        /// Enum.GetValues returns members sorted by value, so iterating that result reaches this
        /// member far from where it is written.
        /// </summary>
        [PidDsc(PR = "PR_AB_PROVIDER_ID", T = PT.PT_BINARY, Text = @"Contains an address book provider's MAPIUID structure.")]
        PidTagAbProviderId = 0x3615,

        [PidDsc(PR = "PR_AB_PROVIDERS", T = PT.PT_BINARY, Text = @"Contains a list of identifiers for address book providers in the current profile.")]
        PidTagAbProviders = 0x3D01,

        /// <summary>
        /// T here is PT.PT_MV_BINARY, while PidTagAbDefaultDir and PidTagAbDefaultPab use
        /// PT.PT_BINARY. PidTagAbSearchPathUpdate below, at 0x3D11, uses PT.PT_BINARY and sets no
        /// Text.
        /// </summary>
        [PidDsc(PR = "PR_AB_SEARCH_PATH", T = PT.PT_MV_BINARY, Text = @"Contains a list of entry identifiers for address book containers that are to be searched to resolve names.")]
        PidTagAbSearchPath = 0x3D05,

        [PidDsc(PR = "PR_AB_SEARCH_PATH_UPDATE", T = PT.PT_BINARY)]
        PidTagAbSearchPathUpdate = 0x3D11,

        /// <summary>
        /// Opens a run of twelve consecutive values from 0x0FF4 to PidTagEntryId at 0x0FFF, each
        /// held by one attributed member: Access, RowType, InstanceKey, AccessLevel,
        /// MappingSignature, RecordKey, StoreRecordKey, StoreEntryId, MiniIcon, Icon, ObjectType
        /// and EntryId.
        /// </summary>
        [PidDsc(PR = "PR_ACCESS", T = PT.PT_LONG, Text = @"Contains a bitmask of flags indicating the operations that are available to the client for the object.")]
        PidTagAccess = 0x0FF4,

        /// <summary>
        /// Declared with the same value 0x3FE0 as PidTagAccessControlListTable below, with T
        /// PT.PT_BINARY against PT.PT_OBJECT there. The number cannot tell the two apart; only the
        /// member name or the T in its attribute can. A switch that lists both as case labels does
        /// not compile, because the labels share a constant value.
        /// </summary>
        [PidDsc(PR = "PR_ACL_DATA", T = PT.PT_BINARY, Text = @"The PidTagAccessControlListData property ([MS-OXPROPS] section 2.576) contains a variable-length binary large object (BLOB) that constitutes a permissions list for a folder. This property is used when an ACL is copied from one folder to another.")]
        PidTagAccessControlListData = 0x3FE0,

        /// <summary>
        /// Second member at 0x3FE0. typeof(PIDTAG).GetField("PidTagAccessControlListTable") finds
        /// this PidDsc, but a name recovered from the boxed value 0x3FE0 may be
        /// PidTagAccessControlListData, which yields the PT.PT_BINARY variant instead.
        /// </summary>
        [PidDsc(PR = "PR_ACL_TABLE", T = PT.PT_OBJECT, Text = @"Contains a table that consists of all the system access control lists (SACL) applied to a folder.")]
        PidTagAccessControlListTable = 0x3FE0,

        [PidDsc(PR = "PR_ACCESS_LEVEL", T = PT.PT_LONG, Text = @"Indicates the client's access level to the object.")]
        PidTagAccessLevel = 0x0FF7,

        /// <summary>
        /// 0x3A00 is the lowest value of the 0x3Axx block. Among attributed members there, only
        /// 0x3A1B and 0x3A2F are declared twice.
        /// </summary>
        [PidDsc(PR = "PR_ACCOUNT", T = PT.PT_STRING8, Text = @"Contains the recipient's account name.")]
        PidTagAccount = 0x3A00,

        /// <summary>
        /// 0x0001 is also the value of PidTagTemplateData, whose PR string and T differ. It is the
        /// lowest non-zero value in the enum, one above PidTagNull at zero.
        /// </summary>
        [PidDsc(PR = "PR_ACKNOWLEDGEMENT_MODE", T = PT.PT_LONG, Text = @"Contains the identifier of the mode for message acknowledgment.")]
        PidTagAcknowledgementMode = 0x0001,

        /// <summary>
        /// T is PT.PT_MV_BINARY here and PT.PT_BINARY on the Ex member at 0x36D9 just below. Both
        /// lie in the contiguous run from 0x36D0 to 0x36DA.
        /// </summary>
        [PidDsc(PR = "PR_ADDITIONAL_REN_ENTRYIDS", T = PT.PT_MV_BINARY, Text = @"Contains the entry IDs of certain special folders.")]
        PidTagAdditionalRenEntryIds = 0x36D8,

        [PidDsc(PR = "PR_ADDITIONAL_REN_ENTRYIDS_EX", T = PT.PT_BINARY, Text = @"Contains special folder entry IDs for a store object. Each entry in this multi-valued property can be mapped to one or more entry IDs, that is, there is a one-to-many relationship between an entry and its associated entry IDs.")]
        PidTagAdditionalRenEntryIdsEx = 0x36D9,

        /// <summary>
        /// First of the members valued 0x8000 or above. The enum's underlying type is int, so these
        /// values stay positive (0x8CD8 is 36056). A cast to short wraps them negative:
        /// (short)0x8CD8 is -29480.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_AUTH_ORIG", T = PT.PT_OBJECT, Text = @"Indicates whether delivery restrictions exist for a recipient")]
        PidTagAddressBookAuthorizedSenders = 0x8CD8,

        /// <summary>
        /// 0x3D1C is the highest value in the 0x3Dxx group. PidTagDefaultProfile at 0x3D04 is the
        /// only other member there with T PT.PT_BOOLEAN.
        /// </summary>
        [PidDsc(PR = "PR_AB_CHOOSE_DIRECTORY_AUTOMATICALLY", T = PT.PT_BOOLEAN, Text = @"Enables Microsoft Outlook 2010 and Microsoft Outlook 2013 to choose the most appropriate global address list (GAL) or contact folder for the current mailbox.")]
        PidTagAddressBookChooseDirectoryAutomatically = 0x3D1C,

        /// <summary>
        /// Last member that sets Text. No attributed member declared after this one sets Text, so a
        /// description lookup for any of them finds only PR and T.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_HAB_IS_HIERARCHICAL_GROUP", T = PT.PT_BOOLEAN, Text = @"The PidTagAddressBookHierarchicalIsHierarchicalGroup property ([MS-OXPROPS] section 2.610) contains TRUE (0x01) if the distribution list represents a departmental group. Members of this departmental group that are also distribution lists with the PidTagAddressBookHierarchicalIsHierarchicalGroup property (section 2.2.6.5) set to TRUE represent the child department of this departmental group in a hierarchy of departments. Other members represent members of this departmental group. If the distribution list is not a departmental group, the PidTagAddressBookHierarchicalIsHierarchicalGroup property can be either FALSE (0x00) or absent.")]
        PidTagAddressBookHierarchicalIsHierarchicalGroup = 0x8CDD,

        /// <summary>
        /// 0x8C98 sits with 0x8C97, 0x8C99 and 0x8C9A, the other members whose PR strings begin
        /// PR_EMS_AB_HAB_. 0x8C96 between them belongs to PidTagAddressBookRoomContainers.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_HAB_ROOT_DEPARTMENT", T = PT.PT_STRING8)]
        PidTagAddressBookHierarchicalRootDepartment = 0x8C98,

        /// <summary>
        /// 0xFFFD is one of the four largest values, with PidTagAddressBookIsMaster at 0xFFFB,
        /// PidTagAddressBookParentEntryId at 0xFFFC and PidTagEmsAbServer at 0xFFFE. A cast to
        /// short turns this one into -3 and the others into -5, -4 and -2; as int or ushort they
        /// keep 65531 to 65534.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_CONTAINERID", T = PT.PT_LONG)]
        PidTagAddressBookContainerId = 0xFFFD,

        /// <summary>
        /// 0x806A lies above the PR_EMS_AB_ values from 0x8004 to 0x803C and below 0x8073, which
        /// PidTagAddressBookDistributionListMemberSubmitAccepted uses.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_DELIV_CONT_LENGTH", T = PT.PT_LONG)]
        PidTagAddressBookDeliveryContentLength = 0x806A,

        /// <summary>
        /// Same value 0x39FF, PR string and T as PidTag7BitDisplayName; the two differ only in name
        /// and in the Text that member sets. A Dictionary keyed by PIDTAG that adds both throws
        /// ArgumentException for the duplicate key.
        /// </summary>
        [PidDsc(PR = "PR_7BIT_DISPLAY_NAME", T = PT.PT_STRING8)]
        PidTagAddressBookDisplayNamePrintable = 0x39FF,

        /// <summary>
        /// 0x8C93 is distinct from PidTagDisplayTypeEx at 0x3905, although both PR strings end in
        /// DISPLAY_TYPE_EX, so matching on that PR suffix alone would merge the two. (short)0x8C93
        /// is -29549.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_DISPLAY_TYPE_EX", T = PT.PT_LONG)]
        PidTagAddressBookDisplayTypeExtended = 0x8C93,

        /// <summary>
        /// 0x8CE3 is the largest value below the four members from 0xFFFB to 0xFFFE;
        /// PidTagAddressBookDistributionListMemberCount takes 0x8CE2 just before it.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_DL_EXTERNAL_MEMBER_COUNT", T = PT.PT_LONG)]
        PidTagAddressBookDistributionListExternalMemberCount = 0x8CE3,

        /// <summary>
        /// 0x8CE2 is 36066 as int; a cast to short gives -29470.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_DL_TOTAL_MEMBER_COUNT", T = PT.PT_LONG)]
        PidTagAddressBookDistributionListMemberCount = 0x8CE2,

        /// <summary>
        /// This member and the next two, at 0x8CDA and 0x8CDB, all carry T PT.PT_OBJECT. Their
        /// values are far apart, so they do not form a contiguous range.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_DL_MEM_SUBMIT_PERMS_BL_O", T = PT.PT_OBJECT)]
        PidTagAddressBookDistributionListMemberSubmitAccepted = 0x8073,

        [PidDsc(PR = "PR_EMS_AB_DL_MEM_SUBMIT_PERMS", T = PT.PT_OBJECT)]
        PidTagAddressBookDistributionListMemberSubmitRejected = 0x8CDA,

        [PidDsc(PR = "PR_EMS_AB_DL_MEM_REJECT_PERMS", T = PT.PT_OBJECT)]
        PidTagAddressBookDistributionListRejectMessagesFromDLMembers = 0x8CDB,

        /// <summary>
        /// 0x663B is in the 0x66xx range, not with the 0x8xxx PR_EMS_AB_ members. Grouping members
        /// by the AddressBook name prefix therefore does not group them by value.
        /// </summary>
        [PidDsc(PR = "PR_ADDRESS_BOOK_ENTRYID", T = PT.PT_BINARY)]
        PidTagAddressBookEntryId = 0x663B,

        /// <summary>
        /// Extension attributes 1 to 10 take the consecutive values from 0x802D to 0x8036, so for n
        /// from 1 to 10 the value is 0x802C + n. Attribute 1 is 0x802D and attribute 10 is 0x8036.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_1", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute1 = 0x802D,

        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_2", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute2 = 0x802E,

        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_3", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute3 = 0x802F,

        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_4", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute4 = 0x8030,

        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_5", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute5 = 0x8031,

        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_6", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute6 = 0x8032,

        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_7", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute7 = 0x8033,

        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_8", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute8 = 0x8034,

        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_9", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute9 = 0x8035,

        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_10", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute10 = 0x8036,

        /// <summary>
        /// Attributes 11 to 15 do not continue that run. 11, 12 and 13 are 0x8C57 to 0x8C59, and 14
        /// and 15 jump to 0x8C60 and 0x8C61, skipping 0x8C5A to 0x8C5F. Code that computes an
        /// extension attribute's value from its number has to account for both breaks.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_11", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute11 = 0x8C57,

        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_12", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute12 = 0x8C58,

        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_13", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute13 = 0x8C59,

        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_14", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute14 = 0x8C60,

        [PidDsc(PR = "PR_EMS_AB_EXTENSION_ATTRIBUTE_15", T = PT.PT_STRING8)]
        PidTagAddressBookExtensionAttribute15 = 0x8C61,

        /// <summary>
        /// 0x8004 is the smallest value at or above 0x8000 in the enum; (short)0x8004 is -32764.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_FOLDER_PATHNAME", T = PT.PT_STRING8)]
        PidTagAddressBookFolderPathname = 0x8004,

        [PidDsc(PR = "PR_EMS_AB_HAB_CHILD_DEPARTMENTS", T = PT.PT_OBJECT)]
        PidTagAddressBookHierarchicalChildDepartments = 0x8C9A,

        [PidDsc(PR = "PR_EMS_AB_HAB_DEPARTMENT_MEMBERS", T = PT.PT_OBJECT)]
        PidTagAddressBookHierarchicalDepartmentMembers = 0x8C97,

        [PidDsc(PR = "PR_EMS_AB_HAB_PARENT_DEPARTMENT", T = PT.PT_OBJECT)]
        PidTagAddressBookHierarchicalParentDepartment = 0x8C99,

        [PidDsc(PR = "PR_EMS_AB_HAB_SHOW_IN_DEPARTMENTS", T = PT.PT_OBJECT)]
        PidTagAddressBookHierarchicalShowInDepartments = 0x8C94,

        /// <summary>
        /// 0x8006 sits next to 0x8005, which is declared twice, as PidTagAddressBookManager and
        /// PidTagAddressBookManagerDistinguishedName.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_HOME_MDB", T = PT.PT_STRING8)]
        PidTagAddressBookHomeMessageDatabase = 0x8006,

        /// <summary>
        /// 0xFFFB is the smallest of the four values above 0x8CE3; its T is PT.PT_BOOLEAN.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_IS_MASTER", T = PT.PT_BOOLEAN)]
        PidTagAddressBookIsMaster = 0xFFFB,

        [PidDsc(PR = "PR_EMS_AB_IS_MEMBER_OF_DL", T = PT.PT_STRING8)]
        PidTagAddressBookIsMemberOfDistributionList = 0x8008,

        /// <summary>
        /// Although its PR string begins PR_EMS_AB_, 0x6704 sits in the 0x67xx block. Its
        /// neighbours there are PidTagWizardNoPstPage (0x6700), PidTagWizardNoPabPage (0x6701),
        /// PidTagSortLocaleId (0x6705) and PidTagUrlName (0x6707).
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_MANAGE_DL", T = PT.PT_OBJECT)]
        PidTagAddressBookManageDistributionList = 0x6704,

        /// <summary>
        /// 0x8005 is also PidTagAddressBookManagerDistinguishedName, which has T PT.PT_STRING8
        /// instead of PT.PT_OBJECT. Enum.IsDefined(typeof(PIDTAG), 0x8005) is true whichever member
        /// is meant, so it cannot confirm which of the two a caller holds.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_MANAGER", T = PT.PT_OBJECT)]
        PidTagAddressBookManager = 0x8005,

        /// <summary>
        /// Second name for 0x8005, which is 32773 as int and -32763 as short. Shifting this int
        /// value left by 16 sets the sign bit: 0x80050000 reads as -2147155968. C# never
        /// overflow-checks shifts, so no exception signals this.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_MANAGER_T", T = PT.PT_STRING8)]
        PidTagAddressBookManagerDistinguishedName = 0x8005,

        [PidDsc(PR = "PR_EMS_AB_MEMBER", T = PT.PT_OBJECT)]
        PidTagAddressBookMember = 0x8009,

        /// <summary>
        /// This PR string begins with ptag rather than PR_, as do those of PidTagAssociated,
        /// PidTagFolderId, PidTagInstID and others, so code that tests or strips a PR_ prefix
        /// cannot assume one. 0x674F closes the run from 0x6748 to 0x674F, where five of the six
        /// members use T PT.PT_I8.
        /// </summary>
        [PidDsc(PR = "ptagAddrbookMID", T = PT.PT_I8)]
        PidTagAddressBookMessageId = 0x674F,

        /// <summary>
        /// T is PT.PT_BOOLEAN; (short)0x8CB5 is -29515.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_ENABLE_MODERATION", T = PT.PT_BOOLEAN)]
        PidTagAddressBookModerationEnabled = 0x8CB5,

        /// <summary>
        /// 0x8170 is the only value in the enum between 0x8073 and 0x8C57; its T is
        /// PT.PT_MV_STRING8.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_NETWORK_ADDRESS", T = PT.PT_MV_STRING8)]
        PidTagAddressBookNetworkAddress = 0x8170,

        [PidDsc(PR = "PR_EMS_AB_OBJ_DIST_NAME", T = PT.PT_STRING8)]
        PidTagAddressBookObjectDistinguishedName = 0x803C,

        /// <summary>
        /// 0x8C6D lies between the certificate member at 0x8C6A and the phonetic members from
        /// 0x8C8E to 0x8C92.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_OBJECT_GUID", T = PT.PT_BINARY)]
        PidTagAddressBookObjectGuid = 0x8C6D,

        [PidDsc(PR = "PR_EMS_AB_ORG_UNIT_ROOT_DN", T = PT.PT_STRING8)]
        PidTagAddressBookOrganizationalUnitRootDistinguishedName = 0x8CA8,

        /// <summary>
        /// This member at 0x800C and its back-link member at 0x8024 both have T PT.PT_OBJECT, and
        /// their PR strings differ only by the _BL part.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_OWNER_O", T = PT.PT_OBJECT)]
        PidTagAddressBookOwner = 0x800C,

        [PidDsc(PR = "PR_EMS_AB_OWNER_BL_O", T = PT.PT_OBJECT)]
        PidTagAddressBookOwnerBackLink = 0x8024,

        [PidDsc(PR = "PR_EMS_AB_PARENT_ENTRYID", T = PT.PT_BINARY)]
        PidTagAddressBookParentEntryId = 0xFFFC,

        /// <summary>
        /// The five phonetic members run given name 0x8C8E, surname 0x8C8F, department 0x8C90,
        /// company 0x8C91 and display name 0x8C92. Declaring them by name puts company first, so
        /// file order and value order differ.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_PHONETIC_COMPANY_NAME", T = PT.PT_STRING8)]
        PidTagAddressBookPhoneticCompanyName = 0x8C91,

        [PidDsc(PR = "PR_EMS_AB_PHONETIC_DEPARTMENT_NAME", T = PT.PT_STRING8)]
        PidTagAddressBookPhoneticDepartmentName = 0x8C90,

        [PidDsc(PR = "PR_EMS_AB_PHONETIC_DISPLAY_NAME", T = PT.PT_STRING8)]
        PidTagAddressBookPhoneticDisplayName = 0x8C92,

        [PidDsc(PR = "PR_EMS_AB_PHONETIC_GIVEN_NAME", T = PT.PT_STRING8)]
        PidTagAddressBookPhoneticGivenName = 0x8C8E,

        [PidDsc(PR = "PR_EMS_AB_PHONETIC_SURNAME", T = PT.PT_STRING8)]
        PidTagAddressBookPhoneticSurname = 0x8C8F,

        /// <summary>
        /// T is PT.PT_MV_STRING8. 0x800F is two below 0x8011, which PidTagAddressBookTargetAddress
        /// uses.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_PROXY_ADDRESSES", T = PT.PT_MV_STRING8)]
        PidTagAddressBookProxyAddresses = 0x800F,

        [PidDsc(PR = "PR_EMS_AB_PUBLIC_DELEGATES", T = PT.PT_OBJECT)]
        PidTagAddressBookPublicDelegates = 0x8015,

        [PidDsc(PR = "PR_EMS_AB_REPORTS", T = PT.PT_OBJECT)]
        PidTagAddressBookReports = 0x800E,

        /// <summary>
        /// 0x0807 and PidTagAddressBookRoomDescription's 0x0809 are the only values from 0x0800 to
        /// 0x08FF, far below the other PR_EMS_AB_ members. A test such as value &gt;= 0x8000 for
        /// those members misses these two, as well as PidTagAddressBookManageDistributionList at
        /// 0x6704.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_ROOM_CAPACITY", T = PT.PT_LONG)]
        PidTagAddressBookRoomCapacity = 0x0807,

        [PidDsc(PR = "PR_EMS_AB_ROOM_CONTAINERS", T = PT.PT_MV_STRING8)]
        PidTagAddressBookRoomContainers = 0x8C96,

        [PidDsc(PR = "PR_EMS_AB_ROOM_DESCRIPTION", T = PT.PT_STRING8)]
        PidTagAddressBookRoomDescription = 0x0809,

        [PidDsc(PR = "PR_EMS_AB_DL_SENDER_HINT_TRANSLATIONS", T = PT.PT_MV_STRING8)]
        PidTagAddressBookSenderHintTranslations = 0x8CAC,

        [PidDsc(PR = "PR_EMS_AB_SENIORITY_INDEX", T = PT.PT_LONG)]
        PidTagAddressBookSeniorityIndex = 0x8CA0,

        [PidDsc(PR = "PR_EMS_AB_TARGET_ADDRESS", T = PT.PT_STRING8)]
        PidTagAddressBookTargetAddress = 0x8011,

        [PidDsc(PR = "PR_EMS_AB_UNAUTH_ORIG", T = PT.PT_OBJECT)]
        PidTagAddressBookUnauthorizedSenders = 0x8CD9,

        /// <summary>
        /// T PT.PT_MV_BINARY. PidTagUserX509Certificate at 0x3A70 has the same T but a different
        /// value.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_X509_CERT", T = PT.PT_MV_BINARY)]
        PidTagAddressBookX509Certificate = 0x8C6A,

        /// <summary>
        /// The ADDRTYPE_W alias at the end equals 0x3002, so PIDTAG.ADDRTYPE_W ==
        /// PIDTAG.PidTagAddressType is true. The alias has no PidDsc of its own.
        /// </summary>
        [PidDsc(PR = "PR_ADDRTYPE", T = PT.PT_STRING8)]
        PidTagAddressType = 0x3002,

        /// <summary>
        /// Aging granularity 0x36EE and aging period 0x36EC are two apart; 0x36EB below them
        /// belongs to ptagFolderViewList.
        /// </summary>
        [PidDsc(PR = "PR_AGING_GRANULARITY", T = PT.PT_LONG)]
        PidTagAgingGranularity = 0x36EE,

        [PidDsc(PR = "PR_AGING_PERIOD", T = PT.PT_LONG)]
        PidTagAgingPeriod = 0x36EC,

        /// <summary>
        /// 0x3A01 follows PidTagAccount at 0x3A00. PidTagCallbackTelephoneNumber at 0x3A02 and
        /// PidTagConversionProhibited at 0x3A03 complete the first four values of the block.
        /// </summary>
        [PidDsc(PR = "PR_ALTERNATE_RECIPIENT", T = PT.PT_BINARY)]
        PidTagAlternateRecipient = 0x3A01,

        /// <summary>
        /// 0x0002 is the second-lowest non-zero value. The values below 0x0080 are spread over many
        /// different name prefixes, so a range check there groups members by number only.
        /// </summary>
        [PidDsc(PR = "PR_ALTERNATE_RECIPIENT_ALLOWED", T = PT.PT_BOOLEAN)]
        PidTagAlternateRecipientAllowed = 0x0002,

        [PidDsc(PR = "PR_ANR", T = PT.PT_STRING8)]
        PidTagAnr = 0x360C,

        /// <summary>
        /// Archive and retention values form a run: archive tag 0x3018, retention period 0x301A,
        /// start date etc 0x301B, retention date 0x301C, retention flags 0x301D, archive period
        /// 0x301E and archive date 0x301F.
        /// </summary>
        [PidDsc(PR = "PR_ARCHIVE_DATE", T = PT.PT_SYSTIME)]
        PidTagArchiveDate = 0x301F,

        [PidDsc(PR = "PR_ARCHIVE_PERIOD", T = PT.PT_LONG)]
        PidTagArchivePeriod = 0x301E,

        [PidDsc(PR = "PR_ARCHIVE_TAG", T = PT.PT_BINARY)]
        PidTagArchiveTag = 0x3018,

        [PidDsc(PR = "PR_ASSISTANT", T = PT.PT_STRING8)]
        PidTagAssistant = 0x3A30,

        [PidDsc(PR = "PR_ASSISTANT_TELEPHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagAssistantTelephoneNumber = 0x3A2E,

        /// <summary>
        /// Another ptag PR string. 0x67AA is the highest 0x67xx value, above PidTagChangeNumber at
        /// 0x67A4.
        /// </summary>
        [PidDsc(PR = "ptagAssociated", T = PT.PT_BOOLEAN)]
        PidTagAssociated = 0x67AA,

        [PidDsc(PR = "PR_ASSOC_CONTENT_COUNT", T = PT.PT_LONG)]
        PidTagAssociatedContentCount = 0x3617,

        /// <summary>
        /// T is PT.PT_CLSID. Members sharing that T include PidTagContactVersion,
        /// PidTagFormClassId, PidTagFormDesignerGuid, PidTagWlinkClientID,
        /// PidTagWlinkGroupHeaderID, PidTagViewCLSID and PidTagViewFolderType.
        /// </summary>
        [PidDsc(PR = "PR_ASSOCIATED_SHARING_PROVIDER", T = PT.PT_CLSID)]
        PidTagAssociatedSharingProvider = 0x0EA0,

        /// <summary>
        /// Members with PR_ATTACH_ strings use 0x3701 to 0x371B, plus 0x0E20 and 0x0E21 for size
        /// and number. Among attributed members, 0x3701 is the only value there declared twice.
        /// </summary>
        [PidDsc(PR = "PR_ATTACH_ADDITIONAL_INFO", T = PT.PT_BINARY)]
        PidTagAttachAdditionalInformation = 0x370F,

        [PidDsc(PR = "PR_ATTACH_CONTENT_BASE", T = PT.PT_STRING8)]
        PidTagAttachContentBase = 0x3711,

        [PidDsc(PR = "PR_ATTACH_CONTENT_ID", T = PT.PT_STRING8)]
        PidTagAttachContentId = 0x3712,

        [PidDsc(PR = "PR_ATTACH_CONTENT_LOCATION", T = PT.PT_STRING8)]
        PidTagAttachContentLocation = 0x3713,

        /// <summary>
        /// 0x3701 carries PT.PT_BINARY here and PT.PT_OBJECT on PidTagAttachDataObject. The
        /// trailing aliases PR_ATTACH_DATA_BIN and PR_ATTACH_DATA_OBJ both compare equal to either,
        /// so an alias passed in does not say which form was wanted.
        /// </summary>
        [PidDsc(PR = "PR_ATTACH_DATA_BIN", T = PT.PT_BINARY)]
        PidTagAttachDataBinary = 0x3701,

        /// <summary>
        /// An enum value holds only its number. Once stored in a PIDTAG variable, the binary and
        /// object forms are the same value, and no later code can tell which one was assigned.
        /// </summary>
        [PidDsc(PR = "PR_ATTACH_DATA_OBJ", T = PT.PT_OBJECT)]
        PidTagAttachDataObject = 0x3701,

        [PidDsc(PR = "PR_ATTACH_ENCODING", T = PT.PT_BINARY)]
        PidTagAttachEncoding = 0x3702,

        [PidDsc(PR = "PR_ATTACH_EXTENSION", T = PT.PT_STRING8)]
        PidTagAttachExtension = 0x3703,

        /// <summary>
        /// PidTagAttachFilename (0x3704) and PidTagAttachLongFilename (0x3707) are distinct values
        /// with the same T. The ATTACH_FILENAME and ATTACH_LONG_FILENAME aliases each map to one of
        /// them.
        /// </summary>
        [PidDsc(PR = "PR_ATTACH_FILENAME", T = PT.PT_STRING8)]
        PidTagAttachFilename = 0x3704,

        [PidDsc(PR = "PR_ATTACH_FLAGS", T = PT.PT_LONG)]
        PidTagAttachFlags = 0x3714,

        [PidDsc(PR = "PR_ATTACH_LONG_FILENAME", T = PT.PT_STRING8)]
        PidTagAttachLongFilename = 0x3707,

        [PidDsc(PR = "PR_ATTACH_LONG_PATHNAME", T = PT.PT_STRING8)]
        PidTagAttachLongPathname = 0x370D,

        /// <summary>
        /// 0x7FFF is the largest value below 0x8000, so (short)0x7FFF stays 32767. It ends a run of
        /// seven consecutive values from 0x7FF9, one per attributed member: ExceptionReplaceTime,
        /// AttachmentLinkId, ExceptionStartTime, ExceptionEndTime, AttachmentFlags,
        /// AttachmentHidden and this one.
        /// </summary>
        [PidDsc(PR = "PR_ATTACHMENT_CONTACTPHOTO", T = PT.PT_BOOLEAN)]
        PidTagAttachmentContactPhoto = 0x7FFF,

        [PidDsc(PR = "PR_ATTACHMENT_FLAGS", T = PT.PT_LONG)]
        PidTagAttachmentFlags = 0x7FFD,

        [PidDsc(PR = "PR_ATTACHMENT_HIDDEN", T = PT.PT_BOOLEAN)]
        PidTagAttachmentHidden = 0x7FFE,

        [PidDsc(PR = "PR_ATTACHMENT_LINKID", T = PT.PT_LONG)]
        PidTagAttachmentLinkId = 0x7FFA,

        /// <summary>
        /// Both the ATTACH_METHOD and PR_ATTACH_METHOD aliases equal 0x3705, so three names share
        /// this value.
        /// </summary>
        [PidDsc(PR = "PR_ATTACH_METHOD", T = PT.PT_LONG)]
        PidTagAttachMethod = 0x3705,

        [PidDsc(PR = "PR_ATTACH_MIME_SEQUENCE", T = PT.PT_LONG)]
        PidTagAttachMimeSequence = 0x3710,

        [PidDsc(PR = "PR_ATTACH_MIME_TAG", T = PT.PT_STRING8)]
        PidTagAttachMimeTag = 0x370E,

        /// <summary>
        /// 0x0E21 and PidTagAttachSize's 0x0E20 sit among the 0x0Exx members rather than with the
        /// 0x37xx attachment values.
        /// </summary>
        [PidDsc(PR = "PR_ATTACH_NUM", T = PT.PT_LONG)]
        PidTagAttachNumber = 0x0E21,

        [PidDsc(PR = "PR_ATTACH_PATHNAME", T = PT.PT_STRING8)]
        PidTagAttachPathname = 0x3708,

        [PidDsc(PR = "PR_ATTACH_PAYLOAD_CLASS", T = PT.PT_STRING8)]
        PidTagAttachPayloadClass = 0x371A,

        [PidDsc(PR = "PR_ATTACH_PAYLOAD_PROV_GUID_STR", T = PT.PT_STRING8)]
        PidTagAttachPayloadProviderGuidString = 0x3719,

        [PidDsc(PR = "PR_ATTACH_RENDERING", T = PT.PT_BINARY)]
        PidTagAttachRendering = 0x3709,

        [PidDsc(PR = "PR_ATTACH_SIZE", T = PT.PT_LONG)]
        PidTagAttachSize = 0x0E20,

        [PidDsc(PR = "PR_ATTACH_TAG", T = PT.PT_BINARY)]
        PidTagAttachTag = 0x370A,

        [PidDsc(PR = "PR_ATTACH_TRANSPORT_NAME", T = PT.PT_STRING8)]
        PidTagAttachTransportName = 0x370C,

        /// <summary>
        /// 0x3FDF lies just below the doubly declared 0x3FE0 and one above PidTagInternetCodepage
        /// at 0x3FDE.
        /// </summary>
        [PidDsc(PR = "PR_AUTO_RESPONSE_SUPPRESS", T = PT.PT_LONG)]
        PidTagAutoResponseSuppress = 0x3FDF,

        [PidDsc(PR = "PR_AUTOCFG_USER_EMAIL", T = PT.PT_STRING8)]
        PidTagAutoConfigurationUserEmail = 0x67FD,

        [PidDsc(PR = "PR_AUTOCFG_USER_NAME", T = PT.PT_STRING8)]
        PidTagAutoConfigurationUserName = 0x67FE,

        /// <summary>
        /// The three PR_AUTOCFG_USER_ members are password 0x67FC, email 0x67FD and name 0x67FE, so
        /// value order again differs from declaration order.
        /// </summary>
        [PidDsc(PR = "PR_AUTOCFG_USER_PASSWORD", T = PT.PT_STRING8)]
        PidTagAutoConfigurationUserPassword = 0x67FC,

        [PidDsc(PR = "PR_AUTHORIZING_USERS", T = PT.PT_BINARY)]
        PidTagAuthorizingUsers = 0x0003,

        /// <summary>
        /// 0x0004 is shared with PidTagScriptData, which has T PT.PT_BINARY; this member has
        /// PT.PT_STRING8. A switch over PIDTAG cannot have both as case labels, because the
        /// compiler rejects duplicate case values.
        /// </summary>
        [PidDsc(PR = "PR_AUTO_FORWARD_COMMENT", T = PT.PT_STRING8)]
        PidTagAutoForwardComment = 0x0004,

        [PidDsc(PR = "PR_AUTO_FORWARDED", T = PT.PT_BOOLEAN)]
        PidTagAutoForwarded = 0x0005,

        /// <summary>
        /// Wedding anniversary 0x3A41, birthday 0x3A42 and hobbies 0x3A43 are consecutive; 0x3A40
        /// belongs to PidTagSendRichInfo.
        /// </summary>
        [PidDsc(PR = "PR_BIRTHDAY", T = PT.PT_SYSTIME)]
        PidTagBirthday = 0x3A42,

        [PidDsc(PR = "PR_BLOCK_STATUS", T = PT.PT_LONG)]
        PidTagBlockStatus = 0x1096,

        /// <summary>
        /// 0x1000 begins a run of consecutive values: PidTagReportText at 0x1001,
        /// PidTagOriginatorAndDistributionListExpansionHistory at 0x1002,
        /// PidTagReportingDistributionListName at 0x1003 and
        /// PidTagReportingMessageTransferAgentCertificate at 0x1004. The PR_BODY alias equals
        /// 0x1000.
        /// </summary>
        [PidDsc(PR = "PR_BODY", T = PT.PT_STRING8)]
        PidTagBody = 0x1000,

        [PidDsc(PR = "PR_BODY_CONTENT_ID", T = PT.PT_STRING8)]
        PidTagBodyContentId = 0x1015,

        [PidDsc(PR = "PR_BODY_CONTENT_LOCATION", T = PT.PT_STRING8)]
        PidTagBodyContentLocation = 0x1014,

        [PidDsc(PR = "PR_BODY_CRC", T = PT.PT_LONG)]
        PidTagBodyCrc = 0x0E1C,

        /// <summary>
        /// 0x1013 is also PidTagHtml, whose T is PT.PT_BINARY where this member has PT.PT_STRING8.
        /// The PR_HTML alias equals both, so the value alone cannot say which of the two was meant.
        /// </summary>
        [PidDsc(PR = "PR_BODY_HTML", T = PT.PT_STRING8)]
        PidTagBodyHtml = 0x1013,

        /// <summary>
        /// 0x3A1B is declared again as PidTagBusiness2TelephoneNumbers with T PT.PT_MV_STRING8; the
        /// two PR strings differ only by the _MV suffix.
        /// </summary>
        [PidDsc(PR = "PR_BUSINESS2_TELEPHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagBusiness2TelephoneNumber = 0x3A1B,

        /// <summary>
        /// Second name for 0x3A1B. Looking up the attribute by this member's name is the only way
        /// to reach the PT.PT_MV_STRING8 variant.
        /// </summary>
        [PidDsc(PR = "PR_BUSINESS2_TELEPHONE_NUMBER_MV", T = PT.PT_MV_STRING8)]
        PidTagBusiness2TelephoneNumbers = 0x3A1B,

        [PidDsc(PR = "R_BUSINESS_FAX_NUMBER", T = PT.PT_STRING8)]
        PidTagBusinessFaxNumber = 0x3A24,

        [PidDsc(PR = "PR_BUSINESS_HOME_PAGE", T = PT.PT_STRING8)]
        PidTagBusinessHomePage = 0x3A51,

        [PidDsc(PR = "PR_BUSINESS_TELEPHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagBusinessTelephoneNumber = 0x3A08,

        [PidDsc(PR = "PR_CALLBACK_TELEPHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagCallbackTelephoneNumber = 0x3A02,

        /// <summary>
        /// This PR string starts with InternalSchema rather than PR_. PidTagFaxNumberOfPages,
        /// PidTagSenderSmtpAddress, PidTagSenderTelephoneNumber and the three voice message members
        /// use the same prefix.
        /// </summary>
        [PidDsc(PR = "InternalSchemaCallID", T = PT.PT_STRING8)]
        PidTagCallId = 0x6806,

        [PidDsc(PR = "PR_CAR_TELEPHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagCarTelephoneNumber = 0x3A1E,

        [PidDsc(PR = "PR_CDO_RECURRENCEID", T = PT.PT_SYSTIME)]
        PidTagCdoRecurrenceid = 0x10C5,

        [PidDsc(PR = "PR_CLIENT_ACTIONS", T = PT.PT_BINARY)]
        PidTagClientActions = 0x6645,

        [PidDsc(PR = "PR_CHILDRENS_NAMES", T = PT.PT_MV_STRING8)]
        PidTagChildrensNames = 0x3A58,

        /// <summary>
        /// 0x0039 ends a run from 0x0036 with PidTagSensitivity, PidTagSubject and
        /// PidTagSubjectMessageId.
        /// </summary>
        [PidDsc(PR = "PR_CLIENT_SUBMIT_TIME", T = PT.PT_SYSTIME)]
        PidTagClientSubmitTime = 0x0039,

        [PidDsc(PR = "PR_CODE_PAGE_ID", T = PT.PT_LONG)]
        PidTagCodePageId = 0x66C3,

        [PidDsc(PR = "PR_COMMENT", T = PT.PT_STRING8)]
        PidTagComment = 0x3004,

        /// <summary>
        /// 0x35E6 belongs to the run from 0x35DF to 0x35E7: valid folder mask, IPM subtree, outbox,
        /// wastebasket, sent mail, views, common views and finder. 0x35E1 is not used.
        /// </summary>
        [PidDsc(PR = "PR_COMMON_VIEWS_ENTRYID", T = PT.PT_BINARY)]
        PidTagCommonViewsEntryId = 0x35E6,

        [PidDsc(PR = "PR_COMPANY_MAIN_PHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagCompanyMainTelephoneNumber = 0x3A57,

        [PidDsc(PR = "PR_COMPANY_NAME", T = PT.PT_STRING8)]
        PidTagCompanyName = 0x3A16,

        [PidDsc(PR = "PR_COMPUTER_NETWORK_NAME", T = PT.PT_STRING8)]
        PidTagComputerNetworkName = 0x3A49,

        /// <summary>
        /// Conflict entry id 0x3FF0 and conflict items 0x1098 share a name prefix but not a value
        /// range.
        /// </summary>
        [PidDsc(PR = "PR_CONFLICT_ENTRYID", T = PT.PT_BINARY)]
        PidTagConflictEntryId = 0x3FF0,

        [PidDsc(PR = "PR_CONFLICT_ITEMS", T = PT.PT_MV_BINARY)]
        PidTagConflictItems = 0x1098,

        /// <summary>
        /// The PR_CONTAB_ members fall into two groups, 0x6601 to 0x6614 and 0x6620 to 0x6626. In
        /// the second group the PR names mostly end in S, and the T values all start PT.PT_MV_.
        /// </summary>
        [PidDsc(PR = "PR_CONTAB_DISPLAY_NAMES", T = PT.PT_MV_STRING8)]
        PidTagContactAddressBookDisplayNames = 0x6624,

        [PidDsc(PR = "PR_CONTAB_FOLDER_ENTRYID", T = PT.PT_BINARY)]
        PidTagContactAddressBookFolderEntryId = 0x6610,

        /// <summary>
        /// 0x6620 is also PidTagNonIpmSubtreeEntryId, whose T is PT.PT_BINARY rather than
        /// PT.PT_MV_BINARY. A table keyed by PIDTAG value has room for only one of them.
        /// </summary>
        [PidDsc(PR = "PR_CONTAB_FOLDER_ENTRYIDS", T = PT.PT_MV_BINARY)]
        PidTagContactAddressBookFolderEntryIds = 0x6620,

        [PidDsc(PR = "PR_CONTAB_FOLDER_NAME", T = PT.PT_STRING8)]
        PidTagContactAddressBookFolderName = 0x6613,

        [PidDsc(PR = "PR_CONTAB_FOLDER_NAMES", T = PT.PT_MV_STRING8)]
        PidTagContactAddressBookFolderNames = 0x6623,

        [PidDsc(PR = "PR_CONTAB_MULTI_ADDR_FLAG", T = PT.PT_BOOLEAN)]
        PidTagContactAddressBookMultipleAddressFlag = 0x6614,

        [PidDsc(PR = "PR_CONTAB_MULTI_ADDR_FLAGS", T = PT.PT_MV_LONG)]
        PidTagContactAddressBookMultipleAddressFlags = 0x6625,

        [PidDsc(PR = "PR_CONTAB_SORT_FLAG", T = PT.PT_BOOLEAN)]
        PidTagContactAddressBookSortFlag = 0x6602,

        [PidDsc(PR = "PR_CONTAB_STORE_ENTRYIDS", T = PT.PT_MV_BINARY)]
        PidTagContactAddressBookStoreEntryIds = 0x6626,

        [PidDsc(PR = "PR_CONTAB_STORE_NAME", T = PT.PT_STRING8)]
        PidTagContactAddressBookStoreName = 0x6612,

        /// <summary>
        /// 0x6622 is also PidTagSchedulePlusFreeBusyEntryId, which has T PT.PT_BINARY.
        /// </summary>
        [PidDsc(PR = "PR_CONTAB_STORE_NAMES", T = PT.PT_MV_STRING8)]
        PidTagContactAddressBookStoreNames = 0x6622,

        [PidDsc(PR = "PR_CONTAB_STORE_SUPPORT_MASK", T = PT.PT_LONG)]
        PidTagContactAddressBookStoreSupportMask = 0x6611,

        [PidDsc(PR = "PR_CONTAB_STORE_SUPPORT_MASKS", T = PT.PT_MV_LONG)]
        PidTagContactAddressBookStoreSupportMasks = 0x6621,

        [PidDsc(PR = "PR_CONTAB_UID", T = PT.PT_BINARY)]
        PidTagContactAddressBookUid = 0x6601,

        [PidDsc(PR = "PR_CONTACT_ADDRTYPES", T = PT.PT_MV_STRING8)]
        PidTagContactAddressTypes = 0x3A54,

        [PidDsc(PR = "PR_CONTACT_VERSION", T = PT.PT_CLSID)]
        PidTagContactVersion = 0x3A52,

        [PidDsc(PR = "PR_CONTAINER_CLASS", T = PT.PT_STRING8)]
        PidTagContainerClass = 0x3613,

        [PidDsc(PR = "PR_CONTAINER_CONTENTS", T = PT.PT_OBJECT)]
        PidTagContainerContents = 0x360F,

        /// <summary>
        /// Among attributed members, values from 0x3600 to 0x3617 are declared once each; 0x3606,
        /// 0x3608, 0x360D and 0x3614 are skipped. The FOLDER_TYPE, CONTENT_COUNT, CONTENT_UNREAD,
        /// SUBFOLDERS and CONTAINER_CLASS aliases add second names to five of them.
        /// </summary>
        [PidDsc(PR = "PR_CONTAINER_FLAGS", T = PT.PT_LONG)]
        PidTagContainerFlags = 0x3600,

        [PidDsc(PR = "PR_CONTAINER_HIERARCHY", T = PT.PT_OBJECT)]
        PidTagContainerHierarchy = 0x360E,

        /// <summary>
        /// 0x0006 and 0x0007 continue the low run from 0x0001 to 0x000F, in which 0x000B is the
        /// only value with no member.
        /// </summary>
        [PidDsc(PR = "PR_CONTENT_CONFIDENTIALITY_ALGORITHM_ID", T = PT.PT_BINARY)]
        PidTagContentConfidentialityAlgorithmId = 0x0006,

        [PidDsc(PR = "PR_CONTENT_CORRELATOR", T = PT.PT_BINARY)]
        PidTagContentCorrelator = 0x0007,

        [PidDsc(PR = "PR_CONTENT_COUNT", T = PT.PT_LONG)]
        PidTagContentCount = 0x3602,

        /// <summary>
        /// 0x4076 is near PidTagSenderIdStatus at 0x4079 and PidTagPurportedSenderDomain at 0x4083.
        /// Each 0x40xx value in the enum is declared once.
        /// </summary>
        [PidDsc(PR = "PR_CONTENT_FILTER_SCL", T = PT.PT_LONG)]
        PidTagContentFilterSpamConfidenceLevel = 0x4076,

        [PidDsc(PR = "PR_CONTENT_UNREAD", T = PT.PT_LONG)]
        PidTagContentUnreadCount = 0x3603,

        [PidDsc(PR = "PR_CONTENT_IDENTIFIER", T = PT.PT_STRING8)]
        PidTagContentIdentifier = 0x0008,

        /// <summary>
        /// 0x0C00 opens a run in which every value from 0x0C00 to 0x0C1F, all 32 of them, is held
        /// by exactly one attributed member. The run ends with PidTagSenderEmailAddress at 0x0C1F.
        /// </summary>
        [PidDsc(PR = "PR_CONTENT_INTEGRITY_CHECK", T = PT.PT_BINARY)]
        PidTagContentIntegrityCheck = 0x0C00,

        [PidDsc(PR = "PR_CONTENT_LENGTH", T = PT.PT_LONG)]
        PidTagContentLength = 0x0009,

        [PidDsc(PR = "PR_CONTENT_RETURN_REQUESTED", T = PT.PT_BOOLEAN)]
        PidTagContentReturnRequested = 0x000A,

        /// <summary>
        /// 0x3F00 to 0x3F08 hold nine consecutive members: flags, structure, type, DeltaX, DeltaY,
        /// XCoordinate, YCoordinate, control id and initial details pane.
        /// PidTagTemporaryDefaultDocument at 0x3F20 is the only other 0x3Fxx value below 0x3FD6.
        /// </summary>
        [PidDsc(PR = "PR_CONTROL_FLAGS", T = PT.PT_LONG)]
        PidTagControlFlags = 0x3F00,

        [PidDsc(PR = "PR_CONTROL_ID", T = PT.PT_BINARY)]
        PidTagControlId = 0x3F07,

        [PidDsc(PR = "PR_CONTROL_STRUCTURE", T = PT.PT_BINARY)]
        PidTagControlStructure = 0x3F01,

        [PidDsc(PR = "PR_CONTROL_TYPE", T = PT.PT_LONG)]
        PidTagControlType = 0x3F02,

        /// <summary>
        /// Conversation topic 0x0070 and conversation index 0x0071 are consecutive, while
        /// conversation id 0x3013 and index tracking 0x3016 sit in the 0x30xx block. The
        /// PIDTAG_CONVERSATION_TOPIC and CONVERSATION_INDEX aliases equal the first two.
        /// </summary>
        [PidDsc(PR = "PR_CONVERSATION_ID", T = PT.PT_BINARY)]
        PidTagConversationId = 0x3013,

        [PidDsc(PR = "PR_CONVERSATION_INDEX", T = PT.PT_BINARY)]
        PidTagConversationIndex = 0x0071,

        [PidDsc(PR = "PR_CONVERSATION_INDEX_TRACKING", T = PT.PT_BOOLEAN)]
        PidTagConversationIndexTracking = 0x3016,

        [PidDsc(PR = "PR_CONVERSATION_TOPIC", T = PT.PT_STRING8)]
        PidTagConversationTopic = 0x0070,

        [PidDsc(PR = "PR_CONVERSION_EITS", T = PT.PT_BINARY)]
        PidTagConversionEits = 0x000C,

        [PidDsc(PR = "PR_CONVERSION_PROHIBITED", T = PT.PT_BOOLEAN)]
        PidTagConversionProhibited = 0x3A03,

        [PidDsc(PR = "PR_CONVERSION_WITH_LOSS_PROHIBITED", T = PT.PT_BOOLEAN)]
        PidTagConversionWithLossProhibited = 0x000D,

        [PidDsc(PR = "PR_CONVERTED_EITS", T = PT.PT_BINARY)]
        PidTagConvertedEits = 0x000E,

        /// <summary>
        /// 0x0E0C and 0x0E0D are adjacent in the 0x0Exx block, which runs from
        /// PidTagDeleteAfterSubmit at 0x0E01 to PidTagProviderParentItemId at 0x0EA4. Among
        /// attributed members, 0x0E08 is the only value there declared twice.
        /// </summary>
        [PidDsc(PR = "PR_CORRELATE", T = PT.PT_BOOLEAN)]
        PidTagCorrelate = 0x0E0C,

        [PidDsc(PR = "PR_CORRELATE_MTSID", T = PT.PT_BINARY)]
        PidTagCorrelateMtsid = 0x0E0D,

        /// <summary>
        /// 0x3A26 begins a run from 0x3A26 to 0x3A2B: country, locality, state or province, street,
        /// postal code and post office box. The last four members' names lack the BUSINESS_ADDRESS
        /// part that their PR strings carry.
        /// </summary>
        [PidDsc(PR = "PR_COUNTRY", T = PT.PT_STRING8)]
        PidTagCountry = 0x3A26,

        /// <summary>
        /// 0x6646 and PidTagDamBackPatched at 0x6647 follow PidTagClientActions at 0x6645.
        /// </summary>
        [PidDsc(PR = "PR_DAM_BACK_PATCHED", T = PT.PT_BOOLEAN)]
        PidTagDamBackPatched = 0x6647,

        [PidDsc(PR = "PR_DAM_ORIGINAL_ENTRYID", T = PT.PT_BINARY)]
        PidTagDamOriginalEntryId = 0x6646,

        [PidDsc(PR = "PR_CREATE_TEMPLATES", T = PT.PT_OBJECT)]
        PidTagCreateTemplates = 0x3604,

        /// <summary>
        /// Creation time 0x3007 and last modification time 0x3008 are adjacent and both have T
        /// PT.PT_SYSTIME.
        /// </summary>
        [PidDsc(PR = "PR_CREATION_TIME", T = PT.PT_SYSTIME)]
        PidTagCreationTime = 0x3007,

        /// <summary>
        /// Creator name 0x3FF8 and entry id 0x3FF9, then last modifier name 0x3FFA and entry id
        /// 0x3FFB, form a run of four in which each name member is one below its entry id member.
        /// </summary>
        [PidDsc(PR = "PR_CREATOR_ENTRYID", T = PT.PT_BINARY)]
        PidTagCreatorEntryId = 0x3FF9,

        [PidDsc(PR = "PR_CREATOR_NAME", T = PT.PT_STRING8)]
        PidTagCreatorName = 0x3FF8,

        [PidDsc(PR = "PR_CUSTOMER_ID", T = PT.PT_STRING8)]
        PidTagCustomerId = 0x3A4A,

        [PidDsc(PR = "PR_DEF_POST_MSGCLASS", T = PT.PT_STRING8)]
        PidTagDefaultPostMessageClass = 0x36E5,

        /// <summary>
        /// T PT.PT_SVREID appears only here and on PidTagSentMailSvrEID at the adjacent value
        /// 0x6740.
        /// </summary>
        [PidDsc(PR = "PR_DAM_ORIG_MSG_SVREID", T = PT.PT_SVREID)]
        PidTagDeferredActionMessageOriginalEntryId = 0x6741,

        [PidDsc(PR = "PR_DEFAULT_PROFILE", T = PT.PT_BOOLEAN)]
        PidTagDefaultProfile = 0x3D04,

        [PidDsc(PR = "PR_DEFAULT_STORE", T = PT.PT_BOOLEAN)]
        PidTagDefaultStore = 0x3400,

        [PidDsc(PR = "PR_DEFAULT_VIEW_ENTRYID", T = PT.PT_BINARY)]
        PidTagDefaultViewEntryId = 0x3616,

        [PidDsc(PR = "PR_DEF_CREATE_DL", T = PT.PT_BINARY)]
        PidTagDefCreateDl = 0x3611,

        [PidDsc(PR = "PR_DEF_CREATE_MAILUSER", T = PT.PT_BINARY)]
        PidTagDefCreateMailuser = 0x3612,

        /// <summary>
        /// 0x000F is the last value of the run starting at 0x0001; PidTagDeliverTime follows at
        /// 0x0010.
        /// </summary>
        [PidDsc(PR = "PR_DEFERRED_DELIVERY_TIME", T = PT.PT_SYSTIME)]
        PidTagDeferredDeliveryTime = 0x000F,

        /// <summary>
        /// Deferred send number 0x3FEB, units 0x3FEC and time 0x3FEF surround PidTagExpiryNumber
        /// 0x3FED and PidTagExpiryUnits 0x3FEE, so the two number and units pairs interleave by
        /// value.
        /// </summary>
        [PidDsc(PR = "PR_DEFERRED_SEND_NUMBER", T = PT.PT_LONG)]
        PidTagDeferredSendNumber = 0x3FEB,

        [PidDsc(PR = "PR_DEFERRED_SEND_TIME", T = PT.PT_SYSTIME)]
        PidTagDeferredSendTime = 0x3FEF,

        [PidDsc(PR = "PR_DEFERRED_SEND_UNITS", T = PT.PT_LONG)]
        PidTagDeferredSendUnits = 0x3FEC,

        [PidDsc(PR = "PR_DELEGATED_BY_RULE", T = PT.PT_BOOLEAN)]
        PidTagDelegatedByRule = 0x3FE3,

        /// <summary>
        /// T is PT.PT_MV_LONG. 0x686B lies between PidTagScheduleInfoAppointmentTombstone (0x686A)
        /// and PidTagScheduleInfoFreeBusy (0x686C).
        /// </summary>
        [PidDsc(PR = "PR_DELEGATE_FLAGS", T = PT.PT_MV_LONG)]
        PidTagDelegateFlags = 0x686B,

        [PidDsc(PR = "PR_DELETE_AFTER_SUBMIT", T = PT.PT_BOOLEAN)]
        PidTagDeleteAfterSubmit = 0x0E01,

        [PidDsc(PR = "PR_DELETED_ON", T = PT.PT_SYSTIME)]
        PidTagDeletedOn = 0x668F,

        [PidDsc(PR = "PR_DELIVER_TIME", T = PT.PT_SYSTIME)]
        PidTagDeliverTime = 0x0010,

        [PidDsc(PR = "PR_DELIVERY_POINT", T = PT.PT_LONG)]
        PidTagDeliveryPoint = 0x0C07,

        [PidDsc(PR = "PR_DELTAX", T = PT.PT_LONG)]
        PidTagDeltaX = 0x3F03,

        [PidDsc(PR = "PR_DELTAY", T = PT.PT_LONG)]
        PidTagDeltaY = 0x3F04,

        [PidDsc(PR = "PR_DEPARTMENT_NAME", T = PT.PT_STRING8)]
        PidTagDepartmentName = 0x3A18,

        [PidDsc(PR = "PR_DEPTH", T = PT.PT_LONG)]
        PidTagDepth = 0x3005,

        [PidDsc(PR = "PR_DETAILS_TABLE", T = PT.PT_OBJECT)]
        PidTagDetailsTable = 0x3605,

        [PidDsc(PR = "PR_DISCARD_REASON", T = PT.PT_LONG)]
        PidTagDiscardReason = 0x0011,

        [PidDsc(PR = "PR_DISCLOSURE_OF_RECIPIENTS", T = PT.PT_BOOLEAN)]
        PidTagDisclosureOfRecipients = 0x0012,

        [PidDsc(PR = "PR_DISCRETE_VALUES", T = PT.PT_BOOLEAN)]
        PidTagDiscreteValues = 0x0E0E,

        /// <summary>
        /// Display Bcc 0x0E02, Cc 0x0E03 and To 0x0E04 are consecutive. The original-message
        /// counterparts use 0x0072, 0x0073 and 0x0074 in the same Bcc, Cc, To order.
        /// </summary>
        [PidDsc(PR = "PR_DISPLAY_BCC", T = PT.PT_STRING8)]
        PidTagDisplayBcc = 0x0E02,

        [PidDsc(PR = "PR_DISPLAY_CC", T = PT.PT_STRING8)]
        PidTagDisplayCc = 0x0E03,

        /// <summary>
        /// The DISPLAY_NAME_W alias equals 0x3001.
        /// </summary>
        [PidDsc(PR = "PR_DISPLAY_NAME", T = PT.PT_STRING8)]
        PidTagDisplayName = 0x3001,

        [PidDsc(PR = "PR_DISPLAY_NAME_PREFIX", T = PT.PT_STRING8)]
        PidTagDisplayNamePrefix = 0x3A45,

        [PidDsc(PR = "PR_DISPLAY_TO", T = PT.PT_STRING8)]
        PidTagDisplayTo = 0x0E04,

        /// <summary>
        /// Besides 0x39FE and the doubly declared 0x39FF, the 0x39xx values here are 0x3900,
        /// PidTagTemplateid at 0x3902, and PidTagDisplayTypeEx at 0x3905.
        /// </summary>
        [PidDsc(PR = "PR_DISPLAY_TYPE", T = PT.PT_LONG)]
        PidTagDisplayType = 0x3900,

        [PidDsc(PR = "PR_DISPLAY_TYPE_EX", T = PT.PT_LONG)]
        PidTagDisplayTypeEx = 0x3905,

        [PidDsc(PR = "PR_DL_EXPANSION_HISTORY", T = PT.PT_BINARY)]
        PidTagDistributionListExpansionHistory = 0x0013,

        [PidDsc(PR = "PR_DL_EXPANSION_PROHIBITED", T = PT.PT_BOOLEAN)]
        PidTagDistributionListExpansionProhibited = 0x0014,

        /// <summary>
        /// The EMAIL_ADDRESS alias equals 0x3003. PidTagAddressType at 0x3002 and PidTagComment at
        /// 0x3004 sit on either side.
        /// </summary>
        [PidDsc(PR = "PR_EMAIL_ADDRESS", T = PT.PT_STRING8)]
        PidTagEmailAddress = 0x3003,

        /// <summary>
        /// 0xFFFE is the largest value in the enum: 65534 as int or ushort, and -2 when cast to
        /// short.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_SERVER", T = PT.PT_STRING8)]
        PidTagEmsAbServer = 0xFFFE,

        [PidDsc(PR = "PR_END_DATE", T = PT.PT_SYSTIME)]
        PidTagEndDate = 0x0061,

        /// <summary>
        /// The ENTRYID and PR_ENTRYID aliases both equal 0x0FFF, so Enum.GetName on this value may
        /// return any of the three names.
        /// </summary>
        [PidDsc(PR = "PR_ENTRYID", T = PT.PT_BINARY)]
        PidTagEntryId = 0x0FFF,

        /// <summary>
        /// Exception replace time 0x7FF9, start 0x7FFB and end 0x7FFC share T PT.PT_SYSTIME. 0x7FFA
        /// between them is PidTagAttachmentLinkId.
        /// </summary>
        [PidDsc(PR = "PR_EXCEPTION_ENDTIME", T = PT.PT_SYSTIME)]
        PidTagExceptionEndTime = 0x7FFC,

        [PidDsc(PR = "PR_EXCEPTION_REPLACETIME", T = PT.PT_SYSTIME)]
        PidTagExceptionReplaceTime = 0x7FF9,

        [PidDsc(PR = "PR_EXCEPTION_STARTTIME", T = PT.PT_SYSTIME)]
        PidTagExceptionStartTime = 0x7FFB,

        /// <summary>
        /// PidTagSecurityDescriptor at 0x0E27 and PidTagSecurityDescriptorAsXml at 0x0E6A use other
        /// values, so the three security descriptor members cannot be matched by value.
        /// </summary>
        [PidDsc(PR = "PR_ExchangeNTSecurityDescriptor", T = PT.PT_BINARY)]
        PidTagExchangeNTSecurityDescriptor = 0x0E84,

        [PidDsc(PR = "PR_EMSMDB_SECTION_UID", T = PT.PT_BINARY)]
        PidTagExchangeProfileSectionId = 0x3D15,

        [PidDsc(PR = "PR_EXPIRY_NUMBER", T = PT.PT_LONG)]
        PidTagExpiryNumber = 0x3FED,

        [PidDsc(PR = "PR_EXPIRY_TIME", T = PT.PT_SYSTIME)]
        PidTagExpiryTime = 0x0015,

        [PidDsc(PR = "PR_EXPIRY_UNITS", T = PT.PT_LONG)]
        PidTagExpiryUnits = 0x3FEE,

        [PidDsc(PR = "PR_EXPLICIT_CONVERSION", T = PT.PT_LONG)]
        PidTagExplicitConversion = 0x0C01,

        [PidDsc(PR = "PR_EXTENDED_FOLDER_FLAGS", T = PT.PT_BINARY)]
        PidTagExtendedFolderFlags = 0x36DA,

        /// <summary>
        /// 0x0E99 to 0x0E9C are consecutive: rule message actions, condition, size limit and
        /// PidTagTnefUnprocessedProps.
        /// </summary>
        [PidDsc(PR = "PR_EXTENDED_RULE_MSG_ACTIONS", T = PT.PT_BINARY)]
        PidTagExtendedRuleMessageActions = 0x0E99,

        [PidDsc(PR = "PR_EXTENDED_RULE_MSG_CONDITION", T = PT.PT_BINARY)]
        PidTagExtendedRuleMessageCondition = 0x0E9A,

        [PidDsc(PR = "PR_EXTENDED_RULE_SIZE_LIMIT", T = PT.PT_LONG)]
        PidTagExtendedRuleSizeLimit = 0x0E9B,

        /// <summary>
        /// 0x6804 is also PidTagOfflineAddressBookDistinguishedName. The two differ in PR string
        /// and in T: PT.PT_LONG here, PT.PT_STRING8 there.
        /// </summary>
        [PidDsc(PR = "InternalSchemaFaxNumberOfPages", T = PT.PT_LONG)]
        PidTagFaxNumberOfPages = 0x6804,

        [PidDsc(PR = "PR_FINDER_ENTRYID", T = PT.PT_BINARY)]
        PidTagFinderEntryId = 0x35E7,

        /// <summary>
        /// Flag status 0x1090, flag complete time 0x1091, followup icon 0x1095, block status
        /// 0x1096, temporary flags 0x1097 and conflict items 0x1098 all sit from 0x1090 to 0x1098.
        /// The FLAG_STATUS and FLAG_COMPLETE_TIME aliases repeat the first two.
        /// </summary>
        [PidDsc(PR = "PR_FLAG_COMPLETE_TIME", T = PT.PT_SYSTIME)]
        PidTagFlagCompleteTime = 0x1091,

        [PidDsc(PR = "PR_FLAG_STATUS", T = PT.PT_LONG)]
        PidTagFlagStatus = 0x1090,

        [PidDsc(PR = "PR_FLAT_URL_NAME", T = PT.PT_STRING8)]
        PidTagFlatUrlName = 0x670E,

        [PidDsc(PR = "PR_FOLDER_ASSOCIATED_CONTENTS", T = PT.PT_OBJECT)]
        PidTagFolderAssociatedContents = 0x3610,

        /// <summary>
        /// ptagFID at 0x6748 and ptagParentFID at 0x6749 are adjacent, and both have T PT.PT_I8.
        /// </summary>
        [PidDsc(PR = "ptagFID", T = PT.PT_I8)]
        PidTagFolderId = 0x6748,

        [PidDsc(PR = "PR_FOLDER_TYPE", T = PT.PT_LONG)]
        PidTagFolderType = 0x3601,

        [PidDsc(PR = "PR_FOLLOWUP_ICON", T = PT.PT_LONG)]
        PidTagFollowupIcon = 0x1095,

        [PidDsc(PR = "PR_FOLDER_WEBVIEWINFO", T = PT.PT_BINARY)]
        PidTagFolderWebViewInfo = 0x36DF,

        /// <summary>
        /// The form members use 0x3301 to 0x330A, once each: version, class id, contact name,
        /// category, sub-category, host map, hidden, designer name, designer guid and message
        /// behaviour.
        /// </summary>
        [PidDsc(PR = "PR_FORM_CATEGORY", T = PT.PT_STRING8)]
        PidTagFormCategory = 0x3304,

        [PidDsc(PR = "PR_FORM_CATEGORY_SUB", T = PT.PT_STRING8)]
        PidTagFormCategorySub = 0x3305,

        [PidDsc(PR = "PR_FORM_CLSID", T = PT.PT_CLSID)]
        PidTagFormClassId = 0x3302,

        [PidDsc(PR = "PR_FORM_CONTACT_NAME", T = PT.PT_STRING8)]
        PidTagFormContactName = 0x3303,

        [PidDsc(PR = "PR_FORM_DESIGNER_GUID", T = PT.PT_CLSID)]
        PidTagFormDesignerGuid = 0x3309,

        [PidDsc(PR = "PR_FORM_DESIGNER_NAME", T = PT.PT_STRING8)]
        PidTagFormDesignerName = 0x3308,

        [PidDsc(PR = "PR_FORM_HIDDEN", T = PT.PT_BOOLEAN)]
        PidTagFormHidden = 0x3307,

        [PidDsc(PR = "PR_FORM_HOST_MAP", T = PT.PT_MV_LONG)]
        PidTagFormHostMap = 0x3306,

        [PidDsc(PR = "PR_FORM_MESSAGE_BEHAVIOR", T = PT.PT_LONG)]
        PidTagFormMessageBehavior = 0x330A,

        [PidDsc(PR = "PR_FORM_VERSION", T = PT.PT_STRING8)]
        PidTagFormVersion = 0x3301,

        [PidDsc(PR = "PR_FREEBUSY_COUNT_MONTHS", T = PT.PT_LONG)]
        PidTagFreeBusyCountMonths = 0x6869,

        [PidDsc(PR = "PR_FREEBUSY_ENTRYIDS", T = PT.PT_MV_BINARY)]
        PidTagFreeBusyEntryIds = 0x36E4,

        /// <summary>
        /// 0x6849 is also PidTagWlinkType, which has T PT.PT_LONG where this member has
        /// PT.PT_STRING8.
        /// </summary>
        [PidDsc(PR = "PR_FREEBUSY_EMA", T = PT.PT_STRING8)]
        PidTagFreeBusyMessageEmailAddress = 0x6849,

        /// <summary>
        /// 0x6848 is also PidTagSearchFolderEfpFlags, and both have T PT.PT_LONG, so neither the
        /// number nor T separates the two.
        /// </summary>
        [PidDsc(PR = "PR_FREEBUSY_PUBLISH_END", T = PT.PT_LONG)]
        PidTagFreeBusyPublishEnd = 0x6848,

        /// <summary>
        /// 0x6847 has three names: this member, PidTagSearchFolderTag and PidTagWlinkSaveStamp. All
        /// three have T PT.PT_LONG, so only the name or the PR string tells them apart.
        /// </summary>
        [PidDsc(PR = "PR_FREEBUSY_PUBLISH_START", T = PT.PT_LONG)]
        PidTagFreeBusyPublishStart = 0x6847,

        [PidDsc(PR = "PR_FREEBUSY_RANGE_TIMESTAMP", T = PT.PT_SYSTIME)]
        PidTagFreeBusyRangeTimestamp = 0x6868,

        [PidDsc(PR = "PR_FTP_SITE", T = PT.PT_STRING8)]
        PidTagFtpSite = 0x3A4C,

        /// <summary>
        /// 0x6846 is also PidTagSearchFolderStorageType, which has T PT.PT_LONG; this member has
        /// PT.PT_BOOLEAN.
        /// </summary>
        [PidDsc(PR = "PR_GATEWAY_NEEDS_TO_REFRESH", T = PT.PT_BOOLEAN)]
        PidTagGatewayNeedsToRefresh = 0x6846,

        /// <summary>
        /// The only member with T PT.PT_I2.
        /// </summary>
        [PidDsc(PR = "PR_GENDER", T = PT.PT_I2)]
        PidTagGender = 0x3A4D,

        [PidDsc(PR = "PR_GENERATION", T = PT.PT_STRING8)]
        PidTagGeneration = 0x3A05,

        [PidDsc(PR = "PR_GIVEN_NAME", T = PT.PT_STRING8)]
        PidTagGivenName = 0x3A06,

        [PidDsc(PR = "PR_GOVERNMENT_ID_NUMBER", T = PT.PT_STRING8)]
        PidTagGovernmentIdNumber = 0x3A07,

        /// <summary>
        /// The PIDTAG_HASATTACH alias equals 0x0E1B.
        /// </summary>
        [PidDsc(PR = "PR_HASATTACH", T = PT.PT_BOOLEAN)]
        PidTagHasAttachments = 0x0E1B,

        [PidDsc(PR = "PR_HAS_DAMS", T = PT.PT_BOOLEAN)]
        PidTagHasDeferredActionMessages = 0x3FEA,

        [PidDsc(PR = "PR_HAS_NAMED_PROPERTIES", T = PT.PT_BOOLEAN)]
        PidTagHasNamedProperties = 0x664A,

        [PidDsc(PR = "PR_HAS_RULES", T = PT.PT_BOOLEAN)]
        PidTagHasRules = 0x663A,

        [PidDsc(PR = "PR_HIERARCHY_CHANGE_NUM", T = PT.PT_LONG)]
        PidTagHierarchyChangeNumber = 0x663E,

        [PidDsc(PR = "PR_HOBBIES", T = PT.PT_STRING8)]
        PidTagHobbies = 0x3A43,

        /// <summary>
        /// The pair at 0x3A2F mirrors the pair at 0x3A1B: one member with T PT.PT_STRING8 and one
        /// with PT.PT_MV_STRING8, whose PR string adds _MV.
        /// </summary>
        [PidDsc(PR = "PR_HOME2_TELEPHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagHome2TelephoneNumber = 0x3A2F,

        [PidDsc(PR = "PR_HOME2_TELEPHONE_NUMBER_MV", T = PT.PT_MV_STRING8)]
        PidTagHome2TelephoneNumbers = 0x3A2F,

        /// <summary>
        /// Home address members run city 0x3A59, country 0x3A5A, postal code 0x3A5B, state 0x3A5C,
        /// street 0x3A5D and post office box 0x3A5E. The other-address members repeat that order
        /// from 0x3A5F to 0x3A64, so each is its home counterpart plus 6 (for city, 0x3A59 + 6 =
        /// 0x3A5F).
        /// </summary>
        [PidDsc(PR = "PR_HOME_ADDRESS_CITY", T = PT.PT_STRING8)]
        PidTagHomeAddressCity = 0x3A59,

        [PidDsc(PR = "PR_HOME_ADDRESS_COUNTRY", T = PT.PT_STRING8)]
        PidTagHomeAddressCountry = 0x3A5A,

        [PidDsc(PR = "PR_HOME_ADDRESS_POSTAL_CODE", T = PT.PT_STRING8)]
        PidTagHomeAddressPostalCode = 0x3A5B,

        /// <summary>
        /// 0x3A5e uses a lowercase hex digit. C# hex literals are case-insensitive, so this is
        /// 0x3A5E, one above street at 0x3A5D.
        /// </summary>
        [PidDsc(PR = "PR_HOME_ADDRESS_POST_OFFICE_BOX", T = PT.PT_STRING8)]
        PidTagHomeAddressPostOfficeBox = 0x3A5e,

        [PidDsc(PR = "PR_HOME_ADDRESS_STATE_OR_PROVINCE", T = PT.PT_STRING8)]
        PidTagHomeAddressStateOrProvince = 0x3A5C,

        [PidDsc(PR = "PR_HOME_ADDRESS_STREET", T = PT.PT_STRING8)]
        PidTagHomeAddressStreet = 0x3A5D,

        [PidDsc(PR = "PR_HOME_FAX_NUMBER", T = PT.PT_STRING8)]
        PidTagHomeFaxNumber = 0x3A25,

        [PidDsc(PR = "PR_HOME_TELEPHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagHomeTelephoneNumber = 0x3A09,

        /// <summary>
        /// Second member at 0x1013, with T PT.PT_BINARY. The PR_HTML alias names this member but
        /// holds the same number as PidTagBodyHtml.
        /// </summary>
        [PidDsc(PR = "PR_HTML", T = PT.PT_BINARY)]
        PidTagHtml = 0x1013,

        /// <summary>
        /// The iCalendar times are start 0x10C3, end 0x10C4 and reminder next time 0x10CA;
        /// PidTagCdoRecurrenceid at 0x10C5 falls between them.
        /// </summary>
        [PidDsc(PR = "PR_ICalendarEndTime", T = PT.PT_SYSTIME)]
        PidTagICalendarEndTime = 0x10C4,

        [PidDsc(PR = "PR_ICalendarReminderNextTime", T = PT.PT_SYSTIME)]
        PidTagICalendarReminderNextTime = 0x10CA,

        [PidDsc(PR = "PR_ICalendarStartTime", T = PT.PT_SYSTIME)]
        PidTagICalendarStartTime = 0x10C3,

        [PidDsc(PR = "PR_ICON", T = PT.PT_BINARY)]
        PidTagIcon = 0x0FFD,

        /// <summary>
        /// The ICON_INDEX and PR_ICON_INDEX aliases both equal 0x1080, next to last verb executed
        /// 0x1081 and last verb execution time 0x1082.
        /// </summary>
        [PidDsc(PR = "PR_ICON_INDEX", T = PT.PT_LONG)]
        PidTagIconIndex = 0x1080,

        /// <summary>
        /// Each value from 0x3E00 to 0x3E08 is declared once: identity display, identity entry id,
        /// resource methods, resource type, status code, identity search key, own store entry id,
        /// resource path and status string. The remote members follow at 0x3E0B to 0x3E0D.
        /// </summary>
        [PidDsc(PR = "PR_IDENTITY_DISPLAY", T = PT.PT_STRING8)]
        PidTagIdentityDisplay = 0x3E00,

        [PidDsc(PR = "PR_IDENTITY_ENTRYID", T = PT.PT_BINARY)]
        PidTagIdentityEntryId = 0x3E01,

        [PidDsc(PR = "PR_IDENTITY_SEARCH_KEY", T = PT.PT_BINARY)]
        PidTagIdentitySearchKey = 0x3E05,

        /// <summary>
        /// This PR string is the member name itself rather than a PR_ form.
        /// </summary>
        [PidDsc(PR = "PidTagImapCachedMsgsize", T = PT.PT_BINARY)]
        PidTagImapCachedMsgsize = 0x10F0,

        [PidDsc(PR = "PR_IMPLICIT_CONVERSION_PROHIBITED", T = PT.PT_BOOLEAN)]
        PidTagImplicitConversionProhibited = 0x0016,

        /// <summary>
        /// The PIDTAG_IMPORTANCE alias equals 0x0017.
        /// </summary>
        [PidDsc(PR = "PR_IMPORTANCE", T = PT.PT_LONG)]
        PidTagImportance = 0x0017,

        [PidDsc(PR = "PR_INCOMPLETE_COPY", T = PT.PT_BOOLEAN)]
        PidTagIncompleteCopy = 0x0035,

        [PidDsc(PR = "PR_IN_CONFLICT", T = PT.PT_BOOLEAN)]
        PidTagInConflict = 0x666C,

        [PidDsc(PR = "PR_INITIAL_DETAILS_PANE", T = PT.PT_LONG)]
        PidTagInitialDetailsPane = 0x3F08,

        [PidDsc(PR = "PR_INITIALS", T = PT.PT_STRING8)]
        PidTagInitials = 0x3A0A,

        [PidDsc(PR = "PR_IN_REPLY_TO_ID", T = PT.PT_STRING8)]
        PidTagInReplyToId = 0x1042,

        [PidDsc(PR = "PR_INSTANCE_KEY", T = PT.PT_BINARY)]
        PidTagInstanceKey = 0x0FF6,

        [PidDsc(PR = "PR_InstanceNum", T = PT.PT_LONG)]
        PidTagInstanceNum = 0x674E,

        /// <summary>
        /// 0x674D (PT.PT_I8) and PidTagInstanceNum at 0x674E are adjacent. InstanceNum is the one
        /// member with T PT.PT_LONG in the range from 0x6748 to 0x674F.
        /// </summary>
        [PidDsc(PR = "ptagInstID", T = PT.PT_I8)]
        PidTagInstID = 0x674D,

        /// <summary>
        /// Internet header members take 0x1030 to 0x1035, then 0x1037, 0x1038, 0x1039, and 0x1042
        /// to 0x1046, where in-reply-to, list help, subscribe, unsubscribe and return path sit.
        /// </summary>
        [PidDsc(PR = "PR_INTERNET_APPROVED", T = PT.PT_STRING8)]
        PidTagInternetApproved = 0x1030,

        [PidDsc(PR = "PR_INTERNET_ARTICLE_NUMBER", T = PT.PT_LONG)]
        PidTagInternetArticleNumber = 0x0E23,

        /// <summary>
        /// The PR_INTERNET_CPID alias equals 0x3FDE. PidTagMessageCodepage at 0x3FFD has its own
        /// PR_MESSAGE_CODEPAGE alias, so the two codepage members are not interchangeable by value.
        /// </summary>
        [PidDsc(PR = "PR_INTERNET_CPID", T = PT.PT_LONG)]
        PidTagInternetCodepage = 0x3FDE,

        [PidDsc(PR = "PR_INTERNET_CONTROL", T = PT.PT_STRING8)]
        PidTagInternetControl = 0x1031,

        [PidDsc(PR = "PR_INTERNET_DISTRIBUTION", T = PT.PT_STRING8)]
        PidTagInternetDistribution = 0x1032,

        [PidDsc(PR = "PR_INTERNET_FOLLOWUP_TO", T = PT.PT_STRING8)]
        PidTagInternetFollowupTo = 0x1033,

        [PidDsc(PR = "PR_INTERNET_LINES", T = PT.PT_LONG)]
        PidTagInternetLines = 0x1034,

        /// <summary>
        /// 0x5902 and PidTagMessageEditorFormat's 0x5909 are the only 0x59xx values.
        /// PR_MESSAGE_EDITOR_FORMAT aliases the latter.
        /// </summary>
        [PidDsc(PR = "PR_INETMAIL_OVERRIDE_FORMAT", T = PT.PT_LONG)]
        PidTagInternetMailOverrideFormat = 0x5902,

        [PidDsc(PR = "PR_INTERNET_MESSAGE_ID", T = PT.PT_STRING8)]
        PidTagInternetMessageId = 0x1035,

        [PidDsc(PR = "PR_INTERNET_REFERENCES", T = PT.PT_STRING8)]
        PidTagInternetReferences = 0x1039,

        [PidDsc(PR = "PR_INTERNET_NNTP_PATH", T = PT.PT_STRING8)]
        PidTagInternetNntpPath = 0x1038,

        [PidDsc(PR = "PR_INTERNET_ORGANIZATION", T = PT.PT_STRING8)]
        PidTagInternetOrganization = 0x1037,

        [PidDsc(PR = "PR_INTERNET_RETURN_PATH", T = PT.PT_STRING8)]
        PidTagInternetReturnPath = 0x1046,

        /// <summary>
        /// 0x36D0 starts a run from 0x36D0 to 0x36DA in which each value is held by one attributed
        /// member: appointment, contact, journal, note and task entry ids, reminders online and
        /// offline, drafts, the two additional REN members, and extended folder flags.
        /// </summary>
        [PidDsc(PR = "PR_IPM_APPOINTMENT_ENTRYID", T = PT.PT_BINARY)]
        PidTagIpmAppointmentEntryId = 0x36D0,

        [PidDsc(PR = "PR_IPM_CONTACT_ENTRYID", T = PT.PT_BINARY)]
        PidTagIpmContactEntryId = 0x36D1,

        [PidDsc(PR = "PR_IPM_DRAFTS_ENTRYID", T =PT.PT_BINARY)]
        PidTagIpmDraftsEntryId = 0x36D7,

        [PidDsc(PR = "PR_IPM_JOURNAL_ENTRYID", T = PT.PT_BINARY)]
        PidTagIpmJournalEntryId = 0x36D2,

        [PidDsc(PR = "PR_IPM_NOTE_ENTRYID", T = PT.PT_BINARY)]
        PidTagIpmNoteEntryId = 0x36D3,

        /// <summary>
        /// The PR_IPM_OUTBOX_ENTRYID alias equals 0x35E2.
        /// </summary>
        [PidDsc(PR = "PR_IPM_OUTBOX_ENTRYID", T = PT.PT_BINARY)]
        PidTagIpmOutboxEntryId = 0x35E2,

        [PidDsc(PR = "PR_IPM_RETURN_REQUESTED", T = PT.PT_BOOLEAN)]
        PidTagIpmReturnRequested = 0x0C02,

        [PidDsc(PR = "PR_IPM_SENTMAIL_ENTRYID", T = PT.PT_BINARY)]
        PidTagIpmSentMailEntryId = 0x35E4,

        [PidDsc(PR = "PR_IPM_SUBTREE_ENTRYID", T = PT.PT_BINARY)]
        PidTagIpmSubtreeEntryId = 0x35E0,

        [PidDsc(PR = "PR_IPM_TASK_ENTRYID", T = PT.PT_BINARY)]
        PidTagIpmTaskEntryId = 0x36D4,

        [PidDsc(PR = "PR_IPM_WASTEBASKET_ENTRYID", T = PT.PT_BINARY)]
        PidTagIpmWastebasketEntryId = 0x35E3,

        [PidDsc(PR = "PR_ISDN_NUMBER", T = PT.PT_STRING8)]
        PidTagIsdnNumber = 0x3A2D,

        [PidDsc(PR = "PR_ITEM_TMPFLAGS", T = PT.PT_LONG)]
        PidTagItemTemporaryflags = 0x1097,

        /// <summary>
        /// The junk members are include contacts 0x6100, threshold 0x6101, permanently delete
        /// 0x6102, add recipients 0x6103 and phishing links 0x6107. Only the last has T
        /// PT.PT_BOOLEAN; the rest have PT.PT_LONG.
        /// </summary>
        [PidDsc(PR = "PR_JUNK_ADD_RECIPS_TO_SSL", T = PT.PT_LONG)]
        PidTagJunkAddRecipientsToSafeSendersList = 0x6103,

        [PidDsc(PR = "PR_JUNK_INCLUDE_CONTACTS", T = PT.PT_LONG)]
        PidTagJunkIncludeContacts = 0x6100,

        [PidDsc(PR = "PR_JUNK_PERMANENTLY_DELETE", T = PT.PT_LONG)]
        PidTagJunkPermanentlyDelete = 0x6102,

        [PidDsc(PR = "PR_JUNK_PHISHING_ENABLE_LINKS", T = PT.PT_BOOLEAN)]
        PidTagJunkPhishingEnableLinks = 0x6107,

        [PidDsc(PR = "PR_JUNK_THRESHOLD", T = PT.PT_LONG)]
        PidTagJunkThreshold = 0x6101,

        [PidDsc(PR = "PR_KEYWORD", T = PT.PT_STRING8)]
        PidTagKeyword = 0x3A0B,

        [PidDsc(PR = "PR_LANGUAGE", T = PT.PT_STRING8)]
        PidTagLanguage = 0x3A0C,

        /// <summary>
        /// 0x002F is far from PidTagLanguage at 0x3A0C, even though the names differ by one letter.
        /// </summary>
        [PidDsc(PR = "PR_LANGUAGES", T = PT.PT_STRING8)]
        PidTagLanguages = 0x002F,

        [PidDsc(PR = "PR_LAST_MODIFICATION_TIME", T = PT.PT_SYSTIME)]
        PidTagLastModificationTime = 0x3008,

        [PidDsc(PR = "PR_LAST_MODIFIER_ENTRYID", T = PT.PT_BINARY)]
        PidTagLastModifierEntryId = 0x3FFB,

        [PidDsc(PR = "PR_LAST_MODIFIER_NAME", T = PT.PT_STRING8)]
        PidTagLastModifierName = 0x3FFA,

        [PidDsc(PR = "PR_LAST_VERB_EXECUTED", T = PT.PT_LONG)]
        PidTagLastVerbExecuted = 0x1081,

        [PidDsc(PR = "PR_LAST_VERB_EXECUTION_TIME", T = PT.PT_SYSTIME)]
        PidTagLastVerbExecutionTime = 0x1082,

        [PidDsc(PR = "PR_LATEST_DELIVERY_TIME", T = PT.PT_SYSTIME)]
        PidTagLatestDeliveryTime = 0x0019,

        [PidDsc(PR = "PR_LIST_HELP", T = PT.PT_STRING8)]
        PidTagListHelp = 0x1043,

        [PidDsc(PR = "PR_LIST_SUBSCRIBE", T = PT.PT_STRING8)]
        PidTagListSubscribe = 0x1044,

        [PidDsc(PR = "PR_LIST_UNSUBSCRIBE", T = PT.PT_STRING8)]
        PidTagListUnsubscribe = 0x1045,

        /// <summary>
        /// Locale id 0x66A1, message locale id 0x3FF1 and sort locale id 0x6705 are separate
        /// values. PR_MESSAGE_LOCALE_ID aliases only the message locale id.
        /// </summary>
        [PidDsc(PR = "PR_LOCALE_ID", T = PT.PT_LONG)]
        PidTagLocaleId = 0x66A1,

        [PidDsc(PR = "PR_LOCALITY", T = PT.PT_STRING8)]
        PidTagLocality = 0x3A27,

        [PidDsc(PR = "PR_LOCATION", T = PT.PT_STRING8)]
        PidTagLocation = 0x3A0D,

        [PidDsc(PR = "PR_LONGTERM_ENTRYID_FROM_TABLE", T = PT.PT_BINARY)]
        PidTagLongTermEntryIdFromTable = 0x6670,

        /// <summary>
        /// 0x661c uses a lowercase hex digit and equals 0x661C. Mailbox owner entry id takes 0x661B
        /// and out-of-office state 0x661D.
        /// </summary>
        [PidDsc(PR = "PR_MAILBOX_OWNER_NAME", T = PT.PT_STRING8)]
        PidTagMailboxOwnerName = 0x661c,

        [PidDsc(PR = "PR_MAILBOX_OWNER_ENTRYID", T = PT.PT_BINARY)]
        PidTagMailboxOwnerEntryId = 0x661B,

        [PidDsc(PR = "PR_MAIL_PERMISSION", T = PT.PT_BOOLEAN)]
        PidTagMailPermission = 0x3A0E,

        [PidDsc(PR = "PR_MANAGER_NAME", T = PT.PT_STRING8)]
        PidTagManagerName = 0x3A4E,

        [PidDsc(PR = "PR_MAPPING_SIGNATURE", T = PT.PT_BINARY)]
        PidTagMappingSignature = 0x0FF8,

        [PidDsc(PR = "PR_MAX_SUBMIT_MESSAGE_SIZE", T = PT.PT_LONG)]
        PidTagMaximumSubmitMessageSize = 0x666D,

        /// <summary>
        /// Member id 0x6671 (PT.PT_I8), member name 0x6672 and member rights 0x6673 are
        /// consecutive; PidTagRuleId follows at 0x6674.
        /// </summary>
        [PidDsc(PR = "PR_MEMBER_ID", T = PT.PT_I8)]
        PidTagMemberId = 0x6671,

        [PidDsc(PR = "PR_MEMBER_NAME", T = PT.PT_STRING8)]
        PidTagMemberName = 0x6672,

        [PidDsc(PR = "PR_MEMBER_RIGHTS", T = PT.PT_LONG)]
        PidTagMemberRights = 0x6673,

        [PidDsc(PR = "PR_MESSAGE_ATTACHMENTS", T = PT.PT_OBJECT)]
        PidTagMessageAttachments = 0x0E13,

        [PidDsc(PR = "PR_MESSAGE_CC_ME", T = PT.PT_BOOLEAN)]
        PidTagMessageCcMe = 0x0058,

        /// <summary>
        /// The MESSAGE_CLASS and PR_MESSAGE_CLASS_A aliases both equal 0x001A. ORIG_MESSAGE_CLASS
        /// aliases PidTagOriginalMessageClass at 0x004B instead.
        /// </summary>
        [PidDsc(PR = "PR_MESSAGE_CLASS", T = PT.PT_STRING8)]
        PidTagMessageClass = 0x001A,

        [PidDsc(PR = "PR_MESSAGE_CODEPAGE", T = PT.PT_LONG)]
        PidTagMessageCodepage = 0x3FFD,

        [PidDsc(PR = "PR_MESSAGE_DELIVERY_ID", T = PT.PT_BINARY)]
        PidTagMessageDeliveryId = 0x001B,

        [PidDsc(PR = "PR_MESSAGE_DELIVERY_TIME", T = PT.PT_SYSTIME)]
        PidTagMessageDeliveryTime = 0x0E06,

        [PidDsc(PR = "PR_MESSAGE_DOWNLOAD_TIME", T = PT.PT_LONG)]
        PidTagMessageDownloadTime = 0x0E18,

        [PidDsc(PR = "PR_MSG_EDITOR_FORMAT", T = PT.PT_LONG)]
        PidTagMessageEditorFormat = 0x5909,

        [PidDsc(PR = "PR_MESSAGE_FLAGS", T = PT.PT_LONG)]
        PidTagMessageFlags = 0x0E07,

        [PidDsc(PR = "PR_MHS_COMMON_NAME", T = PT.PT_STRING8)]
        PidTagMessageHandlingSystemCommonName = 0x3A0F,

        [PidDsc(PR = "PR_MESSAGE_LOCALE_ID", T = PT.PT_LONG)]
        PidTagMessageLocaleId = 0x3FF1,

        [PidDsc(PR = "PR_MESSAGE_RECIP_ME", T = PT.PT_BOOLEAN)]
        PidTagMessageRecipientMe = 0x0059,

        [PidDsc(PR = "PR_MESSAGE_RECIPIENTS", T = PT.PT_OBJECT)]
        PidTagMessageRecipients = 0x0E12,

        [PidDsc(PR = "PR_MESSAGE_SECURITY_LABEL", T = PT.PT_BINARY)]
        PidTagMessageSecurityLabel = 0x001E,

        /// <summary>
        /// 0x0E08 is shared with PidTagMessageSizeExtended, with T PT.PT_LONG here and PT.PT_I8
        /// there. The PIDTAG_MESSAGE_SIZE alias equals both, so an attribute read through a name
        /// recovered from 0x0E08 may carry either T.
        /// </summary>
        [PidDsc(PR = "PR_MESSAGE_SIZE", T = PT.PT_LONG)]
        PidTagMessageSize = 0x0E08,

        [PidDsc(PR = "PR_MESSAGE_SIZE_EXTENDED", T = PT.PT_I8)]
        PidTagMessageSizeExtended = 0x0E08,

        [PidDsc(PR = "PR_MSG_STATUS", T = PT.PT_LONG)]
        PidTagMessageStatus = 0x0E17,

        [PidDsc(PR = "PR_MESSAGE_SUBMISSION_ID", T = PT.PT_BINARY)]
        PidTagMessageSubmissionId = 0x0047,

        [PidDsc(PR = "PR_MESSAGE_TOKEN", T = PT.PT_BINARY)]
        PidTagMessageToken = 0x0C03,

        [PidDsc(PR = "PR_MESSAGE_TO_ME", T = PT.PT_BOOLEAN)]
        PidTagMessageToMe = 0x0057,

        /// <summary>
        /// T PT.PT_I8 at 0x674A, two above ptagFID.
        /// </summary>
        [PidDsc(PR = "PR_TagMid", T = PT.PT_I8)]
        PidTagMid = 0x674A,

        [PidDsc(PR = "PR_MIDDLE_NAME", T = PT.PT_STRING8)]
        PidTagMiddleName = 0x3A44,

        [PidDsc(PR = "PR_MimeSkeleton", T = PT.PT_BINARY)]
        PidTagMimeSkeleton = 0x64F0,

        [PidDsc(PR = "PR_MINI_ICON", T = PT.PT_BINARY)]
        PidTagMiniIcon = 0x0FFC,

        [PidDsc(PR = "PR_MOBILE_TELEPHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagMobileTelephoneNumber = 0x3A1C,

        [PidDsc(PR = "PR_NATIVE_BODY_INFO", T = PT.PT_LONG)]
        PidTagNativeBody = 0x1016,

        [PidDsc(PR = "PR_NEXT_SEND_ACCT", T = PT.PT_STRING8)]
        PidTagNextSendAcct = 0x0E29,

        [PidDsc(PR = "PR_NICKNAME", T = PT.PT_STRING8)]
        PidTagNickname = 0x3A4F,

        [PidDsc(PR = "ptagRecipientsTableNickname", T = PT.PT_STRING8)]
        PidTagRecipientsTableNickname = 0x6001,

        /// <summary>
        /// The non-delivery reason code at 0x0C04 is one below the diagnostic code at 0x0C05, the
        /// reverse of their declaration order.
        /// </summary>
        [PidDsc(PR = "PR_NDR_DIAG_CODE", T = PT.PT_LONG)]
        PidTagNonDeliveryReportDiagCode = 0x0C05,

        [PidDsc(PR = "PR_NDR_REASON_CODE", T = PT.PT_LONG)]
        PidTagNonDeliveryReportReasonCode = 0x0C04,

        /// <summary>
        /// Shares 0x6620 with PidTagContactAddressBookFolderEntryIds.
        /// </summary>
        [PidDsc(PR = "PR_NON_IPM_SUBTREE_ENTRYID", T = PT.PT_BINARY)]
        PidTagNonIpmSubtreeEntryId = 0x6620,

        [PidDsc(PR = "PR_NON_RECEIPT_NOTIFICATION_REQUESTED", T = PT.PT_BOOLEAN)]
        PidTagNonReceiptNotificationRequested = 0x0C06,

        [PidDsc(PR = "PR_NON_RECEIPT_REASON", T = PT.PT_LONG)]
        PidTagNonReceiptReason = 0x003E,

        [PidDsc(PR = "PR_NORMALIZED_SUBJECT", T = PT.PT_STRING8)]
        PidTagNormalizedSubject = 0x0E1D,

        /// <summary>
        /// 0x0000 is the enum's zero value, so default(PIDTAG), an unassigned PIDTAG field and
        /// (PIDTAG)0 all equal this member. Code that uses default(PIDTAG) to mean no tag is in
        /// fact using PidTagNull. T PT.PT_NULL appears only here.
        /// </summary>
        [PidDsc(PR = "PR_NULL", T = PT.PT_NULL)]
        PidTagNull = 0x0000,

        /// <summary>
        /// The OBJECT_TYPE alias equals 0x0FFE.
        /// </summary>
        [PidDsc(PR = "PR_OBJECT_TYPE", T = PT.PT_LONG)]
        PidTagObjectType = 0x0FFE,

        [PidDsc(PR = "PR_OBSOLETED_IPMS", T = PT.PT_BINARY)]
        PidTagObsoletedMessageIds = 0x001F,

        [PidDsc(PR = "PR_OFFICE_LOCATION", T = PT.PT_STRING8)]
        PidTagOfficeLocation = 0x3A19,

        /// <summary>
        /// 0x6802 is declared three times: here with T PT.PT_STRING8, as PidTagRwRulesStream with
        /// PT.PT_BINARY, and as PidTagSenderTelephoneNumber with PT.PT_STRING8. This member and the
        /// sender telephone member share even T.
        /// </summary>
        [PidDsc(PR = "PR_OAB_CONTAINER_GUID", T = PT.PT_STRING8)]
        PidTagOfflineAddressBookContainerGuid = 0x6802,

        [PidDsc(PR = "PR_OAB_DN", T = PT.PT_STRING8)]
        PidTagOfflineAddressBookDistinguishedName = 0x6804,

        [PidDsc(PR = "R_OAB_MESSAGE_CLASS", T = PT.PT_LONG)]
        PidTagOfflineAddressBookMessageClass = 0x6803,

        /// <summary>
        /// The OAB members are name 0x6800, sequence 0x6801, container GUID 0x6802, message class
        /// 0x6803, distinguished name 0x6804 and truncated properties 0x6805. Each value from
        /// 0x6801 to 0x6805 is also used by a voice message, rules stream, sender telephone or fax
        /// pages member.
        /// </summary>
        [PidDsc(PR = "PR_OAB_NAME", T = PT.PT_STRING8)]
        PidTagOfflineAddressBookName = 0x6800,

        [PidDsc(PR = "PR_OAB_SEQUENCE", T = PT.PT_LONG)]
        PidTagOfflineAddressBookSequence = 0x6801,

        [PidDsc(PR = "PR_OAB_TRUNCATED_PROPS", T = PT.PT_MV_LONG)]
        PidTagOfflineAddressBookTruncatedProperties = 0x6805,

        /// <summary>
        /// The PR_ORDINAL_MOST alias equals 0x36E2.
        /// </summary>
        [PidDsc(PR = "PR_ORDINAL_MOST", T = PT.PT_LONG)]
        PidTagOrdinalMost = 0x36E2,

        [PidDsc(PR = "PR_ORGANIZATIONAL_ID_NUMBER", T = PT.PT_STRING8)]
        PidTagOrganizationalIdNumber = 0x3A10,

        /// <summary>
        /// Original author members are entry id 0x004C, name 0x004D, search key 0x0056, address
        /// type 0x0079 and email address 0x007A.
        /// </summary>
        [PidDsc(PR = "PR_ORIGINAL_AUTHOR_ADDRTYPE", T = PT.PT_STRING8)]
        PidTagOriginalAuthorAddressType = 0x0079,

        [PidDsc(PR = "PR_ORIGINAL_AUTHOR_EMAIL_ADDRESS", T = PT.PT_STRING8)]
        PidTagOriginalAuthorEmailAddress = 0x007A,

        [PidDsc(PR = "PR_ORIGINAL_AUTHOR_ENTRYID", T = PT.PT_BINARY)]
        PidTagOriginalAuthorEntryId = 0x004C,

        [PidDsc(PR = "PR_ORIGINAL_AUTHOR_NAME", T = PT.PT_STRING8)]
        PidTagOriginalAuthorName = 0x004D,

        [PidDsc(PR = "PR_ORIGINAL_AUTHOR_SEARCH_KEY",  T = PT.PT_BINARY)]
        PidTagOriginalAuthorSearchKey = 0x0056,

        [PidDsc(PR = "PR_ORIGINAL_DELIVERY_TIME",  T = PT.PT_SYSTIME)]
        PidTagOriginalDeliveryTime = 0x0055,

        [PidDsc(PR = "PR_ORIGINAL_DISPLAY_BCC", T = PT.PT_STRING8)]
        PidTagOriginalDisplayBcc = 0x0072,

        [PidDsc(PR = "PR_ORIGINAL_DISPLAY_CC", T = PT.PT_STRING8)]
        PidTagOriginalDisplayCc = 0x0073,

        [PidDsc(PR = "PR_ORIGINAL_DISPLAY_NAME", T = PT.PT_STRING8)]
        PidTagOriginalDisplayName = 0x3A13,

        [PidDsc(PR = "PR_ORIGINAL_DISPLAY_TO", T = PT.PT_STRING8)]
        PidTagOriginalDisplayTo = 0x0074,

        [PidDsc(PR = "PR_ORIGINAL_EITS", T = PT.PT_BINARY)]
        PidTagOriginalEits = 0x0021,

        [PidDsc(PR = "PR_ORIGINAL_ENTRYID", T = PT.PT_BINARY)]
        PidTagOriginalEntryId = 0x3A12,

        /// <summary>
        /// The originally intended recipient members are name 0x0020, address type 0x007B, email
        /// address 0x007C and entry id 0x1012.
        /// </summary>
        [PidDsc(PR = "PR_ORIGINALLY_INTENDED_RECIP_ADDRTYPE", T = PT.PT_STRING8)]
        PidTagOriginallyIntendedRecipAddrtype = 0x007B,

        [PidDsc(PR = "PR_ORIGINALLY_INTENDED_RECIP_EMAIL_ADDRESS", T = PT.PT_STRING8)]
        PidTagOriginallyIntendedRecipEmailAddress = 0x007C,

        [PidDsc(PR = "PR_ORIGINALLY_INTENDED_RECIP_ENTRYID", T = PT.PT_BINARY)]
        PidTagOriginallyIntendedRecipEntryId = 0x1012,

        [PidDsc(PR = "PR_ORIGINALLY_INTENDED_RECIPIENT_NAME", T = PT.PT_BINARY)]
        PidTagOriginallyIntendedRecipientName = 0x0020,

        [PidDsc(PR = "PR_ORIG_MESSAGE_CLASS", T = PT.PT_STRING8)]
        PidTagOriginalMessageClass = 0x004B,

        [PidDsc(PR = "PR_ORIGINAL_SEARCH_KEY", T = PT.PT_BINARY)]
        PidTagOriginalSearchKey = 0x3A14,

        /// <summary>
        /// Original sender name, entry id and search key are 0x005A to 0x005C; original
        /// sent-representing name, entry id and search key are 0x005D to 0x005F. Their address type
        /// and email pairs use 0x0066/0x0067 and 0x0068/0x0069.
        /// </summary>
        [PidDsc(PR = "PR_ORIGINAL_SENDER_ADDRTYPE", T = PT.PT_STRING8)]
        PidTagOriginalSenderAddressType = 0x0066,

        [PidDsc(PR = "PR_ORIGINAL_SENDER_EMAIL_ADDRESS", T = PT.PT_STRING8)]
        PidTagOriginalSenderEmailAddress = 0x0067,

        [PidDsc(PR = "PR_ORIGINAL_SENDER_ENTRYID", T = PT.PT_BINARY)]
        PidTagOriginalSenderEntryId = 0x005B,

        [PidDsc(PR = "PR_ORIGINAL_SENDER_NAME", T = PT.PT_STRING8)]
        PidTagOriginalSenderName = 0x005A,

        [PidDsc(PR = "PR_ORIGINAL_SENDER_SEARCH_KEY", T = PT.PT_BINARY)]
        PidTagOriginalSenderSearchKey = 0x005C,

        [PidDsc(PR = "PR_ORIGINAL_SENSITIVITY", T = PT.PT_LONG)]
        PidTagOriginalSensitivity = 0x002E,

        [PidDsc(PR = "PR_ORIGINAL_SENT_REPRESENTING_ADDRTYPE", T = PT.PT_STRING8)]
        PidTagOriginalSentRepresentingAddressType = 0x0068,

        [PidDsc(PR = "PR_ORIGINAL_SENT_REPRESENTING_EMAIL_ADDRESS", T = PT.PT_STRING8)]
        PidTagOriginalSentRepresentingEmailAddress = 0x0069,

        [PidDsc(PR = "PR_ORIGINAL_SENT_REPRESENTING_ENTRYID", T = PT.PT_BINARY)]
        PidTagOriginalSentRepresentingEntryId = 0x005E,

        [PidDsc(PR = "PR_ORIGINAL_SENT_REPRESENTING_NAME", T = PT.PT_STRING8)]
        PidTagOriginalSentRepresentingName = 0x005D,

        [PidDsc(PR = "PR_ORIGINAL_SENT_REPRESENTING_SEARCH_KEY", T = PT.PT_BINARY)]
        PidTagOriginalSentRepresentingSearchKey = 0x005F,

        [PidDsc(PR = "PR_ORIGINAL_SUBJECT", T = PT.PT_STRING8)]
        PidTagOriginalSubject = 0x0049,

        [PidDsc(PR = "PR_ORIGINAL_SUBMIT_TIME", T = PT.PT_SYSTIME)]
        PidTagOriginalSubmitTime = 0x004E,

        [PidDsc(PR = "PR_ORIGINATING_MTA_CERTIFICATE", T = PT.PT_BINARY)]
        PidTagOriginatingMtaCertificate = 0x0E25,

        [PidDsc(PR = "PR_ORIGINATOR_AND_DL_EXPANSION_HISTORY", T = PT.PT_BINARY)]
        PidTagOriginatorAndDistributionListExpansionHistory = 0x1002,

        [PidDsc(PR = "PR_ORIGINATOR_CERTIFICATE", T = PT.PT_BINARY)]
        PidTagOriginatorCertificate = 0x0022,

        [PidDsc(PR = "PR_ORIGINATOR_DELIVERY_REPORT_REQUESTED", T = PT.PT_BOOLEAN)]
        PidTagOriginatorDeliveryReportRequested = 0x0023,

        [PidDsc(PR = "PR_ORIGINATOR_NON_DELIVERY_REPORT_REQUESTED", T = PT.PT_BOOLEAN)]
        PidTagOriginatorNonDeliveryReportRequested = 0x0C08,

        /// <summary>
        /// T is PT.PT_BOOLEAN. 0x7C24 lies above the roaming members at 0x7C06 to 0x7C08.
        /// </summary>
        [PidDsc(PR = "PR_OSC_SYNC_ENABLEDONSERVER ",T = PT.PT_BOOLEAN)]
        PidTagOscSyncEnabled = 0x7C24,

        [PidDsc(PR = "PR_ORIGINATOR_REQUESTED_ALTERNATE_RECIPIENT", T = PT.PT_BINARY)]
        PidTagOriginatorRequestedAlternateRecipient = 0x0C09,

        [PidDsc(PR = "PR_ORIGINATOR_RETURN_ADDRESS", T = PT.PT_BINARY)]
        PidTagOriginatorReturnAddress = 0x0024,

        [PidDsc(PR = "PR_ORIGIN_CHECK", T = PT.PT_BINARY)]
        PidTagOriginCheck = 0x0027,

        [PidDsc(PR = "PR_OTHER_ADDRESS_CITY", T = PT.PT_STRING8)]
        PidTagOtherAddressCity = 0x3A5F,

        [PidDsc(PR = "PR_OTHER_ADDRESS_COUNTRY", T = PT.PT_STRING8)]
        PidTagOtherAddressCountry = 0x3A60,

        [PidDsc(PR = "PR_OTHER_ADDRESS_POSTAL_CODE", T = PT.PT_STRING8)]
        PidTagOtherAddressPostalCode = 0x3A61,

        [PidDsc(PR = "PR_OTHER_ADDRESS_POST_OFFICE_BOX", T = PT.PT_STRING8)]
        PidTagOtherAddressPostOfficeBox = 0x3A64,

        [PidDsc(PR = "PR_OTHER_ADDRESS_STATE_OR_PROVINCE", T = PT.PT_STRING8)]
        PidTagOtherAddressStateOrProvince = 0x3A62,

        [PidDsc(PR = "PR_OTHER_ADDRESS_STREET", T = PT.PT_STRING8)]
        PidTagOtherAddressStreet = 0x3A63,

        [PidDsc(PR = "PR_OTHER_TELEPHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagOtherTelephoneNumber = 0x3A1F,

        [PidDsc(PR = "PR_OOF_STATE", T = PT.PT_BOOLEAN)]
        PidTagOutOfOfficeState = 0x661D,

        [PidDsc(PR = "PR_OWNER_APPT_ID", T = PT.PT_LONG)]
        PidTagOwnerAppointmentId = 0x0062,

        [PidDsc(PR = "PR_OWN_STORE_ENTRYID", T = PT.PT_BINARY)]
        PidTagOwnStoreEntryId = 0x3E06,

        [PidDsc(PR = "PR_PAGER_TELEPHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagPagerTelephoneNumber = 0x3A21,

        [PidDsc(PR = "PR_PARENT_DISPLAY", T = PT.PT_STRING8)]
        PidTagParentDisplay = 0x0E05,

        /// <summary>
        /// The PARENT_ENTRYID alias equals 0x0E09.
        /// </summary>
        [PidDsc(PR = "PR_PARENT_ENTRYID", T = PT.PT_BINARY)]
        PidTagParentEntryId = 0x0E09,

        [PidDsc(PR = "ptagParentFID", T = PT.PT_I8)]
        PidTagParentFolderId = 0x6749,

        [PidDsc(PR = "PR_PARENT_KEY", T = PT.PT_BINARY)]
        PidTagParentKey = 0x0025,

        [PidDsc(PR = "PR_PARENT_SOURCE_KEY", T = PT.PT_BINARY)]
        PidTagParentSourceKey = 0x65E1,

        [PidDsc(PR = "PR_PERSONAL_HOME_PAGE", T = PT.PT_STRING8)]
        PidTagPersonalHomePage = 0x3A50,

        /// <summary>
        /// The physical delivery and forwarding members fill 0x0C0A to 0x0C10, inside the run from
        /// 0x0C00 to 0x0C1F.
        /// </summary>
        [PidDsc(PR = "PR_PHYSICAL_DELIVERY_BUREAU_FAX_DELIVERY", T = PT.PT_BOOLEAN)]
        PidTagPhysicalDeliveryBureauFaxDelivery = 0x0C0A,

        [PidDsc(PR = "PR_PHYSICAL_DELIVERY_MODE", T = PT.PT_LONG)]
        PidTagPhysicalDeliveryMode = 0x0C0B,

        [PidDsc(PR = "PR_PHYSICAL_DELIVERY_REPORT_REQUEST", T = PT.PT_LONG)]
        PidTagPhysicalDeliveryReportRequest = 0x0C0C,

        [PidDsc(PR = "PR_PHYSICAL_FORWARDING_ADDRESS", T = PT.PT_BINARY)]
        PidTagPhysicalForwardingAddress = 0x0C0D,

        [PidDsc(PR = "PR_PHYSICAL_FORWARDING_ADDRESS_REQUESTED", T = PT.PT_BOOLEAN)]
        PidTagPhysicalForwardingAddressRequested = 0x0C0E,

        [PidDsc(PR = "PR_PHYSICAL_FORWARDING_PROHIBITED", T = PT.PT_BOOLEAN)]
        PidTagPhysicalForwardingProhibited = 0x0C0F,

        [PidDsc(PR = "PR_PHYSICAL_RENDITION_ATTRIBUTES", T = PT.PT_BINARY)]
        PidTagPhysicalRenditionAttributes = 0x0C10,

        [PidDsc(PR = "PR_POSTAL_ADDRESS", T = PT.PT_STRING8)]
        PidTagPostalAddress = 0x3A15,

        /// <summary>
        /// Postal code 0x3A2A and post office box 0x3A2B belong to the run starting at 0x3A26. The
        /// home and other postal codes are 0x3A5B and 0x3A61.
        /// </summary>
        [PidDsc(PR = "PR_BUSINESS_ADDRESS_POSTAL_CODE", T = PT.PT_STRING8)]
        PidTagPostalCode = 0x3A2A,

        [PidDsc(PR = "PR_BUSINESS_ADDRESS_POST_OFFICE_BOX", T = PT.PT_STRING8)]
        PidTagPostOfficeBox = 0x3A2B,

        [PidDsc(PR = "PR_PREDECESSOR_CHANGE_LIST", T = PT.PT_BINARY)]
        PidTagPredecessorChangeList = 0x65E3,

        [PidDsc(PR = "PR_PREPROCESS", T = PT.PT_BOOLEAN)]
        PidTagPreprocess = 0x0E22,

        [PidDsc(PR = "PR_PRIMARY_FAX_NUMBER", T = PT.PT_STRING8)]
        PidTagPrimaryFaxNumber = 0x3A23,

        /// <summary>
        /// Primary send account 0x0E28 and next send account 0x0E29 are consecutive.
        /// </summary>
        [PidDsc(PR = "PR_PRIMARY_SEND_ACCOUNT", T = PT.PT_STRING8)]
        PidTagPrimarySendAccount = 0x0E28,

        [PidDsc(PR = "PR_PRIMARY_TELEPHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagPrimaryTelephoneNumber = 0x3A1A,

        /// <summary>
        /// The PRIORITY alias equals 0x0026. Importance at 0x0017 and sensitivity at 0x0036 are
        /// separate values with their own aliases.
        /// </summary>
        [PidDsc(PR = "PR_PRIORITY", T = PT.PT_LONG)]
        PidTagPriority = 0x0026,

        [PidDsc(PR = "PR_PROCESSED", T = PT.PT_BOOLEAN)]
        PidTagProcessed = 0x7D01,

        [PidDsc(PR = "PR_PROFESSION", T = PT.PT_STRING8)]
        PidTagProfession = 0x3A46,

        /// <summary>
        /// Receive quota 0x666A and send quota 0x666E surround PidTagInConflict at 0x666C and
        /// PidTagMaximumSubmitMessageSize at 0x666D.
        /// </summary>
        [PidDsc(PR = "PR_PROHIBIT_RECEIVE_QUOTA", T = PT.PT_LONG)]
        PidTagProhibitReceiveQuota = 0x666A,

        [PidDsc(PR = "PR_PROHIBIT_SEND_QUOTA", T = PT.PT_LONG)]
        PidTagProhibitSendQuota = 0x666E,

        [PidDsc(PR = "PR_PROFILE_NAME", T = PT.PT_STRING8)]
        PidTagProfileName = 0x3D12,

        [PidDsc(PR = "PR_PROFILE_TYPE", T = PT.PT_LONG)]
        PidTagProfileType = 0x660A,

        [PidDsc(PR = "PR_PROOF_OF_DELIVERY", T = PT.PT_BINARY)]
        PidTagProofOfDelivery = 0x0C11,

        [PidDsc(PR = "PR_PROOF_OF_DELIVERY_REQUESTED", T = PT.PT_BOOLEAN)]
        PidTagProofOfDeliveryRequested = 0x0C12,

        [PidDsc(PR = "PR_PROOF_OF_SUBMISSION", T = PT.PT_BINARY)]
        PidTagProofOfSubmission = 0x0E26,

        [PidDsc(PR = "PR_PROOF_OF_SUBMISSION_REQUESTED", T = PT.PT_BOOLEAN)]
        PidTagProofOfSubmissionRequested = 0x0028,

        /// <summary>
        /// Provider display 0x3006, DLL name 0x300A, uid 0x300C and ordinal 0x300D share the 0x30xx
        /// block with resource flags 0x3009 and search key 0x300B.
        /// </summary>
        [PidDsc(PR = "PR_PROVIDER_DISPLAY", T = PT.PT_STRING8)]
        PidTagProviderDisplay = 0x3006,

        /// <summary>
        /// Provider display name 0x3418 and provider icon 0x3417 sit beside the store members at
        /// 0x3400 and from 0x340D to 0x3415.
        /// </summary>
        [PidDsc(PR = "PR_PROVIDER_DISPLAY_NAME", T = PT.PT_STRING8)]
        PidTagProviderDisplayName = 0x3418,

        [PidDsc(PR = "PR_PROVIDER_DLL_NAME", T = PT.PT_STRING8)]
        PidTagProviderDllName = 0x300A,

        [PidDsc(PR = "PR_PROVIDER_ICON", T = PT.PT_STRING8)]
        PidTagProviderIcon = 0x3417,

        [PidDsc(PR = "PR_PROVIDER_ITEMID", T = PT.PT_BINARY)]
        PidTagProviderItemId = 0x0EA3,

        [PidDsc(PR = "PR_PROVIDER_ORDINAL", T = PT.PT_LONG)]
        PidTagProviderOrdinal = 0x300D,

        [PidDsc(PR = "PR_PROVIDER_PARENT_ITEMID", T = PT.PT_BINARY)]
        PidTagProviderParentItemId = 0x0EA4,

        [PidDsc(PR = "PR_PROVIDER_SUBMIT_TIME", T = PT.PT_SYSTIME)]
        PidTagProviderSubmitTime = 0x0048,

        [PidDsc(PR = "PR_PublicFolderAdministrativeDescription", T = PT.PT_STRING8)]
        PidTagPublicFolderAdministrativeDescription = 0x671C,

        [PidDsc(PR = "PR_PublicFolderProxy", T = PT.PT_BINARY)]
        PidTagPublicFolderProxy = 0x671D,

        [PidDsc(PR = "PR_PURPORTED_SENDER_DOMAIN", T = PT.PT_STRING8)]
        PidTagPurportedSenderDomain = 0x4083,

        [PidDsc(PR = "PR_PROVIDER_UID", T = PT.PT_BINARY)]
        PidTagProviderUid = 0x300C,

        [PidDsc(PR = "PR_RADIO_TELEPHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagRadioTelephoneNumber = 0x3A1D,

        [PidDsc(PR = "PR_READ", T = PT.PT_BOOLEAN)]
        PidTagRead = 0x0E69,

        /// <summary>
        /// Read receipt values mix ranges: requested 0x0029, entry id 0x0046, search key 0x0053,
        /// and the ptag-named address type 0x4029, email 0x402A and name 0x402B. 0x0029 and 0x4029
        /// differ only in the 0x4000 bit.
        /// </summary>
        [PidDsc(PR = "ptagReadReceiptAddrType", T = PT.PT_STRING8)]
        PidTagReadReceiptAddressType = 0x4029,

        [PidDsc(PR = "ptagReadReceiptEmailAddr", T = PT.PT_STRING8)]
        PidTagReadReceiptEmailAddress = 0x402A,

        [PidDsc(PR = "PR_READ_RECEIPT_ENTRYID", T = PT.PT_BINARY)]
        PidTagReadReceiptEntryId = 0x0046,

        [PidDsc(PR = "ptagReadReceiptDisplayName", T = PT.PT_STRING8)]
        PidTagReadReceiptName = 0x402B,

        [PidDsc(PR = "PR_READ_RECEIPT_REQUESTED", T = PT.PT_BOOLEAN)]
        PidTagReadReceiptRequested = 0x0029,

        [PidDsc(PR = "PR_READ_RECEIPT_SEARCH_KEY", T = PT.PT_BINARY)]
        PidTagReadReceiptSearchKey = 0x0053,

        [PidDsc(PR = "PR_RECEIPT_TIME", T = PT.PT_SYSTIME)]
        PidTagReceiptTime = 0x002A,

        /// <summary>
        /// The received-by and received-representing members pair up: entry ids 0x003F and 0x0043,
        /// names 0x0040 and 0x0044, search keys 0x0051 and 0x0052, address types 0x0075 and 0x0077,
        /// email addresses 0x0076 and 0x0078.
        /// </summary>
        [PidDsc(PR = "PR_RECEIVED_BY_ADDRTYPE", T = PT.PT_STRING8)]
        PidTagReceivedByAddressType = 0x0075,

        [PidDsc(PR = "PR_RECEIVED_BY_EMAIL_ADDRESS", T = PT.PT_STRING8)]
        PidTagReceivedByEmailAddress = 0x0076,

        [PidDsc(PR = "PR_RECEIVED_BY_ENTRYID", T = PT.PT_BINARY)]
        PidTagReceivedByEntryId = 0x003F,

        [PidDsc(PR = "PR_RECEIVED_BY_NAME", T = PT.PT_STRING8)]
        PidTagReceivedByName = 0x0040,

        [PidDsc(PR = "PR_RECEIVED_BY_SEARCH_KEY", T = PT.PT_BINARY)]
        PidTagReceivedBySearchKey = 0x0051,

        [PidDsc(PR = "PR_RCVD_REPRESENTING_ADDRTYPE", T = PT.PT_STRING8)]
        PidTagReceivedRepresentingAddressType = 0x0077,

        [PidDsc(PR = "PR_RCVD_REPRESENTING_EMAIL_ADDRESS", T = PT.PT_STRING8)]
        PidTagReceivedRepresentingEmailAddress = 0x0078,

        [PidDsc(PR = "PR_RCVD_REPRESENTING_ENTRYID", T = PT.PT_BINARY)]
        PidTagReceivedRepresentingEntryId = 0x0043,

        [PidDsc(PR = "PR_RCVD_REPRESENTING_NAME", T = PT.PT_STRING8)]
        PidTagReceivedRepresentingName = 0x0044,

        [PidDsc(PR = "PR_RCVD_REPRESENTING_SEARCH_KEY", T = PT.PT_BINARY)]
        PidTagReceivedRepresentingSearchKey = 0x0052,

        /// <summary>
        /// Sender flags 0x4019, sent-representing flags 0x401A, received-by flags 0x401B and this
        /// member at 0x401C are consecutive; three of the four PR strings begin with ptag.
        /// </summary>
        [PidDsc(PR = "PR_RCVD_REPRESENTING_FLAGS", T = PT.PT_LONG)]
        PidTagReceivedRepresentingFlags = 0x401C,

        [PidDsc(PR = "PR_RCVD_REPRESENTING_DISPLAY_NAME", T = PT.PT_STRING8)]
        PidTagReceivedRepresentingSimpleDisplayName = 0x4035,

        [PidDsc(PR = "PR_RECEIVE_FOLDER_SETTINGS", T = PT.PT_OBJECT)]
        PidTagReceiveFolderSettings = 0x3415,

        [PidDsc(PR = "PR_RECIPIENT_CERTIFICATE", T = PT.PT_BINARY)]
        PidTagRecipientCertificate = 0x0C13,

        /// <summary>
        /// Recipient members from 0x5FDE to 0x5FFF are resource state 0x5FDE, order 0x5FDF,
        /// proposed 0x5FE1, proposed start 0x5FE3, proposed end 0x5FE4, SIP URI 0x5FE5, display
        /// name 0x5FF6, entry id 0x5FF7, track status time 0x5FFB, flags 0x5FFD and track status
        /// 0x5FFF.
        /// </summary>
        [PidDsc(PR = "PR_RECIPIENT_DISPLAY_NAME", T = PT.PT_STRING8)]
        PidTagRecipientDisplayName = 0x5FF6,

        [PidDsc(PR = "PR_RECIPIENT_ENTRYID", T = PT.PT_BINARY)]
        PidTagRecipientEntryId = 0x5FF7,

        [PidDsc(PR = "PR_RECIPIENT_FLAGS", T = PT.PT_LONG)]
        PidTagRecipientFlags = 0x5FFD,

        [PidDsc(PR = "PR_RECIPIENT_NUMBER", T = PT.PT_LONG)]
        PidTagRecipientNumber = 0x6662,

        [PidDsc(PR = "PR_RECIPIENT_NUMBER_FOR_ADVICE", T = PT.PT_STRING8)]
        PidTagRecipientNumberForAdvice = 0x0C14,

        [PidDsc(PR = "PR_RECIPIENT_PROPOSED", T = PT.PT_BOOLEAN)]
        PidTagRecipientProposed = 0x5FE1,

        [PidDsc(PR = "PR_RECIPIENT_PROPOSEDENDTIME", T = PT.PT_SYSTIME)]
        PidTagRecipientProposedEndTime = 0x5FE4,

        [PidDsc(PR = "PR_RECIPIENT_PROPOSEDSTARTTIME", T = PT.PT_SYSTIME)]
        PidTagRecipientProposedStartTime = 0x5FE3,

        [PidDsc(PR = "PR_RECIPIENT_REASSIGNMENT_PROHIBITED", T = PT.PT_BOOLEAN)]
        PidTagRecipientReassignmentProhibited = 0x002B,

        [PidDsc(PR = "PR_RECIPIENT_RESOURCESTATE", T = PT.PT_LONG)]
        PidTagRecipientResourceState = 0x5FDE,

        [PidDsc(PR = "PR_RECIPIENT_STATUS", T = PT.PT_LONG)]
        PidTagRecipientStatus = 0x0E15,

        [PidDsc(PR = "PR_RECIPIENT_TRACKSTATUS", T = PT.PT_LONG)]
        PidTagRecipientTrackStatus = 0x5FFF,

        [PidDsc(PR = "PR_RECIPIENT_TRACKSTATUS_TIME", T = PT.PT_SYSTIME)]
        PidTagRecipientTrackStatusTime = 0x5FFB,

        /// <summary>
        /// 0x0C15 lies in the run from 0x0C00 to 0x0C1F.
        /// </summary>
        [PidDsc(PR = "PR_RECIPIENT_TYPE", T = PT.PT_LONG)]
        PidTagRecipientType = 0x0C15,

        /// <summary>
        /// The RECORD_KEY alias equals 0x0FF9.
        /// </summary>
        [PidDsc(PR = "PR_RECORD_KEY", T = PT.PT_BINARY)]
        PidTagRecordKey = 0x0FF9,

        [PidDsc(PR = "PR_REDIRECTION_HISTORY", T = PT.PT_BINARY)]
        PidTagRedirectionHistory = 0x002C,

        [PidDsc(PR = "PR_REFERRED_BY_NAME", T = PT.PT_STRING8)]
        PidTagReferredByName = 0x3A47,

        [PidDsc(PR = "PR_REGISTERED_MAIL_TYPE", T = PT.PT_LONG)]
        PidTagRegisteredMailType = 0x0C16,

        [PidDsc(PR = "PR_RELATED_IPMS", T = PT.PT_BINARY)]
        PidTagRelatedMessageIds = 0x002D,

        /// <summary>
        /// Reminders online 0x36D5 and PidTagRemOfflineEntryId 0x36D6 are adjacent values, though
        /// declared far apart.
        /// </summary>
        [PidDsc(PR = "PR_REM_ONLINE_ENTRYID", T = PT.PT_BINARY)]
        PidTagRemindersOnlineEntryId = 0x36D5,

        [PidDsc(PR = "PR_REMOTE_PROGRESS", T = PT.PT_LONG)]
        PidTagRemoteProgress = 0x3E0B,

        [PidDsc(PR = "PR_REMOTE_PROGRESS_TEXT", T = PT.PT_STRING8)]
        PidTagRemoteProgressText = 0x3E0C,

        [PidDsc(PR = "PR_REMOTE_VALIDATE_OK", T = PT.PT_BOOLEAN)]
        PidTagRemoteValidateOk = 0x3E0D,

        /// <summary>
        /// The PR_RENDERING_POSITION alias equals 0x370B, which lies inside the PR_ATTACH_ range.
        /// </summary>
        [PidDsc(PR = "PR_RENDERING_POSITION", T = PT.PT_LONG)]
        PidTagRenderingPosition = 0x370B,

        [PidDsc(PR = "PR_REPLY_RECIPIENT_ENTRIES", T = PT.PT_BINARY)]
        PidTagReplyRecipientEntries = 0x004F,

        [PidDsc(PR = "PR_REPLY_RECIPIENT_NAMES", T = PT.PT_STRING8)]
        PidTagReplyRecipientNames = 0x0050,

        /// <summary>
        /// 0x0c17 is written with a lowercase digit and equals 0x0C17.
        /// </summary>
        [PidDsc(PR = "PR_REPLY_REQUESTED", T = PT.PT_BOOLEAN)]
        PidTagReplyRequested = 0x0c17,

        [PidDsc(PR = "PR_REPLY_TEMPLATE_ID", T = PT.PT_BINARY)]
        PidTagReplyTemplateId = 0x65C2,

        [PidDsc(PR = "PR_REPLY_TIME", T = PT.PT_SYSTIME)]
        PidTagReplyTime = 0x0030,

        /// <summary>
        /// The report members are tag 0x0031, time 0x0032, name 0x003A, entry id 0x0045, search key
        /// 0x0054 and text 0x1001.
        /// </summary>
        [PidDsc(PR = "PR_REPORT_ENTRYID", T = PT.PT_BINARY)]
        PidTagReportEntryId = 0x0045,

        [PidDsc(PR = "PR_REPORTING_DL_NAME", T = PT.PT_BINARY)]
        PidTagReportingDistributionListName = 0x1003,

        [PidDsc(PR = "PR_REPORTING_MTA_CERTIFICATE", T = PT.PT_BINARY)]
        PidTagReportingMessageTransferAgentCertificate = 0x1004,

        [PidDsc(PR = "PR_REPORT_NAME", T = PT.PT_STRING8)]
        PidTagReportName = 0x003A,

        [PidDsc(PR = "PR_REPORT_SEARCH_KEY", T = PT.PT_BINARY)]
        PidTagReportSearchKey = 0x0054,

        [PidDsc(PR = "PR_REPORT_TAG", T = PT.PT_BINARY)]
        PidTagReportTag = 0x0031,

        [PidDsc(PR = "PR_REPORT_TEXT", T = PT.PT_STRING8)]
        PidTagReportText = 0x1001,

        [PidDsc(PR = "PR_REPORT_TIME", T = PT.PT_SYSTIME)]
        PidTagReportTime = 0x0032,

        [PidDsc(PR = "PR_REQUESTED_DELIVERY_METHOD", T = PT.PT_LONG)]
        PidTagRequestedDeliveryMethod = 0x0C18,

        [PidDsc(PR = "PR_RESOLVE_METHOD", T = PT.PT_LONG)]
        PidTagResolveMethod = 0x3FE7,

        [PidDsc(PR = "PR_RESOURCE_FLAGS", T = PT.PT_LONG)]
        PidTagResourceFlags = 0x3009,

        [PidDsc(PR = "PR_RESOURCE_METHODS", T = PT.PT_LONG)]
        PidTagResourceMethods = 0x3E02,

        [PidDsc(PR = "PR_RESOURCE_PATH", T = PT.PT_STRING8)]
        PidTagResourcePath = 0x3E07,

        [PidDsc(PR = "PR_RESOURCE_TYPE", T = PT.PT_LONG)]
        PidTagResourceType = 0x3E03,

        [PidDsc(PR = "PR_RESPONSE_REQUESTED", T = PT.PT_BOOLEAN)]
        PidTagResponseRequested = 0x0063,

        [PidDsc(PR = "PR_RESPONSIBILITY", T = PT.PT_BOOLEAN)]
        PidTagResponsibility = 0x0E0F,

        [PidDsc(PR = "PR_RETENTION_DATE", T = PT.PT_SYSTIME)]
        PidTagRetentionDate = 0x301C,

        [PidDsc(PR = "PR_RETENTION_FLAGS", T = PT.PT_LONG)]
        PidTagRetentionFlags = 0x301D,

        [PidDsc(PR = "PR_RETENTION_PERIOD", T = PT.PT_LONG)]
        PidTagRetentionPeriod = 0x301A,

        [PidDsc(PR = "PR_RETURNED_IPM", T = PT.PT_BOOLEAN)]
        PidTagReturnedMessageid = 0x0033,

        [PidDsc(PR = "PR_RIGHTS", T = PT.PT_LONG)]
        PidTagRights = 0x6639,

        /// <summary>
        /// Roaming data types 0x7C06, dictionary 0x7C07 and XML stream 0x7C08 are consecutive.
        /// </summary>
        [PidDsc(PR = "PR_ROAMING_DATATYPES", T = PT.PT_LONG)]
        PidTagRoamingDatatypes = 0x7C06,

        [PidDsc(PR = "PR_ROAMING_DICTIONARY", T = PT.PT_BINARY)]
        PidTagRoamingDictionary = 0x7C07,

        [PidDsc(PR = "PR_ROAMING_XMLSTREAM", T = PT.PT_BINARY)]
        PidTagRoamingXmlStream = 0x7C08,

        /// <summary>
        /// 0x3000 is the lowest 0x30xx value in the enum.
        /// </summary>
        [PidDsc(PR = "PR_ROWID", T = PT.PT_LONG)]
        PidTagRowid = 0x3000,

        [PidDsc(PR = "PR_ROW_TYPE", T = PT.PT_LONG)]
        PidTagRowType = 0x0FF5,

        /// <summary>
        /// The RTF members are sync body CRC 0x1006, count 0x1007, tag 0x1008, compressed 0x1009,
        /// then prefix count 0x1010 and trailing count 0x1011. Going from 0x1009 to 0x1010 skips
        /// 0x100A to 0x100F, so the run is not contiguous.
        /// </summary>
        [PidDsc(PR = "PR_RTF_COMPRESSED", T = PT.PT_BINARY)]
        PidTagRtfCompressed = 0x1009,

        /// <summary>
        /// The PR_RTF_IN_SYNC alias equals 0x0E1F.
        /// </summary>
        [PidDsc(PR = "PR_RTF_IN_SYNC", T = PT.PT_BOOLEAN)]
        PidTagRtfInSync = 0x0E1F,

        [PidDsc(PR = "PR_RTF_SYNC_BODY_COUNT", T = PT.PT_LONG)]
        PidTagRtfSyncBodyCount = 0x1007,

        [PidDsc(PR = "PR_RTF_SYNC_BODY_CRC", T = PT.PT_LONG)]
        PidTagRtfSyncBodyCrc = 0x1006,

        [PidDsc(PR = "PR_RTF_SYNC_BODY_TAG", T = PT.PT_STRING8)]
        PidTagRtfSyncBodyTag = 0x1008,

        [PidDsc(PR = "PR_RTF_SYNC_PREFIX_COUNT", T = PT.PT_LONG)]
        PidTagRtfSyncPrefixCount = 0x1010,

        [PidDsc(PR = "PR_RTF_SYNC_TRAILING_COUNT", T = PT.PT_LONG)]
        PidTagRtfSyncTrailingCount = 0x1011,
        
        /// <summary>
        /// T PT.PT_ACTIONS appears only here, and PT.PT_SRESTRICTION only on PidTagRuleCondition
        /// next. The rule members use 0x6674 to 0x6684, where 0x6679 is followed directly by
        /// 0x6680.
        /// </summary>
        [PidDsc(PR = "PR_RULE_ACTIONS", T = PT.PT_ACTIONS)]
        PidTagRuleActions = 0x6680,

        [PidDsc(PR = "PR_RULE_CONDITION", T = PT.PT_SRESTRICTION)]
        PidTagRuleCondition = 0x6679,

        [PidDsc(PR = "PR_RULE_ID", T = PT.PT_I8)]
        PidTagRuleId = 0x6674,

        [PidDsc(PR = "PR_RULE_LEVEL", T = PT.PT_LONG)]
        PidTagRuleLevel = 0x6683,

        /// <summary>
        /// The rule message members are provider 0x65EB, name 0x65EC and level 0x65ED, just above
        /// the run of source key, parent source key, change key and predecessor change list at
        /// 0x65E0 to 0x65E3.
        /// </summary>
        [PidDsc(PR = "PR_RULE_MSG_LEVEL", T = PT.PT_LONG)]
        PidTagRuleMessageLevel = 0x65ED,

        [PidDsc(PR = "PR_RULE_MSG_NAME", T = PT.PT_STRING8)]
        PidTagRuleMsgName = 0x65EC,

        [PidDsc(PR = "PR_RULE_MSG_PROVIDER", T = PT.PT_STRING8)]
        PidTagRuleMsgProvider = 0x65EB,

        [PidDsc(PR = "PR_RULE_NAME", T = PT.PT_STRING8)]
        PidTagRuleName = 0x6682,

        [PidDsc(PR = "PR_RULE_PROVIDER", T = PT.PT_STRING8)]
        PidTagRuleProvider = 0x6681,

        [PidDsc(PR = "PR_RULE_PROVIDER_DATA", T = PT.PT_BINARY)]
        PidTagRuleProviderData = 0x6684,

        [PidDsc(PR = "PR_RULE_SEQUENCE", T = PT.PT_LONG)]
        PidTagRuleSequence = 0x6676,

        /// <summary>
        /// 0x3FE1 is one above the doubly declared 0x3FE0.
        /// </summary>
        [PidDsc(PR = "PR_RULES_TABLE", T = PT.PT_OBJECT)]
        PidTagRulesTable = 0x3FE1,

        [PidDsc(PR = "PR_RULE_STATE", T = PT.PT_LONG)]
        PidTagRuleState = 0x6677,

        [PidDsc(PR = "PR_RULE_USER_FLAGS", T = PT.PT_LONG)]
        PidTagRuleUserFlags = 0x6678,

        /// <summary>
        /// Third name for 0x6802, and the only one of the three with T PT.PT_BINARY.
        /// </summary>
        [PidDsc(PR = "PR_RW_RULES_STREAM", T = PT.PT_BINARY)]
        PidTagRwRulesStream = 0x6802,
        
        /// <summary>
        /// Schedule info members span 0x6841 to 0x686F and overlap with search folder, free/busy
        /// and Wlink members. For example, 0x6841, 0x6842, 0x6845 and every value from 0x6850 to
        /// 0x6854 name two or three members. A Dictionary or switch keyed on PIDTAG in this range
        /// can hold one entry per value.
        /// </summary>
        [PidDsc(PR = "PR_SCHDINFO_APPT_TOMBSTONE", T = PT.PT_BINARY)]
        PidTagScheduleInfoAppointmentTombstone = 0x686A,

        [PidDsc(PR = "PR_SCHDINFO_AUTO_ACCEPT_APPTS", T = PT.PT_BOOLEAN)]
        PidTagScheduleInfoAutoAcceptAppointments = 0x686D,

        /// <summary>
        /// 0x6845 is also PidTagSearchFolderDefinition: T PT.PT_MV_BINARY here, PT.PT_BINARY there.
        /// </summary>
        [PidDsc(PR = "PR_SCHDINFO_DELEGATE_ENTRYIDS", T = PT.PT_MV_BINARY)]
        PidTagScheduleInfoDelegateEntryIds = 0x6845,

        [PidDsc(PR = "PR_SCHDINFO_DELEGATE_NAMES", T = PT.PT_MV_STRING8)]
        PidTagScheduleInfoDelegateNames = 0x6844,

        /// <summary>
        /// 0x6842 has three names: this member (PT.PT_BOOLEAN), PidTagSearchFolderId (PT.PT_BINARY)
        /// and PidTagWlinkGroupHeaderID (PT.PT_CLSID).
        /// </summary>
        [PidDsc(PR = "PR_SCHDINFO_BOSS_WANTS_COPY", T = PT.PT_BOOLEAN)]
        PidTagScheduleInfoDelegatorWantsCopy = 0x6842,

        /// <summary>
        /// 0x684B is also PidTagWlinkOrdinal, which has T PT.PT_BINARY.
        /// </summary>
        [PidDsc(PR = "PR_SCHDINFO_BOSS_WANTS_INFO", T = PT.PT_BOOLEAN)]
        PidTagScheduleInfoDelegatorWantsInfo = 0x684B,

        [PidDsc(PR = "PR_SCHDINFO_DISALLOW_OVERLAPPING_APPTS", T = PT.PT_BOOLEAN)]
        PidTagScheduleInfoDisallowOverlappingAppts = 0x686F,

        [PidDsc(PR = "PR_SCHDINFO_DISALLOW_RECURRING_APPTS", T = PT.PT_BOOLEAN)]
        PidTagScheduleInfoDisallowRecurringAppts = 0x686E,

        [PidDsc(PR = "PR_SCHDINFO_DONT_MAIL_DELEGATES", T = PT.PT_BOOLEAN)]
        PidTagScheduleInfoDontMailDelegates = 0x6843,

        [PidDsc(PR = "PR_SCHDINFO_FREEBUSY", T = PT.PT_BINARY)]
        PidTagScheduleInfoFreeBusy = 0x686C,

        /// <summary>
        /// The months and free/busy members alternate in pairs: merged 0x684F/0x6850, tentative
        /// 0x6851/0x6852, busy 0x6853/0x6854 and away 0x6855/0x6856. Each months member is one
        /// below its free/busy partner.
        /// </summary>
        [PidDsc(PR = "PR_SCHDINFO_FREEBUSY_OOF", T = PT.PT_MV_BINARY)]
        PidTagScheduleInfoFreeBusyAway = 0x6856,

        [PidDsc(PR = "PR_SCHDINFO_FREEBUSY_BUSY", T = PT.PT_MV_BINARY)]
        PidTagScheduleInfoFreeBusyBusy = 0x6854,

        [PidDsc(PR = "PR_SCHDINFO_FREEBUSY_MERGED", T = PT.PT_MV_BINARY)]
        PidTagScheduleInfoFreeBusyMerged = 0x6850,

        [PidDsc(PR = "PR_SCHDINFO_FREEBUSY_TENTATIVE", T = PT.PT_MV_BINARY)]
        PidTagScheduleInfoFreeBusyTentative = 0x6852,

        [PidDsc(PR = "PR_SCHDINFO_MONTHS_OOF", T = PT.PT_MV_LONG)]
        PidTagScheduleInfoMonthsAway = 0x6855,

        [PidDsc(PR = "PR_SCHDINFO_MONTHS_BUSY", T = PT.PT_MV_LONG)]
        PidTagScheduleInfoMonthsBusy = 0x6853,

        [PidDsc(PR = "PR_SCHDINFO_MONTHS_MERGED", T = PT.PT_MV_LONG)]
        PidTagScheduleInfoMonthsMerged = 0x684F,

        [PidDsc(PR = "PR_SCHDINFO_MONTHS_TENTATIVE", T = PT.PT_MV_LONG)]
        PidTagScheduleInfoMonthsTentative = 0x6851,

        /// <summary>
        /// 0x6841 is also PidTagSearchFolderTemplateId. Both have T PT.PT_LONG, so T cannot
        /// separate them.
        /// </summary>
        [PidDsc(PR = "PR_SCHDINFO_RESOURCE_TYPE", T = PT.PT_LONG)]
        PidTagScheduleInfoResourceType = 0x6841,

        /// <summary>
        /// Shares 0x6622 with PidTagContactAddressBookStoreNames, which has T PT.PT_MV_STRING8.
        /// </summary>
        [PidDsc(PR = "PR_SPLUS_FREE_BUSY_ENTRYID", T = PT.PT_BINARY)]
        PidTagSchedulePlusFreeBusyEntryId = 0x6622,

        /// <summary>
        /// Shares 0x0004 with PidTagAutoForwardComment.
        /// </summary>
        [PidDsc(PR = "PR_EMS_SCRIPT_BLOB", T = PT.PT_BINARY)]
        PidTagScriptData = 0x0004,

        [PidDsc(PR = "PR_SEARCH", T = PT.PT_OBJECT)]
        PidTagSearch = 0x3607,

        /// <summary>
        /// 0x6E01 is the only 0x6Exx value in the enum.
        /// </summary>
        [PidDsc(PR = "PR_SECURITY_FLAGS", T = PT.PT_LONG)]
        PidTagSecurityFlags = 0x6E01,

        /// <summary>
        /// The search folder members are last used 0x6834, expiration 0x683A, template id 0x6841,
        /// id 0x6842, definition 0x6845, storage type 0x6846, tag 0x6847 and EFP flags 0x6848. Each
        /// of those values also names a view, schedule info, free/busy, gateway or Wlink member.
        /// </summary>
        [PidDsc(PR = "PR_WB_SF_DEFINITION", T = PT.PT_BINARY)]
        PidTagSearchFolderDefinition = 0x6845,

        [PidDsc(PR = "PR_WB_SF_EFP_FLAGS", T = PT.PT_LONG)]
        PidTagSearchFolderEfpFlags = 0x6848,

        /// <summary>
        /// 0x683A is also PidTagViewMajorVersion, and both have T PT.PT_LONG.
        /// </summary>
        [PidDsc(PR = "PR_WB_SF_EXPIRATION", T = PT.PT_LONG)]
        PidTagSearchFolderExpiration = 0x683A,

        [PidDsc(PR = "PR_WB_SF_ID", T = PT.PT_BINARY)]
        PidTagSearchFolderId = 0x6842,

        /// <summary>
        /// 0x6834 is also PidTagViewSTYLE, and both have T PT.PT_LONG.
        /// </summary>
        [PidDsc(PR = "PR_WB_SF_LAST_USED", T = PT.PT_LONG)]
        PidTagSearchFolderLastUsed = 0x6834,

        [PidDsc(PR = "PR_WB_SF_STORAGE_TYPE", T = PT.PT_LONG)]
        PidTagSearchFolderStorageType = 0x6846,

        [PidDsc(PR = "PR_WB_SF_TAG", T = PT.PT_LONG)]
        PidTagSearchFolderTag = 0x6847,

        [PidDsc(PR = "PR_WB_SF_TEMPLATE_ID", T = PT.PT_LONG)]
        PidTagSearchFolderTemplateId = 0x6841,

        /// <summary>
        /// The SEARCH_KEY alias equals 0x300B.
        /// </summary>
        [PidDsc(PR = "PR_SEARCH_KEY", T = PT.PT_BINARY)]
        PidTagSearchKey = 0x300B,

        [PidDsc(PR = "PR_NT_SECURITY_DESCRIPTOR", T = PT.PT_BINARY)]
        PidTagSecurityDescriptor = 0x0E27,

        [PidDsc(PR = "PR_NT_SECURITY_DESCRIPTOR_AS_XML", T = PT.PT_STRING8)]
        PidTagSecurityDescriptorAsXml = 0x0E6A,

        [PidDsc(PR = "PR_SELECTABLE", T = PT.PT_BOOLEAN)]
        PidTagSelectable = 0x3609,

        /// <summary>
        /// The sender members are entry id 0x0C19, name 0x0C1A, search key 0x0C1D, address type
        /// 0x0C1E and email address 0x0C1F. SENDER_ aliases cover four of them, with
        /// SENDER_ADDRTYPE_W for the address type and none for the search key.
        /// </summary>
        [PidDsc(PR = "PR_SENDER_ADDRTYPE", T = PT.PT_STRING8)]
        PidTagSenderAddressType = 0x0C1E,

        [PidDsc(PR = "PR_SENDER_EMAIL_ADDRESS", T = PT.PT_STRING8)]
        PidTagSenderEmailAddress = 0x0C1F,

        [PidDsc(PR = "PR_SENDER_ENTRYID", T = PT.PT_BINARY)]
        PidTagSenderEntryId = 0x0C19,

        [PidDsc(PR = "PR_SENDER_ID_STATUS", T = PT.PT_LONG)]
        PidTagSenderIdStatus = 0x4079,

        [PidDsc(PR = "PR_SENDER_NAME", T = PT.PT_STRING8)]
        PidTagSenderName = 0x0C1A,

        [PidDsc(PR = "PR_SENDER_SEARCH_KEY", T = PT.PT_BINARY)]
        PidTagSenderSearchKey = 0x0C1D,

        /// <summary>
        /// 0x5D01 is the only 0x5Dxx value in the enum.
        /// </summary>
        [PidDsc(PR = "InternalSchemaSenderSmtpAddress", T = PT.PT_STRING8)]
        PidTagSenderSmtpAddress = 0x5D01,
        
        /// <summary>
        /// Third name for 0x6802; it has the same T, PT.PT_STRING8, as
        /// PidTagOfflineAddressBookContainerGuid.
        /// </summary>
        [PidDsc(PR = "InternalSchemaSenderTelephoneNumber", T = PT.PT_STRING8)]
        PidTagSenderTelephoneNumber = 0x6802,

        [PidDsc(PR = "PR_SEND_INTERNET_ENCODING", T = PT.PT_LONG)]
        PidTagSendInternetEncoding = 0x3A71,

        [PidDsc(PR = "PR_SEND_RICH_INFO", T = PT.PT_BOOLEAN)]
        PidTagSendRichInfo = 0x3A40,

        /// <summary>
        /// The PIDTAG_SENSITIVITY alias equals 0x0036.
        /// </summary>
        [PidDsc(PR = "PR_SENSITIVITY", T = PT.PT_LONG)]
        PidTagSensitivity = 0x0036,

        [PidDsc(PR = "ptagSentMailSvrEID", T = PT.PT_SVREID)]
        PidTagSentMailSvrEID = 0x6740,

        /// <summary>
        /// 0x0E0A differs from PidTagIpmSentMailEntryId at 0x35E4. The PR_SENTMAIL_ENTRYID and
        /// PR_IPM_SENTMAIL_ENTRYID aliases each target one of them.
        /// </summary>
        [PidDsc(PR = "PR_SENTMAIL_ENTRYID", T = PT.PT_BINARY)]
        PidTagSentMailEntryId = 0x0E0A,

        [PidDsc(PR = "PR_SENT_REPRESENTING_ADDRTYPE", T = PT.PT_STRING8)]
        PidTagSentRepresentingAddressType = 0x0064,

        [PidDsc(PR = "PR_SENT_REPRESENTING_EMAIL_ADDRESS", T = PT.PT_STRING8)]
        PidTagSentRepresentingEmailAddress = 0x0065,

        /// <summary>
        /// Sent-representing entry id 0x0041 and name 0x0042 sit between received-by name 0x0040
        /// and received-representing entry id 0x0043; the sent-representing address type and email
        /// address are 0x0064 and 0x0065.
        /// </summary>
        [PidDsc(PR = "PR_SENT_REPRESENTING_ENTRYID", T = PT.PT_BINARY)]
        PidTagSentRepresentingEntryId = 0x0041,

        [PidDsc(PR = "ptagSentRepresentingFlags", T = PT.PT_LONG)]
        PidTagSentRepresentingFlags = 0x401A,

        [PidDsc(PR = "PR_SENT_REPRESENTING_NAME", T = PT.PT_STRING8)]
        PidTagSentRepresentingName = 0x0042,

        [PidDsc(PR = "PR_SENT_REPRESENTING_SEARCH_KEY", T = PT.PT_BINARY)]
        PidTagSentRepresentingSearchKey = 0x003B,

        /// <summary>
        /// The service members are name 0x3D09, DLL name 0x3D0A, entry name 0x3D0B, uid 0x3D0C,
        /// extra uids 0x3D0D, services 0x3D0E, support files 0x3D0F, delete files 0x3D10 and
        /// install id 0x3D13.
        /// </summary>
        [PidDsc(PR = "PR_SERVICE_DELETE_FILES", T = PT.PT_MV_STRING8)]
        PidTagServiceDeleteFiles = 0x3D10,

        [PidDsc(PR = "PR_SERVICE_DLL_NAME", T = PT.PT_STRING8)]
        PidTagServiceDllName = 0x3D0A,

        [PidDsc(PR = "PR_SERVICE_ENTRY_NAME", T = PT.PT_STRING8)]
        PidTagServiceEntryName = 0x3D0B,

        [PidDsc(PR = "PR_SERVICE_EXTRA_UIDS", T = PT.PT_BINARY)]
        PidTagServiceExtraUids = 0x3D0D,

        [PidDsc(PR = "PR_SERVICE_INSTALL_ID", T = PT.PT_STRING8)]
        PidTagServiceInstallId = 0x3D13,

        [PidDsc(PR = "PR_SERVICE_NAME", T = PT.PT_STRING8)]
        PidTagServiceName = 0x3D09,

        [PidDsc(PR = "PR_SERVICES", T = PT.PT_BINARY)]
        PidTagServices = 0x3D0E,

        [PidDsc(PR = "PR_SERVICE_SUPPORT_FILES", T = PT.PT_MV_STRING8)]
        PidTagServiceSupportFiles = 0x3D0F,

        [PidDsc(PR = "PR_SERVICE_UID", T = PT.PT_BINARY)]
        PidTagServiceUid = 0x3D0C,

        /// <summary>
        /// The SMTP_ADDRESS_W alias equals 0x39FE, one below the doubly declared 0x39FF.
        /// </summary>
        [PidDsc(PR = "PR_SMTP_ADDRESS", T = PT.PT_STRING8)]
        PidTagSmtpAddress = 0x39FE,

        [PidDsc(PR = "PR_SORT_LOCALE_ID", T = PT.PT_LONG)]
        PidTagSortLocaleId = 0x6705,

        [PidDsc(PR = "PR_SOURCE_KEY", T = PT.PT_BINARY)]
        PidTagSourceKey = 0x65E0,

        /// <summary>
        /// 0x8CC2 is 36034 as int and -29502 as short.
        /// </summary>
        [PidDsc(PR = "PR_EMS_AB_UM_SPOKEN_NAME", T = PT.PT_BINARY)]
        PidTagSpokenName = 0x8CC2,

        [PidDsc(PR = "PR_SPOOLER_STATUS", T = PT.PT_LONG)]
        PidTagSpoolerStatus = 0x0E10,

        [PidDsc(PR = "PR_SPOUSE_NAME", T = PT.PT_STRING8)]
        PidTagSpouseName = 0x3A48,

        [PidDsc(PR = "PR_START_DATE", T = PT.PT_SYSTIME)]
        PidTagStartDate = 0x0060,

        [PidDsc(PR = "PR_START_DATE_ETC", T = PT.PT_BINARY)]
        PidTagStartDateEtc = 0x301B,

        [PidDsc(PR = "PR_BUSINESS_ADDRESS_STATE_OR_PROVINCE", T = PT.PT_STRING8)]
        PidTagStateOrProvince = 0x3A28,

        /// <summary>
        /// Status 0x360B, status code 0x3E04 and status string 0x3E08 are three different values.
        /// </summary>
        [PidDsc(PR = "PR_STATUS", T = PT.PT_LONG)]
        PidTagStatus = 0x360B,

        [PidDsc(PR = "PR_STATUS_CODE", T = PT.PT_LONG)]
        PidTagStatusCode = 0x3E04,

        [PidDsc(PR = "PR_STATUS_STRING", T = PT.PT_STRING8)]
        PidTagStatusString = 0x3E08,

        /// <summary>
        /// The STORE_ENTRYID alias equals 0x0FFB.
        /// </summary>
        [PidDsc(PR = "PR_STORE_ENTRYID", T = PT.PT_BINARY)]
        PidTagStoreEntryId = 0x0FFB,

        [PidDsc(PR = "PR_MDB_PROVIDER", T = PT.PT_BINARY)]
        PidTagStoreProvider = 0x3414,

        [PidDsc(PR = "PR_STORE_PROVIDERS", T = PT.PT_BINARY)]
        PidTagStoreProviders = 0x3D00,

        [PidDsc(PR = "PR_STORE_RECORD_KEY", T = PT.PT_BINARY)]
        PidTagStoreRecordKey = 0x0FFA,

        [PidDsc(PR = "PR_STORE_STATE", T = PT.PT_LONG)]
        PidTagStoreState = 0x340E,

        /// <summary>
        /// Store support mask 0x340D, store state 0x340E and Unicode mask 0x340F are consecutive.
        /// </summary>
        [PidDsc(PR = "PR_STORE_SUPPORT_MASK", T = PT.PT_LONG)]
        PidTagStoreSupportMask = 0x340D,

        [PidDsc(PR = "PR_STORE_UNICODE_MASK", T = PT.PT_LONG)]
        PidTagStoreUnicodeMask = 0x340F,

        [PidDsc(PR = "PR_BUSINESS_ADDRESS_STREET", T = PT.PT_STRING8)]
        PidTagStreetAddress = 0x3A29,

        [PidDsc(PR = "PR_SUBFOLDERS", T = PT.PT_BOOLEAN)]
        PidTagSubfolders = 0x360A,

        /// <summary>
        /// 0x0037 carries three names: PidTagSubject, PR_SUBJECT and SUBJECT_W.
        /// </summary>
        [PidDsc(PR = "PR_SUBJECT", T = PT.PT_STRING8)]
        PidTagSubject = 0x0037,

        [PidDsc(PR = "PR_SUBJECT_IPM", T = PT.PT_BINARY)]
        PidTagSubjectMessageId = 0x0038,

        /// <summary>
        /// Subject prefix 0x003D and normalized subject 0x0E1D are separate values;
        /// PIDTAG_NORMALIZED_SUBJECT aliases the latter.
        /// </summary>
        [PidDsc(PR = "PR_SUBJECT_PREFIX", T = PT.PT_STRING8)]
        PidTagSubjectPrefix = 0x003D,

        [PidDsc(PR = "PR_SUBMIT_FLAGS", T = PT.PT_LONG)]
        PidTagSubmitFlags = 0x0E14,

        [PidDsc(PR = "PR_SUPPLEMENTARY_INFO", T = PT.PT_STRING8)]
        PidTagSupplementaryInfo = 0x0C1B,

        [PidDsc(PR = "PR_SURNAME", T = PT.PT_STRING8)]
        PidTagSurname = 0x3A11,

        /// <summary>
        /// Swapped to-do store 0x0E2C and swapped to-do data 0x0E2D follow PidTagToDoItemFlags at
        /// 0x0E2B, in the reverse of their declaration order.
        /// </summary>
        [PidDsc(PR = "PR_SWAPPED_TODO_DATA", T = PT.PT_BINARY)]
        PidTagSwappedToDoData = 0x0E2D,

        [PidDsc(PR = "PR_SWAPPED_TODO_STORE", T = PT.PT_BINARY)]
        PidTagSwappedToDoStore = 0x0E2C,

        [PidDsc(PR = "PR_TARGET_ENTRYID", T = PT.PT_BINARY)]
        PidTagTargetEntryId = 0x3010,

        [PidDsc(PR = "PR_TTYTDD_PHONE_NUMBER", T = PT.PT_STRING8)]
        PidTagTelecommunicationsDeviceForDeafTelephoneNumber = 0x3A4B,

        [PidDsc(PR = "PR_TELEX_NUMBER", T = PT.PT_STRING8)]
        PidTagTelexNumber = 0x3A2C,

        [PidDsc(PR = "PR_TEMPLATEID", T = PT.PT_BINARY)]
        PidTagTemplateid = 0x3902,

        /// <summary>
        /// Shares 0x0001 with PidTagAcknowledgementMode: T PT.PT_BINARY here, PT.PT_LONG there.
        /// </summary>
        [PidDsc(PR = "PR_EMS_TEMPLATE_BLOB", T = PT.PT_BINARY)]
        PidTagTemplateData = 0x0001,

        [PidDsc(PR = "PR_TemporaryDefaultDocument", T = PT.PT_STRING8)]
        PidTagTemporaryDefaultDocument = 0x3F20,

        [PidDsc(PR = "PR_TEXT_ATTACHMENT_CHARSET", T = PT.PT_STRING8)]
        PidTagTextAttachmentCharset = 0x371B,

        /// <summary>
        /// 0x8C9E is 35998 as int and -29538 as short.
        /// </summary>
        [PidDsc(PR = "R_EMS_AB_THUMBNAIL_PHOTO", T = PT.PT_BINARY)]
        PidTagThumbnailPhoto = 0x8C9E,

        /// <summary>
        /// The TITLE alias equals 0x3A17.
        /// </summary>
        [PidDsc(PR = "PR_TITLE", T = PT.PT_STRING8)]
        PidTagTitle = 0x3A17,

        [PidDsc(PR = "PR_TNEF_CORRELATION_KEY", T = PT.PT_BINARY)]
        PidTagTnefCorrelationKey = 0x007F,

        [PidDsc(PR = "PR_TNEF_UNPROCESSED_PROPS", T = PT.PT_BINARY)]
        PidTagTnefUnprocessedProps = 0x0E9C,

        [PidDsc(PR = "PR_TODO_ITEM_FLAGS", T = PT.PT_LONG)]
        PidTagToDoItemFlags = 0x0E2B,

        [PidDsc(PR = "PR_TRANSMITABLE_DISPLAY_NAME", T = PT.PT_STRING8)]
        PidTagTransmittableDisplayName = 0x3A20,

        [PidDsc(PR = "PR_TRANSPORT_KEY", T = PT.PT_LONG)]
        PidTagTransportKey = 0x0E16,

        [PidDsc(PR = "PR_TRANSPORT_MESSAGE_HEADERS", T = PT.PT_STRING8)]
        PidTagTransportMessageHeaders = 0x007D,

        [PidDsc(PR = "PR_TRUST_SENDER", T = PT.PT_LONG)]
        PidTagTrustSender = 0x0E79,

        [PidDsc(PR = "PR_TRANSPORT_PROVIDERS", T = PT.PT_BINARY)]
        PidTagTransportProviders = 0x3D02,

        /// <summary>
        /// 0x10F3 is declared twice, as PidTagUrlCompName and PidTagUrlComponentName, with the same
        /// PR string and T. PidTagUrlCompNameSet at 0x0E62 is a different value.
        /// </summary>
        [PidDsc(PR = "PR_URL_COMP_NAME", T = PT.PT_STRING8)]
        PidTagUrlCompName = 0x10F3,

        [PidDsc(PR = "ptagURLCompNameSet", T = PT.PT_BOOLEAN)]
        PidTagUrlCompNameSet = 0x0E62,

        [PidDsc(PR = "PR_URL_NAME", T = PT.PT_STRING8)]
        PidTagUrlName = 0x6707,

        [PidDsc(PR = "PR_TYPE_OF_MTS_USER", T = PT.PT_LONG)]
        PidTagTypeOfX400User = 0x0C1C,

        /// <summary>
        /// Second name for 0x10F3. Its attribute matches PidTagUrlCompName's, so reading either one
        /// gives the same PR and T.
        /// </summary>
        [PidDsc(PR = "PR_URL_COMP_NAME", T = PT.PT_STRING8)]
        PidTagUrlComponentName = 0x10F3,

        [PidDsc(PR = "PR_USER_CERTIFICATE", T = PT.PT_BINARY)]
        PidTagUserCertificate = 0x3A22,

        [PidDsc(PR = "PR_USER_X509_CERTIFICATE", T = PT.PT_MV_BINARY)]
        PidTagUserX509Certificate = 0x3A70,

        [PidDsc(PR = "PR_VALID_FOLDER_MASK", T = PT.PT_LONG)]
        PidTagValidFolderMask = 0x35DF,

        /// <summary>
        /// The view descriptor members fill 0x7001 to 0x7008 once each: binary, strings, flags,
        /// link-to, view folder, name, version and collapse state.
        /// </summary>
        [PidDsc(PR = "PR_VD_BINARY", T = PT.PT_BINARY)]
        PidTagViewDescriptorBinary = 0x7001,

        [PidDsc(PR = "PR_VD_STRINGS", T = PT.PT_STRING8)]
        PidTagViewDescriptorStrings = 0x7002,

        [PidDsc(PR = "PR_VD_NAME", T = PT.PT_STRING8)]
        PidTagViewDescriptorName = 0x7006,

        [PidDsc(PR = "PR_VD_VERSION", T = PT.PT_LONG)]
        PidTagViewDescriptorVersion = 0x7007,

        [PidDsc(PR = "PR_VD_FLAGS", T = PT.PT_LONG)]
        PidTagViewFlags = 0x7003,

        [PidDsc(PR = "PR_VD_LINK_TO", T = PT.PT_BINARY)]
        PidTagViewLinkTo = 0x7004,

        [PidDsc(PR = "PR_VD_VIEW_FOLDER", T = PT.PT_BINARY)]
        PidTagViewFolder = 0x7005,

        [PidDsc(PR = "PR_VD_COLLAPSE_STATE", T = PT.PT_BINARY)]
        PidTagViewCollapseState = 0x7008,

        [PidDsc(PR = "PR_VIEWS_ENTRYID", T = PT.PT_BINARY)]
        PidTagViewsEntryId = 0x35E5,

        [PidDsc(PR = "InternalSchemaVoiceMessageAttachmentOrder", T = PT.PT_STRING8)]
        PidTagVoiceMessageAttachmentOrder = 0x6805,

        /// <summary>
        /// Voice message duration 0x6801, sender name 0x6803 and attachment order 0x6805 each share
        /// a value with an OAB member: sequence, message class and truncated properties.
        /// </summary>
        [PidDsc(PR = "InternalSchemaVoiceMessageDuration", T = PT.PT_LONG)]
        PidTagVoiceMessageDuration = 0x6801,

        [PidDsc(PR = "InternalSchemaVoiceMessageSenderName", T = PT.PT_STRING8)]
        PidTagVoiceMessageSenderName = 0x6803,

        [PidDsc(PR = "PR_WEDDING_ANNIVERSARY", T = PT.PT_SYSTIME)]
        PidTagWeddingAnniversary = 0x3A41,

        [PidDsc(PR = "PR_WIZARD_NO_PAB_PAGE", T = PT.PT_BOOLEAN)]
        PidTagWizardNoPabPage = 0x6701,

        [PidDsc(PR = "PR_WIZARD_NO_PST_PAGE", T = PT.PT_BOOLEAN)]
        PidTagWizardNoPstPage = 0x6700,

        [PidDsc(PR = "PR_X400_CONTENT_TYPE", T = PT.PT_BINARY)]
        PidTagX400ContentType = 0x003C,

        [PidDsc(PR = "PR_XPOS", T = PT.PT_LONG)]
        PidTagXCoordinate = 0x3F05,

        [PidDsc(PR = "PR_YPOS", T = PT.PT_LONG)]
        PidTagYCoordinate = 0x3F06,

        /// <summary>
        /// 0x65E2 is in the run from 0x65E0 to 0x65E3. PidTagChangeNumber below uses a ptag PR
        /// string and T PT.PT_I8 at 0x67A4.
        /// </summary>
        [PidDsc(PR = "PR_CHANGE_KEY", T = PT.PT_BINARY)]
        PidTagChangeKey = 0x65E2,

        [PidDsc(PR = "ptagCn", T = PT.PT_I8)]
        PidTagChangeNumber = 0x67A4,

        /// <summary>
        /// Hidden 0x10F4, system 0x10F5 and read-only 0x10F6 follow the URL component name at
        /// 0x10F3; PidTagImapCachedMsgsize sits at 0x10F0.
        /// </summary>
        [PidDsc(PR = "PR_ATTR_HIDDEN", T = PT.PT_BOOLEAN)]
        PidTagAttributeHidden = 0x10F4,

        [PidDsc(PR = "PR_ATTR_READONLY", T = PT.PT_BOOLEAN)]
        PidTagAttributeReadOnly = 0x10F6,

        [PidDsc(PR = "PR_ATTR_SYSTEM", T = PT.PT_BOOLEAN)]
        PidTagAttributeSystem = 0x10F5,

        /// <summary>
        /// Wlink members use 0x6842, 0x6847, 0x6849 to 0x6854, and 0x6890 to 0x6892. Apart from
        /// 0x684A and 0x684C to 0x684E, every value they use up to 0x6854 is also held by a
        /// schedule info, search folder or free/busy member.
        /// </summary>
        [PidDsc(PR = "PR_WLINK_ABEID", T = PT.PT_BINARY)]
        PidTagWlinkAddressBookEID = 0x6854,

        [PidDsc(PR = "PR_WLINK_AB_EXSTOREEID", T = PT.PT_BINARY)]
        PidTagWlinkAddressBookStoreEID = 0x6891,

        [PidDsc(PR = "PR_WLINK_CALENDAR_COLOR", T = PT.PT_LONG)]
        PidTagWlinkCalendarColor = 0x6853,

        /// <summary>
        /// 0x6890, 0x6891 and 0x6892 are the only 0x68xx values above 0x686F.
        /// </summary>
        [PidDsc(PR = "PR_WLINK_CLIENTID", T = PT.PT_CLSID)]
        PidTagWlinkClientID = 0x6890,

        [PidDsc(PR = "PR_WLINK_ENTRYID  ", T = PT.PT_BINARY)]
        PidTagWlinkEntryId = 0x684C,

        [PidDsc(PR = "PR_WLINK_FLAGS", T = PT.PT_LONG)]
        PidTagWlinkFlags = 0x684A,

        /// <summary>
        /// 0x684F is also PidTagScheduleInfoMonthsMerged, which has T PT.PT_MV_LONG; this member
        /// has PT.PT_BINARY.
        /// </summary>
        [PidDsc(PR = "PR_WLINK_FOLDER_TYPE", T = PT.PT_BINARY)]
        PidTagWlinkFolderType = 0x684F,

        [PidDsc(PR = "PR_WLINK_GROUP_CLSID", T = PT.PT_BINARY)]
        PidTagWlinkGroupClsid = 0x6850,

        /// <summary>
        /// Third name for 0x6842.
        /// </summary>
        [PidDsc(PR = "PR_WlinkGroupHeaderID", T = PT.PT_CLSID)]
        PidTagWlinkGroupHeaderID = 0x6842,

        [PidDsc(PR = "PR_WLINK_GROUP_NAME", T = PT.PT_STRING8)]
        PidTagWlinkGroupName = 0x6851,

        [PidDsc(PR = "PR_WLINK_ORDINAL", T = PT.PT_BINARY)]
        PidTagWlinkOrdinal = 0x684B,

        [PidDsc(PR = "PR_WLINK_RECKEY ", T = PT.PT_BINARY)]
        PidTagWlinkRecordKey = 0x684D,

        [PidDsc(PR = "PR_WLINK_RO_GROUP_TYPE", T = PT.PT_LONG)]
        PidTagWlinkROGroupType = 0x6892,

        /// <summary>
        /// Third name for 0x6847; all three members with this value have T PT.PT_LONG.
        /// </summary>
        [PidDsc(PR = "PR_WlinkSaveStamp", T = PT.PT_LONG)]
        PidTagWlinkSaveStamp = 0x6847,

        [PidDsc(PR = "PR_WLINK_SECTION", T = PT.PT_LONG)]
        PidTagWlinkSection = 0x6852,

        [PidDsc(PR = "PR_WLINK_STORE_ENTRYID", T = PT.PT_BINARY)]
        PidTagWlinkStoreEntryId = 0x684E,

        [PidDsc(PR = "PR_WLINK_TYPE", T = PT.PT_LONG)]
        PidTagWlinkType = 0x6849,

        [PidDsc(PR = "ptagReceivedByFlags", T = PT.PT_LONG)]
        PidTagReceivedByFlags = 0x401B,


        [PidDsc(PR = "ptagSenderFlag", T = PT.PT_LONG)]
        PidTagSenderFlags = 0x4019,

        /// <summary>
        /// The only member with T PT.PT_UNICODE.
        /// </summary>
        [PidDsc(PR = "ptagSessionInitiationProtocolUri", T = PT.PT_UNICODE)]
        PidTagSessionInitiationProtocolUri = 0x5FE5,

        [PidDsc(PR = "ptagRecipientOrder", T = PT.PT_LONG)]
        PidTagRecipientOrder = 0x5FDF,

        [PidDsc(PR = "PR_NAME_PREFIX", T = PT.PT_STRING8)]
        PidTagNamePrefix = 0x4023,

        [PidDsc(PR = "PR_REM_OFFLINE_ENTRYID", T = PT.PT_BINARY)]
        PidTagRemOfflineEntryId = 0x36D6,

        /// <summary>
        /// ptagFolderXViewinfo_E, ptagFolderXViewInfo, ptagFolderViewList, ptagFolderSaveAsCapone,
        /// ptagDesignInProgress, ptagFlagSecureOrigination and ptagNTSDModificationTime start with
        /// ptag, not PidTag, so a PidTag prefix filter over Enum.GetNames skips them.
        /// </summary>
        [PidDsc(PR = "PR_FOLDER_XVIEWINFO_E", T = PT.PT_BINARY)]
        ptagFolderXViewinfo_E = 0x36E0,

        /// <summary>
        /// Enum names are case-sensitive. Enum.Parse without ignoreCase must match
        /// ptagFolderXViewInfo and ptagFolderXViewinfo_E letter for letter; the two are 0x36EA and
        /// 0x36E0.
        /// </summary>
        [PidDsc(PR = "PR_FOLDER_XVIEWINFO", T = PT.PT_BINARY)]
        ptagFolderXViewInfo = 0x36EA,

        [PidDsc(PR = "PR_FOLDER_VIEWLIST", T = PT.PT_BINARY)]
        ptagFolderViewList = 0x36EB,

        [PidDsc(PR = "PR_FOLDER_SAVEASCAPONE", T = PT.PT_BOOLEAN)]
        ptagFolderSaveAsCapone = 0x36E9,

        /// <summary>
        /// 0x361C lies above PidTagAssociatedContentCount at 0x3617 and is the highest 0x36xx value
        /// below 0x36D0.
        /// </summary>
        [PidDsc(PR = "PR_PACKED_NAME_PROPS", T = PT.PT_BINARY)]
        PidTagPackedNameProperties = 0x361C,

        [PidDsc(PR = "PR_DESIGN_IN_PROGRESS", T = PT.PT_BOOLEAN)]
        ptagDesignInProgress = 0x3FE4,

        [PidDsc(PR = "PR_SECURE_ORIGINATION", T = PT.PT_BOOLEAN)]
        ptagFlagSecureOrigination = 0x3FE5,

        /// <summary>
        /// 0x6638 sits next to PidTagRights at 0x6639 and PidTagHasRules at 0x663A.
        /// </summary>
        [PidDsc(PR = "PR_FOLDER_CHILD_COUNT", T = PT.PT_LONG)]
        PidTagFolderChildCount = 0x6638,

        // https://msdn.microsoft.com/en-us/library/ee202885(v=exchg.80).aspx
        [PidDsc(PR = "PR_NTSD_MODIFICATION_TIME", T = PT.PT_SYSTIME)]
        ptagNTSDModificationTime = 0x3FD6,

        /// <summary>
        /// 0x36DE is followed by PidTagFolderWebViewInfo at 0x36DF and ptagFolderXViewinfo_E at
        /// 0x36E0.
        /// </summary>
        [PidDsc(PR = "PR_NET_FOLDER_FLAGS", T = PT.PT_LONG)]
        PidTagNETFolderFlags = 0x36DE,

        /// <summary>
        /// The view members use 0x6833 to 0x6837, 0x683A, 0x683E and 0x683F. 0x6834 and 0x683A are
        /// also search folder members.
        /// </summary>
        [PidDsc(PR = "PR_VIEW_CLSID", T = PT.PT_CLSID)]
        PidTagViewCLSID = 0x6833,

        [PidDsc(PR = "PR_VIEW_STYLE", T = PT.PT_LONG)]
        PidTagViewSTYLE = 0x6834,

        [PidDsc(PR = "PR_VIEW_STATE", T = PT.PT_BINARY)]
        PidTagViewState = 0x6835,

        [PidDsc(PR = "PR_VIEW_FOLDERTYPE", T = PT.PT_CLSID)]
        PidTagViewFolderType = 0x6836,

        [PidDsc(PR = "PR_VIEW_FOLDERID", T = PT.PT_BINARY)]
        PidTagViewFolderId = 0x6837,

        [PidDsc(PR = "PR_VIEW_MAJORVERSION", T = PT.PT_LONG)]
        PidTagViewMajorVersion = 0x683A,

        [PidDsc(PR = "PR_VIEW_FOLDERTYPE_KEY", T = PT.PT_BINARY)]
        PidTagViewFolderTypeKey = 0x683E,

        [PidDsc(PR = "PR_VIEW_VIEWTYPE_KEY", T = PT.PT_BINARY)]
        PidTagViewTypeKey = 0x683F,
    
        // Short names (PR_ names) other parts use; aliases of the members above.
        ADDRTYPE_W = PidTagAddressType, ATTACHMENT_CONTACTPHOTO = PidTagAttachmentContactPhoto, ATTACHMENT_FLAGS = PidTagAttachmentFlags, ATTACHMENT_HIDDEN = PidTagAttachmentHidden,
        /// <summary>
        /// The aliases carry no PidDsc attribute, so the field found for a name such as
        /// ATTACH_METHOD has no PR, T or Text. That data is reachable only through the PidTag
        /// member's field of the same value, and the value alone does not say which member that is.
        /// </summary>
        ATTACH_CONTENT_ID = PidTagAttachContentId, ATTACH_EXTENSION = PidTagAttachExtension, ATTACH_FILENAME = PidTagAttachFilename, ATTACH_FLAGS = PidTagAttachFlags,
        ATTACH_LONG_FILENAME = PidTagAttachLongFilename, ATTACH_METHOD = PidTagAttachMethod, ATTACH_MIME_TAG = PidTagAttachMimeTag, ATTACH_NUM = PidTagAttachNumber,
        /// <summary>
        /// Each alias is a constant expression over an earlier member, so changing a PidTag
        /// member's number moves its aliases with it.
        /// </summary>
        ATTACH_SIZE = PidTagAttachSize, BUSINESS_TELEPHONE_NUMBER = PidTagBusinessTelephoneNumber, COMMENT = PidTagComment, COMPANY_NAME = PidTagCompanyName,
        CONTAINER_CLASS = PidTagContainerClass, CONTENT_COUNT = PidTagContentCount, CONTENT_UNREAD = PidTagContentUnreadCount, CONVERSATION_INDEX = PidTagConversationIndex,
        /// <summary>
        /// DISPLAY_NAME_W, like ADDRTYPE_W, SMTP_ADDRESS_W, SENDER_ADDRTYPE_W and SUBJECT_W, ends
        /// in _W, but each simply equals the PidTag member it names. The suffix changes no number.
        /// </summary>
        DISPLAY_NAME_W = PidTagDisplayName, EMAIL_ADDRESS = PidTagEmailAddress, ENTRYID = PidTagEntryId, FLAG_COMPLETE_TIME = PidTagFlagCompleteTime,
        FLAG_STATUS = PidTagFlagStatus, FOLDER_TYPE = PidTagFolderType, ICON_INDEX = PidTagIconIndex, INTERNET_MESSAGE_ID = PidTagInternetMessageId,
        INTERNET_REFERENCES = PidTagInternetReferences, MESSAGE_CLASS = PidTagMessageClass, MESSAGE_DELIVERY_TIME = PidTagMessageDeliveryTime, MOBILE_TELEPHONE_NUMBER = PidTagMobileTelephoneNumber,
        /// <summary>
        /// The PIDTAG_-prefixed aliases, starting here with conversation topic, equal their PidTag
        /// members. Among them, PIDTAG_MESSAGE_SIZE is 0x0E08, a value PidTagMessageSizeExtended
        /// also holds.
        /// </summary>
        OBJECT_TYPE = PidTagObjectType, ORIG_MESSAGE_CLASS = PidTagOriginalMessageClass, PARENT_ENTRYID = PidTagParentEntryId, PIDTAG_CONVERSATION_TOPIC = PidTagConversationTopic,
        PIDTAG_HASATTACH = PidTagHasAttachments, PIDTAG_IMPORTANCE = PidTagImportance, PIDTAG_MESSAGE_SIZE = PidTagMessageSize, PIDTAG_NORMALIZED_SUBJECT = PidTagNormalizedSubject,
        /// <summary>
        /// PR_ATTACHMENT_HIDDEN and ATTACHMENT_HIDDEN both equal 0x7FFE, giving that value three
        /// names. PR_ATTACH_DATA_BIN here and PR_ATTACH_DATA_OBJ on the next line are both 0x3701.
        /// </summary>
        PIDTAG_SENSITIVITY = PidTagSensitivity, PRIORITY = PidTagPriority, PR_ATTACHMENT_HIDDEN = PidTagAttachmentHidden, PR_ATTACH_DATA_BIN = PidTagAttachDataBinary,
        PR_ATTACH_DATA_OBJ = PidTagAttachDataObject, PR_ATTACH_METHOD = PidTagAttachMethod, PR_BODY = PidTagBody, PR_DELETE_AFTER_SUBMIT = PidTagDeleteAfterSubmit,
        /// <summary>
        /// PR_ENTRYID repeats ENTRYID. PR_HTML equals PidTagHtml and therefore PidTagBodyHtml at
        /// 0x1013.
        /// </summary>
        PR_ENTRYID = PidTagEntryId, PR_HTML = PidTagHtml, PR_ICON_INDEX = PidTagIconIndex, PR_INTERNET_CPID = PidTagInternetCodepage,
        /// <summary>
        /// The four PR_IPM_ aliases equal 0x36D7, 0x35E2, 0x35E4 and 0x36D4.
        /// </summary>
        PR_IPM_DRAFTS_ENTRYID = PidTagIpmDraftsEntryId, PR_IPM_OUTBOX_ENTRYID = PidTagIpmOutboxEntryId, PR_IPM_SENTMAIL_ENTRYID = PidTagIpmSentMailEntryId, PR_IPM_TASK_ENTRYID = PidTagIpmTaskEntryId,
        PR_MESSAGE_CODEPAGE = PidTagMessageCodepage, PR_MESSAGE_LOCALE_ID = PidTagMessageLocaleId, PR_ORDINAL_MOST = PidTagOrdinalMost, PR_RENDERING_POSITION = PidTagRenderingPosition,
        /// <summary>
        /// PR_SUBJECT here and SUBJECT_W further down both equal PidTagSubject at 0x0037.
        /// </summary>
        PR_RTF_IN_SYNC = PidTagRtfInSync, PR_SENTMAIL_ENTRYID = PidTagSentMailEntryId, PR_SUBJECT = PidTagSubject, RECORD_KEY = PidTagRecordKey,
        SEARCH_KEY = PidTagSearchKey, SENDER_ADDRTYPE_W = PidTagSenderAddressType, SENDER_EMAIL_ADDRESS = PidTagSenderEmailAddress, SENDER_ENTRYID = PidTagSenderEntryId,
        SENDER_NAME = PidTagSenderName, SMTP_ADDRESS_W = PidTagSmtpAddress, STORE_ENTRYID = PidTagStoreEntryId, SUBFOLDERS = PidTagSubfolders,
        SUBJECT_W = PidTagSubject, TITLE = PidTagTitle,
        /// <summary>
        /// PR_MESSAGE_CLASS_A equals MESSAGE_CLASS and PidTagMessageClass at 0x001A. A trailing
        /// comma after the last member is allowed in a C# enum.
        /// </summary>
        PR_MESSAGE_CLASS_A = PidTagMessageClass, PR_MESSAGE_EDITOR_FORMAT = PidTagMessageEditorFormat,
    }

}
