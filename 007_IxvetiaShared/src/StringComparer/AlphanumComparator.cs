/*
 * Orders strings so that digit runs are compared by length before their digits, and can optionally
 * send entries containing the localised "peer_not_connected" text after all others. Null and empty
 * inputs both compare as empty.
 */
using System.Collections.Generic;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Shared.StringComparer
{
	public class AlphanumComparator : IComparer<string>
	{
		private bool PrioritseNotConnected { get; set; }

		public AlphanumComparator(bool prioritseNotConnected)
		{
			PrioritseNotConnected = prioritseNotConnected;
		}

		public int Compare(string x, string y)
		{
			return AlphanumComparison(string.IsNullOrEmpty(x) ? "" : x,
				string.IsNullOrEmpty(y) ? "" : y, PrioritseNotConnected);
		}

		private static int AlphanumComparison(string x, string y, bool prioritiseNotConnected)
		{
			// If both strings or neither contain the marker, ordering falls through to the
			// character comparison.
			if (prioritiseNotConnected && x != null && y != null)
			{
				if (x.Contains(GlobalisationHelper.LocaliseString("peer_not_connected")) &&
					! y.Contains(GlobalisationHelper.LocaliseString("peer_not_connected")))
				{
					return 1;
				}
				if (! x.Contains(GlobalisationHelper.LocaliseString("peer_not_connected")) &&
					y.Contains(GlobalisationHelper.LocaliseString("peer_not_connected")))
				{
					return -1;
				}
			}
			var inDig = false;
			int ai, bi;

			for (var i = 0; i < x.Length; i++)
				{
					// y is a matching prefix of x, so x sorts after it.
					if (i >= y.Length)
					{
						return 1;
					}
					if (inDig)
					{
						if (!char.IsDigit(x[i]))
						{
							inDig = false;
						}
					}
					else
					{
						// Where digit runs start in both strings at the same position, the longer
						// run sorts later: "a9" against "a10" gives ai 2 and bi 3, so -1.
						if (char.IsDigit(x[i]) && char.IsDigit(y[i]))
						{
							ai = i + 1;
							while (ai < x.Length && char.IsDigit(x[ai]))
							{
								ai++;
							}

							bi = i + 1;
							while (bi < y.Length && char.IsDigit(y[bi]))
							{
								bi++;
							}

							if (ai < bi)
							{
								return -1;
							}
							if (ai > bi)
							{
								return 1;
							}
							inDig = true;
						}
					}
					if (x[i] < y[i])
					{
						return -1;
					}
					if (x[i] > y[i])
					{
						return 1;
					}
				}

			if (x.Length == y.Length)
				{
					return 0;
				}
			// x is a matching prefix of the longer y.
			return -1;
		}
	}
}
