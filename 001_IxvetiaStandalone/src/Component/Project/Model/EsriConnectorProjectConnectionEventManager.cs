/*
 * Routes event notifications from connector instances, received over WCF, to the synchronisation
 * handlers owned by an EsriConnectorProjectConnectionManager. The single handler drops calls that
 * have no project configuration and drops timeout events. It then finds the connection mapping
 * whose WCF connection instance matches the event's connector id, opens a new duplex client on
 * that connection and fetches the full event body by its event id. For non-HTTP connectors the
 * event type selects a TOC, common or layer handler, which is applied to the mappings found by map
 * id. HTTP response events with a non-OK map error produce a user notification instead.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.WcfClient.DuplexServiceReference;
using Ixvetia.ArcGisApi.WcfClient.Model;
using Ixvetia.ArcGisApi.WcfService;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.Wcf;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.Project.Model
{
    /// <summary>
    /// Keeps no state of its own apart from the manager, and every mapping lookup below reads the
    /// manager's EsriConnectionsThreadSafeCopy afresh.
    /// </summary>
    public class EsriConnectorProjectConnectionEventManager
    {
        /// <summary>
        /// Supplies the connection mappings, the Common and Toc event services, the notification
        /// service and the configuration profile that the handler uses.
        /// </summary>
        private EsriConnectorProjectConnectionManager _Manager;

        public EsriConnectorProjectConnectionEventManager(EsriConnectorProjectConnectionManager manager)
        {
            _Manager = manager;
        }

        internal void WcfConnectionManager_WcfEventService(ProjectViewModel projectViewModel, IProjectConfiguration projectConfiguration, WcfEvent e)
        {
            // Every downstream handler receives this configuration as its target, so without it
            // the event is dropped before any mapping lookup or WCF call.
            if (projectConfiguration == null)
            {
                return;
            }

            // Timeout events end here, so no connection is looked up and the service is not
            // contacted.
            if (e.Type == EventType.Timeout)
            {
                return;
            }

            // The mapping is matched only by connector instance guid, and if several mappings
            // share that guid the first one supplies the WcfConnection. If none matches, the
            // method does nothing.
            EsriConnectorProjectConnectionServiceMapping connection = _Manager.EsriConnectionsThreadSafeCopy.FirstOrDefault(c => c.WcfConnection.InstanceGuid.Equals(e.ConnectorInstanceId));
            if (connection != null)
            {
                // HTTP connectors continue only for HttpResponseMessage events, while non-HTTP
                // connectors continue for every event type. For example, a LayerAdded event from
                // an HTTP connector stops here, but the same event from a non-HTTP connector goes
                // on to the fetch.
                if (e.Type == EventType.HttpResponseMessage || connection.WcfConnection.ConnectorType != ConnectorType.HTTP)
                {
                    try
                    {
                        // A fresh duplex client is created for each event and handed to
                        // WcfHelper.Using together with the callback below. The remaining two
                        // arguments are passed through as they stand.
                        Ixvetia.Shared.Wcf.WcfHelper.Using(
                            connection.WcfConnection.GetNewDuplexServiceClient(),
                            channel =>
                            {
                                try
                                {
                                    // The incoming WcfEvent carries only the type and ids, so the
                                    // payload is fetched from the service by event id. A null
                                    // result ends processing without any notification.
                                    Event wcfEvent = channel.GetEventByEventID(e.EventId);
                                    if (wcfEvent != null)
                                    {
                                        // The type checks below are separate ifs rather than an
                                        // else-if chain, but e.Type holds a single value, so at
                                        // most one of them runs. Each cast expects the fetched
                                        // object's runtime type to match e.Type. A mismatch throws
                                        // InvalidCastException, which is reported by the catch
                                        // inside the callback.
                                        if (connection.WcfConnection.ConnectorType != ConnectorType.HTTP)
                                        {
                                            if (e.Type == EventType.ConnectorActionBookmarks)
                                            {
                                                ConnectorActionBookmarksEvent addinActionEvent = (ConnectorActionBookmarksEvent)wcfEvent;
                                                // The target mapping is chosen by the SelectedMapId
                                                // in the fetched payload rather than by the
                                                // connector instance, and only the first mapping
                                                // with that map id is synchronised.
                                                EsriConnectorProjectConnectionServiceMapping m = _Manager.EsriConnectionsThreadSafeCopy.FirstOrDefault(ec => ec.MapId.Equals(addinActionEvent.SelectedMapId));
                                                if (m != null)
                                                {
                                                    _Manager.EsriConnectorProjectEventServiceCommon.OnSynchroniseBookmarks(projectConfiguration, m, addinActionEvent);
                                                }
                                            }

                                            if (e.Type == EventType.ConnectorActionRepModel)
                                            {
                                                ConnectorActionRepModelEvent addinActionEvent = (ConnectorActionRepModelEvent)wcfEvent;
                                                // Ordering by IsFeatureService puts false before
                                                // true, so among mappings that share the map id a
                                                // non-feature-service mapping is chosen first. For
                                                // example, with A as a feature service and B not,
                                                // both on map M, B is picked. OrderBy is stable, so
                                                // the original order holds within each group.
                                                EsriConnectorProjectConnectionServiceMapping m = _Manager.EsriConnectionsThreadSafeCopy.OrderBy(s => s?.IsFeatureService == true).FirstOrDefault(ec => ec.MapId.Equals(addinActionEvent.SelectedMapId));
                                                if (m != null)
                                                {
                                                    // This call passes true, whereas the
                                                    // ConnectorActionToc branch below passes false to
                                                    // the same OnSynchroniseToc method.
                                                    _Manager.EsriConnectorProjectEventServiceToc.OnSynchroniseToc(projectConfiguration, m, true, addinActionEvent);
                                                }
                                            }

                                            if (e.Type == EventType.ConnectorActionSelectionColor)
                                            {
                                                ConnectorActionSelectionColorEvent addinActionEvent = (ConnectorActionSelectionColorEvent)wcfEvent;
                                                EsriConnectorProjectConnectionServiceMapping m = _Manager.EsriConnectionsThreadSafeCopy.FirstOrDefault(ec => ec.MapId.Equals(addinActionEvent.SelectedMapId));
                                                if (m != null)
                                                {
                                                    _Manager.EsriConnectorProjectEventServiceCommon.OnSynchroniseSelectionColor(projectConfiguration, m, addinActionEvent);
                                                }
                                            }

                                            if (e.Type == EventType.ConnectorActionToc)
                                            {
                                                ConnectorActionTocEvent addinActionEvent = (ConnectorActionTocEvent)wcfEvent;
                                                // Uses the same non-feature-service-first ordering
                                                // as the rep model branch, so both TOC calls resolve
                                                // a shared map id to the same mapping.
                                                EsriConnectorProjectConnectionServiceMapping m = _Manager.EsriConnectionsThreadSafeCopy.OrderBy(s => s?.IsFeatureService == true).FirstOrDefault(ec => ec.MapId.Equals(addinActionEvent.SelectedMapId));
                                                if (m != null)
                                                {
                                                    _Manager.EsriConnectorProjectEventServiceToc.OnSynchroniseToc(projectConfiguration, m, false, addinActionEvent);
                                                }
                                            }

                                            if (e.Type == EventType.ConnectorActionUserManagement)
                                            {
                                                ConnectorActionUserManagementEvent addinActionEvent = (ConnectorActionUserManagementEvent)wcfEvent;
                                                EsriConnectorProjectConnectionServiceMapping m = _Manager.EsriConnectionsThreadSafeCopy.FirstOrDefault(ec => ec.MapId.Equals(addinActionEvent.SelectedMapId));
                                                if (m != null)
                                                {
                                                    _Manager.EsriConnectorProjectEventServiceCommon.OnSynchroniseUserManagement(projectConfiguration, m, addinActionEvent);
                                                }
                                            }

                                            if (e.Type == EventType.LayerRemoved)
                                            {
                                                LayerRemovedEvent removedEvent = (LayerRemovedEvent)wcfEvent;
                                                // Unlike the action events above, layer events are
                                                // applied to every mapping with the event's map id,
                                                // not only the first. ToList fixes that set before
                                                // any handler runs.
                                                _Manager.EsriConnectionsThreadSafeCopy.Where(ec => ec.MapId.Equals(removedEvent.MapId)).ToList().ForEach(m =>
                                                {
                                                    if (m != null)
                                                    {
                                                        _Manager.EsriConnectorProjectEventServiceToc.OnLayerRemoved(projectConfiguration, m, removedEvent);
                                                    }
                                                });
                                            }

                                            if (e.Type == EventType.LayerAdded)
                                            {
                                                LayerAddedEvent addedEvent = (LayerAddedEvent)wcfEvent;
                                                // Added layers are passed to every mapping on the
                                                // map, in the same way as removals.
                                                _Manager.EsriConnectionsThreadSafeCopy.Where(ec => ec.MapId.Equals(addedEvent.MapId)).ToList().ForEach(m =>
                                                {
                                                    if (m != null)
                                                    {
                                                        _Manager.EsriConnectorProjectEventServiceToc.OnLayerAdded(projectConfiguration, m, addedEvent);
                                                    }
                                                });
                                            }

                                            if (e.Type == EventType.LayerContentChanged)
                                            {
                                                LayerContentChangedEvent changeEvent = (LayerContentChangedEvent)wcfEvent;
                                                _Manager.EsriConnectionsThreadSafeCopy.Where(ec => ec.MapId.Equals(changeEvent.MapId)).ToList().ForEach(m =>
                                                {
                                                    if (m != null)
                                                    {
                                                        // Only Layer content changes trigger field
                                                        // synchronisation, and every other
                                                        // ContentChangedType value is ignored for each
                                                        // matching mapping.
                                                        if (changeEvent.ChangedType == ContentChangedType.Layer)
                                                        {
                                                            _Manager.EsriConnectorProjectEventServiceToc.OnSynchroniseFields(projectConfiguration, m, changeEvent);
                                                        }
                                                    }
                                                });

                                            }

                                            if (e.Type == EventType.LayerMoved)
                                            {
                                                LayerMovedEvent movedEvent = (LayerMovedEvent)wcfEvent;
                                                // Moves are forwarded to each mapping on the moved
                                                // layer's map.
                                                _Manager.EsriConnectionsThreadSafeCopy.Where(ec => ec.MapId.Equals(movedEvent.MapId)).ToList().ForEach(m =>
                                                {
                                                    if (m != null)
                                                    {
                                                        _Manager.EsriConnectorProjectEventServiceToc.OnLayerMoved(projectConfiguration, m, movedEvent);
                                                    }
                                                });
                                            }

                                            if (e.Type == EventType.LayerRenamed)
                                            {
                                                LayerRenamedEvent renameEvent = (LayerRenamedEvent)wcfEvent;
                                                // Renames follow the same pattern of handing the
                                                // event to every mapping sharing the map id.
                                                _Manager.EsriConnectionsThreadSafeCopy.Where(ec => ec.MapId.Equals(renameEvent.MapId)).ToList().ForEach(m =>
                                                {
                                                    if (m != null)
                                                    {
                                                        _Manager.EsriConnectorProjectEventServiceToc.OnLayerRenamed(projectConfiguration, m, renameEvent);
                                                    }
                                                });
                                            }
                                        }

                                        // This branch sits outside the non-HTTP block, so
                                        // HttpResponseMessage events are handled here for both
                                        // connector kinds.
                                        if (e.Type == EventType.HttpResponseMessage)
                                        {
                                            HttpResponseMessageEvent httpResponse = (HttpResponseMessageEvent)wcfEvent;

                                            connection = _Manager.EsriConnectionsThreadSafeCopy.FirstOrDefault(c => c.WcfConnection.InstanceGuid.Equals(e.ConnectorInstanceId) && c.MapId == httpResponse.MapId);
                                            // Responses whose MapErrorType is OK produce no
                                            // notification.
                                            if (httpResponse.MapErrorType != Ixvetia.ArcGisApi.Model.Additional.MapErrorType.OK)
                                            {
                                                bool showSysDialog = false;
                                                // Error is the default. ERROR keeps Error,
                                                // STATUS_CODE gives Warning, and TOKEN gives Info
                                                // and also requests the system dialog. Any other
                                                // response type keeps Error without the dialog.
                                                NotificationType type = NotificationType.Error;
                                                if (httpResponse.Type == HttpResponseMessageEventType.ERROR)
                                                {
                                                    type = NotificationType.Error;
                                                }

                                                if (httpResponse.Type == HttpResponseMessageEventType.STATUS_CODE)
                                                {
                                                    type = NotificationType.Warning;
                                                }

                                                if (httpResponse.Type == HttpResponseMessageEventType.TOKEN)
                                                {
                                                    type = NotificationType.Info;
                                                    showSysDialog = true;
                                                }

                                                // With IsDebugMode set in the configuration profile,
                                                // the notification shows DebugMessage instead of
                                                // Message.
                                                _Manager.NotificationService.ShowNotificationByMessage(type, _Manager.ConfigurationProfile.IsDebugMode ? httpResponse.DebugMessage : httpResponse.Message, false, showSysDialog);
                                            }
                                        }
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // Failures inside the callback, such as the fetch, a cast or a
                                    // handler throwing, are always shown as error notifications,
                                    // whatever the configuration.
                                    _Manager.NotificationService.ShowNotificationByException(NotificationType.Error, ex);
                                }
                            },
                            null,
                            2);
                    }
                    catch (Exception ex)
                    {
                        // Exceptions that escape WcfHelper.Using, for example while creating the
                        // client, are shown only when Configuration.IsDev is set. Otherwise they
                        // are swallowed and the event is lost without notice.
                        if (Configuration.IsDev)
                        {
                            _Manager.NotificationService.ShowNotificationByException(NotificationType.Error, ex);
                        }
                    }
                }
            }
        }
    }
}
