namespace veltatra
{
    /// <summary>
    /// Values are HRESULTs held as uint, so a signed int result needs an unchecked cast before
    /// comparison.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum MAPI_E : uint
    {
        // Help Code Conversion of MAPI-defined Types / Defs.
        // Contents of result from Various MAPI Error-Codes

        MAPI_E_INTERFACE_NOT_SUPPORTED    = 0x80004002,

        /// <summary>
        /// Shares its value with the COM RPC error space rather than the 0x8004xxxx interface
        /// range.
        /// </summary>
        MAPI_E_INVALID_FLAGS              = 0x80010106,
        
        /// <summary>
        /// Same value as the COM generic failure code E_FAIL.
        /// </summary>
        CALL_FAILED = 0x80004005, INVALID_OBJECT = 0x80040108, BAD_CHARWIDTH = 0x80040103, BAD_VALUE = 0x80040301,
        MAPI_E_CALL_FAILED                = 0x80004005,
        
        MAPI_E_NO_SUPPORT                 = 0x80040102,
        
        /// <summary>Bad Character-Width In String / Buffer</summary>
        MAPI_E_BAD_CHARWIDTH              = 0x80040103,
        
        /// <summary>String To Long</summary>
        MAPI_E_STRING_TOO_LONG            = 0x80040105,
        
        /// <summary>Unknown Flags</summary>
        MAPI_E_UNKNOWN_FLAGS              = 0x80040106,
        
        MAPI_E_INVALID_ENTRYID            = 0x80040107,
        
        /// <summary>Invalid Object Pointer</summary>
        MAPI_E_INVALID_OBJECT             = 0x80040108,
        
        MAPI_E_OBJECT_CHANGED             = 0x80040109,
        
        MAPI_E_OBJECT_DELETED             = 0x8004010A,
        
        MAPI_E_BUSY                       = 0x8004010B,
        
        MAPI_E_NOT_ENOUGH_DISK            = 0x8004010D,
        
        MAPI_E_NOT_ENOUGH_RESOURCES       = 0x8004010E,
        
        MAPI_E_NOT_FOUND                  = 0x8004010F,
        
        MAPI_E_VERSION                    = 0x80040110,
        
        /// <summary>Code to indicate an error during logon.</summary>
        MAPI_E_LOGON_FAILED               = 0x80040111,
        
        /// <summary>Resource Exhausted</summary>
        MAPI_E_SESSION_LIMIT              = 0x80040112,
        
        /// <summary>Abort the function cancelled</summary>
        MAPI_E_USER_CANCEL                = 0x80040113,
        
        /// <summary>Function done but we could not abort it</summary>
        MAPI_E_UNABLE_TO_ABORT            = 0x80040114, 

        /// <summary>NW problem</summary>
        MAPI_E_NETWORK_ERROR              = 0x80040115,
        
        /// <summary>Messaging virtual memory file problem</summary>
        MAPI_E_DISK_ERROR                 = 0x80040116,
        
        /// <summary>Simply Too Complex</summary>
        MAPI_E_TOO_COMPLEX                = 0x80040117,
        
        /// <summary>A column specified by ID does not exist on this type of object.</summary>
        MAPI_E_BAD_COLUMN                 = 0x80040118,
        
        /// <summary>Generic extended MAPI failure</summary>
        MAPI_E_EXTENDED_ERROR             = 0x80040119,

        /// <summary>the object is a computed object and cannot be changed</summary>
        MAPI_E_COMPUTED                   = 0x8004011A,

        /// <summary>the data is bad</summary>
        MAPI_E_CORRUPT_DATA               = 0x8004011B,
        
        MAPI_E_UNCONFIGURED               = 0x8004011C,

        /// <summary>this operation could not happen since setting it on some of Providers failed</summary>
        MAPI_E_FAILONEPROVIDER            = 0x8004011D,

        /// <summary>No provider understood the requested code-page.</summary>
        MAPI_E_UNKNOWN_CPID               = 0x8004011E,       
        
        /// <summary>No provider understood the requested locale.</summary>
        MAPI_E_UNKNOWN_LCID               = 0x8004011F,

        MAPI_E_PASSWORD_CHANGE_REQUIRED   = 0x80040120,
        
        /// <summary>Password expired</summary>
        MAPI_E_PASSWORD_EXPIRED           = 0x80040121,

        /// <summary>Invalid Workstation</summary>
        MAPI_E_INVALID_WORKSTATION_ACCOUNT = 0x80040122,

        /// <summary>Invalid Users Logon Calling-Time</summary>
        MAPI_E_INVALID_ACCESS_TIME        = 0x80040123,
        
        /// <summary>User Disabled</summary>
        MAPI_E_ACCOUNT_DISABLED           = 0x80040124,

        MAPI_E_END_OF_SESSION             = 0x80040200,

        /// <summary>Unknown Entry-ID</summary>
        MAPI_E_UNKNOWN_ENTRYID            = 0x80040201,
        
        /// <summary>Missing Required Column</summary>
        MAPI_E_MISSING_REQUIRED_COLUMN    = 0x80040202,

        /// <summary>Bad Value Presented From Non Conforming Parameter</summary>
        MAPI_E_BAD_VALUE                  = 0x80040301,
        
        /// <summary>Invalid Type</summary>
        MAPI_E_INVALID_TYPE               = 0x80040302,

        MAPI_E_TYPE_NO_SUPPORT            = 0x80040303,
        
        MAPI_E_UNEXPECTED_TYPE            = 0x80040304,
        
        /// <summary>Contents Too Big To Be Processed</summary>
        MAPI_E_TOO_BIG                    = 0x80040305,
        
        MAPI_E_DECLINE_COPY               = 0x80040306,
        
        MAPI_E_UNEXPECTED_ID              = 0x80040307,

        MAPI_E_UNABLE_TO_COMPLETE         = 0x80040400,
        
        /// <summary>Wait Expired, Action Did Not Happen.</summary>
        MAPI_E_TIMEOUT                    = 0x80040401,
        
        /// <summary>Table Does Not Contain ... Any Message</summary>
        MAPI_E_TABLE_EMPTY                = 0x80040402,
        
        /// <summary>Table Too Big To Be Accessed Safely</summary>
        MAPI_E_TABLE_TOO_BIG              = 0x80040403,
        
        /// <summary>Bad Book-Mark</summary>
        MAPI_E_INVALID_BOOKMARK           = 0x80040405,

        MAPI_E_WAIT                       = 0x80040500,
        
        MAPI_E_CANCEL                     = 0x80040501,        
        
        MAPI_E_NOT_ME                     = 0x80040502,

        MAPI_E_CORRUPT_STORE              = 0x80040600,
        
        MAPI_E_NOT_IN_QUEUE               = 0x80040601,
        
        MAPI_E_NO_SUPPRESS                = 0x80040602,
        
        MAPI_E_COLLISION                  = 0x80040604,
        
        /// <summary>Called API-Function Without Subsystem (MAPI) Being Initialized</summary>
        MAPI_E_NOT_INITIALIZED            = 0x80040605,
        
        MAPI_E_NON_STANDARD               = 0x80040606,
        
        /// <summary>No Recipients were configured for this operation.</summary>
        MAPI_E_NO_RECIPIENTS              = 0x80040607,

        /// <remarks>
        /// This error-code is used when a message is submitted while it
        /// is already submitted to proceed with further operations.
        /// </remarks>
        MAPI_E_SUBMITTED                  = 0x80040608,

        MAPI_E_HAS_FOLDERS                = 0x80040609,
        
        MAPI_E_HAS_MESSAGES               = 0x8004060A,
        
        MAPI_E_FOLDER_CYCLE               = 0x8004060B,

        MAPI_E_STORE_FULL                 = 0x8004060C,

        /// More than one match for the action
        MAPI_E_AMBIGUOUS_RECIP            = 0x80040700,

        /// <summary>
        /// The entries from here use the standard Win32 facility codes: E_INVALIDARG, E_OUTOFMEMORY
        /// and E_ACCESSDENIED.
        /// </summary>
        MAPI_E_INVALID_PARAMETER          = 0x80070057,

        MAPI_E_NOT_ENOUGH_MEMORY          = 0x8007000E,

        /// Access Denied; Insufficient Privileges To Access Mail-Object
        MAPI_E_NO_ACCESS                  = 0x80070005,

        /// <summary>Your MAPI session is no longer valid contact your admin</summary>
        MAPI_E_INVALID_SESSION            = 0x00000013,

        /// <summary>
        /// Success codes have the top bit clear; S_FALSE is success with a false result.
        /// </summary>
        S_OK                              = 0x00000000,

        S_FALSE                           = 0x00000001,
        
        /// <summary>
        /// Top bit clear, so a failure test on the sign bit treats this warning as success.
        /// </summary>
        MAPI_W_PARTIAL_COMPLETION         = 0x00040680,

        /// <summary>
        /// Top bit set, so despite the warning prefix a failure test treats it as an error.
        /// </summary>
        MAPI_W_NO_SERVICE                 = 0x80040203
    };
}
