/*
 * Scans the projects found under the configured project folder for search and result fields. It
 * builds a tree of project, service, layer and field nodes, and flags fields that are missing from
 * their map service layer or, for search fields, have no index. Reset starts the scan on a
 * background task, and the multi-project loader hands each loaded document to LoadProject.
 * LoadProject queues one LoadServiceCheckFieldsAndIndices call per field, which queries the
 * service through the static map cache in GetMapNameByServiceInfo, locked per service. IsLoading
 * prevents a second concurrent scan and lets Cancel stop further work, and Save and SaveAs write
 * the flagged fields to a semicolon-separated file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using Caliburn.Micro;
using log4net;
using Unity;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.MissingSearchfieldIndices.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shared.Wizard.MapService.Model;
using Ixvetia.WebOffice;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.FastProjectLoader;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using ILog = log4net.ILog;

namespace Ixvetia.Standalone.Component.MissingSearchfieldIndices
{
    public class MissingSearchfieldIndicesViewModel : GlobalisedScreen
    {
        /// <summary>
        /// Static, so cached maps and the counts shown by the view are shared by every instance.
        /// Keyed by the service's HttpKey; a null or failed result is cached as well, so a service
        /// is queried only once until Reset clears the cache.
        /// </summary>
        public static ConcurrentDictionary<string, Map> _MapCache = new ConcurrentDictionary<string, Map>();
        /// <summary>
        /// Holds one lock object per HttpKey, and its count is what NrServicesFound reports. A key
        /// appears here as soon as a service is first requested, before its map has loaded.
        /// </summary>
        public static ConcurrentDictionary<string, object> _MapCacheLock = new ConcurrentDictionary<string, object>();

        private readonly ILog _Logger = new DefaultLoggerAdapter<MissingSearchfieldIndicesViewModel>();

        [Dependency] public INotificationService NotificationService { get; set; }
        [Dependency] public ConfigurationProfile ConfigurationProfile { get; set; }
        [Dependency] public IWcfConnectionManager WcfConnectionManager { get; set; }
        [Dependency] public ProjectConfigurationDatabase ProjectConfigurationDatabase { get; set; }
        [Dependency] public IFileDialogsService FileDialogsService { get; set; }
        [Dependency] public WcfServerHttpService WcfServerHttpService { get; set; }
        [Dependency] public IBribeRoService WebOfficeService { get; set; }

        public ObservableCollection<Model.TreeItem> Projects { get; set; } = new ObservableCollection<Model.TreeItem>();


        public int NrServicesFound
        {
            get { return _MapCacheLock.Count; }
        }

        /// <summary>
        /// Counts services whose query has finished, whether or not it succeeded.
        /// </summary>
        public int NrServicesLoaded
        {
            get { return _MapCache.Count; }
        }

        public bool IsLoading { get; set; } = false;

        /// <summary>
        /// The five columns match the rows written by SaveMissingIndicesToFile.
        /// </summary>
        public string CsvHeaderFields
        {
            get { return string.Format("{0};{1};{2};{3};{4}", "Project", "Service", "Layer", "Field", "Type"); }
        }

        /// <summary>
        /// Queries each HttpKey at most once. The outer lock on the dictionary only creates the
        /// per-key lock object. The inner per-key lock makes concurrent callers for the same
        /// service wait for the first query, while other services still load in parallel.
        /// </summary>
        public Map GetMapNameByServiceInfo(BaseServiceInfo serviceInfo)
        {
            lock (_MapCacheLock)
            {
                if (!_MapCacheLock.ContainsKey(serviceInfo.HttpKey))
                {
                    _MapCacheLock[serviceInfo.HttpKey] = new object();
                }
            }

            NotifyOfPropertyChange(() => NrServicesFound);

            lock (_MapCacheLock[serviceInfo.HttpKey])
            {
                if (_MapCache.ContainsKey(serviceInfo.HttpKey))
                {
                    return _MapCache[serviceInfo.HttpKey];
                }

                // A null result is stored too, which is why the log line below uses
                // null-conditional access.
                _MapCache[serviceInfo.HttpKey] = WcfConnectionManager.WcfConnectionManagerCommands
                    .QueryHttpServices(ConfigurationProfile, WcfServerHttpService.InstanceID, serviceInfo);
                _Logger.Info(string.Format("{0}: Loading service {1}: HasError={2}, Error='{3}'", GetType().Name,
                    serviceInfo.Url, _MapCache[serviceInfo.HttpKey]?.HasError,
                    _MapCache[serviceInfo.HttpKey]?.ErrorMessage));


                NotifyOfPropertyChange(() => NrServicesLoaded);
                return _MapCache[serviceInfo.HttpKey];
            }
        }

        /// <summary>
        /// Starts a new scan unless one is already running. The tree and both static caches are
        /// cleared on the calling thread, and the online check and project loading run on a
        /// background task. The method returns at once; progress shows through the tree and the
        /// service counters.
        /// </summary>
        public void Reset()
        {
            try
            {
                if (IsLoading)
                {
                    return;
                }

                IsLoading = true;
                NotifyOfPropertyChange(() => IsLoading);

                DispatcherHelper.SetWindowBusyState(true);
                Projects.Clear();
                _MapCache.Clear();
                // Clearing both caches forces every service to be queried again during the new
                // scan.
                _MapCacheLock.Clear();

                Task.Run(() =>
                {
                    try
                    {
                        if (!WebOfficeService.TestIsOnline())
                        {
                            NotificationService.ShowNotificationByMessageKey(NotificationType.Error,
                                "FOOTER_WEBOFFICE_NOT_CONNECTED");
                            // Returning here still clears IsLoading and the busy state in the
                            // finally block, so Reset can start a new check.
                            return;
                        }

                        // Each loaded document gets its own project node, added on the UI thread
                        // before LoadProject fills it. An exception from one project is shown as a
                        // notification and does not stop the other projects; the exception
                        // callback itself does nothing.
                        new MultiProjectLoader().LoadDocumentsFromProjectConfigurationsParallel(
                            ConfigurationProfile.WOProjectPath,
                            (project, exception) =>
                            {
                            },
                            (project, document) =>
                            {
                                try
                                {
                                    // The node is named after the file name of the project path,
                                    // and the ?? covers a null name.
                                    TreeItem projectItem = new TreeItem(){ Name = Path.GetFileName(project) ?? "" };
                                    DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => { Projects.Add(projectItem); });
                                    LoadProject(projectItem, document);
                                }
                                catch (Exception exception)
                                {
                                    NotificationService.ShowNotificationByException(NotificationType.Error,
                                        exception);
                                }
                            }, 4);
                    }
                    catch (Exception exception)
                    {
                        NotificationService.ShowNotificationByException(NotificationType.Error,
                            exception);
                    }
                    finally
                    {
                        // Runs after all projects are processed, on the offline return and on an
                        // exception alike.
                        DispatcherHelper.SetWindowBusyState(false);
                        IsLoading = false;
                        NotifyOfPropertyChange(() => IsLoading);
                    }
                });
            }
            catch (Exception exception)
            {
                NotificationService.ShowNotificationByException(NotificationType.Error,
                    exception);
            }
        }

        /// <summary>
        /// Builds one project's subtree and checks its fields. Result fields come first, then
        /// search fields. Each entry that has a parent layer and a service id gets service, layer
        /// and field nodes, reusing existing nodes with the same Id, so a field listed twice shares
        /// one node. Checks are queued and run afterwards, at most eight at a time.
        /// </summary>
        public void LoadProject(TreeItem projectItem, IXmlDocument document)
        {
            // IsLoading becomes false after Cancel. Checking it here and again inside the loop
            // stops work on projects still being delivered, and an early return skips both the
            // queued checks and the final tree update.
            if (!IsLoading)
            {
                return;
            }

            var fieldLayers = new BralemexSchemaGisServicesService().GetSearchFields(document);
            var resultFields = new BralemexSchemaGisServicesService().GetResultField(document);

            var actions = new List<Action>();
            foreach (var searchFieldOrResultField in resultFields.Concat(fieldLayers))
            {
                // Item1 serves as the layer reference id, and entries without one are skipped.
                var layerId =
                    new BralemexSchemaGisServicesService().GetParentLayerOrArcGisOrJdbcTableOrId(
                        searchFieldOrResultField);
                var fieldName =
                    searchFieldOrResultField.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SELFIELD);

                if (layerId != null && layerId.Item1 != null)
                {
                    var layerIdentifier = new BralemexSchemaGisServicesService()
                        .GetLayerIdentifierFromRefLayerId(document, layerId.Item1);
                    var mapServiceId = new BralemexSchemaGisServicesService()
                        .GetRefServiceIdFromRefLayerId(document, layerId.Item1);
                    if (mapServiceId != null)
                    {
                        if (!IsLoading)
                        {
                            return;
                        }

                        var serviceDto = new BralemexSchemaGisServicesService()
                            .GetServiceByServiceId(ConfigurationProfile.ProjectLanguage, null, document, mapServiceId);
                        var httpService = new EsriHttpServiceInfoFactory().GetHttpService(serviceDto);

                        // Fields whose service yields no HTTP service info are left out of the
                        // tree.
                        if (httpService != null)
                        {
                            var serviceItem = projectItem.Children.FirstOrDefault(c =>
                                string.Equals(c.Id, mapServiceId));
                            if (serviceItem == null)
                            {
                                serviceItem = new Model.TreeItem()
                                {
                                    ParentItem = projectItem,
                                    Id = mapServiceId,
                                    Type = GlobalisationHelper.LocaliseString("MISSING_INDICES_SERVICE"),
                                    Name = serviceDto.ServiceUrlRest ?? "",
                                    IsItemInViewExpanded = true,
                                    IsService = true
                                };
                                DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                                {
                                    projectItem.Children.Add(serviceItem);
                                });
                            }
                            
                            var layerItem = serviceItem.Children.FirstOrDefault(c => string.Equals(c.Id, layerId.Item1));
                            if (layerItem == null)
                            {
                                layerItem = new Model.TreeItem()
                                {
                                    ParentItem = serviceItem,
                                    Id = layerId.Item1,
                                    Type = GlobalisationHelper.LocaliseString("MISSING_INDICES_LAYER"),
                                    Name = layerIdentifier ?? "",
                                    IsItemInViewExpanded = true
                                };
                                DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                                {
                                    serviceItem.Children.Add(layerItem);
                                });
                            }

                            var fieldItem = layerItem.Children.FirstOrDefault(c => string.Equals(c.Id, fieldName));
                            if (fieldItem == null)
                            {
                                fieldItem = new Model.TreeItem()
                                {
                                    ParentItem = layerItem,
                                    Id = fieldName,
                                    Type = GlobalisationHelper.LocaliseString("MISSING_INDICES_FIELD"),
                                    Name = fieldName ?? "",
                                    IsItemInViewExpanded = false,
                                };
                                DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
                                {
                                    layerItem.Children.Add(fieldItem);
                                });
                            }

                            // The search-field flag is captured per entry. Only search fields are
                            // checked for an index; result fields are only checked for existence.
                            actions.Add(() =>
                            {
                                LoadServiceCheckFieldsAndIndices(httpService, projectItem, serviceItem, layerItem,
                                    layerIdentifier, fieldItem, new BralemexSchemaGisServicesService().IsSearchField(searchFieldOrResultField));
                            });
                        }
                    }
                }
            }

            // Many fields usually share one service. Because of the per-key lock in
            // GetMapNameByServiceInfo, these parallel checks issue only one query per service.
            actions.AsParallel()
                .WithDegreeOfParallelism(8)
                .ForAll(t => t.Invoke());
            // Walks up to the root and raises change notifications across the whole tree. This
            // makes the derived errors and warnings on parent nodes refresh once all checks have
            // finished.
            projectItem.UpdateTreeRecursive();
        }

        /// <summary>
        /// Copies the service map's error message onto every node along the path. It then finds the
        /// layer by layerIdentifier and the field by the field node's Id. A field that is not found
        /// sets IsMissingFieldWarning; a search field whose layer field has no index sets
        /// IsMissingFieldIndexWarning.
        /// </summary>
        public void LoadServiceCheckFieldsAndIndices(BaseServiceInfo baseServiceInfo, TreeItem projectItem,
            TreeItem serviceItem, TreeItem layerItem, string layerIdentifier, TreeItem fieldItem, bool isSearchField)
        {
            // This text is shown while the query below is pending. It is then overwritten with the
            // map's error message, which is null on success.
            serviceItem.ErrorMessage = GlobalisationHelper.LocaliseString("CONNECTOR_INITIALISE");
            Map mapWithMapNameAndLayers = GetMapNameByServiceInfo(baseServiceInfo);
            // Only the first error reported for a project is kept.
            if (string.IsNullOrEmpty(projectItem.ErrorMessage))
            {
                projectItem.ErrorMessage = mapWithMapNameAndLayers?.ErrorMessage;
            }

            serviceItem.ErrorMessage = mapWithMapNameAndLayers?.ErrorMessage;
            layerItem.ErrorMessage = mapWithMapNameAndLayers?.ErrorMessage;
            fieldItem.ErrorMessage = mapWithMapNameAndLayers?.ErrorMessage;
            // A field node can be checked twice in parallel, once as a result field and once as a
            // search field. Setting false only when the flag is not already true stops the other
            // check from resetting a true set by the search-field check. The lock makes this
            // test-and-set atomic against the write further down.
            lock (fieldItem)
            {
                if (fieldItem.IsMissingFieldIndexWarning != true)
                {
                    fieldItem.IsMissingFieldIndexWarning = false;
                }
            }

            // Without a usable map there is nothing to compare against, so only the service
            // subtree is refreshed to show its error.
            if (mapWithMapNameAndLayers == null || mapWithMapNameAndLayers.HasError)
            {
                serviceItem.Update();
                return;
            }

            BaseLayer layer = mapWithMapNameAndLayers.Layers.FirstOrDefault(l =>
                string.Equals(l.LayerIdentifier, layerIdentifier));

            // A layer that is not found, or that does not implement IFieldLayer, is not checked,
            // and the field stays unflagged.
            if (layer != null && layer is IFieldLayer fieldLayer)
            {
                LayerField field = fieldLayer.Fields.FirstOrDefault(f => string.Equals(f.Name, fieldItem.Id));

                // Field names are compared with string.Equals, which is case-sensitive.
                if (field == null)
                {
                    fieldItem.ErrorMessage = GlobalisationHelper.LocaliseString("XML_ATTRIBUTE_ATTRIBUTE_NOT_FOUND");
                    fieldItem.IsMissingFieldWarning = true;
                    return;
                }

                if (isSearchField && !field.HasIndex)
                {
                    lock (fieldItem)
                    {
                        fieldItem.IsMissingFieldIndexWarning = true;
                    }
                }
            }
        }

        /// <summary>
        /// Evaluated on each read, with the current time formatted by GlobalConstants.TIME_PATH.
        /// </summary>
        public string Filename
        {
            get { return "WebOffice_author_MissingIndices_" + DateTime.Now.ToString(GlobalConstants.TIME_PATH) + ".csv"; }
        }

        /// <summary>
        /// If the dialog returns null, SaveMissingIndicesToFile writes nothing.
        /// </summary>
        public void SaveAs()
        {
            string path = FileDialogsService.SaveDialog(FileDialogTargetType.MissingIndices, null, null, Filename);
            SaveMissingIndicesToFile(path);
        }

        public void Save()
        {
            SaveMissingIndicesToFile(Path.Combine(ConfigurationProfile.WOProjectPath, Filename));
        }

        /// <summary>
        /// Clearing IsLoading makes LoadProject stop at its next check. The background task is not
        /// awaited and still runs its finally block.
        /// </summary>
        public void Cancel()
        {
            IsLoading = false;
            DispatcherHelper.SetWindowBusyState(false);
            TryCloseAsync(true);
        }

        /// <summary>
        /// Writes the header, one row per flagged field, and a closing summary line. Rows are found
        /// by walking the project, service, layer and field levels. Any existing file is
        /// overwritten in UTF-8, and errors are shown as notifications.
        /// </summary>
        public void SaveMissingIndicesToFile(string path)
        {
            try
            {
                if (path == null)
                {
                    return;
                }

                try
                {
                    // Resetting the attributes to Normal clears a read-only flag before the
                    // overwrite; a failure here is ignored.
                    if (File.Exists(path))
                    {
                        File.SetAttributes(path, FileAttributes.Normal);
                    }
                }
                catch (Exception)
                {
                    // No permission to set permission
                }

                StringBuilder textToCopy = new StringBuilder();

                // ToList builds a new list at each level, so the walk iterates over copies of the
                // child collections.
                Projects.ToList().ForEach(p => 
                    p.Children.ToList().ForEach(s => 
                        s.Children.ToList().ForEach(l => 
                            l.Children.ToList().ForEach(f =>
                            {
                                if ((f.IsMissingFieldIndexWarning == true) || f.IsMissingFieldWarning) 
                                {
                                    textToCopy.Append(p.Name);
                                    textToCopy.Append(";");
                                    textToCopy.Append(s.Name);
                                    textToCopy.Append(";");
                                    textToCopy.Append(l.Name);
                                    textToCopy.Append(";");
                                    textToCopy.Append(f.Name);
                                    textToCopy.Append(";");
                                    // A missing field takes precedence over a missing index,
                                    // giving a row such as
                                    // ProjA;ServiceUrl;Roads;NAME;FIELD_MISSING.
                                    textToCopy.Append(f.IsMissingFieldWarning ? "FIELD_MISSING" : "INDEX_MISSING");
                                    textToCopy.AppendLine();
                                }
                            }))));

                // Compares cached maps that are non-null and error-free against all cached
                // services. For example, with four services of which one failed, the line reads
                // "3/4 services could be loaded for the check."
                string info = string.Format("{0}/{1} services could be loaded for the check.", _MapCache.Values.Where(m=>m != null && !m.HasError).Count(), _MapCache.Values.Count);
                File.WriteAllText(path, string.Format("{0}{1}{2}{3}{4}", CsvHeaderFields, Environment.NewLine, textToCopy.ToString(), Environment.NewLine, info), Encoding.UTF8);
                NotificationService.ShowNotificationByMessage(NotificationType.Info,
                    string.Format(GlobalisationHelper.LocaliseString("MISSING_INDICES_SUCCESS"), path));
            }
            catch (Exception exception)
            {
                NotificationService.ShowNotificationByException(NotificationType.Error,
                    exception);
            }
        }
    }
}
