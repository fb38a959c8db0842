/*
 * Handles UNAUTHORIZED answers from the WebOffice REST API by getting a bearer token and sending
 * the request again. ProcessUnauthorizedResponse reads the OAuth challenge from the 401 body.
 * Under a lock on the shared configuration profile, it then refuses a recently rejected password,
 * keeps the current token or requests a new one. The token and its request time live on the
 * profile, so all interceptors holding that profile instance share them. The retried response is
 * copied into the caller's response object, and failures leave as ApiException carrying the
 * NO_PASSWORD or DENIED key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using log4net;
using RestSharp;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.WebOffice.Rest.Api;
using Ixvetia.WebOffice.Rest.Authentification.Model;
using Ixvetia.WebOffice.Rest.Authentification.Service;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Authentification
{
    public class AuthentificationInterceptor
    {
        #region Const

        /// <summary>
        /// Both keys are used as localisation keys for the message and are stored as ErrorContent,
        /// which GetAuthorisationErrorKey recognises later.
        /// </summary>
        public const string ERROR_CONTENT_NO_PASSWORD = "AUTHORISATION_NO_PASSWORD";
        public const string ERROR_CONTENT_DENIED = "AUTHORISATION_DENIED";

        #endregion Const

        #region Properties

        public ApiClient ApiClient { get; private set; }

        public IConfigurationProfileServiceSettings ConfigurationProfile { get; private set; }

        /// <summary>
        /// Taken from the last challenge read. It stays null until then, and
        /// IsNoAuthorizationGetTokenRequest compares request resources against it.
        /// </summary>
        private string AuthorizationUrl { get; set; }

        /// <summary>
        /// In milliseconds
        /// </summary>
        public int TokenTimeoutMs => (int) TimeSpan.FromSeconds(6).TotalMilliseconds;

        /// <summary>
        /// In milliseconds
        /// </summary>
        public int TockenRetryTimeMs => TokenTimeoutMs - (int) TimeSpan.FromSeconds(2).TotalMilliseconds; //else token old

        #endregion Properties

        #region Constructor

        /// <summary>
        /// The profile instance is also the lock object, so interceptors built with the same
        /// profile run token retrieval and header writing one at a time.
        /// </summary>
        public AuthentificationInterceptor(ApiClient apiClient, IConfigurationProfileServiceSettings profile)
        {
            ApiClient = apiClient;
            ConfigurationProfile = profile;
        }

        #endregion Constructor

        #region Public

        public void ProcessUnauthorizedResponse(IRestRequest request, IRestResponse response)
        {
            _Logger.Debug("Authorisation: UNAUTHORIZED response retrieved.");
            try
            {
                // A missing or empty admin password stops the handling with 401 and the
                // NO_PASSWORD key, and the outer catch keeps that key.
                if (ConfigurationProfile == null || ConfigurationProfile.WOAdminPasswordDecrypted == null ||
                    string.IsNullOrEmpty(ConfigurationProfile.WOAdminPasswordDecrypted))
                {
                    throw new ApiException(401,
                        GlobalisationHelper.LocaliseString(ERROR_CONTENT_NO_PASSWORD), ERROR_CONTENT_NO_PASSWORD);
                }

                var responseContent = response.Content;
                OAuthChallengeDto authRedirectDto = null;
                try
                {
                    // A body that can't be read as a challenge, or reads as null, leaves the
                    // response untouched, so the caller keeps the original 401.
                    authRedirectDto =
                        (OAuthChallengeDto) ApiClient.Configuration.ApiClient.Deserialize(response,
                            typeof(OAuthChallengeDto));
                }
                catch (Exception ex)
                {
                    _Logger.Debug("ProcessUnauthorizedResponse(): Authorisation request from WebOffice not retrieved: "
                                  + ex.Message + " -> Maybe other type of negotiation requested and will be done.");
                    return;
                }

                if (authRedirectDto == null)
                {
                    _Logger.Debug(
                        $"ProcessUnauthorizedResponse(): Authorisation request from WebOffice not retrieved: {response} -> Maybe other type of negotiation requested and will be done.");
                    return;
                }

                // Only the REST API error code together with a non-empty authorization URL leads
                // to a token attempt and a retry. Any other 401 is returned as it is.
                if (string.Equals(authRedirectDto.Error?.Error, AuthentificationConstants.RESPONSE_UNAUTHORIZED_API_ERROR) &&
                    !string.IsNullOrEmpty(authRedirectDto.AuthorizationUrl))
                {
                    AuthorizationUrl = authRedirectDto.AuthorizationUrl;

                    //other managers can't access while token is retrieved and sent with new web-req
                    lock (ConfigurationProfile)
                    {
                        // The password was rejected by the WebOffice a moment ago: answer directly
                        // with the denied error instead of requesting another token.
                        if (BearerTokenHelper.IsRejectedCredentials(
                                GetServerUrl(),
                                ConfigurationProfile.WOAdminPasswordDecrypted,
                                TimeHelper.ToUnixTimestampMs(),
                                BearerTokenHelper.REJECTED_CREDENTIALS_BLOCK_MS))
                        {
                            _Logger.Debug(
                                "Authorisation: the password was rejected by WebOffice a moment ago, no token request.");
                            throw CreateAuthorisationDeniedException();
                        }

                        // Token age counted from the start of its request. TockenRetryTimeMs is
                        // 6000 - 2000 = 4000, so a token requested 4500 ms ago reaches
                        // IsNewTokenNeeded with an age above that limit.
                        long tokenDuration = TimeHelper.ToUnixTimestampMs() - ConfigurationProfile.CurrentWebOfficeRestAccessTokenTimeMs;
                        // Retry always (store access token already done from last request).
                        // But: Only when authorisation needed, else getting new token. Because: there can be late web-requests with UNAUTHORIZED.
                        if (BearerTokenHelper.IsNewTokenNeeded(
                                GetSentAuthorisation(request),
                                ConfigurationProfile.CurrentWebOfficeRestAccessToken,
                                AuthentificationConstants.TOKEN_TYPE,
                                tokenDuration,
                                TockenRetryTimeMs))
                        {
                            // The Accept-Charset header of the 401 response picks the encoding
                            // used when the password is hashed.
                            RetrieveTokenAndStoreItWithAuthorisationUrl(new RequestService().GetCharsetFromHeader(response), authRedirectDto);
                        }
                        else
                        {
                            _Logger.Debug(
                                "Authorisation: Retrying with the current token, it is not the rejected one.");
                        }
                    }

                    // A retry is sent only when a token is stored. It runs after the lock is
                    // released, and AddAuthorisationHeaders takes the lock again to write the
                    // headers.
                    if (ConfigurationProfile?.CurrentWebOfficeRestAccessToken != null)
                    {
                        RetryRequestWithAuthorisationHeaders(request, response);
                    }
                }
            }
            catch (ApiException ex)
            {
                // Each ApiException leaves with its message prefixed. A NO_PASSWORD or DENIED key
                // stays as ErrorContent, and any other content becomes null; other exception types
                // pass through unchanged.
                throw new ApiException(ex.ErrorCode, $"ProcessUnauthorizedResponse: {ex.Message}",
                    GetAuthorisationErrorKey(ex));
            }
        }

        /// <summary>
        /// Returns the ErrorContent only when it is exactly one of the two keys. A null exception,
        /// non-string content or any other text gives null.
        /// </summary>
        public static string GetAuthorisationErrorKey(ApiException ex)
        {
            var content = ex?.ErrorContent as string;
            if (string.Equals(content, ERROR_CONTENT_NO_PASSWORD) ||
                string.Equals(content, ERROR_CONTENT_DENIED))
            {
                return content;
            }

            return null;
        }

        private static ApiException CreateAuthorisationDeniedException()
        {
            return new ApiException(
                401,
                GlobalisationHelper.LocaliseString(ERROR_CONTENT_DENIED),
                ERROR_CONTENT_DENIED);
        }

        /// <summary>
        /// The base URL as a string, or null when the client or URL is missing. Together with the
        /// password, it keys the rejected-password record.
        /// </summary>
        private string GetServerUrl()
        {
            return ApiClient?.RestClient?.BaseUrl?.ToString();
        }

        #endregion Public

        #region Private

        /// <summary>
        /// With the default of 3 retries, a token request failing with a non-401 API error is tried
        /// up to four times in all.
        /// </summary>
        private void RetrieveTokenAndStoreItWithAuthorisationUrl(Encoding encoding, OAuthChallengeDto authRedirectDto, int retries = 3)
        {
            _Logger.Debug("Authorisation: Trying to retrieve token.");

            // Without a URL or replay token nothing happens, and the previously stored token and
            // time stay as they were.
            if (string.IsNullOrEmpty(authRedirectDto.AuthorizationUrl) || string.IsNullOrEmpty(authRedirectDto.ReplayJwt) || ConfigurationProfile == null)
            {
                return;
            }

            // Clearing the token and setting the time before the request measures the token's age
            // from this attempt. If the request throws, no old token is left behind.
            ConfigurationProfile.CurrentWebOfficeRestAccessToken = null;
            ConfigurationProfile.CurrentWebOfficeRestAccessTokenTimeMs = TimeHelper.ToUnixTimestampMs();
            AuthorizationUrl = authRedirectDto.AuthorizationUrl;

            // An empty password throws the NO_PASSWORD ApiException while this credential is
            // built.
            var encryptedPassword = "Basic " + AuthentificationCrypto.EncryptPasswordToAuthorisationString(encoding, ConfigurationProfile.WOAdminPasswordDecrypted, authRedirectDto.ReplayJwt);

            OAuthTokenDto accessToken;
            // The shared configuration timeout drops to 6000 ms for the token call. It is restored
            // on success and on the ApiException path.
            var timeoutBefore = ApiClient.Configuration.Timeout;
            try
            {
                ApiClient.Configuration.Timeout = TokenTimeoutMs;
                accessToken =
                    new AuthorizationApi(ApiClient.Configuration).RequestBearerToken(encryptedPassword, AuthentificationConstants.GRANT_TYPE, AuthentificationConstants.SCOPE, authRedirectDto.ReplayJwt);
            }
            catch (ApiException apiException)
            {
                ApiClient.Configuration.Timeout = timeoutBefore;
                // A 401 means the password itself was refused. It is recorded for this server, so
                // challenges arriving soon after fail inside the lock without another request, and
                // no retry is made.
                if (apiException.ErrorCode == (int) HttpStatusCode.Unauthorized)
                {
                    // Remember the rejected password, so the following web-requests
                    // do not request another token with it for a while.
                    BearerTokenHelper.RegisterRejectedCredentials(
                        GetServerUrl(),
                        ConfigurationProfile.WOAdminPasswordDecrypted,
                        TimeHelper.ToUnixTimestampMs());

                    _Logger.Warn($"Authorisation: WebOffice '{GetServerUrl()}' rejected the token request, check the password of the WebOffice administration page in the configuration profile. " +
                                 $"No further token request with this password for {60L} seconds. ({apiException.Message})");
                    throw CreateAuthorisationDeniedException();
                }

                // Other API errors wait 150 ms and try again with one retry fewer. At zero, the
                // error is rethrown with the method name and no ErrorContent.
                if (retries > 0)
                {
                    Thread.Sleep(150);
                    RetrieveTokenAndStoreItWithAuthorisationUrl(encoding, authRedirectDto, retries - 1);
                    return;
                }

                throw new ApiException(apiException.ErrorCode,
                    $"RetrieveTokenAndStoreItWithAuthorisationUrl: {apiException.Message}");
            }

            ApiClient.Configuration.Timeout = timeoutBefore;

            _Logger.Debug("Authorisation: Retrieved access token.");

            ThrowExceptionOnWrongTockenType(accessToken);
            ConfigurationProfile.CurrentWebOfficeRestAccessToken = accessToken?.AccessToken;
        }

        /// <summary>
        /// Sends the same request object again with fresh headers and copies the new response into
        /// the caller's one. Any failure during the send or the copy becomes 401 with no
        /// ErrorContent.
        /// </summary>
        private void RetryRequestWithAuthorisationHeaders(IRestRequest request, IRestResponse response)
        {
            _Logger.Debug("Authorisation: Retrying request with authorisation headers.");

            AddAuthorisationHeaders(request);
            try
            {
                var responseWithAuthentification = ApiClient.RestClient.Execute(request);
                new RequestService().CopyResponseFromSourceToTarget(responseWithAuthentification, response);
            }
            catch (Exception)
            {
                //Token denied
                throw new ApiException(
                    (int) HttpStatusCode.Unauthorized,
                    GlobalisationHelper.LocaliseString(ERROR_CONTENT_DENIED));
            }
        }

        /// <summary>
        /// Waits for any token retrieval running on the same profile, then writes the headers only
        /// when a token is stored.
        /// </summary>
        public void AddAuthorisationHeaders(IRestRequest request)
        {
            //other managers can't access while token is retrieved and sent with new web-req
            lock (ConfigurationProfile)
            {
                if (!string.IsNullOrEmpty(ConfigurationProfile?.CurrentWebOfficeRestAccessToken))
                {
                    // Old values are removed first, so a request sent again carries exactly one
                    // nonce and one authorisation header, the nonce new on every call.
                    RemoveHeader(request, AuthentificationConstants.GENERAL_REQUEST_HEADER_NONCE);
                    RemoveHeader(request, AuthentificationConstants.GENERAL_REQUEST_HEADER_AUTHENTICATION);

                    request.AddHeader(AuthentificationConstants.GENERAL_REQUEST_HEADER_NONCE, new CryptoFacade().GetRandomNonce());
                    request.AddHeader(AuthentificationConstants.GENERAL_REQUEST_HEADER_AUTHENTICATION, $"{AuthentificationConstants.TOKEN_TYPE} {ConfigurationProfile?.CurrentWebOfficeRestAccessToken}");
                }
            }
        }

        private static void RemoveHeader(IRestRequest request, string name)
        {
            // Names match case-sensitively. The matches are copied to a list before removal, so
            // the parameter collection isn't changed while it is being enumerated.
            var identicalHeaders = request.Parameters
                .Where(p => p != null && p.Type == ParameterType.HttpHeader && string.Equals(p.Name, name)).ToList();
            foreach (var h in identicalHeaders)
            {
                request.Parameters.Remove(h);
            }
        }

        private static string GetSentAuthorisation(IRestRequest request)
        {
            return request?.Parameters
                   ?.FirstOrDefault(p =>
                       p != null 
                       && p.Type == ParameterType.HttpHeader 
                       && string.Equals(p.Name, AuthentificationConstants.GENERAL_REQUEST_HEADER_AUTHENTICATION))?.Value?.ToString();
        }

        /// <summary>
        /// False for a null request. Otherwise true unless BearerTokenHelper treats the resource as
        /// the token request for the stored authorization URL.
        /// </summary>
        public bool IsNoAuthorizationGetTokenRequest(IRestRequest request)
        {
            return request != null
                   && !BearerTokenHelper.IsTokenRequest(request.Resource, AuthorizationUrl);
        }

        /// <summary>
        /// The token type must equal Bearer, ignoring case; otherwise 401 is thrown and the caller
        /// stores nothing.
        /// </summary>
        private void ThrowExceptionOnWrongTockenType(OAuthTokenDto accessToken)
        {
            if (!string.Equals(accessToken.TokenType?.ToLower(), AuthentificationConstants.TOKEN_TYPE.ToLower()))
            {
                throw new ApiException(
                    (int) HttpStatusCode.Unauthorized,
                    $"Invalid token type. Got {accessToken.TokenType}, must be bearer");
            }
        }

        /// <summary>
        /// A parsed ResponseDto always throws, with its error code (or 0) and its error as JSON.
        /// Without one, only statuses of 400 and above throw, carrying the raw body.
        /// </summary>
        internal void ThrowExceptionByError(IRestResponse response, ResponseDto responseDto)
        {
            if (responseDto != null)
            {
                throw new ApiException(
                    responseDto?.Error?.ErrorCode ?? 0,
                    responseDto.Error.ToJson(), responseDto.Error.ToJson());
            }

            if ((int) response.StatusCode >= 400)
            {
                //is UNAUTHORIZED when no signing -> no web login user
                throw new ApiException(
                    (int) response.StatusCode,
                    response.Content, response.Content);
            }
        }

        #endregion Private

        #region log4net
        private static ILog _Logger = new Ixvetia.Shared.LoggerAdapter.DefaultLoggerAdapter<AuthentificationInterceptor>();
        #endregion
    }
}
