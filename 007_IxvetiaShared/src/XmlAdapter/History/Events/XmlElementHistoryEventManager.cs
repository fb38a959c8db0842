/*
 * Lets handlers listen to an element's HistoryChanged event without the subscription keeping
 * either side alive. AddHandler and RemoveHandler forward to one shared instance. That instance
 * keeps, per source, a list of weak-target and method pairs in a ConditionalWeakTable, and it
 * hooks its own OnHistoryChanged to the source only while that list has entries. When the source
 * raises the event, dead targets are dropped and each live handler is rebuilt from its method and
 * called. A handler whose target nothing else references stops being called once that target is
 * collected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Ixvetia.Shared.XmlAdapter.History.Events
{
	/// <summary>
	/// Weak subscription to <see cref="IXmlElement.HistoryChanged"/>: the history service listens
	/// without keeping elements or itself alive. Sources and handler targets are held weakly (as in
	/// the Globalisation CultureChangedEventManager; Mono's WindowsBase lacks the WeakEventManager
	/// members this needs).
	/// </summary>
	public class XmlElementHistoryEventManager
	{
		private static readonly XmlElementHistoryEventManager CurrentManager = new XmlElementHistoryEventManager();

		/// <summary>
		/// The table holds each source weakly, so an element with listeners can still be collected,
		/// and its list goes with it. A null weak reference in a pair marks a static handler.
		/// </summary>
		private readonly ConditionalWeakTable<object, List<KeyValuePair<WeakReference, MethodInfo>>> _listeners = new ConditionalWeakTable<object, List<KeyValuePair<WeakReference, MethodInfo>>>();

		public static void AddHandler(IXmlElement source, HistoryEventHandler handler)
		{
			if (handler is null)
			{
				throw new ArgumentNullException(nameof(handler));
			}
			CurrentManager.ProtectedAddHandler(source, handler);
		}

		public static void RemoveHandler(IXmlElement source, HistoryEventHandler handler)
		{
			if (handler is null)
			{
				throw new ArgumentNullException(nameof(handler));
			}
			CurrentManager.ProtectedRemoveHandler(source, handler);
		}

		private void ProtectedAddHandler(IXmlElement source, Delegate handler)
		{
			lock (_listeners)
			{
				if (!_listeners.TryGetValue(source, out var listeners))
				{
					// The manager subscribes to the source only once, on its first handler; later
					// handlers just join the list.
					_listeners.Add(source, listeners = new List<KeyValuePair<WeakReference, MethodInfo>>());
					source.HistoryChanged += OnHistoryChanged;
				}
				listeners.Add(new KeyValuePair<WeakReference, MethodInfo>(handler.Target is null ? null : new WeakReference(handler.Target), handler.Method));
			}
		}

		private void ProtectedRemoveHandler(IXmlElement source, Delegate handler)
		{
			lock (_listeners)
			{
				if (!_listeners.TryGetValue(source, out var listeners))
				{
					return;
				}
				// Only the first matching pair is removed, so a handler that was added twice needs
				// two removals.
				var index = listeners.FindIndex(l => l.Key?.Target == handler.Target && l.Value == handler.Method);
				if (index >= 0)
				{
					listeners.RemoveAt(index);
				}
				if (listeners.Count == 0)
				{
					_listeners.Remove(source);
					source.HistoryChanged -= OnHistoryChanged;
				}
			}
		}

		private void OnHistoryChanged(object sender, XmlElementHistoryEventArgs args)
		{
			List<KeyValuePair<WeakReference, MethodInfo>> listeners;
			lock (_listeners)
			{
				if (!_listeners.TryGetValue(sender, out listeners))
				{
					return;
				}
				listeners.RemoveAll(l => l.Key != null && !l.Key.IsAlive);
				// The copy is called outside the lock, so a handler may add or remove handlers
				// without deadlocking or changing the list being enumerated.
				listeners = listeners.ToList();
			}
			foreach (var listener in listeners)
			{
				var target = listener.Key?.Target;
				// A null key is a static method and is called with a null target; a target
				// collected since the pruning above is skipped.
				if (listener.Key is null || target != null)
				{
					((HistoryEventHandler)Delegate.CreateDelegate(typeof(HistoryEventHandler), target, listener.Value))(sender, args);
				}
			}
		}
	}
}
