/*
 * Turns strings into Base64 ciphertext and back with two fixed-key ciphers, and into uppercase hex
 * digests with MD5 or salted SHA-1. The TripleDES pair parses its key and IV from hex constants.
 * The AES pair derives a 128-bit key from a SHA-1 of a byte secret and uses a fixed IV. Text
 * encrypted by one pair can only be read by the matching decrypt method. For hashing,
 * GetByteFromString maps characters to bytes and ConvertToHex formats the digest. EncryptSHA1 can
 * create a random salt and hand it back through its ref parameter.
 */
using log4net;
using System;
using System.Text;
using System.Security.Cryptography;

namespace bralemex.UserMgmt
{
    public class GeoEncryption
    {
        /// <summary>
        /// StringToByteArray parses these on every TripleDES call, so they need an even number of
        /// digits from 0-9 and A-F. They must yield a key length TripleDES accepts (16 or 24 bytes)
        /// and an 8-byte IV.
        /// </summary>
        private const String TDES_UADMIN_SECRET  = "TDES_KEY_PLACEHOLDER_HEX";
        private const String TDES_UADMIN_IV      = "TDES_IV_PLACEHOLDER_HEX";
        private static readonly ILog logger      = LogManager.GetLogger(typeof(GeoEncryption));
        /// <summary>
        /// ISO10126 fills the padding with random bytes and stores the pad length in the last byte.
        /// Encrypting the same text twice therefore gives different final blocks, so ciphertexts
        /// can only be decrypted, not compared.
        /// </summary>
        private const PaddingMode mTDES_PaddingMode = PaddingMode.ISO10126; 
        private const PaddingMode mAES_PaddingMode = PaddingMode.ISO10126;
        // placeholder: set the real 16-byte IV
        private static byte[] AES_UADMIN_IV = new byte[16];
        // placeholder: set the real 24-byte secret
        private static byte[] AES_UADMIN_SECRET = new byte[24];

        [Obsolete("Encrypt is deprecated, please use EncryptAES instead.")]
        internal static String Encrypt(String toEncrypt)
        {
            if (logger.IsDebugEnabled) { logger.Debug("Encrypt Input received"); }
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Mode = CipherMode.CBC;
            // Decrypt sets the same key, IV, mode and padding; changing any of them here without
            // changing it there makes existing ciphertext unreadable.
            tdes.Key = StringToByteArray(TDES_UADMIN_SECRET);
            tdes.Padding = mTDES_PaddingMode;
            tdes.IV = StringToByteArray(TDES_UADMIN_IV);

            ICryptoTransform cTransform = tdes.CreateEncryptor();
            // Padding always brings the output to a multiple of 8 bytes. A 5-byte input becomes 8
            // bytes and 12 Base64 characters, and an 8-byte input gains a whole block and becomes
            // 16 bytes.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();

            if (logger.IsDebugEnabled) { logger.DebugFormat("Encrypt Ouput: {0} -> {1} ({2})", Convert.ToBase64String(resultArray, 0, resultArray.Length), ByteArrayToString(resultArray), mTDES_PaddingMode.ToString()); }
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        [Obsolete("Decrypt is deprecated, please use DecryptAES instead.")]
        internal static String Decrypt(String cipherString)
        {
            if (logger.IsDebugEnabled) { logger.DebugFormat("Decrypt Input: {0}", cipherString); }
            byte[] keyArray;
            // Input that is not valid Base64 throws a FormatException here, before any decryption.
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);

            keyArray = StringToByteArray(TDES_UADMIN_SECRET);

            TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
            tdes.Key = keyArray;
            tdes.IV = StringToByteArray(TDES_UADMIN_IV);
            tdes.Mode = CipherMode.CBC;
            tdes.Padding = mTDES_PaddingMode;

            ICryptoTransform cTransform = tdes.CreateDecryptor();
            // A length that is not a multiple of 8 bytes makes this throw a
            // CryptographicException; on success the padding is already removed.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            tdes.Clear();

            if (logger.IsDebugEnabled) { logger.DebugFormat("Decrypt Ouput: ({0})", mTDES_PaddingMode.ToString()); }
            return UTF8Encoding.UTF8.GetString(resultArray);
        }

        internal static String EncryptAES(String toEncrypt)
        {
            if (logger.IsDebugEnabled) { logger.Debug("Encrypt Input received"); }
            byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            aes.Mode = CipherMode.CBC;
            byte[] aesKey = new byte[16];
            SHA1Managed sha1 = new SHA1Managed();
            // SHA-1 returns 20 bytes, and only the first 16 are kept, which gives an AES-128 key.
            // DecryptAES repeats this derivation, so both must change together.
            Array.Copy(sha1.ComputeHash(AES_UADMIN_SECRET), aesKey, 16);
            aes.Key = aesKey;
            aes.Padding = mAES_PaddingMode;
            aes.IV = AES_UADMIN_IV;

            var cTransform = aes.CreateEncryptor();
            // AES blocks are 16 bytes, so a 5-byte input becomes 16 bytes and 24 Base64
            // characters.
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            aes.Clear();

            if (logger.IsDebugEnabled) { logger.DebugFormat("EncryptA Ouput: {0} -> {1} ({2})", Convert.ToBase64String(resultArray, 0, resultArray.Length), ByteArrayToString(resultArray), mAES_PaddingMode.ToString()); }
            return Convert.ToBase64String(resultArray, 0, resultArray.Length);
        }

        internal static String DecryptAES(String cipherString)
        {
            if (logger.IsDebugEnabled) { logger.DebugFormat("Decrypt (A) Input: {0}", cipherString); }
            byte[] toEncryptArray = Convert.FromBase64String(cipherString);

            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            byte[] aesKey = new byte[16];
            SHA1Managed sha1 = new SHA1Managed();
            Array.Copy(sha1.ComputeHash(AES_UADMIN_SECRET), aesKey, 16);
            aes.Key = aesKey;
            aes.IV = AES_UADMIN_IV;
            aes.Mode = CipherMode.CBC;
            aes.Padding = mAES_PaddingMode;

            // The key and IV passed here are the same values already set on the provider a few
            // lines up.
            var cTransform = aes.CreateDecryptor(aes.Key, aes.IV);
            byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
            aes.Clear();

            if (logger.IsDebugEnabled) { logger.DebugFormat("DecryptA Ouput: ({0})", mAES_PaddingMode.ToString()); }
            return UTF8Encoding.UTF8.GetString(resultArray);
        }

        private static byte[] StringToByteArray(String hex)
        {
            // Each byte needs two hex digits, so an odd count cannot be split into bytes.
            if (hex.Length % 2 == 1)
                throw new Exception("The binary key cannot have an odd number of digits");

            byte[] arr = new byte[hex.Length >> 1];

            for (int i = 0; i < hex.Length >> 1; ++i)
            {
                // Index i<<1 holds the high digit and the next index holds the low one. For "1F"
                // this gives (1<<4)+15 = 31.
                arr[i] = (byte)((GetHexVal(hex[i << 1]) << 4) + (GetHexVal(hex[(i << 1) + 1])));
            }
            return arr;
        }

        private static string ByteArrayToString(byte[] bytes)
        {
            // BitConverter produces uppercase pairs joined by dashes, such as "0A-FF", so removing
            // the dashes leaves "0AFF".
            return BitConverter.ToString(bytes).Replace("-", "");
        }

        private static int GetHexVal(char hex)
        {
            int val = (int)hex;
            // Digits (codes 48-57) lose 48 and other characters lose 55. For example, '7' (55)
            // becomes 7 and 'B' (66) becomes 11.
            return val - (val < 58 ? 48 : 55);
        }

         /// <summary>
        /// Method to Bind the value given, to a byte Array
        /// </summary>
        /// <param name="pValue">Value to be converted</param>
        private static byte[] GetByteFromString(String pValue)
        {
            char[] charValues = pValue.ToCharArray();
            byte[] bytevals = new byte[charValues.Length];

            try
            {
                for (int i = 0; i < charValues.Length; i++)
                {
                    // Characters up to 255 map to one byte each; Convert.ToByte throws
                    // OverflowException for anything higher, and the catch below handles it.
                    bytevals[i] = Convert.ToByte(charValues[i]);
                }
            }
            catch (Exception)
            {
                if (logger.IsDebugEnabled) { logger.Debug("use Password Encryption for UTF"); }
                // The whole string is re-encoded as UTF-32, four bytes per character, so one
                // character above 255 changes the byte layout of every character that gets hashed.
                bytevals = System.Text.Encoding.UTF32.GetBytes(pValue);
            }

            return bytevals;
        }
        /// <summary>
        /// 
        ///  This method uses the MD5 Algo for Encryption
        /// 
        /// </summary>
        /// <param name="pValue">String to be Encrypted</param>
        /// <returns>Encrypted String</returns>
        internal static String EncryptMD5(String pValue)
        {
            String output = "";
            MD5 md5 = null;

            // A null or empty value returns an empty string instead of a digest.
            if (pValue == null || pValue.Length <= 0)
                return "";

            byte[] toEncryptArray = GetByteFromString(pValue);

            md5 = MD5.Create();

            if (md5 != null)
                output = ConvertToHex(md5.ComputeHash(toEncryptArray));
            return output;
        }

        /// <summary>
        /// 
        /// Method to Convert the Given Binary Value to HexaDecimal
        /// 
        /// </summary>
        /// <param name="p_arrHash">Binary Encrypted Password Byte Array</param>
        /// <returns>HexaDecimal Value</returns>
        private static String ConvertToHex(Byte[] p_arrHash)
        {
            String strHexaDecimal = "";

            if (p_arrHash == null || p_arrHash.Length == 0)
                return "";

            for (int i = 0; i < p_arrHash.Length; i++)
            {
                // Values below 0x10 get a leading zero so every byte adds exactly two digits. For
                // example, 0x0A gives "0a", which becomes "0A" after ToUpper.
                if ((p_arrHash[i] & 0xFF) < 0x10)
                {
                    strHexaDecimal += "0";
                }

                strHexaDecimal += Convert.ToString(p_arrHash[i] & 0xff, 16);
            }

            strHexaDecimal = strHexaDecimal.ToUpper();
            return strHexaDecimal;
        }

        internal static String EncryptSHA1(String pValue, String pSALT)
        {
            string pGenSalt = "";
            // The generated salt is discarded, so when pSALT is empty the hash uses a random salt
            // that the caller never sees.
            return EncryptSHA1(pValue, pSALT, ref pGenSalt);
        }

        /// <summary>
        /// Uses the SHA1 algorithm to encrypt a String
        /// </summary>
        /// <param name="pValue">Value to be Encrypted</param>
        /// <returns>Encrypted value</returns>
        internal static String EncryptSHA1(String pValue, String pSALT, ref string pGeneratedSALT)
        {
            SHA1Managed hm = new SHA1Managed();

            // Only a null or empty salt creates a new one and reports it through the ref
            // parameter; the caller must store it to reproduce the hash. A supplied salt leaves
            // pGeneratedSALT unchanged.
            if (String.IsNullOrEmpty(pSALT))
            {
                pSALT = CreateSalt(32);
                pGeneratedSALT = pSALT;
            }

            // The salt is placed before the value, and the joined text goes through the same byte
            // mapping as MD5. The 20-byte SHA-1 result becomes 40 hex characters.
            byte[] encryptedArray = hm.ComputeHash(GetByteFromString(pSALT + pValue));

            return ConvertToHex(encryptedArray);
        }


        private static string CreateSalt(int size)
        {
            RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
            byte[] buff = new byte[size];

            rng.GetBytes(buff);

            // 32 random bytes encode to 44 Base64 characters, and that text, not the raw bytes,
            // becomes the salt.
            return Convert.ToBase64String(buff);
        }
    }
}
