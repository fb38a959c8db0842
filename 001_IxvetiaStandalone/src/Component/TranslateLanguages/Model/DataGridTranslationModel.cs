/*
 * Backs one row of the translation grid: a resource bundle element whose children each hold a
 * value for one locale, read for the source language and edited for the target. SourceValue is
 * computed from SourceLanguage, so that setter also raises SourceValue's change. HasChanges
 * compares the edited TargetValue with OriginalTargetValue, and SetInLanguages lists the locales
 * that already hold a value.
 */
using System;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.Standalone.Component.TranslateLanguages.Model
{
    public class DataGridTranslationModel : GlobalisedScreen
    {
        public string ElementName { get; set; }

        public IXmlElement ResourceBundleElement { get; set; }

        public string SourceValue
        {
            get
            {
                // Picks the first child whose locale attribute equals SourceLanguage using an
                // ordinal, case-sensitive comparison; with no match the result is null rather than
                // an empty string.
                var refLocaleElement = ResourceBundleElement.Children.FirstOrDefault(c =>
                    string.Equals(c.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE), SourceLanguage));
                return refLocaleElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_VALUE);
            }
        }

        private string _TargetValue = "";

        public string TargetValue
        {
            get => _TargetValue;
            set
            {
                _TargetValue = value;
                NotifyOfPropertyChange(() => TargetValue);
            }
        }

        public string _SourceLanguage = "";

        public string SourceLanguage
        {
            get => _SourceLanguage;
            set
            {
                _SourceLanguage = value;
                NotifyOfPropertyChange(() => SourceLanguage);
                NotifyOfPropertyChange(() => SourceValue);
            }
        }

        public string TargetLanguage { get; set; }

        public string SummaryItemName { get; set; }

        public string OriginalTargetValue { get; set; }

        public bool HasChanges
        {
            get
            {
                // Null and empty count as the same here, so Original null with Target "" gives
                // false, while Original "Ok" with Target "" gives true.
                if (string.IsNullOrEmpty(OriginalTargetValue) && string.IsNullOrEmpty(TargetValue))
                {
                    return false;
                }

                return !string.Equals(OriginalTargetValue, TargetValue);
            }
        }

        public bool _IsShown;
        public bool IsShown { get => _IsShown;
            set
            {
                _IsShown = value;
                NotifyOfPropertyChange(()=>IsShown);
            }}

        public string[] SetInLanguages =>
            ResourceBundleElement?.Children?.Where(c =>
                    !string.IsNullOrEmpty(c.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_VALUE)))
                .Select(c => c.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE)).ToArray();

        /// <summary>
        /// SetInLanguages is null only when the element or its children are null, which shows "-";
        /// an element with no filled values gives an empty array and so an empty string, not "-".
        /// </summary>
        public string SetInLanguagesText => SetInLanguages != null
            ? string.Join(", ", SetInLanguages.Select(l => Configuration.GetProjectLanguageKey(l)))
            : "-";
    }
}
