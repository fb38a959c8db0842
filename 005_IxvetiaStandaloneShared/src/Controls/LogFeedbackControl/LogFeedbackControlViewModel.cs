/*
 * Runs a caller-supplied job on a background thread while keeping a timed list of status messages
 * for display, and closes itself when a project is loaded or closed or when an unrelated ribbon
 * action runs. Reset or ResetAsync stores the ribbon predicate, subscribes to the event
 * aggregator, clears the list, locks the ribbon bar and tree view, then runs the job. SetupAfter
 * then fixes the last message's duration and unlocks the UI. While the job runs, StatusChanged
 * closes the open message by timing it against _lastTimestampMs and appends a new one. HasError
 * comes from the job's boolean result or from a caught exception.
 */
using log4net;
using ILog = log4net.ILog;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Component.Project.RibbonActions;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Controls.LogFeedbackControl.Model;
using Ixvetia.Standalone.Shared.Event;
using Dependency = Unity.DependencyAttribute;
using Caliburn.Micro;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.XmlModel;
using System.Windows;

namespace Ixvetia.Standalone.Shared.Controls.LogFeedbackControl
{
    public class LogFeedbackControlViewModel : GlobalisedScreen, IHandle<BaseEvent>, IHandle<Event<IBaseRibbonAction>>
    {
        /// <summary>
        /// Filled by Unity property injection; both services must be set before Reset or ResetAsync
        /// is called.
        /// </summary>
        [Dependency] public INotificationService NotificationService { get; set; }
        [Dependency] public IEventAggregator EventAggregator { get; set; }

        private readonly ILog _logger = new DefaultLoggerAdapter<LogFeedbackControlViewModel>();

        private readonly ObservableCollection<StatusMessage> _statusMessages = new ObservableCollection<StatusMessage>();
        private string _title;
        private bool _hasError = false;
        private bool _isRunning = false;
        private bool _showButton = true;
        /// <summary>
        /// Set on each Reset; it decides whether an executed ribbon action lets this screen stay
        /// open.
        /// </summary>
        private Func<IBaseRibbonAction, bool> _isRibbonAction;

        /// <summary>
        /// Unix time in milliseconds at which the currently open status message started.
        /// </summary>
        private long _lastTimestampMs;

        /*
         * ctors
         */

        public LogFeedbackControlViewModel() { }

        /* 
         * Props
         */

        public string Title
        {
            get => _title;
            private set => _title = value;
        }

        public ObservableCollection<StatusMessage> StatusMessages => _statusMessages;

        public double TotalDurationM
        {
            get
            {
                // Reads the running total kept only on the last message; earlier messages keep
                // older totals. A DurationTotalS of 120 gives 2.
                if (StatusMessages.LastOrDefault() != null) return StatusMessages.LastOrDefault().DurationTotalS / 60;
                return 0;
            }
        }

        public string ResultMessage
        {
            get
            {
                if (!HasError) return GlobalisationHelper.LocaliseString(Resources.GlobalisationStrings.EXEUTION_SUCCESFULL, null);
                return GlobalisationHelper.LocaliseString(Resources.GlobalisationStrings.EXEUTION_FAILED, null);
            }
        }

        public bool HasError
        {
            get => _hasError;
            set
            {
                _hasError = value;
                NotifyOfPropertyChange(() => HasError);
                // ResultMessage is derived from HasError, so it is announced with it.
                NotifyOfPropertyChange(() => ResultMessage);

            }
        }

        public bool IsRunning
        {
            get => _isRunning;
            set
            {
                _isRunning = value;
                NotifyOfPropertyChange(() => IsRunning);
            }
        }

        public bool ShowButton
        {
            get => _showButton;
            set
            {
                _showButton = value;
                NotifyOfPropertyChange(() => ShowButton);
            }
        }

        /*
         * Functions
         */

        public async Task ResetAsync(IAssistantFunctionService assistantFunctionService, IProjectConfiguration projectConfig, Func<bool> executionFunction, string title, Func<IBaseRibbonAction, bool> isRibbonAction, bool closeOnExit = false)
        {
            // Assigned before subscribing, so a ribbon event delivered right after Subscribe never
            // meets an unset predicate.
            _isRibbonAction = isRibbonAction;

            EventAggregator.Subscribe(this);
            HasError = false;

            SetTitle(title);
            SetupBefore(assistantFunctionService);

            void Execute()
            {
                try
                {
                    // A false return counts as failure, just like an exception.
                    HasError = !executionFunction();
                }
                catch (Exception ex)
                {
                    // executionFunction should handile all exceptions
                    _logger.Error(string.Format(Resources.GlobalisationStrings.UNHANDLED_EXCEPTION_BY_BLINST_MSG, GetType(), ex.Message, ex.StackTrace));
                    AddNewStatusMessage(ex.Message ?? Resources.GlobalisationStrings.UNKNOWN_ERROR);
                    HasError = true;
                    NotificationService.ShowNotificationByException(NotificationType.Debug, ex, false);
                }

                // Runs after success and failure alike, so the UI is always unlocked and IsRunning
                // cleared.
                SetupAfter(assistantFunctionService, closeOnExit);
            }

            // The job runs off the UI thread; this method completes only when the job and
            // SetupAfter are done.
            await Task.Run(Execute);
        }

        public void Reset(IAssistantFunctionService assistantFunctionService, IProjectConfiguration projectConfig, Func<bool> executionFunction, string title, Func<IBaseRibbonAction, bool> isRibbonAction, bool closeOnExit = false)
        {
            // Same sequence as ResetAsync, but the caller does not wait for the job to finish.
            _isRibbonAction = isRibbonAction;
            
            EventAggregator.Subscribe(this);
            HasError = false;

            SetTitle(title);

           
            SetupBefore(assistantFunctionService);

            void Execute()
            {
                try
                {
                    HasError = !executionFunction();
                }
                catch (Exception ex)
                {
                    // executionFunction should handile all exceptions
                    _logger.Error(string.Format(Resources.GlobalisationStrings.UNHANDLED_EXCEPTION_BY_BLINST_MSG, GetType(), ex.Message, ex.StackTrace));
                    AddNewStatusMessage(ex.Message ?? Resources.GlobalisationStrings.UNKNOWN_ERROR);
                    HasError = true;
                    NotificationService.ShowNotificationByException(NotificationType.Debug, ex, false);
                }

                SetupAfter(assistantFunctionService, closeOnExit);
            }

            // The task is started and not awaited, so Reset returns as soon as the UI is locked
            // and the list cleared.
            Task.Run(Execute);
        }

        private void SetTitle(string title)
        {
            Title = title;
            NotifyOfPropertyChange(() => Title);
        }

        public void Close()
        {
            // Closing is started but not awaited.
            TryCloseAsync();
        }

        private void SetupBefore(IAssistantFunctionService assistantFunctionService)
        {
            // Raised before the list is cleared, so the view shows the total of the previous run
            // until the first new message arrives.
            NotifyOfPropertyChange(() => TotalDurationM);

            assistantFunctionService.LockRibbonBarAndTreeView();

            IsRunning = true;
            // Starts timing the first message of the run; the clear below empties the list, and
            // the first StatusChanged then finds no message to close.
            _lastTimestampMs = TimeHelper.ToUnixTimestampMs();

            StatusMessages.Clear();
        }

        private void SetupAfter(IAssistantFunctionService assistantFunctionService, bool closeOnExit)
        {
            // Closes the duration of the final message at the end of the job.
            UpdateTotalStatusMessageTime(TimeHelper.ToUnixTimestampMs());

            assistantFunctionService.UnlockAll();
            IsRunning = false;

            if (closeOnExit)
            {
                Close();
            }
        }

        /// <summary>
        /// Calculates the <see cref="StatusMessage.DuratonMs"/> for the last status message and the <see ref="StatusMessage.DurationTotalMs"/> and updates the GUI
        /// </summary>
        /// <param name="currentTimestampMs"></param>
        private void UpdateTotalStatusMessageTime(long currentTimestampMs)
        {
            // With no messages there is nothing to time, so a run without status updates shows no
            // total.
            if (StatusMessages.Count <= 0) return;
            StatusMessages.LastOrDefault().DuratonMs = currentTimestampMs - _lastTimestampMs;
            // The total is the sum over all messages, including the one just measured. Example:
            // the first message took 500 ms and the current one started at 1000 and ends at 1500,
            // so its duration is 500 and the total is 1000.
            StatusMessages.LastOrDefault().DurationTotalMs = StatusMessages.Sum(a => a.DuratonMs);
            StatusMessages.LastOrDefault().IsCalculated = true;
            StatusMessages.LastOrDefault().Update();

            NotifyOfPropertyChange(() => TotalDurationM);
        }

        private void AddNewStatusMessage(string message)
        {
            // Collection changes go through the UI-thread helper because callers may run on the
            // background job thread.
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                // A new message starts with zero duration; it gets its real value only when the
                // next message arrives or the run ends.
                StatusMessages.Add(new StatusMessage
                {
                    Message = message,
                    DuratonMs = 0
                });
            }, false);
        }

        public void StatusChanged(string message)
        {
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                lock (this)
                {
                    var now = TimeHelper.ToUnixTimestampMs();
                    // The open message must be timed before the new one is added, otherwise the
                    // elapsed time would land on the new message.
                    UpdateTotalStatusMessageTime(now);
                    // The new message's timing starts at the same instant the previous one ended,
                    // so no time is lost between messages.
                    _lastTimestampMs = now;

                    AddNewStatusMessage(message);
                }
            }, false);
        }

        /// <summary>
        /// Caliburn's async handler delegates to the synchronous Handle and completes at once.
        /// </summary>
        public System.Threading.Tasks.Task HandleAsync(BaseEvent message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }

        public void Handle(BaseEvent message)
        {
            // A project load or close invalidates the feedback shown, so the screen closes.
            if (message.EventType == EventType.PROJECT_CLOSED_EVENT || message.EventType == EventType.PROJECT_LOADED_EVENT)
            {
                Close();
            }
        }

        public System.Threading.Tasks.Task HandleAsync(Event<IBaseRibbonAction> message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }

        public void Handle(Event<IBaseRibbonAction> message)
        {
            if (message.EventType != EventType.RIBBON_ACTION_EXECUTED) return;
            // Any executed ribbon action that the predicate from Reset rejects closes the screen;
            // accepted actions leave it open.
            if (!_isRibbonAction(message.Data))
            {
                Close();
            }
        }
    }
}
