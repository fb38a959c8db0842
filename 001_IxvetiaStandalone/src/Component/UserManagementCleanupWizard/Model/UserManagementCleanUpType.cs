/*
 * Four cleanup scopes: complete, test layers then clean, all projects or the current project.
 */
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;

namespace Ixvetia.Standalone.Component.UserManagementCleanupWizard.Model
{
  public enum UserManagementCleanUpType
  {
    CleanComplete,
    TestLayerAndClean,
    CleanAllProjects,
    CleanCurrentProject
  }
}
