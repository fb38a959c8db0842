/*
 * RestSharp authenticator that attaches the current Windows user's default network credentials to
 * each request it authenticates.
 */
using RestSharp;
using System.Net;

namespace Ixvetia.WebOffice.Rest.Authentification.ExternAuthentificator
{
    public class WinAuthenticator : IAuthenticator
    {
        public void Authenticate(IRestClient client, IRestRequest request)
        {
            request.Credentials = CredentialCache.DefaultNetworkCredentials;
        }
    }
}
