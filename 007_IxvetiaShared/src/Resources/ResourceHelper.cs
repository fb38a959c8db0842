/*
 * Reads text resources embedded in an assembly, either writing them to a file or hashing them with
 * SHA-256 through CryptoFacade. The overloads without an assembly pass the executing assembly,
 * which is the one holding ResourceHelper. Both read the whole resource as a string before using
 * it.
 */
using System.IO;
using System.Reflection;
using System.Runtime.Caching;
using Ixvetia.Shared.Crypto;

namespace Ixvetia.Shared.Resources
{
    public static class ResourceHelper
    {
        public static void CopyResourceFromAssembly(string resourceName, string targetFile)
        {
            CopyResourceFromAssembly(Assembly.GetExecutingAssembly(), resourceName, targetFile);
        }

        public static string GetResourceHashSumFromAssembly(string resourceName)
        {
            return GetResourceHashSumFromAssembly(Assembly.GetExecutingAssembly(), resourceName);
        }

        public static void CopyResourceFromAssembly(Assembly assembly, string resourceName, string targetFile)
        {
            // GetManifestResourceStream returns null for an unknown name, and the StreamReader
            // constructor then throws ArgumentNullException.
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                using (StreamReader reader = new StreamReader(stream))
                {
                    string result = reader.ReadToEnd();
                    using (StreamWriter sw = new StreamWriter(targetFile))
                    {
                        // StreamWriter replaces any existing target file, and WriteLine adds a
                        // line terminator after the resource text.
                        sw.WriteLine(result);
                        sw.Close();
                    }
                }
            }
        }

        public static string GetResourceHashSumFromAssembly(Assembly assembly, string resourceName)
        {
            using (Stream stream = assembly.GetManifestResourceStream(resourceName))
            {
                using (var reader = new StreamReader(stream))
                {
                    string result = reader.ReadToEnd();
                    var cryptoFacade = new CryptoFacade();
                    // The hash is taken over the decoded text rather than the raw resource bytes.
                    return cryptoFacade.GetHashSum(result, HashAlgorithmType.SHA256, null);
                }
            }
        }
    }
}
