/*
 * Exposes DAML-ids as read-only static string properties nested under DAML.Button, where each
 * getter returns a literal spelled exactly like its own property name, so
 * DAML.Button.esri_DeleteItem yields "esri_DeleteItem". Nothing is computed, cached or shared
 * between the getters, so they can be read in any order, any number of times, from any caller.
 * Because the enclosing class carries DebuggerNonUserCode, a debugger running with Just My Code
 * treats these getters as non-user code and steps over them rather than into them.
 */
using ArcGIS.Core.Events;
using System.Diagnostics;

namespace ArcGIS.Desktop.Framework
{
    /// <summary>
    /// Class that facilitates discovery of the ID values ((Daml-ids)) used in the DAML for a Pro AddIn. DAML-ids are used in various parts of the 
    /// application programming interface (API) to reference or trigger features defined in the DAML for the Pro AddIn.
    /// </summary>
    [DebuggerNonUserCode]
    public static partial class DAML
    {
        /// <summary>
        /// DAML-ids for Buttons defined in the ProApp DAML.
        /// </summary>
        public static partial class Button
        {
            /// <summary>
            /// Every member below has the same shape: a static get-only property with no backing
            /// field whose getter returns a string literal identical to the property name,
            /// including its case. C# forbids two members of one class with the same name, so that
            /// one-to-one match also means no two getters here return the same string.
            /// </summary>
            public static string esri_GDBCreateTopologyButton
            {
                // A C# string literal is interned, so each call hands back the same string
                // instance instead of allocating a new one; reading the property repeatedly
                // creates no garbage, and two reads of it are reference-equal as well as
                // value-equal.
                get { return "esri_GDBCreateTopologyButton"; }
            }

            /// <summary>
            /// These are properties rather than const fields, so callers read the value from this
            /// assembly at run time; a const would be copied into each calling assembly at compile
            /// time, and an edited literal would not reach those callers until they were rebuilt.
            /// </summary>
            public static string esri_projectItemPropertiesButton
            {
                // The result is not a constant expression, so it cannot be used as a switch case
                // label or an attribute argument; code that branches on an incoming id has to
                // compare with == or string.Equals at run time, or use nameof on the property,
                // which produces the same text.
                get { return "esri_projectItemPropertiesButton"; }
            }

            /// <summary>
            /// Although the name ends in Async, the getter is synchronous and returns a plain
            /// string, not a Task; the suffix is only part of the id text and nothing is awaited
            /// here.
            /// </summary>
            public static string esri_projectItemServerConnectionRefreshItemAsync
            {
                get { return "esri_projectItemServerConnectionRefreshItemAsync"; }
            }

            /// <summary>
            /// Add and remove ids for the same kind of connection are independent literals; no
            /// getter derives one from another, so renaming or editing one leaves its counterpart
            /// untouched.
            /// </summary>
            public static string esri_projectItemServerConnectionRemove
            {
                get { return "esri_projectItemServerConnectionRemove"; }
            }

            /// <summary>
            /// The next property returns this same text with ToFavorites appended:
            /// "esri_projectItemAddAGSUserConnection" is 36 characters and the favorites form is
            /// 47. A StartsWith test against the shorter id therefore also succeeds on the longer
            /// one; only a whole-string comparison tells them apart.
            /// </summary>
            public static string esri_projectItemAddAGSUserConnection
            {
                get { return "esri_projectItemAddAGSUserConnection"; }
            }

            public static string esri_projectItemAddAGSUserConnectionToFavorites
            {
                get { return "esri_projectItemAddAGSUserConnectionToFavorites"; }
            }

            /// <summary>
            /// The WCS, WMS, WFS and WMTS add-connection getters differ only in the service letters
            /// inside the literal; each returns its own string and none falls back to another when
            /// one is not recognised.
            /// </summary>
            public static string esri_projectItemAddWCSConnection
            {
                get { return "esri_projectItemAddWCSConnection"; }
            }

            public static string esri_projectItemAddWMSConnection
            {
                get { return "esri_projectItemAddWMSConnection"; }
            }

            public static string esri_projectItemAddWFSConnection
            {
                get { return "esri_projectItemAddWFSConnection"; }
            }

            public static string esri_projectItemAddWMTSConnection
            {
                get { return "esri_projectItemAddWMTSConnection"; }
            }

            /// <summary>
            /// The folder add and remove ids share the esri_folderConnection prefix but are
            /// separate literals, and the related esri_geodatabase_addFolderConnectionButton
            /// further down is a different string again, so matching on the words Folder and Add
            /// alone would not single out one id.
            /// </summary>
            public static string esri_folderConnectionAddButton
            {
                get { return "esri_folderConnectionAddButton"; }
            }

            public static string esri_folderConnectionRemoveButton
            {
                get { return "esri_folderConnectionRemoveButton"; }
            }

            /// <summary>
            /// Only the remove id for locators sits in this group; the add id further down is
            /// esri_geodatabase_addLocatorButton, under another prefix and with lower-case add, so
            /// a related id cannot be found by swapping one word of this literal.
            /// </summary>
            public static string esri_locatorsConnectionRemoveButton
            {
                get { return "esri_locatorsConnectionRemoveButton"; }
            }

            /// <summary>
            /// This literal has only the bare esri_ prefix and no Button suffix; the suffix is text
            /// that some literals carry, not a rule any getter enforces, and
            /// esri_core_editDeleteButton further down is a different string.
            /// </summary>
            public static string esri_DeleteItem
            {
                get { return "esri_DeleteItem"; }
            }

            /// <summary>
            /// The literal keeps the mixed-case spelling Sqlite from the property name; a
            /// case-sensitive comparison against an upper-case SQLite spelling would not match it.
            /// </summary>
            public static string esri_SqlitePropertiesButton
            {
                get { return "esri_SqlitePropertiesButton"; }
            }

            /// <summary>
            /// This id and esri_EGDBRemoveButton further down differ by one leading E after the
            /// prefix; neither is a substring of the other, but an EndsWith test on
            /// "GDBRemoveButton" succeeds for both.
            /// </summary>
            public static string esri_GDBRemoveButton
            {
                get { return "esri_GDBRemoveButton"; }
            }

            /// <summary>
            /// Creation ids under esri_GDBCreate appear in two runs, here and again after the
            /// export group, with the topology one declared first in the class; no getter reads
            /// declaration order, so grouping or reordering these members changes no returned
            /// value.
            /// </summary>
            public static string esri_GDBCreateFeatureDatasetButton
            {
                get { return "esri_GDBCreateFeatureDatasetButton"; }
            }

            /// <summary>
            /// Singular and plural forms are distinct ids: "esri_GDBImportFeatureClassButton" is 32
            /// characters and the plural "esri_GDBImportFeatureClassesButton" is 34, differing only
            /// by the inserted "es", so a caller handling one item and a caller handling several
            /// get different strings.
            /// </summary>
            public static string esri_GDBImportFeatureClassButton
            {
                get { return "esri_GDBImportFeatureClassButton"; }
            }

            public static string esri_GDBImportFeatureClassesButton
            {
                get { return "esri_GDBImportFeatureClassesButton"; }
            }

            /// <summary>
            /// The Table and Tables import ids follow the same singular and plural split, this time
            /// differing by a single "s"; neither getter chooses between them, so the caller
            /// decides which one it reads.
            /// </summary>
            public static string esri_GDBImportTableButton
            {
                get { return "esri_GDBImportTableButton"; }
            }

            public static string esri_GDBImportTablesButton
            {
                get { return "esri_GDBImportTablesButton"; }
            }

            /// <summary>
            /// XMLWorkspaceDocuments appears in plural form in both this import id and the export
            /// ids below; the literals are copied whole, so the word is never assembled or
            /// pluralised at run time.
            /// </summary>
            public static string esri_GDBImportXMLWorkspaceDocumentsButton
            {
                get { return "esri_GDBImportXMLWorkspaceDocumentsButton"; }
            }

            /// <summary>
            /// Each export source and target combination is its own property, with ExportTo
            /// followed by a target such as CAD, Table, Geodatabase, FeatureClass, Shapefile, dBASE
            /// or XMLWorkspaceDocuments; nothing builds an id from a source and a target, so only
            /// the combinations declared here can be read from this class.
            /// </summary>
            public static string esri_GDBFeatureClassesExportToCADButton
            {
                get { return "esri_GDBFeatureClassesExportToCADButton"; }
            }

            /// <summary>
            /// This one uses Shape rather than FeatureClass or FeatureClasses as its source word,
            /// so the export ids are not regular enough to be produced by joining a fixed set of
            /// parts.
            /// </summary>
            public static string esri_GDBShapeExportToCADButton
            {
                get { return "esri_GDBShapeExportToCADButton"; }
            }

            public static string esri_GDBTableExportToTableButton
            {
                get { return "esri_GDBTableExportToTableButton"; }
            }

            public static string esri_GDBTablesExportToGeodatabaseButton
            {
                get { return "esri_GDBTablesExportToGeodatabaseButton"; }
            }

            /// <summary>
            /// The singular FeatureClass source here and the plural FeatureClasses source in the
            /// next id give two strings that differ by "es" before ExportTo; both end with
            /// "ExportToGeodatabaseButton" or a similar tail, so suffix tests cannot tell singular
            /// from plural.
            /// </summary>
            public static string esri_GDBFeatureClassExportToFeatureClassButton
            {
                get { return "esri_GDBFeatureClassExportToFeatureClassButton"; }
            }

            public static string esri_GDBFeatureClassesExportToGeodatabaseButton
            {
                get { return "esri_GDBFeatureClassesExportToGeodatabaseButton"; }
            }

            public static string esri_GDBFeatureClassExportToShapefileButton
            {
                get { return "esri_GDBFeatureClassExportToShapefileButton"; }
            }

            public static string esri_GDBFeatureClassesExportToShapefileButton
            {
                get { return "esri_GDBFeatureClassesExportToShapefileButton"; }
            }

            /// <summary>
            /// The literal keeps dBASE with a lower-case d followed by upper-case BASE; editing
            /// only the literal would break the name-equals-value pattern and change the text
            /// callers receive.
            /// </summary>
            public static string esri_GDBTableExportTodBASEButton
            {
                get { return "esri_GDBTableExportTodBASEButton"; }
            }

            public static string esri_GDBTablesExportTodBASEButton
            {
                get { return "esri_GDBTablesExportTodBASEButton"; }
            }

            /// <summary>
            /// Four sources export to XMLWorkspaceDocuments: Geodatabase, Table, RasterDataset and
            /// FeatureClasses. Each has its own literal, and all four share the same 34-character
            /// tail "ExportToXMLWorkspaceDocumentsButton", so only the source word separates them.
            /// </summary>
            public static string esri_GDBGeodatabaseExportToXMLWorkspaceDocumentsButton
            {
                get { return "esri_GDBGeodatabaseExportToXMLWorkspaceDocumentsButton"; }
            }

            public static string esri_GDBTableExportToXMLWorkspaceDocumentsButton
            {
                get { return "esri_GDBTableExportToXMLWorkspaceDocumentsButton"; }
            }

            public static string esri_GDBRasterDatasetExportToXMLWorkspaceDocumentsButton
            {
                get { return "esri_GDBRasterDatasetExportToXMLWorkspaceDocumentsButton"; }
            }

            public static string esri_GDBFeatureClassesExportToXMLWorkspaceDocumentsButton
            {
                get { return "esri_GDBFeatureClassesExportToXMLWorkspaceDocumentsButton"; }
            }

            public static string esri_GDBCreateFeatureClassButton
            {
                get { return "esri_GDBCreateFeatureClassButton"; }
            }

            public static string esri_GDBCreateTableButton
            {
                get { return "esri_GDBCreateTableButton"; }
            }

            public static string esri_GDBCreateDatabaseViewButton
            {
                get { return "esri_GDBCreateDatabaseViewButton"; }
            }

            public static string esri_GDBCreateRelationshipClassButton
            {
                get { return "esri_GDBCreateRelationshipClassButton"; }
            }

            public static string esri_GDBCreateAnnotationFeatureClassButton
            {
                get { return "esri_GDBCreateAnnotationFeatureClassButton"; }
            }

            public static string esri_GDBCreateRasterDatasetButton
            {
                get { return "esri_GDBCreateRasterDatasetButton"; }
            }

            public static string esri_GDBCreateMosaicDatasetButton
            {
                get { return "esri_GDBCreateMosaicDatasetButton"; }
            }

            /// <summary>
            /// Composite sits before Address in the composite locator id, so
            /// "esri_GDBCreateAddressLocatorButton" is not a prefix of it; the two behave as
            /// unrelated strings under a prefix test.
            /// </summary>
            public static string esri_GDBCreateAddressLocatorButton
            {
                get { return "esri_GDBCreateAddressLocatorButton"; }
            }

            public static string esri_GDBCreateCompositeAddressLocatorButton
            {
                get { return "esri_GDBCreateCompositeAddressLocatorButton"; }
            }

            /// <summary>
            /// The plain and Python toolbox ids share the ending "ToolboxButton" and differ only by
            /// the inserted word Python.
            /// </summary>
            public static string esri_GDBCreateNewToolboxButton
            {
                get { return "esri_GDBCreateNewToolboxButton"; }
            }

            public static string esri_GDBCreateNewPythonToolboxButton
            {
                get { return "esri_GDBCreateNewPythonToolboxButton"; }
            }

            public static string esri_GDBCreateNewFileGeodatabaseButton
            {
                get { return "esri_GDBCreateNewFileGeodatabaseButton"; }
            }

            /// <summary>
            /// One copy id is paired with several paste ids, one per target; plain and Special
            /// forms exist for FeatureDataset, Database and Workspace, while Folder has only a
            /// plain form. Each target and form is a separate literal, and none is derived from
            /// this copy id.
            /// </summary>
            public static string esri_GDBCopy
            {
                get { return "esri_GDBCopy"; }
            }

            public static string esri_GDBPasteToFeatureDataset
            {
                get { return "esri_GDBPasteToFeatureDataset"; }
            }

            public static string esri_GDBPasteSpecialToFeatureDataset
            {
                get { return "esri_GDBPasteSpecialToFeatureDataset"; }
            }

            public static string esri_GDBPasteToDatabase
            {
                get { return "esri_GDBPasteToDatabase"; }
            }

            public static string esri_GDBPasteSpecialToDatabase
            {
                get { return "esri_GDBPasteSpecialToDatabase"; }
            }

            public static string esri_GDBPasteToWorkspace
            {
                get { return "esri_GDBPasteToWorkspace"; }
            }

            public static string esri_GDBPasteSpecialToWorkspace
            {
                get { return "esri_GDBPasteSpecialToWorkspace"; }
            }

            public static string esri_GDBPasteToFolder
            {
                get { return "esri_GDBPasteToFolder"; }
            }

            /// <summary>
            /// New, Alter and Delete for diagram templates are three independent literals that
            /// share the esri_GDB prefix and the DiagramTemplate ending but no code that links
            /// them.
            /// </summary>
            public static string esri_GDBNewDiagramTemplate
            {
                get { return "esri_GDBNewDiagramTemplate"; }
            }

            public static string esri_GDBAlterDiagramTemplate
            {
                get { return "esri_GDBAlterDiagramTemplate"; }
            }

            public static string esri_GDBDeleteDiagramTemplate
            {
                get { return "esri_GDBDeleteDiagramTemplate"; }
            }

            /// <summary>
            /// Parcel types have two add ids: esri_GDBAddParcelTypeButton here and
            /// esri_projectAddParcelType further down, with different prefixes and only the first
            /// ending in Button; they are distinct strings.
            /// </summary>
            public static string esri_GDBCreateParcelFabricButton
            {
                get { return "esri_GDBCreateParcelFabricButton"; }
            }

            public static string esri_GDBAddParcelTypeButton
            {
                get { return "esri_GDBAddParcelTypeButton"; }
            }

            /// <summary>
            /// The itemInfo add, package and refresh ids share the esri_itemInfo prefix; the
            /// package id inserts Package between Add and ToProject, so it does not begin with the
            /// text of the plain add id.
            /// </summary>
            public static string esri_itemInfoAddToProjectButton
            {
                get { return "esri_itemInfoAddToProjectButton"; }
            }

            /// <summary>
            /// esri_mapping_LocatorProperties capitalises Locator, while the composite, portal and
            /// server variants continue in lower case after esri_mapping_; each literal copies its
            /// own name's case exactly.
            /// </summary>
            public static string esri_mapping_LocatorProperties
            {
                get { return "esri_mapping_LocatorProperties"; }
            }

            public static string esri_mapping_compositeLocatorProperties
            {
                get { return "esri_mapping_compositeLocatorProperties"; }
            }

            public static string esri_mapping_portalLocatorProperties
            {
                get { return "esri_mapping_portalLocatorProperties"; }
            }

            public static string esri_mapping_serverLocatorProperties
            {
                get { return "esri_mapping_serverLocatorProperties"; }
            }

            public static string esri_mapping_annotationFeatureClassProperties
            {
                get { return "esri_mapping_annotationFeatureClassProperties"; }
            }

            public static string esri_itemInfoAddPackageToProjectButton
            {
                get { return "esri_itemInfoAddPackageToProjectButton"; }
            }

            public static string esri_itemInfoRefreshButton
            {
                get { return "esri_itemInfoRefreshButton"; }
            }

            /// <summary>
            /// Add and remove favourite ids are plain esri_ ids with no group prefix, unlike the
            /// favoriteItem ids further down, which are separate strings.
            /// </summary>
            public static string esri_addFavoriteButton
            {
                get { return "esri_addFavoriteButton"; }
            }

            public static string esri_addProjectItemToNewProjectsButton
            {
                get { return "esri_addProjectItemToNewProjectsButton"; }
            }

            public static string esri_removeFavoriteButton
            {
                get { return "esri_removeFavoriteButton"; }
            }

            /// <summary>
            /// The folder and GDB make-default ids share the ending "MakeDefaultButton" and differ
            /// only in the word before it.
            /// </summary>
            public static string esri_folderConnectionMakeDefaultButton
            {
                get { return "esri_folderConnectionMakeDefaultButton"; }
            }

            public static string esri_GDBMakeDefaultButton
            {
                get { return "esri_GDBMakeDefaultButton"; }
            }

            /// <summary>
            /// GeoDatabase in the next id has an upper-case D, while
            /// esri_GDBCreateNewFileGeodatabaseButton above uses a lower-case d; each literal
            /// follows its own property name, so neither spelling is normalised.
            /// </summary>
            public static string esri_GDBDatabaseConnectionPropertiesButton
            {
                get { return "esri_GDBDatabaseConnectionPropertiesButton"; }
            }

            public static string esri_GDBGeoDatabaseConnectionPropertiesButton
            {
                get { return "esri_GDBGeoDatabaseConnectionPropertiesButton"; }
            }

            public static string esri_DatabasePropertiesButton
            {
                get { return "esri_DatabasePropertiesButton"; }
            }

            /// <summary>
            /// Viewing and editing metadata are two separate ids; nothing here tracks whether
            /// metadata is open, so the returned text never depends on earlier calls.
            /// </summary>
            public static string esri_projectItemViewMetadata
            {
                get { return "esri_projectItemViewMetadata"; }
            }

            public static string esri_projectItemEditMetadata
            {
                get { return "esri_projectItemEditMetadata"; }
            }

            public static string esri_EGDBRemoveButton
            {
                get { return "esri_EGDBRemoveButton"; }
            }

            public static string esri_FileGDBPropertiesButton
            {
                get { return "esri_FileGDBPropertiesButton"; }
            }

            public static string esri_projectAddParcelType
            {
                get { return "esri_projectAddParcelType"; }
            }

            /// <summary>
            /// esri_onlineItemDelete has no Button suffix and a different prefix from
            /// esri_DeleteItem; the two are unrelated strings.
            /// </summary>
            public static string esri_onlineItemDelete
            {
                get { return "esri_onlineItemDelete"; }
            }

            /// <summary>
            /// The import ids spell their file kinds as Mxd, MAPX and PAGX with different casing,
            /// and the literals keep each casing exactly as in the property name.
            /// </summary>
            public static string esri_mapItemMxdImportOpenButton
            {
                get { return "esri_mapItemMxdImportOpenButton"; }
            }

            public static string esri_mapItemMAPXImportOpenButton
            {
                get { return "esri_mapItemMAPXImportOpenButton"; }
            }

            public static string esri_layoutItemPAGXImportOpenButton
            {
                get { return "esri_layoutItemPAGXImportOpenButton"; }
            }

            public static string esri_taskItemTaskImportOpenButton
            {
                get { return "esri_taskItemTaskImportOpenButton"; }
            }

            public static string esri_packageItemUnpackOpenButton
            {
                get { return "esri_packageItemUnpackOpenButton"; }
            }

            public static string esri_webMapItemAddToProjectButton
            {
                get { return "esri_webMapItemAddToProjectButton"; }
            }

            public static string esri_projectItemAddToProjectButton
            {
                get { return "esri_projectItemAddToProjectButton"; }
            }

            /// <summary>
            /// Three related ids share this text: the plain id is 37 characters, the _contextMenu
            /// form appends 12 characters to reach 49, and the favorites form replaces Button with
            /// ToFavoritesButton. The plain id is a prefix of the _contextMenu id, so prefix tests
            /// match both.
            /// </summary>
            public static string esri_geodatabase_newGeoDatabaseButton
            {
                get { return "esri_geodatabase_newGeoDatabaseButton"; }
            }

            public static string esri_geodatabase_newGeoDatabaseButton_contextMenu
            {
                get { return "esri_geodatabase_newGeoDatabaseButton_contextMenu"; }
            }

            public static string esri_geodatabase_newGeoDatabaseToFavoritesButton
            {
                get { return "esri_geodatabase_newGeoDatabaseToFavoritesButton"; }
            }

            public static string esri_geodatabase_existingGeoDatabaseButton
            {
                get { return "esri_geodatabase_existingGeoDatabaseButton"; }
            }

            public static string esri_geodatabase_existingGeoDatabaseToFavoritesButton
            {
                get { return "esri_geodatabase_existingGeoDatabaseToFavoritesButton"; }
            }

            /// <summary>
            /// The database connection ids repeat the same plain, _contextMenu and ToFavorites
            /// pattern; each form is its own literal.
            /// </summary>
            public static string esri_geodatabase_databaseConnectionButton
            {
                get { return "esri_geodatabase_databaseConnectionButton"; }
            }

            public static string esri_geodatabase_databaseConnectionButton_contextMenu
            {
                get { return "esri_geodatabase_databaseConnectionButton_contextMenu"; }
            }

            public static string esri_geodatabase_databaseConnectionToFavoritesButton
            {
                get { return "esri_geodatabase_databaseConnectionToFavoritesButton"; }
            }

            /// <summary>
            /// This id is distinct from esri_folderConnectionAddButton above, even though both
            /// names contain Folder, Connection and Add.
            /// </summary>
            public static string esri_geodatabase_addFolderConnectionButton
            {
                get { return "esri_geodatabase_addFolderConnectionButton"; }
            }

            public static string esri_geodatabase_addFolderConnectionToFavoritesButton
            {
                get { return "esri_geodatabase_addFolderConnectionToFavoritesButton"; }
            }

            public static string esri_geodatabase_addLocatorButton
            {
                get { return "esri_geodatabase_addLocatorButton"; }
            }

            /// <summary>
            /// The esri_mapping_ AGS user connection ids are separate from the esri_projectItem
            /// ones above; a caller holding one of them never receives the other from these
            /// getters.
            /// </summary>
            public static string esri_mapping_AGSUserConnectionButton
            {
                get { return "esri_mapping_AGSUserConnectionButton"; }
            }

            public static string esri_mapping_AGSUserConnectionToFavoritesButton
            {
                get { return "esri_mapping_AGSUserConnectionToFavoritesButton"; }
            }

            public static string esri_mapping_WCSConnectionButton
            {
                get { return "esri_mapping_WCSConnectionButton"; }
            }

            public static string esri_mapping_WCSConnectionToFavoritesButton
            {
                get { return "esri_mapping_WCSConnectionToFavoritesButton"; }
            }

            /// <summary>
            /// WMS and WFS are declared as button, button, favorites, favorites rather than in
            /// alternating pairs; no getter reads declaration order, so this ordering changes no
            /// value.
            /// </summary>
            public static string esri_mapping_WMSConnectionButton
            {
                get { return "esri_mapping_WMSConnectionButton"; }
            }

            public static string esri_mapping_WFSConnectionButton
            {
                get { return "esri_mapping_WFSConnectionButton"; }
            }

            public static string esri_mapping_WMSConnectionToFavoritesButton
            {
                get { return "esri_mapping_WMSConnectionToFavoritesButton"; }
            }

            public static string esri_mapping_WFSConnectionToFavoritesButton
            {
                get { return "esri_mapping_WFSConnectionToFavoritesButton"; }
            }

            public static string esri_mapping_WMTSConnectionButton
            {
                get { return "esri_mapping_WMTSConnectionButton"; }
            }

            public static string esri_mapping_WMTSConnectionToFavoritesButton
            {
                get { return "esri_mapping_WMTSConnectionToFavoritesButton"; }
            }

            /// <summary>
            /// Domain, field, subtype and version view ids each end in ViewButton; the
            /// workspace-level domains id inserts Workspace before Domains, so it is not a prefix
            /// match for esri_DomainsViewButton.
            /// </summary>
            public static string esri_DomainsViewButton
            {
                get { return "esri_DomainsViewButton"; }
            }

            public static string esri_WorkspaceDomainsViewButton
            {
                get { return "esri_WorkspaceDomainsViewButton"; }
            }

            public static string esri_FieldsViewButton
            {
                get { return "esri_FieldsViewButton"; }
            }

            public static string esri_SubtypesViewButton
            {
                get { return "esri_SubtypesViewButton"; }
            }

            public static string esri_VersionsViewButton
            {
                get { return "esri_VersionsViewButton"; }
            }

            /// <summary>
            /// Register and unregister, and the enable and disable pairs that follow, are
            /// independent literals; nothing here records which state anything is in, so each
            /// getter returns the same text no matter what was read before.
            /// </summary>
            public static string esri_RegisterAsVersionedButton
            {
                get { return "esri_RegisterAsVersionedButton"; }
            }

            public static string esri_UnregisterAsVersionedButton
            {
                get { return "esri_UnregisterAsVersionedButton"; }
            }

            public static string esri_EnableArchivingButton
            {
                get { return "esri_EnableArchivingButton"; }
            }

            public static string esri_DisableArchivingButton
            {
                get { return "esri_DisableArchivingButton"; }
            }

            public static string esri_EnableEditorTrackingButton
            {
                get { return "esri_EnableEditorTrackingButton"; }
            }

            public static string esri_DisableEditorTrackingButton
            {
                get { return "esri_DisableEditorTrackingButton"; }
            }

            public static string esri_AddGlobalIDButton
            {
                get { return "esri_AddGlobalIDButton"; }
            }

            public static string esri_RegisterWithGdbButton
            {
                get { return "esri_RegisterWithGdbButton"; }
            }

            public static string esri_PrivilegesButton
            {
                get { return "esri_PrivilegesButton"; }
            }

            /// <summary>
            /// The Gdb spelling here is mixed case, unlike the upper-case GDB in the esri_GDB ids;
            /// the Item variants insert Item before Button, giving separate strings for the same
            /// verbs.
            /// </summary>
            public static string esri_CompressFileGdbButton
            {
                get { return "esri_CompressFileGdbButton"; }
            }

            public static string esri_UncompressFileGdbButton
            {
                get { return "esri_UncompressFileGdbButton"; }
            }

            public static string esri_CompressFileGdbItemButton
            {
                get { return "esri_CompressFileGdbItemButton"; }
            }

            public static string esri_UncompressFileGdbItemButton
            {
                get { return "esri_UncompressFileGdbItemButton"; }
            }

            public static string esri_mapping_AddOnlineStyleButton
            {
                get { return "esri_mapping_AddOnlineStyleButton"; }
            }

            /// <summary>
            /// The geoprocessing ids use the esri_geoprocessing_ prefix, and the portal package id
            /// is distinct from the itemInfo package id above.
            /// </summary>
            public static string esri_geoprocessing_openSubTool
            {
                get { return "esri_geoprocessing_openSubTool"; }
            }

            public static string esri_geoprocessing_addPortalPackageToProject
            {
                get { return "esri_geoprocessing_addPortalPackageToProject"; }
            }

            /// <summary>
            /// favoriteItem add and remove ids are plain strings; the remove id says NewProject in
            /// singular while the add id says NewProjects, and each literal keeps its own form.
            /// </summary>
            public static string esri_favoriteItemAddToProjectButton
            {
                get { return "esri_favoriteItemAddToProjectButton"; }
            }

            public static string esri_favoriteItemAddToNewProjectsButton
            {
                get { return "esri_favoriteItemAddToNewProjectsButton"; }
            }

            public static string esri_favoriteItemRemoveFromNewProjectButton
            {
                get { return "esri_favoriteItemRemoveFromNewProjectButton"; }
            }

            /// <summary>
            /// The esri_core_ ids begin here; the shared prefix is written out in every literal, so
            /// there is no single prefix value that could be changed in one place.
            /// </summary>
            public static string esri_core_showProjectDockPane
            {
                get { return "esri_core_showProjectDockPane"; }
            }

            public static string esri_core_showProjectView
            {
                get { return "esri_core_showProjectView"; }
            }

            public static string esri_core_projectDetailsView
            {
                get { return "esri_core_projectDetailsView"; }
            }

            public static string esri_core_projectTilesView
            {
                get { return "esri_core_projectTilesView"; }
            }

            public static string esri_core_showOptionsSheetButton
            {
                get { return "esri_core_showOptionsSheetButton"; }
            }

            public static string esri_core_showHelpButton
            {
                get { return "esri_core_showHelpButton"; }
            }

            public static string esri_core_exitApplicationButton
            {
                get { return "esri_core_exitApplicationButton"; }
            }

            /// <summary>
            /// These clipboard ids are distinct from the esri_GDBPaste and esri_GDBCopy ids above;
            /// the text differs, so a caller comparing against one set never matches the other.
            /// </summary>
            public static string esri_core_editPasteButton
            {
                get { return "esri_core_editPasteButton"; }
            }

            public static string esri_core_editPasteSpecialButton
            {
                get { return "esri_core_editPasteSpecialButton"; }
            }

            public static string esri_core_editCutButton
            {
                get { return "esri_core_editCutButton"; }
            }

            public static string esri_core_editCopyButton
            {
                get { return "esri_core_editCopyButton"; }
            }

            /// <summary>
            /// esri_core_editCopyPaths has no Button suffix, unlike the copy, cut, paste and delete
            /// ids around it.
            /// </summary>
            public static string esri_core_editCopyPaths
            {
                get { return "esri_core_editCopyPaths"; }
            }

            public static string esri_core_editDeleteButton
            {
                get { return "esri_core_editDeleteButton"; }
            }

            public static string esri_core_saveProjectButton
            {
                get { return "esri_core_saveProjectButton"; }
            }

            public static string esri_core_saveProjectAsButton
            {
                get { return "esri_core_saveProjectAsButton"; }
            }

            public static string esri_core_newProjectButton
            {
                get { return "esri_core_newProjectButton"; }
            }

            public static string esri_core_openProjectButton
            {
                get { return "esri_core_openProjectButton"; }
            }

            /// <summary>
            /// Undo and redo are two separate literals, and nothing here keeps an undo history or
            /// any other state.
            /// </summary>
            public static string esri_core_undoButton
            {
                get { return "esri_core_undoButton"; }
            }

            public static string esri_core_redoButton
            {
                get { return "esri_core_redoButton"; }
            }

            public static string esri_core_rename
            {
                get { return "esri_core_rename"; }
            }

            public static string esri_core_showContentsDockPane
            {
                get { return "esri_core_showContentsDockPane"; }
            }

            public static string esri_core_unlinkPortalItemButton
            {
                get { return "esri_core_unlinkPortalItemButton"; }
            }

            public static string esri_core_syncPortalItemButton
            {
                get { return "esri_core_syncPortalItemButton"; }
            }

            public static string esri_core_projectViewClearSort
            {
                get { return "esri_core_projectViewClearSort"; }
            }

            /// <summary>
            /// The preview zoom and extent ids share the esri_core_preview prefix and differ only
            /// in the words after it; the capture-thumbnail id has no Button suffix.
            /// </summary>
            public static string esri_core_previewZoomToSelectionButton
            {
                get { return "esri_core_previewZoomToSelectionButton"; }
            }

            public static string esri_core_previewZoomFullButton
            {
                get { return "esri_core_previewZoomFullButton"; }
            }

            public static string esri_core_previewFixedZoomInButton
            {
                get { return "esri_core_previewFixedZoomInButton"; }
            }

            public static string esri_core_previewFixedZoomOutButton
            {
                get { return "esri_core_previewFixedZoomOutButton"; }
            }

            public static string esri_core_previewPrevExtentButton
            {
                get { return "esri_core_previewPrevExtentButton"; }
            }

            public static string esri_core_previewNextExtentButton
            {
                get { return "esri_core_previewNextExtentButton"; }
            }

            public static string esri_core_previewCaptureThumbnail
            {
                get { return "esri_core_previewCaptureThumbnail"; }
            }

            /// <summary>
            /// The esri_dataReviewer_ ids begin here and mix casing in their later segments, and
            /// each literal reproduces its property name's case exactly.
            /// </summary>
            public static string esri_dataReviewer_addReviewerConnectionButton
            {
                get { return "esri_dataReviewer_addReviewerConnectionButton"; }
            }

            public static string esri_dataReviewer_addBatchJobsButton
            {
                get { return "esri_dataReviewer_addBatchJobsButton"; }
            }

            /// <summary>
            /// ReviewResults_ starts with an upper-case R and is joined to the action by an
            /// underscore, so these ids contain one more underscore than the connection and
            /// batch-job add ids above.
            /// </summary>
            public static string esri_dataReviewer_ReviewResults_AddSession
            {
                get { return "esri_dataReviewer_ReviewResults_AddSession"; }
            }

            public static string esri_dataReviewer_ReviewResults_NewSession
            {
                get { return "esri_dataReviewer_ReviewResults_NewSession"; }
            }

            public static string esri_dataReviewer_ReviewResults_UpdateConnection
            {
                get { return "esri_dataReviewer_ReviewResults_UpdateConnection"; }
            }

            public static string esri_dataReviewer_ReviewResults_RemoveConnection
            {
                get { return "esri_dataReviewer_ReviewResults_RemoveConnection"; }
            }

            /// <summary>
            /// The second segment is batchJob here but BatchJob in the remove id below; any
            /// case-sensitive comparison has to use the case of the property being matched.
            /// </summary>
            public static string esri_dataReviewer_batchJob_fullDatabase
            {
                get { return "esri_dataReviewer_batchJob_fullDatabase"; }
            }

            public static string esri_dataReviewer_batchJob_currentMapExtent
            {
                get { return "esri_dataReviewer_batchJob_currentMapExtent"; }
            }

            public static string esri_dataReviewer_BatchJob_Remove
            {
                get { return "esri_dataReviewer_BatchJob_Remove"; }
            }

            /// <summary>
            /// The Session ids open results, remove, make default and delete; remove and delete are
            /// different literals, so one cannot stand in for the other.
            /// </summary>
            public static string esri_dataReviewer_Session_OpenResults
            {
                get { return "esri_dataReviewer_Session_OpenResults"; }
            }

            public static string esri_dataReviewer_Session_RemoveSession
            {
                get { return "esri_dataReviewer_Session_RemoveSession"; }
            }

            public static string esri_dataReviewer_Session_MakeDefault
            {
                get { return "esri_dataReviewer_Session_MakeDefault"; }
            }

            public static string esri_dataReviewer_Session_DeleteSession
            {
                get { return "esri_dataReviewer_Session_DeleteSession"; }
            }

            public static string esri_dataReviewer_ZoomToSelectedItems
            {
                get { return "esri_dataReviewer_ZoomToSelectedItems"; }
            }

            public static string esri_dataReviewer_PanToSelectedItems
            {
                get { return "esri_dataReviewer_PanToSelectedItems"; }
            }

            public static string esri_dataReviewer_ActivateUpdateResultsPane
            {
                get { return "esri_dataReviewer_ActivateUpdateResultsPane"; }
            }

            public static string esri_dataReviewer_OpenMetadataSelectedItems
            {
                // The closing brace on its own line is only layout; the getter still returns a
                // single literal like every other one.
                get { return "esri_dataReviewer_OpenMetadataSelectedItems";
                }
            }

            public static string esri_dataReviewer_batchJobAddToProjectButton
            {
                get { return "esri_dataReviewer_batchJobAddToProjectButton"; }
            }

            public static string esri_dataReviewer_OpenRulesViewButton
            {
                get { return "esri_dataReviewer_OpenRulesViewButton"; }
            }

            public static string esri_dataReviewer_ImportRules
            {
                get { return "esri_dataReviewer_ImportRules"; }
            }

            public static string esri_dataReviewer_DeleteReviewerRules
            {
                get { return "esri_dataReviewer_DeleteReviewerRules"; }
            }

            public static string esri_dataReviewer_ManageQuality
            {
                get { return "esri_dataReviewer_ManageQuality"; }
            }

            public static string esri_dataReviewer_CloseManageQuality
            {
                get { return "esri_dataReviewer_CloseManageQuality"; }
            }

            /// <summary>
            /// evalFeaturesButton starts with a lower-case e, while the EvalFeatures zoom, pan and
            /// flash ids start upper case; the literals keep both spellings.
            /// </summary>
            public static string esri_dataReviewer_evalFeaturesButton
            {
                get { return "esri_dataReviewer_evalFeaturesButton"; }
            }

            public static string esri_dataReviewer_EvalFeaturesZoomTo
            {
                get { return "esri_dataReviewer_EvalFeaturesZoomTo"; }
            }

            public static string esri_dataReviewer_EvalFeaturesPanTo
            {
                get { return "esri_dataReviewer_EvalFeaturesPanTo"; }
            }

            public static string esri_dataReviewer_EvalFeaturesFlash
            {
                get { return "esri_dataReviewer_EvalFeaturesFlash"; }
            }

            /// <summary>
            /// The esri_editing_ ids begin here and often use Btn rather than Button; since each
            /// literal mirrors its name, a suffix test on Button does not find these.
            /// </summary>
            public static string esri_editing_SaveEditsBtn
            {
                get { return "esri_editing_SaveEditsBtn"; }
            }

            public static string esri_editing_DiscardEditsBtn
            {
                get { return "esri_editing_DiscardEditsBtn"; }
            }

            public static string esri_editing_DelSelFeaturesBtn
            {
                get { return "esri_editing_DelSelFeaturesBtn"; }
            }

            /// <summary>
            /// The shortcut id differs from esri_editing_DelSelFeaturesBtn only in its last word,
            /// and both share the 27-character text "esri_editing_DelSelFeatures" before that word.
            /// </summary>
            public static string esri_editing_DelSelFeaturesShortcut
            {
                get { return "esri_editing_DelSelFeaturesShortcut"; }
            }

            public static string esri_editing_ShowAttributes
            {
                get { return "esri_editing_ShowAttributes"; }
            }

            public static string esri_editing_ShowCreateFeaturesBtn
            {
                get { return "esri_editing_ShowCreateFeaturesBtn"; }
            }

            public static string esri_editing_ShowEditFeaturesBtn
            {
                get { return "esri_editing_ShowEditFeaturesBtn"; }
            }

            public static string esri_editing_ShowManageTemplatesBtn
            {
                get { return "esri_editing_ShowManageTemplatesBtn"; }
            }

            public static string esri_editing_ShowStatusBtn
            {
                get { return "esri_editing_ShowStatusBtn"; }
            }

            public static string esri_editing_ShowEditFeaturesFromGallery
            {
                get { return "esri_editing_ShowEditFeaturesFromGallery"; }
            }

            public static string esri_editing_ToggleEditFeaturesGallerySize
            {
                get { return "esri_editing_ToggleEditFeaturesGallerySize"; }
            }

            public static string esri_editing_ShowEditablityTOC
            {
                get { return "esri_editing_ShowEditablityTOC"; }
            }

            public static string esri_editing_MakeOnlyEditableLayerCommand
            {
                get { return "esri_editing_MakeOnlyEditableLayerCommand"; }
            }

            /// <summary>
            /// Start and Stop grabbing Z, and Stop and Restart showing the constant Z plane, are
            /// separate literals; nothing here knows whether grabbing or showing is active.
            /// </summary>
            public static string esri_editing_StartGrabbingCurrentZ
            {
                get { return "esri_editing_StartGrabbingCurrentZ"; }
            }

            public static string esri_editing_StopGrabbingCurrentZ
            {
                get { return "esri_editing_StopGrabbingCurrentZ"; }
            }

            public static string esri_editing_StopShowingConstantZPlane
            {
                get { return "esri_editing_StopShowingConstantZPlane"; }
            }

            public static string esri_editing_RestartShowingConstantZPlane
            {
                get { return "esri_editing_RestartShowingConstantZPlane"; }
            }

            /// <summary>
            /// Quick selection uses Start and Stop, while delete mode below uses begin and end in
            /// lower case; each pair is just two independent strings.
            /// </summary>
            public static string esri_editing_StartQuickSelection
            {
                get { return "esri_editing_StartQuickSelection"; }
            }

            public static string esri_editing_StopQuickSelection
            {
                get { return "esri_editing_StopQuickSelection"; }
            }

            public static string esri_editing_beginDeleteMode
            {
                get { return "esri_editing_beginDeleteMode"; }
            }

            public static string esri_editing_endDeleteMode
            {
                get { return "esri_editing_endDeleteMode"; }
            }

            /// <summary>
            /// The EditVertices ids for move, rotate, scale, modify, text and continue share the
            /// "esri_editing_EditVertices" prefix, while Transform, ReshapeCommand and
            /// ReplaceGeometry among them do not.
            /// </summary>
            public static string esri_editing_EditVerticesMove
            {
                get { return "esri_editing_EditVerticesMove"; }
            }

            public static string esri_editing_EditVerticesRotate
            {
                get { return "esri_editing_EditVerticesRotate"; }
            }

            public static string esri_editing_EditVerticesScale
            {
                get { return "esri_editing_EditVerticesScale"; }
            }

            public static string esri_editing_Transform
            {
                get { return "esri_editing_Transform"; }
            }

            public static string esri_editing_EditVerticesModifyFeature
            {
                get { return "esri_editing_EditVerticesModifyFeature"; }
            }

            public static string esri_editing_ReshapeCommand
            {
                get { return "esri_editing_ReshapeCommand"; }
            }

            public static string esri_editing_EditVerticesText
            {
                get { return "esri_editing_EditVerticesText"; }
            }

            public static string esri_editing_ReplaceGeometry
            {
                get { return "esri_editing_ReplaceGeometry"; }
            }

            public static string esri_editing_EditVerticesContinue
            {
                get { return "esri_editing_EditVerticesContinue"; }
            }

            public static string esri_editing_ClipCommand
            {
                get { return "esri_editing_ClipCommand"; }
            }

            /// <summary>
            /// This id ends in ContextCommand, and esri_editing_ContinueFeature below is distinct
            /// from esri_editing_EditVerticesContinue above.
            /// </summary>
            public static string esri_editing_ReplaceMultiPatchContextCommand
            {
                get { return "esri_editing_ReplaceMultiPatchContextCommand"; }
            }

            public static string esri_editing_ContinueFeature
            {
                get { return "esri_editing_ContinueFeature"; }
            }

            /// <summary>
            /// The traverse command and options ids start with upper-case Traverse, while the
            /// following traverse ids start lower case; both spellings are kept as written.
            /// </summary>
            public static string esri_editing_TraverseCommand
            {
                get { return "esri_editing_TraverseCommand"; }
            }

            public static string esri_editing_TraverseOptions
            {
                get { return "esri_editing_TraverseOptions"; }
            }

            /// <summary>
            /// The traverse zoom, pan and flash ids are separate from the dataReviewer EvalFeatures
            /// zoom, pan and flash ids above; the same action words appear under different
            /// prefixes.
            /// </summary>
            public static string esri_editing_traverseZoomToButton
            {
                get { return "esri_editing_traverseZoomToButton"; }
            }

            public static string esri_editing_traversePanToButton
            {
                get { return "esri_editing_traversePanToButton"; }
            }

            public static string esri_editing_traverseFlashButton
            {
                get { return "esri_editing_traverseFlashButton"; }
            }

            public static string esri_editing_traverseDeleteCourseButton
            {
                get { return "esri_editing_traverseDeleteCourseButton"; }
            }

            /// <summary>
            /// Before and after variants for inserting courses and setting closing locations differ
            /// only in their final word; both share the text up to it, so a prefix test cannot
            /// separate them.
            /// </summary>
            public static string esri_editing_traverseInsertCourseBefore
            {
                get { return "esri_editing_traverseInsertCourseBefore"; }
            }

            public static string esri_editing_traverseInsertCourseAfter
            {
                get { return "esri_editing_traverseInsertCourseAfter"; }
            }

            public static string esri_editing_traverseSetClosingLocationBefore
            {
                get { return "esri_editing_traverseSetClosingLocationBefore"; }
            }

            /// <summary>
            /// This is the last id in the class; like every other getter it returns only its
            /// literal and depends on nothing declared before it.
            /// </summary>
            public static string esri_editing_traverseSetClosingLocationAfter
            {
                get { return "esri_editing_traverseSetClosingLocationAfter"; }
            }
        }
    }
}
