using System.Linq.Expressions;
using Caliburn.Micro;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.UmdbSettings.Service;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Command;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shared.Menu;
using Ixvetia.Standalone.Shared.Screens;
namespace Ixvetia.Standalone.Component.UmdbSettings
{
    /// <summary>
    /// Screen for the user-management database settings. The view reaches all settings and actions
    /// through Model.
    /// </summary>
    public class UmdbSettingsViewModel : GlobalisedScreen
    {
        public IUmdbSettingsService Model { get; set; }
    }
}
