/*
 * HTTP request contract offering an asynchronous and a blocking form of the same call, both
 * returning HttpResult, plus cookie clearing.
 */
using System;
using System.Threading.Tasks;
using Ixvetia.Shared.HttpService.Authentification;

namespace Ixvetia.Shared.Helper
{
	public interface IHttpService
	{
		void ClearCookies();
		/// <summary>
		/// The status message, the status callback taking a string and a bool, and the nullable
		/// millisecond timeout all default to null.
		/// </summary>
		Task<HttpResult> GetHttpResponseAsync(HTTPMethod httpMethod, string url, DefaultHttpAuthentification authentification, bool isNoContentAllowed, bool isEsriRequest, string statusMessage = null, Action<string, bool> statusCallback = null, int? timeoutMs = null);
		HttpResult GetHttpResponse(HTTPMethod httpMethod, string url, DefaultHttpAuthentification authentification, bool isNoContentAllowed, bool isEsriRequest, string statusMessage = null, Action<string, bool> statusCallback = null, int? timeoutMs = null);
	}
}
