/*
 * Keeps, per GlobalisationSettings source, a list of culture-change listeners and forwards that
 * source's CultureChanged event to each of them. The public static AddHandler and RemoveHandler go
 * through one lazily created shared manager. The first handler added for a source subscribes the
 * manager to the source's event, and removing the last one unsubscribes it. Each listener is
 * stored as its method plus a weak reference to its target, so collected targets are pruned when
 * an event is delivered. Handlers are invoked outside the lock, each rebuilt as a delegate from
 * the stored method.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Ixvetia.Globalisation.Settings;

namespace Ixvetia.Globalisation.Helper
{
    public class CultureChangedEventManager
    {
        #region Constructors and Destructors

        public CultureChangedEventManager()
        {
        }

        #endregion

        #region Properties

        private static CultureChangedEventManager CurrentManager
        {
            get
            {
                // One manager for the type; the first caller creates it, and later callers reuse
                // that instance.
                var manager = _currentManager;

                if (manager is null)
                {
                    manager = new CultureChangedEventManager();
                    _currentManager = manager;
                }

                return manager;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Only the handler is checked here; a null source reaches ConditionalWeakTable, which
        /// rejects null keys with ArgumentNullException.
        /// </summary>
        public static void AddHandler(GlobalisationSettings source, EventHandler<EventArgs> handler)
        {
            if (handler is null)
            {
                throw new ArgumentNullException(nameof(handler));
            }

            CurrentManager.ProtectedAddHandler(source, handler);
        }

        public static void RemoveHandler(GlobalisationSettings source, EventHandler<EventArgs> handler)
        {
            if (handler is null)
            {
                throw new ArgumentNullException(nameof(handler));
            }

            CurrentManager.ProtectedRemoveHandler(source, handler);
        }

        #endregion

        #region Methods

        // The listener list is kept here, not in WPF's WeakEventManager: Mono's WindowsBase lacks
        // ProtectedAddHandler(object, Delegate). Sources and handler targets are held weakly; a
        // static handler has no target and stays registered.
        private static CultureChangedEventManager _currentManager;

        /// <summary>
        /// Maps each source to its listeners; each pair holds a weak reference to the handler's
        /// target (null for a static handler) and the handler's method.
        /// </summary>
        private readonly ConditionalWeakTable<object, List<KeyValuePair<WeakReference, MethodInfo>>> _listeners = new ConditionalWeakTable<object, List<KeyValuePair<WeakReference, MethodInfo>>>();

        private void ProtectedAddHandler(object source, Delegate handler)
        {
            lock (this._listeners)
            {
                // StartListening runs only when a source gets its first list, so the source's
                // event is subscribed once however many handlers are added.
                if (!this._listeners.TryGetValue(source, out var listeners))
                {
                    this._listeners.Add(source, listeners = new List<KeyValuePair<WeakReference, MethodInfo>>());
                    StartListening(source);
                }

                listeners.Add(new KeyValuePair<WeakReference, MethodInfo>(handler.Target is null ? null : new WeakReference(handler.Target), handler.Method));
            }
        }

        private void ProtectedRemoveHandler(object source, Delegate handler)
        {
            lock (this._listeners)
            {
                if (!this._listeners.TryGetValue(source, out var listeners))
                {
                    return;
                }

                // A stored pair matches when the live target is the same object and the method is
                // equal; a static handler matches through null == null. Only the first match is
                // removed, so a handler added twice needs two removals.
                var index = listeners.FindIndex(l => l.Key?.Target == handler.Target && l.Value == handler.Method);
                if (index >= 0)
                {
                    listeners.RemoveAt(index);
                }

                // This also cleans up a list that delivery already pruned to empty, even if no
                // handler matched.
                if (listeners.Count == 0)
                {
                    this._listeners.Remove(source);
                    StopListening(source);
                }
            }
        }

        /// <summary>
        /// The sender is the lookup key, so listeners are found only if the settings object raises
        /// the event with itself as sender.
        /// </summary>
        private void DeliverEvent(object sender, EventArgs args)
        {
            List<KeyValuePair<WeakReference, MethodInfo>> listeners;
            lock (this._listeners)
            {
                if (!this._listeners.TryGetValue(sender, out listeners))
                {
                    return;
                }

                // Listeners whose target was collected are dropped.
                listeners.RemoveAll(l => l.Key != null && !l.Key.IsAlive);
                // A copy is iterated outside the lock so handlers can add or remove listeners
                // without changing the list being enumerated.
                listeners = listeners.ToList();
            }

            foreach (var listener in listeners)
            {
                // Target is read into a local once, keeping it alive between the null check and
                // the call; a null Key marks a static handler, which is invoked with a null
                // target.
                var target = listener.Key?.Target;
                if (listener.Key is null || target != null)
                {
                    ((EventHandler<EventArgs>)Delegate.CreateDelegate(typeof(EventHandler<EventArgs>), target, listener.Value))(sender, args);
                }
            }
        }

        /// <summary>
        /// Only GlobalisationSettings sources reach this, because AddHandler takes no other type.
        /// </summary>
        protected virtual void StartListening(object source)
        {
            var clock = source as GlobalisationSettings;
            clock.CultureChanged += new EventHandler(OnCultureChanged);
        }

        protected virtual void StopListening(object source)
        {
            var clock = source as GlobalisationSettings;
            // A new delegate over the same instance and method compares equal, so this removes the
            // subscription made in StartListening.
            clock.CultureChanged -= OnCultureChanged;
        }

        private void OnCultureChanged(object sender, EventArgs args)
        {
            DeliverEvent(sender, args);
        }

        #endregion
    }
}
