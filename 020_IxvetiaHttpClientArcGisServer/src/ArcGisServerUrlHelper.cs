using System;
using System.Collections.Generic;
using System.Linq;

using Ixvetia.Shared.Enums;
using Ixvetia.Shared.Helper;

namespace Ixvetia.HttpClient.ArcGisServer
{
	public static class ArcGisServerUrlHelper
	{
		// UMDB service names: the UmdbType stands in front of the service, cut off by "|"
		// (see GetUmdbTypeFromUmdbService); ArcGIS services carry the user as "user@".
		public static readonly string ArcGisUrlPrefix = "rest|";
		public static readonly string ArcGisEmptyUsername = string.Empty;
		public static readonly string ArcGisUrlUsernameSuffix = "@";
		public static readonly string OgcUrlPrefixWms = "wms|";
		public static readonly string OgcUrlPrefixWmts = "wmts|";
		public static readonly string OsmUrlPrefixXyzTiles = "xyz|";
		public static readonly string WfsUrlPrefix = "wfs|";
		public static readonly string BingUrlPrefix = "bing|";

		/// <summary>
		/// Kommt aus der Http.doc_MapEditor.Http_ArcGisRest.GetWms.cs und ist für Konfigurierte Map interessant.
		/// UmdbTypes stehen vor dem UmdbServices und sind mit "|" abgetrennt
		/// </summary>
		/// <param name="selectedService"></param>
		/// <returns></returns>
		public static string GetUmdbTypeFromUmdbService(string selectedService)
		{
			return Ixvetia.Shared.Helper.StringHelper.CutAfterStarts(selectedService, "|", false, false);
		}

		/// <summary>
		/// Kommt aus der Http.doc_MapEditor.Http_ArcGisRest.GetWms.cs und ist für Konfigurierte Map interessant.
		/// selectService zum umdb mit |
		/// wms aber mit url
		/// </summary>
		/// <param name="mapName"></param>
		/// <param name="mapType"></param>
		/// <param name="url"></param>
		/// <param name="selectedService"></param>
		/// <returns></returns>
		public static bool IsConnectorServiceSameAsUmdbService(string mapName, MapType mapType, string url, string selectedService)
		{
			// bei Connectors - wird der UmdbService auf /MapName gebaut
			if (mapType == MapType.Connectors || mapType == MapType.WebConnectors)
			{
				string sService = "/" + mapName.ToLower();
				string umdbService = Ixvetia.Shared.Helper.StringHelper.CutLast(selectedService, "|", false);
				return selectedService.EndsWith(sService) || umdbService.EndsWith(sService);
			}
			return string.Equals(url, selectedService);
		}

		/// <summary>
		/// Normaliert die Url. ohne http:// wird angenommen dass http:// gemeint ist.
		/// Standardparameter werden entfernt, die übrigen Parameter sortiert, / ? & am Ende entfernt.
		/// (ohne / am Ende - ohne & am Ende ...)
		/// </summary>
		/// <param name="url"></param>
		/// <param name="isOgc"></param>
		/// <param name="isOgcWmts"></param>
		/// <returns>url</returns>
		public static string NormaliseUrl(string url, bool isOgc, bool isOgcWmts)
		{
			if (url == null)
			{
				return null;
			}
			// The whole URL is lower-cased, so the returned value never keeps the original casing
			// of path or query.
			url = url.ToLower();

			// protocoll auswählen bzw annehmen es ist http://
			bool protocollExist = false;
			foreach (String helperProtocoll in ArcGisServerConstants.PROTOCOLLS)
			{
				if (url.StartsWith(helperProtocoll))
				{
					protocollExist = true;
					break;
				}
			}
			// An empty string gets no protocol and passes through unchanged apart from the
			// trimming below.
			if (!protocollExist && String.IsNullOrEmpty(url) == false)
			{
				url = ArcGisServerConstants.PROTOCOLLS[0] + url;
			}

			// once there is a ? url_base_dir&parameters - sort parameters
			int startPos = url.IndexOf('?');
			// A '?' at position 0 means there is no base part, so such input is left unsorted.
			if (startPos > 0)
			{
				// The base keeps its '?', so the sorted parameters are appended directly after it.
				string url_base_dir = url.Substring(0, startPos + 1).ToLower();
				// The trailing '&' lets the last parameter be cut like the others; the leading '?'
				// is kept so a first parameter can still be found as "?NAME=".
				string urlparameters = url.Substring(startPos) + "&";

				// get params
				string[] PARAMS = null;
				if (isOgcWmts)
				{
					PARAMS = ArcGisServerConstants.PARAMS_WMTS;
				}
				else
				{
					PARAMS = ArcGisServerConstants.PARAMS_ALL;
				}

				// delete unwanted parameters
				foreach (string param in PARAMS)
				{
					// Only the first occurrence of each parameter is removed, so a parameter given
					// twice leaves one copy behind.
					if (urlparameters.ToUpper().Contains("&" + param + "=") ||
					    urlparameters.ToUpper().Contains("?" + param + "="))
					{
						int start = urlparameters.ToUpper().IndexOf("&" + param + "=");
						if (start < 0)
						{
							start = urlparameters.ToUpper().IndexOf("?" + param + "=");
						}
						++start;
						// Searching from start+1 skips the leading '&' or '?' of this parameter;
						// the result is shifted back to an index in urlparameters and points at
						// the next '&', which the appended '&' guarantees exists.
						int end = urlparameters.Substring((start + 1)).IndexOf("&") + start + 1;
						if (end < 0)
						{
							urlparameters = urlparameters.Substring(0, start);
						}
						else
						{
							string urltmp_begin = urlparameters.Substring(0, start);
							string urltmp_end = urlparameters.Substring(end);
							urlparameters = urltmp_begin + urltmp_end;
						}
						// delete too much &
						if (urlparameters.StartsWith("&"))
						{
							urlparameters = urlparameters.Substring(1);
						}
					}
				}

				if (urlparameters.StartsWith("?"))
				{
					urlparameters = urlparameters.Substring(1);
					if (urlparameters.StartsWith("&amp;"))
					{
						urlparameters = urlparameters.Substring(5);
					}
					if (urlparameters.StartsWith("&"))
					{
						urlparameters = urlparameters.Substring(1);
					}
				}

				urlparameters = ArcGisServerUrlHelper.Sort(urlparameters);
				url = url_base_dir + urlparameters;
			}

			// delete before auth check - ArcGIS Version 10.4 problem with /rest/services/SynOutputService/?request=GetCapabilities
			url = UrlHelper.RemoveLastCharsFromIfExist(url, "?");

			// & am Ende löschen
			url = UrlHelper.RemoveLastCharsFromIfExist(url, "&");

			// / am Ende löschen
			url = UrlHelper.RemoveLastCharsFromIfExist(url, "/");

			if (isOgc)
			{
				// @ macht probleme in der Url
				url = url.Replace("@", "%40");
			}

			// kurios bei einer umdb url bleibt ein ? am ende der url hängen
			return StringHelper.CutWhenAtEnd(url, "?");
		}


        /// <summary>
        /// Splits the url parameters at "&", sorts them in ascending order
        /// and joins them again, each followed by "&"
        /// </summary>
        /// <param name="parameters"></param>
        /// <returns></returns>

		public static string Sort(string parameters)
		{
            string[] strNonSortedArray = parameters.Split('&');
            var helpDict = new SortedList<string, string>();

			// jede Url Param in generic Liste setzen
            foreach (string strLine in strNonSortedArray)
			{
				if (string.IsNullOrEmpty(strLine) == false)
				{
                    // SortedList.Add throws on a duplicate key, so two identical parameters in one
                    // query raise an ArgumentException.
                    helpDict.Add(strLine, strLine);
				}
			}

			//loop through sorted list and build the string
			parameters = "";
			foreach (var kvp in helpDict)
			{
				parameters += kvp.Key + "&";
			}
			return parameters;
		}

		/// <summary>
		/// Liefert aus der übergebenen ArcGIS Url den Server ohne /rest/services.
		/// Mit Subfolder werden die letzten beiden Pfadstücke (wie /MapServer/1) entfernt.
		/// </summary>
		/// <param name="urlRest"></param>
		/// <param name="withSubfolder"></param>
		/// <returns></returns>
		public static string ExtractServer(string urlRest, bool withSubfolder = false)
		{
			string retUrl = urlRest;
			if (withSubfolder == false)
			{
				if (String.IsNullOrEmpty(urlRest))
				{
					return urlRest;
				}
				int pos = urlRest.ToLower().IndexOf("/" + Ixvetia.HttpClient.ArcGisServer.ArcGisServerConstants.REST_SERVICES);
				if (pos > 0)
				{
					retUrl = urlRest.Substring(0, pos);
				}
				return retUrl;
			}

			// Wegnehmen der letzen 2 Seriveltyp enthaltenden Pfadstücke wie /MapServer/1
			int iPos = urlRest.LastIndexOf("/");
			if (iPos == -1)
			{
				return ExtractServer(urlRest, false);
			}
			// before last
			iPos = urlRest.Substring(0, iPos).LastIndexOf("/");
			if (iPos == -1)
			{
				return ExtractServer(urlRest, false);
			}
			retUrl = urlRest.Substring(0, iPos);

			// wenn vor letzen noch /services/
			if (retUrl.EndsWith("/" + Ixvetia.HttpClient.ArcGisServer.ArcGisServerConstants.REST_SERVICES))
			{
				return ExtractServer(retUrl, false);
			}
			else
			{
				return retUrl;
			}
		}

		/// <summary>
		/// Diese Methode kann ausgeklammert werden wenn der Post_MapEditor getrennt wird
		/// </summary>
		/// <param name="server"></param>
		/// <returns></returns>
		public static string CutArcGisSubfolder(string server)
		{
			if (String.IsNullOrEmpty(server))
			{
				return server;
			}

			// vorbereinigung
			server = Ixvetia.Shared.Helper.StringHelper.CutWhenAtEnd(server, "/");
			// Extraktion den Server
			if (server.EndsWith(ArcGisServerConstants.REST_SERVICES))
			{
				// The trailing slash is put back only in this branch; other results end without
				// one.
				return server + "/";
			}

			// sonst abschneiden bis erstes "/" am ende ist.
			int pos = server.LastIndexOf('/');
			if (pos > 0)
			{
				server = server.Substring(0, pos);
			}

			return server;
		}

		/// <summary>
		/// Returns the last path segment in front of "/rest/services", such as the web adaptor
		/// name; returns null when the server part contains no '/' after position 0.
		/// </summary>
		public static string ExtractArcGisInstance(string urlRest)
		{
			string s = ExtractArcGisServer(urlRest, false);
			int pos = s.LastIndexOf('/');
			if (pos > 0)
			{
				return s.Substring(pos + 1);
			}
			else
			{
				return null;
			}
		}

		public static string ExtractArcGisServerNameUrl(string urlRest)
		{
			string s = ExtractArcGisServer(urlRest, false);
			int pos = s.LastIndexOf("/");
			if (pos > 0)
			{
				s = s.Substring(0, pos);
			}
			return s;
		}

		/// <summary>
		/// macht aus "http://server.example/arcgis/rest/services/Dienst/MapServer/sddsdsd/1"
		///       "server.example"
		/// </summary>
		/// <param name="urlRest"></param>
		/// <returns></returns>
		public static string ExtractArcGisServerName(string urlRest)
		{
			string s = ExtractArcGisServer(urlRest, false);
			int pos = s.IndexOf("://");
			if (pos > 0)
			{
				s = s.Substring(pos + 3);
			}
			// The port is stripped before the path, so "h:8080/arcgis" becomes "h".
			pos = s.IndexOf(":");
			if (pos > 0)
			{
				s = s.Substring(0, pos);
			}
			pos = s.IndexOf("/");
			if (pos > 0)
			{
				s = s.Substring(0, pos);
			}
			return s;
		}


		/// <summary>
		/// macht aus "http://server.example:8080/arcgis/rest/services/Dienst/MapServer/sddsdsd/1"
		///               "http://server.example:8080"
		/// </summary>
		/// <param name="urlRest"></param>
		/// <returns></returns>
		public static string ExtractArcGisProtocolHostPort(string urlRest)
		{
			string s = ExtractArcGisServer(urlRest, false);

			string tmp = s;
			// Only http and https are recognised; any other scheme yields an empty string rather
			// than null.
			if (!s.ToLower().Contains("http://") && !s.ToLower().Contains("https://"))
			{
				return "";
			}
			int pos = tmp.IndexOf("://");
			tmp = s.Substring(pos + 3);
			int pos2 = tmp.IndexOf("/");
			if (pos2 > 0)
			{
				return s.Substring(0, pos + 3 + pos2);
			}
			return s;
		}


		/// <summary>
		/// Liefert aus der übergebenen ArcGIS Url den Server ohne /rest/services.
		/// Mit Subfolder wird der Pfad hinter dem Server bis auf die ersten Pfadstücke angehängt.
		/// </summary>
		/// <param name="urlRest"></param>
		/// <param name="withSubfolder"></param>
		/// <returns></returns>
		public static string ExtractArcGisServer(string urlRest, bool withSubfolder)
		{
			urlRest = Ixvetia.Shared.Helper.StringHelper.CutWhenAtEnd(urlRest, "/");

			string host = urlRest;

			if (String.IsNullOrEmpty(urlRest))
			{
				return urlRest;
			}
			int pos = urlRest.ToLower().IndexOf("/" + Ixvetia.HttpClient.ArcGisServer.ArcGisServerConstants.REST_SERVICES);
			// A match at position 0 is ignored, so a relative "/rest/services/…" is returned whole
			// as the host.
			if (pos > 0)
			{
				host = urlRest.Substring(0, pos);
			}

			if (withSubfolder == false)
			{
				return host;
			}

			// Extraktion der types aus urlRest
			string serviceTypes = urlRest.Substring(host.Length); // z.B. "/MapServer/1
			// Keeps the first three slashes of the part after the host. Example:
			// "/rest/services/Dienst/MapServer/1" has six slashes, so three trailing segments are
			// removed, leaving "/rest/services/Dienst".
			int c = serviceTypes.Count(f => f == '/') - 3;
			for (int i = 0; i < c; i++)
			{
				pos = serviceTypes.ToLower().LastIndexOf("/");
				serviceTypes = serviceTypes.Substring(0, pos);
			}

			// wieder zusammensetzen pro und host + service
			return host + serviceTypes;
		}

		/// <summary>
		/// Liefert aus der übergebenen ArcGIS Url wie /rest/services/Ordner/Dienst/MapServer/1 
		/// den serviceUrl wie Ordner/Dienst (mit/ohne subfolder)
		/// </summary>
		/// <param name="urlRest"></param>
		/// <param name="strFollower"></param>
		/// <param name="removeServiceName"></param>
		/// <param name="needsRestServicesPart"></param>
		/// <returns></returns>
		public static string ExtractArcGisSubFolder(string urlRest, string strFollower = null,
			bool removeServiceName = false, bool needsRestServicesPart = false)
		{
			if (String.IsNullOrEmpty(strFollower))
			{
				// The default follower strips a pjson query such as
				// "Ordner/Dienst/FeatureServer?f=pjson".
				strFollower = "?f=pjson";
			}

			string host = urlRest;

			if (String.IsNullOrEmpty(urlRest))
			{
				return urlRest;
			}
			int pos = urlRest.ToLower().IndexOf("/" + Ixvetia.HttpClient.ArcGisServer.ArcGisServerConstants.REST_SERVICES);
			if (pos > 0)
			{
				// Skips the '/' in front of "rest/services" plus the constant itself, leaving for
				// example "/Ordner/Dienst/MapServer/1".
				host = urlRest.Substring(pos + Ixvetia.HttpClient.ArcGisServer.ArcGisServerConstants.REST_SERVICES.Length + 1);
			}
			else
			{
				// Without "/rest/services" the whole input is otherwise treated as the folder
				// path.
				if (needsRestServicesPart == true)
				{
					host = "";
				}
			}

			// nachfolgenden Teil rauslöschen > Ordner/Dienst/FeatureServer?f=pjson -> Ordner/Dienst/FeatureServer
			pos = host.ToLower().IndexOf(strFollower);
			if (pos > 0)
			{
				host = host.Substring(0, pos);
			}

			if (host == "/")
			{
				host = "";
			}

			// wenn ein Servicetyp in der url enthalten ist, wird er hinten abgeschnitten
			string script = ExtractArcGisServiceType(urlRest);
			if (script != null)
			{
				// The type and every segment after it are cut; with "/MapServer/1" both "/1" and
				// "/MapServer" are removed.
				for (int i = script.Count(c => c == '/'); i >= 0; i--)
				{
					host = host.Substring(0, host.LastIndexOf("/"));
				}
			}

			string rest = StringHelper.CutWhenAtEnd(StringHelper.CutWhenAtStart(host.Trim(), "/"), "/");

			if (removeServiceName)
			{
				// Drops the last segment, for example "Ordner/Dienst" becomes "Ordner".
				rest = string.Join("/", rest.Split('/').Reverse().Skip(1).Reverse());
			}

			return rest;
		}


		/// <summary>
		/// jede URL kann auf ein scriot beendet sein wie /MapServer   /FeatureServer    /ImageServer oder /GeometryServer  
		/// diese Methode gibt den Servicetyp zurück
		/// </summary>
		/// <param name="url"></param>
		/// <param name="makeToLower"></param>
		/// <returns></returns>
		public static string ExtractArcGisServiceType(string url, bool makeToLower = true)
		{
			if (String.IsNullOrEmpty(url))
			{
				return null;
			}
			int pos = url.ToLower().IndexOf("/" + ArcGisServerConstants.REST_SERVICES);
			if (pos <= 0)
			{
				return null;
			}

			// The +2 covers the leading '/' and the '/' after "services".
			if (url.Length < pos + ArcGisServerConstants.REST_SERVICES.Length + 2)
			{
				return null;
			}
			string rest = url.Substring(pos + ArcGisServerConstants.REST_SERVICES.Length + 2); // ohne rest/services/
			string restLower = rest.ToLower();

			// The types are checked in this fixed order, and the first one found in the path
			// decides the result.
			string tmp = StringHelper.CutBefore(restLower, "/" + ArcGisServerConstants.MAPSERVER.ToLower(), true, false);
			tmp = tmp != null ? StringHelper.CutBefore(tmp, "/", false, true) : null;
			if (tmp != null)
			{
				if (makeToLower == false)
				{
					// The match is taken from the original string by length, which keeps the
					// caller's casing; this relies on ToLower not changing the length.
					return rest.Substring(rest.Length - tmp.Length);
				}
				return tmp;
			}

			tmp = StringHelper.CutBefore(restLower, "/" + ArcGisServerConstants.FEATURESERVER.ToLower(), true, false);
			tmp = tmp != null ? StringHelper.CutBefore(tmp, "/", false, true) : null;
			if (tmp != null)
			{
				if (makeToLower == false)
				{
					return rest.Substring(rest.Length - tmp.Length);
				}
				return tmp;
			}

			tmp = StringHelper.CutBefore(restLower, "/" + ArcGisServerConstants.GPSERVER.ToLower(), true, false);
			tmp = tmp != null ? StringHelper.CutBefore(tmp, "/", false, true) : null;
			if (tmp != null)
			{
				if (makeToLower == false)
				{
					return rest.Substring(rest.Length - tmp.Length);
				}
				return tmp;
			}

			tmp = StringHelper.CutBefore(restLower, "/" + ArcGisServerConstants.GEOMETRYSERVER.ToLower(), true, false);
			tmp = tmp != null ? StringHelper.CutBefore(tmp, "/", false, true) : null;
			if (tmp != null)
			{
				if (makeToLower == false)
				{
					return rest.Substring(rest.Length - tmp.Length);
				}
				return tmp;
			}

			tmp = StringHelper.CutBefore(restLower, "/" + ArcGisServerConstants.NASERVER.ToLower(), true, false);
			tmp = tmp != null ? StringHelper.CutBefore(tmp, "/", false, true) : null;
			if (tmp != null)
			{
				if (makeToLower == false)
				{
					return rest.Substring(rest.Length - tmp.Length);
				}
				return tmp;
			}

			tmp = StringHelper.CutBefore(restLower, "/" + ArcGisServerConstants.GEOCODESERVER.ToLower(), true, false);
			tmp = tmp != null ? StringHelper.CutBefore(tmp, "/", false, true) : null;
			if (tmp != null)
			{
				if (makeToLower == false)
				{
					return rest.Substring(rest.Length - tmp.Length);
				}
				return tmp;
			}

			tmp = StringHelper.CutBefore(restLower, "/" + ArcGisServerConstants.IMAGESERVER.ToLower(), true, false);
			tmp = tmp != null ? StringHelper.CutBefore(tmp, "/", false, true) : null;
			if (tmp != null)
			{
				if (makeToLower == false)
				{
					return rest.Substring(rest.Length - tmp.Length);
				}
				return tmp;
			}

			return null;
		}


		/// <summary>
		/// ArcGIS URL auseinanderdröseln und übergeben dessen servicenamen.
		/// Beispiel: http://server.example/arcgis/rest/services/Dienst/MapServer liefert 
		/// "dienst"
		/// </summary>
		/// <param name="service"></param>
		/// <param name="toLower"></param>
		/// <returns></returns>
		public static string ExtractArcGisServiceName(string service, bool toLower = true)
		{
			if (String.IsNullOrEmpty(service))
			{
				return service;
			}

			service = Ixvetia.Shared.Helper.StringHelper.CutWhenAtEnd(service, "/");
			string[] strArray;

			// Verarbeitung der urls mit bsp urlRest = 
			// "http://server.example/arcgis/rest/services/Ordner/Dienst/MapServer";
			strArray = strArray = Ixvetia.Shared.Helper.StringHelper.CutWhenAtEnd(ExtractArcGisSubFolder(service), "/")
				.Split('/');

			string type = ExtractArcGisServiceType(service);

			if (strArray != null && strArray.Length > 0)
			{
				if (toLower == false)
				{
					return strArray[strArray.Length - 1];
				}
				return strArray[strArray.Length - 1].ToLower();
			}

			return null;
		}


		/// <summary>
		/// macht eine rudimentäre Syntaxprüfung auf eine ArcGis Serivce Url
		/// </summary>
		/// <param name="url"></param>
		/// <returns></returns>
		public static bool CheckArcGisUrlSyntax(string url)
		{
			// tolower schneidet /
			url = Ixvetia.Shared.Helper.UrlHelper.RemoveLastCharsFromIfExist(url.ToLower(), "/");

			// URLs that end in a service type are rejected, so only server or folder URLs pass
			// this check.
			if ((!url.StartsWith("http://") && !url.StartsWith("https://")) || url.Contains("///") ||
			      url.EndsWith(ArcGisServerConstants.MAPSERVER.ToLower()) || url.EndsWith(ArcGisServerConstants.FEATURESERVER.ToLower()) ||
			      url.EndsWith(ArcGisServerConstants.IMAGESERVER.ToLower()) || url.EndsWith(ArcGisServerConstants.GEOMETRYSERVER.ToLower()))
			{
				return false;
			}

			// /services ohne rest/services darf nur direkt hinter dem Protokoll stehen
			if (url.Contains("/services") && url.Contains("/" + ArcGisServerConstants.REST_SERVICES) == false)
			{
				// A bare "/services" is accepted only when it comes right after the "//" of the
				// protocol, and only if it appears once.
				int pos = url.IndexOf("//services");
				if (pos < 0)
				{
					return false;
				}
				if (url.Substring(pos + 3).Contains("/services"))
				{
					return false;
				}
			}

			// service darf nicht zu nah am admin anfangen ...
			if (url.Contains("/admin/services"))
			{
				return false;
			}


			return true;
		}
	}
}
