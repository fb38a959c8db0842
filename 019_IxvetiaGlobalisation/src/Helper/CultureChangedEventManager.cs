using System;
using System.Windows;
using Ixvetia.Globalisation.Settings;

namespace Ixvetia.Globalisation.Helper
{
    /// <summary>
    /// Weak event manager for GlobalisationSettings.CultureChanged, so listeners can subscribe
    /// without the settings object keeping them alive.
    /// </summary>
    public class CultureChangedEventManager : WeakEventManager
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
                var managerType = typeof(CultureChangedEventManager);
                // WPF keeps one manager per manager type; the first caller creates and registers
                // it, and later callers reuse that instance.
                var manager = (CultureChangedEventManager)GetCurrentManager(managerType);

                if (manager is null)
                {
                    manager = new CultureChangedEventManager();
                    SetCurrentManager(managerType, manager);
                }

                return manager;
            }
        }

        #endregion

        #region Public Methods and Operators

        public static void AddHandler(GlobalisationSettings source, EventHandler<EventArgs> handler)
        {
            if (handler is null)
            {
                throw new ArgumentNullException(nameof(handler));
            }

            // A null source is passed through unchanged; handler must not be null.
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

        protected override ListenerList NewListenerList()
        {
            // Typed listener list so EventHandler<EventArgs> delegates can receive the forwarded
            // event.
            return new ListenerList<EventArgs>();
        }

        protected override void StartListening(object source)
        {
            var clock = source as GlobalisationSettings;
            // Called once per source when its first listener is added; the cast assumes every
            // source is a GlobalisationSettings.
            clock.CultureChanged += new EventHandler(OnCultureChanged);
        }

        protected override void StopListening(object source)
        {
            var clock = source as GlobalisationSettings;
            clock.CultureChanged -= OnCultureChanged;
        }

        private void OnCultureChanged(object sender, EventArgs args)
        {
            // Forwards to every live listener registered for this sender.
            DeliverEvent(sender, args);
        }

        #endregion
    }
}
