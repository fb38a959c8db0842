/*
 * Runs the translation wizard: a configuration selection page, the translation page and a summary,
 * all sharing one TranslateLanguagesWizardState. On finish it locks the configuration file unless
 * it is a WOProject one, writes each row's target value into its resource element for that row's
 * target language, and adds and removes released languages. If anything was written, it publishes
 * change events and requests background schema validation. The window is marked busy while this
 * runs.
 */
using System;
using Caliburn.Micro;
using System.Linq;
using System.Windows;
using Unity;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.TranslateLanguages.Model;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.Standalone.Shared.Helper;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Helper;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.TranslateLanguages
{
    public class TranslateLanguagesWizard : WizardViewModel<TranslateLanguagesWizardState>
    {
        public override TranslateLanguagesWizardState CreateState()
        {
            return new TranslateLanguagesWizardState();
        }

        public virtual TranslateLanguagesWizardState TranslateLanguagesWizardState => State;

        // IoC
        // ReSharper disable UnusedAutoPropertyAccessor.Global
        [Dependency]
        public TranslateLanguagesViewModel TranslateLanguagesViewModel { get; set; }

        [Dependency]
        public TranslateLanguagesChooseConfigurationViewModel TranslateLanguagesChooseConfigurationViewModel { get; set; }

        [Dependency]
        public IEventAggregator EventAggregator { get; set; }
        // ReSharper restore UnusedAutoPropertyAccessor.Global

        // Custom
        public IProjectConfiguration SelectedProjectConfiguration => TranslateLanguagesChooseConfigurationViewModel?.SelectedProjectConfiguration;
        public ProjectViewModel ProjectViewModel { get; set; }

        /// <summary>
        /// Stores the project view model before the parameterless Initialise runs.
        /// </summary>
        public void Initialise(ProjectViewModel projectViewModel)
        {
            ProjectViewModel = projectViewModel;
            Initialise();
        }

        // Overrides

        public override string WizardName => GlobalisationHelper.LocaliseString("EXTRAS_TRANSLATE_WIZARD");

        public override bool IsMustCloseWhenProjectClosed => true;

        /// <summary>
        /// SelectedProjectConfiguration is read from the selection page's view model and has no
        /// setter of its own to raise changes, so it is refreshed here before the base update.
        /// </summary>
        public override void UpdateWizard()
        {
            NotifyOfPropertyChange(() => SelectedProjectConfiguration);
            base.UpdateWizard();
        }

        public override void AddPages()
        {
            // Select 
            // Member ReSharper: does not support dependency attribute
            // ReSharper disable once PossibleNullReferenceException
            AddPage(TranslateLanguagesChooseConfigurationViewModel);

            // Add 
            // Member ReSharper: does not support dependency attribute
            // ReSharper disable once PossibleNullReferenceException
            AddPage(TranslateLanguagesViewModel);

            // Summary
            AddSummaryPage();
        }

        public override bool WizardFinish()
        {
            // Busy
            DispatcherHelper.SetWindowBusyState(true);

            try
            {
                // Lock file if global or department configuration
                if (State.SelectedProjectConfiguration.ProjectconfigurationType != ProjectconfigurationType.WOProject &&
                    FileLockHelper.TryLockFile(MessageDialogService, State.SelectedProjectConfiguration) == false)
                {
                    DispatcherHelper.SetWindowBusyState(false);
                    return false;
                }

                var hasChanges = false;

                // Add changed translations
                State.Translations.ToList().ForEach(translationInLanguage =>
                {
                    // Every row in every language's collection is written back, whether or not its
                    // HasChanges is true, so hasChanges becomes true as soon as any row exists.
                    translationInLanguage.Value.ToList().ForEach(translation =>
                    {
                        new BralemexSchemaResourceService().SetResourceNameFromNode(translation.ResourceBundleElement, translation.TargetValue, translation.TargetLanguage);
                        hasChanges = true;
                    });
                });

                // Add selected released languages
                State.AddedReleasedLanguage.ForEach(lang =>
                {
                    // Each entry is converted with GetProjectLanguageCode before it is passed on
                    // for the configuration's XML model.
                    new BralemexSchemaResourceService().AddReleasedLanguage(
                        State.SelectedProjectConfiguration.XmlModel,
                        State.SelectedProjectConfiguration.ProjectconfigurationType,
                        Configuration.GetProjectLanguageCode(lang));
                    hasChanges = true;
                });

                // Remove selected released languages
                State.RemovedReleasedLanguage.ForEach(lang =>
                {
                    // Runs after all additions, so a language listed in both lists is first added
                    // and then passed to RemoveReleasedLanguage.
                    new BralemexSchemaResourceService().RemoveReleasedLanguage(State.SelectedProjectConfiguration.XmlModel,
                        State.SelectedProjectConfiguration.ProjectconfigurationType, Configuration.GetProjectLanguageCode(lang));
                    hasChanges = true;
                });

                // Advise changes
                if (hasChanges)
                {
                    // The released-language element is reported as changed, then profile, redraw
                    // and element-changed events are queued through DispatcherHelper for the
                    // selected configuration.
                    EventHelper.PublishElementChanged(new BralemexSchemaResourceService().GetReleasedLanguageElement(SelectedProjectConfiguration.XmlModel, SelectedProjectConfiguration.ProjectconfigurationType), SelectedProjectConfiguration, EventAggregator);
                    DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Event(EventType.ProjectSelectedProfileChanged, SelectedProjectConfiguration));
                    DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Event(EventType.RedrawSchemaPanel, SelectedProjectConfiguration));
                    DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Event(EventType.ElementChanged, SelectedProjectConfiguration));
                    if (SelectedProjectConfiguration != null)
                    {
                        // Validation is requested only when the selection page still reports a
                        // configuration.
                        Common.RequestBackgroundSchemaValidation(NotificationService, ConfigurationProfile, SelectedProjectConfiguration, true);
                    }
                }
            }
            catch (Exception e)
            {
                NotificationService.ShowNotificationByMessage(NotificationType.Error,
                    $"{GetType()}.WizardFinish(): {e.Message}", false, false, e);
            }

            // WaitCursor
            DispatcherHelper.SetWindowBusyState(false);

            // Success
            return true;
        }

        /// <summary>
        /// The finish page opens only once the state holds a selected configuration, which
        /// WizardFinish relies on.
        /// </summary>
        public override bool WizardFinishPageOpened() => State.SelectedProjectConfiguration != null;
    }
}
