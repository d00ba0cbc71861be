/*
 * Relays the lifecycle events of service communication objects (created, opening, opened, closing,
 * closed, faulted, disposing) to static events, and routes errors to a temp-file log and an Error
 * event. Nothing is relayed until Instance is read, because that creates the single object the
 * handlers need. AddCommunicationHandlers subscribes lambdas that call the instance's private
 * handlers. Each handler writes a Debug line for some events, raises the matching static event,
 * and sends any subscriber exception to OnError. Once the instance is disposed, every handler and
 * OnError stop forwarding for good, because the disposed object remains the instance.
 */
namespace GardaRia.Web.Services.Client {
    internal sealed class ServiceMonitor : System.IDisposable {
        /// <summary>
        /// Set once by Dispose and never cleared; every handler checks it before doing anything.
        /// </summary>
        private bool disposed;
        
        /// <summary>
        /// Stays null until Instance is first read, and while it is null all forwarding and error
        /// reporting is skipped.
        /// </summary>
        private static GardaRia.Web.Services.Client.ServiceMonitor instance;
        
        /// <summary>
        /// Reads false when no instance exists, so false alone does not mean events are being
        /// relayed.
        /// </summary>
        public static bool Disposed {
            get {
                return ((instance != null) 
                            && instance.disposed);
            }
        }
        
        /// <summary>
        /// These events are static and fire with the communication object as sender and
        /// EventArgs.Empty as arguments.
        /// </summary>
        public static event System.EventHandler Closed;
        
        public static event System.EventHandler Closing;
        
        public static event System.EventHandler Opened;
        
        public static event System.EventHandler Opening;
        
        public static event System.EventHandler Faulted;
        
        /// <summary>
        /// Receives an ErrorEventArgs whose exception wraps the original as its inner exception.
        /// </summary>
        public static event System.IO.ErrorEventHandler Error;
        
        public static event System.EventHandler Disposing;
        
        public static event System.EventHandler Created;
        
        /// <summary>
        /// Returns without subscribing if Instance has not been read yet, so objects passed in
        /// before that point are never monitored. The lambdas read the static instance field when
        /// each event fires rather than capturing it, and nothing here removes them.
        /// </summary>
        internal static void AddCommunicationHandlers(System.ServiceModel.ICommunicationObject service) {
            if ((GardaRia.Web.Services.Client.ServiceMonitor.instance == null)) {
                return;
            }
            service.Closed += new System.EventHandler(((object s, System.EventArgs e) 
                            => GardaRia.Web.Services.Client.ServiceMonitor.instance.OnClosed(((System.ServiceModel.ICommunicationObject)(s)))));
            service.Closing += new System.EventHandler(((object s, System.EventArgs e) 
                            => GardaRia.Web.Services.Client.ServiceMonitor.instance.OnClosing(((System.ServiceModel.ICommunicationObject)(s)))));
            service.Opened += new System.EventHandler(((object s, System.EventArgs e) 
                            => GardaRia.Web.Services.Client.ServiceMonitor.instance.OnOpened(((System.ServiceModel.ICommunicationObject)(s)))));
            service.Opening += new System.EventHandler(((object s, System.EventArgs e) 
                            => GardaRia.Web.Services.Client.ServiceMonitor.instance.OnOpening(((System.ServiceModel.ICommunicationObject)(s)))));
            service.Faulted += new System.EventHandler(((object s, System.EventArgs e) 
                            => GardaRia.Web.Services.Client.ServiceMonitor.instance.OnFaulted(((System.ServiceModel.ICommunicationObject)(s)))));
        }
        
        /// <summary>
        /// The handlers share one pattern: skip when disposed or when the sender is null, write a
        /// Debug line for closed, opened and faulted, raise the static event, and send any
        /// subscriber exception to OnError with this method's name.
        /// </summary>
        private void OnClosed(System.ServiceModel.ICommunicationObject sender) {
            if (!this.disposed) {
                try {
                    if ((sender != null)) {
                        System.Diagnostics.Debug.WriteLine((sender.GetType().Name + " Closed."), "EVENT");
                        if ((GardaRia.Web.Services.Client.ServiceMonitor.Closed != null)) {
                            GardaRia.Web.Services.Client.ServiceMonitor.Closed(sender, System.EventArgs.Empty);
                        }
                    }
                }
                catch (System.Exception e) {
                    GardaRia.Web.Services.Client.ServiceMonitor.OnError(sender, e, GardaRia.Web.Services.Client.ServiceMonitor.GetCurrentMethod());
                }
            }
        }
        
        /// <summary>
        /// Unlike OnClosed, it writes no Debug line; it only raises Closing for a non-null sender.
        /// </summary>
        private void OnClosing(System.ServiceModel.ICommunicationObject sender) {
            if (!this.disposed) {
                try {
                    if (((sender != null) 
                                && (GardaRia.Web.Services.Client.ServiceMonitor.Closing != null))) {
                        GardaRia.Web.Services.Client.ServiceMonitor.Closing(sender, System.EventArgs.Empty);
                    }
                }
                catch (System.Exception e) {
                    GardaRia.Web.Services.Client.ServiceMonitor.OnError(sender, e, GardaRia.Web.Services.Client.ServiceMonitor.GetCurrentMethod());
                }
            }
        }
        
        private void OnOpened(System.ServiceModel.ICommunicationObject sender) {
            if (!this.disposed) {
                try {
                    if ((sender != null)) {
                        System.Diagnostics.Debug.WriteLine((sender.GetType().Name + " Opened."), "EVENT");
                        if ((GardaRia.Web.Services.Client.ServiceMonitor.Opened != null)) {
                            GardaRia.Web.Services.Client.ServiceMonitor.Opened(sender, System.EventArgs.Empty);
                        }
                    }
                }
                catch (System.Exception e) {
                    GardaRia.Web.Services.Client.ServiceMonitor.OnError(sender, e, GardaRia.Web.Services.Client.ServiceMonitor.GetCurrentMethod());
                }
            }
        }
        
        /// <summary>
        /// Like OnClosing, it writes no Debug line and needs both a non-null sender and a
        /// subscriber.
        /// </summary>
        private void OnOpening(System.ServiceModel.ICommunicationObject sender) {
            if (!this.disposed) {
                try {
                    if (((sender != null) 
                                && (GardaRia.Web.Services.Client.ServiceMonitor.Opening != null))) {
                        GardaRia.Web.Services.Client.ServiceMonitor.Opening(sender, System.EventArgs.Empty);
                    }
                }
                catch (System.Exception e) {
                    GardaRia.Web.Services.Client.ServiceMonitor.OnError(sender, e, GardaRia.Web.Services.Client.ServiceMonitor.GetCurrentMethod());
                }
            }
        }
        
        private void OnFaulted(System.ServiceModel.ICommunicationObject sender) {
            if (!this.disposed) {
                try {
                    if ((sender != null)) {
                        System.Diagnostics.Debug.WriteLine((sender.GetType().Name + " Faulted."), "EVENT");
                        if ((GardaRia.Web.Services.Client.ServiceMonitor.Faulted != null)) {
                            GardaRia.Web.Services.Client.ServiceMonitor.Faulted(sender, System.EventArgs.Empty);
                        }
                    }
                }
                catch (System.Exception e) {
                    GardaRia.Web.Services.Client.ServiceMonitor.OnError(sender, e, GardaRia.Web.Services.Client.ServiceMonitor.GetCurrentMethod());
                }
            }
        }
        
        /// <summary>
        /// Called from outside rather than through AddCommunicationHandlers; the empty branch makes
        /// it a no-op while no instance exists or after disposal.
        /// </summary>
        internal static void OnCreated(System.ServiceModel.ICommunicationObject sender) {
            if (((GardaRia.Web.Services.Client.ServiceMonitor.instance == null) 
                        || GardaRia.Web.Services.Client.ServiceMonitor.instance.disposed)) {
            }
            else {
                try {
                    if ((sender != null)) {
                        System.Diagnostics.Debug.WriteLine((sender.GetType().Name + " Created."), "EVENT");
                        if ((GardaRia.Web.Services.Client.ServiceMonitor.Created != null)) {
                            GardaRia.Web.Services.Client.ServiceMonitor.Created(sender, System.EventArgs.Empty);
                        }
                    }
                }
                catch (System.Exception e) {
                    GardaRia.Web.Services.Client.ServiceMonitor.OnError(sender, e, GardaRia.Web.Services.Client.ServiceMonitor.GetCurrentMethod());
                }
            }
        }
        
        /// <summary>
        /// Same guard as OnCreated, and like the closing and opening handlers it raises its event
        /// without writing a Debug line.
        /// </summary>
        internal static void OnDisposing(System.ServiceModel.ICommunicationObject sender) {
            if (((GardaRia.Web.Services.Client.ServiceMonitor.instance == null) 
                        || GardaRia.Web.Services.Client.ServiceMonitor.instance.disposed)) {
            }
            else {
                try {
                    if (((sender != null) 
                                && (GardaRia.Web.Services.Client.ServiceMonitor.Disposing != null))) {
                        GardaRia.Web.Services.Client.ServiceMonitor.Disposing(sender, System.EventArgs.Empty);
                    }
                }
                catch (System.Exception e) {
                    GardaRia.Web.Services.Client.ServiceMonitor.OnError(sender, e, GardaRia.Web.Services.Client.ServiceMonitor.GetCurrentMethod());
                }
            }
        }
        
        /// <summary>
        /// A null exception is ignored. Otherwise the Debug line is written even when no instance
        /// exists, while the temp-file write and the Error event need a live instance. For an
        /// InvalidOperationException with message "x" raised from OnClosed, subscribers get the
        /// message "System.InvalidOperationException.OnClosed: x".
        /// </summary>
        public static void OnError(object sender, System.Exception ex, string functionName) {
            if ((ex == null)) {
                return;
            }
            System.Diagnostics.Debug.WriteLine(ex.Message, ex.GetType().FullName);
            if (((GardaRia.Web.Services.Client.ServiceMonitor.instance == null) 
                        || GardaRia.Web.Services.Client.ServiceMonitor.instance.disposed)) {
            }
            else {
                // Exceptions thrown by Error subscribers are swallowed here, so they cannot loop
                // back into OnError.
                try {
                    if (string.IsNullOrEmpty(functionName)) {
                        functionName = "<unknown>";
                    }
                    GardaRia.Web.Services.Client.ServiceMonitor.instance.Write(ex);
                    if ((GardaRia.Web.Services.Client.ServiceMonitor.Error != null)) {
                        GardaRia.Web.Services.Client.ServiceMonitor.Error(sender, new System.IO.ErrorEventArgs(new System.Exception(((ex.GetType().FullName + "." 
                                            + (functionName + (": " + ex.Message)))), ex)));
                    }
                }
                catch (System.Exception ) {
                }
            }
        }
        
        [System.Security.Permissions.FileIOPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Unrestricted=true)]
        private void Write(System.Exception ex) {
            try {
                string fileName = System.IO.Path.GetTempFileName();
                using (System.IO.StreamWriter stream = System.IO.File.CreateText(fileName)) {
                    stream.WriteLine(System.Convert.ToString(ex));
                    stream.Close();
                }
                System.Diagnostics.Debug.WriteLine((ex.Message + ("\nsee " + fileName)), ex.GetType().FullName);
            }
            catch (System.Exception e) {
                System.Diagnostics.Debug.WriteLine(e.Message, e.GetType().FullName);
            }
        }
        
        /// <summary>
        /// Lazily creates the single instance on first read, and this first read is what turns on
        /// all forwarding. After disposal it keeps returning the same disposed object.
        /// </summary>
        public static GardaRia.Web.Services.Client.ServiceMonitor Instance {
            get {
                if ((GardaRia.Web.Services.Client.ServiceMonitor.instance == null)) {
                    GardaRia.Web.Services.Client.ServiceMonitor.instance = new GardaRia.Web.Services.Client.ServiceMonitor();
                }
                return GardaRia.Web.Services.Client.ServiceMonitor.instance;
            }
        }
        
        private ServiceMonitor() {
        }
        
        /// <summary>
        /// Finalization routes to Dispose, which only sets the flag.
        /// </summary>
        ~ServiceMonitor() {
            ((System.IDisposable)(this)).Dispose();
        }
        
        /// <summary>
        /// Only marks the instance disposed and suppresses finalization; it releases nothing and
        /// leaves the static field set.
        /// </summary>
        void System.IDisposable.Dispose() {
            try {
                try {
                    if (!this.disposed) {
                        this.disposed = true;
                        System.GC.SuppressFinalize(this);
                    }
                }
                catch (System.Exception ) {
                }
            }
            finally {
            }
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.Diagnostics.DebuggerNonUserCode()]
        [System.Security.Permissions.ReflectionPermissionAttribute(System.Security.Permissions.SecurityAction.Demand, Unrestricted=true)]
        public static string GetCurrentMethod() {
            try {
                System.Diagnostics.StackTrace st = new System.Diagnostics.StackTrace();
                System.Diagnostics.StackFrame sf = st.GetFrame(1);
                if ((sf != null)) {
                    return sf.GetMethod().Name;
                }
            }
            catch (System.Exception ) {
            }
            return "";
        }
    }
}
