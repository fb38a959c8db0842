/*
 * Shows the publish dialog for a project, passing on its configuration and whether it was
 * published before.
 */
using System;
using System.Threading.Tasks;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Shared;
using Ixvetia.Standalone.Component.ProjectPublished;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionPublish : BaseRibbonAction
    {
		public async Task DoAction(ProjectPublishedViewModel projectPublishedVM, String projectId, IProjectConfiguration projectConfiguration, bool hasBeenPublished)
		{
			// Null and empty project ids both return early, so no dialog is shown.
			if(String.IsNullOrEmpty(projectId))
            {
				return;
			}

			projectPublishedVM.ShowDialog(projectId, projectConfiguration, hasBeenPublished);
		}
    }
}
