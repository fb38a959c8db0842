/*
 * Fetches an access token for the Translator Text API by posting an empty body to TOKEN_URL with
 * the subscription key in a header, then returns the response text. The constructor throws unless
 * TOKEN_URL is non-blank and an absolute URI, then stores it in ServiceUrl. Because TOKEN_URL is a
 * public static, changing it only affects instances created afterwards. GetBearerAccessTokenAsync
 * wraps GetAccessTokenAsync to produce a value ready for an Authorization header.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using log4net;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Translator
{
	/// <summary>
	/// To use the Translator Text API, you need a subscription key, which you can get following the instructions in Cognitive Services Translator Text API.
	/// </summary>
	/// <seealso cref="http://docs.microsofttranslator.com/text-translate.html" />
	/// <seealso cref="http://docs.microsofttranslator.com/text-translate-array.html" />
	[SuppressMessage("Sonar", "CSHARPSQUID:S1104", Justification = "Wir nutzen das Attribut nur für try catch das ist OK public")]
	[SuppressMessage("Style", "IDE1006:Benennungsstile", Justification = "Die Varlist können wir nicht ändern")]
	internal class MSAzureTokenService
	{
		private static ILog _Logger = new DefaultLoggerAdapter<MSAzureTokenService>();

		public static string TOKEN_URL = "https://api.cognitive.microsoft.com/sts/v1.0/issueToken";

		private static string TOKEN_KEY = "<SUBSCRIPTION_KEY>";

		private static string OcpApimSubscriptionKeyHeader = "Ocp-Apim-Subscription-Key";

		public Uri ServiceUrl { get; private set; }

		public MSAzureTokenService()
		{
			if (string.IsNullOrWhiteSpace(TOKEN_URL))
			{
				throw new ArgumentNullException("TOKEN_URL");
			}

			if (!Uri.TryCreate(TOKEN_URL, UriKind.Absolute, out _))
			{
				throw new ArgumentException($"Invalid service URL: {TOKEN_URL}", "TOKEN_URL");
			}

			ServiceUrl = new Uri(TOKEN_URL);
		}

		public async Task<string> GetAccessTokenAsync()
		{
			using (var handler = new HttpClientHandler
			{
				UseDefaultCredentials = true,
				// * If DefaultCredentials is not set handler.Proxy will not be used
				Credentials = CredentialCache.DefaultCredentials
			})
			using (var client = new HttpClient(handler))
			using (var request = new HttpRequestMessage())
			{
				request.Method = HttpMethod.Post;
				request.RequestUri = ServiceUrl;
				request.Content = new StringContent(string.Empty);
				// TryAddWithoutValidation skips header format checks and returns false instead of
				// throwing if the header is rejected.
				request.Headers.TryAddWithoutValidation(OcpApimSubscriptionKeyHeader, TOKEN_KEY);
				MSTranslatorService.LogProxy(handler?.Proxy, request?.RequestUri, request?.RequestUri?.AbsolutePath);
				var response = await client.SendAsync(request);
				// Throws HttpRequestException on any non-success status, so an error body is never
				// returned as a token.
				response.EnsureSuccessStatusCode();

				// Returns an encoded string (Base64)
				return await response.Content.ReadAsStringAsync();
			}
		}

		public async Task<string> GetBearerAccessTokenAsync()
		{
			var token = await GetAccessTokenAsync();
			// Gives the form "Bearer <token>" with exactly one space.
			return "Bearer " + token;
		}
	}
}
