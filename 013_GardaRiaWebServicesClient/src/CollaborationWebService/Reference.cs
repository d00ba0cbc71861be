namespace GardaRia.Web.Services.Client.CollaborationWebService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetChangesResult", Namespace="http://collaboration.example/")]
    internal class GetChangesResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ClientID[] ClientAddedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MappingID[] ClientDeletedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MappingID[] ClientModifiedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MappingID[] ConflictsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HandledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MappingID[] ServerDeletedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MappingID[] ServerModifiedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WebException exField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal ClientID[] ClientAdded {
            get {
                return this.ClientAddedField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientAddedField, value) != true)) {
                    this.ClientAddedField = value;
                    this.RaisePropertyChanged("ClientAdded");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal MappingID[] ClientDeleted {
            get {
                return this.ClientDeletedField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientDeletedField, value) != true)) {
                    this.ClientDeletedField = value;
                    this.RaisePropertyChanged("ClientDeleted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal MappingID[] ClientModified {
            get {
                return this.ClientModifiedField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientModifiedField, value) != true)) {
                    this.ClientModifiedField = value;
                    this.RaisePropertyChanged("ClientModified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal MappingID[] Conflicts {
            get {
                return this.ConflictsField;
            }
            set {
                if ((object.ReferenceEquals(this.ConflictsField, value) != true)) {
                    this.ConflictsField = value;
                    this.RaisePropertyChanged("Conflicts");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled {
            get {
                return this.HandledField;
            }
            set {
                if ((this.HandledField.Equals(value) != true)) {
                    this.HandledField = value;
                    this.RaisePropertyChanged("Handled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal MappingID[] ServerDeleted {
            get {
                return this.ServerDeletedField;
            }
            set {
                if ((object.ReferenceEquals(this.ServerDeletedField, value) != true)) {
                    this.ServerDeletedField = value;
                    this.RaisePropertyChanged("ServerDeleted");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal MappingID[] ServerModified {
            get {
                return this.ServerModifiedField;
            }
            set {
                if ((object.ReferenceEquals(this.ServerModifiedField, value) != true)) {
                    this.ServerModifiedField = value;
                    this.RaisePropertyChanged("ServerModified");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex {
            get {
                return this.exField;
            }
            set {
                if ((object.ReferenceEquals(this.exField, value) != true)) {
                    this.exField = value;
                    this.RaisePropertyChanged("ex");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                currentHandler = this.PropertyChangedEvent;
                do {
                    expectedHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler updatedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(expectedHandler, value)));
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, updatedHandler, expectedHandler);
                }
                    while (((object)currentHandler != (object)expectedHandler));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                currentHandler = this.PropertyChangedEvent;
                do {
                    expectedHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler updatedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(expectedHandler, value)));
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, updatedHandler, expectedHandler);
                }
                    while (((object)currentHandler != (object)expectedHandler));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public static explicit operator GetChangesResult(GetChangesResultEx value) {
            return Casting<GetChangesResultEx, GetChangesResult>.Default.Cast(value);
        }
        
        public static implicit operator GetChangesResultEx(GetChangesResult value) {
            return Casting<GetChangesResultEx, GetChangesResult>.Default.CastEx(value);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="MappingID", Namespace="http://collaboration.example/")]
    internal class MappingID : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ClientID ClientIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ServerID ServerIDField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal ClientID ClientID {
            get {
                return this.ClientIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientIDField, value) != true)) {
                    this.ClientIDField = value;
                    this.RaisePropertyChanged("ClientID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal ServerID ServerID {
            get {
                return this.ServerIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ServerIDField, value) != true)) {
                    this.ServerIDField = value;
                    this.RaisePropertyChanged("ServerID");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                currentHandler = this.PropertyChangedEvent;
                do {
                    expectedHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler updatedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(expectedHandler, value)));
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, updatedHandler, expectedHandler);
                }
                    while (((object)currentHandler != (object)expectedHandler));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                currentHandler = this.PropertyChangedEvent;
                do {
                    expectedHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler updatedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(expectedHandler, value)));
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, updatedHandler, expectedHandler);
                }
                    while (((object)currentHandler != (object)expectedHandler));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public static implicit operator MappingID(MappingIDEx value) {
            return Casting<MappingIDEx, MappingID>.Default.Cast(value);
        }
        
        public static implicit operator MappingIDEx(MappingID value) {
            return Casting<MappingIDEx, MappingID>.Default.CastEx(value);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetNewItemsArgs", Namespace="http://collaboration.example/")]
    internal class GetNewItemsArgs : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DataRequestArgs ArgsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TableField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long WorkspaceField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args {
            get {
                return this.ArgsField;
            }
            set {
                if ((object.ReferenceEquals(this.ArgsField, value) != true)) {
                    this.ArgsField = value;
                    this.RaisePropertyChanged("Args");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal string Table {
            get {
                return this.TableField;
            }
            set {
                if ((object.ReferenceEquals(this.TableField, value) != true)) {
                    this.TableField = value;
                    this.RaisePropertyChanged("Table");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long Workspace {
            get {
                return this.WorkspaceField;
            }
            set {
                if ((this.WorkspaceField.Equals(value) != true)) {
                    this.WorkspaceField = value;
                    this.RaisePropertyChanged("Workspace");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                currentHandler = this.PropertyChangedEvent;
                do {
                    expectedHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler updatedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(expectedHandler, value)));
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, updatedHandler, expectedHandler);
                }
                    while (((object)currentHandler != (object)expectedHandler));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                currentHandler = this.PropertyChangedEvent;
                do {
                    expectedHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler updatedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(expectedHandler, value)));
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, updatedHandler, expectedHandler);
                }
                    while (((object)currentHandler != (object)expectedHandler));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public static implicit operator GetNewItemsArgs(GetNewItemsArgsEx value) {
            return Casting<GetNewItemsArgsEx, GetNewItemsArgs>.Default.Cast(value);
        }
        
        public static explicit operator GetNewItemsArgsEx(GetNewItemsArgs value) {
            return Casting<GetNewItemsArgsEx, GetNewItemsArgs>.Default.CastEx(value);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GetNewItemsResult", Namespace="http://collaboration.example/")]
    internal class GetNewItemsResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SerializableElementIdentifier[] ElementsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HandledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ServerID[] ServerAddedField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private WebException exField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal SerializableElementIdentifier[] Elements {
            get {
                return this.ElementsField;
            }
            set {
                if ((object.ReferenceEquals(this.ElementsField, value) != true)) {
                    this.ElementsField = value;
                    this.RaisePropertyChanged("Elements");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled {
            get {
                return this.HandledField;
            }
            set {
                if ((this.HandledField.Equals(value) != true)) {
                    this.HandledField = value;
                    this.RaisePropertyChanged("Handled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal ServerID[] ServerAdded {
            get {
                return this.ServerAddedField;
            }
            set {
                if ((object.ReferenceEquals(this.ServerAddedField, value) != true)) {
                    this.ServerAddedField = value;
                    this.RaisePropertyChanged("ServerAdded");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal WebException ex {
            get {
                return this.exField;
            }
            set {
                if ((object.ReferenceEquals(this.exField, value) != true)) {
                    this.exField = value;
                    this.RaisePropertyChanged("ex");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                currentHandler = this.PropertyChangedEvent;
                do {
                    expectedHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler updatedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(expectedHandler, value)));
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, updatedHandler, expectedHandler);
                }
                    while (((object)currentHandler != (object)expectedHandler));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                currentHandler = this.PropertyChangedEvent;
                do {
                    expectedHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler updatedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(expectedHandler, value)));
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, updatedHandler, expectedHandler);
                }
                    while (((object)currentHandler != (object)expectedHandler));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public static explicit operator GetNewItemsResult(GetNewItemsResultEx value) {
            return Casting<GetNewItemsResultEx, GetNewItemsResult>.Default.Cast(value);
        }
        
        public static implicit operator GetNewItemsResultEx(GetNewItemsResult value) {
            return Casting<GetNewItemsResultEx, GetNewItemsResult>.Default.CastEx(value);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="UpdateLinksArgs", Namespace="http://collaboration.example/")]
    internal class UpdateLinksArgs : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private DataRequestArgs ArgsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LastField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ClientLink[] LinksField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long WorkspaceField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal DataRequestArgs Args {
            get {
                return this.ArgsField;
            }
            set {
                if ((object.ReferenceEquals(this.ArgsField, value) != true)) {
                    this.ArgsField = value;
                    this.RaisePropertyChanged("Args");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Last {
            get {
                return this.LastField;
            }
            set {
                if ((this.LastField.Equals(value) != true)) {
                    this.LastField = value;
                    this.RaisePropertyChanged("Last");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal ClientLink[] Links {
            get {
                return this.LinksField;
            }
            set {
                if ((object.ReferenceEquals(this.LinksField, value) != true)) {
                    this.LinksField = value;
                    this.RaisePropertyChanged("Links");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        internal long Workspace {
            get {
                return this.WorkspaceField;
            }
            set {
                if ((this.WorkspaceField.Equals(value) != true)) {
                    this.WorkspaceField = value;
                    this.RaisePropertyChanged("Workspace");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                currentHandler = this.PropertyChangedEvent;
                do {
                    expectedHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler updatedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(expectedHandler, value)));
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, updatedHandler, expectedHandler);
                }
                    while (((object)currentHandler != (object)expectedHandler));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler currentHandler;
                System.ComponentModel.PropertyChangedEventHandler expectedHandler;
                currentHandler = this.PropertyChangedEvent;
                do {
                    expectedHandler = currentHandler;
                    System.ComponentModel.PropertyChangedEventHandler updatedHandler = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(expectedHandler, value)));
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, updatedHandler, expectedHandler);
                }
                    while (((object)currentHandler != (object)expectedHandler));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
        
        public static implicit operator UpdateLinksArgs(UpdateLinksArgsEx value) {
            return Casting<UpdateLinksArgsEx, UpdateLinksArgs>.Default.Cast(value);
        }
        
        public static explicit operator UpdateLinksArgsEx(UpdateLinksArgs value) {
            return Casting<UpdateLinksArgsEx, UpdateLinksArgs>.Default.CastEx(value);
        }
    }
}
