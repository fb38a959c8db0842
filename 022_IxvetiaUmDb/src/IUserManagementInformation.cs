using System.Collections.Generic;
using Ixvetia.UmDb.Model.InformationTree;

namespace Ixvetia.UmDb
{
    /// <summary>
    /// Informationen zu UMDB
    /// </summary>
    public interface IUserManagementInformation
    {
        /// <summary>
        /// Rückgabe von GeoProjekten
        /// </summary>
        /// <returns>GeoProjekten</returns>
        IEnumerable<Project> GetProjects();
        /// <summary>
        /// Rückgabe von Table-Daten
        /// </summary>
        /// <returns>Table-Daten</returns>
        IEnumerable<Table> GetTableData();
    }
}
