/*
 * Static helpers for the XML model. They build stub documents and elements, optionally filled with
 * a fixed skeleton of child elements. They run XPath queries that turn any failure into an
 * XmlSchemaException. They also convert node arrays and node lists into collections, keeping only
 * elements where asked.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System;
using System.Xml;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Shared.Helper;
using XmlElement = System.Xml.XmlElement;

namespace Ixvetia.XmlModel.Helper
{
    public class NodeHelper
    {
        public static IXmlElement GetXmlElementStub(string name, bool isPlain = false)
        {
            // Builds a stub document from the name "xmlns", so the adapter receives "_xmlns_.xml",
            // and passes isPlain through. When isPlain is false, the new element is added with
            // index 0 under a document element that already holds the skeleton.
            var baseDoc = GetXmlDocumentStub("xmlns", isPlain);
            return baseDoc.DocumentElement.AddChildElement(name, 0);
        }

        public static IXmlDocument GetXmlDocumentStub(string name, bool isPlain = false)
        {
            var doc = new Ixvetia.Shared.XmlAdapter.XmlDocument("_" + name + "_.xml");
            // Unless isPlain is set, this builds a fixed skeleton: four children under the
            // document element, plus nested children under the topic, basic-info and
            // menu-structure elements. Each AddChildElement call gets a running index within its
            // parent, starting at 0.
            if (!isPlain)
            {
                doc.DocumentElement.AddChildElement("ElementWebServiceApiInformationRestNoTemplate", 0);
                var topicElement = doc.DocumentElement.AddChildElement("ElementTopicRestNoTemplate", 1);
                topicElement.AddChildElement("WrapperTopicRestNoTemplate", 0);
                var basicInfos = topicElement.AddChildElement("ElementBasicInfosRestNoTemplate", 1);
                basicInfos.AddChildElement("ElementLanguageCodes", 0);
                basicInfos.AddChildElement("ElementLanguageCode", 1);
                basicInfos.AddChildElement("ElementLanguageCode", 2);
                basicInfos.AddChildElement("ElementLanguageCodes", 3);
                basicInfos.AddChildElement("ElementLanguageCode", 4);
                topicElement.AddChildElement("ElementMetadataRestNoTemplate", 2);
                doc.DocumentElement.AddChildElement("ElementUrlModificationsRestNoTemplate", 2);
                var wrapperMenuStructure = doc.DocumentElement.AddChildElement("ElementWrapperMenuStructure", 3);
                wrapperMenuStructure.AddChildElement("ElementMenuStructureRestNoTemplate", 0);
                wrapperMenuStructure.AddChildElement("ElementMenuIdRestNoTemplate", 1);
                wrapperMenuStructure.AddChildElement("ElementParentOriginalIdRestNoTemplate", 2);
                wrapperMenuStructure.AddChildElement("ElementElementsRestNoTemplate", 3);
                // Only the topic element receives an attribute, xmlns, set to "xmlns".
                topicElement.SetAttribute("xmlns", "xmlns", false, null);

            }
            return doc;
        }

        public static Collection<XmlNode> EvaluateXPath(XmlNode node, string path,
            XmlNamespaceManager nsManager = null)
        {
            // Any exception from the query is rethrown as an XmlSchemaException whose message
            // names the path, the node name and the original message. This covers an XPath syntax
            // error, or a prefix used without a namespace manager. A null node also ends up here,
            // and its name shows as empty.
            try
            {
                if (nsManager == null)
                {
                    return node.SelectNodes(path).OfType<XmlNode>().ToCollection();
                }

                return node.SelectNodes(path, nsManager).OfType<XmlNode>().ToCollection();
            }
            catch (Exception e)
            {
                throw new XmlSchemaException(
                    $"The error:path: '{path}' node:'{node?.Name}' '{e.Message}' evaluating ");
            }
        }

        /// <summary>
        /// Null in gives null out, not an empty collection.
        /// </summary>
        public static Collection<XmlNode> GetNodeList(XmlNode[] nodes)
        {
            if (nodes == null)
            {
                return null;
            }

            return nodes.ToCollection();
        }

        /// <summary>
        /// A null node also gives null. A node without element children gives an empty collection.
        /// </summary>
        public static Collection<XmlElement> GetChildElementNodeList(XmlNode node)
        {
            if (node == null)
            {
                return null;
            }

            return GetElementNodeList(node.ChildNodes);
        }

        /// <summary>
        /// The nodes argument must not be null. Only XmlElement items are kept, and text, comments,
        /// whitespace and other node types are skipped. For example, children text, &lt;a/&gt;,
        /// comment, &lt;b/&gt; give [a, b].
        /// </summary>
        public static Collection<XmlElement> GetElementNodeList(XmlNodeList nodes)
        {
            var retList = new Collection<XmlElement>();
            for (var i = 0; i < nodes.Count; i++)
            {
                if (nodes.Item(i) is XmlElement)
                {
                    retList.Add((XmlElement)nodes.Item(i));
                }
            }

            return retList;
        }
    }

    


}
