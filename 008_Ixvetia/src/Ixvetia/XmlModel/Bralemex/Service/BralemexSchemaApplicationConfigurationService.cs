namespace Ixvetia.XmlModel.Bralemex.Service
{
    using FastProjectLoader;
    using log4net;
    using Ixvetia.Shared;
    using Ixvetia.Shared.Exceptions;
    using Ixvetia.Shared.Helper;
    using Ixvetia.Shared.LoggerAdapter;
    using Ixvetia.Shared.Version;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.XmlModel.Bralemex.Model;
    using Ixvetia.XmlModel.XmlModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Handles reading and writing of bralemex schema webgis project config publisher/publishers
    /// </summary>
    public class BralemexSchemaApplicationConfigurationService
    {
        /// <summary>
        /// Log4net
        /// </summary>
        private static readonly ILog Logger = new DefaultLoggerAdapter(typeof(BralemexSchemaApplicationConfigurationService));

        /// <summary>
        /// Caches the results of already called urls, <see cref="IsServerOfUrlFederated(IProjectConfiguration, string)"/>
        /// Made public for tests
        /// </summary>
        public static readonly Dictionary<string, List<PublisherUser>> _IsServerOfUrlFederatedCache = new Dictionary<string, List<PublisherUser>>();

        /// <summary>
        /// <see cref="_IsServerOfUrlFederatedCache"/> updated ms timestamp
        /// </summary>
        private static long _isServerOfUrlFederatedCacheLastUpdate = 0;

        /// <summary>
        /// Allow <see cref="_IsServerOfUrlFederatedCache"/> entries for this timeperiod in ms
        /// </summary>
        private static readonly double _isServerOfUrlFederatedCacheInvalidateTime = TimeSpan.FromSeconds(120).TotalMilliseconds;

        /// <summary>
        /// Returns the Publishers of the WOApplicationConfiguration.xml by file path.
        /// </summary>
        /// <param name="wOApplicationConfigurationPath">WOApplicationConfiguration.xml path</param>
        /// <param name="errorCallback">Callback to ev return error, i.e.: migration errors</param>
        /// <param name="allowArcGISOnline">bool: Default, loading of urls doesnt matter. If this is false, publishers with an ArcGIS online url are left out</param>
        /// <returns></returns>
        public List<PublisherUser> GetPublishers(string wOApplicationConfigurationPath, Action<string, Exception> errorCallback, bool allowArcGISOnline = true)
        {
            IXmlDocument document = new ApplicationConfigurationLoader().LoadApplicationConfiguration(wOApplicationConfigurationPath, errorCallback);
            return this.GetPublishers(document, allowArcGISOnline);
        }

        /// <summary>
        /// Clears <see cref="_IsServerOfUrlFederatedCache"/>
        /// Made public for tests
        /// </summary>
        public void ClearIsServerOfUrlFederatedCache()
        {
            lock (BralemexSchemaApplicationConfigurationService._IsServerOfUrlFederatedCache)
            {
                BralemexSchemaApplicationConfigurationService._IsServerOfUrlFederatedCache.Clear();
            }
        }

        /// <summary>
        /// Returns the credentials of the federated publisher user useing the url to match the server
        /// 
        /// /// Tuple:
        /// - If server is not federated or configuration is empty return user, pwd
        /// 
        /// matching publisher is federated
        ///  - return matching publisher user, pwd encrypted for the user environment
        /// 
        /// no federated matching publisher
        ///  - return user, pwd
        /// </summary>
        /// <param name="isArcGisRestService">Should dis be served with public esri token</param>
        /// <param name="url">Where are the resources</param>
        /// <param name="username">username fallback</param>
        /// <param name="password">password fallback</param>
        /// <returns>Credentials Tuple</returns>
        public Tuple<string, string> GetUserEnvironmentCredentialsFromFederatedPublisherUserOrUserWhenEmpty(IProjectConfiguration applicationConfiguration, bool isArcGisRestService, string url, string username, string password)
        {
            if (!isArcGisRestService || string.IsNullOrEmpty(url) || applicationConfiguration == null) {
                return new Tuple<string, string>(username, password);
            }

            // The cache is shared by all instances and both lookup methods, so every read, expiry
            // check and write happens under this one lock.
            lock (BralemexSchemaApplicationConfigurationService._IsServerOfUrlFederatedCache)
            {
                // Check timestamp of last update, clear list and update
                if (BralemexSchemaApplicationConfigurationService._isServerOfUrlFederatedCacheLastUpdate <
                    TimeHelper.ToUnixTimestampMs(DateTime.UtcNow) - BralemexSchemaApplicationConfigurationService._isServerOfUrlFederatedCacheInvalidateTime)
                {
                    // Re-entering the lock here is allowed because C# monitors are reentrant on
                    // the same thread.
                    this.ClearIsServerOfUrlFederatedCache();
                    BralemexSchemaApplicationConfigurationService._isServerOfUrlFederatedCacheLastUpdate = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
                }

                // Retrieve publishers if not present
                List<PublisherUser> publishers = BralemexSchemaApplicationConfigurationService._IsServerOfUrlFederatedCache.ContainsKey(applicationConfiguration.AbsolutePath)
                              ? BralemexSchemaApplicationConfigurationService._IsServerOfUrlFederatedCache[applicationConfiguration.AbsolutePath]
                              : this.GetPublishers(applicationConfiguration.XmlModel.XMLDocument, true);

                // Renew cache
                BralemexSchemaApplicationConfigurationService._IsServerOfUrlFederatedCache[applicationConfiguration.AbsolutePath] = publishers;

                // Matching is a case-insensitive prefix test against the server root, which has
                // had its trailing slash cut when read, so a service URL below that root matches.
                url = url.ToLower();
                if (publishers.Any(d => d.IsFederatedServer && d.ServerUrl.ToLower() != null && IsUrlBelowServerRoot(url, d.ServerUrl.ToLower()))) {
                    // The first federated publisher whose root prefixes the URL wins when several
                    // roots overlap.
                    PublisherUser federatedServer = publishers.FirstOrDefault(d => d.IsFederatedServer && d.ServerUrl.ToLower() != null && IsUrlBelowServerRoot(url, d.ServerUrl.ToLower()));

                    // The stored password was decrypted for the application environment and is
                    // re-encrypted here for the user environment before it is returned.
                    return new Tuple<string, string>(federatedServer.Username, new CFacade().EP(federatedServer.PasswordDecrypted, Ixvetia.Shared.CLib.Environment.WO_USER, false));
                }
            }

            // Also reached when no federated publisher matches, so callers get back the fallback
            // credentials they passed in.
            return new Tuple<string, string>(username, password);
        }

        /// <summary>
        /// True when the url equals the server root or continues it at a path, query or fragment boundary
        /// </summary>
        private static bool IsUrlBelowServerRoot(string url, string root)
        {
            return url.StartsWith(root)
                && (url.Length == root.Length || url[root.Length] == '/' || url[root.Length] == '?' || url[root.Length] == '#');
        }

        /// <summary>
        /// Checks if a asked / called url as <see cref="url"/> is certified by a <see cref="PublisherUser"/> federated servers.
        /// Federated server publishers ignoring the url path at service call time.
        /// => The config contains the server root url
        /// => The actual called resource is a service url below that root
        /// 
        /// - Configuration empty = returns false
        /// </summary>
        /// <param name="applicationConfiguration">The Config</param>
        /// <param name="url">the asked url</param>
        /// <returns>true if it is found in a federated publisher else false</returns>
        public bool IsServerOfUrlFederated(IProjectConfiguration applicationConfiguration, string url)
        {
            // An empty string is not rejected here; it matches no publisher root of non-zero
            // length.
            if (applicationConfiguration == null || url == null) {
                return false;
            }

            // Same lock, expiry and fill sequence as the credentials lookup, so both methods see
            // one consistent cache.
            lock (BralemexSchemaApplicationConfigurationService._IsServerOfUrlFederatedCache) {
                // Check timestamp of last update, clear list and update
                if (BralemexSchemaApplicationConfigurationService._isServerOfUrlFederatedCacheLastUpdate < TimeHelper.ToUnixTimestampMs(DateTime.UtcNow) - BralemexSchemaApplicationConfigurationService._isServerOfUrlFederatedCacheInvalidateTime) {
                    this.ClearIsServerOfUrlFederatedCache();
                    BralemexSchemaApplicationConfigurationService._isServerOfUrlFederatedCacheLastUpdate = TimeHelper.ToUnixTimestampMs(DateTime.UtcNow);
                }

                // Retrieve publishers if not present
                List<PublisherUser> publishers = BralemexSchemaApplicationConfigurationService._IsServerOfUrlFederatedCache.ContainsKey(applicationConfiguration.AbsolutePath)
                              ? BralemexSchemaApplicationConfigurationService._IsServerOfUrlFederatedCache[applicationConfiguration.AbsolutePath]
                              : this.GetPublishers(applicationConfiguration.XmlModel.XMLDocument, true);

                // Renew cache
                BralemexSchemaApplicationConfigurationService._IsServerOfUrlFederatedCache[applicationConfiguration.AbsolutePath] = publishers;

                url = url.ToLower();
                return publishers.Any(d => d.IsFederatedServer && d.ServerUrl.ToLower() != null && IsUrlBelowServerRoot(url, d.ServerUrl.ToLower()));
            }
        }

        /// <summary>
        /// Returns the Publishers of the given document 
        /// </summary>
        /// <param name="document">The xml document to read publishers from</param>
        /// <param name="allowArcGISOnline">Publishers with an arcgis online url are left out when this is false</param>
        /// <returns></returns>
        public List<PublisherUser> GetPublishers(IXmlDocument document, bool allowArcGISOnline = true)
        {
            List<PublisherUser> publishers = new List<PublisherUser>();
            if (document != null) {
                // Every publisher element under any parent is collected, not just those under one
                // publishers element.
                foreach (IXmlElement element in document.DocumentElement
                    .EvaluateXPath(XmlConstants.XPATH_CHILDREN_OF_ANY +
                        BralemexSchemaConstants.ELEMENT_PUBLISHERS_PUBLISHER)) {
                    // Elements missing the server or username attribute are skipped silently.
                    if (element.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER)
                        && element.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME)) {

                        PublisherUser publisher = new PublisherUser();
                        // The trailing slash is cut so the prefix test in the federated lookups
                        // works whether or not the configuration wrote one.
                        publisher.ServerUrl = StringHelper.CutWhenAtEnd(element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER, false), XmlConstants.XML_SLASH);
                        publisher.Username = element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME, false);
                        publisher.Password = element.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD) ? element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD, false) : null;

                        // We catch exception here and set empty string
                        try {
                            // A missing or empty stored password gives a null decrypted password,
                            // not an empty one.
                            publisher.PasswordDecrypted = string.IsNullOrEmpty(publisher.Password) ? null : new CFacade().DP(publisher.Password, Ixvetia.Shared.CLib.Environment.WO_ADMIN, false, string.Empty);
                        }
                        catch (Exception) {
                            BralemexSchemaApplicationConfigurationService.Logger.Error("BralemexSchemaApplicationConfigurationService.GetPublishers: Could not decrypt password for publisher " + publisher?.Username + " / url: " + publisher?.ServerUrl);
                            // On a decryption failure both passwords become empty strings, so the
                            // publisher is still listed and its username is still returned by the
                            // credentials lookup.
                            publisher.Password = string.Empty;
                            publisher.PasswordDecrypted = string.Empty;
                        }
                        
                        // Only the exact true constant marks a server as federated; a missing
                        // attribute or any other value means not federated.
                        publisher.IsFederatedServer = element.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_FEDERATED) && string.Equals(element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_FEDERATED, false), XmlConstants.XML_TRUE);

                        publisher.Element = element;
                        // Filtering happens after the element is fully read, so a skipped ArcGIS
                        // Online publisher is dropped but its decryption has still run.
                        if (allowArcGISOnline || !this.IsUrlArcGisOnline(publisher.ServerUrl)) {
                            publishers.Add(publisher);
                        }
                    }
                }
            }
            else {
                // A null document throws instead of returning an empty list, so the federated
                // lookups need a configuration with a loaded document.
                throw new XmlSchemaException(Ixvetia.Globalisation.Helper.GlobalisationHelper.LocaliseString("global.exception.DocumentNull"));
            }
            return publishers;
        }

        /// <summary>
        /// Is the url an Arcgis Online url?
        /// </summary>
        /// <param name="url">url to check</param>
        /// <returns>true or false wether url an Arcgis Online url</returns>
#pragma warning disable MA0051 // Method is too long
        public bool IsUrlArcGisOnline(string url)
#pragma warning restore MA0051 // Method is too long
        {
            // Each known online host suffix is accepted with or without a trailing slash; the test
            // is case-sensitive.
            return url.EndsWith(ArcGisConstants.ArcGisOnlineAGOL) || url.EndsWith(ArcGisConstants.ArcGisOnlineAGOL + XmlConstants.XML_SLASH)
                        || url.EndsWith(ArcGisConstants.ArcGisOnlineEsriCom) || url.EndsWith(ArcGisConstants.ArcGisOnlineEsriCom + XmlConstants.XML_SLASH)
                        || url.EndsWith(ArcGisConstants.ArcGisOnlineArcGisCom) || url.EndsWith(ArcGisConstants.ArcGisOnlineArcGisCom + XmlConstants.XML_SLASH)
                        || url.EndsWith(ArcGisConstants.ArcGisOnlineArcGisCom) || url.EndsWith(ArcGisConstants.ArcGisOnlineArcGisCom + XmlConstants.XML_SLASH);
        }

        /// <summary>
        /// Returns the Publishers of the current project getting projectConfigApplicationConfiguration from projectConfiguration 
        /// </summary>
        /// <param name="projectConfigApplicationConfiguration">The (current) ApplicationConfiguration</param>
        /// <param name="allowArcGISOnline">Publishers with an arcgis online url are left out when this is false</param>
        /// <returns></returns>
        public List<PublisherUser> GetPublishers(IProjectConfiguration projectConfigApplicationConfiguration, bool allowArcGISOnline)
        {
            // A null configuration or model reaches the document overload as null and throws
            // there.
            return this.GetPublishers(projectConfigApplicationConfiguration?.XmlModel?.XMLDocument, allowArcGISOnline);
        }

        /// <summary>
        /// Adds a new publisher into the given document
        /// </summary>
        /// <param name="projectConfiguration"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public IXmlElement AddPublisherUser(IProjectConfiguration projectConfiguration, PublisherUser user)
        {
            // Cleared first so the federated lookups re-read publishers and see the new entry.
            this.ClearIsServerOfUrlFederatedCache();

            IXmlElement publishersElement = this.GetPublishersElement(projectConfiguration?.XmlModel);

            IXmlElement publisherElement = projectConfiguration?.XmlModel.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_PUBLISHER,
                publishersElement, false, (d, e) =>
                {
                    return XmlConstants.XML_EMPTY;
                }, false);
            publisherElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER, user.ServerUrl, false);
            string username = string.IsNullOrEmpty(user.Username) ? XmlConstants.XML_EMPTY : user.Username;
            // The federated attribute is only written for schema major version 106 or higher;
            // older configurations never get it.
            if (VersionUtil.GetXsdVersionNumberMajor(projectConfiguration.XsdVersionNumber, true) >= 106) {
                publisherElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_FEDERATED, user.IsFederatedServer ? XmlConstants.XML_TRUE : XmlConstants.XML_FALSE, false);
            }
            publisherElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME, username, false);
            // When there is no username the password is written empty, so no password is stored
            // without a user.
            publisherElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD, string.IsNullOrEmpty(username) ? XmlConstants.XML_EMPTY : user.Password, false);
            return publisherElement;
        }

        /// <summary>
        /// Gets the publishers element if it exists. If not then it will create it
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        public IXmlElement GetPublishersElement(IXmlModel model)
        {
            // Searched anywhere in the document; the first match is used.
            IXmlElement publishersElement = model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(string.Format(XmlConstants.XPATH_ALL_OF, BralemexSchemaConstants.ELEMENT_SEARCH_PUBLISHERS));
            if (publishersElement == null) {
                IXmlElement webGisElement = model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(string.Format(XmlConstants.XPATH_ALL_OF, BralemexSchemaConstants.ELEMENT_SEARCH_WEBGIS));
                if (webGisElement == null) {
                    throw new XmlSchemaException("Bralemex.Schema - AddPublisherUser: Couldnt find Element searchWebGis");
                }
                // When missing, the publishers element is created under the web GIS element with a
                // newly generated id.
                publishersElement = model.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_PUBLISHERS, webGisElement, true, BralemexSchema.GetNewGeneratedId, true);
            }

            return publishersElement;
        }
    }
}
