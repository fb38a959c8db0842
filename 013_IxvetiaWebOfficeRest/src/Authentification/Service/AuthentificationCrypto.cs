/*
 * Turns the admin password and a challenge's replay token into the credential sent with a token
 * request.
 */
using System;
using System.Text;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.WebOffice.Rest.Client;

namespace Ixvetia.WebOffice.Rest.Authentification.Service
{
    public class AuthentificationCrypto
    {
        public static string EncryptPasswordToAuthorisationString(Encoding encoding, string passwordDecrypted, string replayJwt)
        {
            if (string.IsNullOrEmpty(passwordDecrypted))
            {
                throw new ApiException(401, GlobalisationHelper.LocaliseString(AuthentificationInterceptor.ERROR_CONTENT_NO_PASSWORD));
            }
            // The password goes through CryptoFacade's SHA-1 password encryption with the given
            // encoding, then is hashed with the replay token. The result becomes "author:<hash>",
            // Base64-encoded from UTF-8.
            var passwordEncrypted = EncryptPasswordToAuthorisationStringHash(new CryptoFacade().EncryptWebOfficeSha1Password(encoding, passwordDecrypted), replayJwt);
            return Convert.ToBase64String(Encoding.UTF8.GetBytes($"{AuthentificationConstants.CLIENT_ID}:{passwordEncrypted}"));
        }

        public static string EncryptPasswordToAuthorisationStringHash(string sha1Password, string replayJwt)
        {
            // The JSON is written by hand, password first and with no spaces, and its hash is
            // lower-cased.
            var authContent = $"{{\"password\":\"{sha1Password}\"," +
                              $"\"replay_token\":\"{replayJwt}\"}}";
            return new CryptoFacade().GetHashSum(authContent).ToLower();
        }
    }
}
