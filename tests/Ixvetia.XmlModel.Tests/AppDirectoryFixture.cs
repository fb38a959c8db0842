using System.IO;
using Ixvetia.Shared;
using NUnit.Framework;

namespace Ixvetia.XmlModel.Tests
{
    /// <summary>
    /// Points the application directory (its schema cache) at a fresh temporary folder for each test, which holds the
    /// test's files; the folder goes after the test, with the project files opening left read-only.
    /// </summary>
    public abstract class AppDirectoryFixture
    {
        protected string directory;

        [SetUp]
        public void AppDirectory()
        {
            directory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(directory);
            Configuration.WOAuthorAppDirectory = directory;
        }

        [TearDown]
        public void DeleteAppDirectory()
        {
            foreach (var file in Directory.GetFiles(directory))
            {
                File.SetAttributes(file, FileAttributes.Normal);
            }
            Directory.Delete(directory, true);
        }
    }
}
