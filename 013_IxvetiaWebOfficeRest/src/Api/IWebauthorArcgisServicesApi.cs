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
    public interface IWebauthorArcgisServicesApi : IApiAccessor
    {
        #region Synchronous Operations
        /// <summary>
        /// checkServiceAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>ArcGisServiceDto</returns>
        ArcGisServiceDto CheckServiceAvailability(string url, string username = null, string password = null, string acceptLanguage = null, int? timeoutSec = null);
        #endregion Synchronous Operations
        #region Asynchronous Operations
        /// <summary>
        /// checkServiceAvailability
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of ArcGisServiceDto</returns>
        System.Threading.Tasks.Task<ArcGisServiceDto> CheckServiceAvailabilityAsync(string url, string username = null, string password = null, string acceptLanguage = null, int? timeoutSec = null);
        /// <summary>
        /// getAllByHost
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="url"></param>
        /// <param name="username"> (optional)</param>
        /// <param name="password"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="querySynSoeCapability"> (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of ServiceListDto</returns>
        System.Threading.Tasks.Task<ServiceListDto> GetAllByHostAsync(string url, string username = null, string password = null, string acceptLanguage = null, bool? querySynSoeCapability = null, int? timeoutSec = null);
        #endregion Asynchronous Operations
    }
}
