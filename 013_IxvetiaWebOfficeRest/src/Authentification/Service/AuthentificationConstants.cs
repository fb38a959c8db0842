/*
 * Holds the fixed values of the token exchange: the client-credentials grant, scope and client id,
 * the Bearer token type, the nonce and authorisation header names, and the REST API error code.
 */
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
		internal static readonly string RESPONSE_UNAUTHORIZED_API_ERROR = "UNAUTHORIZED_FOR_REST_API";
	}
}
