/*
 * Drives a multi-page wizard: it builds the page list through AddPages, tracks the current page
 * and a history stack of visited pages, and holds a per-run State object whose summary chapters
 * pages fill in. A reset (on view load, on cancel, or on a project-closed event) creates a new
 * State, rebuilds the pages, clears the history and shows the first page. Navigation goes through
 * GetNextPage, NextPage and PreviousPage; each step ends in UpdateWizard. UpdateWizard posts
 * property notifications and a refresh of every page to the UI thread. Reaching the last page
 * starts a background check whose result sets IsWizardFinishAllowed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO.Abstractions;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Caliburn.Micro;
using log4net;
using ILog = log4net.ILog;
using Dependency = Unity.DependencyAttribute;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Event;
using Unity;
using Ixvetia.Globalisation;

namespace Ixvetia.Standalone.Shared.Wizard
{
    public abstract class WizardViewModel<T>
        : GlobalisedScreen, IHandle<BaseEvent>
        where T : WizardState
    {
        #region Members

        private readonly ILog _log = new DefaultLoggerAdapter<WizardViewModel<T>>();
        private ConfigurationProfile _configurationProfile;
        private IMessageDialogService _messageDialogService;
        private INotificationService _notificationService;
        private UnityContainer _container;
        private IFileSystem _fileSystem;
        private IEventAggregator _eventAggregator;
        private T _state;
        private bool _eventSubscribed;
        private Exception _lastException;
        /// <summary>
        /// Holds pages in display order; GetNextPage, the allow properties and AddPageBeforeLast
        /// rely on first and last positions here.
        /// </summary>
        private readonly ObservableCollection<WizardPageViewModel<WizardViewModel<T>, T>> _pages =
            new ObservableCollection<WizardPageViewModel<WizardViewModel<T>, T>>();

        /// <summary>
        /// Works as a stack of visited pages: NextPage pushes the page being left, and PreviousPage
        /// pops the most recent one.
        /// </summary>
        private readonly List<WizardPageViewModel<WizardViewModel<T>, T>> _previousPages =
            new List<WizardPageViewModel<WizardViewModel<T>, T>>();

        private WizardPageViewModel<WizardViewModel<T>, T> _currentPage;
        private bool _wizardFinishAllowed;
        protected bool _Cancled;
        /// <summary>
        /// Read by the allow properties; Opened writes the field directly when no cursor change is
        /// wanted, which also skips the IsBusy notification.
        /// </summary>
        private bool _isBusy;
        public abstract bool IsMustCloseWhenProjectClosed { get; }
        #endregion Members

        #region Properties

        /// <summary>
        /// Unity sets these properties by property injection after the object is constructed, so
        /// none of them is available inside the constructor.
        /// </summary>
        [Dependency]
        public ConfigurationProfile ConfigurationProfile
        {
            get => _configurationProfile;
            set => _configurationProfile = value;
        }

        [Dependency]
        public IMessageDialogService MessageDialogService
        {
            get => _messageDialogService;
            set => _messageDialogService = value;
        }

        [Dependency]
        public virtual INotificationService NotificationService
        {
            get => _notificationService;
            set => _notificationService = value;
        }

        [Dependency]
        public UnityContainer Container
        {
            get => _container;
            set => _container = value;
        }

        [Dependency]
        public IFileSystem FileSystem
        {
            get => _fileSystem;
            set => _fileSystem = value;
        }

        [Dependency]
        public virtual IEventAggregator EventAggregator
        {
            get => _eventAggregator;
            set => _eventAggregator = value;
        }

        public virtual T State
        {
            get => _state;
            private set => _state = value;
        }

        [GlobalisationUpdateScreenProperty]
        public abstract string WizardName { get; }

        public virtual bool IsResetOnlyInsteadOfCloseWizardOnCancel => false;

        public virtual bool IsShowWizardName => true;

        #endregion Properties

        #region Construction

        protected WizardViewModel()
        {
            // WizardName and CreateState are abstract and are called here from the base
            // constructor. Their overrides therefore run before the derived class's constructor
            // body and must not depend on anything it sets.
            ResourceLoaderForTests.LoadResourcesForTests();

            DisplayName = WizardName;
            State = CreateState();
        }

        public abstract T CreateState();

        #endregion Construction

        #region EventAggregator

        protected virtual void Initialise()
        {
            // Guards against subscribing the same instance twice when Initialise is called
            // repeatedly.
            if (!_eventSubscribed)
            {
                EventAggregator?.Subscribe(this);
            }

            _eventSubscribed = true;
        }

        private void EventSubscribedIsSetFixPositionGetWhereClausError()
        {
            // Only informs the user through a notification; it does not stop the wizard from
            // opening.
            if (!_eventSubscribed)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Info,
                    string.Format(Wgt.Properties.Resources.EventAggregatorIsNull,
                        GetType()));
            }
        }

        #endregion EventAggregator

        #region Events

        protected override void OnViewLoaded(object view)
        {
            // Each time the view loads, the wizard is fully rebuilt and reset, not resumed.
            OpenedFirstTimeInternal();
        }

        #endregion Events

        public bool IsStateCurrentState(T state)
        {
            // Compares by reference, so a state captured before ResetState no longer counts as
            // current afterwards.
            return ReferenceEquals(state, State);
        }

        public void Opened()
        {
            Opened(true);
        }

        public void Opened(bool setMouse)
        {
            EventSubscribedIsSetFixPositionGetWhereClausError();

            // Nothing is done until a reset has set a current page.
            if (CurrentPage == null)
            {
                return;
            }

            // Rebuilds the history from a copy. Pages are re-added in order until one reports that
            // it must be opened again; that page becomes current and later entries are dropped.
            // Example: history [A, B, C], B needs reopening, so history becomes [A, B] and B is
            // current.
            var previousPages = new List<WizardPageViewModel<WizardViewModel<T>, T>>(PreviousPages);
            PreviousPages.Clear();

            // With setMouse the IsBusy property is used, which also switches the cursor on the UI
            // thread; otherwise only the field changes.
            if (setMouse)
            {
                IsBusy = true;
            }
            else
            {
                _isBusy = true;
            }

            foreach (var previousPage in previousPages)
            {
                PreviousPages.Add(previousPage);
                if (!previousPage.IsPageOpenNeeded())
                {
                    continue;
                }

                RemoveSummaryStateAfterPageStatusName(previousPage);
                CurrentPage = previousPage;
                NotificationService.ShowNotificationByMessage(NotificationType.Info,
                    string.Format(GlobalisationHelper.LocaliseString(Wgt.Properties.Resources.PageOpenedAgain, null),
                        previousPage.PageName));
                break;
            }

            // Clears summary data for each page cut off from the history by the loop above.
            previousPages
                .Where(x => !PreviousPages.Contains(x))
                .ToList()
                .ForEach(x => RemoveSummaryStateAfterPageStatusName(x));

            if (setMouse)
            {
                IsBusy = false;
            }
            else
            {
                _isBusy = false;
            }

            if (CurrentPage.IsPageOpenNeeded())
            {
                TestWizardPageOpened();

                CurrentPage.UpdatePage();
                // The reopen warning is shown only for pages already opened once, and only if the
                // page asks for it. FirstTimeOpened is cleared right after, so the first opening
                // never warns.
                if (!CurrentPage.FirstTimeOpened && CurrentPage.IsShowWarningWhenReopened)
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Info,
                        string.Format(
                            GlobalisationHelper.LocaliseString(
                                Wgt.Properties.Resources.PageIsReopenedAgainInformYourSelf, null),
                            CurrentPage.PageName));
                }

                CurrentPage.FirstTimeOpened = false;
                CurrentPage.OpenedFirstTimeOrPageNotValidAfterWizardClosedCatchException();
            }

            CurrentPage.Opened();

            // Reset on every open; CancelWizard therefore sets the cancelled flag only after its
            // own call into this method.
            _Cancled = false;
            NotifyOfPropertyChange(() => IsCancled);

            UpdateWizard();
        }

        private void OpenedFirstTimeInternal(bool setMouse = false)
        {
            // Clears summary data before the state is replaced.
            Pages.ToList().ForEach(x => RemoveSummaryStateAfterPageStatusName(x));

            if (setMouse)
            {
                IsBusy = false;
            }
            else
            {
                _isBusy = false;
            }

            // Replaces State before AddPages, so the new pages attach to the new state object.
            ResetState();

            Pages.Clear();
            AddPages();

            PreviousPages.Clear();
            CurrentPage = Pages.FirstOrDefault();
            Pages.ToList().ForEach(x => x.Wizard = this);

            // A wizard whose AddPages adds nothing cannot be shown, so this is raised as a
            // GuiException naming the concrete wizard type.
            if (CurrentPage == null)
            {
                throw new GuiException(string.Format(Wgt.Properties.Resources.NotAllAddWizardPagesAreImplemented,
                    GetType().Name));
            }

            Opened(setMouse);

            UpdateWizard();
        }

        public void ResetState()
        {
            State = CreateState();
            UpdateWizard();
        }

        public void ShowException(Exception ex)
        {
            // Storing the exception blocks IsNextPageAllowed and IsFinishAllowedVisible until
            // ClearException or PreviousPage resets it.
            LastException = ex;
            // Shown at Info level; the full message and stack trace go to the log as an error.
            NotificationService.ShowNotificationByMessage(NotificationType.Info, ex.Message);
            _log.Error(string.Format(@"[{0}] Exception occured.

Message:
{1}

StackTrace:
{2}", GetType(), ex.Message, ex.StackTrace));
            NotifyOfPropertyChange(() => LastException);
        }

        public void ClearException()
        {
            LastException = null;
            NotifyOfPropertyChange(() => LastException);
            // Lets the current page re-run its own check after the error is cleared; CurrentPage
            // must be set here.
            CurrentPage.OpenedFirstTimeOrPageNotValidAfterWizardClosedCatchException();
        }

        public Exception LastException
        {
            get => _lastException;
            private set => _lastException = value;
        }

        /// <summary>
        /// True only with no pending exception, not busy, and a current page that allows moving on
        /// and is not the last. Example: on the last of three pages this is false, and
        /// IsFinishAllowedVisible applies instead.
        /// </summary>
        public bool IsNextPageAllowed =>
            LastException == null &&
            !_isBusy &&
            CurrentPage != null && CurrentPage.IsNextPageAllowed() &&
            CurrentPage != Pages.LastOrDefault();

        public bool IsPreviousPageAllowed =>
            !_isBusy &&
            CurrentPage != null && CurrentPage != Pages.FirstOrDefault();

        /// <summary>
        /// Visible when the page asks for it, or on the last page when that page would allow moving
        /// on.
        /// </summary>
        public bool IsFinishAllowedVisible => LastException == null &&
                                              !_isBusy &&
                                              CurrentPage != null &&
                                              (CurrentPage.IsFinishVisible() ||
                                               (CurrentPage.IsNextPageAllowed() &&
                                                CurrentPage == Pages.LastOrDefault()));

        public virtual ObservableCollection<WizardPageViewModel<WizardViewModel<T>, T>> Pages => _pages;

        public List<WizardPageViewModel<WizardViewModel<T>, T>> PreviousPages => _previousPages;

        /// <summary>
        /// Only the first summary page is returned if several exist.
        /// </summary>
        public WizardSummaryViewModel<WizardViewModel<T>, T> SummaryPage =>
            Pages.OfType<WizardSummaryViewModel<WizardViewModel<T>, T>>().FirstOrDefault();

        public WizardPageViewModel<WizardViewModel<T>, T> GetNextPage()
        {
            // Returns null when navigation is blocked, which NextPage turns into a GuiException.
            if (!IsNextPageAllowed)
            {
                return null;
            }

            // Targets are tried in priority order: summary page, a page matching a requested type,
            // an explicit index, then the following page.
            if (CurrentPage.IsNextTypeSummary() && SummaryPage != null)
            {
                return SummaryPage;
            }

            var nextType = CurrentPage.GetNextPageType();
            if (nextType != null)
            {
                // IsInstanceOfType also matches subclasses of the requested type; the first match
                // in page order wins.
                return Pages.Where(x => nextType.IsInstanceOfType(x)).FirstOrDefault();
            }

            var pageNr = CurrentPage.GetNextPageNr();
            if (pageNr != null)
            {
                // An index outside Pages throws ArgumentOutOfRangeException.
                return Pages[(int)pageNr];
            }

            // Example: Pages [A, B, C] with B current gives index 1, so C is returned; for C,
            // index 2 + 1 equals Count and null is returned.
            var index = Pages.IndexOf(CurrentPage);
            if (index >= 0 && index + 1 < Pages.Count)
            {
                return Pages[index + 1];
            }

            return null;
        }

        public WizardPageViewModel<WizardViewModel<T>, T> CurrentPage
        {
            get => _currentPage;
            set
            {
                _currentPage = value;
                // Every assignment, including reverting to a previous page, re-runs the last-page
                // finish check.
                TestWizardPageOpened();
            }
        }

        public void TestWizardPageOpened()
        {
            //  Wenn wir am ende sind als Test ob fertig
            if (Pages.Count > 0 && CurrentPage == Pages.LastOrDefault())
            {
                // WizardFinishPageOpened runs on a thread-pool thread, so overrides must not touch
                // UI objects directly. Exceptions and the final notification are sent back to the
                // UI thread.
                Task.Run(() =>
                {
                    try
                    {
                        IsBusy = true;
                        IsWizardFinishAllowed = WizardFinishPageOpened();
                    }
                    catch (Exception ex)
                    {
                        Execute.BeginOnUIThread(() => ShowException(ex));
                    }
                    finally
                    {
                        IsBusy = false;
                    }
                    // Raised after the finally block, so bindings see the new value after IsBusy
                    // has been set back to false.
                    Execute.BeginOnUIThread(() => NotifyOfPropertyChange(() => IsWizardFinishAllowed));
                });
            }
        }

        public void AddPageBeforeLast(WizardPageViewModel<WizardViewModel<T>, T> page,
            bool onlyAddIfTypeNotExisting = false)
        {
            // Inserts before the current last page, e.g. [A, B, Summary] becomes [A, B, X,
            // Summary]. On an empty list the position is -1, so the page is appended.
            AddPage(page, Pages.Count - 1, onlyAddIfTypeNotExisting);
        }

        public void AddPage(WizardPageViewModel<WizardViewModel<T>, T> page, int position = -1,
            bool onlyAddIfTypeNotExisting = false)
        {
            // Compares exact runtime types, so a subclass of an existing page type still gets
            // added.
            if (onlyAddIfTypeNotExisting && Pages.Any(x => x.GetType() == page.GetType()))
            {
                return;
            }

            if (position > -1)
            {
                // Any position from 0 to Count is valid; a larger one throws.
                Pages.Insert(position, page);
            }
            else
            {
                Pages.Add(page);
            }

            // Back-reference set for every added page, whether inserted or appended.
            page.Wizard = this;
        }

        public void RemovePage(Type pageType)
        {
            // Copied to a list first so the collection is not changed while it is being
            // enumerated. Matching is by exact type.
            Pages.Where(x => x.GetType() == pageType).ToList().ForEach(x => Pages.Remove(x));
        }

        public void RemoveSummaryPage()
        {
            if (Pages.Contains(SummaryPage))
            {
                Pages.Remove(SummaryPage);
            }
        }

        public void AddSummaryPage()
        {
            if (Pages == null)
            {
                throw new GuiException(string.Format("Wizard {0} has no pages defined",
                    GetType().Name));
            }

            // Removes any existing summary first, then appends a new one so it sits at the end.
            RemoveSummaryPage();
            AddPage(new WizardSummaryViewModel<WizardViewModel<T>, T>());
        }

        public void NextPage()
        {
            // Throws when GetNextPage returns null, whether navigation is blocked or no target
            // exists.
            var currentPageVisible = GetNextPage();
            if (currentPageVisible == null)
            {
                throw new GuiException(string.Format("Wizard {0} has no visible pages next to current page.",
                    GetType().Name));
            }

            //  Vorherige setzen bzw.
            CurrentPage?.NextPageOpened();
            // GetNextPage returns null when CurrentPage is null, so a non-null page is pushed
            // here.
            PreviousPages.Add(CurrentPage);
            CurrentPage = currentPageVisible;

            CurrentPage.UpdatePage();
            // If the page just left had changes, its flag is reset and the new page re-runs its
            // own check on the updated state.
            if (PreviousPages.LastOrDefault().HasChanges)
            {
                PreviousPages.LastOrDefault().HasChanges = false;
                CurrentPage.OpenedFirstTimeOrPageNotValidAfterWizardClosedCatchException();
            }

            UpdateWizard();
        }

        public void PreviousPage()
        {
            var currentPageVisible = PreviousPages.LastOrDefault();
            if (currentPageVisible == null)
            {
                throw new GuiException(string.Format(
                    "Wizard {0} has no previous pages visible next to current page.", GetType().Name));
            }

            // Moving back drops any pending exception; UpdateWizard below raises the notification
            // for it.
            LastException = null;
            CurrentPage = currentPageVisible;
            // Pops after assigning, so the setter's finish check runs with the target page already
            // current.
            PreviousPages.RemoveAt(PreviousPages.Count - 1);

            UpdateWizard();
        }

        private void RemoveSummaryStateAfterPageStatusName(
            WizardPageViewModel<WizardViewModel<T>, T> page)
        {
            // A null page does nothing. Otherwise every summary chapter is emptied and removed
            // from State, whichever page is passed.
            if (page == null)
            {
                return;
            }

            State.SummaryChapters.ToList().ForEach(summaryChapter =>
            {
                summaryChapter.Value.Items.Clear();
                State.SummaryChapters.Remove(summaryChapter.Key);
            });

            UpdateWizard();
        }

        public void RemoveSummaryChaper(object owner, string chapterNameKey,
            bool updateWizardAndPages = true)
        {
            // A missing chapter returns early without triggering UpdateWizard.
            if (!State.SummaryChapters.ContainsKey(chapterNameKey))
            {
                return;
            }

            SummaryChapter summaryChapter = State.SummaryChapters[chapterNameKey];
            summaryChapter.Items.Clear();
            State.SummaryChapters.Remove(chapterNameKey);

            if (updateWizardAndPages)
            {
                UpdateWizard();
            }
        }

        public void RemoveSummaryValue(object owner, string chapterNameKey, string itemNameKey,
            bool updateWizardAndPages = true)
        {
            // Locks on the chapter dictionary, as SetSummaryValue does. UpdateWizard runs after
            // the lock is released.
            lock (State.SummaryChapters)
            {
                if (!State.SummaryChapters.ContainsKey(chapterNameKey))
                {
                    return;
                }

                SummaryChapter summaryChapter = State.SummaryChapters[chapterNameKey];
                if (!summaryChapter.Items.ContainsKey(itemNameKey))
                {
                    return;
                }

                summaryChapter.Items.Remove(itemNameKey);
            }

            if (updateWizardAndPages)
            {
                UpdateWizard();
            }
        }

        public virtual void SetSummaryValue(object owner, string chapterName, string itemNameKey,
            string itemValue, bool updateWizardAndPages = true, bool isChapterNameKey = true,
            bool isSummaryNameKey = true)
        {
            // A null item key is ignored; owner must be non-null because its runtime type is
            // stored.
            if (itemNameKey == null)
            {
                return;
            }

            lock (State.SummaryChapters)
            {
                // The chapter is created on first use, so its IsChapterNameKey comes from the
                // first call for that name; later calls do not change it.
                if (!State.SummaryChapters.ContainsKey(chapterName))
                {
                    State.SummaryChapters.Add(chapterName,
                        new SummaryChapter {ChapterNameValue = chapterName, IsChapterNameKey = isChapterNameKey});
                }

                SummaryChapter summaryChapter = State.SummaryChapters[chapterName];
                if (!summaryChapter.Items.ContainsKey(itemNameKey))
                {
                    summaryChapter.Items.Add(itemNameKey,
                        new SummaryItem
                        {
                            OwnerType = owner.GetType(),
                            ItemNameKey = itemNameKey,
                            Value = itemValue,
                            IsSummaryNameKey = isSummaryNameKey
                        });
                }
                else
                {
                    // Replaces the existing entry with a new item, so owner type and key flag are
                    // also overwritten.
                    summaryChapter.Items[itemNameKey] = new SummaryItem
                    {
                        OwnerType = owner.GetType(),
                        ItemNameKey = itemNameKey,
                        Value = itemValue,
                        IsSummaryNameKey = isSummaryNameKey
                    };
                }
            }

            if (updateWizardAndPages)
            {
                UpdateWizard();
            }
        }

        public void WizardFinishClicked()
        {
            // Only a true result from WizardFinish leads to the success message, the summary log
            // and the reset.
            if (WizardFinish())
            {
                //  Meldung mit der Info
                NotificationService.ShowNotificationByMessage(NotificationType.Success,
                    string.Format(GlobalisationHelper.LocaliseString(Wgt.Properties.Resources.WizardAreFinished, null),
                        WizardName));

                //  Summary auf dem Log wenn vorhanden
                if (SummaryPage != null)
                {
                    _log.Info(@"

        WizardFinish SummaryPageString:
" + SummaryPage.SummaryString);
                }

                // Resets the wizard after finishing. If the current page refuses CanCancel, the
                // reset is skipped.
                CancelWizard();
            }
        }

        public bool IsWizardFinishAllowed
        {
            get => _wizardFinishAllowed;
            set => _wizardFinishAllowed = value;
        }

        public bool IsCancled => _Cancled;

        public bool IsBusy
        {
            get => _isBusy;
            set
            {
                _isBusy = value;
                // The field is set at once, but cursor and notification are posted to the UI
                // thread, which reads the field when it runs. After a quick true-then-false, both
                // posts see false.
                Execute.BeginOnUIThread(() =>
                {
                    Mouse.OverrideCursor = _isBusy ? Mouses.WAIT : Mouses.ARROW;
                    NotifyOfPropertyChange(() => IsBusy);
                });
            }
        }

        public virtual void CancelWizard()
        {
            var lastPage = CurrentPage;
            // A page that refuses cancellation keeps the wizard as it is.
            if (lastPage != null && !lastPage.CanCancel())
            {
                return;
            }

            // Performs a full reset with cursor handling. Through Opened it sets _Cancled to
            // false, so the flag must be assigned after this call.
            OpenedFirstTimeInternal(true);
            // Example: with IsResetOnlyInsteadOfCloseWizardOnCancel false, IsCancled becomes true;
            // with true, the wizard only resets and stays open.
            _Cancled = !IsResetOnlyInsteadOfCloseWizardOnCancel;
            NotifyOfPropertyChange(() => IsCancled);
        }

        public virtual void UpdateWizard()
        {
            // Posted to the UI thread, so it may be called from background code. Each call queues
            // another full pass, including an UpdatePage on every page.
            Execute.BeginOnUIThread(() =>
            {
                NotifyOfPropertyChange(() => IsBusy);
                NotifyOfPropertyChange(() => WizardName);
                NotifyOfPropertyChange(() => IsNextPageAllowed);
                NotifyOfPropertyChange(() => IsPreviousPageAllowed);
                NotifyOfPropertyChange(() => IsFinishAllowedVisible);
                NotifyOfPropertyChange(() => State);
                NotifyOfPropertyChange(() => CurrentPage);
                NotifyOfPropertyChange(() => Pages);
                NotifyOfPropertyChange(() => LastException);

                Pages.ToList().ForEach(x =>
                {
                    x.UpdatePage();
                });
            });
        }

        /// <summary>
        /// Synchronous adapter for the event aggregator; the work is done in Handle.
        /// </summary>
        public System.Threading.Tasks.Task HandleAsync(BaseEvent message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }

        public void Handle(BaseEvent message)
        {
            // Other event types, and wizards that need not close, are ignored.
            if (message.EventType == EventType.PROJECT_CLOSED_EVENT && IsMustCloseWhenProjectClosed)
            {
                DispatcherHelper.ExecuteOnUiThreadAsyncSupportTestingAsync(() =>
                {
                    CancelWizard();
                    // Marks every page as never opened, so reopening later shows no reopen
                    // warning. This runs even if CancelWizard returned early.
                    Pages.Where(x => x != null).ToList().ForEach(x => { x.FirstTimeOpened = true; });
                });
            }
        }

        /// <summary>
        /// A true return counts as a successful finish; see WizardFinishClicked.
        /// </summary>
        public abstract bool WizardFinish();
        /// <summary>
        /// Called on a background thread each time the last page becomes current; its result sets
        /// IsWizardFinishAllowed.
        /// </summary>
        public abstract bool WizardFinishPageOpened();
        /// <summary>
        /// Called on every reset after Pages has been cleared; it must add at least one page, or
        /// the reset throws.
        /// </summary>
        public abstract void AddPages();
    }
}
