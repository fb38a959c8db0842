using System;
using System.Collections.Generic;
using System.Linq;
using RestSharp;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Api
{
    /// <summary>
    /// Represents a collection of functions to interact with the API endpoints
    /// </summary>
    public interface IWebauthorOsmServicesApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// checkAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="Url"></param>
        /// <param name="SubDomains"> (optional)</param>
        /// <param name="HeaderUserAgent"> (optional)</param>
        /// <param name="Checktile"> (optional)</param>
        /// <param name="Lang">Specify the accepted language (optional)</param>
        /// <param name="connectionTimeout">Timeout in seconds (optional)</param>
        /// <returns>ApiResponse of ResponseDto</returns>
        ApiResponse<ResponseDto> CheckAvailabilityWithHttpInfo(string Url, string SubDomains = null, string HeaderUserAgent = null, string Checktile = null, string Lang = null, int? connectionTimeout = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// checkAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="Url"></param>
        /// <param name="SubDomains"> (optional)</param>
        /// <param name="HeaderUserAgent"> (optional)</param>
        /// <param name="Checktile"> (optional)</param>
        /// <param name="Lang">Specify the accepted language (optional)</param>
        /// <param name="connectionTimeout">Timeout in seconds (optional)</param>
        /// <returns>Task of ApiResponse (ResponseDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<ResponseDto>> CheckAvailabilityAsyncWithHttpInfo(string Url, string SubDomains = null, string HeaderUserAgent = null, string Checktile = null, string Lang = null, int? connectionTimeout = null);
        #endregion Asynchronous Operations
    }
}
