/*
 * Holds the application-wide culture in a replaceable static singleton and notifies listeners when
 * it changes. ChangeCulture turns a language code into a full culture name, applies it to the
 * calling thread and then assigns the singleton's CurrentCulture. That setter raises
 * CultureChanged and then PropertyChanged for CurrentCulture. A fixed map from display names to
 * culture names backs the language list and the lookups in both directions. Flow direction and the
 * two-letter language are derived from the current culture on each read.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Threading;

namespace Ixvetia.Globalisation.Settings {
    using Ixvetia.Globalisation.Helper;

    public class GlobalisationSettings : INotifyPropertyChanged {
        public event PropertyChangedEventHandler PropertyChanged;
        public event EventHandler CultureChanged;

        /// <summary>
        /// Read from the current culture on each access, but no PropertyChanged is raised under
        /// this name.
        /// </summary>
        public string GuiTime => CurrentCulture.DateTimeFormat.ShortDatePattern;

        public static GlobalisationSettings Instance {
            get { return _Instance; }
            set { GlobalisationSettings._Instance = value; }
        }

        public static readonly string CULTURE_EN = "en-US";
        public static readonly string CULTURE_DE = "de-DE";

        public static readonly string TWO_LETTER_EN = "en";
        public static readonly string TWO_LETTER_DE = "de";

        /// <summary>
        /// Subscribers such as TextExtension attach to whichever instance is current when they are
        /// created, so assigning a new Instance leaves them on the old one.
        /// </summary>
        private static GlobalisationSettings _Instance = new GlobalisationSettings();

        private CultureInfo _CurrentCulture = new CultureInfo(CULTURE_EN);
        /// <summary>
        /// Keys are display names and values are culture names; Add throws if a key is added twice.
        /// </summary>
        private Dictionary<string, string> _LanguageMap = new Dictionary<string, string>();


        public GlobalisationSettings() {
            this._LanguageMap.Add("Deutsch", CULTURE_DE);
            this._LanguageMap.Add("English", CULTURE_EN);

            GlobalisationUpdateScreenProperty.RegisterToGlobalisation(this);
        }

        public List<string> Languages {
            get { return this._LanguageMap.Keys.ToList(); }
        }

        /// <summary>
        /// Exact, case-sensitive match on the display name, giving null when nothing matches; for
        /// example "Deutsch" gives "de-DE".
        /// </summary>
        public string GetLanguageCode(string language) {
            return this._LanguageMap
                .Where(t => t.Key.Equals(language))
                .Select(t => t.Value)
                .FirstOrDefault();
        }

        /// <summary>
        /// Compares the input and each mapped culture name after both pass through
        /// GetLanguageFromCode, and returns the first matching display name or null.
        /// </summary>
        public string GetLanguageKey(string language) {
            return this._LanguageMap
                .Where(t => GlobalisationHelper.GetLanguageFromCode(t.Value).Equals(
                    GlobalisationHelper.GetLanguageFromCode(language)))
                .Select(t => t.Key)
                .FirstOrDefault();
        }

        public FlowDirection FlowDirection {
            get {
                return (this._CurrentCulture.TextInfo.IsRightToLeft)
                    ? FlowDirection.RightToLeft
                    : FlowDirection.LeftToRight;
            }
        }

        public FlowDirection InverseFlowDirection {
            get {
                return (this._CurrentCulture.TextInfo.IsRightToLeft)
                    ? FlowDirection.LeftToRight
                    : FlowDirection.RightToLeft;
            }
        }

        /// <summary>
        ///     Returns the current Language. If the Language is not available it
        ///     returns the default "en"
        /// </summary>
        public string Language {
            // Example: "de-DE" splits to "de"; the invariant culture has an empty Name and yields
            // "en".
            get {
                return string.IsNullOrEmpty(CurrentCulture.Name)
                    ? TWO_LETTER_EN
                    : CurrentCulture.Name.Split('-')[0];
            }
        }

        /// <summary>
        ///     Raises the event changed
        /// </summary>
        public void RaiseCultureChanged() {
            // CultureChanged handlers, including TextExtension refreshes, run before
            // PropertyChanged observers.
            this.CultureChanged?.Invoke(this, new EventArgs());

            RaisePropertyChanged(nameof(GlobalisationSettings.CurrentCulture));
        }
        /// <summary>
        ///     Gets or sets the project language
        /// </summary>
        public CultureInfo CurrentCulture {
            get { return this._CurrentCulture; }
            set { 
                // There is no equality check, so assigning the same culture still raises both
                // notifications.
                this._CurrentCulture = value;
                RaiseCultureChanged();
            }
        }

        protected virtual void RaisePropertyChanged(string propertyName) {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        ///     Changes the project's currently selected culture
        /// </summary>
        public void ChangeCulture(string selectedLanguage) {
            // Only "de" and "en" are expanded; any other string goes to the CultureInfo
            // constructor unchanged, which throws for an unknown name, while null falls back to
            // en-US.
            if (string.Equals(selectedLanguage, TWO_LETTER_DE)) { selectedLanguage = CULTURE_DE; }
            if (string.Equals(selectedLanguage, TWO_LETTER_EN)) { selectedLanguage = CULTURE_EN; }

            var culture = (selectedLanguage == null)
                ? new CultureInfo(GlobalisationSettings.CULTURE_EN)
                : new CultureInfo(selectedLanguage);

            // Only the calling thread's cultures change; other threads keep their own.
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = culture;

            // Assigned through Instance rather than this, so when this method is called on another
            // object it is still the singleton that changes and raises the events.
            GlobalisationSettings.Instance.CurrentCulture = culture;
        }

        public void ChangeProjectLanguage(string newLanguageCode) {
            // Raises both notifications on the singleton and leaves the culture as it is, so bound
            // targets reload their text.
            GlobalisationSettings.Instance.RaiseCultureChanged();
        }
    }

}
