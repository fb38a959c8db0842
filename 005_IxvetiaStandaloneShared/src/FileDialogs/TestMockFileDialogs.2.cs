/*
 * Stands in for the file dialog service in tests: every method ignores its arguments and returns
 * NextResult without showing anything. Set NextResult before the call under test. It is not
 * cleared afterwards, so repeated calls return the same path, and null mimics a cancelled dialog.
 */
namespace Ixvetia.Standalone.Shared.FileDialogs
{
    public class TestMockFileDialogs : IFileDialogsService
    {

        private string nextResult;
        public string NextResult { get => this.nextResult; set => this.nextResult = value; }

        public string OpenDialog(string initialDirectory = null)
        {
            return NextResult;
        }

        public string ChooseDirectoryDialog()
        {
            return NextResult;
        }

        public string ChooseDirectoryDialog(string current)
        {
            return NextResult;
        }

        public string SaveDialog(FileDialogTargetType targetType, string initialDirectory = null, string title = null, string fileName = null)
        {
            return NextResult;
        }

        public string OpenDialog(FileDialogTargetType targetType, string initialDirectory = null, string title = null)
        {
            return NextResult;
        }

    }
}
