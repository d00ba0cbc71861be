using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using veltatra.MAPI;

/// <summary>
/// Main namespace for the veltatra library
/// </summary>
namespace veltatra
{
    /// <summary>
    /// Classes, enumerations, tables and structures that mirror various parts
    /// of the MAPI API and other things.
    /// </summary>
    namespace MAPI
    {
        /// <summary>
        /// Enumeration of importance levels
        /// </summary>
        [ComVisible(false)]
        public enum IMPORTANCE
        {
            /// <summary>
            /// Importance runs low, normal, high as 0, 1, 2, so a numeric comparison orders the
            /// levels correctly.
            /// </summary>
            IMPORTANCE_LOW = 0x00000000,
            IMPORTANCE_NORMAL,
            IMPORTANCE_HIGH
        }

        /// <summary>
        /// Enumeration of MAPI object types
        /// </summary>
        [ComVisible(false)]
        public enum MAPI_OBJTYPE
        {
            /// <summary>
            /// The values count up from 0 in declaration order, so inserting a member would shift
            /// every value after it.
            /// </summary>
            MAPI_UNKNOWN = 0x00000000,
            MAPI_STORE,
            MAPI_ADDRBOOK,
            MAPI_FOLDER,
            MAPI_ABCONT,
            MAPI_MESSAGE,
            MAPI_MAILUSER,
            MAPI_ATTACH,
            MAPI_DISTLIST,
            MAPI_PROFSECT,
            MAPI_STATUS,
            MAPI_SESSION,
            MAPI_FORMINFO
        }

        /// <summary>
        /// Enumeration of MAPI recipient types
        /// </summary>
        [ComVisible(false)]
        public enum MAPI_RECIPIENT_TYPE
        {
            /// <summary>
            /// MAPI_ORIG is 0 and TO, CC and BCC follow as 1 to 3, so a default value means the
            /// originator and not a To recipient.
            /// </summary>
            MAPI_ORIG=0,
            MAPI_TO,
            MAPI_CC,
            MAPI_BCC
        }

        /// <summary>
        /// Enumeration of MAPI save flags
        /// </summary>
        [ComVisible(false)]
        public enum MAPI_SAVE_FLAGS
        {
            KEEP_OPEN_READONLY = 0x00000001,
            KEEP_OPEN_READWRITE = 0x00000002,
            FORCE_SAVE = 0x00000004,
            MAPI_DEFERRED_ERRORS = 0x00000008,
            DEFERRED_ERRORS = MAPI_DEFERRED_ERRORS
        }

        /// <summary>
        /// Enumeration of MAPI search flags
        /// </summary>
        [ComVisible(false)]
        public enum MAPI_SEARCH_FLAG
        {
            /// <summary>
            /// Each search flag is a separate bit, so flags can be combined, though the stop and
            /// restart pair and the shallow and recursive pair name opposite choices.
            /// </summary>
            STOP_SEARCH = 0x000001,
            RESTART_SEARCH = 0x000002,
            RECURSIVE_SEARCH = 0x000004,
            SHALLOW_SEARCH = 0x000008,
            FOREGROUND_SEARCH = 0x000010,
            BACKGROUND_SEARCH = 0x000020
        }

        /// <summary>
        /// Enumeration giving the various types of Table events that can occur in a MAPI table
        /// </summary>
        [ComVisible(false)]
        public enum MAPI_fTableEventType
        {
            /// <summary>
            /// These values start at 1, unlike most of the enums here, so 0 is never a valid table
            /// event.
            /// </summary>
            TABLE_CHANGED = 1,
            TABLE_ERROR,
            TABLE_ROW_ADDED,
            TABLE_ROW_DELETED,
            TABLE_ROW_MODIFIED,
            TABLE_SORT_DONE,
            TABLE_RESTRICT_DONE,
            TABLE_SETCOL_DONE,
            TABLE_RELOAD
        }

        /// <summary>
        /// Enumeration of the types of folders known to MAPI
        /// </summary>
        [ComVisible(false)]
        public enum MAPI_FOLDER_TYPE
        {
            /// <summary>
            /// The folder types begin at 0 with FOLDER_ROOT, so a default-initialised value reads
            /// as a root folder.
            /// </summary>
            FOLDER_ROOT,
            FOLDER_GENERIC,
            FOLDER_SEARCH
        }

        /// <summary>
        /// Enumeration of access types for a MAPI folder
        /// </summary>
        [ComVisible(false)]
        public enum MAPI_ACCESS
        {
            /// <summary>
            /// MAPI_CREATE and MAPI_ACCESS_READ share the value 2, and MAPI_DEFERRED_ERRORS shares
            /// 8 with MAPI_ACCESS_CREATE_HIERARCHY. Enum.ToString and switch statements cannot tell
            /// these pairs apart, so test bits with the named member the call expects.
            /// </summary>
            MAPI_CREATE = 0x00000002,
            MAPI_ACCESS_MODIFY = 0X00000001,
            MAPI_ACCESS_READ = 0x00000002,
            MAPI_ACCESS_DELETE = 0x00000004,
            MAPI_ACCESS_CREATE_HIERARCHY = 0x00000008,
            MAPI_ACCESS_CREATE_CONTENTS = 0x00000010,
            MAPI_ACCESS_CREATE_ASSOCIATED = 0x00000020,
            /// <summary>
            /// This member is declared again in MAPI_SAVE_FLAGS with the same value 8. The two
            /// enums are separate types, so a cast is needed to move the flag between them.
            /// </summary>
            MAPI_DEFERRED_ERRORS = 0x00000008
        }

        /// <summary>
        /// Enumeration of MAPI events
        /// </summary>
        [ComVisible(false)]
        public enum MAPI_fnev : uint
        {
            fnevCriticalError       =0x00000001, // Not Used
            fnevNewMail             =0x00000002,
            fnevObjectCreated       =0x00000004,
            fnevObjectDeleted       =0x00000008,
            fnevObjectModified      =0x00000010,
            fnevObjectMoved         =0x00000020,
            fnevObjectCopied        =0x00000040,
            fnevSearchComplete      =0x00000080,
            fnevTableModified       =0x00000100,
            fnevStatusObjectModified=0x00000200,
            /// <summary>
            /// The enum is backed by uint because fnevExtended uses the top bit (0x80000000), which
            /// would overflow a signed int backing type. The values are single bits so that they
            /// can be ORed into one event mask.
            /// </summary>
            fnevReservedForMapi     =0x40000000,
            fnevExtended            =0x80000000
        }

        /// <summary>
        /// This is the definition of the IPropStorage interface that extends the regular IPropStorage interface
        /// so that I can get to all the guts that I need in order to process the data in a folder
        /// </summary>
        [ComVisible(false),
        ComImport(),
        Guid("00212C17-8B1E-4091-A259-CD6F6D1C8B62"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
        TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
        public interface IPropStorageEx
        {

            /// <summary>
            /// Property specifications and values travel as SAFEARRAYs of VARIANT, so the two
            /// arrays passed to WriteMultiple must line up index by index.
            /// </summary>
            uint ReadMultiple(
                    [In,MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_VARIANT)]
                    object[] rgpspec,     // PROPSPEC * rgpspec, array of property specifications to read
                    [Out,MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_VARIANT)]
                    out object[] ppVar); // PROPVARIANT * rgvar, place the retrieved propvariants 
                                             // in this array.
            uint WriteMultiple(
                    [In,MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_VARIANT)]
                    object[] rgpspec,     // PROPSPEC * rgpspec, array of property specifications to write
                    [In,MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_VARIANT)]
                    object[] pVar); // PROPVARIANT * rgvar, the propvariants to write
            /// <summary>
            /// DeleteMultiple has no PreserveSig either, so a failing delete raises a COMException
            /// rather than returning a code the caller can test.
            /// </summary>
            uint DeleteMultiple(
                    [In,MarshalAs(UnmanagedType.SafeArray,SafeArraySubType=VarEnum.VT_VARIANT)]
                    object[] rgpspec);     // PROPSPEC * rgpspec, array of property specifications to delete

            /// <summary>
            /// Only Commit carries PreserveSig in this interface, so its HRESULT comes back as the
            /// uint return value. ReadMultiple, WriteMultiple and DeleteMultiple lack it, so the
            /// runtime turns a failing HRESULT into an exception and the declared uint return
            /// stands for a trailing out parameter of the native method.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint Commit();
        }

        /// <summary>
        /// This is the definition of the IOlkAccountMgrEx interface that extends the regular IOlkAccountManager
        /// interface so I can gain access to it.
        /// </summary>

        [ComVisible(false),
        ComImport(),
        Guid("8A9FE0C1-D00B-4EC1-B11A-128859E7DB01"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
        TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
        public interface IOlkAccountMgrEx
        {
            /// <summary>
            /// All methods below carry PreserveSig, so the uint result is the raw HRESULT and no
            /// exception is thrown. Callers must check it themselves before they use the out value.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint EnumerateAccounts(
                [In,MarshalAs(UnmanagedType.Struct)]
                object vaCategory, // must supply
                [In, MarshalAs(UnmanagedType.Struct)] 
                object vaType, // specify either this or vaClass. the other must be variant empty
                [Out, MarshalAs(UnmanagedType.Interface)] 
                out IEnumVariant ppAccounts); // returns IEnumVARIANT on IOlkAccounts of our job
        }

        /// <summary>
        /// This is the definition of athe IRPCEvent interface that I need to gain access to so that I can
        /// handle RPC MAPI events.
        /// </summary>
        [ComVisible(false),
        ComImport(),
        Guid("00212C13-8B1E-4091-A259-CD6F6D1C8B62"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
        TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
        public interface IRPCEVENT
        {
            /// <summary>
            /// Each element of vaArgs is a VARIANT holding one argument of the remote-call event.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint Next(
                [In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)]
                object[] vaArgs); // VARIANT rgvar, variant array of ARGS types from RpcCallbackEvent enum
        }

        /// <summary>
        /// This is the definition of the inerface IOlkAccountEx so I can gain access to extended data
        /// that exists in an account.
        /// </summary>
        [ComVisible(false),
        ComImport(),
        Guid("8A9FE0C2-D00B-4EC1-B11A-128859E7DB01"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
        TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
        public interface IOlkAccountEx
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint GetAccountInfo(
                [Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] 
                out object[] ppInfo);

            /// <summary>
            /// ids are marshalled as a SAFEARRAY of VT_UI4 property tags. ppva comes back as
            /// VARIANTs, in the same order as ids.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint GetProps([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI4)] 
                uint[] ids, 
                [Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] 
                out object[] ppva);
        }

        /// <summary>
        /// A delegate definition for notifications so that messages can be handled at the Message object
        /// level
        /// </summary>
        /// <param name="pMdb">A reference to the MAPIObject.</param>
        /// <param name="e">The notification event taht occurred.</param>
        public delegate void LPObjectNotification(IMAPIOBJECT pMdb, OBJECT_NOTIFICATIONEX e);

        /// <summary>
        /// A delegate definition for notifications at a table after a folders contentstable has been requested
        /// </summary>
        /// <param name="pTbl"></param>
        /// <param name="row">The row </param>
        public delegate void LPTableNotification(IMAPITABLE pTbl, TABLE_NOTIFICATION row);

        /// <summary>
        /// Definition of a property set storage interface that can be initialized from a file or a stream
        /// and opens the property storage for a given format id.
        /// </summary>
        [ComVisible(false),
        ComImport,
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
        Guid("00212C16-8B1E-4091-A259-CD6F6D1C8B62"),
        TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
        public interface IPropSetStorageEx
        {
            /// <summary>
            /// fReadOnly is marshalled as VARIANT_BOOL, so true crosses the boundary as -1 and not
            /// 1.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint InitializeWithFile(
                [In, MarshalAs(UnmanagedType.VariantBool)]
                bool fReadOnly,
                [In, MarshalAs(UnmanagedType.BStr)]
                string zPath);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint InitializeWithStream(
                [In, MarshalAs(UnmanagedType.VariantBool)]
                bool fReadOnly,
                [In, MarshalAs(UnmanagedType.BStr)]
                string zFileName,
                [In, MarshalAs(UnmanagedType.Interface)]
                System.Runtime.InteropServices.ComTypes.IStream pStm);

            /// <summary>
            /// fmtiid travels as a byte SAFEARRAY and not as a Guid, so a caller must pass the
            /// format id's raw bytes, for example from Guid.ToByteArray.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint Open([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI1)]
                byte[] fmtiid,
                [MarshalAs(UnmanagedType.Interface)]
                out IPropStorageEx ppStg);

            /// <summary>
            /// HandsOff and Commit return their HRESULT directly. Commit should follow writes made
            /// through the IPropStorageEx that Open returned.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint HandsOff();

            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint Commit();
        }

        /// <summary>
        /// This is my definition of the IMAPITable interface as I need a part of it (IMAPITable.Advise) so that
        /// I can advise on a message table when I have requested one.  They don't define it properly in the
        /// Extended MAPI inteop assembly that I found.
        /// </summary>
        [ComVisible(false),
        ComImport(),
        Guid("00212C14-8B1E-4091-A259-CD6F6D1C8B62"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown),
        TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
        public interface IMAPITABLE
        {
            /// <summary>
            /// tags is a SAFEARRAY of VT_UI4 property tags. It sets which columns QueryRows returns
            /// for each row.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint SetColumns([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI4)] uint[] tags, [In, MarshalAs(UnmanagedType.I4)]int flgs = 0);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint QueryColumns([In,MarshalAs(UnmanagedType.I4)]int flgs, [MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_UI4)] out uint[] tags);

            /// <summary>
            /// The count comes back inside a VARIANT, so unbox it by checking its runtime type
            /// first.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint GetRowCount([MarshalAs(UnmanagedType.Struct)]out object cnt);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint SeekRow([In, MarshalAs(UnmanagedType.I4)]int bkOrigin, [In, MarshalAs(UnmanagedType.I4)]int lRowCount, [MarshalAs(UnmanagedType.Struct)]out object cnt);

            /// <summary>
            /// Each element of ppRows is a VARIANT for one row, laid out in the columns last given
            /// to SetColumns.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint QueryRows([In, MarshalAs(UnmanagedType.I4)] int lRowCount, int ulFlags, [Out, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] out object[] ppRows);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint FindRow([In, MarshalAs(UnmanagedType.Struct)]object obj);

            /// <summary>
            /// obj is a restriction VARIANT, such as one produced by IResEx.Create and then filled
            /// in through the restriction interfaces below.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint Restrict([In, MarshalAs(UnmanagedType.Struct)]object obj);

            /// <summary>
            /// ulMask is a set of MAPI_fnev bits. The returned ulConnection identifies this advise
            /// registration.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint Advise([In, MarshalAs(UnmanagedType.U4)] uint ulMask, [Out, MarshalAs(UnmanagedType.I4)]out int ulConnection);
        }

        /// <summary>
        /// The following restriction interfaces provide the restriction blocks for a given restriction table 
        /// in lieu of macros from the comdef.h header.
        /// </summary>

        #region Restriction interfaces

        [ComImport()]
        [ComVisible(false)]
        [Guid("66E86D20-5281-47EE-9655-DB34245F1967")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
        public interface IResEx
        {
            /// <summary>
            /// Create returns a restriction of kind rt wrapped in a VARIANT. Cast it to the
            /// matching interface, such as ISContentResEx or ISPropResEx, to set its fields.
            /// </summary>
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint Create([In, MarshalAs(UnmanagedType.U4)]RTEX rt,
                                [MarshalAs(UnmanagedType.Struct)] out object va);
        }

        /// <summary>
        /// A content restriction is filled in by setting the fuzzy level, the property tag and the
        /// value to compare against.
        /// </summary>
        [ComImport()]
        [ComVisible(false)]
        [Guid("66E86D23-5281-47EE-9655-DB34245F1967")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
        public interface ISContentResEx
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint ulfuzzy([In, MarshalAs(UnmanagedType.U4)]FuzzyLevel mod);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint ultag([In, MarshalAs(UnmanagedType.U4)]uint tag);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint value([In, MarshalAs(UnmanagedType.Struct)]object va);
        };

        /// <summary>
        /// lpres receives the sub-restrictions as a VARIANT array. The OR form matches when any
        /// element matches.
        /// </summary>
        [ComImport()]
        [ComVisible(false)]
        [Guid("66E86D24-5281-47EE-9655-DB34245F1967")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
        public interface ISOrResEx
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint lpres([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] Object[] var);
        };

        /// <summary>
        /// The AND form matches only when every element of lpres matches.
        /// </summary>
        [ComImport()]
        [ComVisible(false)]
        [Guid("66E86D26-5281-47EE-9655-DB34245F1967")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
        public interface ISAndResEx
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint lpres([In, MarshalAs(UnmanagedType.SafeArray, SafeArraySubType = VarEnum.VT_VARIANT)] Object[] var);
        };

        /// <summary>
        /// An exists restriction needs only the property tag, because it tests whether the property
        /// is present.
        /// </summary>
        [ComImport()]
        [ComVisible(false)]
        [Guid("66E86D27-5281-47EE-9655-DB34245F1967")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
        public interface ISExistsResEx
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint ultag([In, MarshalAs(UnmanagedType.U4)]uint tag);
        };

        /// <summary>
        /// A property restriction compares the property named by ultag against value using the
        /// operator passed to relop.
        /// </summary>
        [ComImport()]
        [ComVisible(false)]
        [Guid("66E86D28-5281-47EE-9655-DB34245F1967")]
        [InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        [TypeLibType(TypeLibTypeFlags.FOleAutomation | TypeLibTypeFlags.FNonExtensible)]
        public interface ISPropResEx
        {
            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint relop([In, MarshalAs(UnmanagedType.U4)]RELOP mod);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint ultag([In, MarshalAs(UnmanagedType.U4)]uint tag);

            [MethodImpl(MethodImplOptions.PreserveSig)]
            uint value([In, MarshalAs(UnmanagedType.Struct)]object va);
        };

        #endregion
    }
}
