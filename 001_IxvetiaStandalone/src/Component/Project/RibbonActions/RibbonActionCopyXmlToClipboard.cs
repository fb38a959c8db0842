/*
 * Serialises the project configuration's XML model to a string, puts it on the Windows clipboard
 * and then shows a success notification.
 */
using System.Threading.Tasks;
using System.Windows;
using Ixvetia.Shared.NotificationService;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionCopyXmlToClipboard : BaseRibbonAction
    {
        public async Task DoAction(INotificationService notificationService, IProjectConfiguration projectConfig)
        {
            Clipboard.SetText(projectConfig.XmlModel.XMLDocument.GetXmlDocumentString());

            notificationService.ShowNotificationByMessage(NotificationType.Success, "Project configuration has been exported to clipboard.");
        }
    }
}
