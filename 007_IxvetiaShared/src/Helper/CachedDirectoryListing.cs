/*
 * Keeps each directory's file list with the time it was read, returning the stored array while it
 * is younger than the maximum age and listing again otherwise; one lock covers lookup and refill.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Ixvetia.Shared.Helper
{
	/// <summary>
	/// Short-lived memo of Directory.GetFiles per directory so repeated path searches
	/// do not enumerate the same folder again and again.
	/// </summary>
	public class CachedDirectoryListing
	{
		private readonly TimeSpan _maxAge;
		private readonly Func<string, string[]> _listFiles;
		private readonly Func<DateTime> _now;
		private readonly object _lock = new object();
		/// <summary>
		/// Keys compare case-insensitively, so "C:\Data" and "c:\data" share one entry.
		/// </summary>
		private readonly Dictionary<string, Tuple<DateTime, string[]>> _cache = new Dictionary<string, Tuple<DateTime, string[]>>(System.StringComparer.OrdinalIgnoreCase);

		public CachedDirectoryListing(TimeSpan maxAge, Func<string, string[]> listFiles = null, Func<DateTime> now = null)
		{
			_maxAge = maxAge;
			_listFiles = listFiles ?? ((Func<string, string[]>)((string directory) => Directory.Exists(directory) ? Directory.GetFiles(directory) : new string[0]));
			_now = now ?? (() => DateTime.UtcNow);
		}

		public string[] GetFiles(string directory)
		{
			if (string.IsNullOrEmpty(directory))
			{
				return new string[0];
			}
			lock (_lock)
			{
				DateTime dateTime = _now();
				// With a maximum age of 2s and a read at 10:00:00, a call at 10:00:01 reuses the
				// list, while one at 10:00:02 lists again. An entry stamped later than now also
				// counts as stale.
				if (_cache.TryGetValue(directory, out var value) && dateTime - value.Item1 < _maxAge && dateTime >= value.Item1)
				{
					return value.Item2;
				}
				// A null result from a custom lister is cached as an empty array.
				string[] array = _listFiles(directory) ?? new string[0];
				_cache[directory] = Tuple.Create(dateTime, array);
				return array;
			}
		}
	}
}
