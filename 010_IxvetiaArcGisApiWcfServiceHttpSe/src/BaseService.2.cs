/*
 * Shared base for the objects that load one map service described by a service info of type T. It
 * turns that info into Map entries: GetMapBasics fills the common fields, and GetInitialisingMap
 * and GetExceptionMap build placeholder and error entries on top of it. Subclasses supply
 * UpdateMap and the service name. It also reports results as events through the owning
 * IApiHttpService. It builds REST client configurations, cached per URL, version, date and timeout
 * in a static dictionary on ServiceFactory.
 */
using Ixvetia.ArcGisApi.WcfService.HttpService.Api;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using System;
using System.Collections.Generic;
using Ixvetia.ArcGisApi.Model.Additional;
using log4net;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.ErrorHandling;
using Ixvetia.Shared.Helper;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Client.Admin;
using Ixvetia.ArcGisApi.Model.OgcMap;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared.Enums;
using System.Threading.Tasks;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.ArcGisApi.Model.Extensions;
using System.Collections.Concurrent;
using Ixvetia.ArcGisApi.WcfService.HttpService.Factory;

namespace Ixvetia.ArcGisApi.WcfService.HttpService
{
    public abstract class BaseService<T> : IBaseService
        where T : BaseServiceInfo
    {
        /// <summary>
        /// Static, so one logger is shared by all services with the same T.
        /// </summary>
        protected static ILog _Logger = new Shared.LoggerAdapter.DefaultLoggerAdapter<BaseService<T>>();
        protected IApiHttpService _Api;

        protected T _Info;

        /// <summary>
        /// Both default to 0 and are passed on to the REST client through ApiClientConfiguration.
        /// </summary>
        private int _MinimumVersionRequired;
        private int _MinimumDateRequired;

        public abstract MapType MapType { get; }

        public abstract string GetMapServiceName();

        /// <summary>
        /// UniqueKey yields null when there is no info, whereas HttpKey dereferences _Info
        /// directly.
        /// </summary>
        public string UniqueKey => _Info?.HttpKey;

        public string HttpKey => _Info.HttpKey;

        /// <summary>
        /// Evaluated on every access; once a REST URL is set, repeated reads get the cached
        /// instance from GetConfiguration.
        /// </summary>
        public Ixvetia.WebOffice.Rest.Client.Configuration ApiClientConfiguration => GetConfiguration(_Api.ConfigurationProfile, _MinimumVersionRequired, _MinimumDateRequired);

        public virtual string BaseRestUrl => GetBaseRestUrl(_Api?.ConfigurationProfile);

        public BaseService(IApiHttpService api, T info, int minimumVersionRequired = 0, int minimumDateRequired = 0)
        {
            // Sets the process-wide ServicePointManager connection limit each time a service is
            // created, which applies to every HTTP connection in the process.
            SetDefaultConnectionLimit();

            _MinimumVersionRequired = minimumVersionRequired;
            _MinimumDateRequired = minimumDateRequired;

            _Info = info;
            _Api = api;
        }

        public static void SetDefaultConnectionLimit()
        {
            System.Net.ServicePointManager.DefaultConnectionLimit = Shared.Configuration.TcpConnectionLimit;
        }

        public abstract Task<bool> UpdateMapAsync();

        public abstract bool UpdateMap();

        /// <summary>
        /// Only Ok, Error and Warning are logged, each at its matching level. The event is then
        /// stored in the API under its ID and broadcast, always labelled as ArcMap.
        /// </summary>
        public void SendEvent(Guid mapId, MapErrorType? t, string message, string debugMessage, HttpResponseMessageEventType type)
        {
            if (type == HttpResponseMessageEventType.Ok)
            {
                _Logger.Info($"{this.GetType()}.SendEvent('{t}', '{debugMessage}')");
            }
            if (type == HttpResponseMessageEventType.Error)
            {
                _Logger.Error($"{this.GetType()}.SendEvent('{t}', '{debugMessage}')");
            }
            if (type == HttpResponseMessageEventType.Warning)
            {
                _Logger.Warn($"{this.GetType()}.SendEvent('{t}', '{debugMessage}')");
            }

            HttpResponseMessageEvent e = new HttpResponseMessageEvent(_Api.InstanceID, mapId,
                    t, message, debugMessage, type);
            _Api.AddEvent(e.ID, e);
            _Api.SendEventToAll(ConnectorType.ArcMap, EventType.HttpResponseMessage, e.ID);
        }

        #region Map Property and it's service methods

        public Map Map { get; protected set; }

        /// <summary>
        /// Virtual so subclasses can choose another Id; by default the API resolves it from the
        /// key.
        /// </summary>
        public virtual Guid GetMapId(string key)
        {
            return _Api.GetIDByUri(key);
        }

        public string GetArcGisMapServiceName()
        {
            return StringHelper.ExtractArcGisServiceName(
                _Info?.Url,
                true,
                true,
                true);
        }

        /// <summary>
        /// Fills the fields every map needs, overwriting any already set on m. NormalisedUrl joins
        /// the username, '@' and the normalised URL, so the same URL under two accounts gives two
        /// entries in ApiHttpService's collection.
        /// </summary>
        public virtual Map GetMapBasics(Map m = null)
        {
            if (m == null)
            {
                m = new Map();
            }

            m.UpdateTimeUtcUnixTimestampMs = Shared.Helper.TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
            m.Name = GetMapServiceName();
            m.MapType = MapType;
            m.HttpKey = this.HttpKey;
            m.Uri = _Info.Url;
            m.NormalisedUrl = $"{_Info.Username}@{ArcGisServerUrlHelper.NormaliseUrl(_Info.Url, false, false)}";

            m.HttpIsFeatureService = false;

            m.Id = GetMapId(HttpKey);

            return m;
        }

        /// <summary>
        /// Also sets IsForceReload on the info, so the next synchronisation pass reloads this
        /// service even if its reload interval has not passed.
        /// </summary>
        public Map GetInitialisingMap()
        {
            var m = new Map()
            {
                Error = MapErrorType.InitialisingService,
                ErrorMessage = GlobalisationHelper.LocaliseString("CONNECTOR_INITIALISE")
            };

            // Force service information update
            _Info.IsForceReload = true;

            return GetMapBasics(m);
        }

        /// <summary>
        /// The error handler turns the exception into a map carrying the error. GetMapBasics then
        /// adds the identifying fields, so the entry can replace the placeholder.
        /// </summary>
        public Map GetExceptionMap(Exception ex)
        {
            return GetMapBasics(new ServiceErrorHandler().GetExceptionMap(ex));
        }

        /// <summary>
        /// With an empty REST URL, each call returns a new configuration on a fixed local address
        /// that is neither cached nor given a timeout. Otherwise the key joins URL, version, date
        /// and timeout text; an override of 30 seconds appends 00:00:30. A new entry gets the
        /// default REST timeout, or the override, in milliseconds. If another thread adds the same
        /// key first, TryAdd keeps that entry and this call returns its own instance.
        /// </summary>
        public static Ixvetia.WebOffice.Rest.Client.Configuration GetConfiguration(IConfigurationProfileServiceSettings configurationProfile, int minimumVersionRequired, int minimumDateRequired, TimeSpan? timeoutOverwriteMs = null)
        {
            var restUrl = GetBaseRestUrl(configurationProfile);
            var key = $"{restUrl}{minimumVersionRequired}{minimumDateRequired}{timeoutOverwriteMs}";

            Ixvetia.WebOffice.Rest.Client.Configuration apiClientConfiguration = null;

            if (string.IsNullOrEmpty(restUrl))
            {
                return new Ixvetia.WebOffice.Rest.Client.Configuration(new Ixvetia.WebOffice.Rest.Client.ApiClient(configurationProfile, "http://127.0.0.1/", minimumVersionRequired, minimumDateRequired));
            }
            else if (!Factory.ServiceFactory.ApiClientConfiguration.TryGetValue(key, out apiClientConfiguration))
            {
                apiClientConfiguration = new Ixvetia.WebOffice.Rest.Client.Configuration(new Ixvetia.WebOffice.Rest.Client.ApiClient(configurationProfile, restUrl, minimumVersionRequired, minimumDateRequired));
                apiClientConfiguration.Timeout = (int)Shared.Configuration.TimeOutWCFClientRestApi.TotalMilliseconds;

                if (timeoutOverwriteMs != null)
                {
                    apiClientConfiguration.Timeout = (int)timeoutOverwriteMs.Value.TotalMilliseconds;
                }

                // Links the client back to the configuration that wraps it.
                apiClientConfiguration.ApiClient.Configuration = apiClientConfiguration;
                Factory.ServiceFactory.ApiClientConfiguration.TryAdd(key, apiClientConfiguration);
            }

            return apiClientConfiguration;
        }

        /// <summary>
        /// Null for a missing profile or an empty URL; otherwise the URL with a trailing slash
        /// added if it lacks one.
        /// </summary>
        public static string GetBaseRestUrl(IConfigurationProfileServiceSettings configurationProfile)
        {
            return string.IsNullOrEmpty(configurationProfile?.WORestUrl) ?
                                       null
                                       : Shared.Helper.UrlHelper.AddSlashToUrlIfNotExist(configurationProfile?.WORestUrl) ?? "";

        }
        #endregion
    }
}
