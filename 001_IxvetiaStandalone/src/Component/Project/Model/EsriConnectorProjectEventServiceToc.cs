/*
 * Applies layer changes reported by a connected map to the project's XML configuration. Renames
 * and moves go through LayerChangedEvent, which rewrites the layer identifier on the mapped
 * elements, renames the layer in user management and publishes mapping and save events. Removals
 * delete the mapped elements, and additions insert a mapping only when none exists yet. These
 * layer handlers and TOC synchronisation refresh the connection's TOC mapping and end with
 * CheckFeatureServices, which runs automatic feature layer renaming. Field synchronisation fetches
 * the opened map through a new map service client and rebuilds the connection's field caches.
 */
using Caliburn.Micro;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Unity;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.ArcGisApi.WcfClient.MapServiceReference;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.Wcf;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.TakeTocFromService;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.UmDb;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.Bralemex.Service;
using static Ixvetia.Standalone.Component.Project.Model.EsriConnectorProjectEventServiceToc;
using EventType = Ixvetia.Standalone.Shared.Event.EventType;

namespace Ixvetia.Standalone.Component.Project.Model
{
    public class EsriConnectorProjectEventServiceToc
    {
        #region inner classes
        public enum LayerTableMappingType
        {
            ROOTLEVEL_ONLY=0,
            CHILREN_FROM_VISIBLE_GROUPLAYERS_ONLY=1,
            ALL = 2,
            ALL_KEEP_OLD = 3
        }
        #endregion


        #region properties

        // properties
        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        /// <summary>
        /// The Unity container fills these [Dependency] properties when it builds or resolves this
        /// object, and the handlers use them without null checks.
        /// </summary>
        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public UserManagementService UserManagementService { get; set; }

        [Dependency]
        public IUnityContainer Container { get; set; }

        [Dependency]
        public IWindowManager WindowManager { get; set; }

        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        [Dependency]
        public BralemexSchemaGisServicesService BralemexSchemaGisServicesService { get; set; }

        #endregion


        #region methods
        /// <summary>
        /// A rename is handled by the same path as a move.
        /// </summary>
        internal void OnLayerRenamed(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping connectionMap, LayerRenamedEvent renameEvent)
        {
            LayerChangedEvent(projectConfiguration, connectionMap, renameEvent);
        }

        private void LayerChangedEvent(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping connectionMap, LayerEvent layerEvent)
        {
            // Declared outside the loop, so an element with neither mapping attribute reuses the
            // previous element's name and is still processed.
            string layerMappingName = "";

            List<IXmlElement> nameUpdateLayerIdMappingsElements = new List<IXmlElement>();

            string newLayerIdentifier = layerEvent.NewLayer.LayerIdentifier;

            // Only shows a notification; an overlong identifier is still applied below.
            CheckLayerIdentifier(newLayerIdentifier);

            string oldLayerIdentifier = layerEvent.OldLayer.LayerIdentifier;

            // Looks elements up by the old layer, since the TOC mapping still reflects the
            // configuration before the change.
            foreach (IXmlElement e in connectionMap.TocMapping.GetProjectConfigurationLayerFromEsriConnectorLayer(layerEvent.OldLayer))
            {
                if (e != null)
                {
                    if (e.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING))
                    {
                        layerMappingName = e.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING);
                    }
                    else if (e.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING))
                    {
                        layerMappingName = e.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING);
                    }

                    if (!string.IsNullOrEmpty(layerMappingName))
                    {
                        // Sets the new identifier on the element. User management services are
                        // then found by the old layer's map name, and the layer is renamed there
                        // from the old to the new identifier.
                        e.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, newLayerIdentifier, false, null);

                        UserManagementProjectAdapter userManagementProjectAdapter = new UserManagementProjectAdapter();
                        BralemexSchemaGisServicesService bralemexSchemaGisServicesService = new BralemexSchemaGisServicesService();
                        List<ServiceData> currentServices = bralemexSchemaGisServicesService.GetXmlServicesListByServiceName(projectConfiguration.BralemexSchema, projectConfiguration.XmlModel.XMLDocument, layerEvent.OldLayer.MapName);

                        userManagementProjectAdapter.RenameLayer(projectConfiguration.WOProjectID, UserManagementService, currentServices, oldLayerIdentifier, newLayerIdentifier);

                        // The returned task is not awaited. The mapping refresh runs on a worker
                        // thread while the steps below continue.
                        connectionMap.UpdateTocMapping(ConfigurationProfile, projectConfiguration);
                        //Update the layerIds in the toc mapping elements
                        projectConfiguration.XmlModel.XMLDocument.DocumentElement.SearchValueInAttributesRecursive(layerMappingName, null).ForEach(a =>
                        {
                            nameUpdateLayerIdMappingsElements.Add(a.OwnerElement);
                        });

                        // Publishes a copy of the collected list, so later additions do not change
                        // what this event delivered.
                        DispatcherHelper.PublishOnUiThreadSupportTesting(EventAggregator, new Shared.Event.Event<List<IXmlElement>>(new List<IXmlElement>(nameUpdateLayerIdMappingsElements), EventType.GET_TOC_MAPPING_ELEMENT, projectConfiguration));

                        DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Events.Event(EventType.SAVE_CONFIGURATION, projectConfiguration));
                    }
                }
            }
            // Refreshes again after the loop, even when no element matched.
            connectionMap.UpdateTocMapping(ConfigurationProfile, projectConfiguration);
            CheckFeatureServices(projectConfiguration, connectionMap);
        }

        /// <summary>
        /// Checks that the layer identifier is not longer than 255 characters.
        /// </summary>
        /// <param name="identifier">identifier</param>
        public void CheckLayerIdentifier(string identifier)
        {
            // Show error message if length of identifier is > 255
            if (identifier != null && identifier.Length > 255)
            {
                // The localised message is used as a format string with the identifier as its
                // argument.
                NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_LAYER_TOO_LONG"), identifier), false, false, null);
            }
        }

        internal void OnLayerRemoved(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping connectionMap, LayerRemovedEvent removedEvent)
        {
            foreach (IXmlElement e in connectionMap.TocMapping.GetProjectConfigurationLayerFromEsriConnectorLayer(removedEvent.OldLayer))
            {
                if (e != null)
                {
                    // Each mapped element is detached, and the mapping refresh and save request
                    // repeat for every removed element.
                    e.RemoveFromParent(false);
                    connectionMap.UpdateTocMapping(ConfigurationProfile, projectConfiguration);

                    DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Events.Event(EventType.SAVE_CONFIGURATION, projectConfiguration));
                }
            }
            connectionMap.UpdateTocMapping(ConfigurationProfile, projectConfiguration);
            CheckFeatureServices(projectConfiguration, connectionMap);
        }

        internal void OnLayerMoved(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping connectionMap, LayerMovedEvent movedEvent)
        {
            // annotation layer won't be added or moved in toc
            if (movedEvent.OldLayer is AnnotationSubLayer)
                return;


            LayerChangedEvent(projectConfiguration, connectionMap, movedEvent);
        }

        internal void OnLayerAdded(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping connectionMap, LayerAddedEvent addedEvent)
        {
            // annotation layer won't be added or moved in toc
            if (addedEvent.NewLayer is AnnotationSubLayer)
                return;

            string layerId = addedEvent.NewLayer.LayerIdentifier;
            // Inserts a mapping only when the new layer has none. Adding a layer that is already
            // mapped only triggers CheckFeatureServices.
            if (connectionMap.TocMapping.GetProjectConfigurationLayerFromEsriConnectorLayer(addedEvent.NewLayer).FirstOrDefault() == null)
            {
                //Insert the layer mapping for the new layer
                IXmlElement layerParentProjectServiceMapping;
                // Passes whether the layer is a standalone table, a group or an annotation layer.
                // A save is requested only when this call returns true.
                if (BralemexSchemaGisServicesService.AddXmlLayerMapping(
                    ConfigurationProfile.ProjectLanguage,
                    projectConfiguration.BralemexSchema,
                    projectConfiguration.XmlModel,
                    connectionMap.ProjectServiceID,
                    layerId,
                    addedEvent.NewLayer is StandaloneTableLayer,
                    addedEvent.NewLayer.IsGroupLayer,
                    addedEvent.NewLayer.IsAnnotationLayer,
                    out layerParentProjectServiceMapping))
                {
                    DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Events.Event(EventType.SAVE_CONFIGURATION, projectConfiguration));
                }
                // Refreshes whether or not the insert succeeded.
                connectionMap.UpdateTocMapping(ConfigurationProfile, projectConfiguration);
            }
			
			CheckFeatureServices(projectConfiguration, connectionMap);
		}

		internal void OnSynchroniseFields(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping connectionMap, LayerContentChangedEvent addinActionEvent)
		{
            try
            {
                // A GuiException raised while reading the map is shown as an info notification.
                // Any other exception that escapes is shown as an error naming the map id.
                WcfHelper.Using<MapServiceClient>(connectionMap.WcfConnection.GetNewMapServiceClient(),
                    (MapServiceClient channel) =>
                    {
                        try
                        {
                            Map map = channel.GetOpenedMapById(addinActionEvent.MapId, false);
                            // Stores the fetched map on the connection and rebuilds its field
                            // caches from it.
                            connectionMap.UpdateMapWithFieldCache(map);
                        }
                        catch (GuiException ex)
                        {
                            NotificationService.ShowNotificationByMessage(NotificationType.Info, string.Format("{0}", ex.Message), false);
                        }
                    });
            }
            catch (Exception ex)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error, String.Format("OnSynchroniseFields(), MapId: {0}: {1}", addinActionEvent.MapId, ex.Message), true);
            }
		}

		internal void OnSynchroniseToc(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping connectionMap, bool isRepModelSync, ConnectorActionEvent connectorEvent)
		{
            // Throws here, before any XML or dialog work starts.
            if (connectionMap == null)
            {
                throw new GuiException("OnSynchroniseToc(): connectionMap is null. This should never happen");
            }

            // The TOC configuration element is handed to the dialog so it can compare the
            // service's TOC with the configuration.
            IXmlElement tocMappingConfigElement = new BralemexSchemaLayerConfigService().GetTocConfigElement(projectConfiguration.XmlModel);

            TakeTocFromServiceDialogViewModel takeTocFromServiceDialogViewModel = new TakeTocFromServiceDialogViewModel
                (
                    Container.Resolve<TakeTocFromServiceViewModel>()
                );

            // The last argument lets the view model close its hosting dialog.
            takeTocFromServiceDialogViewModel.TakeTocFromServiceViewModel.Reset(projectConfiguration, tocMappingConfigElement, isRepModelSync, connectionMap, true, () => takeTocFromServiceDialogViewModel.TryCloseAsync());

            takeTocFromServiceDialogViewModel.ShowDialog(WindowManager, connectorEvent);

            // Runs after ShowDialog returns.
            CheckFeatureServices(projectConfiguration, connectionMap);
        }
		/// <summary>
		/// Search in the riskmodel config for the layer names of layers of online-feature-services. Compares is with the connectionmap names.
		/// If they are different, rename the layer in the config in the layer and feature-Layermap.
		/// </summary>
		/// <param name="projectConfiguration"></param>
		/// <param name="connectionMap"></param>
		private void CheckFeatureServices(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping connectionMap)
		{
			// A new mapper is created on each call and receives both the connection's map and the
			// connection itself.
			new EsriConnectorProjectConnectionFeatureLayerMapper().AutoRenameFeatureLayers(EventAggregator, UserManagementService, projectConfiguration, connectionMap.Map, connectionMap);
		}
		#endregion
	}
}
