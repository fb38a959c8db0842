/*
 * Two request verbs; GET is declared first, so it is the zero default.
 */
namespace Ixvetia.Shared.Helper
{
	public enum HTTPMethod
	{
		GET,
		POST
	}
}
