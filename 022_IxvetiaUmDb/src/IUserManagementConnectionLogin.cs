using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.UmDb.GeoProjectAdapter;

namespace Ixvetia.UmDb
{
    /// <summary>
    /// Interface für das UserManagementConnect Projekt
    /// </summary>
    public interface IUserManagementConnectionLogin
    {
        /// <summary>
        /// Erstellt eine neuen OLEDB Verbindung
        /// </summary>
        /// <param name="notificationService">NotificationService</param>
        /// <param name="configuration">Konfigurationsdaten (UMDB-CONNECT)</param>
        /// <returns>Verbindung als IGeoOLEDB</returns>
        IGeoOLEDB CreateConnection(INotificationService notificationService, IConfigurationProfileUmdbSettings configuration);
        /// <summary>
        /// Erstellt eine neue OLEDB-Verbindung für die Verarbeitung von Import oder Export Fällen
        /// </summary>
        /// <param name="logInMode">Importierung oder Exportierung des XML-Pfades</param>
        /// <param name="path">XML-Pfad</param>
        /// <returns>OLEDB Interface</returns>
        IGeoOLEDB CreateInputExportConnection(LogInModeImportExport logInMode, string path);
    }
}
