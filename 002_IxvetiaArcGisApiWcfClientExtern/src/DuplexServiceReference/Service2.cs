namespace Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LayerEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerAddedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerRemovedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerRenamedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerMovedEvent))]
    public class LayerEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.Event {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid LayerIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid MapIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MapNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MapUriField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Ixvetia.ArcGisApi.Model.BaseLayer NewLayerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Ixvetia.ArcGisApi.Model.BaseLayer OldLayerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] TotalPathField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid LayerID {
            get {
                return this.LayerIDField;
            }
            set {
                if ((this.LayerIDField.Equals(value) != true)) {
                    this.LayerIDField = value;
                    this.RaisePropertyChanged("LayerID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid MapId {
            get {
                return this.MapIdField;
            }
            set {
                if ((this.MapIdField.Equals(value) != true)) {
                    this.MapIdField = value;
                    this.RaisePropertyChanged("MapId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MapName {
            get {
                return this.MapNameField;
            }
            set {
                if ((object.ReferenceEquals(this.MapNameField, value) != true)) {
                    this.MapNameField = value;
                    this.RaisePropertyChanged("MapName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MapUri {
            get {
                return this.MapUriField;
            }
            set {
                if ((object.ReferenceEquals(this.MapUriField, value) != true)) {
                    this.MapUriField = value;
                    this.RaisePropertyChanged("MapUri");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Ixvetia.ArcGisApi.Model.BaseLayer NewLayer {
            get {
                return this.NewLayerField;
            }
            set {
                if ((object.ReferenceEquals(this.NewLayerField, value) != true)) {
                    this.NewLayerField = value;
                    this.RaisePropertyChanged("NewLayer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Ixvetia.ArcGisApi.Model.BaseLayer OldLayer {
            get {
                return this.OldLayerField;
            }
            set {
                if ((object.ReferenceEquals(this.OldLayerField, value) != true)) {
                    this.OldLayerField = value;
                    this.RaisePropertyChanged("OldLayer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] TotalPath {
            get {
                return this.TotalPathField;
            }
            set {
                if ((object.ReferenceEquals(this.TotalPathField, value) != true)) {
                    this.TotalPathField = value;
                    this.RaisePropertyChanged("TotalPath");
                }
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Event", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapStateChangedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapAddedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapRenamedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapRemovedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapPublishedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerContentChangedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionBookmarksEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionRepModelEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionSelectionColorEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionTocEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionUserManagementEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.HttpResponseMessageEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerAddedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerRemovedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerRenamedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerMovedEvent))]
    public class Event : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid ConnectorInstanceIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid IDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.EventType TypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime UtcEventTimeField;
        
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
        public System.Guid ConnectorInstanceID {
            get {
                return this.ConnectorInstanceIDField;
            }
            set {
                if ((this.ConnectorInstanceIDField.Equals(value) != true)) {
                    this.ConnectorInstanceIDField = value;
                    this.RaisePropertyChanged("ConnectorInstanceID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid ID {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.EventType Type {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UtcEventTime {
            get {
                return this.UtcEventTimeField;
            }
            set {
                if ((this.UtcEventTimeField.Equals(value) != true)) {
                    this.UtcEventTimeField = value;
                    this.RaisePropertyChanged("UtcEventTime");
                }
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MapStateChangedEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapAddedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapRenamedEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapRemovedEvent))]
    public class MapStateChangedEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.Event {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapChangedEventType MapChangedTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MapNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MapUriField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapChangedEventType MapChangedType {
            get {
                return this.MapChangedTypeField;
            }
            set {
                if ((this.MapChangedTypeField.Equals(value) != true)) {
                    this.MapChangedTypeField = value;
                    this.RaisePropertyChanged("MapChangedType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MapName {
            get {
                return this.MapNameField;
            }
            set {
                if ((object.ReferenceEquals(this.MapNameField, value) != true)) {
                    this.MapNameField = value;
                    this.RaisePropertyChanged("MapName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MapUri {
            get {
                return this.MapUriField;
            }
            set {
                if ((object.ReferenceEquals(this.MapUriField, value) != true)) {
                    this.MapUriField = value;
                    this.RaisePropertyChanged("MapUri");
                }
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MapRenamedEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    public class MapRenamedEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapStateChangedEvent {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OldMapNameField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OldMapName {
            get {
                return this.OldMapNameField;
            }
            set {
                if ((object.ReferenceEquals(this.OldMapNameField, value) != true)) {
                    this.OldMapNameField = value;
                    this.RaisePropertyChanged("OldMapName");
                }
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MapPublishedEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    public class MapPublishedEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.Event {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid Id1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid IdOfMapWithSameNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OrganisationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PortalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UrlField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserField;
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="Id")]
        public System.Guid Id1 {
            get {
                return this.Id1Field;
            }
            set {
                if ((this.Id1Field.Equals(value) != true)) {
                    this.Id1Field = value;
                    this.RaisePropertyChanged("Id1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid IdOfMapWithSameName {
            get {
                return this.IdOfMapWithSameNameField;
            }
            set {
                if ((this.IdOfMapWithSameNameField.Equals(value) != true)) {
                    this.IdOfMapWithSameNameField = value;
                    this.RaisePropertyChanged("IdOfMapWithSameName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Organisation {
            get {
                return this.OrganisationField;
            }
            set {
                if ((object.ReferenceEquals(this.OrganisationField, value) != true)) {
                    this.OrganisationField = value;
                    this.RaisePropertyChanged("Organisation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Portal {
            get {
                return this.PortalField;
            }
            set {
                if ((object.ReferenceEquals(this.PortalField, value) != true)) {
                    this.PortalField = value;
                    this.RaisePropertyChanged("Portal");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Url {
            get {
                return this.UrlField;
            }
            set {
                if ((object.ReferenceEquals(this.UrlField, value) != true)) {
                    this.UrlField = value;
                    this.RaisePropertyChanged("Url");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string User {
            get {
                return this.UserField;
            }
            set {
                if ((object.ReferenceEquals(this.UserField, value) != true)) {
                    this.UserField = value;
                    this.RaisePropertyChanged("User");
                }
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LayerContentChangedEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    public class LayerContentChangedEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.Event {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerContentChangedEvent.ContentChangedType ChangedTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] ContentStringsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Ixvetia.ArcGisApi.Model.BaseLayer LayerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid MapIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MapNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MapUriField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerContentChangedEvent.ContentChangedType ChangedType {
            get {
                return this.ChangedTypeField;
            }
            set {
                if ((this.ChangedTypeField.Equals(value) != true)) {
                    this.ChangedTypeField = value;
                    this.RaisePropertyChanged("ChangedType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] ContentStrings {
            get {
                return this.ContentStringsField;
            }
            set {
                if ((object.ReferenceEquals(this.ContentStringsField, value) != true)) {
                    this.ContentStringsField = value;
                    this.RaisePropertyChanged("ContentStrings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Ixvetia.ArcGisApi.Model.BaseLayer Layer {
            get {
                return this.LayerField;
            }
            set {
                if ((object.ReferenceEquals(this.LayerField, value) != true)) {
                    this.LayerField = value;
                    this.RaisePropertyChanged("Layer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid MapId {
            get {
                return this.MapIdField;
            }
            set {
                if ((this.MapIdField.Equals(value) != true)) {
                    this.MapIdField = value;
                    this.RaisePropertyChanged("MapId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MapName {
            get {
                return this.MapNameField;
            }
            set {
                if ((object.ReferenceEquals(this.MapNameField, value) != true)) {
                    this.MapNameField = value;
                    this.RaisePropertyChanged("MapName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MapUri {
            get {
                return this.MapUriField;
            }
            set {
                if ((object.ReferenceEquals(this.MapUriField, value) != true)) {
                    this.MapUriField = value;
                    this.RaisePropertyChanged("MapUri");
                }
            }
        }
        
        [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
        [System.Runtime.Serialization.DataContractAttribute(Name="LayerContentChangedEvent.ContentChangedType", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
        public enum ContentChangedType {
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            LayerAliasNameChanged = 0,
            
            [System.Runtime.Serialization.EnumMemberAttribute()]
            FieldAliasNameChanged = 1,
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ConnectorActionEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionBookmarksEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionRepModelEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionSelectionColorEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionTocEvent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.ConnectorActionUserManagementEvent))]
    public class ConnectorActionEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.Event {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid SelectedMapIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid SelectedMapId {
            get {
                return this.SelectedMapIdField;
            }
            set {
                if ((this.SelectedMapIdField.Equals(value) != true)) {
                    this.SelectedMapIdField = value;
                    this.RaisePropertyChanged("SelectedMapId");
                }
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="HttpResponseMessageEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    public class HttpResponseMessageEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.Event {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DebugMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapErrorType ?MapErrorTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid MapIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.HttpResponseMessageEventType Type1Field;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DebugMessage {
            get {
                return this.DebugMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.DebugMessageField, value) != true)) {
                    this.DebugMessageField = value;
                    this.RaisePropertyChanged("DebugMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.MapErrorType ?MapErrorType {
            get {
                return this.MapErrorTypeField;
            }
            set {
                if ((this.MapErrorTypeField.Equals(value) != true)) {
                    this.MapErrorTypeField = value;
                    this.RaisePropertyChanged("MapErrorType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid MapId {
            get {
                return this.MapIdField;
            }
            set {
                if ((this.MapIdField.Equals(value) != true)) {
                    this.MapIdField = value;
                    this.RaisePropertyChanged("MapId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(Name="Type")]
        public Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.HttpResponseMessageEventType Type1 {
            get {
                return this.Type1Field;
            }
            set {
                if ((this.Type1Field.Equals(value) != true)) {
                    this.Type1Field = value;
                    this.RaisePropertyChanged("Type1");
                }
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LayerRenamedEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    public class LayerRenamedEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid NewLayerIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] NewTotalPathField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid NewLayerID {
            get {
                return this.NewLayerIDField;
            }
            set {
                if ((this.NewLayerIDField.Equals(value) != true)) {
                    this.NewLayerIDField = value;
                    this.RaisePropertyChanged("NewLayerID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] NewTotalPath {
            get {
                return this.NewTotalPathField;
            }
            set {
                if ((object.ReferenceEquals(this.NewTotalPathField, value) != true)) {
                    this.NewTotalPathField = value;
                    this.RaisePropertyChanged("NewTotalPath");
                }
            }
        }
    }
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LayerMovedEvent", Namespace="http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    public class LayerMovedEvent : Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference.LayerEvent {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Guid NewLayerIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string[] NewTotalPathField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Guid NewLayerID {
            get {
                return this.NewLayerIDField;
            }
            set {
                if ((this.NewLayerIDField.Equals(value) != true)) {
                    this.NewLayerIDField = value;
                    this.RaisePropertyChanged("NewLayerID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] NewTotalPath {
            get {
                return this.NewTotalPathField;
            }
            set {
                if ((object.ReferenceEquals(this.NewTotalPathField, value) != true)) {
                    this.NewTotalPathField = value;
                    this.RaisePropertyChanged("NewTotalPath");
                }
            }
        }
    }
}
