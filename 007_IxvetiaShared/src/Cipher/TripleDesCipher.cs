/*
 * Encrypts and decrypts byte arrays with Triple DES in CBC mode. It uses the static 8-byte IV and
 * a key from KeyMaterial.GetTripleDesKey, and does not depend on Environment. As in the AES
 * variant, bytes pass through ByteStringConverter and UTF-8 text streams. Failures during
 * encryption or decryption are wrapped in ContextualException with
 * CryptoErrorCode.OperationFailed.
 */
namespace Ixvetia.Shared.Cipher
{
    #region Using Directives

    using System;
    using System.IO;
    using System.Security.Cryptography;

    using Ixvetia.Support;
    using Ixvetia.Shared.CipherCore;
    using Ixvetia.Shared.CLib;

    #endregion

    internal class TripleDesCipher : CipherTransform
    {
        private TripleDESCryptoServiceProvider encryptionAlgorithmInstance;

        private static byte[] IV = new byte[]{0x29, 0x97, 0x2A, 0xE2, 0xDE, 0x29, 0xBC, 0x83};
        /// <summary>
        /// Nothing here is wrapped in a try, so a failing key lookup or a key of the wrong length
        /// escapes as the original exception. KeySize precedes Key and BlockSize precedes IV,
        /// because setting either size clears the matching value.
        /// </summary>
        internal TripleDesCipher()
        {
            this.encryptionAlgorithmInstance = new TripleDESCryptoServiceProvider();
            this.encryptionAlgorithmInstance.Mode = System.Security.Cryptography.CipherMode.CBC;
            this.encryptionAlgorithmInstance.Padding = System.Security.Cryptography.PaddingMode.ISO10126;
            // 192 bits means the key must be 24 bytes; the 64-bit block matches the 8-byte IV.
            this.encryptionAlgorithmInstance.KeySize = 192;
            this.encryptionAlgorithmInstance.BlockSize = 64;
            this.encryptionAlgorithmInstance.IV = IV;
            this.encryptionAlgorithmInstance.Key = KeyMaterial.GetTripleDesKey();
        }

        internal override byte[] Decrypt(byte[] bytesToDecrypt, string errorString = "")
        {
	        try
	        {
                using (MemoryStream memoryStream = new MemoryStream(bytesToDecrypt))
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, this.encryptionAlgorithmInstance.CreateDecryptor(), CryptoStreamMode.Read))
                    {
                        using (StreamReader reader = new StreamReader(cryptoStream))
                        {
                            // ReadToEnd takes all of the decrypted UTF-8 text, line breaks
                            // included, before each character is expanded to two bytes.
                            string encodedText = reader.ReadToEnd();
                            if (encodedText != null)
                            {
                                return ByteStringConverter.StringToBytes(encodedText);
                            }
                        }
                    }
                }
	        }
	        catch (Exception ex)
	        {
                // Example: errorString "pwd" yields "Decryption Error, pwd."; null or empty yields
                // "Decryption Error.".
                string message = "Decryption Error";
                if (!string.IsNullOrEmpty(errorString))
                {
                    message += ", " + errorString + ".";
                }
                else
                {
                    message += ".";
                }
                throw new ContextualException(CryptoErrorCode.OperationFailed, message, ex);
	        }

            // Reached only when the read text is null. Here errorString "pwd" gives "Decryption
            // Error, pwd is null", and no inner exception is attached.
            string message1 = "Decryption Error";
            if (!string.IsNullOrEmpty(errorString))
            {
                message1 = message1 + ", " + errorString + " is null";
            }
            else
            {
                message1 += ", as generated output is null";
            }

            throw new ContextualException(CryptoErrorCode.OperationFailed, message1);
        }

        internal override byte[] Encrypt(byte[] inputData)
        {
            try
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    using (CryptoStream cryptoStream = new CryptoStream(memoryStream, this.encryptionAlgorithmInstance.CreateEncryptor(), CryptoStreamMode.Write))
                    {
                        using (StreamWriter writer = new StreamWriter(cryptoStream))
                        {
                            writer.Write(ByteStringConverter.BytesToString(inputData));
                        }
                    }
                    // The final padded block reaches memoryStream only once the CryptoStream is
                    // disposed, so ToArray comes after the inner using blocks.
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
