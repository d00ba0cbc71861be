namespace GardaRia.Web.Services.Client.CollaborationWebService {
    #pragma warning disable 1591
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClientID", Namespace="http://www.gardaria.com/")]
    internal class ClientID : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long IDField;
        
        private global::System.ComponentModel.PropertyChangedEventHandler ClientIDPropertyChanged;

        public static implicit operator GardaRia.Web.Services.Client.CollaborationWebService.ClientID(GardaRia.Web.Services.Client.CollaborationWebService.ClientIDEx value)
        {
            return GardaRia.Web.Services.Client.Casting<GardaRia.Web.Services.Client.CollaborationWebService.ClientIDEx, GardaRia.Web.Services.Client.CollaborationWebService.ClientID>.Default.Cast(value);
        }

        public static implicit operator GardaRia.Web.Services.Client.CollaborationWebService.ClientIDEx(GardaRia.Web.Services.Client.CollaborationWebService.ClientID value)
        {
            return GardaRia.Web.Services.Client.Casting<GardaRia.Web.Services.Client.CollaborationWebService.ClientIDEx, GardaRia.Web.Services.Client.CollaborationWebService.ClientID>.Default.CastEx(value);
        }
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal long ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.ClientIDPropertyChanged;
                global::System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                do
                {
                    expectedHandler = propertyChanged;
                    global::System.ComponentModel.PropertyChangedEventHandler updatedHandler = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Combine(expectedHandler, value);
                    propertyChanged = global::System.Threading.Interlocked.CompareExchange<global::System.ComponentModel.PropertyChangedEventHandler>(ref this.ClientIDPropertyChanged, updatedHandler, expectedHandler);
                }
                while ((object)propertyChanged != (object)expectedHandler);
            }
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.ClientIDPropertyChanged;
                global::System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                do
                {
                    expectedHandler = propertyChanged;
                    global::System.ComponentModel.PropertyChangedEventHandler updatedHandler = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Remove(expectedHandler, value);
                    propertyChanged = global::System.Threading.Interlocked.CompareExchange<global::System.ComponentModel.PropertyChangedEventHandler>(ref this.ClientIDPropertyChanged, updatedHandler, expectedHandler);
                }
                while ((object)propertyChanged != (object)expectedHandler);
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.ClientIDPropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ServerID", Namespace="http://www.gardaria.com/")]
    internal class ServerID : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long IDField;
        
        private global::System.ComponentModel.PropertyChangedEventHandler ServerIDPropertyChanged;

        public static implicit operator GardaRia.Web.Services.Client.CollaborationWebService.ServerID(GardaRia.Web.Services.Client.CollaborationWebService.ServerIDEx value)
        {
            return GardaRia.Web.Services.Client.Casting<GardaRia.Web.Services.Client.CollaborationWebService.ServerIDEx, GardaRia.Web.Services.Client.CollaborationWebService.ServerID>.Default.Cast(value);
        }

        public static implicit operator GardaRia.Web.Services.Client.CollaborationWebService.ServerIDEx(GardaRia.Web.Services.Client.CollaborationWebService.ServerID value)
        {
            return GardaRia.Web.Services.Client.Casting<GardaRia.Web.Services.Client.CollaborationWebService.ServerIDEx, GardaRia.Web.Services.Client.CollaborationWebService.ServerID>.Default.CastEx(value);
        }
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal long ID {
            get {
                return this.IDField;
            }
            set {
                if ((this.IDField.Equals(value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.ServerIDPropertyChanged;
                global::System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                do
                {
                    expectedHandler = propertyChanged;
                    global::System.ComponentModel.PropertyChangedEventHandler updatedHandler = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Combine(expectedHandler, value);
                    propertyChanged = global::System.Threading.Interlocked.CompareExchange<global::System.ComponentModel.PropertyChangedEventHandler>(ref this.ServerIDPropertyChanged, updatedHandler, expectedHandler);
                }
                while ((object)propertyChanged != (object)expectedHandler);
            }
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.ServerIDPropertyChanged;
                global::System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                do
                {
                    expectedHandler = propertyChanged;
                    global::System.ComponentModel.PropertyChangedEventHandler updatedHandler = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Remove(expectedHandler, value);
                    propertyChanged = global::System.Threading.Interlocked.CompareExchange<global::System.ComponentModel.PropertyChangedEventHandler>(ref this.ServerIDPropertyChanged, updatedHandler, expectedHandler);
                }
                while ((object)propertyChanged != (object)expectedHandler);
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.ServerIDPropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="ClientLink", Namespace="http://www.gardaria.com/")]
    internal class ClientLink : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private GardaRia.Web.Services.Client.CollaborationWebService.ServerID FromIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private GardaRia.Web.Services.Client.CollaborationWebService.ClientID IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsDeletedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private GardaRia.Web.Services.Client.CollaborationWebService.ServerID ToIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TypeField;
        
        private global::System.ComponentModel.PropertyChangedEventHandler ClientLinkPropertyChanged;

        public static explicit operator GardaRia.Web.Services.Client.CollaborationWebService.ClientLink(GardaRia.Web.Services.Client.CollaborationWebService.ClientLinkEx value)
        {
            return GardaRia.Web.Services.Client.Casting<GardaRia.Web.Services.Client.CollaborationWebService.ClientLinkEx, GardaRia.Web.Services.Client.CollaborationWebService.ClientLink>.Default.Cast(value);
        }

        public static implicit operator GardaRia.Web.Services.Client.CollaborationWebService.ClientLinkEx(GardaRia.Web.Services.Client.CollaborationWebService.ClientLink value)
        {
            return GardaRia.Web.Services.Client.Casting<GardaRia.Web.Services.Client.CollaborationWebService.ClientLinkEx, GardaRia.Web.Services.Client.CollaborationWebService.ClientLink>.Default.CastEx(value);
        }
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal GardaRia.Web.Services.Client.CollaborationWebService.ServerID FromId {
            get {
                return this.FromIdField;
            }
            set {
                if ((object.ReferenceEquals(this.FromIdField, value) != true)) {
                    this.FromIdField = value;
                    this.RaisePropertyChanged("FromId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal GardaRia.Web.Services.Client.CollaborationWebService.ClientID ID {
            get {
                return this.IDField;
            }
            set {
                if ((object.ReferenceEquals(this.IDField, value) != true)) {
                    this.IDField = value;
                    this.RaisePropertyChanged("ID");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal bool IsDeleted {
            get {
                return this.IsDeletedField;
            }
            set {
                if ((this.IsDeletedField.Equals(value) != true)) {
                    this.IsDeletedField = value;
                    this.RaisePropertyChanged("IsDeleted");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal GardaRia.Web.Services.Client.CollaborationWebService.ServerID ToId {
            get {
                return this.ToIdField;
            }
            set {
                if ((object.ReferenceEquals(this.ToIdField, value) != true)) {
                    this.ToIdField = value;
                    this.RaisePropertyChanged("ToId");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal int Type {
            get {
                return this.TypeField;
            }
            set {
                if ((this.TypeField.Equals(value) != true)) {
                    this.TypeField = value;
                    this.RaisePropertyChanged("Type");
                }
            }
        }
        
        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.ClientLinkPropertyChanged;
                global::System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                do
                {
                    expectedHandler = propertyChanged;
                    global::System.ComponentModel.PropertyChangedEventHandler updatedHandler = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Combine(expectedHandler, value);
                    propertyChanged = global::System.Threading.Interlocked.CompareExchange<global::System.ComponentModel.PropertyChangedEventHandler>(ref this.ClientLinkPropertyChanged, updatedHandler, expectedHandler);
                }
                while ((object)propertyChanged != (object)expectedHandler);
            }
            remove {
                global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.ClientLinkPropertyChanged;
                global::System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                do
                {
                    expectedHandler = propertyChanged;
                    global::System.ComponentModel.PropertyChangedEventHandler updatedHandler = (global::System.ComponentModel.PropertyChangedEventHandler)global::System.Delegate.Remove(expectedHandler, value);
                    propertyChanged = global::System.Threading.Interlocked.CompareExchange<global::System.ComponentModel.PropertyChangedEventHandler>(ref this.ClientLinkPropertyChanged, updatedHandler, expectedHandler);
                }
                while ((object)propertyChanged != (object)expectedHandler);
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.ClientLinkPropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
#pragma warning restore 1591
