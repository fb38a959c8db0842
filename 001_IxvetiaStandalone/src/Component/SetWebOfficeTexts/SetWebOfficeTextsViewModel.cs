/*
 * Lets the user view, filter and edit per-language web client texts and write them back to the
 * project. Texts are loaded lazily per language code by LoadSelectedLanguage into the
 * WebOfficeTexts cache, copied into WebOfficeTextsSelectedLanguage, and then narrowed into
 * FilteredWebOfficeTextsSelectedLanguage by UpdateFilteredTexts, which every filter setter calls.
 * Initialise must run before use: it resets the cache and filters and selects the first project
 * language, which triggers the first load. Save writes every cached language; Cancel closes and
 * resets, discarding the cache.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Unity;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.WebOffice;
using Ixvetia.WebOffice.Model;

namespace Ixvetia.Standalone.Component.SetWebOfficeTexts
{
    public class SetWebOfficeTextsViewModel : GlobalisedScreen
    {
        #region Dependencies

        public SetWebOfficeTextsViewModel()
        {
        }

        #endregion

        #region Properties

        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        /// <summary>
        /// Display names of the project languages; SelectedLanguageCode maps the chosen name to the
        /// code used as cache key and load argument.
        /// </summary>
        public List<string> Languages => Configuration.ProjectLanguages;

        private string _SelectedLanguage;
        /// <summary>
        /// Setting a language immediately loads or fetches its texts, so assigning it in Initialise
        /// is what fills the lists.
        /// </summary>
        public string SelectedLanguage
        {
            get => _SelectedLanguage;
            set
            {
                _SelectedLanguage = value;
                NotifyOfPropertyChange(() => SelectedLanguage);
                LoadSelectedLanguage();
            }
        }

        /// <summary>
        /// Null when nothing is selected; otherwise the code looked up from the configuration for
        /// the selected name.
        /// </summary>
        public string SelectedLanguageCode
        {
            get
            {
                if (SelectedLanguage == null) return null;
                return Configuration.GetProjectLanguageCode(SelectedLanguage);
            }
        }

        private string _IdFilter = "";
        /// <summary>
        /// Filter setters rebuild the filtered list at once but raise no change notification;
        /// Update raises those after Reset.
        /// </summary>
        public string IdFilter
        {
            get => _IdFilter;
            set
            {
                _IdFilter = value;
                UpdateFilteredTexts();
            }
        }

        private string _CustomTextFilter = "";
        public string CustomTextFilter
        {
            get => _CustomTextFilter;
            set
            {
                _CustomTextFilter = value;
                UpdateFilteredTexts();
            }
        }

        private string _CustomTextFilterFlex = "";
        public string CustomTextFilterFlex
        {
            get => _CustomTextFilterFlex;
            set
            {
                _CustomTextFilterFlex = value;
                UpdateFilteredTexts();
            }
        }

        private string _CustomTextFilterCore = "";
        public string CustomTextFilterCore
        {
            get => _CustomTextFilterCore;
            set
            {
                _CustomTextFilterCore = value;
                UpdateFilteredTexts();
            }
        }
        private string _CustomTextFilterHtml = "";
        public string CustomTextFilterHtml
        {
            get => _CustomTextFilterHtml;
            set
            {
                _CustomTextFilterHtml = value;
                UpdateFilteredTexts();
            }
        }

        public bool IsInitialised { get; private set; }

        /// <summary>
        /// All four client switches start true, but Reset, called from Initialise, sets
        /// IsFilterCustom to false, so the dialog opens without the changed-only filter.
        /// </summary>
        public bool _IsFilterFlex = true;
        public bool IsFilterFlex
        {
            get => _IsFilterFlex;
            set
            {
                _IsFilterFlex = value;
                UpdateFilteredTexts();
            }
        }

        public bool _IsFilterCore = true;
        public bool IsFilterCore
        {
            get => _IsFilterCore;
            set
            {
                _IsFilterCore = value;
                UpdateFilteredTexts();
            }
        }

        public bool _IsFilterHtml = true;
        public bool IsFilterHtml
        {
            get => _IsFilterHtml;
            set
            {
                _IsFilterHtml = value;
                UpdateFilteredTexts();
            }
        }

        public bool _IsFilterCustom = true;
        public bool IsFilterCustom
        {
            get => _IsFilterCustom;
            set
            {
                _IsFilterCustom = value;
                UpdateFilteredTexts();
            }
        }

        /// <summary>
        /// Working copy of the cached entries for the current language, refilled on each language
        /// change; Save writes the WebOfficeTexts lists, not this collection.
        /// </summary>
        public virtual ObservableCollection<WebOfficeTextEntry> WebOfficeTextsSelectedLanguage { get; } = new ObservableCollection<WebOfficeTextEntry>();
        public ObservableCollection<WebOfficeTextEntry> FilteredWebOfficeTextsSelectedLanguage { get; } = new ObservableCollection<WebOfficeTextEntry>();

        /// <summary>
        /// Cache of loaded texts keyed by language code; a language appears here only after it was
        /// selected once and loaded without error, and Save writes each key.
        /// </summary>
        public Dictionary<string, List<WebOfficeTextEntry>> WebOfficeTexts { get; } = new Dictionary<string, List<WebOfficeTextEntry>>();

        #endregion

        #region Methods

        /// <summary>
        /// Guarded by IsInitialised so reopening does not reload; Reset (also run by Cancel) clears
        /// the flag so the next call starts fresh.
        /// </summary>
        public void Initialise()
        {
            // If already initialised, do not initialise again
            if (IsInitialised) return;

            Reset();

            if (Languages.Count > 0)
            {
                // Triggers LoadSelectedLanguage through the setter; with no project languages
                // nothing is loaded and the lists stay empty.
                SelectedLanguage = Languages.FirstOrDefault();
            }

            IsInitialised = true;
        }

        /// <summary>
        /// If the translations for the selected project language did not yet exist in the
        /// WebOfficeTexts dictionary, load the texts from the file and add the language to the dictionary.
        /// Else, get the texts for the selected language from the dictionary.
        /// </summary>
        public virtual void LoadSelectedLanguage()
        {
            // Cleared up front so a failed load leaves an empty list, not the previous language's
            // texts.
            WebOfficeTextsSelectedLanguage.Clear();

            if (!WebOfficeTexts.Where(k => string.Equals(k.Key, SelectedLanguageCode)).Any())
            {
                try
                {
                    // A null code (no selection) makes Dictionary.Add throw, which lands in the
                    // catch below like a load failure.
                    WebOfficeTexts.Add(SelectedLanguageCode, new WebOfficeTextImportExportService().LoadTexts(ConfigurationProfile.WOProjectPath, SelectedLanguageCode));
                }
                catch (Exception ex)
                {
                    // On failure the language is not cached, so selecting it again retries the
                    // load; the filtered list is rebuilt from the now empty working list.
                    NotificationService?.ShowNotificationByMessage(NotificationType.Error, ex.Message);
                    UpdateFilteredTexts();
                    return;
                }
            }

            var translations = WebOfficeTexts.Where(k => string.Equals(k.Key, SelectedLanguageCode)).FirstOrDefault();
            // FirstOrDefault on key/value pairs yields a default pair with a null Key when no
            // entry matches, hence this check.
            if (translations.Key != null)
            {
                translations.Value.ToList()?.ForEach(t => WebOfficeTextsSelectedLanguage.Add(t));
            }

            UpdateFilteredTexts();
        }

        /// <summary>
        /// Rebuilds the filtered list from the working list; an entry must pass every non-empty
        /// text filter and then the client switches.
        /// </summary>
        public void UpdateFilteredTexts()
        {
            if (FilteredWebOfficeTextsSelectedLanguage == null) return;

            FilteredWebOfficeTextsSelectedLanguage.Clear();
            WebOfficeTextsSelectedLanguage.ToList().ForEach(e =>
            {
                // Id and text filters are case-insensitive substring matches done by lowering both
                // sides; e.g. IdFilter "Btn" keeps an entry with Id "MAIN_BTN_OK".
                if (!string.IsNullOrEmpty(IdFilter) && !e.Id.ToLower().Contains(IdFilter?.ToLower())) return;

                if(!string.IsNullOrEmpty(CustomTextFilter))
                {
                    // The general filter keeps an entry when any of its four custom texts contains
                    // the query.
                    if((e.CustomTextAll?.ToLower().Contains(CustomTextFilter?.ToLower()) != true)
                        && (e.CustomTextCore?.ToLower().Contains(CustomTextFilter?.ToLower()) != true)
                        && (e.CustomTextFlex?.ToLower().Contains(CustomTextFilter?.ToLower()) != true)
                        && (e.CustomTextHtml?.ToLower().Contains(CustomTextFilter?.ToLower()) != true)) return;
                }

                if(!string.IsNullOrEmpty(CustomTextFilterCore))
                {
                    if((e.CustomTextCore?.ToLower().Contains(CustomTextFilterCore?.ToLower()) != true)

                        // When 'Core query' textbox is filled, filter out all non core elements (=> e.WebOfficeTextCore == null)
                        // This is different compared with the other 'custom text' textboxes (for Html and Flex) where non related elements are not filtered out.
                        && ((e.WebOfficeTextCore == null) || e.WebOfficeTextCore?.ToLower().Contains(CustomTextFilterCore?.ToLower()) != true)) return;
                }

                if(!string.IsNullOrEmpty(CustomTextFilterHtml))
                {
                    if((e.CustomTextHtml?.ToLower().Contains(CustomTextFilterHtml?.ToLower()) != true)

                        // When 'Html query' textbox is filled, filter out all non Html elements (=> e.WebOfficeTextHtml == null)
                        // This is different compared with the other 'custom text' textboxes (for Flex and Core) where non related elements are not filtered out.
                        && ((e.WebOfficeTextHtml == null) || e.WebOfficeTextHtml?.ToLower().Contains(CustomTextFilterHtml?.ToLower()) != true)) return;
                }

                if(!string.IsNullOrEmpty(CustomTextFilterFlex))
                {
                    if((e.CustomTextFlex?.ToLower().Contains(CustomTextFilterFlex?.ToLower()) != true)

                        // When 'Flex query' textbox is filled, filter out all non flex elements (=> e.WebOfficeTextFlex == null)
                        // This is different compared with the other 'custom text' textboxes (for Html and Core) where non related elements are not filtered out.
                        && ((e.WebOfficeTextFlex == null) || e.WebOfficeTextFlex?.ToLower().Contains(CustomTextFilterFlex?.ToLower()) != true)) return;
                }

                // Final gate: the entry must be available for at least one enabled client, and
                // when IsFilterCustom is on, also changed for that client; e.g. an entry available
                // only for Flex is dropped whenever IsFilterFlex is off.
                if (
                       (IsFilterHtml && e.IsAvailableHtml && (!IsFilterCustom || e.IsChangedHtml))
                    || (IsFilterFlex && e.IsAvailableFlex && (!IsFilterCustom || e.IsChangedFlex))
                    || (IsFilterCore && e.IsAvailableCore && (!IsFilterCustom || e.IsChangedCore))
                )
                {
                    FilteredWebOfficeTextsSelectedLanguage.Add(e);
                }
            });
        }

        /// <summary>
        /// Saves each cached language independently; a failure is reported and the remaining
        /// languages are still attempted.
        /// </summary>
        public virtual bool Save()
        {
            WebOfficeTexts.Keys.ToList().ForEach(lang =>
            {
                try
                {
                    new WebOfficeTextImportExportService().SaveTexts(NotificationService, ConfigurationProfile.WOProjectPath, lang, WebOfficeTexts[lang]);
                    NotificationService.ShowNotificationByMessage(NotificationType.Info, string.Format(GlobalisationHelper.LocaliseString("RIBBONBAR_WO_TAB_EXTRAS_GROUP_TEXTS_SUCCESS"), (lang ?? "")));
                }
                catch (Exception ex)
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Error, ex.Message);
                }
            });

            // Returns true even when some languages failed, so Ok always goes on to close.
            return true;
        }

        /// <summary>
        /// Saves and then closes through Cancel, which also clears the cache.
        /// </summary>
        public void Ok()
        {
            if(Save()) Cancel();
        }

        /// <summary>
        /// TryCloseAsync is not awaited; Reset then clears the cache and filters, discarding any
        /// unsaved edits, and the next Initialise reloads from files.
        /// </summary>
        public void Cancel()
        {
            TryCloseAsync(true);
            Reset();
        }

        /// <summary>
        /// Restores default filters and empties the cache; SelectedLanguage and the working list
        /// are left as they are.
        /// </summary>
        public virtual void Reset()
        {
            IsInitialised = false;
            // Clearing the cache makes the next language selection reload from the files.
            WebOfficeTexts.Clear();
            IsFilterHtml = true;
            // Each assignment goes through its setter, so the filtered list is rebuilt once per
            // filter reset here.
            IsFilterCore= true;
            IsFilterFlex = true;
            IsFilterCustom = false;
            CustomTextFilter = "";
            CustomTextFilterCore = "";
            CustomTextFilterHtml = "";
            CustomTextFilterFlex = "";
            // Needed because the setters above raise no change notifications themselves.
            Update();
        }

        /// <summary>
        /// Raises change notifications for the selected language and the filter properties so
        /// bindings show the values Reset assigned.
        /// </summary>
        private void Update()
        {
            NotifyOfPropertyChange(() => SelectedLanguage);
            NotifyOfPropertyChange(() => IsFilterHtml);
            NotifyOfPropertyChange(() => IsFilterCore);
            NotifyOfPropertyChange(() => IsFilterFlex);
            NotifyOfPropertyChange(() => CustomTextFilter);
            NotifyOfPropertyChange(() => CustomTextFilterCore);
            NotifyOfPropertyChange(() => CustomTextFilterHtml);
            NotifyOfPropertyChange(() => CustomTextFilterFlex);
        }

        #endregion
    }
}
