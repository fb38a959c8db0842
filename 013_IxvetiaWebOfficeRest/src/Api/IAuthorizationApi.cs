using RestSharp;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IAuthorizationApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// Returns an user by id
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="user"></param>
        /// <param name="bralemexJsessionid"></param>
        /// <returns>LoggedUser</returns>
        LoggedUser GetUserById(string user, string bralemexJsessionid);

        /// <summary>
        /// Returns an user by id
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="user"></param>
        /// <param name="bralemexJsessionid"></param>
        /// <returns>ApiResponse of LoggedUser</returns>
        ApiResponse<LoggedUser> GetUserByIdWithHttpInfo(string user, string bralemexJsessionid);
        /// <summary>
        /// Returns an oauth token based on grant type
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webOfficeRestApiAuthorization"></param>
        /// <param name="grantType"> (optional)</param>
        /// <param name="scope"> (optional)</param>
        /// <param name="replayJwt"> (optional)</param>
        /// <param name="nonce"> (optional)</param>
        /// <returns>OAuthTokenDto</returns>
        OAuthTokenDto RequestBearerToken(string webOfficeRestApiAuthorization = null, string grantType = null, string scope = null, string replayJwt = null, string nonce = null);

        /// <summary>
        /// Returns an oauth token based on grant type
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webOfficeRestApiAuthorization"></param>
        /// <param name="grantType"> (optional)</param>
        /// <param name="scope"> (optional)</param>
        /// <param name="replayJwt"> (optional)</param>
        /// <param name="nonce"> (optional)</param>
        /// <returns>ApiResponse of OAuthTokenDto</returns>
        ApiResponse<OAuthTokenDto> RequestBearerTokenWithHttpInfo(string webOfficeRestApiAuthorization = null, string grantType = null, string scope = null, string replayJwt = null, string nonce = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// Returns an user by id
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="user"></param>
        /// <param name="bralemexJsessionid"></param>
        /// <returns>Task of LoggedUser</returns>
        System.Threading.Tasks.Task<LoggedUser> GetUserByIdAsync(string user, string bralemexJsessionid);

        /// <summary>
        /// Returns an user by id
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="user"></param>
        /// <param name="bralemexJsessionid"></param>
        /// <returns>Task of ApiResponse (LoggedUser)</returns>
        System.Threading.Tasks.Task<ApiResponse<LoggedUser>> GetUserByIdAsyncWithHttpInfo(string user, string bralemexJsessionid);
        /// <summary>
        /// Returns an oauth token based on grant type
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webOfficeRestApiAuthorization"></param>
        /// <param name="grantType"> (optional)</param>
        /// <param name="scope"> (optional)</param>
        /// <param name="replayJwt"> (optional)</param>
        /// <param name="nonce"> (optional)</param>
        /// <returns>Task of OAuthTokenDto</returns>
        System.Threading.Tasks.Task<OAuthTokenDto> RequestBearerTokenAsync(string webOfficeRestApiAuthorization = null, string grantType = null, string scope = null, string replayJwt = null, string nonce = null);

        /// <summary>
        /// Returns an oauth token based on grant type
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="webOfficeRestApiAuthorization"></param>
        /// <param name="grantType"> (optional)</param>
        /// <param name="scope"> (optional)</param>
        /// <param name="replayJwt"> (optional)</param>
        /// <param name="nonce"> (optional)</param>
        /// <returns>Task of ApiResponse (OAuthTokenDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<OAuthTokenDto>> RequestBearerTokenAsyncWithHttpInfo(string webOfficeRestApiAuthorization = null, string grantType = null, string scope = null, string replayJwt = null, string nonce = null);
        #endregion Asynchronous Operations
    }
}
