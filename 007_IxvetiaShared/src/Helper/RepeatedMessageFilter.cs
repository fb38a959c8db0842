using System.Collections.Concurrent;

namespace Ixvetia.Shared.Helper
{
	/// <summary>
	/// Suppresses consecutive duplicate messages per key.
	/// </summary>
	public class RepeatedMessageFilter
	{
		/// <summary>
		/// Returns true when <paramref name="message"/> differs from the last one
		/// recorded for <paramref name="key"/> (or is the first for that key).
		/// </summary>
		public bool IsNew(string key, string message)
		{
			// Null key and null message are treated as the empty string, so null and "" are never
			// told apart.
			string key2 = key ?? string.Empty;
			string message2 = message ?? string.Empty;
			while (true)
			{
				string text;
				if (_lastByKey.TryGetValue(key2, out text))
				{
					// Ordinal, case-sensitive comparison: messages differing only in case both
					// count as new.
					if (string.Equals(text, message2))
					{
						return false;
					}
					// Another thread changed the entry between the read and this write, so read
					// again and retry.
					if (!_lastByKey.TryUpdate(key2, message2, text))
					{
						continue;
					}
				}
				else if (!_lastByKey.TryAdd(key2, message2))
				{
					continue;
				}
				return true;
			}
		}

		/// <summary>
		/// Forgets the last recorded message so the next <see cref="IsNew"/> call
		/// with this key is always treated as new.
		/// </summary>
		public void Reset(string key)
		{
			string value;
			_lastByKey.TryRemove(key ?? string.Empty, out value);
		}

		private readonly ConcurrentDictionary<string, string> _lastByKey = new ConcurrentDictionary<string, string>();
	}
}
