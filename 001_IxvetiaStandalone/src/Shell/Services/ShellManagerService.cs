/*
 * Coordinates the shell windows and the projects they open. Unity fills the dependencies through
 * property injection. Paths come from the injected ConfigurationProfile, and the schema data and
 * project lists come from ProjectConfigurationDatabase. All instances share the static list of
 * opened windows: RegisterWindow adds to it, IsPathAlreayOpened checks it together with the
 * common-ground opened projects, and WindowClosed removes from it and exits the application once
 * the list is empty. Common-ground loading and the per-project event aggregators are handed to
 * CommonGroundProjectConfigurationContainer.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.ArcGisApi.WcfService.HttpService;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Control;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shell.Model;
using Ixvetia.Standalone.Shell.Service;
using Ixvetia.UmDb;
using Ixvetia.XmlModel;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
using Ixvetia.UmDb.ProjectAdapter;
using Unity;
using Unity.Injection;
using Unity.Lifetime;
using Ixvetia.WebOffice;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Shell.Services
{
    public class ShellManagerService
    {
        #region ServiceProperties
        [Dependency]
        public UserManagementService UserManagement { get; set; }

        [Dependency]
        public IBribeRoService WebOfficeService { get; set; }

        [Dependency]
        public UnityContainer Container { get; set; }

        [Dependency]
        public ProjectConfigurationDatabase ProjectConfigurationDatabase { get; set; }

        [Dependency]
        public IEventAggregator EventAggregator { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public WcfServerHttpService WcfServerHttpService { get; set; }

        [Dependency]
        public IMessageDialogService MessageDialogService { get; set; }

        [Dependency]
        public IWindowManager WindowManager { get; set; }

        [Dependency]
        public IxvetiaBootstrapperCaliburn IxvetiaBootstrapperCaliburn { get; set; }

        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        [Dependency]
        public CommonGroundProjectConfigurationContainer CommonGroundProjectConfigurationContainer { get; set; }

        [Dependency]
        public System.IO.Abstractions.IFileSystem FileSystem { get; set; }
        #endregion ServiceProperties

        #region Projects

        /// <summary>
        /// Returns the result of SetXsdDirectory for the current project path, and passes both
        /// callbacks through for it to call.
        /// </summary>
        public bool UpdateXsdFile(Action<Exception> errorCallback, Action successfullCallback)
        {
            if (ProjectConfigurationDatabase.SetXsdDirectory(FileSystem, ConfigurationProfile.WOProjectPath, errorCallback, successfullCallback, true))
            {
                return true;
            }
            return false;
        }

        public bool IsApplicationSchemaExisting()
        {
            return ProjectConfigurationDatabase.IsParentPathContainingApplicationXSD(FileSystem, ConfigurationProfile.WOProjectPath);
        }

        public bool IsApplicationConfigExisting()
        {
            return ProjectConfigurationDatabase.IsParentPathContainingApplicationXml(FileSystem, ConfigurationProfile.WOProjectPath);
        }

        public void ClearLoadedXsdPath()
        {
            ProjectConfigurationDatabase.ClearLoadedXsdPath();
        }

        /// <summary>
        /// These schema properties only forward to the database, so they report whatever it
        /// currently holds.
        /// </summary>
        public string XsdVersionNumber
        {
            get { return ProjectConfigurationDatabase.XsdVersionNumber; }
        }

        public bool IsSchema10402OrNewer
        {
            get { return ProjectConfigurationDatabase.IsSchema10402OrNewer; }
        }

        public bool IsSchema105OrNewer
        {
            get { return ProjectConfigurationDatabase.IsSchema105OrNewer; }
        }

        public bool IsSchemaMaster
        {
            get { return ProjectConfigurationDatabase.IsSchemaMaster; }
        }
        #endregion Projects

        #region PrivateProperties
        /// <summary>
        /// The list is static, so all instances of this service see and change the same windows.
        /// </summary>
        public List<IShellViewModel> OpenedWindows { get { return _OpenedWindows; } }

        private static List<IShellViewModel> _OpenedWindows = new List<IShellViewModel>();

        public string WOProjectPath
        {
            get { return ConfigurationProfile.WOProjectPath; }
        }

        public string WOInactiveProjectPath
        {
            // Trailing backslashes are trimmed before the folder is appended, so C:\Projects\ and
            // C:\Projects both give C:\Projects\OutOfService. With no profile or no path, the
            // result is null.
            get
            {
                if (ConfigurationProfile?.WOProjectPath != null)
                    return ConfigurationProfile.WOProjectPath.TrimEnd('\\') + "\\OutOfService";
                return null;
            }
        }

        public IShellViewModel WindowWithEditAllCommonGroundProject
        {
            get
            {
                // Returns the first opened window whose project tree has an edit-all common-ground
                // list, or null if there is none.
                return OpenedWindows.FirstOrDefault(o => o.OpenedProject?.LoadingTreeview?.EditAllCommonGroundProjectListViewModel != null);
            }
        }

        #endregion PrivateProperties

        #region LoadProject

        public List<string> GetProjectsToSave()
        {
            // A missing project folder gives an empty list instead of an exception from
            // Directory.GetFiles.
            if (!Directory.Exists(WOProjectPath))
                return CollectionHelper.ToList<string>(new string[] { });
           
            // Only top-level files are listed, and the extension test lowercases the path, so
            // Road.XML is included while Road.xml.bak is not.
            return CollectionHelper.ToList<string>(Directory.GetFiles(WOProjectPath)).Where(f => f.ToLower().EndsWith(".xml")).ToList();
        }

        public List<ProjectItem> GetProjectsToOpen(IShellViewModel shellViewModel)
        {
            return ProjectConfigurationDatabase.GetProjectsToOpen(WOProjectPath)
               .Select(path =>
               {
                   // A path counts as opened if any shell window or the common-ground service
                   // already has it open.
                   bool isOpened = IsPathAlreayOpened(path);
                   return new ProjectItem(path, isOpened, false, shellViewModel);
               })
               .ToList();
        }

        public List<ProjectItem> GetActiveProjects(IShellViewModel shellViewModel)
        {
            return ProjectConfigurationDatabase.GetActiveProjects(WOProjectPath)
               .Select(path =>
               {
                   bool isOpened = IsPathAlreayOpened(path);
                   return new ProjectItem(path, isOpened, false, shellViewModel);
               })
               .ToList();
        }

        public List<ProjectItem> GetInactiveProjects(IShellViewModel shellViewModel)
        {
            // Inactive projects are never reported as opened, and there are none when no project
            // path is set.
            if (this.WOInactiveProjectPath == null)
                return new List<ProjectItem>();

            return ProjectConfigurationDatabase.GetInactiveProjects(WOInactiveProjectPath)
               .Select(path =>
               {
                   return new ProjectItem(path, false, false, shellViewModel);
               })
               .ToList();
        }

        public List<string> GetProjectsToOpen(bool toOpen = true)
        {
            return ProjectConfigurationDatabase.GetProjectsToOpen(WOProjectPath).Where(path =>
            {
                bool isOpened = IsPathAlreayOpened(path);
                // With toOpen true, the paths already opened are kept; with false, only those not
                // yet opened are kept.
                return !toOpen ? !isOpened : isOpened;
            })
            .ToList();
        }

        public void RegisterWindow(ShellViewModel window)
        {
            OpenedWindows.Add(window);
        }

        public ProjectViewModel LoadNewProject(IShellViewModel shellViewModel, int windowId)
        {
            // The web service and the registration both use the window's own container, not the
            // injected one.
            var webService = shellViewModel.Container.Resolve<WcfServerHttpService>();

            // ProjectViewModel is registered as a container-controlled singleton with fixed
            // constructor arguments. The resolve below therefore builds it with this window id,
            // and later resolves from the same container return that instance.
            shellViewModel.Container.RegisterType<ProjectViewModel>(
                new ContainerControlledLifetimeManager(),
                new InjectionConstructor(EventAggregator, webService, this.UserManagement, this.WebOfficeService, windowId));

            var viewmodel = shellViewModel.Container.Resolve<ProjectViewModel>();

            return viewmodel;
        }

        public IShellViewModel CreateNewWindow(string absolutePathToOpen, bool autoSaveAfterOpen, bool isOpenedByCommonProject)
        {
            var bootstrapper = Container.Resolve<IxvetiaBootstrapperCaliburn>();
            // The window is created hidden and given its project to load before it is shown.
            var newViewModel = bootstrapper.CreateNewWindow(show: false);
            newViewModel.InitWithLoadProject(absolutePathToOpen, autoSaveAfterOpen, isOpenedByCommonProject);
            WindowManager.ShowWindowAsync(newViewModel);
            return newViewModel;
        }

        public bool IsPathAlreayOpened(string absolutePath)
        {
            return OpenedWindows.Where(a => a.OpenedProject != null).Any(a => a.OpenedProject.AbsolutePath != null && string.Equals(a.OpenedProject.AbsolutePath, absolutePath))
                 || CommonGroundProjectConfigurationContainer.CommonGroundProjectConfiguration.XmlCommonGroundService.OpenedProjects.Any(o => string.Equals(o.AbsolutePath, absolutePath));
        }

        public void WindowClosed(IShellViewModel window)
        {
            // If some window shows the edit-all list, that list is told the closed path before
            // this window leaves the list of opened windows.
            if (!String.IsNullOrEmpty(window?.AbsolutePath))
            {
                WindowWithEditAllCommonGroundProject?.OpenedProject?.LoadingTreeview?.EditAllCommonGroundProjectListViewModel?.ProjectClosed(window?.AbsolutePath);
            }

            // Closing the edit-all window clears its path and empties the common-ground opened
            // projects, so those paths no longer count as opened.
            if (window.IsEditAllCommonGroundElementsProject)
            {
                window.OpenedProject.AbsolutePath = null;
                CommonGroundProjectConfigurationContainer.CommonGroundProjectConfiguration.XmlCommonGroundService.OpenedProjects.Clear();
            }
            OpenedWindows.Remove(window);
            EventAggregator.PublishOnUiThreadSupportTesting(new Ixvetia.Standalone.Events.Event(Shared.Event.EventType.CloseSavedProject));
            // Closing the last registered window ends the application.
            if (OpenedWindows.Count == 0)
            {
                IxvetiaBootstrapperCaliburn.ExitApplication();
            }
        }

        public void DeleteProject(string selectedProjectToOpen)
        {
            // Both checks throw GuiException before anything is deleted. The read-only flag is
            // cleared first so that the write-access test does not fail on it.
            if (!File.Exists(selectedProjectToOpen))
                throw new GuiException($"The project {selectedProjectToOpen} is not found and can't be deleted.");

            FileHelper.TrySetFileNotReadOnly(selectedProjectToOpen);
            if (!FileHelper.CheckFileAccessWrite(selectedProjectToOpen))
                throw new GuiException("{0} {1}", string.Format(GlobalisationHelper.LocaliseString("FILE_NO_WRITEACCESS"), selectedProjectToOpen));

            File.Delete(selectedProjectToOpen);

            // The user-management entry is removed by file name without extension, so
            // C:\Projects\Roads.xml removes Roads. This runs only after the file has been deleted.
            new UserManagementProjectAdapter().DeleteProject(this.UserManagement, Path.GetFileNameWithoutExtension(selectedProjectToOpen));
            NotificationService.ShowNotificationByMessage(NotificationType.Success, string.Format(GlobalisationHelper.LocaliseString("APPLICATION_PROJECT_DELETE_SUCCESS"), selectedProjectToOpen));
        }
        #endregion LoadProject

        #region Ixvetia.Standalone.CommonGround
        internal void SetCommonGroundProjects(IEventAggregator eventAggregator, List<string> absolutePaths)
        {
            // The aggregator is stored in the container before loading, so the container holds it
            // while the projects load. If the database or its schema is missing, a null XSD model
            // is passed. A false result from LoadProjects publishes a cancel event that carries
            // the configuration.
            CommonGroundProjectConfigurationContainer.CommonGroundEventAggregator = eventAggregator;
            if (!CommonGroundProjectConfigurationContainer.CommonGroundProjectConfiguration.LoadProjects(ProjectConfigurationDatabase?.BralemexSchema?.XsdModel, absolutePaths,
                NotificationService, ConfigurationProfile))
            {
                EventAggregator.PublishOnUiThreadSupportTesting(new Ixvetia.Standalone.Events.Event(Shared.Event.EventType.CommonGroroundLoadProjectCanceled, CommonGroundProjectConfigurationContainer.CommonGroundProjectConfiguration));
            }
        }
        #endregion Ixvetia.Standalone.CommonGround

        internal void AddEventAggregator(IProjectConfiguration projectConfig, IEventAggregator eventAggregator)
        {
            // Configurations without a project id are ignored, and so are null aggregators. The
            // indexer replaces any aggregator already stored for the same id.
            if (!String.IsNullOrEmpty(projectConfig?.WOProjectID) && eventAggregator != null)
            {
                CommonGroundProjectConfigurationContainer.EventAggregators[projectConfig?.WOProjectID] = eventAggregator;
            }
        }
    }
}
