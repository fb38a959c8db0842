/*
 * Describes a JDBC database as a map of type JdbcTableMap by calling remote REST table and
 * connection endpoints. UpdateMap and UpdateMapAsync make the same three-way choice from the
 * service info. With no tables listed and IsLoadMetaOfAllTablesOnly false, they only test the
 * connection. With that flag true, they fetch every table of the connection, whatever is listed.
 * Otherwise they fetch the listed tables with their columns. Map is first replaced by
 * GetMapBasics, and any fetched schema list is then handed to JdbcDtoMapper to fill it.
 */
namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService
{
    using Api;
    using ArcGisApi.Model.ServiceInfo;
    using Shared.Enums;
    using Shared.Helper;
    using System.Linq;
    using System.Threading.Tasks;
    using WebOffice.Rest.Api;
    using WebOffice.Rest.Model;
    using Globalisation.Helper;
    using Model;
    using Shared;
    using WebOffice.Rest.Client;
    using Mapper;
    using Shared.CLib;

    public class JdbcService : BaseService<JdbcServiceInfo>
    {
        public virtual IWebauthorJdbcTablesApi WebauthorJdbcTablesApi { get; private set; }

        public virtual IWebauthorJdbcConnectionsApi WebauthorJdbcConnectionsApi { get; private set; }

        public override MapType MapType => MapType.JdbcTableMap;

        /// <summary>
        /// A null client argument is replaced by a default client built from the inherited
        /// ApiClientConfiguration, so tests can pass substitutes in.
        /// </summary>
        public JdbcService(IApiHttpService api, JdbcServiceInfo serviceInfo,
            IWebauthorJdbcTablesApi webauthorJdbcTablesApi = null, IWebauthorJdbcConnectionsApi webauthorJdbcConnectionsApi = null)
            : base(api, serviceInfo, 0, 20181122)
        {
            //--- REST API ---//
            if (webauthorJdbcTablesApi == null)
            {
                webauthorJdbcTablesApi = new WebauthorJdbcTablesApi(ApiClientConfiguration);
            }
            WebauthorJdbcTablesApi = webauthorJdbcTablesApi;

            if (webauthorJdbcConnectionsApi == null)
            {
                webauthorJdbcConnectionsApi = new WebauthorJdbcConnectionsApi(ApiClientConfiguration);
            }
            WebauthorJdbcConnectionsApi = webauthorJdbcConnectionsApi;
        }

        public override async Task<bool> UpdateMapAsync()
        {
            // Map is replaced before any remote call, so the connection-test path below returns
            // with Map holding only these basics.
            Map = GetMapBasics();

            if (_Info.Tables == null || CollectionHelper.IsEmpty(_Info.Tables))
            {
                //--- Checkverbindung macht nur Sinn, wenn die Tabellen nicht angegeben wurden --//
                if (!_Info.IsLoadMetaOfAllTablesOnly)
                {
                    // Reached only with no tables and the flag false. The response is discarded
                    // and nothing is mapped. A non-empty password goes through CFacade().EP, and a
                    // null or empty one is sent as null; every call in this file follows the same
                    // rule.
                    await WebauthorJdbcConnectionsApi.CheckAvailabilityAsyncWithHttpInfo(
                        Url: _Info.Url,
                        DatabaseUser: _Info.Username,
                        DatabasePassword: string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN),
                        Lang: GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                        timeout: 90);
                    return true;
                }
            }

            SchemaListDto schemaList = null;

            // When the flag is false here, Tables is non-empty, because the null and empty cases
            // have already returned above. When the flag is true, any listed tables are ignored.
            if (!_Info.IsLoadMetaOfAllTablesOnly)
            {
                // Wraps each name in double quotes and joins them with commas, without changing
                // case; Tables ["a","B"] becomes "a","B".
                var tablesUpper =string.Join(",", _Info.Tables.Select(t => "\"" +t + "\""));
                schemaList = await WebauthorJdbcTablesApi.GetTablesWithColumnsAsync(
                    Url: _Info.Url,
                    DatabaseUser: _Info.Username,
                    DatabasePassword: string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN),
                    Tables: tablesUpper,
                    Lang: GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                    timeout: 90);
            }
            else
            {
                schemaList = await WebauthorJdbcTablesApi.GetAllTablesByConnectionAsync(
                    Url: _Info.Url,
                    DatabaseUser: _Info.Username,
                    DatabasePassword: string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN),
                    Lang: GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                    timeout: 90);
            }

            // The third argument is true when named tables were requested and false when all
            // tables of the connection were loaded.
            new JdbcDtoMapper().MapSchemaListToMap(Map, schemaList, !_Info.IsLoadMetaOfAllTablesOnly, idByUriGenerator: _Api.GetIDByUri);

            // Every path that completes returns true, so the result does not report how the remote
            // calls went.
            return true;
        }

        /// <summary>
        /// Blocking twin of UpdateMapAsync with the same branches and arguments; a change to one
        /// must be mirrored in the other.
        /// </summary>
        public override bool UpdateMap()
        {
            Map = GetMapBasics();

            if (_Info.Tables == null || CollectionHelper.IsEmpty(_Info.Tables))
            {
                //--- Checkverbindung macht nur Sinn, wenn die Tabellen nicht angegeben wurden --//
                if (!_Info.IsLoadMetaOfAllTablesOnly)
                {
                    WebauthorJdbcConnectionsApi.CheckAvailabilityWithHttpInfo(
                        Url: _Info.Url,
                        DatabaseUser: _Info.Username,
                        DatabasePassword: string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN),
                        Lang: GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                        timeout: 90);
                    return true;
                }
            }

            SchemaListDto schemaList = null;

            if (!_Info.IsLoadMetaOfAllTablesOnly)
            {
                var tablesUpper = string.Join(",", _Info.Tables.Select(t => "\"" + t + "\""));
                schemaList = WebauthorJdbcTablesApi.GetTablesWithColumns(
                    Url: _Info.Url,
                    DatabaseUser: _Info.Username,
                    DatabasePassword: string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN),
                    Tables: tablesUpper,
                    Lang: GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                    timeout: 90);
            }
            else
            {
                schemaList = WebauthorJdbcTablesApi.GetAllTablesByConnection(
                    Url: _Info.Url,
                    DatabaseUser: _Info.Username,
                    DatabasePassword: string.IsNullOrEmpty(_Info.Password) ? null : new CFacade().EP(_Info.Password, Environment.WO_ADMIN),
                    Lang: GlobalisationHelper.GetLanguageFromCode(_Api.ConfigurationProfile.Language),
                    timeout: 90);
            }

            new JdbcDtoMapper().MapSchemaListToMap(Map, schemaList, !_Info.IsLoadMetaOfAllTablesOnly, idByUriGenerator: _Api.GetIDByUri);

            return true;
        }

        /// <summary>
        /// Derived only from Url, so for Url "U" the result is "Jdbc.U", and two services with
        /// equal Url share a name.
        /// </summary>
        public override string GetMapServiceName()
        {
            return "Jdbc." + _Info.Url;
        }
    }
}
