/*
 * Disposable attribute wrapper contract; InnerText and InnerXml can only be set, Value can be read
 * and set, and the owner document, owner element and parent are exposed.
 */
using System;

namespace Ixvetia.Shared.XmlAdapter
{
	public interface IXmlAttribute : IDisposable
	{
		string BaseURI { get; }
		String InnerText { set; }
		String InnerXml { set; }
		String LocalName { get; }
		String Name { get; }
		IXmlDocument OwnerDocument { get; }
		IXmlElement OwnerElement { get; }
		IXmlElement Parent { get; }
		bool Specified { get; }
		String Value { get; set; }
	}
}
