using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.Portal.Service;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    /// <summary>
    /// Ribbon action that shows the active portal
    /// </summary>    
    public class RibbonActionShowActivePortal : BaseRibbonAction
    {
        #region Methods
        /// <summary>
        /// Opens the connected portal url of the <see cref="PortalsManagerService"/>
        /// </summary>
        /// <param name="notificationService">Shared instance of <see cref="INotificationService"/></param>
        /// <param name="portalsManagerService">Shared instance of <see cref="PortalsManagerService"/></param>
        public void DoAction(INotificationService notificationService, PortalsManagerService portalsManagerService)
        {
            // With no active portal the user sees an error and no URL is opened.
            if (portalsManagerService.ActivePortal == null)
            {
                notificationService.ShowNotificationByMessage(NotificationType.Error, "RibbonActionShowActivePortal(): Active portal is null. This should never hapenn");
                return;
            }
            // ActivePortal is known to be non-null here, so only PortalUrl can still be null.
            UrlHelper.OpenURL(portalsManagerService?.ActivePortal?.PortalUrl);
        }
        #endregion
    }
}
