/*
 * Builds the wizard page where the user picks which orphaned layers, map services, map views and
 * tables to clean up. When the page first opens, a background operation fills the type filter
 * list, loads the orphaned objects into the shared wizard state and then builds the rows.
 * UpdateFilteredCleanupTypes turns the state's four lists into one grouped row collection, keeping
 * only rows that pass the type filter and the name text filter, and gives each row a multi-line
 * tooltip. SelectedCleanupTypeChanged copies each row's tick back onto the matching state object.
 * Export writes all four state lists to a file the user chooses.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard.Model;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard.Service;
using Ixvetia.Standalone.Shared;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.UmDb.GeoProjectAdapter;
using Ixvetia.XmlModel.Bralemex.Model;

namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{
    /// <summary>
    /// Wizard page view model bound to the cleanup wizard state. Every orphaned object list and
    /// every "clean this type" flag is read straight from WizardState, so this page only holds the
    /// filter settings and the display rows built from that state.
    /// </summary>
    public class SelectCleanupObjectsViewModel
        : Ixvetia.Standalone.Shared.Wizard.WizardPageViewModel<
            Ixvetia.Standalone.Shared.Wizard.WizardViewModel<
                Model.UserManagementStagingCleanUpWizardState
                >
                , Model.UserManagementStagingCleanUpWizardState>
    {
        /// <summary>
        /// Backing field for IsLoadingWizardPage. It is true while the background opening operation
        /// loads references and builds the rows.
        /// </summary>
        private bool _isLoadingWizardPage;
        /// <summary>
        /// Localised type names offered as type filters. The "all" entry comes first, then one
        /// entry for each type whose clean flag is set in the wizard state.
        /// </summary>
        public ObservableCollection<string> AvailableCleanupTypes { get; } = new ObservableCollection<string>();
        /// <summary>
        /// Display rows built by UpdateFilteredCleanupTypes. The instance is never replaced, only
        /// cleared and refilled, so the grouped default view made in the constructor stays attached
        /// to it.
        /// </summary>
        public ObservableCollection<CleanupTypeDto> FilteredCleanupTypes { get; } = new ObservableCollection<CleanupTypeDto>();
        /// <summary>
        /// Starts as the localised "all" label, so the first build shows every enabled type.
        /// Matching against the type labels ignores case.
        /// </summary>
        private string _FilterCleanupType = GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_ALL");
        /// <summary>
        /// An empty text means no name filtering. Otherwise a row is kept only if its lower-cased
        /// name contains the trimmed, lower-cased text.
        /// </summary>
        private string _FilterText = "";

        /// <summary>
        /// Default collection view over FilteredCleanupTypes, created once in the constructor and
        /// exposed for binding.
        /// </summary>
        private ICollectionView _filteredCleanupTypesView;


        /// <summary>
        /// Takes the default view of the row collection and groups it by each row's
        /// CleanupTypeString, so the rows appear under one heading per type.
        /// </summary>
        public SelectCleanupObjectsViewModel()
        {
            this._filteredCleanupTypesView = CollectionViewSource.GetDefaultView(FilteredCleanupTypes);
            // The group key is a property name resolved by reflection at run time. Renaming that
            // property on CleanupTypeDto silently removes the grouping.
            this._filteredCleanupTypesView.GroupDescriptions.Add(new PropertyGroupDescription("CleanupTypeString"));
        }

        /// <summary>
        /// Raises its change notification by literal name on every assignment, even when the value
        /// is unchanged.
        /// </summary>
        public bool IsLoadingWizardPage
        {
            get { return _isLoadingWizardPage; }
            set
            {
                _isLoadingWizardPage = value;
                this.NotifyOfPropertyChange("IsLoadingWizardPage");
            }
        }

        /// <summary>
        /// The localised page title is looked up again on every read, never cached.
        /// </summary>
        [GlobalisationUpdateScreenProperty]
        public override string PageName
        {
            get
            {
                return GlobalisationHelper.LocaliseString(
                    "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_REFERENCES"
                );
            }
        }

        /// <summary>
        /// Assigning a value rebuilds the rows at once, even when it equals the current one. It
        /// must hold one of the localised type labels, compared ignoring case. Any other text
        /// matches no type, so only the "list empty" placeholder row appears.
        /// </summary>
        public string FilterCleanupType
        {
            get => _FilterCleanupType;
            set
            {
                _FilterCleanupType = value;
                // Rows are rebuilt before the change notification, so bindings that react to it
                // already see the new rows.
                this.UpdateFilteredCleanupTypes();
                NotifyOfPropertyChange(() => FilterCleanupType);

            }
        }

        /// <summary>
        /// Changing the name filter rebuilds every row synchronously. Whitespace-only text trims to
        /// an empty string, which every name contains, so it filters nothing.
        /// </summary>
        public string FilterText 
        { 

            get => _FilterText;
            set
            {
                _FilterText = value;
                this.UpdateFilteredCleanupTypes();
                NotifyOfPropertyChange(() => FilterText);
            }
        }

        /// <summary>
        /// Read-only. Bindings go through this grouped view rather than the raw collection.
        /// </summary>
        public ICollectionView FilteredCleanupTypesView
        {
            get => _filteredCleanupTypesView;
        }

        /// <summary>
        /// Writes the UseForCleanUp flag of every row back to the matching object in the wizard
        /// state lists. Each row is matched by its type, its exact name and its position among rows
        /// of that type and name. Afterwards UpdatePage refreshes the bindings.
        /// </summary>
        public void SelectedCleanupTypeChanged()
        {

            // With no rows there is nothing to copy, and UpdatePage is not called either.
            if(
                FilteredCleanupTypes != null 
                && FilteredCleanupTypes.Count > 0 
            )
            {

                // Every row is copied again, not just the one that changed. Counting earlier rows
                // makes this quadratic in the number of rows.
                foreach (CleanupTypeDto item in FilteredCleanupTypes)
                {
                    string name = item.Name;
                    // Rows are listed in the order of the wizard state's lists, so the n-th row of a
                    // type and name stands for the n-th object of that type with that name.
                    int sameNameRowsBefore = FilteredCleanupTypes.TakeWhile(r => r != item).Count(r => r.CleanupType == item.CleanupType && r.Name == name);

                    // Skips rows without a name and rows of the NoType or Unknown kind. This
                    // covers the "list empty" placeholder, which is added with CleanupType.NoType.
                    if (
                        !string.IsNullOrEmpty(name)
                        &&
                        item.CleanupType != CleanupType.NoType
                        &&
                        item.CleanupType != CleanupType.NoType
                        &&
                        item.CleanupType != CleanupType.Unknown
                    )
                    {

                        // Objects are matched by type and exact, case-sensitive name; of several
                        // objects with that name, the one in the row's place gets the tick.
                        switch (item.CleanupType)
                        {
                            case CleanupType.Layers:

                                foreach (Ixvetia.UmDb.GeoProjectAdapter.IGeoLayer layer in this.OrphanedReferencesLayers)
                                {
                                    // The post-decrement counts down through same-named objects.
                                    // For example, for the second "Roads" row sameNameRowsBefore
                                    // is 1. The first "Roads" layer tests 1 == 0, which is false,
                                    // and leaves 0. The second tests 0 == 0 and gets the tick.
                                    if (layer.Name == name && sameNameRowsBefore-- == 0)
                                    {
                                        layer.UseForCleanUp = item.UseForCleanUp;
                                        break;
                                    }
                                }

                                break;
                            case CleanupType.MapServices:

                                foreach (Ixvetia.UmDb.GeoProjectAdapter.IGeoMap map in this.OrphanedReferencesServices)
                                {
                                    if (map.Name == name && sameNameRowsBefore-- == 0)
                                    {
                                        map.UseForCleanUp = item.UseForCleanUp;
                                        break;
                                    }
                                }
                                break;
                            case CleanupType.MapViews:
                                foreach (Ixvetia.UmDb.GeoProjectAdapter.IGeoNamed mapView in this.OrphanedReferencesMapViews)
                                {
                                    if (mapView.Name == name && sameNameRowsBefore-- == 0)
                                    {
                                        mapView.UseForCleanUp = item.UseForCleanUp;
                                        break;
                                    }
                                }
                                break;
                            case CleanupType.Tables:
                                foreach (Ixvetia.UmDb.GeoProjectAdapter.IGeoTable table in this.OrphanedReferencesTables)
                                {
                                    if (table.Name == name && sameNameRowsBefore-- == 0)
                                    {
                                        table.UseForCleanUp = item.UseForCleanUp;
                                        break;
                                    }
                                }
                                break;
                        }
                    }  
                }

                // Raises change notifications for the state-backed properties after the flags have
                // been written.
                this.UpdatePage();
            }
        }

        /// <summary>
        /// Rebuilds FilteredCleanupTypes from the wizard state. A list type is included only if its
        /// clean flag is set and the type filter is "all" or that type. Each surviving object with
        /// a name becomes one row with a tooltip. If nothing survives, a single NoType placeholder
        /// row is added. Layers, services, map views and tables are added in that order, which
        /// SelectedCleanupTypeChanged depends on.
        /// </summary>
        public  void UpdateFilteredCleanupTypes( bool neverUseFilter = false)
        {

            // Dispatcher.Invoke is synchronous, so the list is empty before any row is added.
            // Every later Add goes through the same dispatcher, so the count check at the end sees
            // all rows.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                FilteredCleanupTypes.Clear();
            }));

            string cleanupTypeFilter = FilterCleanupType;

            // neverUseFilter only forces the type filter to "all". FilterText still applies to the
            // names.
            if (neverUseFilter)
            {
                cleanupTypeFilter = GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_ALL");
            }

            // Each type label is lower-cased once here, and the chosen filter is lower-cased at
            // each comparison, so "Layers" and "layers" match alike.
            string cleanupTypeFilterAll = GlobalisationHelper.LocaliseString(
                "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_ALL"
            ).ToLower();
            string cleanupTypeFilterLayers = GlobalisationHelper.LocaliseString(
                "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_LAYER"
            ).ToLower();
            string cleanupTypeFilterServices = GlobalisationHelper.LocaliseString(
                "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_MAPSERVICE"
            ).ToLower();
            string cleanupTypeFilterMapView = GlobalisationHelper.LocaliseString(
                "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_MAPVIEW"
            ).ToLower();
            string cleanupTypeFilterTable = GlobalisationHelper.LocaliseString(
                        "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_TABLE"
                ).ToLower();


            // Layer rows. The tooltip is built inside the dispatcher call, on the UI thread.
            if (IsCleanLayers)
            {

                if (cleanupTypeFilter.ToLower() == cleanupTypeFilterAll
                    || cleanupTypeFilter.ToLower() == cleanupTypeFilterLayers
                )
                {

                    // Example: FilterText " Road " becomes "road", so a layer named "MainRoads"
                    // ("mainroads") is kept.
                    foreach (Ixvetia.UmDb.GeoProjectAdapter.IGeoLayer orphanedReferencesLayer in OrphanedReferencesLayers.Where(l => string.IsNullOrEmpty(FilterText) || l.Name.ToLower().Contains(FilterText.ToLower().Trim())))
                    {


                        // Null entries and entries with an empty name get no row.
                        if (orphanedReferencesLayer != null && !string.IsNullOrEmpty(orphanedReferencesLayer.Name))
                        {

                            // The whole layer tooltip is built inside this dispatched action, so
                            // the layer's properties are read on the UI thread.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                            string description = !string.IsNullOrEmpty(orphanedReferencesLayer.Description) ? orphanedReferencesLayer.Description : "";
                            string featureClass = (orphanedReferencesLayer.FeatureClass != null && !string.IsNullOrEmpty(orphanedReferencesLayer.FeatureClass.Name)) ? orphanedReferencesLayer.FeatureClass.Name : "";
                            string guid = !string.IsNullOrEmpty(orphanedReferencesLayer.GUID) ? orphanedReferencesLayer.GUID : "";
                                string index = !string.IsNullOrEmpty(orphanedReferencesLayer.Index) ? orphanedReferencesLayer.Index : "";
                                string map = (orphanedReferencesLayer.Map != null && !string.IsNullOrEmpty(orphanedReferencesLayer.Map.Name)) ? orphanedReferencesLayer.Map.Name : "";

                                string permissions = "";
                                // Null or empty permissions give an empty section, which is left
                                // out of the tooltip below.
                                if (orphanedReferencesLayer.Permissions == null || orphanedReferencesLayer.Permissions.Length == 0)
                                {
                                    permissions = "";
                                }
                                else
                                {
                                    permissions = "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_PERMISSIONS") + ": ";
                                    int count = 0;
                                    foreach (bralemex.UserMgmt.GeoLayerPermission permission in orphanedReferencesLayer.Permissions)
                                    {
                                        count++;
                                        if (count > 1)
                                        {
                                            permissions += ", ";
                                        }

                                        permissions += permission.DisplayName(true);
                                    }
                                    // Strips trailing spaces and commas. For example, one
                                    // permission whose display name is empty leaves "\n<label>: ",
                                    // which becomes "\n<label>:".
                                    permissions = permissions.TrimEnd(new char[] { ' ', ',' });
                                }


                                // Each present section starts with a newline. The order is
                                // description, feature class, GUID, index, group flag, map, then
                                // permissions. Empty values are skipped.
                                string toolTip = "";
                                if (!string.IsNullOrEmpty(description))
                                {
                                    toolTip = "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_DESCRIPTION") + ": " + description;
                                }
                                if (!string.IsNullOrEmpty(featureClass))
                                {
                                    toolTip = toolTip + "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_FEATURECLASS") + ": " + featureClass;
                                }
                                if (!string.IsNullOrEmpty(guid))
                                {
                                    toolTip = toolTip + "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_GUID") + ": " + guid;
                                }
                                if (!string.IsNullOrEmpty(index))
                                {
                                    toolTip = toolTip + "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_INDEX") + ": " + index;
                                }
                                // The group-layer flag is appended unconditionally, so a layer
                                // tooltip always has at least this line.
                                toolTip = toolTip + "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_ISGROUPLAYER") + ": " + orphanedReferencesLayer.IsGroupLayer;
                                if (!string.IsNullOrEmpty(map))
                                {
                                    toolTip = toolTip + "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_MAP") + ": " + map;
                                }
                                if (!string.IsNullOrEmpty(permissions))
                                {
                                    toolTip = toolTip + permissions;
                                }
                                // Removes the leading newline of whichever section came first. For
                                // example, "\nGUID: x\n..." becomes "GUID: x\n...".
                                toolTip = toolTip.TrimStart(new char[] { '\n' });


                                    // The row starts with the object's current UseForCleanUp, so
                                    // earlier ticks survive a rebuild after a filter change.
                                    FilteredCleanupTypes.Add(new CleanupTypeDto(CleanupType.Layers, orphanedReferencesLayer.Name, toolTip, orphanedReferencesLayer.UseForCleanUp));
                        }));
                    }



                        }

                    }
                }


            // Map service rows, gated by IsCleanMapServices and the services type label.
            if (IsCleanMapServices)
            {

                if (
                    cleanupTypeFilter.ToLower() == cleanupTypeFilterAll
                    || cleanupTypeFilter.ToLower() == cleanupTypeFilterServices)
                {
                    foreach (Ixvetia.UmDb.GeoProjectAdapter.IGeoMap orphanedReferencesService in OrphanedReferencesServices.Where(m => string.IsNullOrEmpty(FilterText) || m.Name.ToLower().Contains(FilterText.ToLower().Trim())))
                    {

                        // Unlike the layer and table rows, the service tooltip is built on the
                        // calling thread. Only the Add is dispatched.
                        string toolTip;

                        if (orphanedReferencesService != null && !string.IsNullOrEmpty(orphanedReferencesService.Name))
                        {

                            string description = !string.IsNullOrEmpty(orphanedReferencesService.Description) ? orphanedReferencesService.Description : "";
                            string guid = !string.IsNullOrEmpty(orphanedReferencesService.GUID) ? orphanedReferencesService.GUID : "";

                            // Lists the names of the service's layers, comma-separated, under a
                            // localised label. A null or empty layer collection gives an empty
                            // section.
                            string layers = "";
                            if (orphanedReferencesService.Layers == null || orphanedReferencesService.Layers.Count <= 0)
                            {
                                layers = "";
                            }
                            else
                            {
                                layers = "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_LAYERS") + ": ";
                                int count = 0;
                                foreach (Ixvetia.UmDb.GeoProjectAdapter.IGeoLayer layer in orphanedReferencesService.Layers)
                                {
                                    count++;
                                    if (count > 1)
                                    {
                                        layers += ", ";
                                    }

                                    layers += layer.Name;
                                }
                                layers = layers.TrimEnd(new char[] { ' ', ',' });
                            }

                            // Project names, joined the same way as the layer names. A null or
                            // zero-length array gives an empty section.
                            string projects = "";
                            if (orphanedReferencesService.Projects == null || orphanedReferencesService.Projects.Length == 0)
                            {
                                projects = "";
                            }
                            else
                            {
                                projects = "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_PROJECTS") + ": ";
                                int count = 0;
                                foreach (Ixvetia.UmDb.GeoProjectAdapter.IGeoProject project in orphanedReferencesService.Projects)
                                {
                                    count++;
                                    if (count > 1)
                                    {
                                        projects += ", ";
                                    }

                                    projects += project.Name;
                                }
                                projects = projects.TrimEnd(new char[] { ' ', ',' });
                            }

                            // Template names, joined the same way. A null or zero-length array
                            // gives an empty section.
                            string templates = "";
                            if (orphanedReferencesService.Templates == null || orphanedReferencesService.Templates.Length == 0)
                            {
                                templates = "";
                            }
                            else
                            {
                                templates = "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_TEMPLATES") + ": ";
                                int count = 0;
                                foreach (bralemex.UserMgmt.GeoTemplate template in orphanedReferencesService.Templates)
                                {
                                    count++;
                                    if (count > 1)
                                    {
                                        templates += ", ";
                                    }

                                    templates += template.Name;
                                }
                                templates = templates.TrimEnd(new char[] { ' ', ',' });
                            }

                            string permissions = "";
                            if (orphanedReferencesService.Permissions == null || orphanedReferencesService.Permissions.Length == 0)
                            {
                                permissions = "";
                            }
                            else
                            {
                                permissions = "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_PERMISSIONS") + ": ";
                                int count = 0;
                                foreach (bralemex.UserMgmt.GeoMapPermission permission in orphanedReferencesService.Permissions)
                                {
                                    count++;
                                    if (count > 1)
                                    {
                                        permissions += ", ";
                                    }

                                    permissions += permission.DisplayName(true);
                                }
                                permissions = permissions.TrimEnd(new char[] { ' ', ',' });
                            }

                            // Section order in the service tooltip: description, GUID, layers,
                            // projects, templates, permissions. The list sections already carry
                            // their leading newline.
                            toolTip = "";
                            if (!string.IsNullOrEmpty(description))
                            {
                                toolTip = "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_DESCRIPTION") + ": " + description;
                            }
                            if (!string.IsNullOrEmpty(guid))
                            {
                                toolTip = toolTip + "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_GUID") + ": " + guid;
                            }
                            if (!string.IsNullOrEmpty(layers))
                            {
                                toolTip = toolTip + layers;
                            }
                            if (!string.IsNullOrEmpty(projects))
                            {
                                toolTip = toolTip + projects;
                            }
                            if (!string.IsNullOrEmpty(templates))
                            {
                                toolTip = toolTip + templates;
                            }
                            if (!string.IsNullOrEmpty(permissions))
                            {
                                toolTip = toolTip + permissions;
                            }
                            toolTip = toolTip.TrimStart(new char[] { '\n' });

                            // Only the collection change is marshalled to the UI thread, because
                            // the row collection is bound to the view.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                FilteredCleanupTypes.Add(new CleanupTypeDto(CleanupType.MapServices, orphanedReferencesService.Name, toolTip, orphanedReferencesService.UseForCleanUp));
                            }));

                        }


                    }
                }
            }


            // Map view rows, gated by IsCleanMapViews and the map view type label.
            if (IsCleanMapViews)
            {
                if (
                    cleanupTypeFilter.ToLower() == cleanupTypeFilterAll
                    || cleanupTypeFilter.ToLower() == cleanupTypeFilterMapView
                )
                {
                        foreach (IGeoNamed orphanedReferencesMapView in OrphanedReferencesMapViews.Where(mv => string.IsNullOrEmpty(FilterText) || mv.Name.ToLower().Contains(FilterText.ToLower().Trim())))
                    {

                        string toolTip;

                        if (orphanedReferencesMapView != null && !string.IsNullOrEmpty(orphanedReferencesMapView.Name))
                        {

                            string description = !string.IsNullOrEmpty(orphanedReferencesMapView.Description) ? orphanedReferencesMapView.Description : "";
                            string guid = !string.IsNullOrEmpty(orphanedReferencesMapView.GUID) ? orphanedReferencesMapView.GUID : "";

                            // A map view tooltip has only description and GUID, so it is empty
                            // when both are missing.
                            toolTip = "";
                            if (!string.IsNullOrEmpty(description))
                            {
                                toolTip = "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_DESCRIPTION") + ": " + description;
                            }
                            if (!string.IsNullOrEmpty(guid))
                            {
                                toolTip = toolTip + "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_GUID") + ": " + guid;
                            }
                            toolTip = toolTip.TrimStart(new char[] { '\n' });

                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {
                                FilteredCleanupTypes.Add(new CleanupTypeDto(CleanupType.MapViews, orphanedReferencesMapView.Name, toolTip, orphanedReferencesMapView.UseForCleanUp));
                            }));

                        }
                    } 
                }
            }


            // Table rows, gated by IsCleanTables and the table type label. As with layers, the
            // whole tooltip is built on the UI thread.
            if (IsCleanTables)
            {

                if (
                    cleanupTypeFilter.ToLower() == cleanupTypeFilterAll
                    || cleanupTypeFilter.ToLower() == cleanupTypeFilterTable
                )
                {
                    foreach (Ixvetia.UmDb.GeoProjectAdapter.IGeoTable orphanedReferencesTable in OrphanedReferencesTables.Where(t => string.IsNullOrEmpty(FilterText) || t.Name.ToLower().Contains(FilterText.ToLower().Trim())))
                    {

                        if (orphanedReferencesTable != null && !string.IsNullOrEmpty(orphanedReferencesTable.Name))
                        {

                            // Everything from reading the table's properties to adding the row
                            // runs inside this one dispatched action.
                            Application.Current.Dispatcher.Invoke(new Action(() =>
                            {

                                string description = !string.IsNullOrEmpty(orphanedReferencesTable.Description) ? orphanedReferencesTable.Description : "";
                                string guid = !string.IsNullOrEmpty(orphanedReferencesTable.GUID) ? orphanedReferencesTable.GUID : "";
                                // The data source name appears only if the data source object
                                // exists and has a non-empty name.
                                string datasource = (orphanedReferencesTable.DataSource != null && !string.IsNullOrEmpty(orphanedReferencesTable.DataSource.Name)) ? orphanedReferencesTable.DataSource.Name : "";

                                string permissions = "";
                                if (orphanedReferencesTable.Permissions == null || orphanedReferencesTable.Permissions.Length == 0)
                                {
                                    permissions = "";
                                }
                                else
                                {
                                    permissions = "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_PERMISSIONS") + ": ";
                                    int count = 0;
                                    foreach (bralemex.UserMgmt.GeoTablePermission permission in orphanedReferencesTable.Permissions)
                                    {
                                        count++;
                                        if (count > 1)
                                        {
                                            permissions += ", ";
                                        }

                                        permissions += permission.DisplayName(true);
                                    }
                                    permissions = permissions.TrimEnd(new char[] { ' ', ',' });
                                }

                                string toolTip = "";

                                if (!string.IsNullOrEmpty(description))
                                {
                                    toolTip = "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_DESCRIPTION") + ": " + description;
                                }
                                if (!string.IsNullOrEmpty(guid))
                                {
                                    toolTip = toolTip + "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_GUID") + ": " + guid;
                                }
                                if (!string.IsNullOrEmpty(datasource))
                                {
                                    toolTip = toolTip + "\n" + GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_TOOLTIP_DATASOURCE") + ": " + datasource;
                                }
                                if (!string.IsNullOrEmpty(permissions))
                                {
                                    toolTip = toolTip + permissions;
                                }
                                toolTip = toolTip.TrimStart(new char[] { '\n' });

                                // Table rows come last. The order of the four sections is the
                                // order SelectedCleanupTypeChanged relies on when it counts
                                // same-named rows.
                                FilteredCleanupTypes.Add(new CleanupTypeDto(CleanupType.Tables, orphanedReferencesTable.Name, toolTip, orphanedReferencesTable.UseForCleanUp));
                            }));

                        }
                    }
                }
            }



            // When no row survives the filters, a single NoType row shows the localised "list
            // empty" text. SelectedCleanupTypeChanged ignores it because of its type.
            if (this.FilteredCleanupTypes.Count <= 0)
            {
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    string cleanupList = GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_LIST_EMPTY");
                    this.FilteredCleanupTypes.Add(new CleanupTypeDto(CleanupType.NoType, cleanupList, "", false));
                }));
            }


            // Refreshes bindings for the state-backed properties and the row collection once the
            // rebuild is complete.
            this.UpdatePage();


        }

        #region WizardState

        /// <summary>
        /// These getters return the wizard state's own collections on each read. Anything that
        /// replaces the state's lists is seen here without copying.
        /// </summary>
        public ObservableCollection<Ixvetia.UmDb.GeoProjectAdapter.IGeoNamed> OrphanedReferencesMapViews
        {
            get { return this.WizardState.OrphanedReferencesMapViews; }
        }

        public ObservableCollection<Ixvetia.UmDb.GeoProjectAdapter.IGeoMap> OrphanedReferencesServices
        {
            get { return this.WizardState.OrphanedReferencesServices; }
        }

        public ObservableCollection<Ixvetia.UmDb.GeoProjectAdapter.IGeoTable> OrphanedReferencesTables
        {
            get { return this.WizardState.OrphanedReferencesTables; }
        }

        public ObservableCollection<Ixvetia.UmDb.GeoProjectAdapter.IGeoLayer> OrphanedReferencesLayers
        {
            get { return this.WizardState.OrphanedReferencesLayers; }
        }

        /// <summary>
        /// The four clean flags decide which types appear in AvailableCleanupTypes and which lists
        /// UpdateFilteredCleanupTypes reads. They are not settable from this page.
        /// </summary>
        public bool IsCleanLayers
        {
            get { return this.WizardState.IsCleanLayers; }
        }

        public bool IsCleanMapServices
        {
            get { return this.WizardState.IsCleanMapServices; }
        }

        public bool IsCleanMapViews
        {
            get { return this.WizardState.IsCleanMapViews; }
        }

        public bool IsCleanTables
        {
            get { return this.WizardState.IsCleanTables; }
        }

        /// <summary>
        /// Passes through the state's dump setting. Nothing else on this page reads it.
        /// </summary>
        public bool CreateUmdbDump
        {
            get { return this.WizardState.CreateUmdbDump; }
        }

        #endregion

        /// <summary>
        /// Returns true unconditionally, so moving on never depends on what is ticked here.
        /// </summary>
        public override bool IsNextPageAllowed()
        {
            return true;
        }

        /// <summary>
        /// Returns true unconditionally.
        /// </summary>
        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        /// <summary>
        /// Starts the page's loading work as one BackgroundOperation. It fills the type filter
        /// list, loads the orphaned references into WizardState, then builds the rows. The order
        /// matters: the rows are built from the lists the loader fills.
        /// </summary>
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {

            // The UI-bound collection changes inside are sent through DispatcherHelper, while the
            // rest of the work stays off the UI thread.
            BackgroundOperation((state, isWizardActive) =>
            {
                // "All" is added first, so it is the first entry in the type list and matches the
                // initial value of FilterCleanupType.
                DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                {
                    AvailableCleanupTypes.Add(GlobalisationHelper.LocaliseString(
                        "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_ALL")
                    );
                });

                // Type entries follow a fixed order (layers, map services, map views, tables), one
                // for each clean flag that is set.
                if (IsCleanLayers)
                {
                    DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                    {
                        AvailableCleanupTypes.Add(GlobalisationHelper.LocaliseString(
                            "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_LAYER")
                        );
                    });

                }

                if (IsCleanMapServices)
                {
                    DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                    {
                        AvailableCleanupTypes.Add(GlobalisationHelper.LocaliseString(
                            "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_MAPSERVICE")
                        );
                    });

                }

                if (IsCleanMapViews)
                {
                    DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                    {
                        AvailableCleanupTypes.Add(GlobalisationHelper.LocaliseString(
                            "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_MAPVIEW")
                        );
                    });

                }

                if (IsCleanTables)
                {
                    DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                    {
                        AvailableCleanupTypes.Add(GlobalisationHelper.LocaliseString(
                            "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_TABLE")
                        );
                    });

                }


                // The loading flag is raised only after the type list is filled, and it stays set
                // through loading and the row build.
                IsLoadingWizardPage = true;
                OrphanedReferencesLoader orphanedReferencesLoader = new OrphanedReferencesLoader();
                // The loader receives the wizard's services and the state object to fill. The
                // project id is passed through null-conditional access, so it is null when there
                // is no project view model or loading tree view.
                orphanedReferencesLoader.Load(
                    this.Wizard.ConfigurationProfile,
                    (this.Wizard as UserManagementStagingCleanUpWizardViewModel).UserManagementService,
                    (this.Wizard as UserManagementStagingCleanUpWizardViewModel).ProjectConfigurationDatabase,
                    (this.Wizard as UserManagementStagingCleanUpWizardViewModel).ProjectViewModel,
                    (this.Wizard as UserManagementStagingCleanUpWizardViewModel).ProjectViewModel?.LoadingTreeview?.WOProjectId,
                    this.WizardState
                );

                // Called after the references are loaded and before the rows are built.
                Wizard.TestWizardPageOpened();



                // Builds the rows from the freshly loaded state with the current filters. It also
                // calls UpdatePage.
                this.UpdateFilteredCleanupTypes();

                // Cleared only after the row build has finished.
                IsLoadingWizardPage = false;

            });
        }

        /// <summary>
        /// Asks for a target file and, unless the dialog returns null, exports all four orphaned
        /// lists. The clean flags, the filters and the ticks do not limit what is written.
        /// </summary>
        public void Export()
        {
            var exportPath = GetExportPathFromUser();

            if(exportPath != null)
            {
                ExportOrphanedReferencesService orphanedReferencesExportService = new ExportOrphanedReferencesService();
                // Each list is copied with ToList before being passed on. Argument order is
                // services, map views, layers, tables.
                orphanedReferencesExportService.Export(
                    this.Wizard.FileSystem,
                    exportPath,
                    this.OrphanedReferencesServices.ToList(),
                    this.OrphanedReferencesMapViews.ToList(),
                    this.OrphanedReferencesLayers.ToList(),
                    this.OrphanedReferencesTables.ToList()
                );
            }

        }

        /// <summary>
        /// Opens the wizard's save dialog for an export target, with a suggested file name.
        /// Whatever the dialog returns is returned as is, including null.
        /// </summary>
        private string GetExportPathFromUser()
        {
            // The suggested name is a fixed prefix, the current local time formatted with
            // GlobalConstants.TIME_PATH, and ".txt".
            string defaultFilename =
                "WebOffice_author_Usermanagement_orphaned_references_" +
                System.DateTime.Now.ToString(GlobalConstants.TIME_PATH) +
                ".txt";


            // Initial directory and title are passed as null, leaving them to the dialog service.
            return ((this.Wizard as UserManagementStagingCleanUpWizardViewModel)).FileDialogsService.SaveDialog(
                targetType: Ixvetia.Standalone.Shared.FileDialogs.FileDialogTargetType.Export,
                initialDirectory: null,
                title: null,
                fileName: defaultFilename
            );

        }


        /// <summary>
        /// Raises change notifications for every state-backed property and for the row collection,
        /// then lets the base page update.
        /// </summary>
        public override void UpdatePage()
        {
            NotifyOfPropertyChange(() => this.OrphanedReferencesMapViews);
            NotifyOfPropertyChange(() => this.OrphanedReferencesServices);
            NotifyOfPropertyChange(() => this.OrphanedReferencesTables);
            NotifyOfPropertyChange(() => this.OrphanedReferencesLayers);
            NotifyOfPropertyChange(() => this.IsCleanLayers);
            NotifyOfPropertyChange(() => this.IsCleanMapServices);
            NotifyOfPropertyChange(() => this.IsCleanMapViews);
            NotifyOfPropertyChange(() => this.IsCleanTables);
            NotifyOfPropertyChange(() => this.FilteredCleanupTypes);
            // The base update runs after this page's notifications.
            base.UpdatePage();
        }
    }
}
