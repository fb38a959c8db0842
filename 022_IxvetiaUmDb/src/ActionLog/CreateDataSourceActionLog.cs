/*
 * Records the creation of a data source with its type, name and connection details. All values are
 * stored once in the constructor, and ToString renders them as one pipe-separated localised line.
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class CreateDataSourceActionLog : BaseActionLog
    {
        public string Type { get; private set; }

        public string DataSource { get; private set; }

        public string Location { get; private set; }

        public string Instance { get; private set; }

        public string Database { get; private set; }

        public string User { get; private set; }

        /// <summary>
        /// Only type and datasource are required. Location, instance, database and user default to
        /// an empty string, so an omitted detail shows as nothing after its label, e.g. "Location:
        /// | Instance: ".
        /// </summary>
        public  CreateDataSourceActionLog(string type, string datasource, string location = "", string instance = "", string database = "", string user = "")
        {
            Type = type;
            DataSource = datasource;
            Location = location;
            Instance = instance;
            Database = database;
            User = user;
        }

        public override string ToString()
        {
            // Type and Datasource are quoted in the output, while the other four values are not.
            return string.Format(GlobalisationHelper.LocaliseString("Create data source | Type: '{0}' | Datasource: '{1}' | Location: {2} | Instance: {3} | Database: {4} | Username : {5}", null),
                Type, DataSource, Location, Instance, Database, User);
        }
    }
}
