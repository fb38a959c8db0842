/*
 * Wraps three GET endpoints under /webauthor/bing-services (aerial, hybrid and roads), each with a
 * blocking and an awaitable method that build the same request. Every method copies the
 * configuration's default headers, adds Accept and an optional Accept-Language header, puts token,
 * header_user_agent and timeout_sec in the query string when they are non-null, and sends the
 * request through Configuration.ApiClient. The raw response then goes to ExceptionFactory, which
 * can turn it into a thrown exception. Otherwise the status code, headers and deserialized
 * ResponseDto are packed into an ApiResponse. The constructor wires the shared Configuration into
 * its ApiClient and installs the default exception factory before any request method can use them.
 */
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
    public partial class WebauthorBingServicesApi : IWebauthorBingServicesApi
    {
        /// <summary>
        /// Starts as a factory that yields null for every response, so it would never raise
        /// anything. The constructor overwrites it with the configuration's default factory, and
        /// the property getter checks it each time it is read.
        /// </summary>
        private Ixvetia.WebOffice.Rest.Client.ExceptionFactory _exceptionFactory = (name, response) => null;

        /// <summary>
        /// Initializes a new instance of the <see cref="WebauthorBingServicesApi"/> class
        /// using Configuration object
        /// </summary>
        /// <param name="configuration">An instance of Configuration</param>
        /// <returns></returns>
        public WebauthorBingServicesApi(Ixvetia.WebOffice.Rest.Client.Configuration configuration)
        {
            // configuration must be non-null and carry an ApiClient, because the next statements
            // dereference Configuration.ApiClient. A null here surfaces as NullReferenceException
            // rather than ArgumentNullException.
            this.Configuration = configuration;

            // Assigned through the property setter, which does no checking; the multicast check
            // only runs when the getter is read during a request.
            ExceptionFactory = Ixvetia.WebOffice.Rest.Client.Configuration.DefaultExceptionFactory;

            // ensure API client has configuration ready
            if (Configuration.ApiClient.Configuration == null)
            {
                // Links the client back to this configuration only when it has none. A client that
                // already holds a different Configuration keeps it, so default headers read from
                // this.Configuration and settings the client reads from its own may come from two
                // objects.
                this.Configuration.ApiClient.Configuration = this.Configuration;
            }
        }

        /// <summary>
        /// Gets the base path of the API client.
        /// </summary>
        /// <value>The base path</value>
        public String GetBasePath()
        {
            // Reads the base URL from the RestSharp client owned by ApiClient, so it reflects
            // whatever URL that shared client was built with, not anything stored in this class.
            return this.Configuration.ApiClient.RestClient.BaseUrl.ToString();
        }

        /// <summary>
        /// Gets or sets the configuration object
        /// </summary>
        /// <value>An instance of the Configuration</value>
        public Ixvetia.WebOffice.Rest.Client.Configuration Configuration {get; set;}

        /// <summary>
        /// Provides a factory method hook for the creation of exceptions.
        /// </summary>
        public Ixvetia.WebOffice.Rest.Client.ExceptionFactory ExceptionFactory
        {
            get
            {
                // A delegate combined with += has more than one entry in its invocation list. Such
                // a value is rejected on every read, so every request method fails here until a
                // single delegate is assigned.
                if (_exceptionFactory != null && _exceptionFactory.GetInvocationList().Length > 1)
                {
                    throw new InvalidOperationException("Multicast delegate for ExceptionFactory is unsupported.");
                }
                // Returns null when null was assigned; the request methods then skip error
                // translation and wrap every response, including error status codes, in an
                // ApiResponse.
                return _exceptionFactory;
            }
            // Stores the value without validation, so a multicast delegate is accepted here and
            // only reported when the getter runs.
            set { _exceptionFactory = value; }
        }

        /// <summary>
        /// checkAvailabilityAerial
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>ApiResponse of ResponseDto</returns>
        public ApiResponse< ResponseDto > CheckAvailabilityAerialAsyncWithHttpInfo (string token = null, string headerUserAgent = null, string acceptLanguage = null, int? timeoutSec = null)
        {

            // The path has no {} placeholder, so localVarPathParams is never filled and goes to
            // CallApi empty.
            var localVarPath = "/webauthor/bing-services/aerial";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            // Copies the configuration's default headers into a fresh dictionary, so adding Accept
            // and Accept-Language for this call leaves Configuration.DefaultHeader unchanged. If
            // DefaultHeader already holds the exact key "Accept" or "Accept-Language", the later
            // Add throws ArgumentException.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            // A GET carries no body, so the post body stays null and the form and file
            // dictionaries stay empty.
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json"
            };
            // The client chooses from the single JSON content type. The result is only handed to
            // CallApi, since the request has no body.
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            // When SelectHeaderAccept returns null, no Accept header is sent at all.
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // Each optional argument is added only when non-null, so a call with all defaults
            // sends a bare GET with no query string. For example, token "abc", acceptLanguage "de"
            // and timeoutSec 30 give the query keys token and timeout_sec, the latter holding
            // ParameterToString's text for 30, plus an Accept-Language header of "de".
            if (token != null) localVarQueryParams.Add("token", Configuration.ApiClient.ParameterToString(token)); // query parameter
            // This value travels in the query string under the key header_user_agent; it is not
            // sent as a User-Agent header.
            if (headerUserAgent != null) localVarQueryParams.Add("header_user_agent", Configuration.ApiClient.ParameterToString(headerUserAgent)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter
            if (timeoutSec != null) localVarQueryParams.Add("timeout_sec", Configuration.ApiClient.ParameterToString(timeoutSec)); // query parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            // The status is read before the factory runs so the same code goes into the
            // ApiResponse. It is the raw HTTP status, so a non-success code is still returned when
            // the factory yields no exception.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // The blocking method and its awaitable twin pass the same operation name, so a
                // factory keyed on the name cannot tell them apart.
                Exception exception = ExceptionFactory("CheckAvailabilityAerialAsync", localVarResponse);
                // Throwing here skips deserialization, so no ApiResponse is built for a response
                // the factory rejects.
                if (exception != null) throw exception;
            }

            // Headers are keyed by name with ToDictionary, which throws ArgumentException when the
            // response repeats a header name. The body is deserialized by ApiClient and cast to
            // ResponseDto.
            return new ApiResponse<ResponseDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResponseDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResponseDto)));
        }

        /// <summary>
        /// checkAvailabilityAerial
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of ApiResponse (ResponseDto)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<ResponseDto>> CheckAvailabilityAerialAsyncWithHttpInfoAsync (string token = null, string headerUserAgent = null, string acceptLanguage = null, int? timeoutSec = null)
        {

            // Uses the same path and parameters as the blocking aerial method, and only the
            // transport differs, so a change to either method of the pair must be mirrored in the
            // other.
            var localVarPath = "/webauthor/bing-services/aerial";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            // A new dictionary is built on each call, so concurrent requests each get their own
            // header set even though they share Configuration.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // Same mapping as the blocking method: null arguments are dropped and non-null ones
            // are converted with ParameterToString.
            if (token != null) localVarQueryParams.Add("token", Configuration.ApiClient.ParameterToString(token)); // query parameter
            if (headerUserAgent != null) localVarQueryParams.Add("header_user_agent", Configuration.ApiClient.ParameterToString(headerUserAgent)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter
            if (timeoutSec != null) localVarQueryParams.Add("timeout_sec", Configuration.ApiClient.ParameterToString(timeoutSec)); // query parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            // Read only after the awaited CallApiAsync completes, so the status and headers come
            // from the finished response.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                Exception exception = ExceptionFactory("CheckAvailabilityAerialAsync", localVarResponse);
                // An exception thrown inside this async method faults the returned Task, so
                // callers see it when they await rather than at the call itself.
                if (exception != null) throw exception;
            }

            return new ApiResponse<ResponseDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResponseDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResponseDto)));
        }

        /// <summary>
        /// checkAvailabilityHybrid
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>ApiResponse of ResponseDto</returns>
        public ApiResponse< ResponseDto > CheckAvailabilityHybridAsyncWithHttpInfo (string token = null, string headerUserAgent = null, string acceptLanguage = null, int? timeoutSec = null)
        {

            // The hybrid methods differ from the aerial ones only in this path segment and the
            // name passed to ExceptionFactory; parameters, headers and response type are
            // identical.
            var localVarPath = "/webauthor/bing-services/hybrid";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            // As with aerial, a DefaultHeader entry keyed exactly "Accept" makes the Accept Add
            // below throw ArgumentException before any request is sent.
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (token != null) localVarQueryParams.Add("token", Configuration.ApiClient.ParameterToString(token)); // query parameter
            // Sent as the query key header_user_agent, like the other two endpoints.
            if (headerUserAgent != null) localVarQueryParams.Add("header_user_agent", Configuration.ApiClient.ParameterToString(headerUserAgent)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter
            if (timeoutSec != null) localVarQueryParams.Add("timeout_sec", Configuration.ApiClient.ParameterToString(timeoutSec)); // query parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            // Read through the getter, so a multicast factory assigned after construction throws
            // InvalidOperationException here, after the HTTP request has already been sent.
            if (ExceptionFactory != null)
            {
                // The string "CheckAvailabilityHybridAsync" tells the factory which operation
                // failed, even though this method blocks.
                Exception exception = ExceptionFactory("CheckAvailabilityHybridAsync", localVarResponse);
                if (exception != null) throw exception;
            }

            // With a null or non-throwing factory, an error status still reaches this point, and
            // Deserialize is applied to whatever body came back.
            return new ApiResponse<ResponseDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResponseDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResponseDto)));
        }

        /// <summary>
        /// checkAvailabilityHybrid
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of ApiResponse (ResponseDto)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<ResponseDto>> CheckAvailabilityHybridAsyncWithHttpInfoAsync (string token = null, string headerUserAgent = null, string acceptLanguage = null, int? timeoutSec = null)
        {

            // Awaitable counterpart of the blocking hybrid method, with the same path, query keys
            // and headers.
            var localVarPath = "/webauthor/bing-services/hybrid";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            if (token != null) localVarQueryParams.Add("token", Configuration.ApiClient.ParameterToString(token)); // query parameter
            if (headerUserAgent != null) localVarQueryParams.Add("header_user_agent", Configuration.ApiClient.ParameterToString(headerUserAgent)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter
            // Within this method, timeoutSec is used only as the timeout_sec query value; nothing
            // here applies it to the local HTTP call.
            if (timeoutSec != null) localVarQueryParams.Add("timeout_sec", Configuration.ApiClient.ParameterToString(timeoutSec)); // query parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            // Cast from the response's status enum to its numeric HTTP code, which is what
            // ApiResponse stores.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // Same operation name as the blocking hybrid method, so factory behaviour is
                // identical for both.
                Exception exception = ExceptionFactory("CheckAvailabilityHybridAsync", localVarResponse);
                if (exception != null) throw exception;
            }

            // Header values are flattened with ToString, so the ApiResponse holds strings
            // regardless of their original type.
            return new ApiResponse<ResponseDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResponseDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResponseDto)));
        }

        /// <summary>
        /// checkAvailabilityRoads
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>ApiResponse of ResponseDto</returns>
        public ApiResponse< ResponseDto > CheckAvailabilityRoadsAsyncWithHttpInfo (string token = null, string headerUserAgent = null, string acceptLanguage = null, int? timeoutSec = null)
        {

            // The roads methods follow the same pattern, with this path and the name
            // "CheckAvailabilityRoadsAsync" given to ExceptionFactory.
            var localVarPath = "/webauthor/bing-services/roads";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // token is optional here as well: when it is null, no token key is sent and nothing in
            // this method checks for it.
            if (token != null) localVarQueryParams.Add("token", Configuration.ApiClient.ParameterToString(token)); // query parameter
            if (headerUserAgent != null) localVarQueryParams.Add("header_user_agent", Configuration.ApiClient.ParameterToString(headerUserAgent)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter
            if (timeoutSec != null) localVarQueryParams.Add("timeout_sec", Configuration.ApiClient.ParameterToString(timeoutSec)); // query parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) Configuration.ApiClient.CallApi(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            // The status code is read before any error check, so even a rejected response has its
            // status captured.
            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // A non-null result is thrown as is, so callers receive whatever exception type
                // the installed factory builds.
                Exception exception = ExceptionFactory("CheckAvailabilityRoadsAsync", localVarResponse);
                if (exception != null) throw exception;
            }

            // This is the only return path: the call either throws above or yields an ApiResponse
            // with status, headers and data.
            return new ApiResponse<ResponseDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResponseDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResponseDto)));
        }

        /// <summary>
        /// checkAvailabilityRoads
        /// </summary>
        /// <exception cref="Ixvetia.WebOffice.Rest.Client.ApiException">Thrown when fails to make API call</exception>
        /// <param name="token"> (optional)</param>
        /// <param name="headerUserAgent"> (optional)</param>
        /// <param name="acceptLanguage">Specify the accepted language (optional)</param>
        /// <param name="timeoutSec">Timeout in seconds (optional)</param>
        /// <returns>Task of ApiResponse (ResponseDto)</returns>
        public async System.Threading.Tasks.Task<ApiResponse<ResponseDto>> CheckAvailabilityRoadsAsyncWithHttpInfoAsync (string token = null, string headerUserAgent = null, string acceptLanguage = null, int? timeoutSec = null)
        {

            // Awaitable counterpart of the blocking roads method; the two must stay in step, since
            // they share the same path and parameter names.
            var localVarPath = "/webauthor/bing-services/roads";
            var localVarPathParams = new Dictionary<String, String>();
            var localVarQueryParams = new Dictionary<String, String>();
            var localVarHeaderParams = new Dictionary<String, String>(Configuration.DefaultHeader);
            var localVarFormParams = new Dictionary<String, String>();
            var localVarFileParams = new Dictionary<String, FileParameter>();
            Object localVarPostBody = null;

            // to determine the Content-Type header
            String[] localVarHttpContentTypes = new String[] {
                "application/json"
            };
            String localVarHttpContentType = Configuration.ApiClient.SelectHeaderContentType(localVarHttpContentTypes);

            // to determine the Accept header
            String[] localVarHttpHeaderAccepts = new String[] {
                "application/json"
            };
            String localVarHttpHeaderAccept = Configuration.ApiClient.SelectHeaderAccept(localVarHttpHeaderAccepts);
            if (localVarHttpHeaderAccept != null)
                localVarHeaderParams.Add("Accept", localVarHttpHeaderAccept);

            // With all arguments null, the request carries only the default headers plus Accept.
            if (token != null) localVarQueryParams.Add("token", Configuration.ApiClient.ParameterToString(token)); // query parameter
            if (headerUserAgent != null) localVarQueryParams.Add("header_user_agent", Configuration.ApiClient.ParameterToString(headerUserAgent)); // query parameter
            if (acceptLanguage != null) localVarHeaderParams.Add("Accept-Language", Configuration.ApiClient.ParameterToString(acceptLanguage)); // header parameter
            if (timeoutSec != null) localVarQueryParams.Add("timeout_sec", Configuration.ApiClient.ParameterToString(timeoutSec)); // query parameter

            // make the HTTP request
            IRestResponse localVarResponse = (IRestResponse) await Configuration.ApiClient.CallApiAsync(localVarPath,
                Method.GET, localVarQueryParams, localVarPostBody, localVarHeaderParams, localVarFormParams, localVarFileParams,
                localVarPathParams, localVarHttpContentType);

            int localVarStatusCode = (int) localVarResponse.StatusCode;

            if (ExceptionFactory != null)
            {
                // Reached only after the awaited call finishes; a multicast factory still fails
                // the getter here, after the request has been sent.
                Exception exception = ExceptionFactory("CheckAvailabilityRoadsAsync", localVarResponse);
                if (exception != null) throw exception;
            }

            // The returned Task completes with this ApiResponse; callers that want only the
            // ResponseDto read its Data.
            return new ApiResponse<ResponseDto>(localVarStatusCode,
                localVarResponse.Headers.ToDictionary(x => x.Name, x => x.Value.ToString()),
                (ResponseDto) Configuration.ApiClient.Deserialize(localVarResponse, typeof(ResponseDto)));
        }
    }
}
