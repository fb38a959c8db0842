/*
 * Wizard page that lets the user pick which object kinds (layers, tables, map services, map views)
 * to clean up, and whether to create a database dump first. Each checkbox property reads and
 * writes the shared wizard state directly, raises its own change notification, then rebuilds this
 * page's summary entry. Turning the dump option on inserts a dump page right after this one, and
 * turning it off removes that page again. Tables only count when the cleanup type chosen on the
 * type page is all projects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard.Model;
using Ixvetia.Standalone.Shared.Wizard;

namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard
{
    public class SelectCleanupObjectTypeViewModel : WizardPageViewModel<WizardViewModel<UserManagementStagingCleanUpWizardState>,
        UserManagementStagingCleanUpWizardState>
    {
        [GlobalisationUpdateScreenProperty]
        public override string PageName
        {
            get { return GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT"); }
        }

        public bool CreateUmdbDump
        {
            get { return WizardState.CreateUmdbDump; }
            set
            {
                // HasChanges is set only on a real change, but the value is still written,
                // notified and summarised even when it is unchanged.
                if (WizardState.CreateUmdbDump != value) HasChanges = true;
                WizardState.CreateUmdbDump = value;

                // add create dump page and move it after this step
                if (value)
                    Wizard.AddPage(new CreateDumpViewModel(), PageNr + 1);
                else
                    Wizard.RemovePage(typeof(CreateDumpViewModel));

                NotifyOfPropertyChange(() => CreateUmdbDump);
                UpdateSummary();
            }
        }

        public bool IsCleanTables
        {
            get { return WizardState.IsCleanTables; }
            set
            {
                if (WizardState.IsCleanTables != value) HasChanges = true;
                WizardState.IsCleanTables = value;
                NotifyOfPropertyChange(() => IsCleanTables);
                UpdateSummary();
            }
        }

        public bool IsCleanLayers
        {
            get { return WizardState.IsCleanLayers; }
            set
            {
                if (WizardState.IsCleanLayers != value) HasChanges = true;
                WizardState.IsCleanLayers = value;
                NotifyOfPropertyChange(() => IsCleanLayers);
                UpdateSummary();
            }
        }

        public bool IsCleanMapServices
        {
            get { return WizardState.IsCleanMapServices; }
            set
            {
                if (WizardState.IsCleanMapServices != value) HasChanges = true;
                WizardState.IsCleanMapServices = value;
                NotifyOfPropertyChange(() => IsCleanMapServices);
                UpdateSummary();
            }
        }

        public bool IsCleanMapViews
        {
            get { return WizardState.IsCleanMapViews; }
            set
            {
                if (WizardState.IsCleanMapViews != value) HasChanges = true;
                WizardState.IsCleanMapViews = value;
                NotifyOfPropertyChange(() => IsCleanMapViews);
                UpdateSummary();
            }
        }

        public bool IsCleanAllProjects
        {
            // Derived from the type stored by the type-selection page; only CleanAllProjects
            // yields true.
            get { return WizardState.UserManagementCleanUpType == UserManagementCleanUpType.CleanAllProjects; }
        }

        public override bool IsNextPageAllowed()
        {
            // At least one object kind must be ticked; the dump option alone does not enable Next.
            return IsCleanTables || IsCleanMapViews || IsCleanMapServices || IsCleanLayers;
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            // this option is only valid for the cleanup of all projects
            if (!IsCleanAllProjects)
                IsCleanTables = false;

            // Still needed when IsCleanTables was already false, because the setter above is then
            // skipped.
            UpdateSummary();
        }

        public override void UpdatePage()
        {
            // There is no setter to raise this, and its value depends on state set by another
            // page.
            NotifyOfPropertyChange(() => IsCleanAllProjects);
            base.UpdatePage();
        }

        private void UpdateSummary()
        {
            var types = new List<string>();

            if (WizardState.IsCleanLayers)
                types.Add(GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_LAYER"));

            // The state flag may still be true from an earlier run, so tables are excluded here
            // unless all projects are cleaned.
            if (WizardState.IsCleanTables && IsCleanAllProjects)
                types.Add(GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_TABLE"));

            if (WizardState.IsCleanMapServices)
                types.Add(GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_MAPSERVICE"));

            if (WizardState.IsCleanMapViews)
                types.Add(GlobalisationHelper.LocaliseString("USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT_MAPVIEW"));

            // Example: layers and map views ticked gives the two localized names joined by ", ";
            // nothing ticked gives "-".
            Wizard.SetSummaryValue(
                this,
                "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT",
                "USERMANAGMENT_CLEANUP_SELECT_TYPE_PROJECTS_OBJECT",
                types.Any() ? String.Join(", ", types) : "-");
        }
    }
}
