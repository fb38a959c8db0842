/*
 * Carries what is known about one layer for user management: its identifier, its data source and
 * source type, and flags for annotation sublayer, group layer, standalone table and JDBC table.
 * SaveProject's getLayersFromConnector callback returns these keyed by string and passes them on
 * to database synchronisation.
 */
namespace Ixvetia.UmDb.Model
{
    public class LayerInformationForUserManagement
    {
        private bool _IsAnnotationSubLayer;

        public bool IsAnnotationSubLayer
        {
            get { return _IsAnnotationSubLayer; }
            set { _IsAnnotationSubLayer = value; }
        }

        private string _LayerIdentifier;

        public string LayerIdentifier
        {
            get { return _LayerIdentifier; }
            set { _LayerIdentifier = value; }
        }
        /// <summary>
        /// Every flag starts as false and every string as null until a caller assigns it, and
        /// nothing here checks that the flags agree with each other.
        /// </summary>
        private bool _IsGrouplayer;

        public bool IsGrouplayer
        {
            get { return _IsGrouplayer; }
            set { _IsGrouplayer = value; }
        }
        private string _DataSource;

        public string DataSource
        {
            get { return _DataSource; }
            set { _DataSource = value; }
        }

        private string _DataSourceType;

        public string DataSourceType
        {
            get { return _DataSourceType; }
            set { _DataSourceType = value; }
        }

        private bool _IsStandaloneTable;

        public bool IsStandaloneTable
        {
            get { return _IsStandaloneTable; }
            set { _IsStandaloneTable = value; }
        }

        private bool _IsJdbcTable;

        public bool IsJdbcTable
        {
            get { return _IsJdbcTable; }
            set { _IsJdbcTable = value; }
        }
    }
}
