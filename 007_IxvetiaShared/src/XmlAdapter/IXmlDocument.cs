/*
 * Disposable document wrapper contract that mirrors System.Xml document members but hands out
 * IXmlElement wrappers instead of raw nodes. It covers XPath queries, recursive element listing,
 * child insertion by parent XPath, id-attribute search, cloning, element creation and import, and
 * loading and saving from paths, strings, readers and writers.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;

namespace Ixvetia.Shared.XmlAdapter
{
	public interface IXmlDocument : IDisposable
	{
		String LocalName { get; }
		String Name { get; }
		String BaseURI { get; }
		IXmlElement DocumentElement { get; }
		XmlNameTable NameTable { get; }
		XmlSchemaSet Schemas { get; }
		/// <summary>
		/// The namespace manager is optional and defaults to null; the same pair of XPath methods
		/// also exists on IXmlElement.
		/// </summary>
		List<IXmlElement> EvaluateXPath(string query, XmlNamespaceManager nsManager = null);
		IXmlElement EvaluateXPathSingleElement(string query, XmlNamespaceManager nsManager = null);
		List<IXmlElement> GetElementListRecursive();

		IXmlElement AddChildElement(IXmlDocument document, string nodeName, string parentXPath, long position);
		IXmlAttribute SearchIdAttributeInDocument(String value);
		void Save(String path);
		IXmlDocument Clone();
		IXmlElement CreateElement(string elementName);
		string GetXmlDocumentString();
		void LoadXml(string file);
		/// <summary>
		/// Returns void, so validation problems reach the caller only through the
		/// ValidationEventHandler callback.
		/// </summary>
		void Validate(ValidationEventHandler validationErrorHandler);
		void Load(XmlReader reader);
		IXmlElement ImportNode(IXmlElement newElement, bool deep);
		IXmlElement CreateNode(XmlNodeType element, string elementName, string namespaceUri);
		void Save(System.IO.TextWriter streamWriter);
		void Load(string path);
		void ThrowExceptionWhenElementHasNotSameDocument(IXmlElement element);
	}
}
