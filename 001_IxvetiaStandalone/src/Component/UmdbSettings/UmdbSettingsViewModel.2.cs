/*
 * Screen that exposes a user-management settings service through Model for its view to bind to.
 */
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Enums;
using Ixvetia.Standalone.Component.UmdbSettings.Service;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.Standalone.Shared.Resource;

using System.ComponentModel;
using Ixvetia.Shared.NotificationService;
using Caliburn.Micro;


namespace Ixvetia.Standalone.Component.UmdbSettings
{
    public class UmdbSettingsViewModel : GlobalisedScreen
    {
        /// <summary>
        /// Assigned from outside; this class neither sets it nor reads it.
        /// </summary>
        public IUmdbSettingsService Model { get; set; }
        
    }
}
