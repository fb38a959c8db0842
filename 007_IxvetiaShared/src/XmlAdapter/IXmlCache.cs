/*
 * Disposable cache that maps System.Xml elements, attributes and documents to their wrapper
 * interfaces, with removal of single nodes and full clearing.
 */
using System;
using System.Xml;

namespace Ixvetia.Shared.XmlAdapter
{
	public interface IXmlCache : IDisposable
	{
		IXmlElement GetXmlElement(System.Xml.XmlElement element);
		IXmlAttribute GetXmlAttribute(System.Xml.XmlAttribute attribute);
		IXmlDocument GetXmlDocument(System.Xml.XmlDocument document);
		void Remove(System.Xml.XmlElement element);
		void Remove(System.Xml.XmlAttribute attribute);
		void Clear();
	}
}
