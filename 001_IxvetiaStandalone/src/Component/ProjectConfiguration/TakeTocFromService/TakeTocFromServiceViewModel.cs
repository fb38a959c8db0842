/*
 * Loads the layer tree (TOC) of an opened ArcGIS map from the connected service, shows it as
 * TocElement nodes, and writes the chosen layers back into the project XML as a new layer
 * grouping. Reset resolves the connection and the target element (_TocMap), then starts SetToc,
 * which fetches the map over WCF on a worker task and hands it to SetTocFromMap to rebuild
 * TocElements. Saved settings are re-applied to matching nodes by layer id through
 * IterateOldConfig, which reads _OldConfig from the element that _TocMap points to. ClickedOk
 * optionally creates a representation model, replaces the layer grouping, copies per-layer
 * metadata from the old grouping, publishes change events and closes. Close runs the caller's
 * callback and releases the ribbon and tree lock that Reset takes when the screen is not a dialog.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Ixvetia.ArcGisApi.WcfClient.MapServiceReference;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.Wcf;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.TakeTocFromService.Model;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.TakeTocFromService
{
    public class TakeTocFromServiceViewModel : GlobalisedScreen
    {
        /// <summary>
        /// Unity fills these [Dependency] properties when it resolves the view model, and Reset and
        /// every command use them, so the screen has to come from the container.
        /// </summary>
        [Dependency]
        public EsriConnectorProjectConnectionManager EsriConnectorProjectConnectionManager { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        [Dependency]
        public BralemexSchemaLayerLayerGroupService BralemexSchemaLayergroupService { get; set; }

        [Dependency]
        public BralemexSchemaGisServicesService BralemexSchemaGisServicesService { get; set; }

        [Dependency]
        public EventAggregator EventAggregator { get; set; }

        /// <summary>
        /// Project whose XML model is read and changed; set by Reset and used by every later step.
        /// </summary>
        private IProjectConfiguration _ProjectConfig;

        /// <summary>
        /// Supplies the service id, map id, WCF client factory, TOC mapping and feature-service
        /// flag; Reset refuses to continue while it is null.
        /// </summary>
        private EsriConnectorProjectConnectionServiceMapping _EsriConnectorProjectConnection;

        /// <summary>
        /// Element the screen was opened on; it decides where the map service reference is looked
        /// for and, if none exists, where ClickedOk creates one.
        /// </summary>
        private IXmlElement _RootElement;

        private bool _okButtonEnabled;

        /// <summary>
        /// Saved TOC settings keyed "layerId~setting", rebuilt by LoadOldConfig on every
        /// IterateOldConfig call.
        /// </summary>
        private Dictionary<string, string> _OldConfig;

        public bool IsEnableRepModelCreation { get; private set; }

        public bool IsMapNull { get; set; }

        /// <summary>
        /// When false, Reset locks the ribbon and tree view and Close unlocks them, so each Reset
        /// needs a matching Close.
        /// </summary>
        private bool _IsDialog;

        private Action _ClosedAction;

        /// <summary>
        /// Element the old settings are read from and the new grouping is written under: a map
        /// service reference, or a representation model element after RefreshKeepOld. It can stay
        /// null until ClickedOk creates it.
        /// </summary>
        private IXmlElement _TocMap;

        /// <summary>
        /// Passed through to AddLayer for each saved layer.
        /// </summary>
        public bool IsSynchroniseVisibilityToToc { get; set; }

        public bool OkButtonEnabled
        {
            get
            {
                return _okButtonEnabled;
            }

            set
            {
                _okButtonEnabled = value;
                NotifyOfPropertyChange(() => OkButtonEnabled);
            }
        }

        /// <summary>
        /// Maps each representation model element to its display name; filled by Reset only when
        /// model creation is enabled.
        /// </summary>
        public Dictionary<IXmlElement, string> SelectableRepModels { get; private set; }

        public string _SelectedRepModelText;
        public string SelectedRepModelText
        {
            get
            {
                return _SelectedRepModelText;
            }

            set
            {
                // The setter reloads the saved settings each time the text changes, reading
                // SelectedRepModelValue as it stands at that moment.
                _SelectedRepModelText = value;
                NotifyOfPropertyChange(() => SelectedRepModelText);
                RepModelSelectionChanged();
            }
        }

        /// <summary>
        /// Stays null when the user typed a new name; ClickedOk then creates a model with
        /// SelectedRepModelText as its name.
        /// </summary>
        public IXmlElement SelectedRepModelValue { get; set; }

        /// <summary>
        /// Top-level nodes of the tree; nested nodes live in each element's Children.
        /// </summary>
        public BindableCollection<TocElement> TocElements { get; set; } = new BindableCollection<TocElement>();

        #region data load functions

        /// <summary>
        /// Finds the first connection whose ProjectServiceID equals mapIdXml and defers to the
        /// other overload, which handles a null result.
        /// </summary>
        internal void Reset(IProjectConfiguration projectConfig, IXmlElement element, bool enableRepModelCreation, string mapIdXml, bool isDialog, Action closedAction = null)
        {
            Reset(projectConfig, element, enableRepModelCreation, EsriConnectorProjectConnectionManager.EsriConnectionsThreadSafeCopy.FirstOrDefault(ec => string.Equals(ec.ProjectServiceID, mapIdXml)), isDialog, closedAction);
        }

        /// <summary>
        /// Must run before any other member, because it sets the connection, root element and
        /// project that all later methods use; it ends by starting the asynchronous tree load.
        /// </summary>
        internal void Reset(IProjectConfiguration projectConfig, IXmlElement element, bool enableRepModelCreation, EsriConnectorProjectConnectionServiceMapping connection, bool isDialog, Action closedAction = null)
        {
            // The lock taken here is released only in Close, which checks the same flag.
            if (!isDialog)
            {
                Standalone.Assistant.Service.AssistantFunctionService.LockRibbonBarAndTreeView(EventAggregator, projectConfig);
            }

            _IsDialog = isDialog;
            _ClosedAction = closedAction;

            _ProjectConfig = projectConfig;
            _RootElement = element;

            IsEnableRepModelCreation = enableRepModelCreation;
            NotifyOfPropertyChange(() => IsEnableRepModelCreation);

            _EsriConnectorProjectConnection = connection;

            // Both Reset overloads end here; the string overload yields null when no connection
            // has that service id. The screen is closed, releasing any lock, before the error
            // propagates.
            if (_EsriConnectorProjectConnection == null)
            {
                Close();
                throw new GuiException("TakeTocFromServiceViewModel(): connectionMap is null. This should never happen");
            }

            // get fitting ProjectServiceReference
            var refMapService = (string.Equals(_RootElement.Name, BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE) ? _RootElement :
                _RootElement.GetParentByName(BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE))?.Parent;
            // For a root inside a map service reference, the search starts at that reference's
            // parent, so sibling references for other services can be found; otherwise it starts
            // at the root itself. The result may be null when no reference for this service exists
            // yet.
            _TocMap = GetFittingMapServiceReferenceFromElement(refMapService ?? _RootElement);

            if (enableRepModelCreation)
            {
                try
                {
                    // Display names come from GenerateNodeName; for "Model: Street" the text after
                    // the colon gives "Street", and for "A: B: C" only the second segment is kept,
                    // giving "B".
                    SelectableRepModels = new BralemexMapViewService().GetRepModelElements(_ProjectConfig.XmlModel).ToDictionary(x => x, y =>
                    {
                        var o = _ProjectConfig.BralemexSchema.GenerateNodeName(_ProjectConfig, y, Ixvetia.Globalisation.Settings.GlobalisationSettings.Instance.Language, ConfigurationProfile.ProjectLanguage);
                        if (o.Contains(": "))
                        {
                            // major name : given name
                            return o.Split(':')[1].Trim();
                        }

                        return o;
                    });
                }
                catch (Exception ex)
                {
                    // Close releases the lock taken above before the exception leaves Reset.
                    Close();
                    throw ex;
                }
            }

            // The first load keeps saved settings; SetToc returns at once, so TocElements is still
            // empty when Reset returns.
            SetTocKeepOld();
        }

        private IXmlElement GetFittingMapServiceReferenceFromElement(IXmlElement baseElement)
        {
            // Builds a relative XPath that matches any descendant map service reference whose
            // reference attribute equals this connection's service id.
            var xPath = string.Format(".//{0}[@{1}={2}]", BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE, BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, _EsriConnectorProjectConnection.ProjectServiceID);
            return baseElement.EvaluateXPathSingleElement(xPath);
        }
        #endregion

        #region methods replace toc elements

        /// <summary>
        /// These four commands differ only in the mapping mode passed to SetToc, which controls how
        /// IsSelected is preset in SetTocFromMap.
        /// </summary>
        public void SetTocKeepOld()
        {
            SetToc(EsriConnectorProjectEventServiceToc.LayerTableMappingType.ALL_KEEP_OLD);
        }

        public void SetTocOnlyRootLevel()
        {
            SetToc(EsriConnectorProjectEventServiceToc.LayerTableMappingType.ROOTLEVEL_ONLY);
        }

        public void SetTocAll()
        {
            SetToc(EsriConnectorProjectEventServiceToc.LayerTableMappingType.ALL);
        }

        public void SetTocOnlyTakingChildrenFromVisibleGroupLayers()
        {
            SetToc(EsriConnectorProjectEventServiceToc.LayerTableMappingType.CHILREN_FROM_VISIBLE_GROUPLAYERS_ONLY);
        }

        public void SetToc(EsriConnectorProjectEventServiceToc.LayerTableMappingType type)
        {
            // Runs on a worker task so the WCF call, which may take up to three minutes, does not
            // block the UI; the window shows busy meanwhile.
            Task.Run(() =>
            {
                DispatcherHelper.SetWindowBusyState(true);
                try
                {
                    // A new client is created for each load and WcfHelper.Using scopes it to this
                    // call.
                    WcfHelper.Using(_EsriConnectorProjectConnection.WcfConnection.GetNewMapServiceClient(TimeSpan.FromMinutes(3)), (MapServiceClient channel) =>
                    {
                        try
                        {
                            var m = channel.GetOpenedMapById(_EsriConnectorProjectConnection.MapId, true);
                            SetTocFromMap(m, type);
                        }
                        catch (GuiException gEx)
                        {
                            // GuiException messages are shown as they are; any other failure is
                            // prefixed with the map id.
                            NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("{0}", gEx.Message));
                        }
                        catch (Exception ex)
                        {
                            NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("OnSynchroniseToc(), MapId: {0}: {1}", _EsriConnectorProjectConnection.MapId, ex.Message));
                            return;
                        }
                    });
                }
                catch (Exception ex)
                {
                    // Catches failures raised outside the inner handler, for example while
                    // creating the client.
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("OnSynchroniseToc(), MapId: {0}: {1}", _EsriConnectorProjectConnection.MapId, ex.Message));
                }

                // Reached after both catch paths, so a reported error still clears the busy state.
                DispatcherHelper.SetWindowBusyState(false);
            });
        }

        /// <summary>
        /// Re-applies saved settings only; the layer tree from the service is not fetched again.
        /// </summary>
        public void RepModelSelectionChanged()
        {
            RefreshKeepOld();
        }

        /// <summary>
        /// Returns null for a null element and an empty string when the mapping attribute is
        /// missing; only the first matching attribute is used.
        /// </summary>
        string GetLayerMappingIdFromLayerItem(IXmlElement groupedLayerElement)
        {
            if (groupedLayerElement == null)
            {
                return null;
            }

            string layerMappingId = "";

            foreach (var att in groupedLayerElement.Attributes)
            {
                if (att.Name == BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING)
                {
                    layerMappingId = att.Value;
                    break;
                }
            }

            return layerMappingId;
        }

        /// <summary>
        /// Returns the last child named metadataType that itself holds a search resource element,
        /// or null if none does.
        /// </summary>
        IXmlElement GetMetadataFromLayerItem(IXmlElement groupedLayerElement, string metadataType)
        {
            if (groupedLayerElement == null || string.IsNullOrEmpty(metadataType))
            {
                return null;
            }

            IXmlElement metadataResourceParentElement = null;

            foreach (var childElement in groupedLayerElement.Children)
            {
                if (childElement.Name == metadataType)
                {
                    IXmlElement searchRessourceParent = null;

                    foreach (var childElement2 in childElement.Children)
                    {
                        if (childElement2.Name == BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE)
                        {
                            // The resource's parent is the metadata child being examined, so the
                            // whole metadata element is what gets returned.
                            searchRessourceParent = childElement2.Parent;
                            break;
                        }
                    }

                    if (searchRessourceParent != null)
                    {
                        metadataResourceParentElement = searchRessourceParent;
                    }
                }
            }

            return metadataResourceParentElement;
        }

        /// <summary>
        /// Writes the tree into the project XML; the order matters, since the target element must
        /// be resolved before the old grouping is read and replaced.
        /// </summary>
        public void ClickedOk()
        {
            try
            {
                // check mandatory fields
                if (IsEnableRepModelCreation && SelectedRepModelValue == null && string.IsNullOrEmpty(SelectedRepModelText))
                {
                    NotificationService.ShowNotificationByMessageKey(NotificationType.Error, "WCF_CONNECTION_TOC_SYNCHRONISATION_MISSINGREPMODEL");
                    // Returns without Close, so the screen stays open for the user to pick or name
                    // a model.
                    return;
                }

                // A typed name with no selected element creates a new representation model, which
                // then becomes the selection.
                if (IsEnableRepModelCreation && SelectedRepModelValue == null)
                {
                    // create new repMOdel
                    SelectedRepModelValue = BralemexSchemaGisServicesService.AddRepModel(ConfigurationProfile, _ProjectConfig, SelectedRepModelText);
                    DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Event(EventType.SINGLE_TISCHVORLAGE_CHANGED, _ProjectConfig));
                }

                // In model mode the target is always re-derived from the selected model,
                // overriding whatever RefreshKeepOld stored in _TocMap.
                if (IsEnableRepModelCreation && SelectedRepModelValue != null)
                {
                    _TocMap = new BralemexMapViewService().GetMapServiceElement(_ProjectConfig.XmlModel, SelectedRepModelValue, _EsriConnectorProjectConnection.ProjectServiceID);
                }

                // When no reference exists and the screen was opened on a TOC config element, a
                // new reference for this service is created under it; in any other case _TocMap
                // stays null, the next lookup throws and the catch below reports it.
                if (_TocMap == null)
                {
                    if (string.Equals(_RootElement?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_TOC_CONFIG))
                    {
                        _TocMap = _ProjectConfig.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE, _RootElement, true, BralemexSchema.GetNewGeneratedId);
                        _TocMap.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, _EsriConnectorProjectConnection.ProjectServiceID);
                        EventHelper.PublishElementChanged(_RootElement, _ProjectConfig, EventAggregator);
                    }
                }

                // remember, if layer mappings are existing in layer group
                bool layerMappingExisting = false;
                // The old grouping is looked up as a direct child before it is replaced, so its
                // layers can still be read for the metadata copy below.
                var toCheckIfLayerMappingElementExists = _TocMap.EvaluateXPathSingleElement(string.Format("./{0}", BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUPING));

                if (toCheckIfLayerMappingElementExists != null)
                {
                    layerMappingExisting = true;
                }

                // write new layergrouping and re-add
                var layerGrouping = BralemexSchemaLayergroupService.RemoveAndReAddNewLayerGroup(_ProjectConfig, _TocMap);

                // write child elements
                bool hasChanges = false;
                // Each top-level node is saved with its subtree; hasChanges turns true once any
                // node is written.
                TocElements.ToList().ForEach(e =>
                {
                    hasChanges = SaveTocRecursive(e, layerGrouping, hasChanges);
                });

                // Metadata is copied only after every layer has been added, and only when
                // something was saved and an old grouping existed.
                if (hasChanges)
                {
                    // set layer mappings, if all other took are done
                    if (layerMappingExisting)
                    {
                        // Only grouped layers that are direct children of the grouping's top-level
                        // elements are matched, on both the new and the old side.
                        foreach(var child in layerGrouping.Children)
                        {
                            foreach(var groupedLayer in child.Children)
                            {
                                if (groupedLayer.Name == BralemexSchemaConstants.ELEMENT_SEARCH_GROUPEDLAYER)
                                {
                                    string layerMappingId = GetLayerMappingIdFromLayerItem(groupedLayer);

                                    if (!string.IsNullOrEmpty(layerMappingId))
                                    {
                                        foreach (var refchild in toCheckIfLayerMappingElementExists.Children)
                                        {
                                            foreach (var refgroupedLayeer in refchild.Children)
                                            {
                                                if (refgroupedLayeer.Name == BralemexSchemaConstants.ELEMENT_SEARCH_GROUPEDLAYER)
                                                {
                                                    string refLayerMappingId = GetLayerMappingIdFromLayerItem(refgroupedLayeer);

                                                    // Layers are paired by layer mapping id; an empty id
                                                    // never matches.
                                                    if (!string.IsNullOrEmpty(refLayerMappingId) && refLayerMappingId == layerMappingId)
                                                    {
                                                        // mappings exists >> check for metadata in this element and add to new group & break
                                                        var mLyName = GetMetadataFromLayerItem(refgroupedLayeer, "lyname");
                                                        var mBaseUrl = GetMetadataFromLayerItem(refgroupedLayeer, BralemexSchemaConstants.ELEMENT_SEARCH_METADATA_BASEURL);
                                                        var mShortInfo = GetMetadataFromLayerItem(refgroupedLayeer, BralemexSchemaConstants.ELEMENT_SEARCH_METADATA_SHORTINFO);

                                                        if (mLyName != null)
                                                        {
                                                            // Each found metadata element is appended after the
                                                            // layer's existing children.
                                                            groupedLayer.AddChildElement(mLyName, groupedLayer.ChildrenCount + 1);
                                                        }

                                                        if (mBaseUrl != null)
                                                        {
                                                            groupedLayer.AddChildElement(mBaseUrl, groupedLayer.ChildrenCount + 1);
                                                        }

                                                        if (mShortInfo != null)
                                                        {
                                                            groupedLayer.AddChildElement(mShortInfo, groupedLayer.ChildrenCount + 1);
                                                        }

                                                        // Ends the search in the current old group only; the
                                                        // remaining old groups are still scanned.
                                                        break;
                                                    }                                                    
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Published only when the XML actually changed.
                    DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Event(EventType.SINGLE_TISCHVORLAGE_CHANGED, _ProjectConfig));
                }

                // The element-changed event goes to the parent of the model in model mode and to
                // the parent of the map service reference otherwise.
                if (IsEnableRepModelCreation)
                {
                    NotificationService.ShowNotificationByMessageKey(NotificationType.Info, "WCF_CONNECTION_REPMODEL_SYNCHRONISATION_SUCCESS");
                    EventHelper.PublishElementChanged(SelectedRepModelValue.Parent, _ProjectConfig, EventAggregator);
                }
                else
                {
                    NotificationService.ShowNotificationByMessageKey(NotificationType.Info, "WCF_CONNECTION_TOC_SYNCHRONISATION_SUCCESS");
                    EventHelper.PublishElementChanged(_TocMap.Parent, _ProjectConfig, EventAggregator);
                }
            }
            catch (Exception ex)
            {
                // Any failure is shown with the map id, and the screen still closes below.
                NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format("ClickedOk(), MapId: {0}: {1}", _EsriConnectorProjectConnection.MapId, ex.Message));
            }

            // Also reached after an error, so the lock is released and the callback runs.
            Close();
        }

        public void ClickedCancel()
        {
            Close();
        }

        /// <summary>
        /// Called on OK, on Cancel and on Reset failures; a failing callback is reported and does
        /// not stop the unlock.
        /// </summary>
        public void Close()
        {
            try
            {
                _ClosedAction?.Invoke();
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByException(NotificationType.Error, ex);
            }

            if (!_IsDialog)
            {
                Standalone.Assistant.Service.AssistantFunctionService.UnlockAll(EventAggregator, _ProjectConfig);
            }
        }

        /// <summary>
        /// Rebuilds the tree from the map. Layers are visited parents first, and each group is
        /// registered under its full path so later children can find their parent by their
        /// directory path. Nodes without a known parent become top-level nodes or are dropped.
        /// </summary>
        public void SetTocFromMap(Ixvetia.ArcGisApi.Model.Map map, EsriConnectorProjectEventServiceToc.LayerTableMappingType type)
        {
            // Top-level nodes are collected here and added to TocElements only after the loop, so
            // an exception during the loop leaves the tree empty.
            var layerWithParentsRootFolderIsWithLevel1 = new List<TocElement>();

            // The clear is marshalled to the UI thread because this method runs on the SetToc
            // worker task.
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                TocElements.Clear();
            });

            // Keys are path segments joined with "/", for example "Roads/Main", and values are the
            // group nodes.
            var groupLayerPaths = new Dictionary<string, TocElement>();

            var notMatchingLayerParentPath = new List<string>();

            // Post-processing runs before the layers are read, so the loop sees the processed map.
            Ixvetia.ArcGisApi.WcfClient.WcfConnectionManagerCommands.PostProcessMap(ConfigurationProfile, map, _EsriConnectorProjectConnection.ProjectServiceUrlRest);

            // OK is enabled once the map has at least one layer, even if every layer ends up
            // skipped.
            bool okButtonEnabledRun = false;

            // GetLayerOrder sorts shallower layers first, so a group node exists before any of its
            // children look it up.
            foreach (var mapServerLayer in map.Layers.OrderBy(l => GetLayerOrder(map, l)))
            {
                okButtonEnabledRun = true;

                // Annotation sublayers and standalone tables produce no node.
                if (mapServerLayer is Ixvetia.ArcGisApi.Model.AnnotationSubLayer || mapServerLayer is Ixvetia.ArcGisApi.Model.StandaloneTableLayer)
                {
                    // grouping layers go on without setting
                }
                else if (((mapServerLayer.IsGroupLayer && !mapServerLayer.IsAnnotationLayer) == false) || !_EsriConnectorProjectConnection.IsFeatureService)
                {
                    // Reached for every non-group layer and, unless the connection is a feature
                    // service, for group layers too; feature service group layers are skipped.
                    // Only the first associated project layer is used.
                    var associatedLayers = _EsriConnectorProjectConnection.TocMapping.GetProjectConfigurationLayerFromEsriConnectorLayer(mapServerLayer);
                    var associatedLayer = associatedLayers.FirstOrDefault();

                    // A layer with no project mapping is recorded for the warning and skipped; a
                    // missing group or annotation layer is also shown as an error, and the scan
                    // goes on with the remaining layers.
                    if (associatedLayer == null)
                    {
                        notMatchingLayerParentPath.Add(mapServerLayer.LayerIdentifier);

                        // layergroups are also missing often, but it does not impact since all sublayers are shown, even if the layers group itself is invalid
                        if (!(mapServerLayer is Ixvetia.ArcGisApi.Model.AnnotationLayer) && !(mapServerLayer is Ixvetia.ArcGisApi.Model.GroupLayer))
                        {
                            continue;
                        }
                        else
                        {
                            // The message lists every unmatched identifier collected so far, not
                            // only this layer's; the final warning repeats the full list.
                            NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_TOC_LAYERMAPPING_NOT_FOUND"), string.Join(", ", notMatchingLayerParentPath)));
                            continue;
                        }
                    }

                    // The layer id taken from the mapping is what saved settings and
                    // GetTocElementByLayerId match on.
                    var layerId = new Ixvetia.XmlModel.Bralemex.Service.BralemexSchemaGisServicesService().GetLayerIdFromLayerMapping(associatedLayer, _EsriConnectorProjectConnection.IsFeatureService);

                    // the "root" folder is simply not existing sometimes, workaround until now is simply to work around this folder since its not existing and make the layers from level 1 to root
                    if (mapServerLayer.IsGroupLayer)
                    {
                        // A group is looked up by its directory path, the path of its parent.
                        var parent = groupLayerPaths.ContainsKey(string.Join("/", mapServerLayer.DirectoryPath)) ? groupLayerPaths[string.Join("/", mapServerLayer.DirectoryPath)] : null;

                        // A single-segment path makes the group a top-level node whatever the
                        // lookup returned.
                        if (mapServerLayer.TotalPath.Count <= 1)
                        {
                            // this is level 1, would be normally root but in IXVETIA is on level 1
                            parent = null;
                        }
                        else if (parent == null)
                        {
                            // this is level 2, we need to simply cancel and dont publish this folder because otherwise the parent is not refered anywhere and this folder won't be existing
                            continue;
                        }

                        // A hidden layer gets null instead of false, because false means "do not
                        // save" in SaveTocRecursive while null is still saved.
                        bool? isChecked = mapServerLayer.Visibility;

                        if (isChecked == false)
                        {
                            isChecked = null;
                        }

                        // This mode replaces the visibility-based value; see
                        // SetIsSelectedWithChildrenFromVisibleGroupLayersOnly.
                        if (type == EsriConnectorProjectEventServiceToc.LayerTableMappingType.CHILREN_FROM_VISIBLE_GROUPLAYERS_ONLY)
                        {
                            isChecked = SetIsSelectedWithChildrenFromVisibleGroupLayersOnly(mapServerLayer, parent);
                        }

                        // In root-level mode every node below the top level gets false, so only
                        // top-level nodes are saved.
                        if (type == EsriConnectorProjectEventServiceToc.LayerTableMappingType.ROOTLEVEL_ONLY && mapServerLayer.TotalPath.Count > 1)
                        {
                            isChecked = false;
                        }

                        // A null visibility counts as visible here.
                        var newTocElement = new TocElement(BralemexSchema.LayerIdentifierToDisplayName(mapServerLayer.LayerIdentifier), mapServerLayer.Expanded, mapServerLayer.Visibility != false, layerId, isChecked, true, mapServerLayer is Ixvetia.ArcGisApi.Model.StandaloneTableLayer);
                        // A second group with the same full path makes Add throw; SetToc reports
                        // the error and the tree stays empty.
                        groupLayerPaths.Add(string.Join("/", mapServerLayer.TotalPath), newTocElement);

                        if (parent != null)
                        {
                            // layer is not on root, so add it to parents children
                            parent.AddChildren(newTocElement);
                            NotifyOfPropertyChange(() => parent.FilteredChildren);
                        }
                        else
                        {
                            layerWithParentsRootFolderIsWithLevel1.Add(newTocElement);
                        }

                    }
                    else
                    {
                        // check if parent array is still found, sometimes services are not set fully correcto
                        var parent = groupLayerPaths.ContainsKey(string.Join("/", mapServerLayer.DirectoryPath)) ? groupLayerPaths[string.Join("/", mapServerLayer.DirectoryPath)] : null;

                        // Top-level layers go to the root even when a group exists for their
                        // directory path.
                        if (mapServerLayer.TotalPath.Count <= 1)
                        {
                            // this is level 1, so remove the folder and add layers after that on top level
                            parent = null;
                        }

                        // A deeper layer whose parent group was skipped or never registered is
                        // dropped, except for feature service layers, which go to the top level
                        // instead.
                        if (parent == null && mapServerLayer.TotalPath.Count > 1 && !mapServerLayer.IsFeatureServiceLayer)
                        {
                            // this is level 2, and immediate layer. we need to simply cancel and dont publish this folder because otherwise the parent is not refered anywhere and this folder won't be existing
                            // however, feature services are allowed to be 2 levels deepness
                            // drop all layers
                            continue;
                        }
                        else
                        {
                            bool? isChecked = mapServerLayer.Visibility;

                            if (isChecked == false)
                            {
                                isChecked = null;
                            }

                            if (type == EsriConnectorProjectEventServiceToc.LayerTableMappingType.CHILREN_FROM_VISIBLE_GROUPLAYERS_ONLY)
                            {
                                isChecked = SetIsSelectedWithChildrenFromVisibleGroupLayersOnly(mapServerLayer, parent);
                            }

                            if (type == EsriConnectorProjectEventServiceToc.LayerTableMappingType.ROOTLEVEL_ONLY && mapServerLayer.TotalPath.Count > 1)
                            {
                                isChecked = false;
                            }

                            var newTocElement = new TocElement(BralemexSchema.LayerIdentifierToDisplayName(mapServerLayer.LayerIdentifier), mapServerLayer.Expanded, mapServerLayer.Visibility != false, layerId, isChecked, false, mapServerLayer is Ixvetia.ArcGisApi.Model.StandaloneTableLayer);

                            if (parent != null)
                            {
                                parent.AddChildren(newTocElement);
                                NotifyOfPropertyChange(() => parent.FilteredChildren);
                                // Only leaf additions refresh the parent's filtered view here;
                                // group additions raise the change notification alone.
                                parent.RefreshFilteredChildren();
                            }
                            else
                            {
                                layerWithParentsRootFolderIsWithLevel1.Add(newTocElement);
                            }
                        }
                    }
                }
            }

            // TocElements now holds only nodes with no known parent; everything else hangs below
            // them.
            TocElements.AddRange(layerWithParentsRootFolderIsWithLevel1);
            // Marks every node that already has saved settings, whatever the mapping mode.
            RefreshExistingElements();
            OkButtonEnabled = okButtonEnabledRun;

            if (notMatchingLayerParentPath.Count > 0)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_TOC_LAYERMAPPING_NOT_FOUND"), string.Join(", ", notMatchingLayerParentPath)));
            }

            // Only this mode copies the saved values onto the nodes.
            if (type == EsriConnectorProjectEventServiceToc.LayerTableMappingType.ALL_KEEP_OLD)
            {
                RefreshKeepOld();
            }
        }

        /// <summary>
        /// In root position a hidden layer gives null and a shown one true. Below a group, the
        /// layer gets true only if the group and each of its ancestors is visible and has
        /// IsSelected true; otherwise false. The exception is a hidden layer under a fully visible
        /// chain, which gets null. Example: a visible layer under a hidden top-level group gets
        /// false and is left out when saving.
        /// </summary>
        private static bool? SetIsSelectedWithChildrenFromVisibleGroupLayersOnly(Ixvetia.ArcGisApi.Model.BaseLayer l, TocElement group)
        {
            if (group == null)
            {
                if (l.Visibility == false)
                {
                    return null;
                }
                else
                {
                    return true;
                }
            }
            else
            {
                bool? isSelected = !group.ThisAndParents.Any(g => !g.IsLayerVisible) && !group.ThisAndParents.Any(g => g.IsSelected != true);

                if (l.Visibility == false && group.ThisAndParents.All(g => g.IsLayerVisible))
                {
                    return null;
                }

                return isSelected;
            }
        }

        private void RefreshExistingElements()
        {
            IterateOldConfig((keyLayerId, keyWithoutLayerId, oldValuesFromXml, element) =>
            {
                element.IsExisting = true;
            });
        }

        /// <summary>
        /// Returns directory depth times 100000 plus the map index: a top-level layer at index 40
        /// gives 40, a layer one level down at index 5 gives 100005, so depth dominates while the
        /// index breaks ties.
        /// </summary>
        private int GetLayerOrder(Ixvetia.ArcGisApi.Model.Map m, Ixvetia.ArcGisApi.Model.BaseLayer l)
        {
            if (m == null || l == null)
            {
                return 0;
            }

            var retVal = 0;

            // A null or empty directory path counts as depth zero.
            if (l.DirectoryPath?.Count > 0)
            {
                // parents with a high order (every parent +1) are always in the back, independent of the order in the map
                retVal = l.DirectoryPath.Count * 100000;
            }

            if (m.Layers != null)
            {
                // A layer not found in the list adds -1 through IndexOf.
                retVal += m.Layers.IndexOf(l);
            }

            return retVal;
        }

        /// <summary>
        /// In model mode the selected model becomes the source of saved settings; with no selection
        /// and no earlier target there is nothing to load and the nodes stay as they are.
        /// </summary>
        private void RefreshKeepOld()
        {
            if (IsEnableRepModelCreation)
            {
                if (SelectedRepModelValue != null)
                {
                    _TocMap = SelectedRepModelValue;
                }

                if (_TocMap == null)
                {
                    return;
                }
            }

            // Each saved entry is copied into the node's OldValuesFromXml under its setting name,
            // which AddLayer receives on save.
            IterateOldConfig((keyLayerId, keyWithoutLayerId, oldValuesFromXml, element) =>
            {
                element.IsExisting = true;
                element.OldValuesFromXml[keyWithoutLayerId] = oldValuesFromXml;

                // Only the TOC visibility setting changes the selection: false first becomes null,
                // then "on" selects the node and "off" leaves it saved but unchecked. Other values
                // leave it as null.
                if (string.Equals(keyWithoutLayerId, BralemexSchemaConstants.ATTRIBUTE_LAYER_TOC_VISIBLE))
                {
                    if (element.IsSelected == false)
                    {
                        element.IsSelected = null;
                    }

                    if (oldValuesFromXml.Equals("on"))
                    {
                        element.IsSelected = true;
                    }

                    if (oldValuesFromXml.Equals("off"))
                    {
                        element.IsSelected = null;
                    }
                }
            });
        }

        /// <summary>
        /// Reloads the saved settings, then runs the action once for every tree node whose layer id
        /// matches each entry's key.
        /// </summary>
        private void IterateOldConfig(Action<string, string, string, TocElement> action)
        {
            LoadOldConfig();

            _OldConfig.ToList().ForEach(p =>
            {
                // Keys are split at "~": "12~visible" gives layer id "12" and setting "visible",
                // and "12~a~b" gives "12" and "a~b"; a key without "~" gives an empty setting
                // name.
                var keyLayerId = p.Key.Split('~')[0];
                var keyWithoutLayerId = string.Join("~", p.Key.Split('~').Skip(1));
                // Every node with that layer id is visited, so a layer that appears more than once
                // in the tree gets the value in each place.
                GetTocElementByLayerId(TocElements.ToList(), keyLayerId).ForEach(element =>
                {
                    action(keyLayerId, keyWithoutLayerId, p.Value, element);
                });
            });
        }

        /// <summary>
        /// With no target element the saved settings are an empty dictionary, so all iterations do
        /// nothing.
        /// </summary>
        private void LoadOldConfig()
        {
            var layerGroupingRef = GetOldToc();
            _OldConfig = _TocMap == null ? new Dictionary<string, string>() : BralemexSchemaLayergroupService.GetCurrentTocConfig(_ProjectConfig, layerGroupingRef, _EsriConnectorProjectConnection.IsFeatureService);
        }

        #endregion

        /// <summary>
        /// A representation model element is narrowed to its map service reference for this
        /// connection; if it has none, the model element itself is used.
        /// </summary>
        private IXmlElement GetOldToc()
        {
            IXmlElement layerGroupingRef = _TocMap;

            if (string.Equals(layerGroupingRef?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_REPMODELSMODEL))
            {
                var refToMapServiceReference = GetFittingMapServiceReferenceFromElement(layerGroupingRef);

                if (refToMapServiceReference != null)
                {
                    layerGroupingRef = refToMapServiceReference;
                }
            }

            return layerGroupingRef;
        }

        /// <summary>
        /// Returns true once any node has been written. A node whose IsSelected is false is skipped
        /// together with its whole subtree, and null or true nodes are saved under current.
        /// </summary>
        public bool SaveTocRecursive(TocElement tocElement, IXmlElement current, bool hasChangesYet)
        {
            // if false --> do not add layer to tochvl
            if (tocElement.IsSelected == false)
            {
                return hasChangesYet;
            }

            // The created element becomes the parent for this node's children, so the saved XML
            // nests like the tree.
            var currentElement = BralemexSchemaLayergroupService.AddLayer(ConfigurationProfile, _ProjectConfig, tocElement.IsGroupLayer, current, tocElement.Name, tocElement.IsSelected, tocElement.IsExpanded, tocElement.LayerId, tocElement.OldValuesFromXml, IsSynchroniseVisibilityToToc, _EsriConnectorProjectConnection.IsFeatureService, tocElement.IsTable);
            hasChangesYet = true;
            // Only the children in the current filtered view are saved.
            tocElement.FilteredChildren.ToList().ForEach(c =>
            {
                hasChangesYet = SaveTocRecursive(c, currentElement, hasChangesYet);
            });

            return hasChangesYet;
        }

        /// <summary>
        /// Depth-first search through Children, not FilteredChildren, collecting matches into one
        /// shared list; nodes already in the list are not added again.
        /// </summary>
        public List<TocElement> GetTocElementByLayerId(List<TocElement> selected, string layerId, List<TocElement> current = null)
        {
            if (current == null)
            {
                current = new List<TocElement>();
            }

            foreach (var e in selected)
            {
                if (string.Equals(e.LayerId, layerId) && !current.Contains(e))
                {
                    current.Add(e);
                }

                // Recursion fills the same list, so the return value of the nested call is not
                // needed.
                GetTocElementByLayerId(e.Children, layerId, current);
            }

            return current;
        }
    }
}
