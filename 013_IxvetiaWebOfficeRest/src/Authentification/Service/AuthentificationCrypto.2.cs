/*
 * Builds the Basic credential for the token request. The password becomes a WebOffice SHA1 value,
 * which is combined with the replay JWT and hashed with SHA-512.
 */
using System;
using System.Text;

using Ixvetia.Shared;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Crypto;

namespace Ixvetia.WebOffice.Rest.Authentification.Service
{
    public class AuthentificationCrypto
    {
        public static string EncryptPasswordToAuthorisationString(Encoding encoding, string passwordDecrypted, string replayJwt)
        {
            // An empty or null password throws a localized 401 before any hashing.
            if (string.IsNullOrEmpty(passwordDecrypted))
            {
                throw new ApiException((int)401, GlobalisationHelper.LocaliseString("AUTHORISATION_NO_PASSWORD"));
            }
            
            //Create WebOffice SHA1 Password
            string sha1Password = new CryptoFacade().EncryptWebOfficeSha1Password(encoding, passwordDecrypted);
            
            //Create password hash sum, after the following scheme```{ 'password': 'WEBOFFICE_SHA1_PASSWORD', 'replay_token': 'REPLAY_JWT' }```:
            string passwordEncryted = EncryptPasswordToAuthorisationStringHash(sha1Password, replayJwt);
            
            // The result is Base64 of "author:" followed by the lower-cased hash, which is the
            // client-id:secret form expected in a Basic header.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(AuthentificationConstants.CLIENT_ID + ":" + passwordEncryted));
        }

        public static string EncryptPasswordToAuthorisationStringHash(string sha1Password, string replayJwt)
        {
            // The JSON text is assembled literally with no spaces, and the hash covers exactly
            // these UTF-8 bytes.
            string orgPw = "{\"password\":\"" + sha1Password + "\",\"replay_token\":\"" + replayJwt + "\"}";
            return new CryptoFacade().GetHashSum(orgPw, HashAlgorithmType.SHA512, Encoding.UTF8).ToLower();
        }
    }
}
