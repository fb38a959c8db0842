/*
 * Routes connector event notifications that arrive over WCF to the project's synchronisation
 * handlers and user notifications. The single method drops events that have no project
 * configuration, legend-filter events, and events from connectors absent from the manager's
 * connection list. It then opens a new duplex client and fetches the full event by id. For
 * non-Outlook connectors, map-level events go to the manager's common or TOC services for the
 * matching map connections. HTTP response events from any connector become user notifications.
 */
using Ixvetia.ArcGisApi.Model.Events;

namespace Ixvetia.Standalone.Component.Project.Model;

using System;
using System.Linq;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.XmlModel;
using Ixvetia.Shared;
using Ixvetia.Shared.Wcf;
using Ixvetia.ArcGisApi.WcfClient.Model;
using Ixvetia.ArcGisApi.WcfClient.DuplexServiceReference;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.NotificationService;

/// <summary>
/// Holds no state of its own; connections, services and the notification service are read from the
/// manager on every event.
/// </summary>
public class EsriConnectorProjectConnectionEventManager {

	#region Fields (1) 

	/// <summary>
	/// Supplies the connection snapshot, the common and TOC event services, the notification
	/// service and the configuration profile.
	/// </summary>
	private EsriConnectorProjectConnectionManager _Manager;

	#endregion Fields 

	#region Constructors (1) 

	public EsriConnectorProjectConnectionEventManager(EsriConnectorProjectConnectionManager manager) {
		_Manager = manager;
	}
	#endregion Constructors 

	#region Methods (1) 

	// Internal Methods (1) 

	internal void WcfConnectionManager_WcfEventService(ProjectViewModel projectViewModel, IProjectConfiguration projectConfiguration, WcfEvent e) {
		// With no configuration none of the handlers can be applied, so the event is dropped
		// silently.
		if (projectConfiguration == null) {
			return;
		}

		// Legend filter events are ignored before any connection lookup or service call.
		if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.LegendFilterChanged) {
			return;
		}

		// Looks up the sending connector by instance guid in a thread-safe copy; an event from an
		// unknown connector is ignored.
		var connection = _Manager.EsriConnectionsThreadSafeCopy.FirstOrDefault(c => c.WcfConnection.InstanceGuid.Equals(e.ConnectorInstanceId));
		if (connection == null) {
			return;
		}

		// Outlook connectors pass only for HttpResponse; their other event types return without
		// contacting the service.
		if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.HttpResponse || connection.WcfConnection.ConnectorType != ConnectorType.Outlook) {
			try {
				// A new duplex client is created for each event, and the notification is resolved
				// into its full server-side payload by event id.
				WcfHelper.Using(connection.WcfConnection.GetNewDuplexServiceClient(), delegate (DuplexServiceClient channel) {
					try {
						var serverEvent = channel.GetEventByEventID(e.EventId);
						// A null payload means nothing is dispatched.
						if (serverEvent != null) {
							if (connection.WcfConnection.ConnectorType != ConnectorType.Outlook) {
								if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.BookmarksChanged) {
									// Each cast assumes the server returns the subtype matching
									// e.Type; a mismatch throws InvalidCastException, which is
									// caught below and shown as an Info notification.
									var addinActionEvent = (ConnectorActionBookmarksEvent)serverEvent;
									var selectedEsriConnectionServiceMapping = _Manager.EsriConnectionsThreadSafeCopy.FirstOrDefault(ec => ec.MapId.Equals(addinActionEvent.SelectedMapId));
									if (selectedEsriConnectionServiceMapping != null) {
										_Manager.EsriConnectorProjectEventServiceCommon.OnSynchroniseBookmarks(projectConfiguration, selectedEsriConnectionServiceMapping, addinActionEvent);
									}
								}
								if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.RepresentationModelChanged) {
									var addinActionEvent = (ConnectorActionRepModelEvent)serverEvent;
									// OrderBy puts false before true, so a non-feature-service
									// mapping wins when several share the map id. For example,
									// with A (feature service) and B (not) both on map X, B is
									// chosen.
									var selectedEsriConnectionServiceMapping = _Manager.EsriConnectionsThreadSafeCopy.OrderBy(s => s?.IsFeatureService ?? false).FirstOrDefault(ec => ec.MapId.Equals(addinActionEvent.SelectedMapId));
									if (selectedEsriConnectionServiceMapping != null) {
										_Manager.EsriConnectorProjectEventServiceToc.OnSynchroniseToc(projectConfiguration, selectedEsriConnectionServiceMapping, true, addinActionEvent);
									}
								}
								if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.SelectionColorChanged) {
									var addinActionEvent = (ConnectorActionSelectionColorEvent)serverEvent;
									var selectedEsriConnectionServiceMapping = _Manager.EsriConnectionsThreadSafeCopy.FirstOrDefault(ec => ec.MapId.Equals(addinActionEvent.SelectedMapId));
									if (selectedEsriConnectionServiceMapping != null) {
										_Manager.EsriConnectorProjectEventServiceCommon.OnSynchroniseSelectionColor(projectConfiguration, selectedEsriConnectionServiceMapping, addinActionEvent);
									}
								}
								if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.TocChanged) {
									var addinActionEvent = (ConnectorActionTocEvent)serverEvent;
									var selectedEsriConnectionServiceMapping = _Manager.EsriConnectionsThreadSafeCopy.OrderBy(s => s?.IsFeatureService ?? false).FirstOrDefault(ec => ec.MapId.Equals(addinActionEvent.SelectedMapId));
									if (selectedEsriConnectionServiceMapping != null) {
										// Same TOC handler as for representation model changes,
										// but with the flag false instead of true.
										_Manager.EsriConnectorProjectEventServiceToc.OnSynchroniseToc(projectConfiguration, selectedEsriConnectionServiceMapping, false, addinActionEvent);
									}
								}
								if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.UserManagementChanged) {
									var addinActionEvent = (ConnectorActionUserManagementEvent)serverEvent;
									var selectedEsriConnectionServiceMapping = _Manager.EsriConnectionsThreadSafeCopy.FirstOrDefault(ec => ec.MapId.Equals(addinActionEvent.SelectedMapId));
									if (selectedEsriConnectionServiceMapping != null) {
										_Manager.EsriConnectorProjectEventServiceCommon.OnSynchroniseUserManagement(projectConfiguration, selectedEsriConnectionServiceMapping, addinActionEvent);
									}
								}

								if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.LayerRemoved) {
									var removedEvent = (LayerRemovedEvent)serverEvent;
									// Layer events are applied to every mapping on the event's
									// map, not just the first; ToList snapshots the matches before
									// the handlers run.
									_Manager.EsriConnectionsThreadSafeCopy.Where(ec => ec.MapId.Equals(removedEvent.MapId)).ToList().ForEach(m => {
										if (m != null) {
											_Manager.EsriConnectorProjectEventServiceToc.OnLayerRemoved(projectConfiguration, m, removedEvent);
										}
									});
								}

								if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.LayerAdded) {
									var addedEvent = (LayerAddedEvent)serverEvent;
									_Manager.EsriConnectionsThreadSafeCopy.Where(ec => ec.MapId.Equals(addedEvent.MapId)).ToList().ForEach(m => {
										if (m != null) {
											_Manager.EsriConnectorProjectEventServiceToc.OnLayerAdded(projectConfiguration, m, addedEvent);
										}
									});
								}

								if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.LayerContentChanged) {
									var changeEvent = (LayerContentChangedEvent)serverEvent;
									_Manager.EsriConnectionsThreadSafeCopy.Where(ec => ec.MapId.Equals(changeEvent.MapId)).ToList().ForEach(m => {
										// Only Added content changes trigger field
										// synchronisation; other change types on the same map are
										// ignored.
										if (m != null && changeEvent.ChangedType == ContentChangedType.Added) {
											_Manager.EsriConnectorProjectEventServiceToc.OnSynchroniseFields(projectConfiguration, m, changeEvent);
										}
									});
								}
								if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.LayerMoved) {
									var movedEvent = (LayerMovedEvent)serverEvent;
									_Manager.EsriConnectionsThreadSafeCopy.Where(ec => ec.MapId.Equals(movedEvent.MapId)).ToList().ForEach(m => {
										if (m != null) {
											_Manager.EsriConnectorProjectEventServiceToc.OnLayerMoved(projectConfiguration, m, movedEvent);
										}
									});
								}
								if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.LayerRenamed) {
									var renameEvent = (LayerRenamedEvent)serverEvent;
									_Manager.EsriConnectionsThreadSafeCopy.Where(ec => ec.MapId.Equals(renameEvent.MapId)).ToList().ForEach(m => {
										if (m != null) {
											_Manager.EsriConnectorProjectEventServiceToc.OnLayerRenamed(projectConfiguration, m, renameEvent);
										}
									});
								}
							}

							if (e.Type == Ixvetia.ArcGisApi.Model.Events.EventType.HttpResponse) {
								var httpResponse = (HttpResponseMessageEvent)serverEvent;
								connection = _Manager.EsriConnectionsThreadSafeCopy.FirstOrDefault(c => c.WcfConnection.InstanceGuid.Equals(e.ConnectorInstanceId) && c.MapId == httpResponse.MapId);
								// An Unknown map error type produces no notification at all.
								if (httpResponse.MapErrorType != MapErrorType.Unknown) {
									var withSystemDialog = false;
									// Error is the default, so any response type other than
									// Information, Warning or Critical is shown as an Error
									// without a system dialog.
									var notificationType = NotificationType.Error;
									if (httpResponse.Type == HttpResponseMessageEventType.Information) {
										notificationType = NotificationType.Info;
									}
									if (httpResponse.Type == HttpResponseMessageEventType.Warning) {
										notificationType = NotificationType.Warning;
									}
									if (httpResponse.Type == HttpResponseMessageEventType.Critical) {
										notificationType = NotificationType.Error;
										// Critical is the only type that also raises a system
										// dialog.
										withSystemDialog = true;
									}
									// In debug mode the debug message is shown instead of the user
									// message.
									_Manager.NotificationService.ShowNotificationByMessage(notificationType, _Manager.ConfigurationProfile.IsDebugMode ? httpResponse.DebugMessage : httpResponse.Message, false, withSystemDialog);
								}
							}
						}
					} catch (Exception e2) {
						// Failures inside the callback, such as the fetch, a cast or a handler,
						// are always reported, but only as Info notifications.
						_Manager.NotificationService.ShowNotificationByException(NotificationType.Info, e2, false, false);
					}
				}, null, 2);
			} catch (Exception ex) {
				// Failures outside the callback, such as creating the client, are reported only in
				// a dev configuration and are otherwise swallowed.
				if (Configuration.IsDev) {
					_Manager.NotificationService.ShowNotificationByException(NotificationType.Info, ex, false, false);
				}
			}
		}
	}
	#endregion Methods 
}
