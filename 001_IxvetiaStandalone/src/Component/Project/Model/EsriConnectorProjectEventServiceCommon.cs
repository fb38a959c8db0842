/*
 * Handles three connector actions for a project: importing bookmarks from an opened map into the
 * project XML, copying layer selection symbols onto mapped project layers, and requesting the
 * user-management view. The bookmark and selection-color handlers request a new map service client
 * through WcfHelper.Using and fetch the opened map by the id in the action event. They write
 * changes through BralemexSchemaGisServicesService, then publish a save request and
 * element-changed events so the UI refreshes. Exceptions raised inside the client lambda are
 * caught and shown as warning notifications, not rethrown. All collaborators are
 * property-injected, so the container must fill them before any handler runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Unity;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.WcfClient.MapServiceReference;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.Wcf;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.XmlModel.Bralemex.Service;
using Event = Ixvetia.Standalone.Events.Event;
using EventType = Ixvetia.Standalone.Shared.Event.EventType;

namespace Ixvetia.Standalone.Component.Project.Model
{
    public class EsriConnectorProjectEventServiceCommon
    {
        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public IMessageDialogService MessageDialogService { get; set; }

        [Dependency]
        public BralemexSchemaGisServicesService BralemexSchemaGisServicesService { get; set; }

        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        /// <summary>
        /// A map with no bookmarks gives a warning and returns before any XML change, save or
        /// event. If the project already holds spatial bookmark ext call ids, the user must confirm
        /// overwriting. Then each map bookmark is added with that same id list passed in, so
        /// AddXmlBookmark can compare each bookmark against the existing entries.
        /// </summary>
        internal void OnSynchroniseBookmarks(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping connectionMap,
            ConnectorActionBookmarksEvent addinActionEvent)
        {
            // The lambda gets a client freshly requested for this call; no channel is kept between
            // invocations of this handler.
            WcfHelper.Using(connectionMap.WcfConnection.GetNewMapServiceClient(), channel =>
            {
                try
                {
                    var map = channel.GetOpenedMapById(addinActionEvent.SelectedMapId, false);
                    if (map != null)
                    {
                        // Bookmarks may be null as well as empty, and both cases end here with a
                        // warning, so the code below can rely on at least one bookmark.
                        if (map.Bookmarks == null || map.Bookmarks.Count() == 0)
                        {
                            NotificationService.ShowNotificationByMessageKey(NotificationType.Warning, "WCF_CONNECTION_BOOKMARKS_EMPTY");
                            return;
                        }

                        // get extcallids
                        List<string> bookmarkCallIds = BralemexSchemaGisServicesService.GetSpatialBookmarkExtCallIdFromXml(ConfigurationProfile, projectConfiguration);

                        // The question is only asked when bookmarks already exist. Any answer
                        // other than true aborts before anything is written, so declining leaves
                        // the project unchanged.
                        if (bookmarkCallIds.Count > 0)
                        {
                            var result = MessageDialogService.ShowDialogByMessage(MessageDialogType.Question, GlobalisationHelper.LocaliseString("WCF_CONNECTION_BOOKMARKS_OVERWRITE"));
                            if (!(result == true))
                                return;
                        }

                        // add bookmarks
                        foreach (var b in map.Bookmarks)
                            BralemexSchemaGisServicesService.AddXmlBookmark(ConfigurationProfile, projectConfiguration,
                                new SpatialBookmarkDto(b.Name, b.XMin, b.XMax, b.YMin, b.YMax, b.ZMin, b.ZMax, b.ExtCallId), bookmarkCallIds);

                        // The save is queued asynchronously on the UI thread. The success message
                        // then reports the map's bookmark count; for example, 3 map bookmarks give
                        // a message formatted with 3.
                        if (map.Bookmarks.Count() > 0)
                            DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Event(EventType.UI_ASYNC_PROJECT_SAVE, projectConfiguration));

                        NotificationService.ShowNotificationByMessage(NotificationType.Success, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_BOOKMARKS_SUCCESS"), map.Bookmarks.Count()));

                        if (map.Bookmarks.Count() > 0)
                        {
                            // A new BralemexSchemaBookmarkService locates the bookmarks element
                            // from the schema and model. Publishing that element and its parent as
                            // changed lets views showing the bookmark list refresh.
                            EventHelper.PublishElementAndParentChanged(new BralemexSchemaBookmarkService().GetBookmarksElement(projectConfiguration.BralemexSchema, projectConfiguration.XmlModel), projectConfiguration, EventAggregator);
                        }
                    }
                    else
                    {
                        // A null map means the id in the event matched no opened map; the message
                        // is not localised.
                        NotificationService.ShowNotificationByMessage(NotificationType.Warning, "OnSynchroniseBookmarks(): No map selected. This should not happen.");
                    }
                }
                catch (GuiException ge)
                {
                    // GuiException messages are shown unchanged, while other exceptions below are
                    // prefixed with the handler name and map id.
                    NotificationService.ShowNotificationByMessage(NotificationType.Warning, $"{ge.Message}");
                }
                catch (Exception e)
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Warning, $"OnSynchroniseBookmarks(), MapId: {addinActionEvent.SelectedMapId}: {e.Message}");
                }
            });
        }

        /// <summary>
        /// For each feature layer in the map, the project layers mapped to it through TocMapping
        /// are resolved by their layer id attribute. Each one gets the map layer's selection symbol
        /// via SetLayerSymbology. Successes are collected for events and failures are reported by
        /// layer identifier.
        /// </summary>
        internal void OnSynchroniseSelectionColor(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping connectionMap,
            ConnectorActionSelectionColorEvent addinActionEvent)
        {
            WcfHelper.Using(connectionMap.WcfConnection.GetNewMapServiceClient(), channel =>
            {
                try
                {
                    var map = channel.GetOpenedMapById(addinActionEvent.SelectedMapId, false);
                    if (map != null)
                    {
                        var askedIfOverwrite = false;
                        var overwriteAction = false;
                        // Lazy overwrite confirmation passed into SetLayerSymbology. The dialog
                        // appears at most once per handler call, the first time the delegate is
                        // invoked, and the answer is cached in the captured locals. For example,
                        // five layers needing overwrite produce one question, and a "no" applies
                        // to all five. If the delegate is never invoked, no dialog is shown.
                        Func<bool> ifOverwrite = () =>
                        {
                            if (!askedIfOverwrite)
                            {
                                askedIfOverwrite = true;
                                var result = MessageDialogService.ShowDialogByMessage(MessageDialogType.Question, GlobalisationHelper.LocaliseString("WCF_CONNECTION_SELECTIONCOLOR_OVERWRITE_QUESTION"));
                                overwriteAction = result == true;
                            }
                            return overwriteAction;
                        };
                        var unknownLayers = new List<string>();
                        var elementsToUpdate = new List<IXmlElement>();

                        // Only FeatureLayer entries are processed; other layer types in the map
                        // are skipped without a message.
                        foreach (var l in map.Layers.OfType<FeatureLayer>())
                        {
                            // One map layer may map to several project layers, and each mapping is
                            // handled separately.
                            var mappings = connectionMap.TocMapping.GetProjectConfigurationLayerFromEsriConnectorLayer(l).Select(x => x).ToList();

                            if (mappings != null && mappings.Count > 0)
                            {
                                mappings.ForEach(mapping =>
                                {
                                    var layer = new BralemexSchemaLayerLayerGroupService().GetLayerFromLayerList(projectConfiguration.XmlModel, mapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING), false);

                                    // A mapping whose layer id finds no project layer is skipped
                                    // without being reported.
                                    if (layer != null)
                                    {
                                        // set new symbol for reload symbol
                                        if (!BralemexSchemaGisServicesService
                                            .SetLayerSymbology(projectConfiguration, layer, l.LayerIdentifier, (int)l.GeometryType, l.SelectionSymbol, ifOverwrite))
                                        {
                                            // The map layer identifier is recorded per failed
                                            // mapping, so a map layer mapped to two failing
                                            // project layers appears twice.
                                            unknownLayers.Add(l.LayerIdentifier);
                                        }
                                        else
                                        {
                                            // A save request is queued for each successfully
                                            // updated layer, not once for the whole run.
                                            DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Event(EventType.UI_ASYNC_PROJECT_SAVE, projectConfiguration));
                                            elementsToUpdate.Add(layer);
                                        }
                                    }
                                });
                            }
                            else
                            {
                                // Each unmapped feature layer produces its own info notification.
                                NotificationService.ShowNotificationByMessage(NotificationType.Info, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_SELECTIONCOLOR_NOTMAPPED"), l.LayerIdentifier));
                            }
                        }

                        if (unknownLayers.Count > 0)
                        {
                            // The joined identifier list is shortened for display via
                            // ShortStringAfter with a limit of 120.
                            var unknownLayersDisplayed = StringHelper.ShortStringAfter(string.Join(", ", unknownLayers), 120);
                            NotificationService.ShowNotificationByMessage(NotificationType.Info, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_SELECTIONCOLOR_UNKNOWNLAYER"), unknownLayersDisplayed));

                            // In case the display message was shortened, also write the complete message to the log
                            if (!string.Equals(unknownLayersDisplayed, string.Join(", ", unknownLayers)))
                            {
                                NotificationService.ShowNotificationByMessage(NotificationType.Info, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_SELECTIONCOLOR_UNKNOWNLAYER"), string.Join(", ", unknownLayers)), true);
                            }
                        }

                        // Success is reported even when nothing was updated. The count is of
                        // project layer elements, which can exceed the number of map layers when
                        // mappings fan out.
                        NotificationService.ShowNotificationByMessage(NotificationType.Success, string.Format(GlobalisationHelper.LocaliseString("WCF_CONNECTION_SELECTIONCOLOR_SUCCESS"), elementsToUpdate.Count));
                        // All updated layers are published in one call, which also runs when the
                        // list is empty.
                        EventHelper.PublishElementChanged(elementsToUpdate, projectConfiguration, EventAggregator);
                    }
                    else
                    {
                        NotificationService.ShowNotificationByMessage(NotificationType.Warning, "OnSynchroniseSelectionColor(): No map selected. This should not happen.");
                    }
                }
                catch (GuiException ge)
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Warning, $"{ge.Message}");
                }
                catch (Exception e)
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Warning, $"OnSynchroniseSelectionColor(), MapId: {addinActionEvent.SelectedMapId}: {e.Message}");
                }
            });
        }

        /// <summary>
        /// No map service call is made here; only the project configuration is forwarded. The event
        /// is published through the synchronous helper, whereas the other handlers queue their save
        /// events asynchronously.
        /// </summary>
        internal void OnSynchroniseUserManagement(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping connectionMap,
            ConnectorActionUserManagementEvent addinActionEvent)
        {
            DispatcherHelper.PublishOnUiThreadSupportTesting(EventAggregator, new Event(EventType.UI_CHANGE_MANAGEMENT, projectConfiguration));
        }
    }
}
