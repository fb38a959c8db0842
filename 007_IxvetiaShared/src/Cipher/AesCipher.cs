/*
 * Encrypts and decrypts byte arrays with AES-128 in CBC mode, using a key derived from key
 * material chosen by Environment. The constructor picks the material, hashes it with SHA-1 and
 * keeps the first 16 bytes as the key, so Encrypt and Decrypt share one configured provider. Both
 * methods pass the data through ByteStringConverter and a text stream: byte pairs become UTF-16
 * characters, and these are stored encrypted as UTF-8 text. Failures reach callers as
 * ContextualException with CryptoErrorCode.OperationFailed.
 */
using Ixvetia.Shared.CLib;
using Ixvetia.Support;

namespace Ixvetia.Shared.Cipher
{
    #region Using Directives

    using System;
    using System.IO;
    using System.Security.Cryptography;

    using Ixvetia.Shared.CipherCore;

    using Environment = Ixvetia.Shared.CLib.Environment;

    #endregion

    internal class AesCipher : CipherTransform
    {
        /// <summary>
        /// Holds the Algorith Instance
        /// </summary>
        private AesCryptoServiceProvider encryptionAlgorithmInstance;

	    /// <summary>
        /// Initial Vector
        /// </summary>
        private static byte[] IV = new byte[]{0x29, 0x97, 0x2A, 0xE2, 0xDE, 0x29, 0xBC, 0x83, 0x29, 
						0x97, 0x2A, 0xE2, 0xDE, 0x29, 0xBC, 0x83};
        /// <summary>
        /// An Environment other than the three handled values throws ContextualException inside the
        /// try, and the catch wraps it again, so callers get "Could not initialise Encryption
        /// Helper" with the original as the inner exception.
        /// </summary>
        internal AesCipher(Environment env)
        {
            try
            {
                using (SHA1 sha1 = SHA1.Create())
                {
                    byte[] hashKey=null;
                    if (env == Environment.WO_ADMIN)
                    {
                        hashKey = KeyMaterial.GetLocalKey();
                    }
                    else if (env == Environment.WO_USER)
                    {
                        hashKey= KeyMaterial.GetUserKey();

                    }
                    else if (env == Environment.WO_UMDB)
                    {
                        hashKey= KeyMaterial.GetUmdbKey();
                    }
                    else
                    {
                        throw new ContextualException(CryptoErrorCode.OperationFailed, "Invalid Environment ");
                    }
                    
                    // SHA-1 always yields 20 bytes, whatever the length of the key material; only
                    // the first 16 bytes become the AES-128 key below.
                    byte[] shaHash = sha1.ComputeHash(hashKey);
                    this.encryptionAlgorithmInstance = new AesCryptoServiceProvider();
                    this.encryptionAlgorithmInstance.Mode = System.Security.Cryptography.CipherMode.CBC;
                    this.encryptionAlgorithmInstance.Padding = System.Security.Cryptography.PaddingMode.ISO10126;
                    // KeySize is set before Key because changing KeySize clears any key already
                    // assigned.
                    this.encryptionAlgorithmInstance.KeySize = 128;
                    // BlockSize is set before IV for the same reason: changing BlockSize clears
                    // the IV. A 128-bit block needs the 16-byte IV above.
                    this.encryptionAlgorithmInstance.BlockSize = 128;
                    this.encryptionAlgorithmInstance.IV = IV;
                    // Example: KeySize 128 gives 128 / 8 = 16 bytes, copied from shaHash[0] to
                    // shaHash[15].
                    byte[] AESKey = new byte[this.encryptionAlgorithmInstance.KeySize / 8];
                    Array.Copy(shaHash,AESKey,this.encryptionAlgorithmInstance.KeySize/8);
                    this.encryptionAlgorithmInstance.Key = AESKey;
                }
            }
            catch (Exception ex)
            {
                throw new ContextualException(CryptoErrorCode.OperationFailed, "Could not initialise Encryption Helper",ex);
            }
        }

        internal override byte[] Decrypt(byte[] bytesToDecrypt, string errorString= "")
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream(bytesToDecrypt))
                {                
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptionAlgorithmInstance.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        using (StreamReader reader = new StreamReader(cryptoStream))
                        {
                            // The decrypted UTF-8 text is read as one line, and each character is
                            // expanded back to two bytes, undoing the BytesToString step in
                            // Encrypt.
                            string encodedText = reader.ReadLine();
                            return ByteStringConverter.StringToBytes(encodedText);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Example: errorString "token" yields "Decryption Error, token."; null or empty
                // yields "Decryption Error.".
                string message = "Decryption Error";
                if (!string.IsNullOrEmpty(errorString))
                {
                    message+=", "+ errorString +".";
                }
                else
                {
                    message +=".";
                }
                throw new ContextualException(CryptoErrorCode.OperationFailed, message, ex);
            }
        }

        /// <summary>
        /// Byte pairs become UTF-16 characters and are written as UTF-8. On a little-endian
        /// machine, {0x48,0,0x69,0} becomes "Hi", two plaintext bytes, which ISO 10126 padding
        /// fills to one 16-byte ciphertext block.
        /// </summary>
        internal override byte[] Encrypt(byte[] inputData)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptionAlgorithmInstance.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(cryptoStream))
                        {
                            string encodedText = ByteStringConverter.BytesToString(inputData);
                            writer.Write(encodedText);
                        }
                    }
                    // ToArray runs only after the writer and CryptoStream are disposed, because
                    // disposing them flushes the final padded block into memoryStream. ToArray
                    // still works on the closed stream.
                    return memoryStream.ToArray();
                }
            }
            catch (Exception ex)
            {
                throw new ContextualException(CryptoErrorCode.OperationFailed, "Encryption Failed", ex);
            }
        }
    }
}
