/*
 * Holds one datasource's connection details twice: a staging set and a production set, each made
 * of server, instance, database, user and name strings. GetStagingIdentifier flattens the staging
 * set into one string. LoadProductionFromClone overwrites the production set from another instance
 * and leaves staging alone, so a staging entry can be paired with production values taken from
 * elsewhere.
 */
namespace Ixvetia.UmDb.Model
{
    public class DatasourceParameter
    {
        private string serverStaging;

        public string ServerStaging
        {
            get { return serverStaging; }
            set { serverStaging = value; }
        }

        private string serverProduction;

        public string ServerProduction
        {
            get { return serverProduction; }
            set { serverProduction = value; }
        }

        private string instanceStaging;

        public string InstanceStaging
        {
            get { return instanceStaging; }
            set { instanceStaging = value; }
        }

        private string instanceProduction;

        public string InstanceProduction
        {
            get { return instanceProduction; }
            set { instanceProduction = value; }
        }
        
        private string databaseStaging;

        public string DatabaseStaging
        {
            get { return databaseStaging; }
            set { databaseStaging = value; }
        }

        private string databaseProduction;

        public string DatabaseProduction
        {
            get { return databaseProduction; }
            set { databaseProduction = value; }
        }


        private string userStaging;

        public string UserStaging
        {
            get { return userStaging; }
            set { userStaging = value; }
        }

        private string userProduction;

        public string UserProduction
        {
            get { return userProduction; }
            set { userProduction = value; }
        }

        private string _NameStaging;

        public string NameStaging
        {
            get { return _NameStaging; }
            set { _NameStaging = value; }
        }

        private string _NameProduction;

        public string NameProduction
        {
            get { return _NameProduction; }
            set { _NameProduction = value; }
        }

        /// <summary>
        /// Concatenates the five staging values with no separator, and null parts add nothing:
        /// server "srv", instance "i1", database "db", user null and name "n" give "srvi1dbn".
        /// </summary>
        public string GetStagingIdentifier()
        {
            return ServerStaging + InstanceStaging + DatabaseStaging + UserStaging + NameStaging;
        }

        /// <summary>
        /// Copies exactly the five production values from clone and never touches the staging ones.
        /// A null clone raises NullReferenceException at the first assignment, before any field
        /// changes.
        /// </summary>
        public void LoadProductionFromClone(DatasourceParameter clone)
        {
            this.ServerProduction = clone.ServerProduction;
            this.InstanceProduction = clone.InstanceProduction;
            this.DatabaseProduction = clone.DatabaseProduction;
            this.UserProduction = clone.UserProduction;
            this.NameProduction = clone.NameProduction;
        }
    }
}
