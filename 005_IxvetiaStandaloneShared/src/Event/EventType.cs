namespace Ixvetia.Standalone.Shared.Event
{
    /// <summary>
    /// Event kinds sent through the event aggregator. The numbers are set explicitly, so do not
    /// renumber or reuse them, because subscribers and stored values may compare them. New kinds go
    /// at the end with the next free number, currently 55.
    /// </summary>
    public enum EventType
    {
        REQUEST_SAVE_EVENT = 0,
        SAVED_EVENT = 1,
        PROJECT_CLOSED_EVENT = 2,
        DELETE_EVENT = 3,
        PROJECT_SETTINGS_CHANGED_EVENT = 4,
        PROJECT_LIST_CHANGED_EVENT = 5,
        REQUEST_CHANGES_EVENT = 6,
        REQUEST_NO_CHANGES_EVENT = 7,
        /// <summary>
        /// The ELEMENT_ members report changes to project elements. The NAVIGATION members ask the
        /// shell to switch views.
        /// </summary>
        ELEMENT_LAYERIDMAPPING_CHANGED = 8,
        ELEMENT_ELEMENTS_CHANGED = 9,
        OPEN_PROJECT = 10,
        OPEN_PROJECT_BY_EDIT_ALL_COMMONELEMENTS = 11,
        GOT_CHANGES_EVENT = 12,
        RELOAD_ALL_NAMES = 13,
        RELOAD_TITLE_EVENT = 14,
        PROJECT_LOADED_EVENT = 15,
        ELEMENT_DELETED_PATHS = 16,
        ELEMENT_CREATED = 17,
        ELEMENT_DELETED = 18,
        ELEMENT_DELETED_AFTER_LAYER_CHECK = 19,
        ELEMENTS_DROPPED_OR_PASTED = 20,
        ELEMENT_MOVED = 21,
        ELEMENT_REF_LAYER_CHANGED = 22,
        ELEMENTS_UNSELECT = 23,
        ELEMENTS_RESELECT = 24,
        CONNECTOR_FIELDS_CHANGED = 25,
        CONNECTOR_MAPPING_UPDATED = 26,
        ATTRIBUTE_SERVER_CHANGED = 27,
        ATTRIBUTE_SERVER_CHANGED_DONE = 28,
        ATTRIBUTE_SERVERNAME_CHANGED = 29,
        TAKE_TOC_FROM_SERVICE = 30,
        NAVIGATION_TO_SETTINGS = 31,
        NAVIGATE_TO_EDIT_PROJECT_RIBBON = 32,
        NAVIGATION_TO_PORTALS = 33,
        NAVIGATION_TO_CREATE_PROFILE = 34,
        NAVIGATION_TO_PROJECT_ACTIVATION_DEACTIVATION = 35,
        ELEMENT_CREATED_SERVICE_IN_MAPCOLLECTION = 36,
        ADD_ARCGIS_MAP_SERVICE_BY_WIZARD = 37, 
        ADD_ARCGIS_FEATURE_SERVICE_BY_WIZARD = 38,
        ADD_ARCGIS_IMAGE_SERVICE_BY_WIZARD = 39,
        /// <summary>
        /// Members 40 to 46 carry the assistant's ribbon and tree lock and unlock requests.
        /// </summary>
        RIBBON_EDIT_SHOW = 40,
        ALLOW_CHECK_ELEMENTS = 41,
        UNLOCK_ALL = 42,
        OPEN_APPLICATION_CONFIGURATION = 43,
        LOCK_RIBBON_BAR = 44,
        LOCK_RIBBONBAR_TREEVIEW = 45,
        LOCK_RIBBONBAR_VALIDATION_ERRORS = 46,
        SYNCHRONISE_UMDB = 47,
        ATTRIBUTE_REF_MAPSERVICE_CHANGED = 48,
        ELEMENT_CREATED_SERVICE_WFS = 49,
        ELEMENT_CREATED_SERVICE_JDBC = 50,
        ADD_ARCGIS_VECTORTILE_SERVICE_BY_WIZARD = 51,
        PORTAL_SETTINGS_CHANGE = 52,
        RIBBON_ACTION_EXECUTED = 53,
        RELOAD_XML_ELEMENT_CHILDREN = 54
    }
}
