using System;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;

namespace Ixvetia.UmDb
{
    /// <summary>
    /// Synchonisierungsklasse für Umgebungsübergreifende Synchronisation von Staging-Data(Benutzer)
    /// </summary>
    public interface IUserManagementStaging
    {
        /// <summary>
        /// NotificationService für Status-Updates
        /// </summary>
        INotificationService NotificationService { get; set; }
        /// <summary>
        /// Verbindungsklasse für Benutzermanagement-Verwaltung
        /// </summary>
        IUserManagementConnection UserManagementConnectionService { get; set; }
        /// <summary>
        /// Synchronisiert Benutzer von einem Umgebung in die andere (Ziel -> Quelle)
        /// </summary>
        /// <param name="configurationProfileSource">Konfigurationsprofil für die Quelle</param>
        /// <param name="configurationProfileTarget">Konfigurationsprofil für das Ziel</param>
        /// <param name="isSynchronisedPassword">Passwort Synchronisierung</param>
        /// <param name="isSynchronisedPasswordExpiration">Passwortverfall Synchronisierung</param>
        /// <param name="isSynchronisedLastname">Nachname Synchronisierung</param>
        /// <param name="isSynchronisedFirstname">Vorname Synchronisierung</param>
        /// <param name="isSynchronisedEmail">E-Mail Synchronisierung</param>
        /// <param name="isSynchronisedFax">Fax Synchronisierung</param>
        /// <param name="isSynchronisedPhone">Telefon Synchronisierung</param>
        /// <param name="isSynchronisedCellphone">Mobiltelefon Synchronisierung</param>
        /// <param name="statusChanged">Status-Update der Synchronisierung</param>
        /// <param name="makeDump">Einen Dump machen (time-consumption erhöht sich signifikativ)</param>
        /// <returns>Gibt an, ob die Datenbank-Operationen für die Synchronisierung alle erfolgreich war</returns>
        bool SynchroniseUsers(ConfigurationProfile configurationProfileSource, ConfigurationProfile configurationProfileTarget, bool isSynchronisedPassword,
            bool isSynchronisedPasswordExpiration, bool isSynchronisedLastname, bool isSynchronisedFirstname, bool isSynchronisedEmail,
            bool isSynchronisedFax, bool isSynchronisedPhone, bool isSynchronisedCellphone, Action<string> statusChanged, bool makeDump);
    }
}
