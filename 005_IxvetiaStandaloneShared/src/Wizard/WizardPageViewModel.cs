/*
 * Base class for one wizard page, whose pages live in Wizard.Pages and share one state object of
 * type C. A page's number, and whether it is first, last, current, done or not yet opened, is
 * computed on each read from its place in Wizard.Pages and the wizard's current page. UpdatePage
 * raises notifications so views refresh these values. Marking a page changed also marks every
 * later page changed. BackgroundOperation runs work on a task against the state captured at its
 * start and reports errors through the wizard.
 */
using Caliburn.Micro;
using System;
using System.Linq;
using System.Threading.Tasks;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Shared.Wizard
{
    public abstract class WizardPageViewModel<T,C> : GlobalisedScreen, IWizardPageViewModel
        where T : WizardViewModel<C>
        where C : WizardState
    {
        bool _HasChanges = true;
        T _Wizard;
        bool _FirstTimeOpened = true;

        protected WizardPageViewModel() : base()
        {
        }

        [GlobalisationUpdateScreenProperty]
        public abstract string PageName { get; } 

        public bool HasChanges
        {
            get => _HasChanges;
            set
            {
                _HasChanges = value;
                if (value)
                {
                    // This writes the backing field of later pages directly, so their setters do
                    // not cascade again. For example, setting page 1 as changed flags pages 2 and
                    // 3.
                    Wizard.Pages.Where( c=> c.PageNr > PageNr).ToList().ForEach( c=> c._HasChanges = true);
                }
            }
        }
        public C WizardState => Wizard.State;


        public bool IsCurrentPage => Wizard != null && ReferenceEquals(Wizard.CurrentPage, this);

        public bool IsLastPage => Wizard != null && ReferenceEquals(Wizard.Pages.LastOrDefault(), this);

        /// <summary>
        /// If Wizard or its current page is null, the lifted comparison gives false. The page then
        /// counts as done unless it is current.
        /// </summary>
        public bool IsNotYetOpenedPage => PageNr > Wizard?.CurrentPage?.PageNr;

        public bool IsDonePage => !IsNotYetOpenedPage && !IsCurrentPage; 

        public bool IsFirstPage => Wizard!=null && ReferenceEquals(Wizard.Pages.FirstOrDefault(), this);


        /// <summary>
        /// Matches the page by reference rather than Equals, then takes that element's index. With
        /// no wizard set, the result is 0.
        /// </summary>
        public int PageNr => (Wizard != null)? Wizard.Pages.IndexOf(Wizard.Pages.FirstOrDefault(c => ReferenceEquals(c, this))) : 0;

        public void BackgroundOperation(Action<C, Func<bool>> operation, Action onLoadedSuccess = null, Action<Exception> onException = null)
        {
            Task.Run(() =>
            {
                try
                {
                    // The state is captured once. The function handed to the operation lets it
                    // ask, while running, whether Wizard.IsStateCurrentState still holds for that
                    // captured state.
                    var state = Wizard.State;
                    operation(state, () => Wizard.IsStateCurrentState(state));
                    if (onLoadedSuccess != null)
                    {
                        onLoadedSuccess();
                    }
                    Wizard.UpdateWizard();
                }
                catch( Exception error)
                {
                    // This exception is treated like success: the success callback runs, but
                    // UpdateWizard is not called.
                    if( error is AskingSecondTimeException e)
                    {
                        onLoadedSuccess?.Invoke();

                    }
                    else if (onException == null)
                    {
                        Wizard.ShowException(error);
                    }
                    else
                    {
                        onException(error);
                    }
                }
            });
        }

        public void OpenedFirstTimeOrPageNotValidAfterWizardClosedCatchException()
        {
            try
            {
                OpenedFirstTimeOrPageNotValidAfterWizardClosed();
            }
            catch( Exception error)
            {
                Wizard.ShowException(error);
            }
        }

        public abstract void OpenedFirstTimeOrPageNotValidAfterWizardClosed();

        public virtual void Opened()
        {
        }


        public virtual T Wizard
        {
            get => _Wizard;
            set
            {
                _Wizard = value;
            }
        }

        public virtual bool CanCancel() => true;

        public abstract bool IsNextPageAllowed();

        public virtual bool IsFinishAllowed()
        {
            return false;
        }

        public virtual bool IsFinishVisible()
        {
            return false;
        }

        public virtual bool FirstTimeOpened
        {
            get=> _FirstTimeOpened;
            set=> _FirstTimeOpened=value;
        }



        public virtual bool IsShowWarningWhenReopened => false;

        /// <summary>
        /// FirstTimeOpened short-circuits the check, so IsPageStillValidAfterWizardClosed is not
        /// called on the first visit.
        /// </summary>
        public bool IsPageOpenNeeded() => FirstTimeOpened || IsPageStillValidAfterWizardClosed() == false;

        public abstract bool IsPageStillValidAfterWizardClosed();

        public virtual void UpdatePage()
        {
            NotifyOfPropertyChange(() => PageName);

            NotifyOfPropertyChange(() => IsLastPage);
            NotifyOfPropertyChange(() => IsFirstPage);
            NotifyOfPropertyChange(() => IsCurrentPage);
            NotifyOfPropertyChange(() => IsNotYetOpenedPage);
            NotifyOfPropertyChange(() => IsDonePage);
            NotifyOfPropertyChange(() => PageNr);
        }



        public virtual Type GetNextPageType()
        {
            return null;
        }

        public virtual bool IsNextTypeSummary()
        {
            return false;
        }

        public virtual int? GetNextPageNr()
        {
            return null;
        }

        public bool CanCancleDialog()
        {
            // A null dialog result counts as No.
            return Wizard.MessageDialogService.ShowDialogByMessage(Dialogs.MessageDialogType.YesNoQuestion, 
                string.Format(GlobalisationHelper.LocaliseString("messages.reallyCleanupWizardData"))
                ) ?? false;
        }

        public virtual void NextPageOpened()
        {
        }
    }
}
