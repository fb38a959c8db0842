/*
 * Maps each DOM node, by reference, to its one wrapper. GetXmlElement, GetXmlAttribute and
 * GetXmlDocument return the cached wrapper, or make and store one. The wrappers pass this cache
 * on, so their own lookups reuse it. Only element wrappers are subscribed to the history service:
 * on creation, and they are unsubscribed again by Remove or Clear. All access to the map happens
 * under one lock, and the history service is called only after the lock is released.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Ixvetia.Shared.XmlAdapter.History.Service;

namespace Ixvetia.Shared.XmlAdapter
{
	/// <summary>
	/// Keeps one wrapper per DOM node, so every lookup of a node gives the same wrapper. Each new
	/// element wrapper is subscribed to the history service (when one is given), so its changes
	/// reach undo/redo; removing an element unsubscribes it.
	/// </summary>
	public class XmlCache : IXmlCache
	{
		private readonly IXmlElementHistoryService _historyService;

		private readonly object _lock = new object();

		/// <summary>
		/// Not readonly because Clear swaps in a new dictionary. Keys compare by reference, so two
		/// distinct nodes never share a wrapper, even if they would compare equal.
		/// </summary>
		private Dictionary<System.Xml.XmlNode, object> _wrappers = new Dictionary<System.Xml.XmlNode, object>(ReferenceComparer.Instance);

		public XmlCache(IXmlElementHistoryService historyService)
		{
			_historyService = historyService;
		}

		public IXmlElement GetXmlElement(System.Xml.XmlElement element)
		{
			if (element == null)
			{
				return null;
			}
			IXmlElement wrapper;
			lock (_lock)
			{
				if (_wrappers.TryGetValue(element, out object cached))
				{
					return (IXmlElement)cached;
				}
				wrapper = new XmlElement(element, this);
				_wrappers.Add(element, wrapper);
			}
			// Called outside the lock, so the service never runs while the map is locked.
			_historyService?.Subscribe(wrapper);
			return wrapper;
		}

		public IXmlAttribute GetXmlAttribute(System.Xml.XmlAttribute attribute)
		{
			if (attribute == null)
			{
				return null;
			}
			lock (_lock)
			{
				if (!_wrappers.TryGetValue(attribute, out object cached))
				{
					cached = new XmlAttribute(attribute, this);
					_wrappers.Add(attribute, cached);
				}
				return (IXmlAttribute)cached;
			}
		}

		public IXmlDocument GetXmlDocument(System.Xml.XmlDocument document)
		{
			if (document == null)
			{
				return null;
			}
			lock (_lock)
			{
				if (!_wrappers.TryGetValue(document, out object cached))
				{
					cached = new XmlDocument(document, this);
					_wrappers.Add(document, cached);
				}
				return (IXmlDocument)cached;
			}
		}

		public void Remove(System.Xml.XmlElement element)
		{
			if (element == null)
			{
				return;
			}
			object cached;
			lock (_lock)
			{
				if (!_wrappers.TryGetValue(element, out cached))
				{
					return;
				}
				_wrappers.Remove(element);
			}
			// Removes only this element's wrapper; the wrappers of its descendants and attributes
			// stay cached.
			_historyService?.Unsubscribe((IXmlElement)cached);
		}

		public void Remove(System.Xml.XmlAttribute attribute)
		{
			if (attribute == null)
			{
				return;
			}
			lock (_lock)
			{
				_wrappers.Remove(attribute);
			}
		}

		public void Clear()
		{
			List<IXmlElement> elements;
			lock (_lock)
			{
				elements = new List<IXmlElement>();
				foreach (object wrapper in _wrappers.Values)
				{
					if (wrapper is IXmlElement element)
					{
						elements.Add(element);
					}
				}
				// The element wrappers are collected first and the map is then replaced, so
				// unsubscribing runs over a fixed list outside the lock.
				_wrappers = new Dictionary<System.Xml.XmlNode, object>(ReferenceComparer.Instance);
			}
			if (_historyService != null)
			{
				elements.ForEach(_historyService.Unsubscribe);
			}
		}

		public void Dispose()
		{
			Clear();
		}

		private sealed class ReferenceComparer : IEqualityComparer<System.Xml.XmlNode>
		{
			public static readonly ReferenceComparer Instance = new ReferenceComparer();

			public bool Equals(System.Xml.XmlNode x, System.Xml.XmlNode y)
			{
				return ReferenceEquals(x, y);
			}

			public int GetHashCode(System.Xml.XmlNode obj)
			{
				// RuntimeHelpers.GetHashCode ignores any override, which matches the reference
				// test in Equals.
				return RuntimeHelpers.GetHashCode(obj);
			}
		}
	}
}
