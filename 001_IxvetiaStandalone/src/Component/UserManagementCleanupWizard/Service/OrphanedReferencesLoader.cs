/*
 * Finds user-management entries that no loaded project XML still references: map services, map
 * views and base maps, layers, and JDBC tables. Load is the entry point. It clears the wizard
 * state and fills OrphanedReferencesDocuments with either every project under the profile's
 * project path or only the open project. It then runs just the checks the wizard state has
 * switched on. Each check pulls a list from the user-management database, collects identifiers
 * from the documents, keeps the database items whose identifier is missing, and appends them to a
 * collection on the wizard state. The layer and table checks also query the map services of every
 * document and drop items those services still provide.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using Ixvetia.UmDb;
using Ixvetia.UmDb.GeoProjectAdapter;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.FastProjectLoader;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XsdModel;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard.Service
{
    /// <summary>
    /// Has no fields; every call takes its inputs as parameters and writes its results into the
    /// UserManagementStagingCleanUpWizardState it is given.
    /// </summary>
    public class OrphanedReferencesLoader
    {
        public void Load(
            ConfigurationProfile configurationProfile,
            UserManagementService userManagementService,
            ProjectConfigurationDatabase projectConfigurationDatabase,
            ProjectViewModel projectViewModel,
            string projectId,
            UserManagementStagingCleanUpWizardState wizardState)
        {
            // Must come first, because every later step reads OrphanedReferencesDocuments, which
            // LoadProjects refills after this empties it.
            Clear(wizardState);

            // In all-projects mode the database queries are not narrowed to projectId, the table
            // check can run, and items shared by several projects are reported as well.
            var isAllProjects = wizardState.UserManagementCleanUpType ==
                                UserManagementCleanUpType.CleanAllProjects;

            LoadProjects(configurationProfile, wizardState, projectViewModel?.LoadingTreeview, isAllProjects);

            // Stays null when neither layers nor all-project tables are cleaned. Only LoadLayers
            // and LoadTables read it, and they run under the same conditions that fill it, so they
            // never receive null.
            ConcurrentDictionary<string, ConcurrentDictionary<string, Map>>? loadedMaps = null;
            // Map services are queried only when a later check needs them, since this makes one
            // QueryHttpServices call per service of every document.
            if (wizardState.IsCleanLayers ||
                (wizardState.IsCleanTables & isAllProjects))
            {
                loadedMaps = LoadAllMapServices(
                    configurationProfile,
                    projectViewModel?.WcfConnectionManager,
                    projectViewModel?.WcfServerHttpService,
                    projectConfigurationDatabase.XsdModelBase,
                    wizardState.OrphanedReferencesDocuments,
                    projectViewModel?.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView(null, true)?.ProjectConfig);
            }

            if (wizardState.IsCleanMapServices)
            {
                LoadServices(
                    configurationProfile,
                    userManagementService,
                    projectConfigurationDatabase?.BralemexSchema,
                    wizardState,
                    projectId,
                    isAllProjects);
            }

            if (wizardState.IsCleanMapViews)
            {
                LoadMapViews(
                    configurationProfile,
                    userManagementService,
                    projectConfigurationDatabase?.BralemexSchema,
                    wizardState,
                    projectId,
                    isAllProjects);
            }

            if (wizardState.IsCleanLayers)
            {
                LoadLayers(
                    configurationProfile,
                    userManagementService,
                    wizardState,
                    projectId,
                    loadedMaps,
                    isAllProjects);
            }

            if (wizardState.IsCleanTables & isAllProjects)
            {
                LoadTables(
                    userManagementService,
                    wizardState,
                    loadedMaps);
            }
        }

        /// <summary>
        /// Builds a two-level lookup from project name, then service key, to the Map returned for
        /// that service. Example: a document whose BaseURI ends in "Alpha.xml" with services keyed
        /// "s1" and "s2" yields loadedMaps["Alpha"]["s1"] and loadedMaps["Alpha"]["s2"].
        /// </summary>
        private ConcurrentDictionary<string, ConcurrentDictionary<string, Map>> LoadAllMapServices(
            ConfigurationProfile configurationProfile,
            ArcGisApi.WcfClient.IWcfConnectionManager wcfConnectionManager,
            WcfServerHttpService wcfServerHttpService,
            IXsdModelBase xsdModel,
            ObservableCollection<IXmlDocument> orphanedReferencesDocuments,
            IProjectConfiguration applicationConfigurationForLoadingFederatedCredentials)
        {
            var loadedMaps = new ConcurrentDictionary<string, ConcurrentDictionary<string, Map>>();

            foreach (IXmlDocument document in orphanedReferencesDocuments)
            {
                // The file name without extension is the project key, which
                // IsLayerOrServiceNotAvailable later matches against the project names stored in
                // the database.
                var projectName = System.IO.Path.GetFileNameWithoutExtension(document.BaseURI);

                var services = new BralemexSchemaGisServicesService().GetServices(
                    configurationProfile.ProjectLanguage,
                    xsdModel,
                    document,
                    false,
                    false,
                    applicationConfigurationForLoadingFederatedCredentials,
                    true,
                    true);

                foreach (var serviceKey in services.Keys)
                {
                    var serviceInfo = new EsriHttpServiceInfoFactory().GetHttpService(services[serviceKey]);
                    // A service whose query throws is left out with no record. The project entry
                    // is created only after a successful query, so a project whose every service
                    // fails gets no key at all.
                    try
                    {
                        Map loadedMap =
                            wcfConnectionManager.WcfConnectionManagerCommands.QueryHttpServices(
                                configurationProfile,
                                wcfServerHttpService.InstanceID,
                                serviceInfo);

                        if (!loadedMaps.ContainsKey(projectName))
                        {
                            loadedMaps[projectName] = new ConcurrentDictionary<string, Map>();
                        }

                        // Two documents with the same file name share one project entry, and a
                        // repeated service key overwrites the map stored earlier.
                        loadedMaps[projectName][serviceKey] = loadedMap;
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            return loadedMaps;
        }

        /// <summary>
        /// In all-projects mode every project configuration under WOProjectPath is loaded through
        /// MultiProjectLoader. Load failures are collected as error and exception pairs in
        /// OrphanedReferencesErrors instead of stopping the run. Otherwise only the open project's
        /// XML document is used. If that document is missing, the list stays empty, so no database
        /// item can match any XML.
        /// </summary>
        private void LoadProjects(
            ConfigurationProfile configurationProfile,
            UserManagementStagingCleanUpWizardState wizardState,
            XmlTreeViewModel xmlTreeViewModel,
            bool isAllProjects)
        {
            if (isAllProjects)
            {
                MultiProjectLoader multiProjectLoader = new MultiProjectLoader();
                multiProjectLoader.LoadDocumentsFromProjectConfigurationsParallel(
                    configurationProfile.WOProjectPath,
                    (error, exception) =>
                    {
                        wizardState.OrphanedReferencesErrors.Add(
                            new Tuple<string, Exception>(error, exception));
                        return;
                    },
                    (path, document) =>
                    {
                        wizardState.OrphanedReferencesDocuments.Add(document);
                        return;
                    }, -1);
            }
            else
            {
                if (xmlTreeViewModel?.ProjectConfig?.XmlModel?.XMLDocument != null)
                {
                    wizardState.OrphanedReferencesDocuments.Add(
                        xmlTreeViewModel?.ProjectConfig?.XmlModel?.XMLDocument);
                }
            }
        }

        /// <summary>
        /// Reports database services whose name, compared without regard to case, matches no
        /// ServiceNameUmdb found in the documents.
        /// </summary>
        private void LoadServices(
            ConfigurationProfile configurationProfile,
            UserManagementService userManagementService,
            BralemexSchema bralemexSchema,
            UserManagementStagingCleanUpWizardState wizardState,
            string projectId,
            bool isAllProjects)
        {
            wizardState.ServicesInUmdb = GetServicesFromUmdb(
                configurationProfile,
                userManagementService,
                projectId,
                isAllProjects);

            List<string> servicesInXml =
                LoadAllServicesFromXmls(
                    bralemexSchema,
                    wizardState);

            for (var i = 0; i < servicesInXml.Count; i++)
            {
                var item = servicesInXml[i];
                servicesInXml[i] = item.ToLower();
            }

            // Outside all-projects mode, the second filter keeps only services attached to exactly
            // one project, so a service still shared with another project is never offered for
            // cleanup from a single project. The non-short-circuit | still evaluates Count() for
            // every service.
            var servicesInUmdbNotInXml = wizardState.ServicesInUmdb
                .Where(s => !servicesInXml.Contains(s?.Name.ToLower()))
                .Where(s => s.Projects.Count() == 1 | isAllProjects)
                .ToList();

            // The filtered list is already built with ToList, so the delegate only appends
            // finished results to the wizard collection.
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(
                () =>
                {
                    foreach (var service in servicesInUmdbNotInXml)
                    {
                        wizardState.OrphanedReferencesServices.Add(service);
                    }
                }, false);
        }

        /// <summary>
        /// Database map views and base maps are matched by Name against the ExtCallId values of the
        /// documents' map views. Unlike services and layers, there is no single-project filter
        /// here.
        /// </summary>
        private void LoadMapViews(
            ConfigurationProfile configurationProfile,
            UserManagementService userManagementService,
            BralemexSchema bralemexSchema,
            UserManagementStagingCleanUpWizardState wizardState,
            string projectId,
            bool isAllProjects)
        {
            List<IGeoNamed> mapViewsInUmdb =
                GetMapViewsFromUmdb(
                    userManagementService,
                    projectId,
                    isAllProjects);

            List<string> mapViewsInXml = LoadAllMapViewsFromXmls(
                wizardState,
                configurationProfile?.ProjectLanguage);

            // ExtCallId values arrive in their original case, so lowercasing them here makes the
            // Contains check below case-insensitive.
            for (var i = 0; i < mapViewsInXml.Count; i++)
            {
                var item = mapViewsInXml[i];
                mapViewsInXml[i] = item.ToLower();
            }

            var mapViewsInUmdbNotInXml = mapViewsInUmdb
                .Where(s => !mapViewsInXml.Contains(s?.Name.ToLower()))
                .ToList();

            DispatcherHelper.ExecuteOnUiThreadSupportTesting(
                () =>
                {
                    foreach (var mapView in mapViewsInUmdbNotInXml)
                    {
                        wizardState.OrphanedReferencesMapViews.Add(mapView);
                    }
                }, false);
        }

        /// <summary>
        /// A database layer is reported only if four conditions hold. Its Index is not a layer
        /// identifier in any document. Its map's first project has a name. Its map is not served by
        /// a loaded service. Outside all-projects mode, its map belongs to exactly one project.
        /// </summary>
        private void LoadLayers(
            ConfigurationProfile configurationProfile,
            UserManagementService userManagementService,
            UserManagementStagingCleanUpWizardState wizardState,
            string projectId,
            ConcurrentDictionary<string, ConcurrentDictionary<string, Map>>? loadedMaps,
            bool isAllProjects)
        {
            List<IGeoLayer> layersInUmdb = GetLayersFromUmdb(
                configurationProfile,
                userManagementService,
                projectId,
                isAllProjects);

            List<IXmlElement> layersInXml = LoadAllLayersFromXmls(
                wizardState,
                configurationProfile?.ProjectLanguage);

            var layersInUmdbNotInXml = layersInUmdb
                .Where(s => !layersInXml.Select(l =>
                            new BralemexSchemaGisServicesService()
                                .GetLayerIdentifierFromXmlElement(l).ToLower())
                        .Contains(s.Index.ToLower()))
                .Where(s => !string.IsNullOrEmpty(s.Map.Projects.FirstOrDefault()?.Name))
                .Where(s => IsLayerOrServiceNotAvailable(loadedMaps, s))
                .Where(s => s.Map.Projects.Count() == 1 | isAllProjects)
                .ToList();

            DispatcherHelper.ExecuteOnUiThreadSupportTesting(
                () =>
                {
                    foreach (var layer in layersInUmdbNotInXml)
                    {
                        wizardState.OrphanedReferencesLayers.Add(layer);
                    }
                }, false);
        }

        /// <summary>
        /// Returns true when none of the layer's map projects has loaded services, or when the
        /// first such project has no loaded Map whose NormalisedUrl equals the map Name (ordinal,
        /// case-sensitive). Example: map Name "u", projects A and B, and loadedMaps holding only B.
        /// B's maps are searched, and if one has NormalisedUrl "u" the result is false, so the
        /// layer is not reported.
        /// </summary>
        private bool IsLayerOrServiceNotAvailable(
            ConcurrentDictionary<string, ConcurrentDictionary<string, Map>>? loadedMaps,
            IGeoLayer s)
        {
            var isUmdbProjectLoaded = s.Map.Projects
                .Any(umdbProject => loadedMaps.ContainsKey(umdbProject.Name));

            // The indexer cannot miss here, because this branch is reached only when
            // isUmdbProjectLoaded found a project name present in loadedMaps.
            var isLoadedMapAvailable =
                !isUmdbProjectLoaded
                || loadedMaps![(s.Map.Projects.FirstOrDefault(
                                    umdbProject =>
                                        loadedMaps.ContainsKey(umdbProject.Name))?.Name)].Values.Any(
                    m => string.Equals(m?.NormalisedUrl, s?.Map?.Name));

            return !isUmdbProjectLoaded || !isLoadedMapAvailable;
        }

        /// <summary>
        /// Runs only in all-projects mode and takes every database table without a project filter.
        /// A table is reported when its name matches no JDBC table technical name in the documents
        /// and no standalone table layer of any loaded map.
        /// </summary>
        private void LoadTables(
            UserManagementService userManagementService,
            UserManagementStagingCleanUpWizardState wizardState,
            ConcurrentDictionary<string, ConcurrentDictionary<string, Map>>? loadedMaps)
        {
            List<IGeoTable> tablesInUmdb = new UserManagementProjectAdapter().GetTables(userManagementService).ToList();

            List<string> tablesInXml = LoadAllJdbcTablesFromXmls(
                wizardState);

            for (var i = 0; i < tablesInXml.Count; i++)
            {
                var item = tablesInXml[i];
                tablesInXml[i] = item.ToLower();
            }

            var tablesInUmdbNotInXml = tablesInUmdb
                .Where(s => !tablesInXml.Contains(s?.Name.ToLower()))
                .Where(s => IsTableNotAvailable(loadedMaps, s?.Name))
                .ToList();

            DispatcherHelper.ExecuteOnUiThreadSupportTesting(
                () =>
                {
                    foreach (var table in tablesInUmdbNotInXml)
                    {
                        wizardState.OrphanedReferencesTables.Add(table);
                    }
                }, false);
        }

        /// <summary>
        /// Flattens every loaded map of every project to the LayerIdentifier values of its
        /// StandaloneTableLayer entries. Returns true when none equals tableName ignoring case;
        /// with no loaded maps the result is true.
        /// </summary>
        private bool IsTableNotAvailable(
            ConcurrentDictionary<string, ConcurrentDictionary<string, Map>>? loadedMaps,
            string? tableName)
        {
            return !loadedMaps!.Values
                .SelectMany(v => v.Values)
                .SelectMany(m => m.Layers.OfType<StandaloneTableLayer>().Select(t => t.LayerIdentifier))
                .ToList()
                .Any(t => string.Equals(tableName?.ToLower(), t?.ToLower()));
        }

        /// <summary>
        /// Passes null instead of projectId when isAllProjects is set; the other database queries
        /// below follow the same pattern.
        /// </summary>
        private List<IGeoLayer> GetLayersFromUmdb(
            ConfigurationProfile configurationProfile,
            UserManagementService userManagementService,
            string projectId,
            bool isAllProjects)
        {
            return new UserManagementProjectAdapter().GetLayersByProject(
                    userManagementService,
                    isAllProjects ? null : projectId);
        }

        private List<IGeoMap> GetServicesFromUmdb(
            ConfigurationProfile configurationProfile,
            UserManagementService userManagementService,
            string projectId,
            bool isAllProjects)
        {
            return new UserManagementProjectAdapter()
                .GetServices(
                    userManagementService,
                    configurationProfile,
                    isAllProjects ? null : projectId)
                .ToList();
        }

        /// <summary>
        /// Map views and base maps are fetched in two separate queries and merged as IGeoNamed, so
        /// LoadMapViews can compare both kinds by Name in one pass.
        /// </summary>
        private List<IGeoNamed> GetMapViewsFromUmdb(
            UserManagementService userManagementService,
            string projectId,
            bool isAllProjects)
        {
            return new UserManagementProjectAdapter()
                .GetMapViewsFromUmdb(
                    userManagementService,
                    isAllProjects ? null : projectId)
                .OfType<IGeoNamed>()
                .Concat(
                    new UserManagementProjectAdapter()
                        .GetBaseMapssFromUmdb(
                            userManagementService,
                            isAllProjects ? null : projectId)
                        .OfType<IGeoNamed>()).ToList();
        }

        /// <summary>
        /// Collects the ServiceNameUmdb of every service in every loaded document, lowercased,
        /// dropping null and empty names. Duplicates across documents are kept.
        /// </summary>
        public List<string> LoadAllServicesFromXmls(
            BralemexSchema bralemexSchema,
            UserManagementStagingCleanUpWizardState wizardState)
        {
            return wizardState.OrphanedReferencesDocuments
                .SelectMany(document =>
                    new BralemexSchemaGisServicesService().GetXmlServicesListForUmdb(
                        bralemexSchema,
                        document,
                        true,
                        true,
                        true))
                .Select(s => s?.ServiceNameUmdb?.ToLower())
                .Where(s => !string.IsNullOrEmpty(s))
                .ToList();
        }

        /// <summary>
        /// Reads each document's map views twice, with the last argument false and then true, and
        /// combines the ExtCallId values of both results without changing their case.
        /// </summary>
        public List<string> LoadAllMapViewsFromXmls(
            UserManagementStagingCleanUpWizardState wizardState,
            string? projectLanguage)
        {
            return wizardState.OrphanedReferencesDocuments
                .SelectMany(document =>
                    new BralemexMapViewService().GetXmlMapViews(
                        document,
                        projectLanguage,
                        false)
                        .Concat(
                            new BralemexMapViewService().GetXmlMapViews(
                                document,
                                projectLanguage,
                                true)))
                .Select(s => s?.ExtCallId)
                .Where(s => !string.IsNullOrEmpty(s))
                .ToList();
        }

        /// <summary>
        /// Returns the layer elements of all documents except those IsTableMapping marks, so table
        /// mappings do not count as referenced layers.
        /// </summary>
        public List<IXmlElement> LoadAllLayersFromXmls(
            UserManagementStagingCleanUpWizardState wizardState,
            string? projectLanguage)
        {
            return wizardState.OrphanedReferencesDocuments
                .SelectMany(document =>
                    new BralemexSchemaGisServicesService().GetXmlLayers(
                        document,
                        null))
                .Where(m => !new BralemexSchemaGisServicesService().IsTableMapping(m))
                .ToList();
        }


        /// <summary>
        /// For each data source in each document, gathers the technical names of its tables,
        /// lowercased, skipping null and empty names.
        /// </summary>
        public List<string> LoadAllJdbcTablesFromXmls(
            UserManagementStagingCleanUpWizardState wizardState)
        {
            return wizardState.OrphanedReferencesDocuments
                .SelectMany(
                    document =>
                        new BralemexSchemaDbConnectService().GetXmlDataSourceList(document)
                            .SelectMany(
                                table => new BralemexSchemaDbConnectService().GetXmlTableTechnicalNames(
                                    document,
                                    table.Id))
                )
                .Select(s => s?.ToLower())
                .Where(s => !string.IsNullOrEmpty(s))
                .ToList();
        }

        /// <summary>
        /// Empties all six input and result collections in one delegate handed to the dispatcher
        /// helper, so a new Load does not mix with results from a previous run.
        /// </summary>
        private void Clear(UserManagementStagingCleanUpWizardState wizardState)
        {
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(
                () =>
                {
                    wizardState.OrphanedReferencesErrors.Clear();
                    wizardState.OrphanedReferencesDocuments.Clear();
                    wizardState.OrphanedReferencesMapViews.Clear();
                    wizardState.OrphanedReferencesServices.Clear();
                    wizardState.OrphanedReferencesLayers.Clear();
                    wizardState.OrphanedReferencesTables.Clear();
                }, false);
        }
    }
}
