/*
 * Declares the operations a WCF client exposes for map, web map, portal folder, print template and
 * HTTP service queries. Eleven of the fourteen methods take a configuration profile as their first
 * argument, and most also take an HTTP instance id and portal credentials, so nothing here keeps a
 * session between calls. GetWebOfficePrintTemplates, GetWebOfficeProject and NewEventEventWithId
 * match the signatures of the three IDuplexServiceCallback operations one for one.
 */
using System;
using System.Collections.Generic;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.Model.WebOffice;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;

namespace Ixvetia.ArcGisApi.WcfClient
{
    /// <summary>
    ///     Describes methods to call the AO CommandsManager via Wcf
    /// </summary>
    public interface IWcfConnectionManagerCommands
    {
        IWebOfficeService WebOfficeProjectHandler { get; set; }

        /// <summary>
        /// The portal URL, user name and password are passed again on every call, and webMapId
        /// comes last.
        /// </summary>
        WebMapWoProject CreateProjectFromWebMap(
            IConfigurationProfileServiceSettings profile,
            Guid httpInstanceId,
            string portalUrl,
            string portalUsername,
            string portalPassword,
            string webMapId);

        /// <summary>
        /// All eleven trailing parameters are strings, so a swapped argument still compiles;
        /// UpdateWebMap uses a different order and has no folder.
        /// </summary>
        WebMapEditResult CreateWebMap(
            IConfigurationProfileServiceSettings profile,
            Guid httpInstanceId,
            string portalUrl,
            string portalUsername,
            string portalPassword,
            string title,
            string description,
            string folder,
            string tags,
            string summary,
            string project,
            string mapView);

        AgolFolderCollection GetAgolFoldersOfUser(
            IConfigurationProfileServiceSettings profile,
            Guid httpInstanceId,
            string portalUrl,
            string portalUsername,
            string portalPassword);

        /// <summary>
        /// Unlike the portal methods, this takes only the profile and a URL, with no instance id or
        /// credentials.
        /// </summary>
        Map GetMapByArcMapArcGisPro(IConfigurationProfileServiceSettings profile, string url);

        /// <summary>
        /// The isSoe flag is passed through with hostUrl and the credentials.
        /// </summary>
        PrintTemplateCollection GetTemplates(
            IConfigurationProfileServiceSettings profile,
            Guid httpInstanceId,
            string hostUrl,
            string username,
            string password,
            bool isSoe);

        WebMapCollection GetWebMapsOfUser(
            IConfigurationProfileServiceSettings profile,
            Guid httpInstanceId,
            string portalUrl,
            string portalUsername,
            string portalPassword);

        WebMap GetWebMapsOfUserById(
            IConfigurationProfileServiceSettings profile,
            Guid httpInstanceId,
            string portalUrl,
            string portalUsername,
            string portalPassword,
            string webMapId);

        PrintTemplateList GetWebOfficePrintTemplates(Guid connectorInstanceId);

        WebOfficeProject GetWebOfficeProject(Guid connectorInstanceId);

        void NewEventEventWithId(Guid connectorInstanceId, ConnectorType addin, EventType type, Guid id);

        /// <summary>
        /// Returns nothing; results and failures for each ArcGisServiceInfo are reported through
        /// the loaded and exception delegates, and doneHandler takes no arguments.
        /// </summary>
        void QueryHttpServers(
            IConfigurationProfileServiceSettings profile,
            Guid httpInstanceId,
            List<ArcGisServiceInfo> serviceInfos,
            Action<ArcGisServiceInfo, Exception> exceptionHandler,
            Action<ArcGisServiceInfo, ArcGisRestServices> loadedHandler,
            Action doneHandler,
            bool querySynSoeCapability);

        Map QueryHttpServices(
            IConfigurationProfileServiceSettings profile,
            Guid httpInstanceId,
            BaseServiceInfo serviceInformation);

        /// <summary>
        /// Overload that takes raw URLs and credentials instead of a BaseServiceInfo.
        /// </summary>
        Map QueryHttpServices(
            IConfigurationProfileServiceSettings profile,
            Guid httpInstanceId,
            string umdbServiceUrl,
            string serviceUrl,
            string username,
            string password);

        /// <summary>
        /// Here webMapId comes before portalUrl, not last as in CreateProjectFromWebMap and
        /// GetWebMapsOfUserById.
        /// </summary>
        WebMapEditResult UpdateWebMap(
            IConfigurationProfileServiceSettings profile,
            Guid httpInstanceId,
            string webMapId,
            string portalUrl,
            string portalUsername,
            string portalPassword,
            string title,
            string description,
            string tags,
            string summary,
            string project,
            string mapView);
    }
}
