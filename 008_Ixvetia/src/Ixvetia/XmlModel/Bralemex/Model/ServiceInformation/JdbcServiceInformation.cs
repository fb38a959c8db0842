/*
 * Describes a JDBC service entry carrying an array of filtered table names, null until set, and
 * takes its type name from CommonResources.
 */
namespace Ixvetia.XmlModel.Bralemex.Model.ServiceInformation
{
    public class JdbcServiceInformation : ServiceInformationDto
    {
        public string[] FilteredTables
        {
            get => _filteredTables;
            set => _filteredTables = value;
        }

        public override string ServiceTypeName => CommonResources.JDBC_SERVICE_TYPE;

        private string[] _filteredTables;
    }
}
