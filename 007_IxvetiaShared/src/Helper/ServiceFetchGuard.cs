using System.Collections.Concurrent;
using System;

namespace Ixvetia.Shared.Helper
{
	/// <summary>
	/// Keeps a fetch from running more than once at a time per key and detects
	/// fetches that were started only a moment ago.
	/// </summary>
	public static class ServiceFetchGuard
	{
		/// <summary>
		/// How long a started fetch counts as recent for its key.
		/// </summary>
		public static readonly TimeSpan DuplicateFetchWindow = TimeSpan.FromSeconds(5);

		/// <summary>
		/// Atomically marks <paramref name="key"/> as running.  Returns <c>false</c> when a
		/// fetch for it is already in flight.
		/// </summary>
		public static bool TryClaim(ConcurrentDictionary<string, bool> running, string key)
		{
			// A null key maps to the empty string, so null and "" share one claim.
			string key2 = key ?? string.Empty;
			// Both calls are atomic. TryUpdate only succeeds on a key whose earlier claim was
			// released, flipping it from false back to true.
			return running.TryAdd(key2, true) || running.TryUpdate(key2, true, false);
		}

		/// <summary>
		/// Releases a claim taken by <see cref="TryClaim"/>.
		/// </summary>
		public static void Release(ConcurrentDictionary<string, bool> running, string key)
		{
			// The key is set to false rather than removed, so the next claim takes the TryUpdate
			// path.
			running[key ?? string.Empty] = false;
		}

		/// <summary>
		/// True when the last fetch was started later than
		/// <see cref="DuplicateFetchWindow"/> before <paramref name="nowMs"/>.
		/// </summary>
		public static bool IsFetchedRecently(long? lastFetchStartedMs, long nowMs)
		{
			if (lastFetchStartedMs.HasValue)
			{
				// Example: with nowMs 10000 and a 5000 ms window, only starts after 5000 count. A
				// start exactly 5000 ms ago is not recent.
				return lastFetchStartedMs.Value > nowMs - (long)ServiceFetchGuard.DuplicateFetchWindow.TotalMilliseconds;
			}
			return false;
		}
	}
}
