/*
 * Lists the projects and tables held by the connection service's GeoUserManagement store.
 * GetProjects and GetTableData wrap each item in a model object, while GetTables passes the raw
 * IGeoTable items through. All three are iterators, so nothing is queried until the sequence is
 * enumerated, and each new enumeration queries again. Unity injects both dependencies as
 * properties, and they must be set before any sequence is enumerated.
 */
using Unity;
using Ixvetia.Shared.NotificationService;
using System.Collections.Generic;

namespace Ixvetia.UmDb
{
    using UmDb.Model.InformationTree;

    using Ixvetia.UmDb.ActionLog;
    using Ixvetia.UmDb.GeoProjectAdapter;

    using log4net;

    using Map = UmDb.Model.InformationTree.Map;
    using Project = UmDb.Model.InformationTree.Project;

    public class UserManagementInformation : IUserManagementInformation
    {
        [Dependency]
        public INotificationService NotificationService { get; set; }

        /// <summary>
        /// Every query method reaches the store through this property's GeoUserManagement.
        /// </summary>
        [Dependency]
        public IUserManagementConnection UserManagementConnectionService { get; set; }

        public IEnumerable<Project> GetProjects()
        {
            // Because of yield, this call runs on the first MoveNext, so a missing connection
            // service fails then, not when GetProjects is called.
            foreach (var geoproject in UserManagementConnectionService.GeoUserManagement.FindProjects())
            {
                yield return new Project(geoproject);
            }
        }

        /// <summary>
        /// Get all tables in the project
        /// </summary>
        /// <returns>Sequence of table</returns>
        public IEnumerable<Table> GetTableData()
        {
            foreach (var table in UserManagementConnectionService.GeoUserManagement.FindTables())
            {
                yield return new Table(table);
            }
        }

        /// <summary>
        /// Gets all tables in the project.
        /// </summary>
        /// <returns>Sequence of table</returns>
        public IEnumerable<IGeoTable> GetTables()
        {
            // Unlike GetTableData, the tables are not wrapped in Table objects.
            foreach (var table in UserManagementConnectionService.GeoUserManagement.FindTables())
            {
                yield return table;
            }
        }

        private static readonly ILog Logger = new Shared.LoggerAdapter.DefaultLoggerAdapter<UserManagementConnection>();
    }
}
