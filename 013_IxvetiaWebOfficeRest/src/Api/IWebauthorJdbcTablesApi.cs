using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IWebauthorJdbcTablesApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// getTablesWithColumns
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="Url"></param>
        /// <param name="DatabaseUser">Database username (optional)</param>
        /// <param name="DatabasePassword">Database password (optional)</param>
        /// <param name="Tables">Comma separated, quoted table names (optional)</param>
        /// <param name="Lang">Specify the accepted language (optional)</param>
        /// <param name="timeout">Timeout in seconds (optional)</param>
        /// <returns>SchemaListDto</returns>
        SchemaListDto GetTablesWithColumns(string Url, string DatabaseUser = null, string DatabasePassword = null, string Tables = null, string Lang = null, int? timeout = null);
        /// <summary>
        /// getAllTablesByConnection
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="Url"></param>
        /// <param name="DatabaseUser">Database username (optional)</param>
        /// <param name="DatabasePassword">Database password (optional)</param>
        /// <param name="Lang">Specify the accepted language (optional)</param>
        /// <param name="timeout">Timeout in seconds (optional)</param>
        /// <returns>SchemaListDto</returns>
        SchemaListDto GetAllTablesByConnection(string Url, string DatabaseUser = null, string DatabasePassword = null, string Lang = null, int? timeout = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// getTablesWithColumns
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="Url"></param>
        /// <param name="DatabaseUser">Database username (optional)</param>
        /// <param name="DatabasePassword">Database password (optional)</param>
        /// <param name="Tables">Comma separated, quoted table names (optional)</param>
        /// <param name="Lang">Specify the accepted language (optional)</param>
        /// <param name="timeout">Timeout in seconds (optional)</param>
        /// <returns>Task of SchemaListDto</returns>
        System.Threading.Tasks.Task<SchemaListDto> GetTablesWithColumnsAsync(string Url, string DatabaseUser = null, string DatabasePassword = null, string Tables = null, string Lang = null, int? timeout = null);
        /// <summary>
        /// getAllTablesByConnection
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="Url"></param>
        /// <param name="DatabaseUser">Database username (optional)</param>
        /// <param name="DatabasePassword">Database password (optional)</param>
        /// <param name="Lang">Specify the accepted language (optional)</param>
        /// <param name="timeout">Timeout in seconds (optional)</param>
        /// <returns>Task of SchemaListDto</returns>
        System.Threading.Tasks.Task<SchemaListDto> GetAllTablesByConnectionAsync(string Url, string DatabaseUser = null, string DatabasePassword = null, string Lang = null, int? timeout = null);
        #endregion Asynchronous Operations
    }
}
