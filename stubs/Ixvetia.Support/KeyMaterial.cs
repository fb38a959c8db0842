// Stand-in: the product's Ixvetia.Support key material is not part of the source. This stand-in
// gives each user its own random keys, made on first use and kept in a file under the user's
// application data folder, so text encrypted on this machine can be decrypted again here. It
// holds no product key and cannot decrypt passwords encrypted by the product itself.
using System;
using System.IO;
using System.Security.Cryptography;

namespace Ixvetia.Support
{
    public static class KeyMaterial
    {
        private const int KeyLength = 32;
        private const int TripleDesKeyLength = 24;

        private static readonly object Sync = new object();
        private static byte[] _keys;

        /// <summary>
        /// The file holding the keys; set it before the first use to keep them elsewhere.
        /// </summary>
        public static string KeyFile { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Ixvetia", "keymaterial.bin");

        public static byte[] GetLocalKey() => Slice(0, KeyLength);

        public static byte[] GetUserKey() => Slice(KeyLength, KeyLength);

        public static byte[] GetUmdbKey() => Slice(2 * KeyLength, KeyLength);

        public static byte[] GetTripleDesKey() => Slice(3 * KeyLength, TripleDesKeyLength);

        private static byte[] Slice(int offset, int length)
        {
            byte[] result = new byte[length];
            Array.Copy(Keys(), offset, result, 0, length);
            return result;
        }

        private static byte[] Keys()
        {
            lock (Sync)
            {
                if (_keys != null)
                {
                    return _keys;
                }
                int size = 3 * KeyLength + TripleDesKeyLength;
                if (File.Exists(KeyFile) && new FileInfo(KeyFile).Length == size)
                {
                    _keys = File.ReadAllBytes(KeyFile);
                    return _keys;
                }
                byte[] keys = new byte[size];
                using (var rng = RandomNumberGenerator.Create())
                {
                    do
                    {
                        rng.GetBytes(keys);
                    }
                    while (TripleDES.IsWeakKey(Slice(keys, 3 * KeyLength, TripleDesKeyLength)));
                }
                Directory.CreateDirectory(Path.GetDirectoryName(KeyFile));
                File.WriteAllBytes(KeyFile, keys);
                _keys = keys;
                return _keys;
            }
        }

        private static byte[] Slice(byte[] source, int offset, int length)
        {
            byte[] result = new byte[length];
            Array.Copy(source, offset, result, 0, length);
            return result;
        }
    }
}
