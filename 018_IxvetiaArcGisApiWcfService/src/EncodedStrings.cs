/*
 * Keeps fifteen strings in one byte array that is unmasked once when the type initializes and then
 * cut into UTF-8 strings on demand. Each numbered accessor passes a fixed index, offset and length
 * to Decode, which reads that slice of Data and stores the result in Cache so later calls return
 * the stored string. The slices sit end to end, each offset being the previous offset plus its
 * length: String0 covers bytes 0 to 38 and String1 starts at 39. The static constructor finishes
 * unmasking Data before any accessor can run.
 */
namespace Ixvetia.ArcGisApi.WcfService
{
    [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
    internal class EncodedStrings
    {
        /// <summary>
        /// Holds masked bytes until the static constructor rewrites them in place; after that
        /// Decode reads the unmasked bytes by offset and length.
        /// </summary>
        internal static byte[] Data;

        /// <summary>
        /// One slot per accessor index; a null slot means that string has not been decoded yet.
        /// </summary>
        internal static string[] Cache;

        /// <summary>
        /// Has no locking, so concurrent first calls may each decode the same slice and write it to
        /// the same slot; both strings hold the same text.
        /// </summary>
        private static string Decode(int index, int offset, int length)
        {
            string value = System.Text.Encoding.UTF8.GetString(Data, offset, length);
            Cache[index] = value;
            return value;
        }

        public static string String0()
        {
            // The null-coalescing check means Decode runs only while the slot is still null.
            return Cache[0] ?? Decode(0, 0, 39);
        }

        public static string String1()
        {
            return Cache[1] ?? Decode(1, 39, 20);
        }

        public static string String2()
        {
            return Cache[2] ?? Decode(2, 59, 10);
        }

        public static string String3()
        {
            return Cache[3] ?? Decode(3, 69, 56);
        }

        public static string String4()
        {
            return Cache[4] ?? Decode(4, 125, 1);
        }

        public static string String5()
        {
            return Cache[5] ?? Decode(5, 126, 11);
        }

        public static string String6()
        {
            return Cache[6] ?? Decode(6, 137, 20);
        }

        public static string String7()
        {
            return Cache[7] ?? Decode(7, 157, 40);
        }

        public static string String8()
        {
            return Cache[8] ?? Decode(8, 197, 1);
        }

        public static string String9()
        {
            return Cache[9] ?? Decode(9, 198, 4);
        }

        public static string String10()
        {
            return Cache[10] ?? Decode(10, 202, 5);
        }

        public static string String11()
        {
            return Cache[11] ?? Decode(11, 207, 3);
        }

        public static string String12()
        {
            return Cache[12] ?? Decode(12, 210, 10);
        }

        public static string String13()
        {
            return Cache[13] ?? Decode(13, 220, 31);
        }

        public static string String14()
        {
            return Cache[14] ?? Decode(14, 251, 29);
        }

        static EncodedStrings()
        {
            // Fifteen slots cover indexes 0 to 14, the range the accessors use.
            Cache = new string[15];
            Data = new byte[] { 196, 206, 220, 135, 222, 198, 220, 200, 152, 140, 143, 205, 201, 196, 197, 201, 210, 212, 203, 205, 145, 232, 217, 223, 253, 213, 214, 216, 213, 210, 245, 192, 254, 227, 231, 251, 245, 191, 241, 229, 246, 247, 240, 187, 169, 168, 232, 234, 249, 250, 244, 241, 241, 236, 232, 167, 233, 163, 237, 220, 247, 231, 199, 240, 152, 157, 129, 138, 139, 184, 175, 171, 194, 176, 133, 147, 144, 142, 135, 128, 192, 219, 131, 201, 131, 223, 143, 137, 147, 129, 132, 148, 146, 217, 212, 189, 190, 191, 184, 132, 161, 171, 169, 247, 185, 242, 189, 239, 230, 137, 161, 177, 244, 139, 177, 169, 187, 146, 179, 185, 183, 233, 171, 227, 171, 248, 135, 176, 88, 93, 65, 74, 75, 122, 94, 65, 125, 112, 84, 64, 84, 83, 77, 75, 93, 27, 75, 92, 76, 73, 85, 94, 87, 19, 75, 1, 75, 116, 91, 64, 102, 111, 40, 103, 97, 123, 44, 126, 118, 98, 114, 117, 38, 116, 97, 119, 108, 114, 123, 124, 62, 126, 104, 61, 103, 97, 124, 98, 44, 55, 111, 37, 23, 97, 19, 88, 19, 67, 41, 53, 43, 55, 33, 45, 47, 49, 33, 84, 84, 75, 27, 22, 16, 17, 25, 30, 6, 28, 2, 46, 51, 1, 17, 27, 62, 8, 41, 37, 34, 45, 45, 46, 41, 16, 37, 51, 48, 46, 39, 32, 96, 123, 59, 54, 48, 49, 57, 62, 38, 54, 52, 20, 32, 50, 58, 33, 233, 202, 196, 197, 204, 206, 207, 198, 241, 198, 210, 215, 207, 196, 193, 159, 154, 201, 221, 212, 209, 201, 217, 217 };
            for (int index = 0; index < Data.Length; index++)
            {
                // The mask mixes in each byte's position as well as 170, so equal stored bytes at
                // different positions yield different values; XOR with the same mask is its own
                // inverse.
                Data[index] = (byte)(Data[index] ^ index ^ 170);
            }
        }
    }
}
