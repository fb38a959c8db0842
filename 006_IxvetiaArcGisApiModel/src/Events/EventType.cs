using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Events
{
    /// <summary>
    /// Kind of an event sent to the clients. Values 0 to 13 are the wire values of the generated
    /// client copies. The connector commands' names stand for the ConnectorAction* member they
    /// raise; they carry no EnumMember, so they are sent under that member's name.
    /// </summary>
    [DataContract(Name = "EventType", Namespace = "http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Events")]
    public enum EventType : int
    {
        [EnumMember] LayerRenamed = 0,
        [EnumMember] LayerMoved = 1,
        [EnumMember] LayerRemoved = 2,
        [EnumMember] LayerAdded = 3,
        [EnumMember] MapPublished = 4,
        [EnumMember] MapStateChanged = 6,
        [EnumMember] ConnectorActionBookmarks = 7,
        [EnumMember] ConnectorActionRepModels = 8,
        [EnumMember] ConnectorActionSelectionColor = 9,
        [EnumMember] ConnectorActionToc = 10,
        [EnumMember] ConnectorActionUserManagement = 11,
        [EnumMember] LayerContentChanged = 12,
        [EnumMember] HttpResponseMessage = 13,
        [EnumMember] ConnectorActionSynchronizeTOC = 14,
        [EnumMember] ApiStopped = 15,
        [EnumMember] Timeout = 16,
        // read by the Standalone's event handler (ProjectViewModel); no connector here sends them
        [EnumMember] RuntimeTocExpandChanged = 17,
        [EnumMember] ConnectToMapServices = 18,

        // names used by the ArcMap commands
        SyncBookmarks = ConnectorActionBookmarks,
        RepModel = ConnectorActionRepModels,
        SelectionColor = ConnectorActionSelectionColor,
        Toc = ConnectorActionToc,
        UserManagement = ConnectorActionUserManagement,

        // names used by the ArcGIS Pro buttons
        GET_BOOKMARKS = ConnectorActionBookmarks,
        GET_REPORTMODEL = ConnectorActionRepModels,
        GET_SELECTIONCOLOR = ConnectorActionSelectionColor,
        GET_GENERALTOC = ConnectorActionToc,
        GET_USERMANAGEMENT = ConnectorActionUserManagement,
        GET_TOC = ConnectorActionSynchronizeTOC,

        ConnectorActionRepModel = ConnectorActionRepModels,
    }
}
