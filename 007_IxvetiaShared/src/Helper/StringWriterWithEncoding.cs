using System.IO;
using System.Text;

namespace Ixvetia.Shared.Helper
{
	/// <summary>
	/// A StringWriter that reports the given encoding, so an XmlWriter on it declares that
	/// encoding instead of UTF-16.
	/// </summary>
	public class StringWriterWithEncoding : StringWriter
	{
		private readonly Encoding _encoding;

		public StringWriterWithEncoding(Encoding encoding)
		{
			_encoding = encoding;
		}

		public override Encoding Encoding => _encoding;
	}
}
