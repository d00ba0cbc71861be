/*
 * Defines the data contracts that carry results and arguments for the collaboration web service,
 * in the service's XML namespace, for the DataContractSerializer. Each class follows one pattern:
 * private backing fields, internal DataMember properties whose setters raise PropertyChanged only
 * when the value changes, an ExtensionData slot, and a pair of conversion operators to and from a
 * matching Ex type. The operators hand all copying to the shared Casting<TEx, T>.Default instance
 * for that pair, so code elsewhere can pass the Ex form and the wire form interchangeably. The
 * result classes share Handled and ex members, and each adds its own payload.
 */
namespace GardaRia.Web.Services.Client.CollaborationWebService {
    /// <summary>
    /// Result of a workspace content update, carrying a Handled flag, a Response string and a
    /// WebException. The Name and Namespace in DataContractAttribute fix the XML element name and
    /// namespace, so changing them breaks matching with the service's messages.
    /// </summary>
    [global::System.Serializable]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="UpdateWorkspaceContentResult", Namespace="http://www.gardaria.com/")]
    internal class UpdateWorkspaceContentResult : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Excluded from [Serializable] formatter serialization, so a binary copy of this object
        /// drops any unknown data kept from a received message.
        /// </summary>
        [global::System.NonSerialized]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets formatter deserialization accept data without this field, leaving it
        /// at its default, here false.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalField]
        private bool HandledField;
        
        [global::System.Runtime.Serialization.OptionalField]
        private string ResponseField;
        
        [global::System.Runtime.Serialization.OptionalField]
        private WebException exField;
        
        /// <summary>
        /// Through IExtensibleDataObject, the serializer stores elements it does not recognise here
        /// on read and writes them back on write, so a newer message passes through this older
        /// contract without loss. Browsable(false) keeps it out of property grids.
        /// </summary>
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// DataMember works on internal members too, so the serializer reads and writes this
        /// property even though outside assemblies cannot; the wire name is the property name,
        /// "Handled".
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Handled {
            get {
                return this.HandledField;
            }
            set {
                // Value types compare with Equals: setting false over false raises no event, while
                // false to true raises one PropertyChanged("Handled").
                if ((this.HandledField.Equals(value) != true)) {
                    this.HandledField = value;
                    this.RaisePropertyChanged("Handled");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string Response {
            get {
                return this.ResponseField;
            }
            set {
                // Reference comparison only: assigning a different string instance with the same
                // text still counts as a change and raises the event, while assigning the same
                // instance, or null over null, does not.
                if ((object.ReferenceEquals(this.ResponseField, value) != true)) {
                    this.ResponseField = value;
                    this.RaisePropertyChanged("Response");
                }
            }
        }
        
        /// <summary>
        /// The lower-case member name is also the wire element name "ex", so renaming the property
        /// changes the contract unless a DataMember Name is given.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        /// <summary>
        /// Called only from setters after the field is updated, so handlers see the new value when
        /// they read the property.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Copying the delegate to a local before the null check means a handler removed on
            // another thread between the check and the call cannot leave a null delegate to
            // invoke.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit because Cast turns the Ex form into this wire form; both directions use the
        /// same Casting&lt;UpdateWorkspaceContentResultEx, UpdateWorkspaceContentResult&gt;.Default
        /// instance, with Cast for Ex to wire and CastEx for wire to Ex.
        /// </summary>
        public static explicit operator UpdateWorkspaceContentResult(UpdateWorkspaceContentResultEx value)
        {
            return Casting<UpdateWorkspaceContentResultEx, UpdateWorkspaceContentResult>.Default.Cast(value);
        }

        /// <summary>
        /// Implicit, so a received result can be assigned straight to an
        /// UpdateWorkspaceContentResultEx variable or argument without a cast.
        /// </summary>
        public static implicit operator UpdateWorkspaceContentResultEx(UpdateWorkspaceContentResult value)
        {
            return Casting<UpdateWorkspaceContentResultEx, UpdateWorkspaceContentResult>.Default.CastEx(value);
        }
    }
    
    /// <summary>
    /// Arguments sent for a client exchange update: a DataRequestArgs payload, a Conversion string,
    /// a PreClean flag and a Table string. Unlike the result classes, the conversion directions are
    /// swapped here, so an Ex object can be passed where the wire type is expected.
    /// </summary>
    [global::System.Serializable]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="UpdateClientExchangeArgs", Namespace="http://www.gardaria.com/")]
    internal class UpdateClientExchangeArgs : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerialized]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// Nested contract type, serialized as a child element; its own members follow its
        /// contract, not this class's.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalField]
        private DataRequestArgs ArgsField;
        
        [global::System.Runtime.Serialization.OptionalField]
        private string ConversionField;
        
        [global::System.Runtime.Serialization.OptionalField]
        private bool PreCleanField;
        
        [global::System.Runtime.Serialization.OptionalField]
        private string TableField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Setting a new DataRequestArgs instance raises "Args", but changing members inside the
        /// existing instance raises nothing here, since only the reference is compared.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal string Conversion {
            get {
                return this.ConversionField;
            }
            set {
                if ((object.ReferenceEquals(this.ConversionField, value) != true)) {
                    this.ConversionField = value;
                    this.RaisePropertyChanged("Conversion");
                }
            }
        }
        
        /// <summary>
        /// Default false, both when unset and when formatter deserialization finds no value for the
        /// field.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal bool PreClean {
            get {
                return this.PreCleanField;
            }
            set {
                if ((this.PreCleanField.Equals(value) != true)) {
                    this.PreCleanField = value;
                    this.RaisePropertyChanged("PreClean");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            // Same snapshot pattern as the other classes; each class declares its own event and
            // raiser, so none share handlers.
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Implicit from the Ex form, so callers can pass an UpdateClientExchangeArgsEx to a member
        /// taking UpdateClientExchangeArgs; Cast builds the wire form.
        /// </summary>
        public static implicit operator UpdateClientExchangeArgs(UpdateClientExchangeArgsEx value)
        {
            return Casting<UpdateClientExchangeArgsEx, UpdateClientExchangeArgs>.Default.Cast(value);
        }

        /// <summary>
        /// Explicit back to the Ex form, so code must write (UpdateClientExchangeArgsEx) to convert
        /// a wire object; CastEx does the copy.
        /// </summary>
        public static explicit operator UpdateClientExchangeArgsEx(UpdateClientExchangeArgs value)
        {
            return Casting<UpdateClientExchangeArgsEx, UpdateClientExchangeArgs>.Default.CastEx(value);
        }
    }
    
    /// <summary>
    /// Result of a client exchange update, reporting Handled, Updated, the UndefinedItems ids and a
    /// WebException, with the same conversion directions as the other result classes.
    /// </summary>
    [global::System.Serializable]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="UpdateClientExchangeResult", Namespace="http://www.gardaria.com/")]
    internal class UpdateClientExchangeResult : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerialized]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalField]
        private bool HandledField;

        /// <summary>
        /// May be null or empty after deserialization, depending on what the message held; readers
        /// should check before indexing.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalField]
        private long[] UndefinedItemsField;
        
        [global::System.Runtime.Serialization.OptionalField]
        private bool UpdatedField;
        
        [global::System.Runtime.Serialization.OptionalField]
        private WebException exField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal long[] UndefinedItems {
            get {
                return this.UndefinedItemsField;
            }
            set {
                // The array is compared by reference, so writing into the existing array's
                // elements raises no PropertyChanged; only assigning a different array, or null,
                // does.
                if ((object.ReferenceEquals(this.UndefinedItemsField, value) != true)) {
                    this.UndefinedItemsField = value;
                    this.RaisePropertyChanged("UndefinedItems");
                }
            }
        }
        
        /// <summary>
        /// Kept apart from Handled on the wire: a result can carry Handled and Updated with
        /// different values, and each setter raises its own event name.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Updated {
            get {
                return this.UpdatedField;
            }
            set {
                if ((this.UpdatedField.Equals(value) != true)) {
                    this.UpdatedField = value;
                    this.RaisePropertyChanged("Updated");
                }
            }
        }
        
        /// <summary>
        /// Each result class declares its own ex member of the same WebException contract type, so
        /// code that reads errors must do so per class.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        public static explicit operator UpdateClientExchangeResult(UpdateClientExchangeResultEx value)
        {
            return Casting<UpdateClientExchangeResultEx, UpdateClientExchangeResult>.Default.Cast(value);
        }

        public static implicit operator UpdateClientExchangeResultEx(UpdateClientExchangeResult value)
        {
            return Casting<UpdateClientExchangeResultEx, UpdateClientExchangeResult>.Default.CastEx(value);
        }
    }
    
    /// <summary>
    /// Result of a view-permission query, carrying the Can answer alongside Handled and ex.
    /// </summary>
    [global::System.Serializable]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="CanViewResult", Namespace="http://www.gardaria.com/")]
    internal class CanViewResult : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerialized]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalField]
        private bool CanField;
        
        [global::System.Runtime.Serialization.OptionalField]
        private bool HandledField;
        
        [global::System.Runtime.Serialization.OptionalField]
        private WebException exField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Defaults to false, so a message lacking this element reads the same as an explicit
        /// false.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal bool Can {
            get {
                return this.CanField;
            }
            set {
                if ((this.CanField.Equals(value) != true)) {
                    this.CanField = value;
                    this.RaisePropertyChanged("Can");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit conversion from CanViewResultEx through Casting&lt;CanViewResultEx,
        /// CanViewResult&gt;.Default.Cast.
        /// </summary>
        public static explicit operator CanViewResult(CanViewResultEx value)
        {
            return Casting<CanViewResultEx, CanViewResult>.Default.Cast(value);
        }

        /// <summary>
        /// Implicit conversion to CanViewResultEx, so results can be returned where the Ex type is
        /// expected; CastEx does the copy.
        /// </summary>
        public static implicit operator CanViewResultEx(CanViewResult value)
        {
            return Casting<CanViewResultEx, CanViewResult>.Default.CastEx(value);
        }
    }
    
    /// <summary>
    /// Result of a user information lookup, carrying a UserInfo payload with Handled and ex.
    /// </summary>
    [global::System.Serializable]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="GetUserInfoResult", Namespace="http://www.gardaria.com/")]
    internal class GetUserInfoResult : object, global::System.Runtime.Serialization.IExtensibleDataObject, global::System.ComponentModel.INotifyPropertyChanged {
        
        [global::System.NonSerialized]
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [global::System.Runtime.Serialization.OptionalField]
        private bool HandledField;
        
        /// <summary>
        /// Holds the nested UserInfo contract; stays null if the message carries no Info element.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalField]
        private UserInfo InfoField;
        
        [global::System.Runtime.Serialization.OptionalField]
        private WebException exField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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
        
        /// <summary>
        /// Replacing Info with another UserInfo instance raises "Info"; editing the current
        /// instance's members does not notify through this class.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        internal UserInfo Info {
            get {
                return this.InfoField;
            }
            set {
                if ((object.ReferenceEquals(this.InfoField, value) != true)) {
                    this.InfoField = value;
                    this.RaisePropertyChanged("Info");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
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

        public event global::System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            global::System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new global::System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Explicit conversion from GetUserInfoResultEx; Cast on the shared
        /// Casting&lt;GetUserInfoResultEx, GetUserInfoResult&gt;.Default instance builds the wire
        /// object.
        /// </summary>
        public static explicit operator GetUserInfoResult(GetUserInfoResultEx value)
        {
            return Casting<GetUserInfoResultEx, GetUserInfoResult>.Default.Cast(value);
        }

        /// <summary>
        /// Implicit conversion to GetUserInfoResultEx through CastEx on the same Casting instance,
        /// matching the direction used by the other result classes.
        /// </summary>
        public static implicit operator GetUserInfoResultEx(GetUserInfoResult value)
        {
            return Casting<GetUserInfoResultEx, GetUserInfoResult>.Default.CastEx(value);
        }
    }
}
