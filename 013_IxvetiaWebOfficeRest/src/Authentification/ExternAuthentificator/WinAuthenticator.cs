/*
 * Gives every request authenticated by a RestSharp client using this authenticator the current
 * Windows user's default network credentials.
 */
using System.Net;
using RestSharp;
using RestSharp.Authenticators;
using Ixvetia.WebOffice.Rest.Client;

namespace Ixvetia.WebOffice.Rest.Authentification.ExternAuthentificator
{
    public class WinAuthenticator : IAuthenticator
    {
        //For Https
        public  void Authenticate(IRestClient client, IRestRequest request)
        {
            request.Credentials = CredentialCache.DefaultNetworkCredentials;
        }
    }
}
