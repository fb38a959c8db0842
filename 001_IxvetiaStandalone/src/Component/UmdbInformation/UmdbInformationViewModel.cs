/*
 * Loads user-management projects and tables for display. Reset empties both collections, marks the
 * window busy, and then runs the two adapter queries on a background task. Each returned item is
 * added to its collection through the UI dispatcher, because a bound ObservableCollection must be
 * changed on the UI thread. Choosing a project calls UpdateProject on it before the view is
 * notified.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Unity;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.UmDb;
using Ixvetia.UmDb.Model;
using Ixvetia.UmDb.Model.InformationTree;
using Ixvetia.UmDb.ProjectAdapter;

namespace Ixvetia.Standalone.Component.UmdbInformation
{
  using Project = Ixvetia.UmDb.Model.InformationTree.Project;

  public class UmdbInformationViewModel : GlobalisedScreen
  {
    #region Dependency Injection
    [Dependency]
    public UserManagementService UserManagementService { get; set; }
    #endregion

    #region Properties
    public ObservableCollection<Project> Projects { get; } = new ObservableCollection<Project>();

    public ObservableCollection<Table> Tables { get; } = new ObservableCollection<Table>();

    public Project SelectedProject
    {
      get => _SelectedProject;
      set
      {
        _SelectedProject = value;
        // The null-conditional call lets the selection be cleared; a newly chosen project is
        // refreshed before the view hears of the change.
        _SelectedProject?.UpdateProject();
        NotifyOfPropertyChange(() => SelectedProject);
      }
    }
    #endregion

    #region Workflow

    public async Task Reset()
    {
      Projects.Clear();
      Tables.Clear();

      // Set on the calling thread but cleared inside the background task, also when either query
      // throws.
      DispatcherHelper.SetWindowBusyState(true, true);

      await Task.Run(() =>
      {
        try
        {
          // Projects are added before the tables query starts, so a failure in GetTablesData
          // leaves the projects shown and the tables list empty.
          List<Project> projects = new UserManagementProjectAdapter().GetProjectsData(UserManagementService).ToList();
          foreach (var p in projects)
          {
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
              Projects.Add(p);
            });
          }

          List<Table> tables = new UserManagementProjectAdapter().GetTablesData(UserManagementService).ToList();
          foreach (var p in tables)
          {
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
              Tables.Add(p);
            });
          }
        }
        finally
        {
          DispatcherHelper.SetWindowBusyState(false, true);
        }
      });
    }
    #endregion

    #region Logic
    private Project _SelectedProject;

    #endregion
  }
}
