/*
 * Describes one configuration file in the check-all-projects list: its path, the loaded
 * configuration once available, a status that starts as LOADING, and the transformer messages.
 * LoadProjectService sets these properties, whose setters raise no notifications, and then calls
 * Update so the view refreshes; ToolTip turns the status into localised text.
 */
using System.Collections.Generic;
using System.IO;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Transformer;

namespace Ixvetia.Standalone.Component.CheckAllProjects.Model
{
    public class ProjectToCheck : GlobalisedScreen
    {
        public IProjectConfiguration ProjectConfiguration { get; set; }

        public string ValidationMessage { get; set; }

        public string FilePath { get; set; }

        /// <summary>
        /// For example, projects/Net.xml gives Net.
        /// </summary>
        public string ProjectName => Path.GetFileNameWithoutExtension(FilePath);

        public StatusEnum Status { get; set; } = StatusEnum.LOADING;

        public string ToolTip => GetStatusTooltipKey();

        public List<ConfigurationTransformerMessage> TransformationMessages { get; internal set; } = new List<ConfigurationTransformerMessage>();

        public bool IsApplicationConfiguration { get; internal set; }

        /// <summary>
        /// The flag marks the entry built from the application configuration path, which
        /// OpenProject routes to a different event.
        /// </summary>
        public ProjectToCheck(string filePath, bool isApplicationConfiguration)
        {
            FilePath = filePath;
            IsApplicationConfiguration = isApplicationConfiguration;
            ValidationMessage = "";
        }

        /// <summary>
        /// Call this after changing properties, since their setters do not notify the view. ToolTip
        /// is refreshed as well because it is recomputed from Status and ValidationMessage.
        /// </summary>
        public void Update()
        {
            NotifyOfPropertyChange(() => ToolTip);
            NotifyOfPropertyChange(() => ProjectName);
            NotifyOfPropertyChange(() => FilePath);
            NotifyOfPropertyChange(() => ValidationMessage);
            NotifyOfPropertyChange(() => Status);
            NotifyOfPropertyChange(() => IsApplicationConfiguration);
        }

        private string GetStatusTooltipKey()
        {
            // MUST_BE_TRANSFORMED and ERROR insert ValidationMessage into the localised text
            // through string.Format; any other value, LOCKED included, falls through to the fixed
            // English text.
            switch (Status)
            {
                case StatusEnum.OK:
                    return GlobalisationHelper.LocaliseString("RIBBONBAR_EXTRAS_TAB_PROJECT_GROUP_CHECK_ALL_PROJECTS_OK");
                case StatusEnum.LOADING:
                    return GlobalisationHelper.LocaliseString("RIBBONBAR_EXTRAS_TAB_PROJECT_GROUP_CHECK_ALL_PROJECTS_LOADING");
                case StatusEnum.MUST_BE_TRANSFORMED:
                    return string.Format(GlobalisationHelper.LocaliseString("RIBBONBAR_EXTRAS_TAB_PROJECT_GROUP_CHECK_ALL_PROJECTS_UPGRADE"), ValidationMessage);
                case StatusEnum.ERROR:
                    return string.Format(GlobalisationHelper.LocaliseString("RIBBONBAR_EXTRAS_TAB_PROJECT_GROUP_CHECK_ALL_PROJECTS_ERROR"), ValidationMessage);
                default:
                    break;
            }

            return "Unknown status";
        }

    }
}
