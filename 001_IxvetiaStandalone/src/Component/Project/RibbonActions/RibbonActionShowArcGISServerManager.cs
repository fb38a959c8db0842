/*
 * Opens the ArcGIS Server Manager page for the publishers listed in the profile's application
 * configuration file. Publishers are read and deduplicated by server URL, and the code then takes
 * one of three paths depending on how many remain. Read errors reported through the callback, as
 * well as thrown exceptions, both become error notifications.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.ArcGISServerManager;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionShowArcGISServerManager : BaseRibbonAction
    {
        public async Task DoAction(ArcGISServerManagerViewModel arcGISServerManagerViewModel, INotificationService notificationService, ConfigurationProfile profile)
        {
            try
            {
                // DistinctBy keeps the first publisher for each ServerUrl, so publishers that
                // share a server count once.
                var publishers = new BralemexSchemaApplicationConfigurationService().GetPublishers(profile.WOApplicationConfigurationPath, (message, ex) =>
                {
                    notificationService.ShowNotificationByException(NotificationType.Error, ex);
                })
                    .DistinctBy(u => u.ServerUrl)
                    .ToList();

                // With no publishers, an info message appears and nothing is opened.
                if (publishers.Count == 0)
                {
                    notificationService.ShowNotificationByMessage(NotificationType.Info, GlobalisationHelper.LocaliseString("ARCGISSERVERMANAGER_NO_USERS"));
                    return;
                }

                // With exactly one server, a slash is added to its URL if missing and "manager" is
                // appended, so a URL ending in /arcgis opens as /arcgis/manager.
                if (publishers.Count == 1)
                {
                    UrlHelper.OpenURL(UrlHelper.AddSlashToUrlIfNotExist(publishers.FirstOrDefault().ServerUrl) + "manager");
                    return;
                }

                // With two or more distinct servers, the list goes to the dialog so the user can
                // choose.
                arcGISServerManagerViewModel.ShowDialog(publishers);
            }
            catch (Exception ex)
            {
                notificationService.ShowNotificationByException(NotificationType.Error, ex);
            }
        }
    }
}
