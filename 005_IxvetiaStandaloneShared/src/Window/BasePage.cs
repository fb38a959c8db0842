/*
 * Screen base class with a cancellation flag that is raised when a project is closed or loaded.
 * Reset subscribes the page to the given event aggregator once and then clears the flag. Every
 * assignment to IsCancled, even to the same value, raises property change and calls the OnCancled
 * hook.
 */
using System.Windows.Controls;
using log4net;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using IHandle = Caliburn.Micro.IHandle<Ixvetia.Standalone.Shared.Event.BaseEvent>;

namespace Ixvetia.Standalone.Shared.Window
{
    public class BasePage : GlobalisedScreen, IHandle
    {
        public bool _IsCancled = false;

        private bool _isCancledHandlerRegistered;

        public bool IsCancled
        {
            get => _IsCancled;
            set
            {
                _IsCancled = value;
                NotifyOfPropertyChange(() => IsCancled);
                OnCancled();
            }
        }

        public virtual void OnCancled()
        {
        }

        public void Reset(global::Caliburn.Micro.IEventAggregator eventAggregator)
        {
            // The registration flag stops repeated Reset calls from subscribing this page again.
            if (!_isCancledHandlerRegistered)
            {
                global::Caliburn.Micro.EventAggregatorExtensions.Subscribe(eventAggregator, this);
                _isCancledHandlerRegistered = true;
            }

            IsCancled = false;
        }

        /// <summary>
        /// Delegates synchronously to Handle and returns an already completed task.
        /// </summary>
        public System.Threading.Tasks.Task HandleAsync(BaseEvent message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }

        public void Handle(BaseEvent message)
        {
            if (message.EventType == EventType.PROJECT_CLOSED_EVENT || message.EventType == EventType.PROJECT_LOADED_EVENT)
            {
                // The flag is set on the UI thread, so OnCancled overrides and bound views see the
                // change there.
                DispatcherHelper.ExecuteOnUiThreadAsyncSupportTestingAsync(() => { IsCancled = true; });
            }
        }
    }
}
