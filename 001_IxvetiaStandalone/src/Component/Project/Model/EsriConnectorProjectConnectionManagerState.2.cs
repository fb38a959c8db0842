using System;
using System.Collections.Generic;
using System.Linq;

using Ixvetia.ArcGisApi.WcfService;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;

namespace Ixvetia.Standalone.Component.Project.Model
{
	/// <summary>
	/// Helper class to centralise all status calculation of the EsriConnectorProjectConnectionManager.
	/// </summary>
	public class EsriConnectorProjectConnectionManagerState
	{
		#region Private Attributes

		/// <summary>
		/// Every method reads its state from this manager on each call, so the results reflect the
		/// manager's current connection copy and profile.
		/// </summary>
		private EsriConnectorProjectConnectionManager _Manager;

		#endregion Private Attributes


		#region Constructors

		/// <summary>
		/// Creates a <cref name="EsriConnectorProjectConnectionManagerState" />.
		/// </summary>
		public EsriConnectorProjectConnectionManagerState(EsriConnectorProjectConnectionManager manager)
		{
			_Manager = manager;
		}

		#endregion Constructors


		#region Public Methods

		/// <summary>
		/// Creates a display name which contains the information for the user about the content of the given project connection.
		/// </summary>
		/// <param name="c">The connection to display.</param>
		/// <returns>Display string which contains the information for the user about the content of the given project connection.</returns>
		public String GetConnectedConnectionString(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping c)
		{
			// The user name is only shown when the profile lets connectors log in with different
			// user names. Otherwise the second placeholder stays empty, which gives "ArcMap: Map
			// <-> Service".
			return String.Format("{0}{1}: {2} <-> {3}"
				, c.WcfConnection.ConnectorType
				, !_Manager.ConfigurationProfile.IsConnectorsConnectToDifferentUsernames ? "" : String.Format(" ({0})", c.WcfConnection.UserName)
				, c.MapName
				, _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true));
		}

		/// <summary>
		/// Creates a user friendly display name which contains the information for the user about the given not connected project connection.
		/// </summary>
		/// <param name="c">The not connected project connection.</param>
		/// <returns>The user friendly display name which contains the information for the user about the given not connected project connection.</returns>
		public String GetNotConnectedConnectionString(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping c)
		{
			// Unlike the connected form, this shows the connector's instance GUID in place of a
			// service name, because no project service is linked.
			return String.Format("{0}{1} ({2}): {3}"
				, c.WcfConnection.ConnectorType
				, !_Manager.ConfigurationProfile.IsConnectorsConnectToDifferentUsernames ? "" : String.Format(" ({0})", c.WcfConnection.UserName)
				, c.WcfConnection.InstanceGuid
				, c.MapName);
		}

		/// <summary>
		/// Checks if there are some ArcMap connections.
		/// </summary>
		/// <returns>True if there are some ArcMap connections, otherwise false.</returns>
		private bool HasSomeArcMapConnections()
		{
			// Iterates the manager's thread-safe copy, so a connection list that changes while
			// this runs does not affect the loop.
			foreach (EsriConnectorProjectConnectionServiceMapping c in _Manager.EsriConnectionsThreadSafeCopy)
			{
				if (c.WcfConnection.ConnectorType == ConnectorType.ArcMap)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Creates a user friendly connected services info for the ArcMap for the footer list.
		/// </summary>
		/// <returns>The info about the connected ArcMap to Services as <cref name="String" />.</returns>
		public String GetConnectedServicesArcMap(IProjectConfiguration projectConfiguration)
		{
			// Each map name and service name is cut to 30 characters, and then the whole bracketed
			// list is cut to 80. With several connections the later entries may therefore be
			// dropped from view. When there are no ArcMap connections the join gives an empty
			// string, and the method returns null.
			String arcmaps = String.Join(", ", _Manager.EsriConnectionsThreadSafeCopy.Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcMap).Select((EsriConnectorProjectConnectionServiceMapping c) => String.Format("{0} <-> {1}", StringHelper.ShortStringAfter(c.MapName, 30), StringHelper.ShortStringAfter(String.Format("{0}", _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true)), 30))));
			if (!String.IsNullOrEmpty(arcmaps))
			{
				// Brackets are added before the cut, so a long list may lose its closing bracket.
				return StringHelper.ShortStringAfter(String.Format("[{0}]", arcmaps), 80);
			}
			return null;
		}

		/// <summary>
		/// Creates a list with the ArcMap connections.
		/// </summary>
		/// <returns>The ArcMap connections.</returns>
		public List<EsriConnectorProjectConnectionServiceMapping> GetConnectedServicesArcMapItem(IProjectConfiguration projectConfiguration)
		{
			return _Manager.EsriConnectionsThreadSafeCopy.Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcMap).ToList();
		}

		/// <summary>
		/// Creates a list with the ArcGisPro connections.
		/// </summary>
		public List<EsriConnectorProjectConnectionServiceMapping> GetConnectedServicesArcGisProItem(IProjectConfiguration projectConfiguration)
		{
			return _Manager.EsriConnectionsThreadSafeCopy.Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcGisPro).ToList();
		}

		/// <summary>
		/// Creates a user friendly connected services info for the ArcGisPro for the footer list.
		/// </summary>
		/// <returns>The info about the connected ArcGisPro to Services as <cref name="String" />.</returns>
		public string GetConnectedServicesArcGisPro(IProjectConfiguration projectConfiguration)
		{
			String arcgispros = String.Join(", ", _Manager.EsriConnectionsThreadSafeCopy.Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcGisPro).Select((EsriConnectorProjectConnectionServiceMapping c) => String.Format("{0} <-> {1}", StringHelper.ShortStringAfter(c.MapName, 30), StringHelper.ShortStringAfter(String.Format("{0}", _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true)), 30))));
			if (!String.IsNullOrEmpty(arcgispros))
			{
				return StringHelper.ShortStringAfter(String.Format("[{0}]", arcgispros), 80);
			}
			return null;
		}

		/// <summary>
		/// Creates the user friendly count of all HTTP services with error.
		/// </summary>
		/// <returns>The user friendly count of all HTTP services with error.</returns>
		public int GetConnectedServicesHttpWithErrorNr()
		{
			// Any non-null ErrorMessage, including an empty string, counts the connection as
			// failed. This keeps it in step with the "not yet connected" case in the HTTP tooltip.
			return _Manager.EsriConnectionsThreadSafeCopy.Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcGisHttpService && c.ErrorMessage != null).Count();
		}

		/// <summary>
		/// Creates the user friendly count of all HTTP services without error.
		/// </summary>
		/// <returns>The user friendly count of all HTTP services without error.</returns>
		public int GetConnectedServicesHttpWithoutErrorNr()
		{
			return _Manager.EsriConnectionsThreadSafeCopy.Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcGisHttpService && c.ErrorMessage == null).Count();
		}

		/// <summary>
		/// Creates a user friendly connected services info for the HTTP service for the footer list.
		/// </summary>
		/// <returns>The info about the connected HTTP service to Services as <cref name="String" />.</returns>
		public String GetConnectedServicesHttp(IProjectConfiguration projectConfiguration)
		{
			Int32 withoutError = GetConnectedServicesHttpWithoutErrorNr();
			// The denominator counts working, failed and not-connected services together, so with
			// 3 working, 1 failed and 2 unconnected the text reads "3/6". The numerator only
			// counts connections whose ErrorMessage is null.
			return String.Format("{0}/{1}", withoutError, withoutError + GetConnectedServicesHttpWithErrorNr() + _Manager.NotConnectedProjectServices.Count);
		}

		/// <summary>
		/// Creates a user friendly ArcMap connected services info for the tool tip.
		/// </summary>
		/// <returns>The info about the connected ArcMap to Services as <cref name="String" />.</returns>
		public String GetConnectedServicesArcMapTooltip(IProjectConfiguration projectConfiguration)
		{
			// The localised format string takes the joined list as {0}. With no ArcMap
			// connections, it is formatted with an empty list.
			return String.Format(GlobalisationHelper.LocaliseString("FOOTER_ARCMAP_CONNECTED_DESCRIPTION"),
				String.Join("\n", _Manager.EsriConnectionsThreadSafeCopy
				.Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcMap)
				.Select((EsriConnectorProjectConnectionServiceMapping c) => String.Format("- {0} <-> {1}", c.DisplayName, _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true)))));
		}

		/// <summary>
		/// Creates a user friendly ArcGisPro connected services info for the tool tip.
		/// </summary>
		/// <returns>The info about the connected ArcGisPro to Services as <cref name="String" />.</returns>
		public string GetConnectedServicesArcGisProTooltip(IProjectConfiguration projectConfiguration)
		{
			return String.Format(GlobalisationHelper.LocaliseString("FOOTER_ARCGISPRO_CONNECTED_DESCRIPTION"),
				String.Join("\n", _Manager.EsriConnectionsThreadSafeCopy.ToList()
				.Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcGisPro)
				.Select((EsriConnectorProjectConnectionServiceMapping c) => String.Format("- {0} <-> {1}", c.DisplayName, _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true)))));
		}

		/// <summary>
		/// Creates the user friendly HTTP service info as <cref name="HttpServicesEntry" /> list.
		/// </summary>
		/// <returns>The info about the connected and not connected HTTP services as <cref name="HttpServicesEntry" /> list.</returns>
		public List<HttpServicesEntry> GetConnectedServicesHttpForPopup(IProjectConfiguration projectConfiguration)
		{
			// Entries are built in a fixed order: working connections first, then project services
			// with no connection, then connections that carry an error. The popup shows them in
			// this order.
			List<HttpServicesEntry> result = new List<HttpServicesEntry>();

			foreach (EsriConnectorProjectConnectionServiceMapping c in _Manager.EsriConnectionsThreadSafeCopy)
			{
				if (c.WcfConnection.ConnectorType == ConnectorType.ArcGisHttpService && c.ErrorMessage == null)
				{
					String serviceName = c.DisplayName;
					String displayName = _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true);
					result.Add(
						new HttpServicesEntry
						{
							State = GlobalisationHelper.LocaliseString("DATA_STATE_CONNECTED"),
							DisplayName = displayName,
							ServiceName = serviceName,
							ErrorMessage = "",
						});
				}
			}

			// Unconnected project services have no error of their own, so each one gets the same
			// localised generic message. ToList snapshots the values before the service lookups
			// run.
			foreach (ServiceInformationDto c in _Manager.NotConnectedProjectServices.Values.ToList())
			{
				String serviceName = c.ServiceUrlNormalised;
				String displayName = _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ServiceId, true);

				result.Add(
					new HttpServicesEntry
					{
						State = GlobalisationHelper.LocaliseString("DATA_STATE_NOT_CONNECTED"),
						DisplayName = displayName,
						ServiceName = serviceName,
						ErrorMessage = GlobalisationHelper.LocaliseString("UNKNOWN_ERROR_MESSAGE_OR_HTTP_OPTION_NOT_ACTIVATED"),
					});
			}

			// A connection with an empty error string counts as failed here too, because only null
			// means working.
			foreach (EsriConnectorProjectConnectionServiceMapping c in _Manager.EsriConnectionsThreadSafeCopy)
			{
				if (c.WcfConnection.ConnectorType == ConnectorType.ArcGisHttpService && c.ErrorMessage != null)
				{
					String serviceName = c.DisplayName;
					String displayName = _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true);
					String errorMessage = c.ErrorMessage;
					result.Add(
						new HttpServicesEntry
						{
							State = GlobalisationHelper.LocaliseString("DATA_STATE_NOT_CONNECTED"),
							DisplayName = displayName,
							ServiceName = serviceName,
							ErrorMessage = errorMessage
						});
				}
			}

			return result;
		}

		/// <summary>
		/// Creates a user friendly HTTP services connected services info for the tool tip.
		/// </summary>
		/// <returns>The info about the HTTP services connected services info for the tool tip.</returns>
		public String GetConnectedServicesHttpTooltip(IProjectConfiguration projectConfiguration)
		{
			// Truncates the refresh interval to whole minutes, so an interval of 90 seconds is
			// shown as 1 and anything under a minute as 0.
			int intervalInMinutes = (Int32)Ixvetia.Shared.Configuration.RefreshArcMapConnectorHttpServiceServicesMs.TotalMinutes;

			String connected = String.Join("\n", _Manager.EsriConnectionsThreadSafeCopy.ToList()
				.Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcGisHttpService && c.ErrorMessage == null)
				.Select((EsriConnectorProjectConnectionServiceMapping c) => String.Format("- {0} <-> {1}", c.DisplayName, _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true))));

			// Not-connected services come out as bare service names with no "- " prefix and no
			// error text, while failed connections get "- display <-> service - error". An empty
			// error string shows the localised "not yet connected" text, since it marks a
			// connection still waiting for a result.
			String notConnected = String.Join("\n", _Manager.NotConnectedProjectServices.Values
				.ToList().Select(v => _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, v.ServiceId, true))
				.Concat(_Manager.EsriConnectionsThreadSafeCopy.ToList()
				.Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcGisHttpService && c.ErrorMessage != null)
				.Select(c => String.Format("- {0} <-> {1}{2}", c.DisplayName, _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true), String.Format(" - {0}", (String.Equals(c.ErrorMessage, "") ? GlobalisationHelper.LocaliseString("FOOTER_HTTP_CONNECTED_NOT_YET") : c.ErrorMessage))))));

			return String.Format(GlobalisationHelper.LocaliseString("FOOTER_HTTP_CONNECTED_DESCRIPTION"), connected, notConnected, intervalInMinutes);
		}

		/// <summary>
		/// Returns all not connected esri connector layers.
		/// </summary>
		public List<String> GetNotConnectionedEsriLayerInformation()
		{
			// Distinct removes map/layer pairs that are reported by more than one connection. The
			// result keeps the order in which each pair first appears.
			return _Manager.EsriConnectionsThreadSafeCopy.SelectMany(c => c.TocMapping.GetNotConnectedEsriConnectorLayers().Select(l => $"{l.MapName} - {l.LayerIdentifier}")).Distinct().ToList();
		}

		/// <summary>
		/// Creates a user friendly services menu tool tip for not connected esri connector layers.
		/// </summary>
		public string GetNotConnectionedEsriLayerInformationTooltip()
		{
			// If no layer is unconnected, the placeholder is filled with an empty string rather
			// than left out.
			return String.Format(GlobalisationHelper.LocaliseString("FOOTER_HTTP_ESRILAYERS_NOT_CONNECTED"), $"{String.Join("\n", GetNotConnectionedEsriLayerInformation())}");
		}

		#endregion Public Methods
	}
}
