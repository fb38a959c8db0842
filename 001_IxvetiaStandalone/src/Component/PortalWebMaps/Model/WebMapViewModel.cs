/*
 * Wraps one WebMap for editing in a bound view. The constructor copies the map's fields, and the
 * folder that matches the map, into properties. Each writable setter stores its value and then
 * calls Refresh, which raises change notifications for the displayed properties and for the
 * computed IsValid. HasError and IsValid are worked out on each read rather than stored, so the
 * view sees their changes only through those notifications. The source WebMap is kept next to the
 * copied values, and edits to the properties do not write back into it.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.PortalWebMaps.Model
{
    public class WebMapViewModel: GlobalisedScreen
    {


        private bool _IsSelected { get; set; }

        public bool IsSelected
        {
            get => _IsSelected;
            set
            {
                _IsSelected = value;
                Refresh();
            }
        }
        private string _Id { get; set; }

        public string Id
        {
            get => _Id;
            set
            {
                _Id = value;
                Refresh();
            }
        }


        private string _Title { get; set; }

        public string Title
        {
            get => _Title;
            set
            {
                _Title = value;
                Refresh();
            }
        }

        private string _Description { get; set; }

        public string Description
        {
            get => _Description;
            set
            {
                _Description = value;
                Refresh();
            }
        }

        private string _Tags { get; set; }

        public string Tags
        {
            get => _Tags;
            set
            {
                _Tags = value;
                Refresh();
            }
        }

        private AgolFolder _Folder { get; set; }

        public AgolFolder SelectedFolder
        {
            get => _Folder;
            set
            {
                _Folder = value;
                Refresh();
            }
        }

        private string _Summary { get; set; }

        public string Summary
        {
            get => _Summary;
            set
            {
                _Summary = value;
                Refresh();
            }
        }

        private string _MapView { get; set; }

        public string SelectedMapView
        {
            get => _MapView;
            set
            {
                _MapView = value;
                Refresh();
            }
        }
        public WebMapLink Link { get; set; }

        public string ErrorMessage { get; set; }
        /// <summary>
        /// Because &amp;&amp; binds tighter than ||, this is true when ErrorMessage is non-empty,
        /// or when Error has a value other than NoError; a null Error with an empty message counts
        /// as no error.
        /// </summary>
        public bool HasError => !string.IsNullOrEmpty(ErrorMessage) || Error != null && Error != MapErrorType.NoError;

        /// <summary>
        /// Title and Description are not required, and an empty string fails the same way null
        /// does.
        /// </summary>
        public bool IsValid => !string.IsNullOrEmpty(Id) && !string.IsNullOrEmpty(Tags) && !string.IsNullOrEmpty(Summary) && !string.IsNullOrEmpty(SelectedMapView);

        public string LinkUrl => Link?.Href;
        public MapErrorType? Error { get; set; }
        public WebMap WebMap { get; set; }

        /// <summary>
        /// Every setter below calls Refresh, so building the model raises a full round of
        /// notifications for each property it assigns; folders must not be null.
        /// </summary>
        public WebMapViewModel(List<AgolFolder> folders, WebMap map)
        {
            WebMap = map;
            Error = map.Error;
            ErrorMessage = map.ErrorMessage;
            // Compares the map's folder id with each folder's Id using ordinal comparison, and
            // leaves SelectedFolder null when no folder matches.
            SelectedFolder = folders.FirstOrDefault(f => string.Equals(map.Folder, f.Id));
            Id = map.Id;
            Link = map.Link;
            SelectedMapView = map.MapView;
            Summary = map.Summary;
            Tags = map.Tags;
            Description = map.Description;
            Title = map.Title;
        }

        /// <summary>
        /// Raises notifications for the listed properties, including the computed IsValid, so an
        /// edit through any setter also updates validity in the view.
        /// </summary>
        public void Refresh()
        {
            NotifyOfPropertyChange(() => IsSelected);
            NotifyOfPropertyChange(() => IsValid);
            NotifyOfPropertyChange(() => SelectedFolder);
            NotifyOfPropertyChange(() => Id);
            NotifyOfPropertyChange(() => Description);
            NotifyOfPropertyChange(() => Link);
            NotifyOfPropertyChange(() => SelectedFolder);
            NotifyOfPropertyChange(() => SelectedMapView);
            NotifyOfPropertyChange(() => Summary);
            NotifyOfPropertyChange(() => Title);
        }
    }
}
