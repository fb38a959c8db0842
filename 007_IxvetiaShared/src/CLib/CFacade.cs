using Ixvetia.Shared.Cipher;
using Ixvetia.Shared.CipherCore;

namespace Ixvetia.Shared
{
    /// <summary>
    /// Encrypts (EP) and decrypts (DP) stored passwords through the StringCipher: AES with the key
    /// of the given environment, or Triple DES when old is set. The result is Base64 text.
    /// </summary>
    public class CFacade
    {
        private readonly StringCipher _cipher = new StringCipher();

        public string EP(string text, CLib.Environment env = CLib.Environment.WO_ADMIN, bool old = false)
        {
            return _cipher.Encrypt(text, old ? CipherKind.TRY : CipherKind.AES, env).GetLabel();
        }

        public string DP(string text, CLib.Environment env = CLib.Environment.WO_ADMIN, bool old = false, string err = "")
        {
            return _cipher.Decrypt(text, old ? CipherKind.TRY : CipherKind.AES, env, err).GetLabel();
        }

        /// <summary>Re-encrypts a password of the old (Triple DES) form with the environment's key.</summary>
        public string OldP2NewP(string text, CLib.Environment env)
        {
            return EP(DP(text, env, true), env);
        }
    }
}
