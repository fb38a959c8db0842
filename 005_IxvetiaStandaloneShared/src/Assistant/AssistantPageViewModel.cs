/*
 * Base for one page of a multi-page assistant. Position and state flags are derived from the
 * Assistant's Pages list and CurrentPage, while subclasses supply height, name, navigation flags
 * and the Open, TestIsPageGoalReached and UpdatePage behaviour. SubscribeEvents attaches the page
 * to the Assistant's event aggregator at most once.
 */
namespace Ixvetia.Standalone.Shared.Assistant
{
    using System.Linq;
    using System.Windows;
    using Ixvetia.Shared.LoggerAdapter;
    using Ixvetia.Standalone.Shared.Caliburn;

    public abstract class AssistantPageViewModel : GlobalisedScreen
    {
        public AssistantViewModel Assistant { get; set; }

        public IAssistantFunctionService AssistantService { get { return Assistant?.AssistantService; } }

        public bool IsCurrentPage { get { return Assistant != null && Assistant.CurrentPage == this; } }

        public bool IsLastPage { get { return Assistant != null && Assistant.Pages.LastOrDefault() == this; } }

        /// <summary>
        /// Compares indexes in Assistant.Pages: with the current page at index 1, the page at index
        /// 2 is not yet opened.
        /// </summary>
        public bool IsNotYetOpenedPage { get { return PageNr > Assistant.CurrentPage.PageNr; } }

        /// <summary>
        /// True for pages before the current one, e.g. index 0 when the current page is at index 1.
        /// </summary>
        public bool IsDonePage { get { return !IsNotYetOpenedPage && !IsCurrentPage; } }

        /// <summary>
        /// Zero-based index of this page in Assistant.Pages; 0 when Assistant is null.
        /// </summary>
        public int PageNr { get { return Assistant?.Pages.IndexOf(Assistant.Pages.FirstOrDefault(p => p == this)) ?? 0; } }

        public bool IsFirstPage { get { return Assistant != null && Assistant.Pages.FirstOrDefault() == this; } }

        public abstract GridLength PageHeight { get; }

        public abstract string PageName { get; }

        public virtual bool IsWantsTreeView { get { return true; } }

        public abstract bool IsNextPageAllowed { get; }

        public abstract bool IsNextPageVisible { get; }

        protected readonly DefaultLoggerAdapter _Logger;
        
        private bool _HasBeenSubscribeToEventAggregator;

        public AssistantPageViewModel()
        {
            // GetType returns the runtime subclass, so log entries name the concrete page type.
            _Logger = new DefaultLoggerAdapter(GetType());
        }

        public abstract void Open(bool isReOpened);

        public void SubscribeEvents()
        {
            // The flag stops a second subscription; with a null aggregator nothing is recorded, so
            // a later call can still subscribe.
            if (!_HasBeenSubscribeToEventAggregator
                && Assistant.EventAggregator != null)
            {
                global::Caliburn.Micro.EventAggregatorExtensions.Subscribe(Assistant.EventAggregator, this);
                _HasBeenSubscribeToEventAggregator = true;
            }
        }
        
        public void ShowRibbonMenu(string key)
        {
            Assistant.ShowRibbonMenu(key);
        }

        public abstract bool TestIsPageGoalReached();

        public abstract void UpdatePage();

        /// <summary>
        /// These flags are computed from Assistant state and have no setters that notify, so
        /// bindings refresh only when this runs after CurrentPage or Pages change.
        /// </summary>
        public void UpdatePageingProperties()
        {
            NotifyOfPropertyChange(() => IsWantsTreeView);
            NotifyOfPropertyChange(() => IsNextPageAllowed);
            NotifyOfPropertyChange(() => IsNextPageVisible);
            NotifyOfPropertyChange(() => IsDonePage);
            NotifyOfPropertyChange(() => IsCurrentPage);
            NotifyOfPropertyChange(() => IsNotYetOpenedPage);
            NotifyOfPropertyChange(() => IsLastPage);
            NotifyOfPropertyChange(() => PageNr);
            NotifyOfPropertyChange(() => PageName);
        }
    }
}
