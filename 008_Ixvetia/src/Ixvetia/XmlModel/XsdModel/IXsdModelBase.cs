/*
 * Declares the contract for an XML Schema model. It exposes the loaded XmlSchema, its source
 * document, its file names, collected warnings and a set of named schema nodes. It also offers
 * lookups for elements, keys, key references, annotations and simple types, plus InitSchema to
 * start loading. Implementations decide how these members share state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Xml.Schema;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Model.SimpleType;

namespace Ixvetia.XmlModel.XsdModel
{
    public interface IXsdModelBase
    {
        List<string> SchemaWarnings { get; }
        /// <summary>
        /// The signal is settable, so callers can swap in their own SemaphoreSlim; how it is waited
        /// on or released is left to implementations.
        /// </summary>
        SemaphoreSlim LoadedSignal { get; set; }
        HashSet<SchemaNodeBase> NamedElementRegistry { get; }
        XmlSchema Schema { get; set; }
        IXmlDocument SchemaDocument { get; }
        string SchemaFileName { get; }
        string SchemaFileNameLocal { get; }

        /// <summary>
        /// When useCache is omitted it defaults to true, so callers pass false explicitly to
        /// request a lookup that skips the cache.
        /// </summary>
        HashSet<TargetReference> FindTargetReferenceForKey(KeyNodeBase keyNode, bool useCache = true);

        List<string> GetKeyNames();

        Collection<SchemaElementNode> FindSchemaElementByXPath(SchemaElementNode startElement, string path);

        Collection<SchemaElementNode> FindSchemaElementsByAttributeWithAnnotation(string annotation);
        Collection<SchemaElementNode> FindSchemaElementsByAttributeWithAnnotation(SchemaElementNode startElement, string annotation);

        List<SchemaElementNode> GetAllElements();

        Collection<string> GetAnnotationsBySource(IXmlElement node, string source);
        Collection<string> GetAnnotationsBySource(AttributeNodeBase attributeNode, string source);

        Collection<string> GetAnnotationsBySourceAndContent(AttributeNodeBase attribute, string source, string content);

        KeyNode GetKeyByName(string name);

        List<KeyNode> GetKeyFromAttributeIfExist(AttributeNodeBase attribute);

        List<KeyRefNode> GetKeyRefsByKeyName(string name);

        SchemaElementNode GetSchemaElementFromNode(IXmlElement node);

        SchemaElementNode GetSchemaElementFromNode(IXmlElement node, string children);

        IEnumerable<SchemaNodeBase> GetSchemaElementNodesByName(string name);

        SchemaElementNode GetSchemaElementByName(string name);

        SchemaSimpleType GetSimpleType(string name);

        /// <summary>
        /// The error callback receives a message string and an Exception, while the loaded callback
        /// takes no arguments.
        /// </summary>
        void InitSchema(XmlSchema schema, Action<string, Exception> errorCallback, Action loadedCallback, bool asynchron);

        bool IsElementInSchema(string elementName);

        void AddAttributeRefsWithoutReferenceWarnings();

        void AddAttributeWithoutTypeWarnings();
    }
}
