/*
 * Describes a JDBC service by URL, credentials and a list of table names, plus the
 * IsLoadMetaOfAllTablesOnly flag; the tables and the flag are both part of its identity.
 */
using System;
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.ServiceInfo
{
    [Serializable]
	[DataContract]
    [KnownType(typeof(BaseServiceInfo))]
    public class JdbcServiceInfo : BaseServiceInfo
    {
        private string[] _tables;
        private bool _isLoadMetaOfAllTablesOnly = false;

        public JdbcServiceInfo(string serviceUrlRest, string username, string password, string[] tables)
        {
            Username = username;
            Password = password;
            Url = serviceUrlRest;
            Tables = tables;
        }

        public JdbcServiceInfo()
        {
           
        }

        [DataMember]
        public string[] Tables
        {
            get
            {
                return _tables;
            }
            set
            {
                _tables = value;
            }
        }

        public override string HttpKey
        {
            get
            {
                // Example: base key K, flag false and tables a and b give "K_False_a_b". Null or
                // empty tables give "K_False_", and a different table order changes the key.
                return string.Format("{0}_{1}_{2}", base.HttpKey, IsLoadMetaOfAllTablesOnly, Tables == null ? "" : string.Join("_", Tables));
            }
        }

        [DataMember]
        public bool IsLoadMetaOfAllTablesOnly
        {
            get
            {
                return _isLoadMetaOfAllTablesOnly;
            }
            set
            {
                _isLoadMetaOfAllTablesOnly = value;
            }
        }
    }
}
