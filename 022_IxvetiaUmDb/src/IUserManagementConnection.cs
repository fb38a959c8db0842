using System;
using System.Collections.Generic;
using Ixvetia.UmDb.ActionLog;
using Ixvetia.UmDb.GeoProjectAdapter;
using Ixvetia.Shared.NotificationService;

namespace Ixvetia.UmDb
{
    /// <summary>
    /// Inhalt der user_datas Tabelle in UMDB
    /// </summary>
    public struct UmdbUserData
    {
        /// <summary>
        /// Eindeutige GeoLogin ID
        /// </summary>
        public string Login;
        /// <summary>
        /// Das verschlüsselte Passwort
        /// </summary>
        public string PwdEncrypted;
        /// <summary>
        /// Das Passwort Salt, welches für die Verschlüsselung verwendet wird
        /// </summary>
        public string PwdSalt;
        /// <summary>
        /// Info
        /// </summary>
        public string Info;
        /// <summary>
        ///  Firstname
        /// </summary>
        public string FirstName;
        /// <summary>
        /// LastName
        /// </summary>
        public string LastName;
        /// <summary>
        /// Telefon
        /// </summary>
        public string Phone;
        /// <summary>
        /// Fax
        /// </summary>
        public string Fax;
        /// <summary>
        /// Email
        /// </summary>
        public string Email;
        /// <summary>
        /// Mobilephone
        /// </summary>
        public string Mobilephone;
        /// <summary>
        /// Zeitstempel des Passworts
        /// </summary>
        public long PwdTimestamp;
        /// <summary>
        /// Datum des Passwort-Zeitstempels
        /// </summary>
        public DateTime? PwdTimestampDate;
    }

    /// <summary>
    /// Klasse zur Konvertierung von IXVETIA Datenbanken / XML-Dateien
    /// </summary>
    public interface IUserManagementConnection
    {
        /// <summary>
        /// Fügt einen Eintrag zum Action log hinzu
        /// </summary>
        /// <param name="actionLog">Action log Eintrag</param>
        void AddActionLog(BaseActionLog actionLog);

        /// <summary>
        /// Action log zur späteren Ausgabe in Log Tab auf Datenbankebene
        /// </summary>
        List<BaseActionLog> ActionLog { get; }

        /// <summary>
        /// Datenbankverbindung (AG-UMDB oder DVW-UMDB)
        /// </summary>
        IGeoOLEDB Connection { get; set; }
        /// <summary>
        /// Connection zum BralemexEx User Management der Datenbank (AG-UMDB oder DVW-UMDB)
        /// </summary>
        IGeoUserMgmt GeoUserManagement { get; set; }
        /// <summary>
        /// Gibt an, ob auf der Datenbank "AG-UMDB" oder DVW-UMDB bzw. in der GeoUserMgmt Änderungen vorliegen
        /// </summary>
        bool HasChanges { get; }
        /// <summary>
        /// Gibt an, ob die initiale Anfangsausdehnung auf dem Projekt geändert wurde
        /// </summary>
        bool HasXmlProjectInitialExtentChanges { get; set; }
        /// <summary>
        /// Gibt an, ob die initiale Ausdehnung auf dem Projekt geändert wurde
        /// </summary>
        bool HasXmlProjectFullExtentChanges { get; set; }
        /// <summary>
        /// Proeprty für IsBusy bezogene Statusänderungen
        /// </summary>
        bool IsRunning { get; set; }
        /// <summary>
        /// Event für Statusänderung
        /// </summary>
        event EventHandler StatusChanged;

        /// <summary>
        /// Übernimmt die vorgenommen Änderungen
        /// </summary>
        void Commit(bool saveAll = true);
        /// <summary>
        /// Übernimmt die vorgenommen Änderungen
        /// </summary>
        /// <returns>Flag, ob die Transaktionsübernahme erfolgreich war</returns>
        bool CommitToc();
        /// <summary>
        /// gibt die UMDB Version aus
        /// </summary>
        /// <returns>gibt die UMDB Version aus</returns>
        string GetVersion();
        /// <summary>
        /// Logt sich mit Hilfe einer XML-Datei ein
        /// </summary>
        /// <param name="logInMode">Importierung oder Exportierung des XML-Pfades</param>
        /// <param name="path">XML-Pfad</param>
        /// <returns>Flag, ob der Login erfolgreich war</returns>
        bool LoginByPath(LogInModeImportExport logInMode, string path);
        /// <summary>
        /// Logt sich anhand einec DVW / AG Datenbank ein
        /// </summary>
        /// <param name="configuration">Verbindungseinstellung wie dbSource, UserName, Password</param>
        /// <returns>Flag, ob der Login erfolgreich war</returns>
        bool Login(Shared.IConfigurationProfileUmdbSettings configuration);
        /// <summary>
        /// Logt sich aus
        /// </summary>
        /// <param name="silent">Gibt an, ob die Ausfuehrung als Hintergrundprozess ausgefuehrt wird</param>
        /// <returns>Flag, ob der Logout erfolgreich war</returns>
        bool Logout(bool silent = false);
        /// <summary>
        /// Löscht alle vorgenommen Änderungen
        /// </summary>
        void Rollback();
    }
}
