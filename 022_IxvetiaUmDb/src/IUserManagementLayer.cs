using Ixvetia.XmlModel.Bralemex.Model;
using System.Collections.Generic;

namespace Ixvetia.UmDb
{
    /// <summary>
    /// Layer bezogene Methoden für Importierung/Exportierung
    /// </summary>
    public interface IUserManagementLayer
    {
        /// <summary>
        /// Layer löschen
        /// </summary>
        /// <param name="projectId">GUID eines GeoProjekt</param>
        /// <param name="services">XML Services zur Zuordnung der Layer</param>
        /// <param name="layerIdentifierOld">Layer-Identifier des zu löschenden Layers</param>
        void DeleteLayer(string projectId, List<ServiceData> services, string layerIdentifierOld);
        /// <summary>
        /// Layer umbenennen
        /// </summary>
        /// <param name="projectId">GUID eines GeoProjekt</param>
        /// <param name="services">XML Services zur Zuordnung der Layer</param>
        /// <param name="layerIdentifierOld">Bisheriger Layer-Identifier</param>
        /// <param name="layerIdentifierNew">Layer-Identifier ändern in</param>
        /// <param name="checkCaseSensitive">Cases für das Layer-Identifier prüfen</param>
        void RenameLayer(string projectId, List<ServiceData> services, string layerIdentifierOld, string layerIdentifierNew, bool checkCaseSensitive);
    }
}
