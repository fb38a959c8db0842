/*
 * Runs an element-checking mode on the project tree as a Caliburn screen. ActivateChecking stores
 * a handler and marks tree elements checkable through it. Unless the handler uses the assistant,
 * it also shows an OK button and locks the ribbon. DoAction then hands the checked elements to the
 * handler, and ClearChecking resets checkability and unlocks everything. Outstanding validation
 * errors block both activation and the action.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Windows;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    public class CheckElementsService : Screen
    {
        private string _Name;
        private bool _IsOkButtonNeeded;

        public EventType SelectedType { get; private set; }

        private XmlTreeViewModel XmlTreeViewModel { get; }
        private IEventAggregator EventAggregator { get; set; }
        private ConfigurationProfile ConfigurationProfile { get; set; }

        /// <summary>
        /// Read live from the tree's root each time, so it reflects the current check marks.
        /// </summary>
        public List<XmlTreeModelElement> SelectedElements => XmlTreeViewModel.RootElement.CheckedElementsRecursive;
        public string Name
        {
            get => _Name;
            set
            {
                _Name = value;
                NotifyOfPropertyChange(() => Name);
            }
        }

        public bool IsOkButtonNeeded
        {
            get => _IsOkButtonNeeded;
            private set
            {
                _IsOkButtonNeeded = value;
                NotifyOfPropertyChange(() => IsOkButtonNeeded);
            }
        }

        /// <summary>
        /// True only between a successful ActivateChecking and the next ClearChecking;
        /// ReTryChecking and DoAction depend on it.
        /// </summary>
        private bool _IsEnabled { get; set; }

        private BaseCheckElementHandler CurrentHandler { get; set; }

        public CheckElementsService(XmlTreeViewModel xmlTreeViewModel)
        {
            XmlTreeViewModel = xmlTreeViewModel;
        }

        public void ReTryChecking()
        {
            if (_IsEnabled)
            {
                // Re-applies the current handler's checkability test to LastRootElement, whereas
                // activation uses RootElement; does nothing when no check is active.
                XmlTreeViewModel.LastRootElement.SetIsCheckableRecursiveThreaded(
                    (element) => CurrentHandler.IsElementCheckable(element, CurrentHandler.IsElementCheckableFilter), false);
            }
        }

        internal void ActivateChecking(IEventAggregator eventAggregator, ConfigurationProfile configurationProfile, BaseCheckElementHandler handler)
        {
            // These assignments happen before the validation check, so Name and the handler change
            // even when activation is then refused.
            ConfigurationProfile = configurationProfile;
            Name = handler.Name;
            CurrentHandler = handler;
            EventAggregator = eventAggregator;

            if (!CheckValidationErrors())
            {
                // A non-empty handler key publishes a RefreshProjectConfiguration event carrying
                // the key and false for the current project.
                if (!string.IsNullOrEmpty(handler.Key))
                {
                    eventAggregator.PublishOnCurrentThreadAsync(new Shared.Event.Event<Tuple<string, bool>>(
                        new Tuple<string, bool>(handler.Key, false), EventType.RefreshProjectConfiguration,
                        XmlTreeViewModel.ProjectConfig));
                }

                XmlTreeViewModel.RootElement.SetIsCheckableRecursiveThreaded(
                    (element) => CurrentHandler.IsElementCheckable(element, handler.IsElementCheckableFilter), true);
                IsOkButtonNeeded = !handler.IsUsingAssistantInsteadOkButton;

                _IsEnabled = true;
                if (!handler.IsUsingAssistantInsteadOkButton)
                {
                    // Handlers that use the assistant leave the ribbon unlocked; ClearChecking
                    // unlocks either way.
                    AssistantFunctionService.LockRibbonBarAndValidationErrors(
                        eventAggregator, XmlTreeViewModel.ProjectConfig);
                }
            }
        }

        /// <summary>
        /// Warns and returns true when the validation service has filtered errors, which tells the
        /// caller to stop.
        /// </summary>
        private bool CheckValidationErrors()
        {
            if (XmlTreeViewModel.XmlTreeViewValidationErrorsWarningsService.FilteredValidationErrors.Count > 0)
            {
                XmlTreeViewModel.NotificationService.ShowNotificationByMessage(
                    NotificationType.Warning,
                    GlobalisationHelper.LocaliseString("WIZARD_ADD_SERVICE_ADD_TO_REPMODEL_VALIDATION_ERRORS"));

                return true;
            }

            return false;
        }

        internal bool DoAction()
        {
            try
            {
                if (CheckValidationErrors())
                {
                    return false;
                }

                // With no active check there is nothing to run, and this counts as success.
                if (!_IsEnabled)
                {
                    return true;
                }

                // Target elements are fetched only now, when the action runs, while checked
                // elements come from the whole root tree.
                CurrentHandler.DoAction(
                    XmlTreeViewModel.NotificationService,
                    EventAggregator,
                    ConfigurationProfile,
                    XmlTreeViewModel.ProjectConfig,
                    CurrentHandler.GetTargetElements(),
                    XmlTreeViewModel.RootElement.CheckedElementsRecursive);
                ClearChecking();

                return true;
            }
            catch (Exception ex)
            {
                // After an exception ClearChecking is skipped, so the check mode stays active and
                // the method returns false.
                XmlTreeViewModel.NotificationService.ShowNotificationByException(NotificationType.Error, ex);
            }

            return false;
        }

        internal void ClearChecking()
        {
            IsOkButtonNeeded = false;
            _IsEnabled = false;
            // Every element is made uncheckable regardless of the handler.
            XmlTreeViewModel.RootElement.SetIsCheckableRecursiveThreaded((element) => false, true);

            AssistantFunctionService.UnlockAll(
                EventAggregator, XmlTreeViewModel?.ProjectConfig);
        }
    }
}
