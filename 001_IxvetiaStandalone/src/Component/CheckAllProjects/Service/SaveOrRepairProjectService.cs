/*
 * Repairs a batch of projects and saves each one's configuration and user management database
 * data. RepairProjectAndSaveToUmdb walks the projects needing conversion while the window shows
 * busy and hands each one to RepairProject. RepairProject backs the project file up, surfaces any
 * transformation messages, saves, and on success marks the project OK. The projects collection is
 * the live list: a project missing from it is skipped, and once it is empty the batch stops.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using log4net;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.CheckAllProjects.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.Service;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Shared;
using Ixvetia.UmDb;

namespace Ixvetia.Standalone.Component.CheckAllProjects.Service
{
  public class SaveOrRepairProjectService
  {
    #region Private Fields

    /// <summary>
    /// Used only to log a failure that ended the batch.
    /// </summary>
    private readonly ILog _Logger = new DefaultLoggerAdapter<SaveOrRepairProjectService>();
    #endregion Private Fields
    #region Public Methods

    /// <summary>
    /// Any exception ends the whole batch: the remaining projects are not attempted, and the user
    /// gets one error notice, which is also logged.
    /// </summary>
    public void RepairProjectAndSaveToUmdb(INotificationService notificationService,
    ConfigurationProfile configurationProfile,
    UserManagementService userManagementService,
    ObservableCollection<ProjectToCheck> projects, List<ProjectToCheck> needsToBeConverted)
    {
      DispatcherHelper.SetWindowBusyState(true);
      ProjectToCheck projectCurrent = null; ;

      try
      {
        foreach (var current in needsToBeConverted)
        {
          projectCurrent = current;

          // Checked before each project, so emptying projects between iterations stops the batch
          // early.
          if (CollectionHelper.IsEmpty(projects))
          {
            break;
          }

          new SaveOrRepairProjectService().RepairProject(notificationService, configurationProfile, userManagementService, projects, current);
        }
      }
      catch (Exception ex)
      {
        // Passes the name of the project that was being processed, plus the message and stack
        // trace, as format arguments to the localised template.
        notificationService.ShowNotificationByMessage(NotificationType.Error,
                  string.Format(Globalisation.Helper.GlobalisationHelper.LocaliseString("RIBBONBAR_EXTRAS_TAB_PROJECT_GROUP_CHECK_ALL_PROJECTS_ERROR_REPAIR"),
                  projectCurrent?.ProjectName, ex.Message + "\n" + ex.StackTrace), false);

        this._Logger.Error("RepairProjects(): " + ex.Message, ex);
      }

      // Reached after success and after a caught exception, so the busy state is cleared either
      // way.
      DispatcherHelper.SetWindowBusyState(false);
    }

    private void RepairProject(INotificationService notificationService,
                                  ConfigurationProfile configurationProfile,
                                  UserManagementService userManagementService,
                                  ObservableCollection<ProjectToCheck> projects,
                                  ProjectToCheck project)
    {
      // A project removed from the collection after the batch started gets no backup and no save.
      if (!projects.Contains(project))
      {
        return;
      }

      DispatcherHelper.SetWindowBusyState(true);

      // The backup is taken before the save, so it holds the file as it was beforehand.
      new BackupService().CreateProjectBackup(notificationService, project?.FilePath, "CheckAllProjects", null, true);

      if (project.Status == StatusEnum.MUST_BE_TRANSFORMED)
      {
        project?.TransformationMessages?.ForEach(m => m.Notify(notificationService));
      }

      var savingProcessObj = new XmlTreeViewProjectService()
                                  .SaveUmdbAndProjectConfiguration(notificationService, configurationProfile, project.ProjectConfiguration, false, null, userManagementService, null);

      // If the save fails, the status and the read-only flag are left as they were.
      if (savingProcessObj)
      {
        FileHelper.TrySetFileNotReadOnly(project.FilePath);
        project.Status = StatusEnum.OK;
        project.Update();
      }

      DispatcherHelper.SetWindowBusyState(false);
    }



    #endregion Public Methods
  }
}
