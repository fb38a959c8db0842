namespace Ixvetia.Shared
{
	/// <summary>
	/// The first commit hides these strings: their values are not in the source. Each accessor
	/// answers its own name in their place.
	/// </summary>
	internal static class ErrorMessages
	{
		internal static string a()
		{
			return nameof(a);
		}

		internal static string ZT()
		{
			return nameof(ZT);
		}
	}
}
