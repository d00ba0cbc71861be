/*
 * Plain data holders for the arguments and results of the collaboration service's read, write and
 * get-changes calls. Each property only stores and returns its backing field, with no checks, so
 * any value, including null, is kept as given. The three argument classes each carry one
 * DataRequestArgsEx through Args as their shared request context. In the client's service methods,
 * an argument object is cast to its request type before the call, and the reply's result is cast
 * back to the matching result class here; that method returns null instead when no response comes
 * back.
 */
namespace GardaRia.Web.Services.Client.CollaborationWebService {
    

    /// <summary>
    /// Shared context nested in each argument class through its Args property; nothing here fills
    /// it in, so every field keeps its default (null strings, zero numbers) until set.
    /// </summary>
    internal sealed class DataRequestArgsEx {
        
        private string client;
        
        private long company;
        
        private string sessionId;
        
        private string user;
        
        private int version;
        
        private int timeZone;
        
        public string Client {
            get {
                return this.client;
            }
            set {
                this.client = value;
            }
        }

        public long Company {
            get {
                return this.company;
            }
            set {
                this.company = value;
            }
        }

        public string SessionId {
            get {
                return this.sessionId;
            }
            set {
                this.sessionId = value;
            }
        }
        
        public string User {
            get {
                return this.user;
            }
            set {
                this.user = value;
            }
        }
        
        public int Version {
            get {
                return this.version;
            }
            set {
                this.version = value;
            }
        }
        
        public int TimeZone {
            get {
                return this.timeZone;
            }
            set {
                this.timeZone = value;
            }
        }
    }

    /// <summary>
    /// Args starts out null and is never created here, so a caller must assign a DataRequestArgsEx
    /// before code reads e.Args.User or similar; Function defaults to 0.
    /// </summary>
    internal sealed class DataReadArgsEx {
        
        private DataRequestArgsEx args;
        
        private string filter;
        
        private int function;
        
        private long[] items;
        
        private string sort;
        
        private string table;
        
        public DataRequestArgsEx Args {
            get {
                return this.args;
            }
            set {
                this.args = value;
            }
        }

        public string Filter {
            get {
                return this.filter;
            }
            set {
                this.filter = value;
            }
        }
        
        public int Function {
            get {
                return this.function;
            }
            set {
                this.function = value;
            }
        }
        
        /// <summary>
        /// The array is stored and handed back by reference, not copied, so changing its elements
        /// after assignment also changes what this object holds.
        /// </summary>
        public long[] Items {
            get {
                return this.items;
            }
            set {
                this.items = value;
            }
        }
        
        public string Sort {
            get {
                return this.sort;
            }
            set {
                this.sort = value;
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
    /// A new instance reads as Handled false, Suceed false, ex null, and Items and Values null, so
    /// a result the service never filled in cannot pass for a success.
    /// </summary>
    internal sealed class DataReadResultEx {
        
        private bool handled;
        
        private long[] items;
        
        private bool suceed;
        
        private string[] values;
        
        private WebExceptionEx exception;
        
        public bool Handled {
            get {
                return this.handled;
            }
            set {
                this.handled = value;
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

        public bool Suceed {
            get {
                return this.suceed;
            }
            set {
                this.suceed = value;
            }
        }

        public string[] Values {
            get {
                return this.values;
            }
            set {
                this.values = value;
            }
        }

        /// <summary>
        /// The property is named ex, not Exception, even though it wraps the exception field;
        /// callers must use that name.
        /// </summary>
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
    /// Unlike the read arguments, there is no Filter, Sort or Items; besides Args, Function and
    /// Table, the write data travels only in Values, which is kept by reference.
    /// </summary>
    internal sealed class DataWriteArgsEx {
        
        private DataRequestArgsEx args;
        
        private int function;
        
        private string table;
        
        private string[] values;
        
        public DataRequestArgsEx Args {
            get {
                return this.args;
            }
            set {
                this.args = value;
            }
        }

        public int Function {
            get {
                return this.function;
            }
            set {
                this.function = value;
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

        public string[] Values {
            get {
                return this.values;
            }
            set {
                this.values = value;
            }
        }
    }

    /// <summary>
    /// There is no Suceed flag here; a fresh instance reports AffectedRows 0, Handled false and ex
    /// null, so these three fields carry the whole outcome.
    /// </summary>
    internal sealed class DataWriteResultEx {
        
        private int affectedRows;
        
        private bool handled;
        
        private WebExceptionEx exception;
        
        public int AffectedRows {
            get {
                return this.affectedRows;
            }
            set {
                this.affectedRows = value;
            }
        }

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

    internal sealed class GetChangesArgsEx {
        
        private DataRequestArgsEx args;
        
        /// <summary>
        /// Unlike the id arrays in the read classes, these entries are ClientContentEx objects, and
        /// the array is held by reference, not copied.
        /// </summary>
        private ClientContentEx[] items;
        
        private string table;
        
        private long workspace;
        
        public DataRequestArgsEx Args {
            get {
                return this.args;
            }
            set {
                this.args = value;
            }
        }

        public ClientContentEx[] Items {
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
        
        /// <summary>
        /// A 64-bit value that defaults to 0 when the caller never sets it.
        /// </summary>
        public long Workspace {
            get {
                return this.workspace;
            }
            set {
                this.workspace = value;
            }
        }
    }
}
