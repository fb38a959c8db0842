/*
 * Screen that exposes the settings service for the user-management database as Model; the view's
 * code-behind calls Model when the password changes.
 */
using System.Linq.Expressions;
using Caliburn.Micro;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.UmdbSettings.Service;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.FileDialogs;
namespace Ixvetia.Standalone.Component.UmdbSettings
{
    public class UmdbSettingsViewModel : GlobalisedScreen
    {
        public IUmdbSettingsService Model { get; set; }
    }
}
