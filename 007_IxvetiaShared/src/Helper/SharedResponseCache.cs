using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Ixvetia.Shared.Helper
{
	/// <summary>
	/// Short-lived response cache with a per-key lock, so concurrent callers for the
	/// same key trigger the fetch only once.
	/// </summary>
	public class SharedResponseCache<T> where T : class
	{
		private readonly TimeSpan _maxAge;
		private readonly Func<DateTime> _now;
		private readonly ConcurrentDictionary<string, Tuple<DateTime, T>> _entries = new ConcurrentDictionary<string, Tuple<DateTime, T>>();
		private readonly ConcurrentDictionary<string, SemaphoreSlim> _keyGates = new ConcurrentDictionary<string, SemaphoreSlim>();
		/// <summary>
		/// Bumped by Clear. A fetch that started under an older generation must not store its
		/// result.
		/// </summary>
		private long _generation;
		private readonly object _storeLock = new object();

		public SharedResponseCache(TimeSpan maxAge, Func<DateTime> now = null)
		{
			_maxAge = maxAge;
			_now = now ?? (() => DateTime.UtcNow);
		}

		public int Count => _entries.Count;

		/// <summary>
		/// Returns the fresh cached response for <paramref name="key"/>, or runs
		/// <paramref name="fetch"/> under the key's lock so concurrent callers wait for
		/// the first call instead of issuing their own request.  A null key bypasses
		/// cache and lock entirely.  The fetched result is returned even when it could
		/// not be cached, e.g. because <see cref="Clear"/> ran during the fetch.
		/// </summary>
		public T GetOrFetch(string key, Func<T> fetch)
		{
			if (key == null)
			{
				// With no key there is no caching or locking, and every call fetches.
				return fetch();
			}
			T value;
			if (TryGetFresh(key, out value))
			{
				return value;
			}
			// Each key's gate is created once and reused. A fetch that throws stores nothing, and
			// the finally block still releases the gate.
			SemaphoreSlim semaphoreSlim = _keyGates.GetOrAdd(key, (string _) => new SemaphoreSlim(1, 1));
			semaphoreSlim.Wait();
			try
			{
				// Re-check inside the gate: the first caller fetches and caches,
				// later callers reuse that response.
				if (TryGetFresh(key, out value))
				{
					return value;
				}
				// The generation is read before fetching, so a Clear during the fetch is detected
				// in Store.
				long num = Interlocked.Read(ref _generation);
				T val = fetch();
				Store(key, val, num);
				return val;
			}
			finally
			{
				semaphoreSlim.Release();
			}
		}

		/// <summary>
		/// Asynchronous variant of <see cref="GetOrFetch"/>: the per-key lock is taken with
		/// the non-blocking <c>WaitAsync</c>.
		/// </summary>
		public async Task<T> GetOrFetchAsync(string key, Func<Task<T>> fetch)
		{
			if (key == null)
			{
				return await fetch();
			}
			if (TryGetFresh(key, out var value))
			{
				return value;
			}
			SemaphoreSlim gate = _keyGates.GetOrAdd(key, (string _) => new SemaphoreSlim(1, 1));
			await gate.WaitAsync();
			try
			{
				// Re-check inside the gate: the first caller fetches and caches,
				// later callers reuse that response.
				if (TryGetFresh(key, out value))
				{
					return value;
				}
				// Captured before the await for the same reason as the synchronous path.
				long capturedGeneration = Interlocked.Read(ref _generation);
				T val = await fetch();
				Store(key, val, capturedGeneration);
				return val;
			}
			finally
			{
				gate.Release();
			}
		}

		/// <summary>
		/// Returns the cached response when it is younger than the configured maximum age.
		/// </summary>
		public bool TryGetFresh(string key, out T value)
		{
			value = default(T);
			if (key == null)
			{
				return false;
			}
			if (!_entries.TryGetValue(key, out var value2))
			{
				return false;
			}
			if (!IsFresh(value2))
			{
				((ICollection<KeyValuePair<string, Tuple<DateTime, T>>>)_entries).Remove(new KeyValuePair<string, Tuple<DateTime, T>>(key, value2));
				return false;
			}
			value = value2.Item2;
			return true;
		}

		/// <summary>
		/// Drops every cached response.
		/// </summary>
		public void Clear()
		{
			lock (_storeLock)
			{
				Interlocked.Increment(ref _generation);
				_entries.Clear();
			}
		}

		private void Store(string key, T value, long generation)
		{
			// Every later caller will fetch again for this key, one at a time through the gate.
			if (value == null)
			{
				// Null responses are not cached.
				return;
			}
			lock (_storeLock)
			{
				// A Clear during the fetch returns the value to the in-flight caller,
				// but it must not be reused afterwards.
				if (Interlocked.Read(ref _generation) == generation)
				{
					// Age counts from storing, not from the start of the fetch. Example: maxAge 30
					// s, stored at 10:00:00, fresh until just before 10:00:30.
					_entries[key] = Tuple.Create(_now(), value);
					PruneExpired();
				}
			}
		}

		private void PruneExpired()
		{
			// Takes a snapshot first so removal does not run while enumerating. This runs under
			// the store lock on every successful store.
			foreach (KeyValuePair<string, Tuple<DateTime, T>> item in _entries.Where(IsExpired).ToList())
			{
				((ICollection<KeyValuePair<string, Tuple<DateTime, T>>>)_entries).Remove(item);
			}
		}

		private bool IsFresh(Tuple<DateTime, T> entry)
		{
			TimeSpan timeSpan = _now() - entry.Item1;
			// A timestamp in the future, e.g. after the clock moved back, counts as stale.
			if (timeSpan >= TimeSpan.Zero)
			{
				return timeSpan < _maxAge;
			}
			return false;
		}

		private bool IsExpired(KeyValuePair<string, Tuple<DateTime, T>> entry)
		{
			return !IsFresh(entry.Value);
		}
	}
}
