using System.IO;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Helper;
using Moq;
using NUnit.Framework;

namespace Ixvetia.Standalone.Shared.Tests
{
    /// <summary>
    /// Opening a project whose file is read-only (locked by someone else) asks whether to go on.
    /// </summary>
    [TestFixture]
    public class FileLockHelperTest
    {
        private string _path;

        [SetUp]
        public void CreateFile()
        {
            _path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".xml");
            File.WriteAllText(_path, "<config/>");
        }

        [TearDown]
        public void DeleteFile()
        {
            File.SetAttributes(_path, FileAttributes.Normal);
            File.Delete(_path);
        }

        [Test]
        public void WritableFileIsOpenedWithoutAsking()
        {
            var dialogs = new Mock<IMessageDialogService>(MockBehavior.Strict);

            Assert.IsFalse(FileLockHelper.IsProjectLockedAndForceDeniedByUser(dialogs.Object, _path));
        }

        [Test]
        public void ReadOnlyFileStopsWhenTheUserDeclines()
        {
            File.SetAttributes(_path, FileAttributes.ReadOnly);
            var dialogs = new Mock<IMessageDialogService>();
            dialogs.Setup(d => d.ShowDialogByMessage(MessageDialogType.IxvetiaProjectFileAlreadyOpened, It.Is<string>(m => m.Contains(Path.GetFileName(_path)))))
                .Returns(false);

            Assert.IsTrue(FileLockHelper.IsProjectLockedAndForceDeniedByUser(dialogs.Object, _path));
            dialogs.VerifyAll();
        }

        [Test]
        public void RememberedDecisionIsNotAskedAgain()
        {
            File.SetAttributes(_path, FileAttributes.ReadOnly);
            var dialogs = new Mock<IMessageDialogService>();
            dialogs.Setup(d => d.ShowDialogByMessage(MessageDialogType.IxvetiaProjectFileAlreadyOpenedWithPossibilityToDontAskAgain, It.IsAny<string>()))
                .Returns((bool?)null);

            Assert.IsFalse(FileLockHelper.IsProjectLockedAndForceDeniedByUser(dialogs.Object, _path, 4711));
            Assert.IsFalse(FileLockHelper.IsProjectLockedAndForceDeniedByUser(dialogs.Object, _path, 4711));
            dialogs.Verify(d => d.ShowDialogByMessage(It.IsAny<MessageDialogType>(), It.IsAny<string>()), Times.Once);
        }
    }
}
