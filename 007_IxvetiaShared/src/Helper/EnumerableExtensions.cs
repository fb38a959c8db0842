using System.Collections.Generic;
using System.Linq;

namespace Ixvetia.Shared.Helper
{
	public static class EnumerableExtensions
	{
		/// <summary>
		/// Every item but the last one; an empty sequence stays empty.
		/// </summary>
		public static IEnumerable<T> TakeAllButLast<T>(this IEnumerable<T> source)
		{
			List<T> list = source.ToList();
			return list.Take(list.Count - 1);
		}
	}
}
