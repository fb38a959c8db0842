/*
 * Keeps filtered lists of the tree's validation warnings and errors for display. A change to a
 * text filter, a category toggle, or a validation count report rebuilds both lists from the
 * project's XmlModel. Items are sorted by category, then filtered by text, then by whether their
 * category is enabled, and the totals are refreshed. Selecting an error navigates the tree to its
 * element and attribute. A warning notification is raised when the error count goes from zero to
 * positive, except for common-ground configurations.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Validation;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    public class XmlTreeViewValidationErrorsWarningsService : GlobalisedScreen
    {
        public XmlTreeViewModel XmlTreeViewModel { get; private set; }

        public ObservableCollection<ValidationError> FilteredValidationErrors { get; } = new ObservableCollection<ValidationError>();
        public ObservableCollection<ValidationError> FilteredValidationWarnings { get; } = new ObservableCollection<ValidationError>();

        /// <summary>
        /// These backing fields are public; assigning them directly skips the rebuild that the
        /// properties trigger.
        /// </summary>
        public string _FilterWarnings = "";
        public string _FilterErrors = "";

        /// <summary>
        /// Records whether the last reported count was positive, so the notification fires only on
        /// a zero-to-positive transition.
        /// </summary>
        private bool _HadValidationErrorsLastTime = false;

        public XmlTreeViewValidationErrorsWarningsService(XmlTreeViewModel xmlTreeViewModel)
        {
            XmlTreeViewModel = xmlTreeViewModel;
        }

        public string FilterWarnings
        {
            get
            {
                return _FilterWarnings;
            }
            set
            {
                _FilterWarnings = value;
                UpdateValidationErrorsWarnings();
            }
        }

        public string FilterErrors
        {
            get
            {
                return _FilterErrors;
            }
            set
            {
                _FilterErrors = value;
                UpdateValidationErrorsWarnings();
            }
        }

        /// <summary>
        /// Returns fresh filter objects for every CategoryType name containing "_WARNING_" on each
        /// read. Their enabled state lives in files, so new instances still show the saved setting,
        /// and each callback rebuilds the lists.
        /// </summary>
        public List<ValidationErrorFilter> FilterWarningCategories
        {
            get
            {
                return Enum.GetNames(typeof(CategoryType)).Where(c => c.Contains("_WARNING_")).Select(c => new ValidationErrorFilter(c, () => UpdateValidationErrorsWarnings())).ToList();
            }
        }

        /// <summary>
        /// Same as the warning categories, but for names containing "_ERROR_".
        /// </summary>
        public List<ValidationErrorFilter> FilterErrorCategories
        {
            get
            {
                return Enum.GetNames(typeof(CategoryType)).Where(c => c.Contains("_ERROR_")).Select(c => new ValidationErrorFilter(c, () => UpdateValidationErrorsWarnings())).ToList();
            }
        }

        /// <summary>
        /// These are totals over all warnings and errors, not over the filtered lists, so they can
        /// be larger than the counts shown.
        /// </summary>
        public int ValidationWarningNr { get; set; }
        public int ValidationErrorsNr { get; set; }

        private ValidationError _SelectedValidationError;
        public ValidationError SelectedValidationError
        {
            get
            {
                return _SelectedValidationError;
            }
            // Navigates only when the new value differs from the current one and has an element.
            // ValidationErrorClicked clears the field first, so clicking the same error again
            // still navigates.
            set
            {
                if (value != null && value != _SelectedValidationError && value.Element != null)
                {
                    new AssistantFunctionService(XmlTreeViewModel).ShowElementInTree(value.Element, new List<string> { value.AttributeName });
                }

                _SelectedValidationError = value;
            }
        }

        /// <summary>
        /// Both lists are cleared up front; when no XmlModel is loaded they stay empty and the
        /// totals keep their previous values.
        /// </summary>
        private void UpdateValidationErrorsWarnings()
        {
            FilteredValidationWarnings.Clear();
            FilteredValidationErrors.Clear();

            if (XmlTreeViewModel.ProjectConfig?.XmlModel != null)
            {
                XmlTreeViewModel.ProjectConfig.XmlModel.Warnings.OrderBy(e => e.Category).Where(w =>
                {
                    if (!string.IsNullOrEmpty(FilterWarnings))
                    {
                        // For warnings, Message is matched ignoring case, while
                        // ElementAttributeMessage uses a case-sensitive Contains.
                        if (w.Message?.ToLower().Contains(FilterWarnings?.ToLower()) == true || w.ElementAttributeMessage?.Contains(FilterWarnings) == true)
                        {
                            return true;
                        }

                        return false;
                    }

                    // For each remaining item, the filter whose name equals the item's category
                    // enum name is looked up, and its IsEnabled is read from the settings file.
                    return true;
                }).Where(w => FilterWarningCategories.FirstOrDefault(c => string.Equals(c.CategoryName, w.Category.ToString())).IsEnabled).ToList().ForEach(w =>
                {
                    FilteredValidationWarnings.Add(w);
                });

                XmlTreeViewModel.ProjectConfig.XmlModel.Errors.OrderBy(e => e.Category).Where(w =>
                {
                    if (!string.IsNullOrEmpty(FilterErrors))
                    {
                        // For errors, both Message and ElementAttributeMessage are matched
                        // ignoring case.
                        if (w.Message?.ToLower().Contains(FilterErrors?.ToLower()) == true || w.ElementAttributeMessage?.ToLower().Contains(FilterErrors.ToLower()) == true)
                        {
                            return true;
                        }

                        return false;
                    }

                    return true;

                }).Where(w => FilterErrorCategories.FirstOrDefault(c => string.Equals(c.CategoryName, w.Category.ToString())).IsEnabled).ToList().ForEach(e =>
                {
                    FilteredValidationErrors.Add(e);
                });

                // These are auto-properties, so change notification has to be raised explicitly
                // after they are assigned.
                ValidationWarningNr = XmlTreeViewModel.ProjectConfig.XmlModel.Warnings.Count;
                ValidationErrorsNr = XmlTreeViewModel.ProjectConfig.XmlModel.Errors.Count;

                NotifyOfPropertyChange(() => ValidationWarningNr);
                NotifyOfPropertyChange(() => ValidationErrorsNr);
            }
        }

        /// <summary>
        /// As a worked trace, reports of 3, 5, 0 and 2 notify at 3, stay silent at 5, reset at 0
        /// and notify again at 2. The lists are rebuilt on every call whatever the count.
        /// </summary>
        public void XmlModel_ValidationErrorsChanged(int nr)
        {
            if (nr > 0 && !_HadValidationErrorsLastTime)
            {

                // Common-ground configurations suppress the message, but the flag below is still
                // set.
                if (XmlTreeViewModel.ProjectConfig != null && !(XmlTreeViewModel.ProjectConfig is Ixvetia.XmlModel.XmlCommonGround.CommonGroundProjectConfiguration))
                {
                    XmlTreeViewModel.NotificationService.ShowNotificationByMessage(NotificationType.Warning, string.Format(GlobalisationHelper.LocaliseString("XML_VALIDATION_ERRORS"), XmlTreeViewModel.WOProjectId), false, false);
                }

                _HadValidationErrorsLastTime = true;
            }

            if (nr <= 0)
            {
                _HadValidationErrorsLastTime = false;
            }

            UpdateValidationErrorsWarnings();
        }

        /// <summary>
        /// Resetting the field first makes the setter treat a repeated click as a change.
        /// </summary>
        public void ValidationErrorClicked(ValidationError e)
        {
            _SelectedValidationError = null;
            SelectedValidationError = e;
        }

    }
}
