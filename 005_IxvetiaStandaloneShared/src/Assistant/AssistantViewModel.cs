/*
 * Runs a multi-page wizard that a host service shows and hides. Open builds the pages once through
 * AddPages, shows the assistant and starts a 1.2-second timer, then opens either the first page
 * or, on a reopen, the page where the user left off. Pages advance through NextPage, which the
 * user or the timer can call once a page reports its goal reached; on the last page the derived
 * WizardFinished decides whether the wizard ends. After every state change,
 * UpdateAssistantAndPages refreshes all pages and raises the change notifications the view binds
 * to. EndWizard hides the assistant and stops the timer; it runs on finish and on a project-closed
 * event.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using Caliburn.Micro;
using log4net;
using ILog = log4net.ILog;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;

namespace Ixvetia.Standalone.Shared.Assistant
{
    /// <summary>
    /// Derived classes supply the name, the pages and the finish and cancel handling; this base
    /// keeps paging, visibility and the goal timer.
    /// </summary>
    public abstract class AssistantViewModel : GlobalisedScreen, IHandle<BaseEvent>
    {
        protected readonly ILog _Logger;
        public abstract string AssistantName { get; }
        public abstract void WizardEndedOrCancled();
        public abstract bool WizardFinished();

        public abstract void AddPages();
        public AssistantPageViewModel CurrentPage { get; set; }
        public ConfigurationProfile ConfigurationProfile { get; private set; }
        public IAssistantFunctionService AssistantService { get; private set; }

        public delegate void OnUpdate();
        public event OnUpdate OnAssistantUpdate;
        private bool Opened { get; set; }


        public GridLength AssistantHeight { get; set; }

        public T GetPage<T>() where T : AssistantPageViewModel
        {
            // Matches the exact runtime type only, so a subclass of T is not found; returns null
            // when no such page exists.
            return (T)Pages.FirstOrDefault(p => p.GetType() == typeof(T));
        }


        public bool IsMustCloseWhenProjectClosed { get; } = true;
        public ObservableCollection<AssistantPageViewModel> Pages { get; set; } = new ObservableCollection<AssistantPageViewModel>();

        readonly DispatcherTimer _GoalReachedTimer = new DispatcherTimer();



        public virtual bool IsAssistantShowName { get { return true; } }

        public AssistantViewModel()
        {
            _Logger = new DefaultLoggerAdapter(GetType());
            // AssistantName is read from the base constructor, so a derived override runs before
            // the derived constructor body has set anything.
            DisplayName = AssistantName;
            _GoalReachedTimer.Tick += _GoalReachedTimer_Tick;
            _GoalReachedTimer.Interval = TimeSpan.FromMilliseconds(1200);
        }

        private void _GoalReachedTimer_Tick(object sender, EventArgs e)
        {
            // The tick also refreshes IsNextPageAllowed so the view's Next button follows page
            // state between user actions.
            if (CurrentPage == null) return;
            NotifyOfPropertyChange(() => IsNextPageAllowed);
            // Auto-advances once the page reports its goal; NextPage still checks
            // IsNextPageAllowed before moving.
            if (CurrentPage.TestIsPageGoalReached())
                NextPage();
        }

        public void ShowRibbonMenu(string key)
        {
            AssistantService?.RibbonEditMenuShow(key);

        }

        public void Open(ConfigurationProfile configurationProfile, IAssistantFunctionService service)
        {
            ConfigurationProfile = configurationProfile;

            AssistantService = service;
            // Subscribed so a project close ends the assistant (Handle); a repeated subscription is ignored.
            EventAggregator?.Subscribe(this);
            // Pages are built only when the list is empty, so reopening keeps the existing page
            // objects and their state.
            if (Pages.Count == 0)
                AddPages();

            ShowAssistant();
            // Opened tells a first open, which starts at the first page, from a resume, which
            // reopens CurrentPage with true.
            if (!Opened)
            {
                Opened = true;
                CurrentPage = Pages.FirstOrDefault();
                AssistantHeight = CurrentPage.PageHeight;
                CurrentPage.Open(false);
                if (!CurrentPage.IsWantsTreeView)
                {
                    ShowRibbonMenu("RIBBONBAR_EDIT_TAB_MAPS_GROUP_MAPCOLLECTION");
                }
            }
            else
            {
                AssistantHeight = CurrentPage.PageHeight;
                CurrentPage.Open(true);
                if (!CurrentPage.IsWantsTreeView)
                {
                    ShowRibbonMenu("RIBBONBAR_EDIT_TAB_MAPS_GROUP_MAPCOLLECTION");
                }
            }
            UpdateAssistantAndPages();
        }

        public void NextPage()
        {
            // Without a current page or before the page allows it, nothing moves and no update is
            // raised.
            if (CurrentPage == null || !IsNextPageAllowed) return;

            if (CurrentPage.IsLastPage)
            {
                // If WizardFinished returns false, the wizard stays on the last page and only the
                // refresh below runs.
                if (WizardFinished())
                {
                    AssistantService.NotificationService.ShowNotificationByMessage(NotificationType.Info, string.Format(GlobalisationHelper.LocaliseString("WIZARD_FINISHED_SUCCESS"), AssistantName));
                    EndWizard();
                }
            }
            else
            {
                // Uses PageNr as the index into Pages: a page with PageNr 0 leads to Pages[1], so
                // page numbers must match list positions.
                CurrentPage = Pages[CurrentPage.PageNr + 1];
                AssistantHeight = CurrentPage.PageHeight;
                CurrentPage.Open(false);
                if (!CurrentPage.IsWantsTreeView)
                {
                    ShowRibbonMenu("RIBBONBAR_EDIT_TAB_MAPS_GROUP_MAPCOLLECTION");
                }
            }

            UpdateAssistantAndPages();
        }

        public bool IsNextPageAllowed => CurrentPage?.IsNextPageAllowed ?? false;

        public bool IsNextPageVisible => CurrentPage?.IsNextPageVisible ?? false;
        public bool IsLastPage => CurrentPage?.IsLastPage ?? false;

        public IEventAggregator EventAggregator => AssistantService.EventAggregator;
        public void EndWizard()
        {
            // Clearing Opened makes the next Open start again at the first page instead of
            // resuming.
            Opened = false;
            WizardEndedOrCancled();
            HideAssistant();
            UpdateAssistantAndPages();
        }

        public void UpdateAssistantAndPages()
        {
            // Each page is refreshed and told to subscribe its events on every update, iterating
            // over a copy of the list.
            Pages.ToList().ForEach(p =>
            {
                p.UpdatePage();
                p.UpdatePageingProperties();
                p.SubscribeEvents();
            });
            NotifyOfPropertyChange(() => IsNextPageVisible);
            NotifyOfPropertyChange(() => Opened);
            NotifyOfPropertyChange(() => AssistantName);
            NotifyOfPropertyChange(() => IsNextPageAllowed);
            NotifyOfPropertyChange(() => AssistantHeight);
            NotifyOfPropertyChange(() => CurrentPage);
            NotifyOfPropertyChange(() => IsLastPage);
            NotifyOfPropertyChange(() => Pages);
            OnAssistantUpdate?.Invoke();
        }

        public void AddPage(AssistantPageViewModel page)
        {
            // The back reference is set even when the page is already in the list; only new pages
            // trigger a refresh.
            page.Assistant = this;
            if (!Pages.Contains(page))
            {
                Pages.Add(page);
                UpdateAssistantAndPages();
            }
        }

        public void RemovePage(AssistantPageViewModel page)
        {
            if (Pages.Contains(page))
            {
                Pages.Remove(page);
                UpdateAssistantAndPages();
            }
        }

        public void RemovePage<T>() where T : AssistantPageViewModel
        {
            // When no page of type T exists, GetPage gives null, which Contains does not find, so
            // nothing happens.
            RemovePage(GetPage<T>());
        }



        public void ShowAssistant()
        {
            AssistantService.ShowAssistant(this);
            // The goal timer runs only while the assistant is shown; HideAssistant stops it.
            _GoalReachedTimer.Start();
        }

        public void HideAssistant()
        {
            AssistantService.HideAssistant();
            _GoalReachedTimer.Stop();
        }

        /// <summary>
        /// Completes synchronously by delegating to Handle.
        /// </summary>
        public System.Threading.Tasks.Task HandleAsync(BaseEvent message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }

        public void Handle(BaseEvent message)
        {
            // IsMustCloseWhenProjectClosed is get-only and initialised to true, so a project close
            // always ends the wizard.
            if (message.EventType == EventType.PROJECT_CLOSED_EVENT && IsMustCloseWhenProjectClosed)
                EndWizard();

        }

    }
}
