/*
 * Writes one debug line per REST call, with the resource, the filtered request parameters, the
 * status and the body, but only when the profile enables response logging.
 */
using log4net;

using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.WebOffice.Rest.Model;
using Ixvetia.WebOffice.Rest.Authentification.Service;

using RestSharp;
using System;
using System.Linq;

namespace Ixvetia.WebOffice.Rest.Authentification
{
    public class LogService
    {
        /// <summary>
        /// Logs under the ApiClient category rather than under its own type.
        /// </summary>
        private static readonly ILog _Logger = new DefaultLoggerAdapter<Ixvetia.WebOffice.Rest.Client.ApiClient>();

        public IConfigurationProfileServiceSettings ConfigurationProfile { get; private set; }

        public LogService(IConfigurationProfileServiceSettings profile)
        {
            this.ConfigurationProfile = profile;
        }

        public void LogResponse(IRestRequest request, IRestResponse response)
        {
            if ((ConfigurationProfile?.IsLogRestResponses ?? false) && response != null)
            {
                string parameters =
                    string.Join(
                        ", ",
                        request.Parameters?.Where(delegate (Parameter p)
                            {
                                // && binds tighter than ||, so null parameters are kept. A named
                                // parameter is kept only if its name contains neither the
                                // authorization header name nor "password", ignoring case. A
                                // parameter with a null name gives null here and is dropped.
                                return p == null
                                    || (!p.Name?.ToLower()?.Contains(AuthentificationConstants.GENERAL_REQUEST_HEADER_AUTHENTICATION.ToLower()) ?? false)
                                        &&
                                        (!p.Name?.ToLower()?.Contains("password") ?? false);
                            })
                    );

                string responseDataStr = response.Content;

                // A body that contains access_token is replaced as a whole, so token responses
                // never reach the log; an empty body is shown as <Empty>.
                if (!string.IsNullOrEmpty(responseDataStr) && responseDataStr.Contains("access_token"))
                {
                    responseDataStr = "<Token-Credentials>";
                }

                if (string.IsNullOrEmpty(responseDataStr))
                {
                    responseDataStr = "<Empty>";
                }

                _Logger.Debug(String.Format("Request: {0} - {1}\n-> Response: {2} - {3}", request.Resource, parameters, response.StatusCode, responseDataStr));
            }
        }
    }
}
