/*
 * Handles a 401 from the WebOffice REST API by reading the OAuth challenge in the body, fetching a
 * bearer token and re-sending the request. ProcessUnauthorizedResponse deserializes the challenge.
 * Only when its error equals RESPONSE_UNAUTHORIZED_API_ERROR and it has an authorization URL does
 * it fetch a token, with RetrieveTokenAndStoreItWithAuthorisationUrl running under a lock on the
 * profile, and then call RetryRequestWithAuthorisationHeaders. The token and the time its fetch
 * began are stored on ConfigurationProfile, so interceptors sharing one profile share one token.
 * The retried result is copied into the original response object, so callers see it in place.
 */
using log4net;
using Newtonsoft.Json;
using RestSharp;
using System;
using System.Linq;
using System.Threading;
using System.Text;

using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.Helper;

using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.WebOffice.Rest.Authentification.Model;
using Ixvetia.WebOffice.Rest.Authentification.Service;

using Ixvetia.Globalisation.Helper;

namespace Ixvetia.WebOffice.Rest.Authentification
{
    public class AuthentificationInterceptor
    {
        public ApiClient ApiClient { get; private set; }
        public IConfigurationProfileServiceSettings ConfigurationProfile { get; private set; }

        /// <summary>
        /// Set from the last challenge so that IsNoAuthorizationGetTokenRequest can tell the token
        /// endpoint apart from other resources.
        /// </summary>
        private string AuthorizationUrl { get; set; }

        /// <summary>
        /// Six seconds, used as the HTTP timeout only while the token request runs.
        /// </summary>
        public int TokenTimeoutMs { get { return (int)(TimeSpan.FromSeconds(6).TotalMilliseconds); } }
        /// <summary>
        /// 6000 - 2000 = 4000 ms, the age after which a stored token may be fetched again on the
        /// next 401.
        /// </summary>
        public int TockenRetryTimeMs { get { return TokenTimeoutMs - (int)(TimeSpan.FromSeconds(2).TotalMilliseconds); } }

        private static readonly ILog _Logger = new DefaultLoggerAdapter<AuthentificationInterceptor>();

        public AuthentificationInterceptor(ApiClient apiClient, IConfigurationProfileServiceSettings profile)
        {
            this.ApiClient = apiClient;
            this.ConfigurationProfile = profile;
        }

        public void ProcessUnauthorizedResponse(IRestRequest request, IRestResponse response)
        {
            _Logger.Debug("Authorisation: UNAUTHORIZED response retrieved.");

            try
            {
                // Fails early with a localized 401 when there is no admin password, because the
                // Basic credential is derived from it; the catch below rewraps this with the
                // method prefix.
                if (ConfigurationProfile == null || ConfigurationProfile.WOAdminPasswordDecrypted == null || string.IsNullOrEmpty(ConfigurationProfile.WOAdminPasswordDecrypted))
                {
                    throw new ApiException((int)401, GlobalisationHelper.LocaliseString("AUTHORISATION_NO_PASSWORD"));
                }

                string responseContentType = response.Content;

                OAuthChallengeDto authRedirectDto = null;
                try
                {
                    // A body that is not an OAuth challenge makes this throw; that is treated as
                    // another negotiation, and the response is returned unchanged.
                    authRedirectDto = (OAuthChallengeDto)this.ApiClient.Configuration.ApiClient.Deserialize(response, typeof(OAuthChallengeDto));
                }
                catch (Exception ex)
                {
                    //Maybe response was other type of authentification negotiation and handled in another process
                    _Logger.Debug("ProcessUnauthorizedResponse(): Authorisation request from WebOffice not retrieved: " + ex.Message + " -> Maybe other type of negotiation requested and will be done.");
                    return;
                }

                if (authRedirectDto == null)
                {
                    _Logger.Debug(string.Format("ProcessUnauthorizedResponse(): Authorisation request from" +
                        " WebOffice not retrieved: {0} -> Maybe other type of negotiation requested and will be done.", response));
                    return;
                }

                // Error?.Error allows a challenge without an error object; the comparison is then
                // false and nothing is retried.
                if (string.Equals(authRedirectDto.Error?.Error, AuthentificationConstants.RESPONSE_UNAUTHORIZED_API_ERROR)
                    && !string.IsNullOrEmpty(authRedirectDto.AuthorizationUrl))
                {//We have the genuine authorisation error from our own api implementation
                    //-> request access token
                    lock (ConfigurationProfile)
                    {
                        // Fetches only when no token is stored or the last fetch began more than
                        // 4000 ms ago. For example, with a fetch at t=10000 and now t=13000, 10000
                        // < 9000 is false and the token is kept, so concurrent 401s do not each
                        // fetch a token. A missing time counts as Int64.MaxValue, that is, recent.
                        if (ConfigurationProfile?.CurrentWebOfficeRestAccessToken == null ||
                            ((ConfigurationProfile?.CurrentWebOfficeRestAccessTokenTimeMs ?? Int64.MaxValue) < (TimeHelper.ToUnixTimestampMs() - TockenRetryTimeMs)))
                        {
                            RetrieveTokenAndStoreItWithAuthorisationUrl(new RequestService().GetCharsetFromHeader(response), authRedirectDto);
                        }
                    }
                    // Checked outside the lock: if no token was obtained, the original 401
                    // response is left as it is.
                    if (ConfigurationProfile?.CurrentWebOfficeRestAccessToken != null)
                    {
                        RetryRequestWithAuthorisationHeaders(request, response);
                    }
                }
            }
            catch (ApiException ex)
            {//Wrap eventually internal processed ApiExceptions
                // Only ApiException is caught here; its error code is kept and the message gets
                // the method name as a prefix.
                throw new ApiException(ex.ErrorCode, "ProcessUnauthorizedResponse: " + ex.Message);
            }
        }

        /// <summary>
        /// Clearing the token and stamping the time before the request makes other callers under
        /// the lock see an attempt in progress. With retries=3 there are up to four attempts, 150
        /// ms apart; after the last failure the ApiException is rethrown with a method prefix.
        /// </summary>
        private void RetrieveTokenAndStoreItWithAuthorisationUrl(Encoding encoding, OAuthChallengeDto authRedirectDto, int retries = 3)
        {
            //See documentation: WebOffice xxx.x.x Online Documentation: Configuration > Advanced Settings > Web API Service
            _Logger.Debug("Authorisation: Trying to retrieve token.");
            // Returns without changing the stored token when the challenge has no URL or replay
            // JWT.
            if (string.IsNullOrEmpty(authRedirectDto.AuthorizationUrl) || string.IsNullOrEmpty(authRedirectDto.ReplayJwt) || ConfigurationProfile == null) return;

            ConfigurationProfile.CurrentWebOfficeRestAccessToken = null;
            ConfigurationProfile.CurrentWebOfficeRestAccessTokenTimeMs = TimeHelper.ToUnixTimestampMs();
            this.AuthorizationUrl = authRedirectDto.AuthorizationUrl;

            string authorisation =
                "Basic " +
                 AuthentificationCrypto.EncryptPasswordToAuthorisationString(encoding, this.ConfigurationProfile.WOAdminPasswordDecrypted, authRedirectDto.ReplayJwt);

            OAuthTokenDto accessToken = null;
            // The shared configuration timeout is replaced by TokenTimeoutMs for this call and
            // restored on both the failure path and the success path.
            int timeoutOrg = this.ApiClient.Configuration.Timeout;
            try
            {
                this.ApiClient.Configuration.Timeout = TokenTimeoutMs;
                //Request access token
                accessToken = new AuthorizationApi(this.ApiClient.Configuration).RequestBearerToken(
                    authorisation,
                    AuthentificationConstants.GRANT_TYPE,
                    AuthentificationConstants.SCOPE,
                    authRedirectDto.ReplayJwt);
            }
            catch (ApiException ex)
            {
                this.ApiClient.Configuration.Timeout = timeoutOrg;

                if (retries > 0)
                {
                    Thread.Sleep(150);
                    RetrieveTokenAndStoreItWithAuthorisationUrl(encoding, authRedirectDto, retries - 1);
                    return;
                }

                throw new ApiException(ex.ErrorCode, "RetrieveTokenAndStoreItWithAuthorisationUrl: " + ex.Message);
            }

            this.ApiClient.Configuration.Timeout = timeoutOrg;

            _Logger.Debug("Authorisation: Retrieved access token.");

            // A token whose type is not bearer throws here before it is stored, so the stored
            // token stays null.
            ThrowExceptionOnWrongTockenType(accessToken);

            this.ConfigurationProfile.CurrentWebOfficeRestAccessToken = accessToken?.AccessToken;
        }

        private void RetryRequestWithAuthorisationHeaders(IRestRequest request, IRestResponse response)
        {
            _Logger.Debug("Authorisation: Retrying request with authorisation headers.");
            // Headers are added to the same request object, which is then executed again.
            AddAuthorisationHeaders(request);
            try
            {
                IRestResponse responseTmp = this.ApiClient.RestClient.Execute(request);
                // Copies into the caller's response rather than returning a new one, so the
                // caller's reference carries the retried status and body.
                new RequestService().CopyResponseFromSourceToTarget(responseTmp, response);
            }
            catch (Exception)
            {
                // Any failure while re-executing, not only an ApiException, becomes a localized
                // 401 "denied" error.
                throw new ApiException((int)401, GlobalisationHelper.LocaliseString("AUTHORISATION_DENIED"));
            }
        }

        /// <summary>
        /// Adds a new random nonce on every call. If a token is stored, it removes any existing
        /// authorization header before adding the new one, so a retried request never carries two.
        /// </summary>
        public void AddAuthorisationHeaders(IRestRequest request){
            request.AddHeader(
                AuthentificationConstants.GENERAL_REQUEST_HEADER_NONCE,
                (new CryptoFacade().GetRandomNonce())
                );

            lock (ConfigurationProfile)
            {
                if (!string.IsNullOrEmpty(ConfigurationProfile?.CurrentWebOfficeRestAccessToken))
                {
                    Parameter header = request.Parameters.FirstOrDefault(p => 
                                string.Equals(
                                        p?.Name, AuthentificationConstants.GENERAL_REQUEST_HEADER_AUTHENTICATION));
                    if (header != null) request.Parameters.Remove(header);

                    request.AddHeader(
                        AuthentificationConstants.GENERAL_REQUEST_HEADER_AUTHENTICATION,
                        (AuthentificationConstants.TOKEN_TYPE + " " + ConfigurationProfile?.CurrentWebOfficeRestAccessToken)
                    );
                }
            }
        }

        public bool IsNoAuthorizationGetTokenRequest(IRestRequest request)
        {
            // True only after a challenge has supplied an authorization URL and the request
            // resource differs from it. Both sides go through the same AddCharsAtEndIfMissing and
            // AddCharsAtBeginningIfMissing calls with "/" before they are compared. Before any
            // challenge it returns false.
            return (AuthorizationUrl != null
                     && !string.Equals(
                         AuthorizationUrl?.AddCharsAtEndIfMissing("/")?.AddCharsAtBeginningIfMissing("/"),
                         request?.Resource?.AddCharsAtEndIfMissing("/")?.AddCharsAtBeginningIfMissing("/")));
        }

        private void ThrowExceptionOnWrongTockenType(OAuthTokenDto accessToken)
        {
            // Compared in lower case, so Bearer and bearer both pass; a null TokenType never
            // matches.
            if (!string.Equals(
                    accessToken.TokenType?.ToLower(),
                    AuthentificationConstants.TOKEN_TYPE.ToLower()))
            {
                throw new ApiException(401, "Invalid token type. Got " + accessToken.TokenType + ", must be bearer");
            }
        }

        /// <summary>
        /// Throws with the DTO's error JSON whenever a DTO is given, using error code 0 when none
        /// is set. Otherwise it throws with the raw body for status 400 or above, and returns
        /// normally below 400.
        /// </summary>
        internal void ThrowExceptionByError(IRestResponse response, ResponseDto responseDto)
        {
            if (responseDto != null)
            {
                throw new ApiException(responseDto?.Error?.ErrorCode ?? 0, responseDto.Error.ToJson(), responseDto.Error.ToJson());
            }

            if (((int)response.StatusCode) >= 400)
            {
                throw new ApiException((int)response.StatusCode, response.Content, response.Content);
            }
        }
    }
}
