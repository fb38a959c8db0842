/*
 * Holds sixteen text values in one byte array, restores the bytes in place once when the class is
 * first used, and turns byte ranges into strings on demand. Each GetTextN getter names a fixed
 * offset and length and returns the cached string for slot N, calling Decode only on the first
 * request. The slices lie back to back, each starting where the previous one ends, so the static
 * constructor must finish its pass before any getter reads the array.
 */
namespace Resources
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    internal class StringTable
    {
        /// <summary>
        /// Runs once, before the first member access, so every getter reads bytes that are already
        /// restored.
        /// </summary>
        static StringTable()
        {
            encodedBytes = new byte[]{ 233, 196, 198, 199, 203, 204, 216, 196, 205, 205, 211, 129, 194, 206, 215, 198, 213, 205, 221, 203, 219, 219, 134, 183, 184, 158, 144, 187, 155, 151, 250, 218, 228, 238, 223, 202, 200, 175, 207, 226, 236, 237, 229, 226, 242, 232, 246, 165, 204, 254, 234, 234, 247, 240, 242, 189, 233, 163, 237, 177, 242, 248, 241, 230, 202, 133, 135, 157, 206, 130, 141, 153, 129, 139, 192, 160, 147, 147, 140, 138, 136, 219, 187, 150, 144, 145, 153, 158, 134, 156, 130, 209, 160, 146, 134, 134, 163, 164, 166, 233, 181, 254, 177, 227, 146, 170, 174, 166, 175, 169, 163, 229, 161, 235, 165, 249, 246, 164, 237, 160, 251, 243, 163, 164, 181, 180, 177, 166, 89, 77, 93, 69, 66, 1, 124, 68, 76, 68, 73, 79, 65, 7, 80, 77, 95, 27, 91, 86, 80, 81, 89, 94, 70, 92, 66, 17, 80, 86, 93, 89, 111, 111, 50, 41, 117, 63, 113, 35, 34, 77, 111, 117, 38, 100, 107, 107, 116, 126, 123, 109, 123, 123, 35, 77, 123, 125, 119, 120, 120, 112, 52, 110, 90, 22, 72, 65, 21, 94, 17, 68, 66, 5, 1, 8, 10, 2, 0, 75, 85, 63, 13, 9, 18, 26, 4, 46, 23, 1, 6, 24, 21, 18, 49, 3, 47, 37, 60, 58, 110, 41, 35, 63, 98, 56, 112, 60, 102, 111, 63, 116, 39, 114, 120, 42, 43, 61, 47, 62, 32, 58, 50, 52, 50, 121, 47, 101, 215, 132, 229, 200, 222, 252, 201, 223, 212, 202, 195, 196, 221, 151, 217, 138, 233, 222, 202, 207, 215, 220, 217, 240, 211, 221, 209, 214, 211, 197, 231, 208, 248, 253, 225, 234, 235, 244, 188, 240, 184, 163, 200, 213, 210, 215, 164, 230, 245, 245, 246, 252, 253, 235, 243, 239, 178, 253, 255, 229, 182, 244, 251, 251, 132, 142, 139, 157, 139, 139, 194, 139, 135, 130, 148, 148, 148, 130, 151, 128, 136, 141, 157, 139, 185, 154, 136, 170, 151, 145, 191, 151, 144, 158, 151, 144, 154, 185, 161, 167, 186, 155, 169, 160, 178, 175, 161, 181, 163, 180, 236, 236, 224, 251, 157, 171, 172, 176, 174, 231, 242, 168, 224, 172, 145, 178, 160, 130, 79, 73, 103, 79, 72, 70, 79, 72, 114, 81, 79, 75, 67, 68, 80, 13, 19, 1, 24, 124, 76, 77, 83, 79, 8, 19, 75, 1, 75, 76, 4, 72, 42, 38, 54, 41, 65, 122, 120, 105, 99, 119, 101, 101, 60, 39, 127, 52, 103, 59, 48, 98, 44, 98, 53
            };
            // One slot per getter, indices 0 to 15; a null slot means that text has not been
            // decoded yet.
            cache = new string[16];
            for (int i = 0; i < encodedBytes.Length; i++)
            {
                // Each byte is XORed with its own index and then with 170, so equal stored bytes
                // at different positions give different results; this pass runs exactly once, and
                // the array keeps the restored values afterwards.
                encodedBytes[i] = (byte)((int)encodedBytes[i] ^ i ^ 170);
            }
        }

        /// <summary>
        /// Reads length bytes starting at offset as UTF-8, stores the string in cache slot index
        /// and returns it; a range running past the end of the array throws instead of caching
        /// anything.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            string text = System.Text.Encoding.UTF8.GetString(encodedBytes, offset, length);
            cache[index] = text;
            return text;
        }

        public static string GetText0()
        {
            return cache[0] ?? Decode(0, 0, 27);
        }

        public static string GetText1()
        {
            // Starts at 27 because GetText0 covers bytes 0 through 26, so this slice covers bytes
            // 27 through 29.
            return cache[1] ?? Decode(1, 27, 3);
        }

        public static string GetText2()
        {
            return cache[2] ?? Decode(2, 30, 4);
        }

        public static string GetText3()
        {
            return cache[3] ?? Decode(3, 34, 70);
        }

        public static string GetText4()
        {
            return cache[4] ?? Decode(4, 104, 30);
        }

        public static string GetText5()
        {
            return cache[5] ?? Decode(5, 134, 49);
        }

        public static string GetText6()
        {
            return cache[6] ?? Decode(6, 183, 25);
        }

        public static string GetText7()
        {
            return cache[7] ?? Decode(7, 208, 14);
        }

        public static string GetText8()
        {
            return cache[8] ?? Decode(8, 222, 32);
        }

        public static string GetText9()
        {
            return cache[9] ?? Decode(9, 254, 14);
        }

        public static string GetText10()
        {
            return cache[10] ?? Decode(10, 268, 25);
        }

        public static string GetText11()
        {
            return cache[11] ?? Decode(11, 293, 34);
        }

        public static string GetText12()
        {
            return cache[12] ?? Decode(12, 327, 13);
        }

        public static string GetText13()
        {
            return cache[13] ?? Decode(13, 340, 40);
        }

        public static string GetText14()
        {
            return cache[14] ?? Decode(14, 380, 33);
        }

        public static string GetText15()
        {
            // Last slice spans bytes 413 through 438, so the array must hold at least 439 bytes.
            return cache[15] ?? Decode(15, 413, 26);
        }

        /// <summary>
        /// Restored in place by the static constructor; changing it affects every text that has not
        /// been cached yet.
        /// </summary>
        internal static byte[] encodedBytes;
        internal static string[] cache;
    }
}
