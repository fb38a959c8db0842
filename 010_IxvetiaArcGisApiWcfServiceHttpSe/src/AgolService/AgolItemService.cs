/*
 * Fetches a portal user's folders, all their items or one item by id through two REST API clients,
 * and maps the responses into model objects with AgolMapper. The clients are either passed in or
 * built from a configuration derived from the configuration profile. A non-empty password is
 * passed through `new CFacade().EP` before each call, and an empty or null one is sent as null.
 * Callers that catch an exception can turn it into an error-carrying collection or item with the
 * internal helpers, which take their error type and message from ServiceErrorHandler and log at
 * debug level.
 */
using log4net;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.ErrorHandling;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.WebOffice.Rest.Api;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfService.HttpService.AgolService.Mapper;
using Ixvetia.WebOffice.Rest.Client;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.AgolService
{
    public class AgolItemService
    {
        protected static ILog _Logger = new DefaultLoggerAdapter<WebMapService>();
        public virtual WebauthorAgolItemsApi AgolApi { get; private set; }
        public virtual WebauthorAgolFoldersApi AgolFoldersApi { get; private set; }
        public IConfigurationProfileServiceSettings ConfigurationProfile { get; }
        public int MinimumRequiredDate => 20190207;
        public int MinimumRequiredVersion => 0;

        /// <summary>
        /// Expression-bodied, so GetConfiguration runs again on every read and nothing is cached;
        /// it reads ConfigurationProfile, which therefore has to be set before this property is
        /// used.
        /// </summary>
        public Ixvetia.WebOffice.Rest.Client.Configuration ApiClientConfiguration => BaseService<ArcGisServiceInfo>.GetConfiguration(ConfigurationProfile, MinimumRequiredVersion, MinimumRequiredDate, Ixvetia.Shared.Configuration.TimeOutWCFClientServerManager);

        /// <summary>
        /// Either API client can be supplied by the caller; a null one is built here from
        /// ApiClientConfiguration, so construction can create up to two separate configurations.
        /// </summary>
        public AgolItemService(IConfigurationProfileServiceSettings configurationProfile, 
                               WebauthorAgolItemsApi agolApi = null,
                               WebauthorAgolFoldersApi agolFoldersApi = null)
        {
            // This assignment must come before the null checks below, because building a default
            // client reads ApiClientConfiguration, which needs the profile to already be set.
            ConfigurationProfile = configurationProfile;
            if (agolApi == null)
                agolApi = new WebauthorAgolItemsApi(ApiClientConfiguration);
            if (agolFoldersApi == null)
                agolFoldersApi = new WebauthorAgolFoldersApi(ApiClientConfiguration);
            AgolApi = agolApi;
            AgolFoldersApi = agolFoldersApi;
        }

        public async Task<AgolFolderCollection> GetAgolFoldersOfUser(string portalUrl, string portalUsername, string portalPassword)
        {
            var f = await AgolFoldersApi.GetFoldersByUserAsync(portalUrl, portalUsername, string.IsNullOrEmpty(portalPassword) ? null : new CFacade().EP(portalPassword));

            // A null response yields an empty folder list rather than null, so callers can
            // enumerate Folders without a null check.
            return new AgolFolderCollection
            {
                Folders = f == null ? new List<AgolFolder>() : f.Folders.Select(m => new AgolMapper().MapFolder(m)).ToList()
            };
        }

        public async Task<AgolItemCollection> GetAgolItemsOfUser(string portalUrl, string portalUsername, string portalPassword)
        {
            var f = await AgolApi.GetItemsByUserAsync(portalUrl, portalUsername, string.IsNullOrEmpty(portalPassword) ? null : new CFacade().EP(portalPassword));

            // Handles nulls the same way as the folder lookup: a null response gives an empty
            // Items list, and each returned item is mapped separately.
            return new AgolItemCollection
            {
                Items = f == null ? new List<AgolItem>() : f.Items.Select(m => new AgolMapper().MapItem(m)).ToList()
            };
        }

        public async Task<AgolItem> GetAgolItemsOfUserById(string portalUrl, string portalUsername, string portalPassword, string agolItemId)
        {
            // Unlike the list methods, the response goes straight to MapItem with no empty-result
            // substitute.
            var f = await AgolApi.GetItemByIdAsync(agolItemId, portalUrl, portalUsername, string.IsNullOrEmpty(portalPassword) ? null : new CFacade().EP(portalPassword));

            return new AgolMapper().MapItem(f);
        }

        /// <summary>
        /// Delegates to ServiceErrorHandler.GetError, which puts the error type in Item1 and a
        /// message meant for users in Item2.
        /// </summary>
        public Tuple<MapErrorType, string> GetExceptionError(Exception ex)
        {
            return new ServiceErrorHandler().GetError(ex);
        }

        internal AgolFolderCollection GetExceptionAgolFolderCollection(Exception ex)
        {
            // The three helpers differ only in result type and log text: each copies Item2 into
            // ErrorMessage and Item1 into Error, and leaves Folders or Items at their default.
            var error = GetExceptionError(ex);
            _Logger.Debug("AgolItemService(): Error while retriving agol item folders: " + error.Item2);

            return new AgolFolderCollection
            {
                ErrorMessage = error.Item2,
                Error = error.Item1
            };
        }

        internal AgolItemCollection GetExceptionAgolItemCollection(Exception ex)
        {
            var error = GetExceptionError(ex);
            _Logger.Debug("AgolItemService(): Error while agol items: " + error.Item2);

            return new AgolItemCollection
            {
                ErrorMessage = error.Item2,
                Error = error.Item1
            };
        }

        internal AgolItem GetExceptionAgolItem(Exception ex)
        {
            var error = GetExceptionError(ex);
            _Logger.Debug("AgolItemService(): Error while retriving agol item: " + error.Item2);

            return new AgolItem
            {
                ErrorMessage = error.Item2,
                Error = error.Item1
            };
        }
    }
}
