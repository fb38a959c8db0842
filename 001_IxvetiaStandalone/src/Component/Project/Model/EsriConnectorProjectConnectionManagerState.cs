/*
 * Turns the manager's current Esri connector connections into footer labels, tooltips, popup rows
 * and counts. Each method reads _Manager.EsriConnectionsThreadSafeCopy, filters it by
 * ConnectorType (ArcMap, ArcgisPro or HTTP), and resolves project service names through the
 * manager's BralemexSchemaGisServicesService with its ConfigurationProfile. The HTTP methods also
 * fold in _Manager.NotConnectedProjectServices, which holds project services that have no
 * connection. The class keeps no state of its own besides the manager reference, so every result
 * reflects the manager at the moment of the call.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.Project.Model
{
    public class EsriConnectorProjectConnectionManagerState
    {
        /// <summary>
        /// Set once by the constructor and never reassigned here; every method dereferences it
        /// without a check, so a null manager fails on the first call.
        /// </summary>
        private EsriConnectorProjectConnectionManager _Manager;
        public EsriConnectorProjectConnectionManagerState(EsriConnectorProjectConnectionManager manager)
        {
            _Manager = manager;
        }


        /// <summary>
        /// Builds "type[ (user)]: map &lt;-&gt; service". The user part appears only when the
        /// profile's IsConnectorsConnectToDifferentUsernames is set; for example, ArcMap with the
        /// flag off gives "ArcMap: Map1 &lt;-&gt; ServiceA".
        /// </summary>
        public string GetConnectedConnectionString(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping c)
        {
            return $"{c.WcfConnection.ConnectorType}{(_Manager.ConfigurationProfile.IsConnectorsConnectToDifferentUsernames ? $" ({c.WcfConnection.UserName})" : "")}: {c.MapName} <-> {_Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true)}";
        }

        /// <summary>
        /// Same prefix as the connected form, then the instance Guid in parentheses and the map
        /// name, with no service lookup; for example, "ArcgisPro (guid): Map1".
        /// </summary>
        public string GetNotConnectedConnectionString(IProjectConfiguration projectConfiguration, EsriConnectorProjectConnectionServiceMapping c)
        {
            return $"{c.WcfConnection.ConnectorType}{(_Manager.ConfigurationProfile.IsConnectorsConnectToDifferentUsernames ? $" ({c.WcfConnection.UserName})" : "")} ({c.WcfConnection.InstanceGuid}): {c.MapName}";
        }

        #region arcMap  
        /// <summary>
        /// Stops at the first ArcMap match; an empty collection returns false.
        /// </summary>
        private bool HasSomeArcMapConnections()
        {
            foreach (var c in _Manager.EsriConnectionsThreadSafeCopy)
            {
                if (c.WcfConnection.ConnectorType == ConnectorType.ArcMap)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each map and service name is cut with ShortStringAfter(30) and the pairs are joined with
        /// ", ".
        /// </summary>
        public string GetConnectedServicesArcMap(IProjectConfiguration projectConfiguration)
        {
            var allString = string.Join(", ", _Manager.EsriConnectionsThreadSafeCopy
                .Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcMap)
                .Select(c => $"{c.MapName.ShortStringAfter(30)} <-> {$"{_Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true)}".ShortStringAfter(30)}"));
            // string.Join over no items yields "", so with no ArcMap connections the method
            // returns null rather than an empty string.
            if (!string.IsNullOrEmpty(allString))
            {
                // The 80-character limit applies to the already bracketed text, after the per-name
                // limits of 30.
                return $"[{allString}]".ShortStringAfter(80);
            }
            return null;
        }

        /// <summary>
        /// Returns a new list of the ArcMap mappings, which is empty when there are none;
        /// projectConfiguration is not read.
        /// </summary>
        public List<EsriConnectorProjectConnectionServiceMapping> GetConnectedServicesArcMapItem(IProjectConfiguration projectConfiguration)
        {
            return _Manager.EsriConnectionsThreadSafeCopy
                .Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcMap).ToList();
        }
        #endregion

        #region arcGisPro  
        /// <summary>
        /// Same as the ArcMap item list but for ArcgisPro; projectConfiguration is not read.
        /// </summary>
        public List<EsriConnectorProjectConnectionServiceMapping> GetConnectedServicesArcGisProItem(IProjectConfiguration projectConfiguration)
        {
            return _Manager.EsriConnectionsThreadSafeCopy
                .Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcgisPro).ToList();
        }

        /// <summary>
        /// Mirrors GetConnectedServicesArcMap for ArcgisPro, with the same 30/80 truncation and the
        /// same null result when nothing matches.
        /// </summary>
        public string GetConnectedServicesArcGisPro(IProjectConfiguration projectConfiguration)
        {
            var allString = string.Join(", ", _Manager.EsriConnectionsThreadSafeCopy
                .Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcgisPro)
                .Select(c => $"{c.MapName.ShortStringAfter(30)} <-> {$"{_Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true)}".ShortStringAfter(30)}"));
            if (!string.IsNullOrEmpty(allString))
            {
                return $"[{allString}]".ShortStringAfter(80);
            }
            return null;
        }
        /// <summary>
        /// Any non-null ErrorMessage counts as an error here, including "", which the tooltip shows
        /// as "not yet connected".
        /// </summary>
        public int GetConnectedServicesHttpWithErrorNr()
        {
            return _Manager.EsriConnectionsThreadSafeCopy
                .Where(c => c.WcfConnection.ConnectorType == ConnectorType.HTTP && c.ErrorMessage != null).Count();
        }
        public int GetConnectedServicesHttpWithoutErrorNr()
        {
            return _Manager.EsriConnectionsThreadSafeCopy
                .Where(c => c.WcfConnection.ConnectorType == ConnectorType.HTTP && c.ErrorMessage == null).Count();
        }

        /// <summary>
        /// Gives "connected/total", where the total also includes not-connected project services.
        /// For example, 3 clean HTTP connections, 1 erroring one and 2 unconnected services give
        /// "3/6".
        /// </summary>
        public string GetConnectedServicesHttp(IProjectConfiguration projectConfiguration)
        {
            var countConnected = GetConnectedServicesHttpWithoutErrorNr();
            var countAll = countConnected + GetConnectedServicesHttpWithErrorNr() + _Manager.NotConnectedProjectServices.Count;
            return $"{countConnected}/{countAll}";
        }

        #endregion

        #region arcMap - tooltip
        /// <summary>
        /// The localized template receives one argument: newline-separated "- DisplayName &lt;-&gt;
        /// service" lines, untruncated; with no ArcMap connections it is "".
        /// </summary>
        public string GetConnectedServicesArcMapTooltip(IProjectConfiguration projectConfiguration)
        {
            return string.Format(GlobalisationHelper.LocaliseString("FOOTER_ARCMAP_CONNECTED_DESCRIPTION"), string.Join("\n", _Manager.EsriConnectionsThreadSafeCopy.Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcMap).Select(c => $"- {c.DisplayName} <-> {_Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile,projectConfiguration, c.ProjectServiceID, true)}")));
        }
        #endregion


        #region arcGisPro - tooltip
        /// <summary>
        /// ArcgisPro counterpart of the ArcMap tooltip; the extra ToList does not change which
        /// items are selected.
        /// </summary>
        public string GetConnectedServicesArcGisProTooltip(IProjectConfiguration projectConfiguration)
        {
            return string.Format(GlobalisationHelper.LocaliseString("FOOTER_ARCGISPRO_CONNECTED_DESCRIPTION"), string.Join("\n", _Manager.EsriConnectionsThreadSafeCopy.ToList().Where(c => c.WcfConnection.ConnectorType == ConnectorType.ArcgisPro).Select(c => $"- {c.DisplayName} <-> {_Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile,projectConfiguration, c.ProjectServiceID, true)}")));
        }
        #endregion


        #region http - models
        /// <summary>
        /// Rows come out in three groups: healthy HTTP connections, then project services with no
        /// connection, then HTTP connections with an error. The three separate passes exist to keep
        /// that order.
        /// </summary>
        public List<HttpServicesEntry> GetConnectedServicesHttpForPopup(IProjectConfiguration projectConfiguration)
        {
            var lst = new List<HttpServicesEntry>();
            foreach (var c in _Manager.EsriConnectionsThreadSafeCopy)
            {
                if (c.WcfConnection.ConnectorType == ConnectorType.HTTP)
                {
                    // Only a null ErrorMessage counts as connected; "" falls into the third group.
                    if (c.ErrorMessage == null)
                    {
                        var serviceName = c.DisplayName;
                        var projectServiceName = _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true);
                        lst.Add(new HttpServicesEntry
                        {
                            State = GlobalisationHelper.LocaliseString("DATA_STATE_CONNECTED"),
                            DisplayName = projectServiceName,
                            ServiceName = serviceName,
                            ErrorMessage = ""
                        });
                    }
                }
            }
            // No connection exists for these services, so the normalised service URL stands in as
            // the service name and a generic localized error text is shown.
            foreach (var c_nint in _Manager.NotConnectedProjectServices.Values.ToList())
            {
                var serviceName = c_nint.ServiceUrlNormalised;
                var projectServiceName = _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c_nint.ServiceId, true);
                lst.Add(new HttpServicesEntry
                {
                    State = GlobalisationHelper.LocaliseString("DATA_STATE_NOT_CONNECTED"),
                    DisplayName = projectServiceName,
                    ServiceName = serviceName,
                    ErrorMessage = GlobalisationHelper.LocaliseString("UNKNOWN_ERROR_MESSAGE_OR_HTTP_OPTION_NOT_ACTIVATED")
                });
            }
            // Second pass over the same connections, picking the ones the first pass skipped.
            foreach (var c in _Manager.EsriConnectionsThreadSafeCopy)
            {
                if (c.WcfConnection.ConnectorType == ConnectorType.HTTP)
                {
                    if (c.ErrorMessage != null)
                    {
                        var serviceName = c.DisplayName;
                        var projectServiceName = _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true);
                        var errorMessage = c.ErrorMessage;
                        lst.Add(new HttpServicesEntry
                        {
                            State = GlobalisationHelper.LocaliseString("DATA_STATE_NOT_CONNECTED"),
                            DisplayName = projectServiceName,
                            ServiceName = serviceName,
                            ErrorMessage = errorMessage
                        });
                    }
                }
            }
            return lst;
        }
        #endregion


        #region http - tooltip
        public string GetConnectedServicesHttpTooltip(IProjectConfiguration projectConfiguration)
        {
            // Holds whole minutes from TotalMinutes, truncated by the int cast; a 90-second span
            // gives 1.
            var refreshTimeInSec = (int)Configuration.RefreshArcMapConnectorHttpServiceServicesMs.TotalMinutes;

            // Becomes argument {0}: lines for HTTP connections whose ErrorMessage is null.
            var setConnectedAll = string.Join("\n", _Manager.EsriConnectionsThreadSafeCopy.ToList()
                .Where(c => c.WcfConnection.ConnectorType == ConnectorType.HTTP && c.ErrorMessage == null)
                .Select(c => $"- {c.DisplayName} <-> {_Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true)}"));

            // Becomes argument {1}: first the bare names of unconnected project services (no "- "
            // prefix), then "- name <-> service - message" for erroring HTTP connections. An empty
            // message is replaced by the localized FOOTER_HTTP_CONNECTED_NOT_YET text.
            var setNotConnectedAll = string.Join("\n", _Manager.NotConnectedProjectServices.Values.ToList().Select(v => v.ServiceId)
                .Select(v => _Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, v, true))
                .Concat(_Manager.EsriConnectionsThreadSafeCopy.ToList()
                .Where(c => c.WcfConnection.ConnectorType == ConnectorType.HTTP && c.ErrorMessage != null)
                .Select(c => $"- {c.DisplayName} <-> {_Manager.BralemexSchemaGisServicesService.GetServiceNameByServiceId(_Manager.ConfigurationProfile, projectConfiguration, c.ProjectServiceID, true)} - {(string.Equals(c.ErrorMessage, "") ? GlobalisationHelper.LocaliseString("FOOTER_HTTP_CONNECTED_NOT_YET") : c.ErrorMessage)}")));

            // Arguments are passed in the order connected list, not-connected list, minutes, so
            // the template's placeholders {0}, {1} and {2} must follow that order.
            return string.Format(GlobalisationHelper.LocaliseString("FOOTER_HTTP_CONNECTED_DESCRIPTION"), setConnectedAll, setNotConnectedAll, refreshTimeInSec);
        }

        /// <summary>
        /// Collects unconnected layers from every connection of any connector type as "MapName -
        /// LayerIdentifier". Distinct drops identical strings reported by several connections.
        /// </summary>
        public List<string> GetNotConnectionedEsriLayerInformation()
        {
            return _Manager.EsriConnectionsThreadSafeCopy.SelectMany(c => c.TocMapping
            .GetNotConnectedEsriConnectorLayers().Select(l => l.MapName + " - " + l.LayerIdentifier)).Distinct().ToList();
        }
        /// <summary>
        /// The template receives the layer lines joined by newlines as its single argument; it is
        /// "" when no layer is unconnected.
        /// </summary>
        public string GetNotConnectionedEsriLayerInformationTooltip()
        {
            return string.Format(GlobalisationHelper.LocaliseString("FOOTER_HTTP_ESRILAYERS_NOT_CONNECTED"), string.Join("\n", GetNotConnectionedEsriLayerInformation()));
        }
        #endregion

    }
}
