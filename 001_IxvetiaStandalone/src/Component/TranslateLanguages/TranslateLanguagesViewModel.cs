/*
 * Runs a wizard page that builds per-target-language translation rows from the resource elements
 * of the selected project's XML model and lets the user fill them by copying source text, machine
 * translation or file import, and export them. Selected languages, translation collections and
 * added or removed released languages all live in Wizard.State, so the page reads and writes that
 * shared state rather than its own fields. Changing the base or target language calls
 * UpdateLanguages, which creates or updates rows and sets their visibility. Every edit path ends
 * in SetTranslationSummaryValue, which keeps the wizard summary in step with changed rows.
 * Released languages are derived from the XML model, then adjusted by the wizard's removed and
 * added lists.
 */
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.TranslateLanguages.Model;
using Ixvetia.Standalone.Component.TranslateLanguages.Services;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.Translator;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared.Helper;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Unity;


using System.Threading.Tasks;


namespace Ixvetia.Standalone.Component.TranslateLanguages
{
    /// <summary>
    /// The Unity container sets the [Dependency] properties below after construction, so they are
    /// null inside the constructor.
    /// </summary>
    public class TranslateLanguagesViewModel : WizardPageViewModel<WizardViewModel<TranslateLanguagesWizardState>, TranslateLanguagesWizardState>
    {
        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public MSTranslatorService MSTranslatorService { get; set; }

        [Dependency]
        public IFileDialogsService FileDialogsService { get; set; }

       

        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        /// <summary>
        /// Null when Wizard is null or no project configuration is selected; several members below
        /// check for this before using the XML model.
        /// </summary>
        public IProjectConfiguration ProjectConfiguration => ((TranslateLanguagesWizard)Wizard)?.SelectedProjectConfiguration;

        /// <summary>
        /// Reading this property also fills any unset selection with the first project language.
        /// Setting the base and target languages each calls UpdateLanguages, so the first read can
        /// rebuild the rows twice.
        /// </summary>
        public List<String> Languages
        {
            get
            {
                // When there are no project languages, a fresh empty list is returned and the
                // selections are left untouched.
                if (Configuration.ProjectLanguages.Count <= 0) return new List<string>();

                if (SelectedReleasedLanguage == null)
                {
                    SelectedReleasedLanguage = Configuration.ProjectLanguages.FirstOrDefault();
                }

                if (SelectedBaseLanguage == null)
                {
                    SelectedBaseLanguage = Configuration.ProjectLanguages.FirstOrDefault();
                }
                if (SelectedTargetLanguage == null)
                {
                    SelectedTargetLanguage = Configuration.ProjectLanguages.FirstOrDefault();
                }

                return Configuration.ProjectLanguages;
            }
        }

        public String SelectedReleasedLanguage
        {
            get => Wizard.State.SelectedReleasedLanguage;
            set
            {
                Wizard.State.SelectedReleasedLanguage = value;
                NotifyOfPropertyChange(() => SelectedReleasedLanguage);
                // IsRemoveReleaseEnabled depends on this selection, so the view has to be told to
                // recheck it.
                NotifyOfPropertyChange(() => IsRemoveReleaseEnabled);
            }
        }


        public String SelectedBaseLanguage
        {
            get => Wizard.State.SelectedBaseLanguage;
            set
            {
                Wizard.State.SelectedBaseLanguage = value;
                // Rebuilds the rows so they carry the new source language code. UpdatePage, called
                // at its end, raises the change notification for this property.
                UpdateLanguages(); 
            }
        }

        /// <summary>
        /// Maps the display name to its project language code, or gives null when nothing is
        /// selected.
        /// </summary>
        private string SelectedBaseLanguageCode
        {
            get
            {
                if(SelectedBaseLanguage != null)
                    return Configuration.GetProjectLanguageCode(SelectedBaseLanguage);

                return null;
            }
        }

        private string SelectedTargetLanguageCode
        {
            get
            {
                if (SelectedTargetLanguage != null)
                    return Configuration.GetProjectLanguageCode(SelectedTargetLanguage);

                return null;
            }
        }


        public String SelectedTargetLanguage
        {
            get => Wizard.State.SelectedTargetLanguage;
            set
            {
                Wizard.State.SelectedTargetLanguage = value;
                UpdateLanguages();
            }
        }

        /// <summary>
        /// Uses the resource elements of the XML model to make sure the target language's
        /// collection in wizard state has one row per resource bundle, which is the parent of each
        /// element. Rows are matched by bundle equality, so repeated calls reuse existing rows
        /// instead of duplicating them. A row is shown only if its SourceValue is non-empty.
        /// </summary>
        private void UpdateLanguages()
        {
            DispatcherHelper.SetWindowBusyState(true, true);

            if (ProjectConfiguration != null)
            {
                List<IXmlElement> resourceElements = new BralemexSchemaResourceService().GetResourceElements(ProjectConfiguration.XmlModel);

                ObservableCollection<DataGridTranslationModel> translations =
                    Wizard.State.GetTranslation(SelectedTargetLanguageCode);

                // Every row is hidden first, so a row whose bundle is not met again in the loop
                // stays hidden.
                translations.ToList().ForEach(t => t.IsShown = false);

                foreach (IXmlElement element in resourceElements)
                {
                    DataGridTranslationModel resource = translations.FirstOrDefault(
                        t => t.ResourceBundleElement?.Equals(element?.Parent) ?? false);

                    if (resource == null)
                    {
                        // A new row is prefilled with the bundle's existing value in the target
                        // language, and a null value becomes "". OriginalTargetValue records this
                        // starting value.
                        String sourceValue = (element?.Parent is IXmlElement e)
                            ? new BralemexSchemaResourceService().GetResourceFromXmlElement(e, SelectedTargetLanguageCode)
                            : "";
                        sourceValue = String.IsNullOrEmpty(sourceValue) ? "" : sourceValue;

                        // The display name is a node path built from the element's grandparent,
                        // using the UI language and the profile's project language.
                        String name = ProjectConfiguration.BralemexSchema.GenerateNodeNamePath(
                            ProjectConfiguration, element.GrandParent, GlobalisationSettings.Instance.Language,
                            ConfigurationProfile.ProjectLanguage, true);

                        resource = new DataGridTranslationModel()
                        {
                            ElementName = name,
                            ResourceBundleElement = element?.Parent,
                            SourceLanguage = SelectedBaseLanguageCode,
                            TargetLanguage = SelectedTargetLanguageCode,
                            TargetValue = sourceValue,
                            OriginalTargetValue = sourceValue
                        };

                        resource.IsShown = !String.IsNullOrEmpty(resource.SourceValue);
                        translations.Add(resource);
                    }
                    else
                    {
                        resource.SourceLanguage = SelectedBaseLanguageCode;

                        if (!String.IsNullOrEmpty(resource.SourceValue))
                            resource.IsShown = true;
                    }
                }
            }

            // UpdatePage and the CurrentTranslation notification let the grid and dependent flags
            // pick up the rebuilt rows before the busy state is cleared.
            UpdatePage();
            NotifyOfPropertyChange(() => CurrentTranslation);
            DispatcherHelper.SetWindowBusyState(false, true);
        }

        /// <summary>
        /// Copies the source text into the target value, then records the change in the summary.
        /// </summary>
        public void Take(DataGridTranslationModel item)
        {
            item.TargetValue = item.SourceValue;
            SetTranslationSummaryValue(item);
        }

        public void ExportLanguage()
        {
            // The suggested file name includes the project ID and the target language name. For ID
            // 42 and "German" it is WebOffice_Author_Translation_42_German.xml. A null result from
            // the dialog means the user cancelled.
            String exportFile = FileDialogsService.SaveDialog(FileDialogTargetType.ProjectConfiguration, null,
                GlobalisationHelper.LocaliseString("EXTRAS_TRANSLATE_EXPORT_LANGUAGE"),
                $"WebOffice_Author_Translation_{ProjectConfiguration.WOProjectID}_{SelectedTargetLanguage}.xml");

            if (exportFile == null)
                return;

            // Export runs on a worker thread, and the busy state is cleared after the try/catch
            // whether the export succeeded or failed.
            Task.Run(() =>
            {
                DispatcherHelper.SetWindowBusyState(true, false);
                try
                {
                    new LanguageImportExportService().ExportLanguage(exportFile,
                        ProjectConfiguration.XsdVersionNumber, SelectedTargetLanguageCode,
                        CurrentTranslation.ToList());

                    NotificationService.ShowNotificationByMessage(NotificationType.Info,
                        String.Format(GlobalisationHelper.LocaliseString("EXTRAS_TRANSLATE_EXPORT_LANGUAGE_SUCCESS"),
                            SelectedBaseLanguage));
                }
                catch (Exception ex)
                {
                    NotificationService.ShowNotificationByException(NotificationType.Info, ex);
                }

                DispatcherHelper.SetWindowBusyState(false, false);
            });
        }

        public void ImportLanguage()
        {
            String importFile = FileDialogsService.OpenDialog(FileDialogTargetType.ProjectConfiguration, null,
                    GlobalisationHelper.LocaliseString("EXTRAS_TRANSLATE_IMPORT_LANGUAGE"));

            if (importFile == null)
                return;

            Task.Run(() =>
            {
                DispatcherHelper.SetWindowBusyState(true, false);
                try
                {
                    // The import fills the currently shown rows. The success notice appears only
                    // when the service returns true; a false result produces no message here.
                    if (new LanguageImportExportService().ImportLanguage(NotificationService,
                            importFile, SelectedTargetLanguage,
                            SelectedTargetLanguageCode, CurrentTranslation))
                    {
                        NotificationService.ShowNotificationByMessage(NotificationType.Info,
                            String.Format(GlobalisationHelper.LocaliseString("EXTRAS_TRANSLATE_IMPORT_LANGUAGE_SUCCESS"),
                                SelectedBaseLanguage));
                    }
                }
                catch (Exception ex)
                {
                    NotificationService.ShowNotificationByException(NotificationType.Info, ex);
                }

                DispatcherHelper.SetWindowBusyState(false, false);
            });
        }

        /// <summary>
        /// Machine-translates one row. The outer catch handles errors raised while starting the
        /// request. The continuation handles a faulted request, because reading t.Result then
        /// throws an AggregateException, and that is why the inner exception messages are appended.
        /// </summary>
        public void Translate(DataGridTranslationModel item)
        {
            Task.Run(() =>
            {
                try
                {
                    Task<List<string>> translateTask = MSTranslatorService
                        .TranslateTexts(new List<string> { item.SourceValue },
                            item.SourceLanguage, item.TargetLanguage);

                    translateTask.ContinueWith(t =>
                    {
                        try
                        {
                            item.TargetValue = t.Result.FirstOrDefault();
                            SetTranslationSummaryValue(item);
                        }
                        catch (Exception ex)
                        {
                            NotificationService.ShowNotificationByMessage(
                                NotificationType.Info,
                                "Translate(): " + ex.Message + " " + ex?.InnerException?.Message + " " +
                                ex?.InnerException?.InnerException?.Message);
                        }
                    });
                }
                catch (Exception ex)
                {
                    NotificationService.ShowNotificationByMessage(NotificationType.Info,
                        "Translate(): " + ex.Message + " " + ex?.InnerException?.Message);
                }
            });
        }

        private void SetTranslationSummaryValue(DataGridTranslationModel item)
        {
            // The summary key joins both language codes and the source text. For example, "de",
            // "en" and "Hallo" give "de -> en: Hallo".
            String summaryItemName = $"{SelectedBaseLanguageCode} -> {SelectedTargetLanguageCode}: {item.SourceValue}";

            // Only rows that HasChanges reports as changed get a summary entry, which is added or
            // updated under the new key.
            if (item.HasChanges)
                Wizard?.SetSummaryValue(this, "EXTRAS_TRANSLATE_WIZARD_PAGE_TRANSLATIONS",
                    summaryItemName,
                    item.TargetValue, true, true);

            String oldItemName = item.SummaryItemName;
            if (!String.IsNullOrEmpty(oldItemName))
            {
                // A stale entry is removed when the key has changed (for example, after a language
                // switch) or the row is no longer changed, so each row has at most one entry.
                if (!String.Equals(summaryItemName, oldItemName) || !item.HasChanges)
                {
                    Wizard?.RemoveSummaryValue(this, "EXTRAS_TRANSLATE_WIZARD_PAGE_TRANSLATIONS", oldItemName);
                }
            }

            if (item != null)
                item.SummaryItemName = summaryItemName;
        }


        /// <summary>
        /// Translation needs a target language whose code differs from the base language code.
        /// </summary>
        public bool IsTranslateAble => !string.IsNullOrEmpty(SelectedTargetLanguage) &&
                                       !String.Equals(SelectedTargetLanguageCode, SelectedBaseLanguageCode);
        
        /// <summary>
        /// Releasing also requires that the target language is not already listed as released.
        /// </summary>
        public bool IsTargetLanguageReleaseAble => IsTranslateAble
                                                   && !String.IsNullOrEmpty(SelectedTargetLanguage)
                                                   && !ReleasedLanguages.Contains(SelectedTargetLanguage);

        public void ItemChanged(DataGridTranslationModel item)
        {
            SetTranslationSummaryValue(item);
        }

        /// <summary>
        /// The parameterless form reports both failure and success to the user.
        /// </summary>
        public bool CheckIntegration()
        {
            return CheckIntegration(true);
        }
        
        public void ReleaseTargetLanguage()
        {
            // The target language can be released only when no visible gap remains; the success
            // message is suppressed here.
            if (!CheckIntegration(false))
                return;
            
            // Releasing cancels an earlier removal and adds the language to the added list at most
            // once.
            Wizard.State.RemovedReleasedLanguage.Remove(SelectedTargetLanguage);

            if (!Wizard.State.AddedReleasedLanguage.Contains(SelectedTargetLanguage))
                Wizard.State.AddedReleasedLanguage.Add(SelectedTargetLanguage);

            UpdateReleasedLanguages();
            UpdatePage();
        }

        public void UpdateReleasedLanguages()
        {
            // Writes the current released language names, joined with ", ", as one summary entry.
            Wizard.SetSummaryValue(this, "EXTRAS_TRANSLATE_RELEASED_LANGUAGES",
                "EXTRAS_TRANSLATE_RELEASED_LANGUAGES",
                 String.Join(", ", ReleasedLanguages), false, true, true);
        }

        public bool CheckIntegration(bool withOkMessages)
        {
            // Searches the target language's full collection, hidden rows included, for rows with
            // no target value whose resource bundle is not empty.
            List<DataGridTranslationModel> index = Wizard.State.GetTranslation(SelectedTargetLanguageCode)
                    .Where(t => String.IsNullOrEmpty(t.TargetValue))
                    .Where(t => !new BralemexSchemaResourceService()
                        .IsResourceBundleEmpty(t.ResourceBundleElement))
                    .ToList();

             // The message names the first such row and the total count; the method returns true
             // only when there is none.
             if (!CollectionHelper.IsEmpty(index))
                NotificationService.ShowNotificationByMessage(NotificationType.Info, 
                    String.Format(GlobalisationHelper.LocaliseString("EXTRAS_TRANSLATE_INTEGRITY_ERROR"),
                    index[0].SourceValue, index[0].ElementName, SelectedTargetLanguage, index[0]?.SetInLanguagesText, index.Count));
            else if(withOkMessages)
                NotificationService.ShowNotificationByMessage(NotificationType.Info, 
                    String.Format(GlobalisationHelper.LocaliseString("EXTRAS_TRANSLATE_INTEGRITY_OK"), SelectedTargetLanguage));

             return CollectionHelper.IsEmpty(index);
        }

        /// <summary>
        /// Set while a bulk translation is in flight, so a second click returns early instead of
        /// sending another request.
        /// </summary>
        private Boolean _TranslateAllRunning = false;
        public void TranslateAll()
        {
            DispatcherHelper.SetWindowBusyState(true, false);
            Wizard.IsBusy = true;

            Task.Run(async () =>
            {
                if (_TranslateAllRunning)
                {
                    Wizard.IsBusy = false;

                    return;
                }

                _TranslateAllRunning = true;

                // Only visible rows with an empty target value are sent, in one batch, and their
                // order matches the results list.
                List<DataGridTranslationModel> currentList = CurrentTranslation
                        .Where(t => String.IsNullOrEmpty(t.TargetValue))
                        .ToList();
                try
                {
                    List<String> translatedTexts = await MSTranslatorService.TranslateTexts(
                        currentList.Select(c => c.SourceValue).ToList(),
                        SelectedBaseLanguageCode, SelectedTargetLanguageCode);

                    for (int i = 0; i < currentList.Count; i++)
                    {
                        // If fewer results come back than were requested, the remaining rows get a
                        // placeholder. For example, with 3 rows and 2 results, the third row gets
                        // "Error while translating.".
                        currentList[i].TargetValue = translatedTexts.Count > i
                            ? translatedTexts[i]
                            : "Error while translating.";

                        SetTranslationSummaryValue(currentList[i]);
                    }

                    DispatcherHelper.SetWindowBusyState(false, false);
                }
                catch (Exception ex)
                {
                    NotificationService.ShowNotificationByMessage(
                        NotificationType.Info,
                        $"{GetType()}: Exception: {ex.Message} {ex?.InnerException?.Message}");
                    
                    DispatcherHelper.SetWindowBusyState(false, false);
                }

                // The flag and Wizard.IsBusy are reset after both success and failure, so bulk
                // translation can run again.
                _TranslateAllRunning = false;

                Wizard.IsBusy = false;
            });
        }

        /// <summary>
        /// Runs synchronously on the calling thread, copying the source text into every visible row
        /// that has no target value.
        /// </summary>
        public void TakeAll()
        {
            DispatcherHelper.SetWindowBusyState(true, false);
            
            try
            {
                Wizard.IsBusy = true;

                CurrentTranslation
                    .Where(t => String.IsNullOrEmpty(t.TargetValue))
                    .ToList()
                    .ForEach(i => { Take(i); });
            }
            catch (Exception e)
            {
                NotificationService.ShowNotificationByMessage(
                    NotificationType.Info,
                    $"{GetType()}: Exception: {e.Message}");
            }

            Wizard.IsBusy = false;   
            DispatcherHelper.SetWindowBusyState(false, false);
        }

        /// <summary>
        /// Returns a new collection of the visible rows for the target language on every read, and
        /// an empty one when no target code is set.
        /// </summary>
        public ObservableCollection<DataGridTranslationModel> CurrentTranslation
        {
            get
            {
                if (String.IsNullOrEmpty(SelectedTargetLanguageCode))
                    return new ObservableCollection<DataGridTranslationModel>();

                return Wizard.State
                    .GetTranslation(SelectedTargetLanguageCode)
                    .Where(t => t.IsShown)
                    .ToObservableCollection();
            }
        }

        public List<String> ReleasedLanguages
        {
            get
            {
                // Maps the released codes from the XML model to language names and drops any the
                // user has removed in this wizard.
                List<String> languages = ReleasedLanguagesCodes
                    .Select(lc => Configuration.GetProjectLanguageKey(lc))
                    .Where(rl => Wizard == null || !Wizard.State.RemovedReleasedLanguage.Contains(rl))
                    .ToList();

                // Appends added languages that are not already present. For example, XML codes for
                // German and English, with English removed and French added, give German, French.
                Wizard?.State.AddedReleasedLanguage
                    .Where(l => !languages.Contains(l))
                    .ToList()
                    .ForEach(l => { languages.Add(l); });

                return languages;
            }
        }

        /// <summary>
        /// Empty when no project configuration is selected, which leaves ReleasedLanguages holding
        /// only the added languages.
        /// </summary>
        private List<String> ReleasedLanguagesCodes =>
            ProjectConfiguration != null 
            ? new BralemexSchemaResourceService().GetReleasedLanguages(ProjectConfiguration.XmlModel,ProjectConfiguration.ProjectconfigurationType) 
            : new List<string>();

        /// <summary>
        /// Removal needs more than one released language, and the selected language cannot be the
        /// base language, so at least one released language remains.
        /// </summary>
        public bool IsRemoveReleaseEnabled => ReleasedLanguages.Count > 1
                                              && !string.IsNullOrEmpty(SelectedReleasedLanguage)
                                              && !SelectedReleasedLanguage.Equals(SelectedBaseLanguage);

        public void RemoveReleasedLanguage()
        {
            if (SelectedReleasedLanguage != null)
            {
                // Mirror of ReleaseTargetLanguage: the language goes into the removed list at most
                // once and is taken out of the added list.
                if (!Wizard.State.RemovedReleasedLanguage.Contains(SelectedReleasedLanguage))
                    Wizard.State.RemovedReleasedLanguage.Add(SelectedReleasedLanguage);

                Wizard.State.AddedReleasedLanguage.Remove(SelectedReleasedLanguage);

                UpdateReleasedLanguages();
                UpdatePage();
            }
        }

        public override string PageName =>
            GlobalisationHelper.LocaliseString("EXTRAS_TRANSLATE_WIZARD_PAGE_TRANSLATE");

        /// <summary>
        /// Raises change notifications for the selections, their codes and every flag derived from
        /// them, so bindings re-evaluate after any state change.
        /// </summary>
        public override void UpdatePage()
        {
            NotifyOfPropertyChange(() => SelectedBaseLanguage);
            NotifyOfPropertyChange(() => SelectedBaseLanguageCode);
            NotifyOfPropertyChange(() => SelectedTargetLanguage);
            NotifyOfPropertyChange(() => SelectedTargetLanguageCode);
            NotifyOfPropertyChange(() => ProjectConfiguration);

            NotifyOfPropertyChange(() => ReleasedLanguages);
            NotifyOfPropertyChange(() => IsRemoveReleaseEnabled);
            NotifyOfPropertyChange(() => IsTargetLanguageReleaseAble);

            NotifyOfPropertyChange(() => IsTranslateAble);

            base.UpdatePage();
        }

        public override bool IsNextPageAllowed()
        {
            return true;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        /// <summary>
        /// Reading Languages after this notification fills in default selections, and those setters
        /// build the translation rows.
        /// </summary>
        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            NotifyOfPropertyChange(() => CurrentTranslation);
            NotifyOfPropertyChange(() => Languages);
            UpdatePage();
        }
    }
}
