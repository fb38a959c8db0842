/*
 * Wraps one System.Xml attribute. When a cache is given, the owner element and document come from
 * it, so they are the same wrappers that other code gets. Without a cache, each read builds a new
 * wrapper through WrapXmlDocument or WrapXmlElement.
 */
namespace Ixvetia.Shared.XmlAdapter
{
	/// <summary>
	/// Wrapper of a DOM attribute. Setting Value goes through the owner element, so the change is
	/// recorded in the history like any other attribute change.
	/// </summary>
	public class XmlAttribute : IXmlAttribute
	{
		private readonly IXmlCache _xmlCache;

		internal XmlAttribute(System.Xml.XmlAttribute innerObject, IXmlCache xmlCache)
		{
			InnerObject = innerObject;
			_xmlCache = xmlCache;
		}

		public System.Xml.XmlAttribute InnerObject { get; }

		public string BaseURI => InnerObject.BaseURI;

		public string InnerText
		{
			// Written straight into the DOM node, not through the owner element.
			set { InnerObject.InnerText = value; }
		}

		public string InnerXml
		{
			set { InnerObject.InnerXml = value; }
		}

		public string LocalName => InnerObject.LocalName;

		public string Name => InnerObject.Name;

		public IXmlDocument OwnerDocument => _xmlCache != null ? _xmlCache.GetXmlDocument(InnerObject.OwnerDocument) : InnerObject.OwnerDocument.WrapXmlDocument();

		public IXmlElement OwnerElement => _xmlCache != null ? _xmlCache.GetXmlElement(InnerObject.OwnerElement) : InnerObject.OwnerElement.WrapXmlElement();

		public IXmlElement Parent => OwnerElement;

		public bool Specified => InnerObject.Specified;

		public string Value
		{
			get { return InnerObject.Value; }
			set
			{
				IXmlElement owner = OwnerElement;
				if (owner != null)
				{
					owner.SetAttribute(Name, value);
				}
				else
				{
					// An attribute with no owner element is set directly on the node, so this
					// change reaches no element history.
					InnerObject.Value = value;
				}
			}
		}

		public override bool Equals(object obj)
		{
			// Equality is by DOM node, so two wrappers of one attribute compare equal, and
			// GetHashCode agrees with that.
			return obj is XmlAttribute other && ReferenceEquals(other.InnerObject, InnerObject);
		}

		public override int GetHashCode()
		{
			return InnerObject.GetHashCode();
		}

		public void Dispose()
		{
			// Drops this wrapper from the cache; a later lookup of the same node makes a new
			// wrapper.
			_xmlCache?.Remove(InnerObject);
		}
	}
}
