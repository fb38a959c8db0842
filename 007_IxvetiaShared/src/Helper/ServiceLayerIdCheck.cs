using System.Collections.Generic;

namespace Ixvetia.Shared.Helper
{
	/// <summary>
	/// Checks that the configured service layer ids follow the layer order.
	/// </summary>
	public static class ServiceLayerIdCheck
	{
		private const int FIRST_ID = 0;

		/// <summary>
		/// Checks the given service layer ids; returns the
		/// <c>{ expected, current }</c> id pair of the first layer whose id deviates
		/// from the enumeration order in a way that is not allowed, or null when the
		/// ids are valid.
		/// </summary>
		public static int[] FindDeviation(IList<int> layerIds, IList<bool> isTable, int nrLayersWithAttachment, bool isFeatureService)
		{
			int expected = FIRST_ID;
			for (int i = 0; i < layerIds.Count; i++)
			{
				int current = layerIds[i];
				// Ids must run 0, 1, 2, … in list order. Each match sets the next expected id to
				// the current one plus one.
				if (expected != current)
				{
					// Outside a feature service, any mismatch is a deviation. Inside one, a gap
					// upward is allowed. A repeated or lower id is allowed only for a table while
					// attachment allowance remains. isTable is only read in that case.
					if (((nrLayersWithAttachment <= 0 || !isTable[i]) && expected > current) || !isFeatureService)
					{
						return new int[]
						{
							expected,
							current
						};
					}
					// Each tolerated mismatch, gap or table, uses up one unit of the allowance.
					nrLayersWithAttachment--;
				}
				// Counting resumes after the actual id: in a feature service, 0, 1, 3 expects 4
				// next.
				expected = current + 1;
			}
			return null;
		}
	}
}
