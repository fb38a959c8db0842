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
    public interface IWebauthorBingServicesApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// checkAvailabilityAerial
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>ApiResponse of ResponseDto</returns>
        ApiResponse<ResponseDto> CheckAvailabilityAerialAsyncWithHttpInfo(string token = null, string headerUserAgent = null, string acceptLanguage = null, int? timeoutSec = null);

        /// <summary>
        /// checkAvailabilityHybrid
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>ApiResponse of ResponseDto</returns>
        ApiResponse<ResponseDto> CheckAvailabilityHybridAsyncWithHttpInfo(string token = null, string headerUserAgent = null, string acceptLanguage = null, int? timeoutSec = null);

        /// <summary>
        /// checkAvailabilityRoads
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>ApiResponse of ResponseDto</returns>
        ApiResponse<ResponseDto> CheckAvailabilityRoadsAsyncWithHttpInfo(string token = null, string headerUserAgent = null, string acceptLanguage = null, int? timeoutSec = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// checkAvailabilityAerial
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of ApiResponse (ResponseDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<ResponseDto>> CheckAvailabilityAerialAsyncWithHttpInfoAsync(string token = null, string headerUserAgent = null, string acceptLanguage = null, int? timeoutSec = null);

        /// <summary>
        /// checkAvailabilityHybrid
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of ApiResponse (ResponseDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<ResponseDto>> CheckAvailabilityHybridAsyncWithHttpInfoAsync(string token = null, string headerUserAgent = null, string acceptLanguage = null, int? timeoutSec = null);

        /// <summary>
        /// checkAvailabilityRoads
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of ApiResponse (ResponseDto)</returns>
        System.Threading.Tasks.Task<ApiResponse<ResponseDto>> CheckAvailabilityRoadsAsyncWithHttpInfoAsync(string token = null, string headerUserAgent = null, string acceptLanguage = null, int? timeoutSec = null);
        #endregion Asynchronous Operations
    }
}
