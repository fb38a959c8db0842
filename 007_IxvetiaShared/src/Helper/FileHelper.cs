using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixvetia.Shared.Helper
{
    public static class FileHelper
    {
        /// <summary>
        /// True when the file (local or UNC path) exists and can be opened for reading.
        /// </summary>
        public static bool CheckFileAccessReadAlsoUncPaths(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return false;
            }
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// True when the file exists and carries the read-only attribute.
        /// </summary>
        public static bool CheckFileAccessIsReadonlyAlsoUncPaths(this string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return false;
            }
            return (File.GetAttributes(path) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
        }

        /// <summary>
        /// True when the file can be opened for writing, or, when missing, created (and removed
        /// again): the callers check a file before they write or save it.
        /// </summary>
        public static bool CheckFileAccessWrite(this string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            try
            {
                using (File.Exists(path)
                    ? new FileStream(path, FileMode.Open, FileAccess.Write, FileShare.ReadWrite)
                    : new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.None, 1, FileOptions.DeleteOnClose))
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Removes the read-only attribute; a missing file or a failure is ignored.
        /// </summary>
        public static void TrySetFileNotReadOnly(this string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    File.SetAttributes(path, File.GetAttributes(path) & ~FileAttributes.ReadOnly);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Sets the read-only attribute; a missing file or a failure is ignored.
        /// </summary>
        public static void TrySetFileReadOnly(string path)
        {
            try
            {
                if (!string.IsNullOrEmpty(path) && File.Exists(path))
                {
                    File.SetAttributes(path, File.GetAttributes(path) | FileAttributes.ReadOnly);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Directory.Exists that gives up after timeoutMs (false), so an unreachable network path
        /// does not block the caller.
        /// </summary>
        public static bool DirectoryExistsWithTimeout(IFileSystem fileSystem, string path, int timeoutMs)
        {
            Task<bool> task = Task.Run(() => fileSystem.Directory.Exists(path));
            return task.Wait(timeoutMs) && task.Result;
        }

        /// <summary>
        /// Copies the file into the stream while other processes keep it open for writing (for
        /// example a log file).
        /// </summary>
        public static void CopySharedReadWrite(string path, Stream target)
        {
            using (FileStream source = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
            {
                source.CopyTo(target);
            }
        }

        /// <summary>
        /// Reads the whole file while other processes may write it; a file locked for reading is
        /// retried for up to a few seconds.
        /// </summary>
        public static string ReadAllTextWaitUntilNoWrite(string path)
        {
            for (int attempt = 0; ; attempt++)
            {
                try
                {
                    using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    using (StreamReader reader = new StreamReader(stream))
                    {
                        return reader.ReadToEnd();
                    }
                }
                catch (IOException) when (attempt < 10)
                {
                    Thread.Sleep(300);
                }
            }
        }

        /// <summary>
        /// Leaves out files that no longer exist (deleted, or pending deletion).
        /// </summary>
        public static IEnumerable<string> FilterDeletePendingFile(IEnumerable<string> files)
        {
            return files.Where(File.Exists).ToList();
        }
    }
}
