using System.Xml;

namespace Ixvetia.Shared.XmlAdapter
{
	/// <summary>
	/// Extensions zu System.Xml.
	/// </summary>
	public static class XmlExtension
	{
		/// <summary>
		/// Umhüllen eines vorhandenen <see cref="System.Xml.XmlDocument"/> mit einem <see cref="IXmlDocument"/>-Wrapper.
		/// </summary>
		/// <param name="document">Das zu umhüllende <see cref="System.Xml.XmlDocument"/>.</param>
		/// <returns>
		/// Das umhüllende <see cref="IXmlDocument"/> oder <c>null</c>, wenn das übergebene Dokument <c>null</c> ist.
		/// </returns>
		public static IXmlDocument WrapXmlDocument(this System.Xml.XmlDocument document)
		{
			// Null input yields null rather than a wrapper, so callers can chain this on optional
			// nodes without a separate check.
			if (document == null)
			{
				return null;
			}

			// The wrapper gets no cache; the explicit cast picks the constructor overload that
			// takes an IXmlCache.
			return new XmlAdapter.XmlDocument(document, (IXmlCache)null);
		}

		/// <summary>
		/// Umhüllen eines vorhandenen <see cref="System.Xml.XmlElement"/> mit einem <see cref="IXmlElement"/>-Wrapper.
		/// </summary>
		/// <param name="element">Das zu umhüllende <see cref="System.Xml.XmlElement"/>.</param>
		/// <returns>
		/// Das umhüllende <see cref="IXmlElement"/> oder <c>null</c>, wenn das übergebene Element <c>null</c> ist.
		/// </returns>
		public static IXmlElement WrapXmlElement(this System.Xml.XmlElement element)
		{
			if (element == null)
			{
				return null;
			}

			// Wrapped without a cache, the same as the document wrapper.
			return new XmlAdapter.XmlElement(element, null);
		}

		/// <summary>
		/// Umhüllen eines vorhandenen <see cref="System.Xml.XmlAttribute"/> mit einem <see cref="IXmlAttribute"/>-Wrapper.
		/// </summary>
		/// <param name="attribute">Das zu umhüllende <see cref="System.Xml.XmlAttribute"/>.</param>
		/// <returns>
		/// Das umhüllende <see cref="IXmlAttribute"/> oder <c>null</c>, wenn das übergebene Attribut <c>null</c> ist.
		/// </returns>
		public static IXmlAttribute WrapXmlAttribute(this System.Xml.XmlAttribute attribute)
		{
			if (attribute == null)
			{
				return null;
			}

			// Wrapped without a cache; null input has already returned null.
			return new XmlAdapter.XmlAttribute(attribute, null);
		}
	}
}
