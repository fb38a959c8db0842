namespace Ixvetia.Shared.Cipher
{
    #region Using Directives

    using System;
    using System.Security.Cryptography;

    using Ixvetia.Shared.CipherCore;
    using Ixvetia.Shared.CLib;

    using Environment = Ixvetia.Shared.CLib.Environment;

    #endregion

    /// <summary>
    /// Provides methods to encode and decode text with parameters.
    /// </summary>
    internal class StringCipher : CipherServiceBase
    {   	
        /// <summary>
        /// Encodes the data with the given input and default method AES.
        /// </summary>
        /// <param name = "inputText">Data to be encoded</param>
        /// <param name="env">which environment is needed for the encode</param>
        /// <returns>Encoded string value in base 64 string</returns>
        internal override ContextValue Encrypt(string inputText, Environment env)
        {
            // AES is the default method.
            return this.Encrypt(inputText, CipherKind.AES, env);
        }

        /// <summary>
        /// Encodes the data with the given method AES/Triple DES.
        /// </summary>
        /// <param name = "inputText">data to be encoded</param>
        /// <param name="encodeMethod">method to encode</param>
        /// <param name="env">which environment is needed for the encode</param>
        /// <returns>Encoded string value in base 64</returns>
        internal override ContextValue Encrypt(string inputText, CipherKind encodeMethod, Environment env)
        {
            // Null or empty input gives an empty payload rather than ciphertext. Decrypt rejects
            // empty input, so this result does not round-trip.
            if (string.IsNullOrEmpty(inputText))
            {
                return new ContextValue(encodeMethod, string.Empty);
            }

            try
            {
                // Text becomes its raw UTF-16 bytes, two per char, so "ab" gives 4 bytes.
                byte[] byteArray = ByteStringConverter.StringToBytes(inputText);
                byte[] EncryptedStream = null;
                // A new transform is built per call. The AES one rederives its key from env, while
                // TripleDES ignores env.
                switch (encodeMethod)
                {
                    case CipherKind.TRY:
		                CipherTransform tripleDESHelper = new TripleDesCipher();
                        EncryptedStream = tripleDESHelper.Encrypt(byteArray);
                        break;
		            case CipherKind.AES:
                        CipherTransform aesHelper = new AesCipher(env);
                        EncryptedStream = aesHelper.Encrypt(byteArray);
                        break;
                    default:
                        throw new ArgumentException("Invalid Encode Method");
                }
                
                // The method travels with the Base64 payload so the caller can decrypt with the
                // same algorithm.
                return new ContextValue(encodeMethod, Convert.ToBase64String(EncryptedStream));
            }
            catch (Exception ex)
            {
                // This also wraps the ArgumentException thrown for an unknown method.
                throw new ContextualException(CryptoErrorCode.OperationFailed, "Encryption Failed", ex);
            }
        }

        /// <summary>
        /// Decodes a base64 string value with default method AES.
        /// </summary>
        /// <param name="stringToDecode">Encoded string</param>
        /// <param name="env">which environment is needed for the decode</param>
        /// <returns>Decoded string value</returns>
        internal override ContextValue Decrypt(string stringToDecode, Environment env)
        {
            // A null errorString is handled like an empty one by the message builders.
            return this.Decrypt(stringToDecode, CipherKind.AES, env, null); 
        }

        /// <summary>
        /// Decodes the string value with specified method.
        /// </summary>
        /// <param name="inputText">Encoded Text</param>
        /// <param name="encodeMethod">method to be used in decoding text</param>
        /// <param name="env">which environment is needed for the decode</param>
        /// <param name="errorString">text added to the error message</param>
        /// <returns>Decoded string value</returns>
        internal override ContextValue Decrypt(string inputText, CipherKind encodeMethod, Environment env, string errorString = "")
        {
            // These input checks sit outside the try, so they surface as InvalidInput rather than
            // being wrapped as OperationFailed.
            if (string.IsNullOrEmpty(inputText))
            {
                throw new ContextualException(CryptoErrorCode.InvalidInput, "Input String is null or Empty");
            }
            // The check runs on the trimmed text. FromBase64String below also ignores surrounding
            // white space, so padded input still decodes.
            if (!IsBase64Encoded(inputText.Trim()))
            {
                throw new ContextualException(CryptoErrorCode.InvalidInput, "Invalid Input String");
            }

            try
            {
                byte[] decodedText = Convert.FromBase64String(inputText);
                byte[] decryptedText = null;
                switch (encodeMethod)
                {
                    case CipherKind.TRY:
		                CipherTransform tripleDESHelper = new TripleDesCipher();
                        decryptedText = tripleDESHelper.Decrypt(decodedText, errorString);
                        break;
		            case CipherKind.AES:
                        CipherTransform aesHelper = new AesCipher(env);
                        decryptedText = aesHelper.Decrypt(decodedText, errorString);
                        break;
                    default:
                        throw new ArgumentException("Invalid Encode Method");
                }

                // Decrypted bytes are reinterpreted as chars, two bytes each.
                return new ContextValue(encodeMethod, ByteStringConverter.BytesToString(decryptedText));                
            }
            catch (Exception ex)
            {
                // With errorString "token" the message reads "Decryption Failed, token.".
                string errorMessage = "Decryption Failed";
                if (!string.IsNullOrEmpty(errorString))
                {
                    errorMessage += ", " + errorString + ".";
                }
                else
                {
                    errorMessage += ".";
                }
                
                throw new ContextualException(CryptoErrorCode.OperationFailed, errorMessage, ex);
            }
        }

        /// <summary>
        /// Checks if the text is base64 encoded
        /// </summary>
        /// <param name="text">Text to check for base64</param>
        /// <returns>True if the text is base64 encoded</returns>
        private static bool IsBase64Encoded(string text)
        {
            // The length must be a multiple of 4, with '=' padding only at the end and no inner
            // white space. "QQ==" matches; "QQ=" and the empty string do not.
            return System.Text.RegularExpressions.Regex.IsMatch(text, @"^([A-Za-z0-9+/]{4})*([A-Za-z0-9+/]{4}|[A-Za-z0-9+/]{3}=|[A-Za-z0-9+/]{2}==)$");
        }

        /// <summary>
        /// Checks if the text is not null
        /// </summary>
        /// <param name="text">Text to check</param>
        /// <returns>True if the text is not null</returns>
        internal static bool HasValue(string text)
        {
            // True for the empty string as well; only null gives false.
            return text != null;
        }
    }
}

namespace Ixvetia.Shared.CipherCore
{
    using Environment = Ixvetia.Shared.CLib.Environment;

    /// <summary>
    /// Reinterprets bytes as UTF-16 chars and back without any text encoding, two bytes per char.
    /// </summary>
    internal class ByteStringConverter
    {
        /// <summary>
        /// Length must be even: 6 bytes give 3 chars. An odd length makes BlockCopy throw, because
        /// the char array holds only Length / 2 * 2 bytes.
        /// </summary>
        internal static string BytesToString(byte[] value)
        {
	        char[] chars = new char[value.Length / 2];
            System.Buffer.BlockCopy(value, 0, chars, 0, value.Length);
	        return new string(chars);
        }

        /// <summary>
        /// "abc" gives 6 bytes. A null value throws.
        /// </summary>
        internal static byte[] StringToBytes(string value)
        {
	        byte[] chars = new byte[value.Length * 2];
            System.Buffer.BlockCopy(value.ToCharArray(), 0, chars, 0, chars.Length);
	        return chars;
        }
    }

    /// <summary>
    /// Abstract Providing for AES/Tripple DES Encryption
    /// </summary>
    internal abstract class CipherTransform
    {
	    internal abstract byte[] Decrypt(byte[] encryptedString, string errorString="");
	    internal abstract byte[] Encrypt(byte[] str);
    }

    /// <summary>
    /// Encryption Helper
    /// </summary>
    internal abstract class CipherServiceBase
    {
	    internal abstract ContextValue Encrypt(string inputText, Environment env);
        internal abstract ContextValue Encrypt(string inputText, CipherKind encodeMethod, Environment env);
        internal abstract ContextValue Decrypt(string inputText, Environment env);
        internal abstract ContextValue Decrypt(string inputText, CipherKind encodeMethod, Environment env, string errorString = "");
    }
}
