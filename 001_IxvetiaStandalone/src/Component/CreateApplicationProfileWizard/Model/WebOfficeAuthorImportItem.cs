using System.ComponentModel;
using System.Linq;
using Newtonsoft.Json;
using Ixvetia.Shared;

namespace Ixvetia.Standalone.Component.CreateApplicationProfileWizard.Model
{
    /// <summary>
    /// A profile read from the authoring tool's registry for import: its settings, the name of the
    /// registry profile it came from, and whether the user ticked it.
    /// </summary>
    public class WebOfficeAuthorImportItem : ConfigurationProfile, INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        [JsonIgnore]
        public bool IsChecked { get; set; }

        /// <summary>
        /// The registry profile name, made file-name safe.
        /// </summary>
        [JsonIgnore]
        public string WebOfficeAuthorName { get; set; }

        /// <summary>
        /// The profile the settings are imported from.
        /// </summary>
        [JsonIgnore]
        public string ProfileName => WebOfficeAuthorName;

        /// <summary>
        /// True when a saved profile already has this name (case-insensitive).
        /// </summary>
        [JsonIgnore]
        public bool IsNameAlreadyExisting => Configuration.ConfigurationProfiles.Select(p => p.ToLower()).Contains(Name?.ToLower());

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
