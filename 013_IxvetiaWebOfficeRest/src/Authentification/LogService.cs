/*
 * Writes a debug line for each REST request and its response when the configuration profile
 * enables response logging. Parameters and bodies that carry credentials are held back, and the
 * finished line goes through session-id masking before it is logged.
 */
using System.Linq;
using log4net;
using RestSharp;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.WebOffice.Rest.Authentification.Service;
using Ixvetia.WebOffice.Rest.Client;

namespace Ixvetia.WebOffice.Rest.Authentification
{
    public class LogService
    {
        public IConfigurationProfileServiceSettings ConfigurationProfile { get; private set; }

        public LogService(IConfigurationProfileServiceSettings profile)
        {
            ConfigurationProfile = profile;
        }

        public void LogResponse(IRestRequest request, IRestResponse response)
        {
            if ((ConfigurationProfile?.IsLogRestResponses ?? false) && response != null)
            {
                // Parameters whose name contains the authorisation header name or "password",
                // ignoring case, are left out, and the rest are joined with ", ".
                var requestParams = string.Join(", ", request.Parameters?.Where(p =>
                    p?.Name?.ToLower()?.Contains(AuthentificationConstants
                        .GENERAL_REQUEST_HEADER_AUTHENTICATION
                        .ToLower()) != true &&
                    p?.Name?.ToLower()?.Contains("password") != true));
                string content = response.Content;
                // Any body containing "access_token" is replaced as a whole by a placeholder, so
                // token answers don't appear in the log.
                if (!string.IsNullOrEmpty(content) && content.Contains("access_token"))
                {
                    content = "<Token-Credentials>";
                }

                if (string.IsNullOrEmpty(content))
                {
                    content = "<Empty>";
                }


                _Logger.Debug(LogMaskingHelper.MaskSessionIds(
                    $"Request: {request.Resource} - {requestParams}\n-> Response: {response.StatusCode} - {content}"));
            }
        }

        #region log4net
        private static ILog _Logger = new Ixvetia.Shared.LoggerAdapter.DefaultLoggerAdapter<ApiClient>();
        #endregion
    }
}
