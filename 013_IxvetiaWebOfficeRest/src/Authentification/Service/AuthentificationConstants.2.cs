/*
 * Fixed strings for the OAuth client-credentials token request, the WebOffice authorization and
 * nonce headers, and the error code that marks a challenge this client handles.
 */
using log4net;
using RestSharp;
using System.Net;

namespace Ixvetia.WebOffice.Rest.Authentification.Service
{
    class AuthentificationConstants
    {
        internal static readonly string GRANT_TYPE = "client_credentials";
        internal static readonly string SCOPE = "author_rest_api";
        internal static readonly string CLIENT_ID = "author";
        internal static readonly string TOKEN_TYPE = "Bearer";

        internal static readonly string GENERAL_REQUEST_HEADER_NONCE = "Nonce";
        internal static readonly string GENERAL_REQUEST_HEADER_AUTHENTICATION = "WebOffice-RestApi-Authorization";

        /// <summary>
        /// Compared with the challenge's error to decide whether a token is fetched.
        /// </summary>
        internal static readonly string RESPONSE_UNAUTHORIZED_API_ERROR = "UNAUTHORIZED_FOR_REST_API";
    }
}
