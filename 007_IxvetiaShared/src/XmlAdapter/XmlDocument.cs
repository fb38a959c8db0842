/*
 * Wraps one System.Xml document and hands out element wrappers through Wrap. When a cache is
 * given, the wrappers come from it, so they are shared and known to the history service; otherwise
 * each call gets a fresh wrapper from WrapXmlElement. Documents made from a string, from an
 * element or by Clone have no cache. Loading from text or a path goes through SecureXml, while
 * Load(XmlReader) passes the reader straight to System.Xml. XPath queries keep only element
 * results.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Schema;
using Ixvetia.CustomTypes.GlobalisedStrings;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;

namespace Ixvetia.Shared.XmlAdapter
{
	/// <summary>
	/// Wrapper of a DOM document. Element and attribute wrappers come from the cache when one is
	/// given, else each lookup makes a new wrapper.
	/// </summary>
	public class XmlDocument : IXmlDocument
	{
		private readonly IXmlCache _xmlCache;

		public XmlDocument(System.Xml.XmlDocument innerObject, IXmlCache xmlCache)
		{
			InnerObject = innerObject;
			_xmlCache = xmlCache;
		}

		/// <summary>
		/// XML text is loaded; any other text is taken as a file name whose stem ("_x_" of
		/// "_x_.xml") names the root element of a new, otherwise empty document.
		/// </summary>
		public XmlDocument(string xml) : this(new System.Xml.XmlDocument(), null)
		{
			// Leading whitespace is ignored when deciding whether the text is XML.
			if (xml != null && xml.TrimStart().StartsWith("<"))
			{
				SecureXml.LoadXml(InnerObject, xml);
			}
			else
			{
				// Example: "Project.xml" gives an empty document whose root element is <Project>.
				InnerObject.AppendChild(InnerObject.CreateElement(Path.GetFileNameWithoutExtension(xml)));
			}
		}

		/// <summary>
		/// A new document whose root element is a deep copy of the element.
		/// </summary>
		public XmlDocument(IXmlElement rootElement) : this(new System.Xml.XmlDocument(), null)
		{
			// The element must be this library's XmlElement, or the cast throws. ImportNode with
			// true copies the whole subtree and leaves the source document unchanged.
			InnerObject.AppendChild(InnerObject.ImportNode(((XmlElement)rootElement).InnerObject, true));
		}

		public System.Xml.XmlDocument InnerObject { get; }

		public string LocalName => InnerObject.LocalName;

		public string Name => InnerObject.Name;

		public string BaseURI => InnerObject.BaseURI;

		public IXmlElement DocumentElement => Wrap(InnerObject.DocumentElement);

		public XmlNameTable NameTable => InnerObject.NameTable;

		public XmlSchemaSet Schemas => InnerObject.Schemas;

		public List<IXmlElement> EvaluateXPath(string query, XmlNamespaceManager nsManager = null)
		{
			XmlNodeList nodes = nsManager == null ? InnerObject.SelectNodes(query) : InnerObject.SelectNodes(query, nsManager);
			// OfType drops matches that are not elements, such as attributes or text nodes, so
			// "//@id" gives an empty list.
			return nodes.OfType<System.Xml.XmlElement>().Select(Wrap).ToList();
		}

		public IXmlElement EvaluateXPathSingleElement(string query, XmlNamespaceManager nsManager = null)
		{
			XmlNode node = nsManager == null ? InnerObject.SelectSingleNode(query) : InnerObject.SelectSingleNode(query, nsManager);
			// A match that is not an element becomes null before wrapping; with a cache, Wrap then
			// returns null.
			return Wrap(node as System.Xml.XmlElement);
		}

		/// <summary>
		/// The root element and all its descendants, in document order.
		/// </summary>
		public List<IXmlElement> GetElementListRecursive()
		{
			List<IXmlElement> list = new List<IXmlElement>();
			DocumentElement?.GetElementListRecursive(list);
			return list;
		}

		public IXmlElement AddChildElement(IXmlDocument document, string nodeName, string parentXPath, long position)
		{
			// A null document means this one. An XPath that matches no element gives null instead
			// of a new child.
			IXmlElement parent = (document ?? this).EvaluateXPathSingleElement(parentXPath);
			return parent?.AddChildElement(nodeName, position);
		}

		/// <summary>
		/// The first attribute named id (any case) whose value is the given one, or null.
		/// </summary>
		public IXmlAttribute SearchIdAttributeInDocument(string value)
		{
			foreach (IXmlElement element in GetElementListRecursive())
			{
				foreach (IXmlAttribute attribute in element.Attributes)
				{
					// The name test uses LocalName and ignores case, so "ID" and "x:id" both
					// match; the value test is ordinal and case-sensitive. Elements are visited in
					// document order, so the first match wins.
					if (string.Equals(attribute.LocalName, "id", StringComparison.OrdinalIgnoreCase) && string.Equals(attribute.Value, value))
					{
						return attribute;
					}
				}
			}
			return null;
		}

		public void Save(string path)
		{
			InnerObject.Save(path);
		}

		public void Save(TextWriter streamWriter)
		{
			InnerObject.Save(streamWriter);
		}

		public IXmlDocument Clone()
		{
			// The copy has no cache, so its element wrappers are not shared with this document and
			// are not subscribed to history.
			return new XmlDocument((System.Xml.XmlDocument)InnerObject.Clone(), null);
		}

		public IXmlElement CreateElement(string elementName)
		{
			return Wrap(InnerObject.CreateElement(elementName));
		}

		public string GetXmlDocumentString()
		{
			using (var sw = new StringWriterWithEncoding(Encoding.UTF8))
			{
				// The writer is given UTF-8, and an XmlWriter over a TextWriter takes the encoding
				// for its declaration from that writer.
				using (XmlWriter writer = XmlWriter.Create(sw, new XmlWriterSettings { Indent = true, IndentChars = GlobalisedString.Xml.NodeSingleTabSpace, Encoding = Encoding.UTF8 }))
				{
					InnerObject.Save(writer);
				}
				// The inner using has already disposed the XmlWriter at this point, so all
				// buffered output is in the string.
				return sw.ToString();
			}
		}

		public void LoadXml(string file)
		{
			SecureXml.LoadXml(InnerObject, file);
		}

		public void Validate(ValidationEventHandler validationErrorHandler)
		{
			InnerObject.Validate(validationErrorHandler);
		}

		public void Load(XmlReader reader)
		{
			// Unlike the other loads, this one does not go through SecureXml, so the reader's own
			// settings apply.
			InnerObject.Load(reader);
		}

		public void Load(string path)
		{
			SecureXml.Load(InnerObject, path);
		}

		public IXmlElement ImportNode(IXmlElement newElement, bool deep)
		{
			// The imported copy belongs to this document but has no parent until it is appended.
			return Wrap(InnerObject.ImportNode(((XmlElement)newElement).InnerObject, deep) as System.Xml.XmlElement);
		}

		public IXmlElement CreateNode(XmlNodeType element, string elementName, string namespaceUri)
		{
			// With a node type other than Element, the result is not an XmlElement, and the cast
			// gives null before wrapping.
			return Wrap(InnerObject.CreateNode(element, elementName, namespaceUri) as System.Xml.XmlElement);
		}

		public void ThrowExceptionWhenElementHasNotSameDocument(IXmlElement element)
		{
			// Throws for a null element, for a wrapper of another IXmlElement type, or for a node
			// of another document; the owner document is compared by reference.
			if (!ReferenceEquals((element as XmlElement)?.InnerObject?.OwnerDocument, InnerObject))
			{
				throw new Exceptions.XmlSchemaException(GlobalisedString.Xml.NodeMustByFromTypeXmlDocument);
			}
		}

		public override bool Equals(object obj)
		{
			// Equality is by DOM document reference, so two wrappers of one document compare
			// equal.
			return obj is XmlDocument other && ReferenceEquals(other.InnerObject, InnerObject);
		}

		public override int GetHashCode()
		{
			return InnerObject.GetHashCode();
		}

		/// <summary>
		/// Only the root element's wrapper is disposed, and only when it is this library's
		/// XmlElement.
		/// </summary>
		public void Dispose()
		{
			(DocumentElement as XmlElement)?.Dispose();
		}

		private IXmlElement Wrap(System.Xml.XmlElement element)
		{
			return _xmlCache != null ? _xmlCache.GetXmlElement(element) : element.WrapXmlElement();
		}
	}
}
