/*
 * Reads and edits the WFS-related parts of a project configuration XML, such as namespace entries,
 * WFS service entries and feature-type mappings, which it finds with XPath built from schema
 * constants. GetFeatureTypesFromCapabilities goes to the network: it fetches a capabilities
 * document and collects the feature type names in it. AddXmlNamespace and GetNamespaceIdByUrl are
 * used together: the second first ensures that the namespace entry exists and then reads back its
 * id. URL normalisation is delegated to BralemexSchemaGisServicesService.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml;
using log4net;
using Ixvetia.Shared.XmlAdapter;
using XmlDocument = System.Xml.XmlDocument;
using XmlElement = System.Xml.XmlElement;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    public class BralemexSchemaWfsService
    {
        /// <summary>
        /// The three Is checks compare the element name exactly and case-sensitively; a null
        /// element has a null name and gives false.
        /// </summary>
        public bool IsWfsServiceElement(IXmlElement element)
        {
            return String.Equals(element?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_WFS_SERVICE);
        }

        public bool IsWfsServiceListElement(IXmlElement element)
        {
            return String.Equals(element?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_WFS_SERVICE_LIST);
        }

        public bool IsWfsFeatureTypeElement(IXmlElement element)
        {
            return String.Equals(element?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPE);
        }

        #region Namespaces

        /// <summary>
        /// Finds the namespace element whose id attribute equals id, with the id inserted in single
        /// quotes, and returns its URI attribute. It returns null when the document is null or
        /// nothing matches.
        /// </summary>
        public string GetWfsNamespaceUrlById(IXmlDocument document, string id)
        {
            IXmlElement wfsNsElement = document?.EvaluateXPathSingleElement("/" + 
                                                                            BralemexSchemaConstants.ELEMENT_SEARCH_NAMESPACES + 
                                                                            "/" + BralemexSchemaConstants.ELEMENT_SEARCH_NAMESPACE + 
                                                                            "[@" + BralemexSchemaConstants.ATTRIBUTE_ID_NAMESPACE + 
                                                                            " = '" + id + "']");
            return wfsNsElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_URI);
        }

        /// <summary>
        /// Uses the same lookup as GetWfsNamespaceUrlById, but returns a prefix: the explicit
        /// prefix attribute if it is non-blank, otherwise one taken from the URI.
        /// </summary>
        public string GetWfsNamespacePrefixById(IXmlDocument document, string id)
        {
            IXmlElement wfsNsElement = document?.EvaluateXPathSingleElement("/" + 
                                                                            BralemexSchemaConstants.ELEMENT_SEARCH_NAMESPACES + 
                                                                            "/" + BralemexSchemaConstants.ELEMENT_SEARCH_NAMESPACE + 
                                                                            "[@" + BralemexSchemaConstants.ATTRIBUTE_ID_NAMESPACE + 
                                                                            " = '" + id + "']");
            
            string prefix = wfsNsElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PREFIX);
            string namespaceUrl = wfsNsElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_URI);

            // If the prefix is not included in the namespace element, wederive it from the namespace Url itself
            if (!string.IsNullOrWhiteSpace(prefix))
            {
                return prefix;
            }
            else if (namespaceUrl != null)
            {
                // Path.GetFileName keeps the text after the last slash, so a URI ending in
                // ".../ns/roads" gives "roads". A URI ending in "/" gives an empty string.
                return Path.GetFileName(namespaceUrl);
            }
            
            return null;
        }

        #endregion Namespaces

        #region Mapservices

        /// <summary>
        /// Always returns a three-item list in the fixed order server, user, password, and callers
        /// read it by position. The items are null when the document is null or no service has this
        /// id.
        /// </summary>
        public List<string> GetWfsMapServiceUrlById(IXmlDocument document, string id)
        {
            IXmlElement wfsElement = document?.EvaluateXPathSingleElement("/" + 
                                                                                  BralemexSchemaConstants.ELEMENT_SEARCH_WFS_SERVICE_LIST + 
                                                                                  "/" + BralemexSchemaConstants.ELEMENT_SEARCH_WFS_SERVICE + 
                                                                                  "[@" + BralemexSchemaConstants.ATTRIBUTE_ID_MAPSERVICE + 
                                                                                  " = '" + id + "']");

            string server = wfsElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER);
            string user = wfsElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME);
            string pwd = wfsElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD);

            return new List<string>() { server, user, pwd };
        }

        #endregion Mapservices

        /// <summary>
        /// Searches the whole document (//) for feature-type elements whose map service reference
        /// equals serviceId. A null configuration gives an empty list rather than null.
        /// </summary>
        public List<IXmlElement> GetXmlFeatureTypeMappingsByServiceID(IXmlDocument projectConfiguration, string serviceId)
        {
            if (projectConfiguration == null)
            {
                return new List<IXmlElement>();
            }

            string xpathFeatureTypeMapping = $"//{BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPE}[@{BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE} = '{serviceId}']";
            return projectConfiguration.EvaluateXPath(xpathFeatureTypeMapping);
        }

        /// <summary>
        /// Returns the first feature-type element anywhere in the document whose table id equals
        /// tableId, or null if there is none.
        /// </summary>
        public IXmlElement GetXmlFeatureTypeMappingByTableID(IXmlDocument projectConfiguration, string tableId)
        {
            if (projectConfiguration == null)
            {
                return null;
            }

            string xpathFeatureTypeMapping = $"//{BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPE}[@{BralemexSchemaConstants.ATTRIBUTE_ID_TABLE} = '{tableId}']";
            List<IXmlElement> nodesFeatureTypeMapping = projectConfiguration.EvaluateXPath(xpathFeatureTypeMapping);
            if (nodesFeatureTypeMapping == null)
            {
                return null;
            }

            return nodesFeatureTypeMapping.FirstOrDefault();
        }

        /// <summary>
        /// Gets all feature type names from the capabilities response
        /// </summary>
        public List<string> GetFeatureTypesFromCapabilities(string wfsMapServiceUrl, string wfsMapServiceUser,
                                                            string wfsMapServicePwd)
        {
            // Sends a GET request to the URL as given. Names are collected only from Name children
            // of featureTypeList elements under the first IDL_ANNOTATE child of the root; any
            // other layout gives an empty list. Network and parse errors are not caught here and
            // reach the caller.
            List<string> wfsNameList = new List<string>();

            HttpWebRequest request = (HttpWebRequest) WebRequest.Create(wfsMapServiceUrl);
            request.Method = "GET";

            // Credentials are attached only when both user and password are non-empty; otherwise
            // the request goes without credentials.
            if (!string.IsNullOrEmpty(wfsMapServiceUser) && !string.IsNullOrEmpty(wfsMapServicePwd))
            {
                request.Credentials = new NetworkCredential(wfsMapServiceUser, wfsMapServicePwd);
            }

            // GetResponse throws a WebException for error status codes and connection failures.
            HttpWebResponse response = (HttpWebResponse) request.GetResponse();

            // The body is decoded as UTF-8 whatever charset the response declares.
            StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
            string responseXml = reader.ReadToEnd();

            reader.Close();
            response.Close();

            XmlDocument xmlDoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external resources such as DTDs that the
            // response refers to.
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(responseXml);

            // Read root children
            XmlElement xmlElField = null;
            // Only element children of the root are examined; other nodes, such as text or a
            // comment, are skipped.
            foreach (XmlElement childNode in xmlDoc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                // Matches the qualified name, so a prefixed element such as "x:IDL_ANNOTATE" does
                // not match.
                if (childNode.Name == "IDL_ANNOTATE")
                {
                    xmlElField = childNode;
                    break;
                }
            }

            if (xmlElField != null)
            {
                // Read IDL_ANNOTATE children
                foreach (XmlElement childNode in xmlElField.ChildNodes.OfType<XmlElement>())
                {
                    // Reads every featureTypeList under the chosen element, not just the first.
                    if (childNode.Name == "featureTypeList")
                    {
                        // Read featureTypeList children
                        foreach (XmlElement childOfFeature in childNode.ChildNodes.OfType<XmlElement>())
                        {
                            if (childOfFeature.Name == "Name")
                            {
                                // InnerText joins the text of all descendants of the Name element.
                                wfsNameList.Add(childOfFeature.InnerText);
                            }
                        }
                    }
                }
            }

            return wfsNameList;
        }

        /// <summary>
        /// Adds a namespace to the Project Configuration. If there is already a namespace
        /// with this Url, no new namespace is added.
        /// </summary>
        /// <param name="configuration">The project configuration.</param>
        public IXmlElement AddXmlNamespace(IProjectConfiguration configuration, string namespaceUrl)
        {
            // If there is already a namespace with this Url, we don't need to add it again.
            bool? namespaceAlreadyExists = configuration?.XmlModel?.XMLDocument?.DocumentElement?
                                                        .EvaluateXPath("/" + BralemexSchemaConstants
                                                                                   .ELEMENT_SYNXML_COMMON_WFS_SERVICES_NAMESPACES_NAMESPACE)
                                                        .Any(element => string.Equals(element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_URI), namespaceUrl));
            // Only a confirmed match returns early. A null result, for example when the
            // configuration has no document, goes on to the add step.
            if (namespaceAlreadyExists == true)
            {
                // A null return means that the namespace already exists or that the add step
                // produced no element.
                return null;
            }

            // If we get till here, we haven't found any namespace with this Url and have to add a new one
            IXmlElement xmlNamespace =
                configuration.BralemexSchema.AddElementToParentWithSubElementsAndResources(configuration.XmlModel,
                                                                                           BralemexSchemaConstants
                                                                                                   .ELEMENT_SEARCH_NAMESPACE,
                                                                                           "/" + BralemexSchemaConstants
                                                                                                   .ELEMENT_SYNXML_COMMON_WFS_SERVICES_NAMESPACES,
                                                                                           true,
                                                                                           ProjectconfigurationType
                                                                                                   .WOProject,
                                                                                           false);

            // The URI is set only on the newly created element, and this is what later lookups by
            // URL match against.
            xmlNamespace?.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_URI, namespaceUrl);

            return xmlNamespace;
        }

        /// <summary>
        /// Normalises the given Url from a web service wrt datasource in Project.Interface and Project.Actor if necessary
        /// </summary>
        /// <param name="withUserName">If <code>true</code> user name (NTLM) is appended to the URL, if <code>false</code> user name and password are appended (<code>UsernamePassword</code>)</param>
        public string GetNormalisedUrl(Ixvetia.XmlModel.Model.SchemaElementNode schemaElement, IXmlElement element, bool withUserName)
        {
            // Creates a new GIS services instance on every call and returns its result unchanged.
            return new BralemexSchemaGisServicesService().GetNormalisedUrl(schemaElement, element, withUserName);
        }

        public List<string> GetWfsTableIdId(IXmlDocument xmlDocument, string normalisedUrl, string layerName, bool checkUrlInsteadId)
        {
            // Any null argument gives an empty list. Apart from this check, layerName has no
            // effect on the result.
            if ((xmlDocument == null) || (normalisedUrl == null) || (layerName == null))
            {
                return new List<string>();
            }

            // Finds the first WFS service whose normalised server attribute equals normalisedUrl
            // with the literal "/iddsmapserv.dll" segment removed.
            IXmlElement wfsElement = xmlDocument.EvaluateXPath("/" + BralemexSchemaConstants.ELEMENT_SEARCH_WFS_SERVICE)
                                                .Where(element => string.Equals(element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED), normalisedUrl.Replace("/iddsmapserv.dll", ""))).FirstOrDefault();

            string xpathFeatureTypes = "/" + BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPES + "/" + BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPE;

            List<string> wfsIds = new List<string>();

            List<IXmlElement> features =
                xmlDocument.EvaluateXPath(xpathFeatureTypes);

            foreach (IXmlElement element in features)
            {
                // Feature types are not filtered by service. The matched service only decides,
                // when checkUrlInsteadId is true, whether elements without a table id are also
                // added, and for those the list gets whatever GetAttribute returns for an absent
                // attribute.
                if (element.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_TABLE) ||
                    (checkUrlInsteadId && wfsElement != null))
                {
                    wfsIds.Add(element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_TABLE));
                }
            }

            return wfsIds;
        }

        /// <summary>
        /// Walks up through the parents recursively until it reaches a feature-type element and
        /// returns that element's technical name. It returns null at the root when no ancestor
        /// qualifies, and the argument must not be null.
        /// </summary>
        public string GetLayerIdFromThisOrParent(IXmlElement xmlElement)
        {
            if (IsWfsFeatureTypeElement(xmlElement))
            {
                return xmlElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME);
            }
            
            if (xmlElement.Parent != null)
            {
                return GetLayerIdFromThisOrParent(xmlElement.Parent);
            }

            return null;
        }

        /// <summary>
        /// AddXmlNamespace must run first so that a new URL has an element for the lookup below to
        /// find. The id is then read from the first namespace element whose URI equals
        /// namespaceUrl.
        /// </summary>
        internal string GetNamespaceIdByUrl(IProjectConfiguration configuration, string namespaceUrl)
        {
            AddXmlNamespace(configuration, namespaceUrl);
            IXmlElement namespaceElement =
                configuration?.XmlModel?.XMLDocument?
                              .EvaluateXPath("/" + BralemexSchemaConstants
                                                     .ELEMENT_SYNXML_COMMON_WFS_SERVICES_NAMESPACES_NAMESPACE)
                              .FirstOrDefault(element => string.Equals(element.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_URI), namespaceUrl));
            return namespaceElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_NAMESPACE);
        }
    }
}
