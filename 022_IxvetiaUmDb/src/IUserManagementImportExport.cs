using System;
using System.Threading.Tasks;

namespace Ixvetia.UmDb
{
    /// <summary>
    /// User Management Import Export für XML-Dateien
    /// </summary>
    public interface IUserManagementImportExport
    {
        /// <summary>
        /// Exportiert in ein XML-Dokument
        /// </summary>
        /// <param name="exportPath">Path of the directory to export</param>
        /// <param name="statusChanged">Statusänderung-Nachrichten zurückgeben</param>
        /// <param name="targetDb">Ziel-Datenbank-Zugriff, null wenn Standalone-XML-Export</param>
        /// <returns>Export directory</returns>
        string ExportToFile(string exportPath, Action<string> statusChanged, IUserManagementConnection targetDb = null);
        /// <summary>
        /// Exportiert alle ActionTask-Methoden (siehe ExportToFile) im eigenen Thread asynchron.
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="statusChanged">Statusänderung-Nachrichten zurückgeben</param>
        /// <returns>Export directory</returns>
        Task<string> ExportToFileThreadedAsync(string directory, Action<string> statusChanged);
        /// <summary>
        /// Importiert von ein XML-Dokument
        /// </summary>
        /// <param name="filePath">XML-Dateipfad</param>
        /// <param name="statusChanged">Statusänderung-Nachrichten zurückgeben</param>
        /// <returns>Flag, ob Import erfolgreich war</returns>
        bool? ImportXml(string filePath, Action<string> statusChanged);
    }
}
