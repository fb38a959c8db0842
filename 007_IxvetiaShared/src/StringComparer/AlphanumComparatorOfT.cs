using System.Collections.Generic;

namespace Ixvetia.Shared.StringComparer
{
	/// <summary>
	/// Natural-order comparer of any items by their text (ToString), with the rules of the string
	/// AlphanumComparator.
	/// </summary>
	public class AlphanumComparator<T> : IComparer<T>
	{
		private readonly AlphanumComparator _comparator;

		public AlphanumComparator(bool prioritseNotConnected)
		{
			_comparator = new AlphanumComparator(prioritseNotConnected);
		}

		public int Compare(T x, T y)
		{
			return _comparator.Compare(x?.ToString(), y?.ToString());
		}
	}
}
