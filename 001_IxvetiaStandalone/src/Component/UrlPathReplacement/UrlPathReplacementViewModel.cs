/*
 * Lets the user edit, in one place, each distinct URL, relative URL or path value found in the
 * project XML and write the edits back to every attribute that carries it. Reset takes the tree
 * view and its project configuration, sets the default filters, builds the master list from the
 * XML and then fills the filtered list the view binds to. Each flag setter and the filter text
 * rebuild the filtered list from the master list on the UI thread. ValueChanged carries an edit
 * into the master list and, for URLs with global server changes on, swaps the server prefix in
 * every entry that shares it. SaveChanges copies each master value into its attributes and, if
 * anything differed, marks the tree dirty and publishes a refresh event.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Unity;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.UrlPathReplacement.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.UrlPathReplacement
{
    public class UrlPathReplacementViewModel : GlobalisedScreen
    {
        /// <summary>
        /// Master list: one item per distinct value found in the XML, each holding every attribute
        /// with that value, sorted by value; the filtered collection is rebuilt from it.
        /// </summary>
        private List<ReplacementItem> UrlAndPathsToChange { get; set; } = new List<ReplacementItem>();
        /// <summary>
        /// Bound to the view; holds new items that share a master value but carry only the
        /// attributes passing the active filters, so edits reach the master list only through
        /// ValueChanged.
        /// </summary>
        public ObservableCollection<ReplacementItem> UrlAndPathsToChangeFiltered { get; } = new ObservableCollection<ReplacementItem>();

        /// <summary>
        /// Filled by Unity property injection after construction, so these are unset inside the
        /// constructor.
        /// </summary>
        [Dependency] public IWindowManager WindowManager { get; set; }
        [Dependency] public INotificationService NotificationService { get; set; }
        [Dependency] public ConfigurationProfile ConfigurationProfile { get; set; }
        [Dependency] public IEventAggregator EventAggregator { get; set; }

        private bool _IsServerChangesGlobalEnabled = false;
        /// <summary>
        /// FilterUrlAndPaths does not read this flag; ValueChanged reads it to decide whether a
        /// server change spreads to other URLs, though setting it still rebuilds the filtered list.
        /// </summary>
        public bool IsServerChangesGlobalEnabled
        {
            get { return _IsServerChangesGlobalEnabled; }
            set
            {
                _IsServerChangesGlobalEnabled = value;
                FilterUrlAndPaths();
            }
        }

        private bool _IsFilterHttpEnabled = false;
        /// <summary>
        /// Each filter setter rebuilds the filtered list but raises no change notification, which
        /// is why Reset notifies the flags itself.
        /// </summary>
        public bool IsFilterHttpEnabled
        {
            get { return _IsFilterHttpEnabled; }
            set
            {
                _IsFilterHttpEnabled = value;
                FilterUrlAndPaths();
            }
        }

        private bool _IsFilterHttpRelativeUrlEnabled = false;
        public bool IsFilterHttpRelativeUrlEnabled
        {
            get { return _IsFilterHttpRelativeUrlEnabled; }
            set
            {
                _IsFilterHttpRelativeUrlEnabled = value;
                FilterUrlAndPaths();
            }
        }

        private bool _IsFilterPathsEnabled = false;
        public bool IsFilterPathsEnabled
        {
            get { return _IsFilterPathsEnabled; }
            set
            {
                _IsFilterPathsEnabled = value;
                FilterUrlAndPaths();
            }
        }

        /// <summary>
        /// Set by Reset; SaveChanges marks it dirty and takes its project configuration for the
        /// refresh event, so Reset must run before saving.
        /// </summary>
        private XmlTreeViewModel _LoadingTreeView;
        public IProjectConfiguration ProjectConfiguration { get; private set; }

        /// <summary>
        /// Reset ViewModel
        /// </summary>
        public void Reset(XmlTreeViewModel loadingTreeview)
        {
            _LoadingTreeView = loadingTreeview;
            ProjectConfiguration = loadingTreeview.ProjectConfig;

            // Each assignment runs FilterUrlAndPaths through its setter while the master list may
            // still hold a previous project's items, so the filter call after rebuilding is the
            // one that counts.
            IsServerChangesGlobalEnabled = true;
            IsFilterHttpEnabled = true;
            IsFilterHttpRelativeUrlEnabled = false;
            IsFilterPathsEnabled = false;

            // The setters raise no notification, so the bound controls are told here.
            NotifyOfPropertyChange(() => IsServerChangesGlobalEnabled);
            NotifyOfPropertyChange(() => IsFilterHttpEnabled);
            NotifyOfPropertyChange(() => IsFilterHttpRelativeUrlEnabled);
            NotifyOfPropertyChange(() => IsFilterPathsEnabled);

            CreateUrlPathsFromXml();
            FilterUrlAndPaths();
        }

        #region QuickFilter
        private string _FilterText = "";
        public string FilterText
        {
            get => _FilterText;
            set
            {
                // Equal text returns early, so neither a rebuild nor a notification happens.
                if (_FilterText.Equals(value)) return;
                _FilterText = value;
                FilterUrlAndPaths();
                NotifyOfPropertyChange(() => FilterText);
            }
        }
        #endregion

        /// <summary>
        /// Create UrlPaths from XML
        /// </summary>
        public void CreateUrlPathsFromXml()
        {
            // Clearing first means a repeated call replaces the list rather than appending to it.
            UrlAndPathsToChange.Clear();

            // The null-conditional chain passes null instead of throwing when no configuration or
            // model is loaded.
            var urlpaths = new BralemexUrlPathService().SearchUrlsRelativeUrlsPaths(ProjectConfiguration?.XmlModel?.XMLDocument);
            urlpaths.ForEach(a =>
            {
                // The first attribute with a given value creates an item and later ones with the
                // same ordinal, case-sensitive value join it; values A, B, A give two items, A
                // with two attributes and B with one.
                if (!UrlAndPathsToChange.Any(u => string.Equals(u.Value, a.Value)))
                {
                    UrlAndPathsToChange.Add(new ReplacementItem(a.Value, new List<IXmlAttribute>()));
                }
                // The check above leaves exactly one item with this value, so the attribute is
                // added to that single item.
                UrlAndPathsToChange.Where(u => string.Equals(u.Value, a.Value))
                                   .ToList()
                                   .ForEach(x => x.Attributes.Add(a));
            });

            // Sorts with the default culture-aware string comparer and produces a new list object.
            UrlAndPathsToChange = UrlAndPathsToChange.OrderBy(a => a.Value).ToList();
        }

        /// <summary>
        /// Filter Urls and Paths
        /// </summary>
        public void FilterUrlAndPaths()
        {
            // Runs on the UI thread because the ObservableCollection is bound to the view.
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                UrlAndPathsToChangeFiltered.Clear();

                UrlAndPathsToChange.ForEach(a =>
                {
                    // Matches are appended in the order URL, relative URL, path; an attribute
                    // matching more than one kind appears twice until DistinctBy removes the
                    // repeat.
                    var attributes = new List<IXmlAttribute>();
                    if (IsFilterHttpEnabled)
                    {
                        a.Attributes.Where(x => new BralemexUrlPathService().IsUrl(x)).ToList().ForEach(e => { attributes.Add(e); });
                    }
                    if (IsFilterHttpRelativeUrlEnabled)
                    {
                        a.Attributes.Where(x => new BralemexUrlPathService().IsUrlRelative(x)).ToList().ForEach(e => { attributes.Add(e); });
                    }
                    if (IsFilterPathsEnabled)
                    {
                        a.Attributes.Where(x => new BralemexUrlPathService().IsPath(x)).ToList().ForEach(e => { attributes.Add(e); });
                    }

                    // Applies the text filter, then keeps the first of any attributes equal under
                    // their default equality.
                    attributes = attributes
                        .Where(MatchesFilterText)
                        .DistinctBy(attr => attr)
                        .ToList();

                    // Items with no attribute left are hidden, so with all three kind flags off
                    // the list is empty.
                    if (attributes.Count > 0)
                    {
                        UrlAndPathsToChangeFiltered.Add(new ReplacementItem(a.Value, attributes));
                    }
                });
            }, false);
        }
        private bool MatchesFilterText(IXmlAttribute attr)
        {
            if (!String.IsNullOrEmpty(FilterText))
            {
                if (attr == null) return false;
                return (attr.Value?.ToLower().Contains(FilterText?.ToLower()) == true);
            }
            return true;
        }

        /// <summary>
        /// Value changed
        /// </summary>
        public void ValueChanged(ReplacementItem item)
        {
            // LastValue holds the value from before the edit, so equal values mean nothing changed
            // since the last accepted edit.
            var before = item.LastValue;
            var after = item.Value;
            if (string.Equals(before, after)) return;

            // Carries the edit into the master list so SaveChanges writes it; matching is on the
            // old value, so every master item with that value follows.
            UrlAndPathsToChange.Where(u => string.Equals(u.Value, before)).ToList().ForEach(a => { a.Value = after; });

            // The item's first attribute alone decides whether the entry counts as a URL.
            if (new BralemexUrlPathService().IsUrl(item.Attributes.FirstOrDefault()) && IsServerChangesGlobalEnabled)
            {
                // If the old value's extracted server prefix is P and the new one's is Q, every
                // entry whose prefix is P gets P replaced by Q and keeps the rest of its text; an
                // empty prefix on either side skips this.
                var serverOld = ArcGisServerUrlHelper.ExtractArcGisProtocolHostPort(before);
                var serverNew = ArcGisServerUrlHelper.ExtractArcGisProtocolHostPort(after);
                if (!String.IsNullOrEmpty(serverOld) && !String.IsNullOrEmpty(serverNew))
                {
                    // Setting LastValue with Value keeps these entries from comparing as edited
                    // later; String.Replace replaces every occurrence of the old prefix, not only
                    // the leading one.
                    UrlAndPathsToChange
                        .Where(u => String.Equals(ArcGisServerUrlHelper.ExtractArcGisProtocolHostPort(u.Value), serverOld))
                        .ToList()
                        .ForEach(u => { u.LastValue = u.Value = u.Value.Replace(serverOld, serverNew); });

                    // The filtered items are separate objects, so they are updated as well,
                    // keeping the view in step without a rebuild.
                    UrlAndPathsToChangeFiltered
                        .Where(u => String.Equals(ArcGisServerUrlHelper.ExtractArcGisProtocolHostPort(u.Value), serverOld))
                        .ToList()
                        .ForEach(u => { u.LastValue = u.Value = u.Value.Replace(serverOld, serverNew); });
                }
            }
            // Records the accepted edit so the next call compares against it.
            item.LastValue = item.Value;

            // Value assignments raise no notification, so each filtered item announces its Value
            // again for the view to show the new text.
            UrlAndPathsToChangeFiltered.ToList().ForEach(u => u.Update());
        }

        /// <summary>
        /// Save changes
        /// </summary>
        public void SaveChanges()
        {
            var hasChanges = false;

            UrlAndPathsToChange.ForEach(item =>
            {
                item.Attributes.ForEach(attribute =>
                {
                    // Only attributes whose text differs are written; the comparison is ordinal,
                    // so a case-only change counts.
                    if (!String.Equals(attribute.Value, item.Value))
                    {
                        hasChanges = true;
                        attribute.Value = item.Value;
                        // Runs after each write, on the element that owns the changed attribute.
                        new BralemexSchemaGisServicesService().NormaliseUrlIfNecessary(attribute.OwnerElement);
                    }
                });
            });

            // With no change nothing is marked dirty and no event is published.
            if (hasChanges)
            {
                _LoadingTreeView.HasChanges = true;
                // Publishes a project configuration refresh event, carrying the tree's
                // configuration, on the UI thread.
                DispatcherHelper.PublishOnUiThreadAsyncSupportTesting(EventAggregator, new Standalone.Events.Event(Shared.Event.EventType.ProjectConfigurationRefresh, _LoadingTreeView.ProjectConfig, null));
            }
        }


        /// <summary>
        /// Saves, then asks to close; Cancel closes without saving, so edits made through
        /// ValueChanged stay only in memory, and both pass true to TryCloseAsync.
        /// </summary>
        public void OkClicked()
        {
            SaveChanges();
            TryCloseAsync(true);
        }

        public void CancelClicked()
        {
            TryCloseAsync(true);
        }
    }
}
