using System;
using System.Collections.Concurrent;
using System.Security.Cryptography;
using System.Text;

namespace Ixvetia.Shared.Helper
{
	/// <summary>
	/// Decides whether a request targets the token endpoint, when a token must be
	/// re-acquired, and which username/password pairs a server has rejected recently.
	/// </summary>
	public static class BearerTokenHelper
	{
		/// <summary>
		/// Resource segment of the token endpoint.
		/// </summary>
		public const string TOKEN_RESOURCE = "oauth2/token";

		/// <summary>
		/// Default time a rejected username/password pair stays remembered.
		/// </summary>
		public const long REJECTED_CREDENTIALS_BLOCK_MS = 60000;

		/// <summary>
		/// True when <paramref name="resource"/> is the token endpoint itself, either
		/// matching <paramref name="authorizationUrl"/> or ending in the token resource.
		/// </summary>
		public static bool IsTokenRequest(string resource, string authorizationUrl)
		{
			// Any query string is ignored. An empty resource is never a token request.
			string normalizedResource = NormalizeResource(resource);
			if (normalizedResource.Length == 0)
			{
				return false;
			}
			if (authorizationUrl != null && string.Equals(normalizedResource, NormalizeResource(authorizationUrl), StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			// The slash requirement keeps a segment like "xoauth2/token" from matching.
			return string.Equals(normalizedResource, BearerTokenHelper.TOKEN_RESOURCE, StringComparison.OrdinalIgnoreCase) || normalizedResource.EndsWith("/" + BearerTokenHelper.TOKEN_RESOURCE, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// True when a token must be (re)acquired instead of reused: none is held, the
		/// sent authorisation carries the current token, or no authorisation was sent
		/// and the current token's age is unknown or at least
		/// <paramref name="minTokenAgeForRetrievalMs"/>.
		/// </summary>
		public static bool IsNewTokenNeeded(string sentAuthorisation, string currentToken, string tokenType, long currentTokenAgeMs, long minTokenAgeForRetrievalMs)
		{
			if (string.IsNullOrEmpty(currentToken))
			{
				return true;
			}
			// The token held is the one just sent, so reusing it would only resend it. The type
			// and token must match exactly, joined by a single space.
			if (string.Equals(sentAuthorisation, tokenType + " " + currentToken))
			{
				return true;
			}
			// This is checked before token age. Any other authorisation that was sent keeps the
			// current token however old it is.
			if (!string.IsNullOrEmpty(sentAuthorisation))
			{
				return false;
			}
			// A negative age means unknown and forces a new token. Example: age 30000 with a
			// minimum of 60000 reuses the token.
			if (currentTokenAgeMs >= 0)
			{
				return currentTokenAgeMs >= minTokenAgeForRetrievalMs;
			}
			return true;
		}

		/// <summary>
		/// Remembers that the server behind <paramref name="serverUrl"/> rejected this
		/// password at <paramref name="nowMs"/>.  The password is stored only as a hash.
		/// </summary>
		public static void RegisterRejectedCredentials(string serverUrl, string password, long nowMs)
		{
			// A repeat rejection overwrites the timestamp, restarting the block.
			RejectedCredentials[RejectedCredentialsKey(serverUrl, password)] = nowMs;
		}

		/// <summary>
		/// True when the same password was rejected by this server less than
		/// <paramref name="blockMs"/> ago.
		/// </summary>
		public static bool IsRejectedCredentials(string serverUrl, string password, long nowMs, long blockMs = REJECTED_CREDENTIALS_BLOCK_MS)
		{
			string key = RejectedCredentialsKey(serverUrl, password);
			long rejectedAtMs;
			if (!RejectedCredentials.TryGetValue(key, out rejectedAtMs))
			{
				return false;
			}
			// Example: rejected at 1000 with blockMs 60000, it stays blocked through 60999. A time
			// earlier than the rejection also counts as expired.
			if (nowMs >= rejectedAtMs && nowMs - rejectedAtMs < blockMs)
			{
				return true;
			}
			// Expired entries are removed on lookup, so stale keys only linger until checked
			// again.
			RejectedCredentials.TryRemove(key, out _);
			return false;
		}

		/// <summary>
		/// Drops every remembered rejection.
		/// </summary>
		public static void ClearRejectedCredentials()
		{
			RejectedCredentials.Clear();
		}

		private static string RejectedCredentialsKey(string serverUrl, string password)
		{
			string server = (serverUrl ?? string.Empty).Trim().TrimEnd(new char[]
			{
				'/'
			}).ToLowerInvariant();
			string passwordHash;
			using (SHA256 sha = SHA256.Create())
			{
				// Only the SHA-256 of the password enters the key, as uppercase hex without
				// dashes. A null password hashes like the empty string.
				byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? string.Empty));
				passwordHash = BitConverter.ToString(hash).Replace("-", string.Empty);
			}
			return server + "@" + passwordHash;
		}

		private static string NormalizeResource(string resource)
		{
			if (string.IsNullOrEmpty(resource))
			{
				return string.Empty;
			}
			string text = resource;
			// The query is cut before trimming, so "/oauth2/token/?a=b" normalises to
			// "oauth2/token".
			int queryStart = text.IndexOf('?');
			if (queryStart >= 0)
			{
				text = text.Substring(0, queryStart);
			}
			return text.Trim().Trim(new char[]
			{
				'/'
			});
		}

		private static readonly ConcurrentDictionary<string, long> RejectedCredentials = new ConcurrentDictionary<string, long>();
	}
}
