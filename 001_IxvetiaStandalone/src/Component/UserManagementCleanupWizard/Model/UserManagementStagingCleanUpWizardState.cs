/*
 * Holds the data a clean-up wizard keeps between its steps: setup choices, the lists of projects
 * and services with a filter text, the four clean-up toggles, and the orphaned references
 * collections. It extends WizardState, and FilterText raises a property change notification
 * through NotifyOfPropertyChange when set.
 */
using Ixvetia.XmlModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.UmDb.GeoProjectAdapter;
using Ixvetia.Shared.XmlAdapter;
using System;

namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard.Model
{
    public class UserManagementStagingCleanUpWizardState : WizardState
    {
        #region -- Setup --

        public string SelectedService { get; set; }

        public UserManagementCleanUpType UserManagementCleanUpType { get; set; }

        /// <summary>
        /// Internal setters let only code in the same assembly set these flags, while any caller
        /// can read them.
        /// </summary>
        public bool IsSelectedServicePasswordMultiple { get; internal set; }
        public bool IsSelectedServicePasswordNotFound { get; internal set; }


        #endregion

        #region -- Projects and services --

        /// <summary>
        /// Each list starts empty, so it is not null at construction, but the internal setter lets
        /// assembly code swap in another instance.
        /// </summary>
        public ObservableCollection<string> Projects { get; internal set; } = new ObservableCollection<string>();
        public ObservableCollection<string> Services { get; internal set; } = new ObservableCollection<string>();
        public ObservableCollection<string> ServicesFiltered { get; internal set; } = new ObservableCollection<string>(); 

        /// <summary>
        /// Writing this public field directly raises no change notification, unlike setting
        /// FilterText.
        /// </summary>
        public string _FilterText = "";
        public string FilterText { get { return _FilterText; } set { _FilterText = value; NotifyOfPropertyChange(() => FilterText); } }

        public bool CreateUmdbDump { get; internal set; }
        #endregion

        #region -- Cleaning --

        /// <summary>
        /// All four toggles start true, so every category is included unless assembly code turns it
        /// off.
        /// </summary>
        public bool IsCleanTables { get; internal set; } = true;
        public bool IsCleanLayers { get; internal set; } = true;
        public bool IsCleanMapServices { get; internal set; } = true;
        public bool IsCleanMapViews { get; internal set; } = true;

        #endregion

        #region -- Orphaned references --

        public ObservableCollection<string> OrphanedLayers { get; internal set; } = new ObservableCollection<string>();
        /// <summary>
        /// These getter-only collections are created with the state object and can only be filled
        /// or cleared, not replaced.
        /// </summary>
        public ObservableCollection<Tuple<string, Exception>> OrphanedReferencesErrors { get; } = new ObservableCollection<Tuple<string, Exception>>();
        /// <summary>
        /// This has no initializer, so it stays null until assigned.
        /// </summary>
        public List<IGeoMap> ServicesInUmdb { get; internal set; }
        public ObservableCollection<IXmlDocument> OrphanedReferencesDocuments { get; } = new ObservableCollection<IXmlDocument>();
        public ObservableCollection<IGeoNamed> OrphanedReferencesMapViews { get; } = new ObservableCollection<IGeoNamed>();
        public ObservableCollection<IGeoMap> OrphanedReferencesServices { get; } = new ObservableCollection<IGeoMap>();
        public ObservableCollection<IGeoTable> OrphanedReferencesTables { get; } = new ObservableCollection<IGeoTable>();
        public ObservableCollection<IGeoLayer> OrphanedReferencesLayers { get; } = new ObservableCollection<IGeoLayer>();
        #endregion
    }
}
