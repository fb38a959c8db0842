/*
 * Test double for the file dialog service that shows no dialog: every open, save and folder method
 * ignores its arguments and returns whatever NextResult holds, so a test sets NextResult before
 * the call.
 */
namespace Ixvetia.Standalone.Shared.FileDialogs
{
	public class TestMockFileDialogs : IFileDialogsService
	{
		private string _nextResult;
		public string NextResult { get => _nextResult; set => _nextResult = value; }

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

		public string SaveDialog(FileDialogTargetType targetType, string initialDirectory = null, string title = null,
			string fileName = null)
		{
			return NextResult;
		}

		public string OpenDialog(FileDialogTargetType targetType, string initialDirectory = null, string title = null)
		{
			return NextResult;
		}
	}
}
