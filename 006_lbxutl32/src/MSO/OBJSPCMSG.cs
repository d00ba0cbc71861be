/*
 * Static tables listing which MAPI properties the program reads or resolves for messages,
 * attachments, recipients and folders. Named properties are described by parallel arrays that line
 * up by index. LIDS holds each numeric id or string name, LIDCLSID holds the property-set bytes
 * for that entry, and LIDT holds its type. For messages, DEFVALUE adds a fallback value. The IIDS
 * and IIDO arrays are plain tag lists, each tag built by PSETID.PROP_TAG from a type and a tag id.
 * Static fields are set once, at type initialization, in the order they are written.
 */
using System;
using veltatra.MAPI;

namespace lbxutl32.MSO
{
    public static class PRPSPCMSG
    {
        #region Null Defaults
        /// <summary>
        /// Static fields initialize top to bottom, so these defaults, the property-set bytes and
        /// the name strings must stay above the arrays that use them. If one were moved below, the
        /// arrays would capture null instead.
        /// </summary>
        public static readonly string NULLZ = string.Empty;
        /// <summary>
        /// DateTime.Now is read only once, when the class initializes. Every SYSTIME default
        /// therefore shares that one local time, not a fixed sentinel.
        /// </summary>
        public static readonly DateTime NULLD = DateTime.Now;
        /// <summary>
        /// Sixteen bytes from a fresh random Guid, made once per process. All BINARY defaults share
        /// this same array instance.
        /// </summary>
        public static readonly byte[] NULLBT = Guid.NewGuid().ToByteArray();
        /// <summary>
        /// One shared one-element array used as the MV_UNICODE default. Readonly guards only the
        /// reference, so callers must not write into its element, or every later default changes.
        /// </summary>
        public static readonly string[] NULLZVA = new string[] { NULLZ };
        #endregion Null Defaults

        #region Property Set Ids
        /// <summary>
        /// Guid.ToByteArray gives the 16 bytes in .NET order, with the first three fields
        /// little-endian. The arrays in LIDCLSID are these same instances, so entries for one set
        /// are equal even by reference.
        /// </summary>
        public static readonly byte[] LPSETID_Appointment = PSETID._PSETID_Appointment.ToByteArray();
        public static readonly byte[] LPSETID_Task = PSETID._PSETID_Task.ToByteArray();
        public static readonly byte[] LPSETID_Common = PSETID._PSETID_Common.ToByteArray();
        public static readonly byte[] LPSETID_Address = PSETID._PSETID_Address.ToByteArray();
        public static readonly byte[] LPSETID_Meeting = PSETID._PSETID_Meeting.ToByteArray();
        public static readonly byte[] LPS_PUBLIC_STRINGS = PSETID._PS_PUBLIC_STRINGS.ToByteArray();
        #endregion Property Set Ids

        #region Named Titles
        /// <summary>
        /// These strings are entries in LIDS and in the attachment table. They are paired with
        /// LPS_PUBLIC_STRINGS, so they are names, not numeric ids.
        /// </summary>
        public static readonly string PidNameUUID = "piidUUID";
        public static readonly string PidNameKeywords = "Keywords";
        public static readonly string PidNameIdWorks = "CREDEMPMVTSTRZW";
        public static readonly string PidNameJunkMailStamp = "http://schemas.microsoft.com/exchange/junkemailmovestamp";
        #endregion Named Titles

        #region Properties Details
        /// <summary>
        /// Each element is either a boxed int id or a string name, so a reader must test the
        /// element's type. All four tables hold 37 entries. For example, index 32 is
        /// PidNameKeywords in LPS_PUBLIC_STRINGS, with type MV_UNICODE and default NULLZVA. Adding
        /// a property means appending to all four at the same position.
        /// </summary>
        public static readonly object[] LIDS = new object[] {
            0x8516,//CommonStart
            0x8517,//CommonEnd
            0x8217,//AppointmentStateFlags
            0x8215,//AppointmentSubType
            0x8208,//Location
            0x8205,//BusyStatus
            0x8224,
            0x8105,//TaskDueDate
            0x8104,//TaskStartDate
            0x810f,//TaskDateCompleted
            0x811c,
            0x8101,//TaskStatus
            0x8102,//PercentComplete
            0x811f,//TaskOwner
            0x8113,
            0x8518,
            0x8503,//ReminderSet
            0x8502,//ReminderTime
            0x8506,//Private
            0x8560,//ReminderSignalTime
            0x8519,
            0x859c,
            0x8083,//Email1EmailAddress
            0x8082,//Email1AddressType
            0x8093,//Email2EmailAddress
            0x8092,//Email2AddressType
            0x80a3,//Email3EmailAddress
            0x80a2,//Email3AddressType
            0x8062,//InstantMessagingAddress
            0x802b,//Html
            0x0003,//GlobalObjectId
            0x8530,//FlagRequest
            PidNameKeywords,
            PidNameJunkMailStamp,
            PidNameUUID,
            PidNameIdWorks,
            0x8005,//FileUnder
        };
        /// <summary>
        /// Names the property set for the LIDS entry at the same index. Examples: index 0 is
        /// LPSETID_Common for 0x8516, and index 30 is LPSETID_Meeting for 0x0003.
        /// </summary>
        public static readonly object[] LIDCLSID = new object[]
        {
            LPSETID_Common,
            LPSETID_Common,
            LPSETID_Appointment,
            LPSETID_Appointment,
            LPSETID_Appointment,
            LPSETID_Appointment,
            LPSETID_Appointment,
            LPSETID_Task,
            LPSETID_Task,
            LPSETID_Task,
            LPSETID_Task,
            LPSETID_Task,
            LPSETID_Task,
            LPSETID_Task,
            LPSETID_Task,
            LPSETID_Common,
            LPSETID_Common,
            LPSETID_Common,
            LPSETID_Common,
            LPSETID_Common,
            LPSETID_Common,
            LPSETID_Common,
            LPSETID_Address,
            LPSETID_Address,
            LPSETID_Address,
            LPSETID_Address,
            LPSETID_Address,
            LPSETID_Address,
            LPSETID_Address,
            LPSETID_Address,
            LPSETID_Meeting,
            LPSETID_Common,
            LPS_PUBLIC_STRINGS,
            LPS_PUBLIC_STRINGS,
            LPS_PUBLIC_STRINGS,
            LPS_PUBLIC_STRINGS,
            LPSETID_Address,
        };
        /// <summary>
        /// Gives the type for each LIDS entry by index, laid out as rows of 11, 11, 10 and 5. For
        /// example, index 12 is DOUBLE for 0x8102, and index 35 is MV_UNICODE for PidNameIdWorks.
        /// </summary>
        public static readonly PT[] LIDT = new PT[] {
            PT.SYSTIME, PT.SYSTIME, PT.I4, PT.BOOLEAN, PT.UNICODE, PT.I4, PT.I4, PT.SYSTIME, PT.SYSTIME, PT.SYSTIME, PT.SYSTIME,
            PT.I4, PT.DOUBLE, PT.UNICODE, PT.I4, PT.I4, PT.BOOLEAN, PT.SYSTIME, PT.BOOLEAN, PT.SYSTIME, PT.BINARY, PT.BINARY,
            PT.UNICODE, PT.UNICODE, PT.UNICODE, PT.UNICODE, PT.UNICODE, PT.UNICODE, PT.UNICODE, PT.UNICODE, PT.BINARY, PT.UNICODE,
            PT.MV_UNICODE, PT.UNICODE, PT.UNICODE, PT.MV_UNICODE, PT.UNICODE};
        /// <summary>
        /// Parallel to LIDS by index; each default's boxed type should match the LIDT entry, e.g.
        /// SYSTIME gets NULLD, MV_UNICODE gets NULLZVA. Index 12 is PT.DOUBLE and the default is
        /// 0d, which boxes as a double.
        /// </summary>
        public static readonly object[] DEFVALUE = new object[] {
            NULLD, NULLD,  0,   false, NULLZ,  0,  0,    NULLD, NULLD,  NULLD, NULLD,  0,     0d,
            NULLZ, 0,      0,   false, NULLD,  false,    NULLD,  NULLBT, NULLBT,   NULLZ,   NULLZ,   NULLZ, NULLZ, NULLZ, NULLZ, NULLZ, NULLZ,
            NULLBT, NULLZ, NULLZVA, NULLZ, NULLZ,   NULLZVA, NULLZ};
        #endregion

        #region Property for getting
        /// <summary>
        /// Eight tags covering object type, attachment number, the entry ids, record key, display
        /// name and search key. A reader that takes values by position depends on this order.
        /// </summary>
        public static readonly uint[] IIDO = new uint[] { PSETID.PROP_TAG(PT.I4, PIDTAG.OBJECT_TYPE), PSETID.PROP_TAG(PT.I4, PIDTAG.ATTACH_NUM), PSETID.PROP_TAG(PT.BINARY, PIDTAG.STORE_ENTRYID), PSETID.PROP_TAG(PT.BINARY, PIDTAG.PARENT_ENTRYID), PSETID.PROP_TAG(PT.BINARY, PIDTAG.ENTRYID), PSETID.PROP_TAG(PT.BINARY, PIDTAG.RECORD_KEY), PSETID.PROP_TAG(PT.UNICODE, PIDTAG.DISPLAY_NAME_W), PSETID.PROP_TAG(PT.BINARY, PIDTAG.SEARCH_KEY) };
        /// <summary>
        /// Thirty-three message tags, most text requested as UNICODE. ORIG_MESSAGE_CLASS is
        /// requested as STRING8, so its value comes back in the 8-bit string form. A reader that
        /// takes results by index would shift if an entry were inserted rather than appended.
        /// </summary>
        public static readonly uint[] IIDS = new uint[] { PSETID.PROP_TAG(PT.BINARY,PIDTAG.STORE_ENTRYID), PSETID.PROP_TAG(PT.BINARY,PIDTAG.PARENT_ENTRYID), PSETID.PROP_TAG(PT.BINARY,PIDTAG.ENTRYID), PSETID.PROP_TAG(PT.BINARY,PIDTAG.RECORD_KEY), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.SUBJECT_W), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.PIDTAG_NORMALIZED_SUBJECT), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.MESSAGE_CLASS), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.PIDTAG_CONVERSATION_TOPIC), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.COMPANY_NAME), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.TITLE), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.INTERNET_MESSAGE_ID), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.INTERNET_REFERENCES), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.MOBILE_TELEPHONE_NUMBER), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.BUSINESS_TELEPHONE_NUMBER), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.COMMENT), PSETID.PROP_TAG(PT.I4,PIDTAG.OBJECT_TYPE), PSETID.PROP_TAG(PT.I4,PIDTAG.PRIORITY), PSETID.PROP_TAG(PT.I4,PIDTAG.PIDTAG_IMPORTANCE), PSETID.PROP_TAG(PT.I4,PIDTAG.PIDTAG_SENSITIVITY), PSETID.PROP_TAG(PT.I4,PIDTAG.PIDTAG_MESSAGE_SIZE), PSETID.PROP_TAG(PT.I4,PIDTAG.ICON_INDEX), PSETID.PROP_TAG(PT.I4,PIDTAG.PR_INTERNET_CPID), PSETID.PROP_TAG(PT.I4,PIDTAG.FLAG_STATUS), PSETID.PROP_TAG(PT.SYSTIME,PIDTAG.FLAG_COMPLETE_TIME), PSETID.PROP_TAG(PT.BOOLEAN,PIDTAG.PIDTAG_HASATTACH), PSETID.PROP_TAG(PT.SYSTIME,PIDTAG.MESSAGE_DELIVERY_TIME), PSETID.PROP_TAG(PT.BINARY,PIDTAG.CONVERSATION_INDEX), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.SENDER_NAME), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.SENDER_EMAIL_ADDRESS), PSETID.PROP_TAG(PT.UNICODE,PIDTAG.SENDER_ADDRTYPE_W), PSETID.PROP_TAG(PT.BINARY,PIDTAG.SENDER_ENTRYID), PSETID.PROP_TAG(PT.STRING8,PIDTAG.ORIG_MESSAGE_CLASS), PSETID.PROP_TAG(PT.BINARY,PIDTAG.SEARCH_KEY) };
        #endregion Property for getting
    }//PRPSPCMSG

    /// <summary>
    /// The same parallel-table layout as for messages, but for attachments and with no DEFVALUE
    /// array. A missing attachment value has no fallback from this class.
    /// </summary>
    internal static class PRPSPCATT
    {
        #region Properties Details
        /// <summary>
        /// Two named properties, reusing the message name strings. Their types match the message
        /// table: PidNameUUID is UNICODE and PidNameIdWorks is MV_UNICODE, as at indexes 34 and 35
        /// there.
        /// </summary>
        public static readonly object[] LIDS = new object[] {PRPSPCMSG.PidNameUUID,PRPSPCMSG.PidNameIdWorks };
        public static readonly object[] LIDCLSID = new object[] { PRPSPCMSG.LPS_PUBLIC_STRINGS,PRPSPCMSG.LPS_PUBLIC_STRINGS };
        public static readonly PT[] LIDT = new PT[] { PT.UNICODE, PT.MV_UNICODE };
        #endregion Properties Details

        #region Property for getting
        /// <summary>
        /// Fifteen attachment tags: store id, record key, file names, MIME and content id, numeric
        /// method, number, size, type and flags, and two BOOLEAN flags.
        /// </summary>
        public static readonly uint[] IIDS =
            new uint[] { PSETID.PROP_TAG(PT.BINARY, PIDTAG.STORE_ENTRYID),
                                    PSETID.PROP_TAG(PT.BINARY, PIDTAG.RECORD_KEY),
                                    PSETID.PROP_TAG(PT.UNICODE, PIDTAG.ATTACH_FILENAME),
                                    PSETID.PROP_TAG(PT.UNICODE, PIDTAG.ATTACH_LONG_FILENAME),
                                    PSETID.PROP_TAG(PT.UNICODE, PIDTAG.ATTACH_EXTENSION),
                                    PSETID.PROP_TAG(PT.UNICODE, PIDTAG.ATTACH_MIME_TAG),
                                    PSETID.PROP_TAG(PT.UNICODE, PIDTAG.ATTACH_CONTENT_ID),
                                    PSETID.PROP_TAG(PT.I4, PIDTAG.ATTACH_METHOD),
                                    PSETID.PROP_TAG(PT.I4, PIDTAG.ATTACH_NUM),
                                    PSETID.PROP_TAG(PT.I4, PIDTAG.ATTACH_SIZE),
                                    PSETID.PROP_TAG(PT.I4, PIDTAG.OBJECT_TYPE),
                                    PSETID.PROP_TAG(PT.I4, PIDTAG.ATTACH_FLAGS),
                                    PSETID.PROP_TAG(PT.I4, PIDTAG.ATTACHMENT_FLAGS),
                                    PSETID.PROP_TAG(PT.BOOLEAN, PIDTAG.ATTACHMENT_HIDDEN),
                                    PSETID.PROP_TAG(PT.BOOLEAN, PIDTAG.ATTACHMENT_CONTACTPHOTO) };
        #endregion Property for getting
    }

    internal static class PRPSPCRCP
    {
        #region Property for getting
        /// <summary>
        /// Four recipient tags. ADDRTYPE_W is paired with STRING8 here, while the other three use
        /// UNICODE.
        /// </summary>
        public static readonly uint[] IIDS =
            new uint[] { PSETID.PROP_TAG(PT.UNICODE, PIDTAG.DISPLAY_NAME_W),
                                   PSETID.PROP_TAG(PT.UNICODE, PIDTAG.EMAIL_ADDRESS),
                                   PSETID.PROP_TAG(PT.UNICODE, PIDTAG.SMTP_ADDRESS_W),
                                   PSETID.PROP_TAG(PT.STRING8, PIDTAG.ADDRTYPE_W)
            };
        #endregion Property for getting
    }

    internal static class PRPSPCNT
    {
        #region Property for getting
        /// <summary>
        /// Twelve folder tags: the entry ids, names and class, counts, folder and object type, the
        /// subfolders flag and search key.
        /// </summary>
        public static readonly uint[] IIDS =
            new uint[] { PSETID.PROP_TAG(PT.BINARY, PIDTAG.ENTRYID),
                                    PSETID.PROP_TAG(PT.BINARY, PIDTAG.PARENT_ENTRYID),
                                    PSETID.PROP_TAG(PT.BINARY, PIDTAG.STORE_ENTRYID),
                                    PSETID.PROP_TAG(PT.BINARY, PIDTAG.RECORD_KEY),
                                    PSETID.PROP_TAG(PT.UNICODE, PIDTAG.DISPLAY_NAME_W),
                                    PSETID.PROP_TAG(PT.UNICODE, PIDTAG.CONTAINER_CLASS),
                                    PSETID.PROP_TAG(PT.I4, PIDTAG.CONTENT_COUNT),
                                    PSETID.PROP_TAG(PT.I4, PIDTAG.CONTENT_UNREAD),
                                    PSETID.PROP_TAG(PT.I4, PIDTAG.FOLDER_TYPE),
                                    PSETID.PROP_TAG(PT.I4, PIDTAG.OBJECT_TYPE),
                                    PSETID.PROP_TAG(PT.BOOLEAN, PIDTAG.SUBFOLDERS),
                                    PSETID.PROP_TAG(PT.BINARY, PIDTAG.SEARCH_KEY) };
        #endregion Property for getting

    }//PRPSPCNT

    internal static class PRPDCM
    {
        /// <summary>
        /// Parsed from its string once, at type initialization. The field is not readonly, so an
        /// assignment anywhere replaces it for every user.
        /// </summary>
        public static Guid FMTID_UDP = new Guid("D5CDD505-2E9C-101B-9397-08002B2CF9AE");
    }
}
