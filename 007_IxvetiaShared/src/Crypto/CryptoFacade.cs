using System;
using System.Security.Cryptography;
using System.Text;
using Ixvetia.Shared.Crypto;

namespace Ixvetia.Shared
{
    /// <summary>
    /// Hash sums (lowercase hex), nonces and the password check used around the CFacade.
    /// </summary>
    public class CryptoFacade
    {
        /// <summary>
        /// Length of a GetHashSum result with the default algorithm (SHA256: 32 bytes as hex).
        /// </summary>
        public static int HashSumLength { get { return 64; } }

        /// <summary>
        /// Hash of the text as lowercase hex; the text is read as UTF-8 when no encoding is given.
        /// </summary>
        public string GetHashSum(string text, HashAlgorithmType hashAlgorithmType = HashAlgorithmType.SHA256, Encoding encoding = null)
        {
            byte[] bytes = (encoding ?? Encoding.UTF8).GetBytes(text ?? string.Empty);
            using (HashAlgorithm algorithm = hashAlgorithmType == HashAlgorithmType.SHA1 ? (HashAlgorithm)SHA1.Create() : SHA256.Create())
            {
                return ToHex(algorithm.ComputeHash(bytes));
            }
        }

        /// <summary>
        /// The WebOffice password hash: SHA1 of the password in the given encoding, lowercase hex.
        /// </summary>
        public string EncryptWebOfficeSha1Password(Encoding encoding, string password)
        {
            return GetHashSum(password, HashAlgorithmType.SHA1, encoding);
        }

        /// <summary>
        /// A random value for one request, as lowercase hex of 16 random bytes.
        /// </summary>
        public string GetRandomNonce()
        {
            byte[] nonce = new byte[16];
            using (var rng = RandomNumberGenerator.Create())
            {
                rng.GetBytes(nonce);
            }
            return ToHex(nonce);
        }

        /// <summary>
        /// Tells whether the text is a plain password the cipher accepts: not empty and not
        /// already an encrypted (Base64) value.
        /// </summary>
        public static bool ISVp(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            try
            {
                Convert.FromBase64String(text);
                return false;
            }
            catch (FormatException)
            {
                return true;
            }
        }

        private static string ToHex(byte[] bytes)
        {
            var sb = new StringBuilder(bytes.Length * 2);
            foreach (byte b in bytes)
            {
                sb.Append(b.ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
