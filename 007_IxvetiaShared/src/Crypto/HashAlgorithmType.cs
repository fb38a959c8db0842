/*
 * Two-member enum; SHA256 is declared first, so it is the zero default.
 */
namespace Ixvetia.Shared.Crypto
{
	public enum HashAlgorithmType
	{
		SHA256,
		SHA1
	}
}
