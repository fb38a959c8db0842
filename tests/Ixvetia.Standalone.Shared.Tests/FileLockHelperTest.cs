/*
 * Checks FileLockHelper.TryLockFile against a temporary project file. A free file is locked and
 * made read-only without a dialog, and a read-only one is taken only when the mocked dialog
 * answers true. An answer remembered for a decision id stops the dialog from showing again. The
 * mocked project keeps IsFileLocked as a plain property, so the test can read what the helper set.
 */
using System;
using System.IO;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Helper;
using Ixvetia.XmlModel;
using Moq;
using NUnit.Framework;

namespace Ixvetia.Standalone.Shared.Tests
{
    /// <summary>
    /// Job: opening a project locks its file (read-only); a file that is read-only already (opened elsewhere) is
    /// taken only when the user agrees.
    /// </summary>
    [TestFixture]
    public class FileLockHelperTest
    {
        private string path;

        [SetUp]
        public void CreateProjectFile()
        {
            path = Path.Combine(Path.GetTempPath(), "filelocktest_" + Guid.NewGuid().ToString("N") + ".xml");
            File.WriteAllText(path, "<project />");
        }

        [TearDown]
        public void DeleteProjectFile()
        {
            // The lock leaves the file read-only and File.Delete refuses read-only files, so the
            // attribute is cleared first.
            File.SetAttributes(path, FileAttributes.Normal);
            File.Delete(path);
        }

        private Mock<IProjectConfiguration> Project()
        {
            var project = new Mock<IProjectConfiguration>();
            project.SetupProperty(p => p.IsFileLocked);
            project.SetupGet(p => p.AbsolutePath).Returns(path);
            return project;
        }

        private static Mock<IMessageDialogService> UserAnswers(bool? answer)
        {
            var dialogs = new Mock<IMessageDialogService>();
            // Every dialog, whatever its type and text, returns the given answer.
            dialogs.Setup(d => d.ShowDialogByMessage(It.IsAny<MessageDialogType>(), It.IsAny<string>())).Returns(answer);
            return dialogs;
        }

        private bool IsReadOnly => (File.GetAttributes(path) & FileAttributes.ReadOnly) != 0;

        [Test]
        public void AFreeFileIsLockedWithoutAskingALockedOneOnlyWhenTheUserAgrees()
        {
            var free = Project();
            var silent = UserAnswers(true);
            Assert.IsTrue(FileLockHelper.TryLockFile(silent.Object, free.Object));
            Assert.IsTrue(free.Object.IsFileLocked);
            Assert.IsTrue(IsReadOnly);
            silent.Verify(d => d.ShowDialogByMessage(It.IsAny<MessageDialogType>(), It.IsAny<string>()), Times.Never);

            // The first call left the file read-only, so this project finds it already locked and
            // must ask.
            var declined = Project();
            Assert.IsFalse(FileLockHelper.TryLockFile(UserAnswers(false).Object, declined.Object));
            Assert.IsFalse(declined.Object.IsFileLocked);

            var agreed = Project();
            Assert.IsTrue(FileLockHelper.TryLockFile(UserAnswers(true).Object, agreed.Object));
            Assert.IsTrue(agreed.Object.IsFileLocked);
        }

        [Test]
        public void DontAskAgainIsRememberedForTheDecisionId()
        {
            File.SetAttributes(path, FileAttributes.ReadOnly);
            var dialogs = UserAnswers(null);
            // Uses a fresh id, so no decision stored under an earlier id applies.
            long decisionId = DateTime.Now.Ticks;

            Assert.IsTrue(FileLockHelper.TryLockFile(dialogs.Object, Project().Object, decisionId));
            // The second call with the same id is also taken, yet the check below allows only one
            // dialog.
            Assert.IsTrue(FileLockHelper.TryLockFile(dialogs.Object, Project().Object, decisionId));

            dialogs.Verify(d => d.ShowDialogByMessage(MessageDialogType.IxvetiaProjectFileAlreadyOpenedWithPossibilityToDontAskAgain, It.IsAny<string>()), Times.Once);
        }
    }
}
