/*
 * Holds the choices and edits shared by the translation wizard's pages: the selected configuration
 * and languages, the released languages to add or remove, and one grid row collection per target
 * language. GetTranslation creates each language's collection on its first request.
 */
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace Ixvetia.Standalone.Component.TranslateLanguages.Model
{
    public class TranslateLanguagesWizardState : WizardState
    {
        public IProjectConfiguration SelectedProjectConfiguration { get; internal set; }
        public string SelectedBaseLanguage { get; internal set; }
        
        public string SelectedReleasedLanguage { get; internal set; }
        public string SelectedTargetLanguage { get; internal set; }
        private readonly List<string> _RemovedReleasedLanguage = new List<string>();

        public List<string> RemovedReleasedLanguage => _RemovedReleasedLanguage;

        private readonly List<string> _AddedReleasedLanguage = new List<string>();

        public List<string> AddedReleasedLanguage => _AddedReleasedLanguage;

        private readonly Dictionary<string, ObservableCollection<DataGridTranslationModel>> _Translations = new Dictionary<string, ObservableCollection<DataGridTranslationModel>>();

        public Dictionary<string, ObservableCollection<DataGridTranslationModel>> Translations => _Translations;

        public ObservableCollection<DataGridTranslationModel> GetTranslation(string targetLanguage)
        {
            // A null or empty language gets a fresh collection that is not stored, so rows added
            // to it never show up in Translations.
            if (string.IsNullOrEmpty(targetLanguage))
            {
                return new ObservableCollection<DataGridTranslationModel>();
            }

            // The collection is created and kept on the first request, so later calls for the same
            // language return the same instance.
            if (!Translations.ContainsKey(targetLanguage))
            {
                Translations.Add(targetLanguage, new ObservableCollection<DataGridTranslationModel>());
            }

            return Translations[targetLanguage];
        }
    }
}
