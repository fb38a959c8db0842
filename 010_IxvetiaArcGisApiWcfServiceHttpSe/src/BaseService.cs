/*
 * Holds the behaviour shared by the HTTP service wrappers that ApiHttpService creates through
 * ServiceFactory for each service info. It builds Map objects that carry the service's identity,
 * such as initialising placeholders, error maps and the basics that subclasses fill in UpdateMap.
 * It sends response events through the owning API, which stores each event and then broadcasts it.
 * It also hands out REST client configurations, cached in ServiceFactory.ApiClientConfiguration by
 * base URL, minimum version, minimum date and timeout.
 */
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.Shared;
using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.ErrorHandling;
using Ixvetia.ArcGisApi.WcfService.HttpService.Factory;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Globalisation.Helper;
using System.Collections.Concurrent;
using System;
using System.Net;
using System.Threading.Tasks;
using log4net;
using Configuration = Ixvetia.WebOffice.Rest.Client.Configuration;

namespace Ixvetia.ArcGisApi.WcfService.HttpService
{
    /// <summary>
    /// Base class for all http services
    /// </summary>
    public abstract class BaseService<T> : IBaseService where T : BaseServiceInfo
    {
        /// <summary>
        /// Static inside a generic class, so each closed type BaseService&lt;T&gt; has its own
        /// logger.
        /// </summary>
        protected static ILog _Logger = new DefaultLoggerAdapter<BaseService<T>>();
        protected Api.IApiHttpService _Api;
        protected T _Info;
        private int _MinimumVersionRequired;
        private int _MinimumDateRequired;

        public BaseService(Api.IApiHttpService api, T info, int minimumVersionRequired = 0, int minimumDateRequired = 0)
        {
            // Sets a process-wide connection limit from shared configuration each time a service
            // is created.
            BaseService<T>.SetDefaultConnectionLimit();

            _MinimumVersionRequired = minimumVersionRequired;
            _MinimumDateRequired = minimumDateRequired;
            _Info = info;
            _Api = api;
        }

        public static void SetDefaultConnectionLimit()
        {
            ServicePointManager.DefaultConnectionLimit = Ixvetia.Shared.Configuration.TcpConnectionLimit;
        }

        public abstract MapType MapType { get; }

        public abstract string GetMapServiceName();
        public string UniqueKey
        {
            get
            {
                return _Info?.HttpKey;
            }
        }

        /// <summary>
        /// Unlike UniqueKey, this reads _Info directly, so a null info throws here instead of
        /// yielding null.
        /// </summary>
        public string HttpKey
        {
            get
            {
                return _Info.HttpKey;
            }
        }

        /// <summary>
        /// Messages are logged only for INFO, ERROR and WARNING, and other types skip logging. The
        /// event is stored with AddEvent before its id is broadcast, so receivers can look it up by
        /// id.
        /// </summary>
        public void SendEvent(Guid mapId, MapErrorType? t, string message, string debugMessage, HttpResponseMessageEventType type)
        {
            if (type == HttpResponseMessageEventType.INFO)
            {
                _Logger.Info($"{this.GetType()}.SendEvent('{t}', '{debugMessage}')");
            }
            if (type == HttpResponseMessageEventType.ERROR)
            {
                _Logger.Error($"{this.GetType()}.SendEvent('{t}', '{debugMessage}')");
            }
            if (type == HttpResponseMessageEventType.WARNING)
            {
                _Logger.Warn($"{this.GetType()}.SendEvent('{t}', '{debugMessage}')");
            }

            HttpResponseMessageEvent evt = new HttpResponseMessageEvent(_Api.InstanceID, mapId, t, message, debugMessage, type);
            _Api.AddEvent(evt.ID, evt);
            _Api.SendEventToAll(ConnectorType.HTTP, EventType.HttpResponseMessage, evt.ID);
        }

        public Map Map { get; protected set; }

        /// <summary>
        /// Resolved on every access through GetConfiguration, which returns the cached instance
        /// when one exists.
        /// </summary>
        public Configuration ApiClientConfiguration
        {
            get
            {
                return GetConfiguration(_Api.ConfigurationProfile, _MinimumVersionRequired, _MinimumDateRequired);
            }
        }

        public abstract Task<bool> UpdateMapAsync();

        public abstract bool UpdateMap();

        public virtual string BaseRestUrl
        {
            get
            {
                return GetBaseRestUrl(_Api?.ConfigurationProfile);
            }
        }

        public virtual Guid GetMapId(string key)
        {
            return _Api.GetIDByUri(key);
        }

        public string GetArcGisMapServiceName()
        {
            return StringHelper.ExtractArcGisServiceName(_Info?.Url, true, true, true);
        }

        /// <summary>
        /// Fills identity fields into a given or new map. Id comes from the API's id for HttpKey,
        /// so ApiHttpService can match it against existing entries. NormalisedUrl prefixes the
        /// username, so one URL used by two accounts gives two distinct values.
        /// </summary>
        public virtual Map GetMapBasics(Map m = null)
        {
            if (m == null)
            {
                m = new Map();
            }

            m.UpdateTimeUtcUnixTimestampMs = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
            m.Name = GetMapServiceName();
            m.MapType = this.MapType;
            m.HttpKey = this.HttpKey;
            m.Uri = _Info.Url;
            m.NormalisedUrl = $"{_Info.Username}@{ArcGisServerUrlHelper.NormaliseUrl(_Info.Url, false, false)}"; // covers username/url combination
            m.HttpIsFeatureService = false;
            m.Id = this.GetMapId(this.HttpKey);
            return m;
        }

        /// <summary>
        /// Also sets IsForceReload on the info. That is how a new placeholder forces the next
        /// synchronisation pass to fetch this service.
        /// </summary>
        public Map GetInitialisingMap()
        {
            var map = new Map()
            {
                Error = MapErrorType.ServiceStillInitialising,
                ErrorMessage = GlobalisationHelper.LocaliseString("CONNECTOR_INITIALISE")
            };

            _Info.IsForceReload = true;
            return GetMapBasics(map);
        }

        public Map GetExceptionMap(Exception ex)
        {
            // The error handler supplies the error fields, and GetMapBasics adds this service's
            // identity, so the error map replaces the entry with the same id.
            return GetMapBasics(new ServiceErrorHandler().GetExceptionMap(ex));
        }

        public static Configuration GetConfiguration(IConfigurationProfileServiceSettings configurationProfile, int minimumVersionRequired, int minimumDateRequired, TimeSpan? timeoutOverwriteMs = null)
        {
            string baseUrl = GetBaseRestUrl(configurationProfile);

            // Example: base URL U, version 0, date 0 and no timeout give the key "U00".
            string key = $"{baseUrl}{minimumVersionRequired}{minimumDateRequired}{timeoutOverwriteMs}";
            Configuration confObj = null;
            // Without a base URL, a client for the loopback address is returned. It is not cached
            // and gets no timeout setting.
            if (String.IsNullOrEmpty(baseUrl))
            {
                return new Configuration(new ApiClient(configurationProfile, "http://127.0.0.1/", minimumVersionRequired, minimumDateRequired));
            }
            else if (!ServiceFactory.ApiClientConfiguration.TryGetValue(key, out confObj))
            {
                // The timeout comes from shared configuration unless an override is passed. The
                // client gets a back-reference to its configuration.
                confObj = new Configuration(new ApiClient(configurationProfile, baseUrl, minimumVersionRequired, minimumDateRequired));
                confObj.Timeout = (int)Ixvetia.Shared.Configuration.TimeOutWCFClientRestApi.TotalMilliseconds;
                if (timeoutOverwriteMs.HasValue)
                {
                    confObj.Timeout = (int)timeoutOverwriteMs.Value.TotalMilliseconds;
                }
                confObj.ApiClient.Configuration = confObj;
                // If another thread cached the same key first, TryAdd fails. This caller still
                // gets its own new instance.
                ServiceFactory.ApiClientConfiguration.TryAdd(key, confObj);
            }

            return confObj;
        }

        /// <summary>
        /// Returns null when no WORestUrl is set, otherwise the URL with a trailing slash. It
        /// returns an empty string when the helper yields null. GetConfiguration treats null and
        /// empty alike.
        /// </summary>
        public static string GetBaseRestUrl(IConfigurationProfileServiceSettings configurationProfile)
        {
            string result = null;
            if (!string.IsNullOrEmpty(configurationProfile?.WORestUrl))
            {
                result = UrlHelper.AddSlashToUrlIfNotExist(configurationProfile?.WORestUrl);
                if (result == null)
                {
                    return "";
                }
            }
            return result;
        }
    }
}
