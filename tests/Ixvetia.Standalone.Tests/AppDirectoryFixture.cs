using System.IO;
using Ixvetia.Shared;
using NUnit.Framework;

namespace Ixvetia.Standalone.Tests
{
    /// <summary>
    /// Points the program's application directory (profiles, data, logs) at a fresh temporary folder for each test.
    /// </summary>
    public abstract class AppDirectoryFixture
    {
        private string _appDirectory;
        protected string TempDirectory { get; private set; }

        [SetUp]
        public void AppDirectory()
        {
            _appDirectory = Configuration.WOAuthorAppDirectory;
            TempDirectory = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Configuration.WOAuthorAppDirectory = TempDirectory;
        }

        [TearDown]
        public void Restore()
        {
            Configuration.WOAuthorAppDirectory = _appDirectory;
            Directory.Delete(TempDirectory, true);
        }
    }
}
