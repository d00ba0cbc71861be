/*
 * Defines plain data carriers for calls to a collaboration web service: request objects ending in
 * ArgsEx, replies ending in ResultEx, and small identifier and link types. Most request types
 * carry a DataRequestArgsEx plus the call's own inputs. Most reply types pair a Handled flag and
 * an ex error slot with their payload. WebExceptionEx and the two ID wrappers add implicit
 * conversions, so callers can assign a System.Exception or a long directly and read them back the
 * same way.
 */
namespace GardaRia.Web.Services.Client.CollaborationWebService {
    /// <summary>
    /// Holds an exception as plain text fields, with its inner exception nested as another
    /// WebExceptionEx, so the whole chain converts one level at a time.
    /// </summary>
    internal sealed class WebExceptionEx {
        private string description;
        
        private WebExceptionEx innerException;
        
        private string message;
        
        private string type;
        
        public string Description {
            get {
                return this.description;
            }
            set {
                this.description = value;
            }
        }
        
        public WebExceptionEx InnerException {
            get {
                return this.innerException;
            }
            set {
                this.innerException = value;
            }
        }
        
        public string Message {
            get {
                return this.message;
            }
            set {
                this.message = value;
            }
        }
        
        public string Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }
        
        /// <summary>
        /// Builds a plain System.Exception and never the type named in Type; for Message "Timeout"
        /// and Description "details", the new message is "Timeout\ndetails".
        /// </summary>
        public static implicit operator System.Exception(WebExceptionEx value) {
            if ((value == null)) {
                return null;
            }
            else {
                // Casting InnerException to System.Exception calls this same operator again, so
                // the inner chain converts level by level and stops at the first null inner.
                return new System.Exception((value.Message + ("\n" + value.Description)), ((System.Exception)(value.InnerException)));
            }
        }
        
        /// <summary>
        /// A null input gives null, so a missing inner exception ends the recursion through
        /// InnerException.
        /// </summary>
        public static implicit operator WebExceptionEx(System.Exception value) {
            if ((value == null)) {
                return null;
            }
            else {
                // Description gets the exception's full ToString text, which includes type,
                // message and stack trace, so converting back produces a message that repeats the
                // original message followed by that whole text.
                return new WebExceptionEx() {
                    Description = System.Convert.ToString(value),
                    Message = value.Message,
                    Type = value.GetType().FullName,
                    InnerException = ((WebExceptionEx)(value.InnerException))
                };
            }
        }
    }
    
    /// <summary>
    /// Wraps a client-side identifier so it can be assigned from and read as a long without
    /// explicit casts.
    /// </summary>
    internal sealed class ClientIDEx {
        private long id;
        
        public long ID {
            get {
                return this.id;
            }
            set {
                this.id = value;
            }
        }
        
        /// <summary>
        /// A null wrapper reads as 0, the same value a clamped negative gives, so 0 cannot tell a
        /// missing ID from a rejected one.
        /// </summary>
        public static implicit operator long(ClientIDEx value) {
            if ((value == null)) {
                return 0;
            }
            else {
                return value.ID;
            }
        }
        
        /// <summary>
        /// Only this conversion clamps: assigning -5 gives ID 0, while 42 stays 42; setting ID
        /// directly stores any value, negatives included.
        /// </summary>
        public static implicit operator ClientIDEx(long value) {
            return new ClientIDEx() {
                ID = ((value < 0) 
                            ? 0 : value)
            };
        }
    }
    
    /// <summary>
    /// Pairs a client identifier with a server identifier; either side may be null, and each reads
    /// as 0 through its long conversion.
    /// </summary>
    internal sealed class MappingIDEx {
        private ClientIDEx clientID;
        
        private ServerIDEx serverID;
        
        public ClientIDEx ClientID {
            get {
                return this.clientID;
            }
            set {
                this.clientID = value;
            }
        }
        
        public ServerIDEx ServerID {
            get {
                return this.serverID;
            }
            set {
                this.serverID = value;
            }
        }
    }
    
    /// <summary>
    /// Mirrors ClientIDEx for server-side identifiers, with the same null-to-0 read and negative
    /// clamping, but it is a separate type, so the two are not interchangeable.
    /// </summary>
    internal sealed class ServerIDEx {
        private long id;
        
        public long ID {
            get {
                return this.id;
            }
            set {
                this.id = value;
            }
        }
        
        public static implicit operator long(ServerIDEx value) {
            if ((value == null)) {
                return 0;
            }
            else {
                return value.ID;
            }
        }
        
        /// <summary>
        /// Each conversion builds a new instance; -1 becomes ID 0 and 7 stays 7.
        /// </summary>
        public static implicit operator ServerIDEx(long value) {
            return new ServerIDEx() {
                ID = ((value < 0) 
                            ? 0 : value)
            };
        }
    }
    
    /// <summary>
    /// Describes a link between two server identifiers, keyed by a client identifier, with a
    /// deletion flag and an integer Type whose values are left to the caller.
    /// </summary>
    internal sealed class ClientLinkEx {
        private ServerIDEx fromId;
        
        private ClientIDEx id;
        
        private bool isDeleted;
        
        private ServerIDEx toId;
        
        private int type;
        
        public ServerIDEx FromId {
            get {
                return this.fromId;
            }
            set {
                this.fromId = value;
            }
        }
        
        public ClientIDEx ID {
            get {
                return this.id;
            }
            set {
                this.id = value;
            }
        }
        
        public bool IsDeleted {
            get {
                return this.isDeleted;
            }
            set {
                this.isDeleted = value;
            }
        }
        
        public ServerIDEx ToId {
            get {
                return this.toId;
            }
            set {
                this.toId = value;
            }
        }
        
        public int Type {
            get {
                return this.type;
            }
            set {
                this.type = value;
            }
        }
    }
    
    /// <summary>
    /// Request for adding users; the user data travels as the raw bytes in ArgsXml next to the
    /// shared Args.
    /// </summary>
    internal sealed class AddUsersArgsEx {
        private DataRequestArgsEx args;
        
        private byte[] argsXml;
        
        public DataRequestArgsEx Args {
            get {
                return this.args;
            }
            set {
                this.args = value;
            }
        }
        
        public byte[] ArgsXml {
            get {
                return this.argsXml;
            }
            set {
                this.argsXml = value;
            }
        }
    }
    
    /// <summary>
    /// Reply to the add-users request; ResultXml carries the returned bytes and ex carries any
    /// error, which converts implicitly from and to System.Exception.
    /// </summary>
    internal sealed class AddUsersResultEx {
        private bool handled;
        
        private WebExceptionEx exception;
        
        private byte[] resultXml;
        
        public bool Handled {
            get {
                return this.handled;
            }
            set {
                this.handled = value;
            }
        }
        
        /// <summary>
        /// The property is named ex while its field is exception; code that reads or sets the error
        /// must use the name ex.
        /// </summary>
        public WebExceptionEx ex {
            get {
                return this.exception;
            }
            set {
                this.exception = value;
            }
        }
        
        public byte[] ResultXml {
            get {
                return this.resultXml;
            }
            set {
                this.resultXml = value;
            }
        }
    }
    
    /// <summary>
    /// Request naming a Table and an array of long identifiers in Items; plain long values get no
    /// clamping.
    /// </summary>
    internal sealed class RemoveUndefinedClientRowsArgsEx {
        private DataRequestArgsEx args;
        
        private long[] items;
        
        private string table;
        
        public DataRequestArgsEx Args {
            get {
                return this.args;
            }
            set {
                this.args = value;
            }
        }
        
        public long[] Items {
            get {
                return this.items;
            }
            set {
                this.items = value;
            }
        }
        
        public string Table {
            get {
                return this.table;
            }
            set {
                this.table = value;
            }
        }
    }
    
    /// <summary>
    /// Reply that has no payload of its own, only the Handled flag and the ex error slot.
    /// </summary>
    internal sealed class RemoveUndefinedClientRowsResultEx {
        private bool handled;
        
        private WebExceptionEx exception;
        
        public bool Handled {
            get {
                return this.handled;
            }
            set {
                this.handled = value;
            }
        }
        
        public WebExceptionEx ex {
            get {
                return this.exception;
            }
            set {
                this.exception = value;
            }
        }
    }
    
    /// <summary>
    /// Request that names a Table, a Conversion string and a PreClean flag; PreClean defaults to
    /// false when it is not set.
    /// </summary>
    internal sealed class UpdateClientExchangeArgsEx {
        private DataRequestArgsEx args;
        
        private string conversion;
        
        private string table;
        
        private bool preClean;
        
        public DataRequestArgsEx Args {
            get {
                return this.args;
            }
            set {
                this.args = value;
            }
        }
        
        public string Conversion {
            get {
                return this.conversion;
            }
            set {
                this.conversion = value;
            }
        }
        
        public string Table {
            get {
                return this.table;
            }
            set {
                this.table = value;
            }
        }
        
        public bool PreClean {
            get {
                return this.preClean;
            }
            set {
                this.preClean = value;
            }
        }
    }
    
    /// <summary>
    /// UndefinedItems is a long array like RemoveUndefinedClientRowsArgsEx.Items, so it can be
    /// assigned there directly; Updated and Handled are separate flags that both default to false.
    /// </summary>
    internal sealed class UpdateClientExchangeResultEx {
        private bool handled;
        
        private bool updated;
        
        private WebExceptionEx exception;
        
        private long[] undefinedItems;
        
        public bool Handled {
            get {
                return this.handled;
            }
            set {
                this.handled = value;
            }
        }
        
        public bool Updated {
            get {
                return this.updated;
            }
            set {
                this.updated = value;
            }
        }
        
        public WebExceptionEx ex {
            get {
                return this.exception;
            }
            set {
                this.exception = value;
            }
        }
        
        public long[] UndefinedItems {
            get {
                return this.undefinedItems;
            }
            set {
                this.undefinedItems = value;
            }
        }
    }
    
    /// <summary>
    /// ID here is a raw long rather than ClientIDEx or ServerIDEx, so negative values pass through
    /// unchanged.
    /// </summary>
    internal sealed class CanViewArgsEx {
        private DataRequestArgsEx args;
        
        private long id;
        
        private string table;
        
        public DataRequestArgsEx Args {
            get {
                return this.args;
            }
            set {
                this.args = value;
            }
        }
        
        public long ID {
            get {
                return this.id;
            }
            set {
                this.id = value;
            }
        }
        
        public string Table {
            get {
                return this.table;
            }
            set {
                this.table = value;
            }
        }
    }
    
    /// <summary>
    /// Can defaults to false, so a reply whose flags were never set reads the same as a denial.
    /// </summary>
    internal sealed class CanViewResultEx {
        private bool handled;
        
        private bool can;
        
        private WebExceptionEx exception;
        
        public bool Handled {
            get {
                return this.handled;
            }
            set {
                this.handled = value;
            }
        }
        
        public bool Can {
            get {
                return this.can;
            }
            set {
                this.can = value;
            }
        }
        
        public WebExceptionEx ex {
            get {
                return this.exception;
            }
            set {
                this.exception = value;
            }
        }
    }
    
    /// <summary>
    /// Unlike the other types, it exposes public fields instead of properties; it is filled in as
    /// the Info of GetUserInfoResultEx.
    /// </summary>
    internal sealed class UserInfoEx {
        public string Email;
        
        public string Name;
        
        public string Image;
        
        public bool IsMember;
        
        public bool IsRegistered;
        
        /// <summary>
        /// LastVisit is a value type and cannot be null; when it is never set it holds
        /// DateTime.MinValue, and HasVisit is stored separately.
        /// </summary>
        public System.DateTime LastVisit;
        
        public bool HasVisit;
    }
    
    /// <summary>
    /// Request that identifies the user only by the Email string, alongside the shared Args.
    /// </summary>
    internal sealed class GetUserInfoArgsEx {
        private DataRequestArgsEx args;
        
        private string email;
        
        public DataRequestArgsEx Args {
            get {
                return this.args;
            }
            set {
                this.args = value;
            }
        }
        
        public string Email {
            get {
                return this.email;
            }
            set {
                this.email = value;
            }
        }
    }
    
    /// <summary>
    /// Info stays null unless it is assigned, so readers must check it before reading the
    /// UserInfoEx fields.
    /// </summary>
    internal sealed class GetUserInfoResultEx {
        private bool handled;
        
        private UserInfoEx info;
        
        private WebExceptionEx exception;
        
        public bool Handled {
            get {
                return this.handled;
            }
            set {
                this.handled = value;
            }
        }
        
        public UserInfoEx Info {
            get {
                return this.info;
            }
            set {
                this.info = value;
            }
        }
        
        public WebExceptionEx ex {
            get {
                return this.exception;
            }
            set {
                this.exception = value;
            }
        }
    }
    
    /// <summary>
    /// The only request type here without a DataRequestArgsEx; its sole input is the Items byte
    /// array.
    /// </summary>
    internal sealed class UpdateBusinessActivitiesCubeArgsEx {
        private byte[] items;
        
        public byte[] Items {
            get {
                return this.items;
            }
            set {
                this.items = value;
            }
        }
    }
    
    /// <summary>
    /// Returns its own Items byte array next to the Handled flag and the ex error slot, with the
    /// same shape as the other replies.
    /// </summary>
    internal sealed class UpdateBusinessActivitiesCubeResultEx {
        private bool handled;
        
        private byte[] items;
        
        private WebExceptionEx exception;
        
        public bool Handled {
            get {
                return this.handled;
            }
            set {
                this.handled = value;
            }
        }
        
        public byte[] Items {
            get {
                return this.items;
            }
            set {
                this.items = value;
            }
        }
        
        public WebExceptionEx ex {
            get {
                return this.exception;
            }
            set {
                this.exception = value;
            }
        }
    }
}
