/*
 * Rejects a WebOffice server whose build or version is below both a global minimum in FeatureFlags
 * and a minimum given by the caller, judged from the WebOffice-Build and WebOffice-Version
 * response headers. ThrowExceptionOnError checks the build first, so a build that is too old is
 * reported before the version is looked at. Either failure throws an ApiException with status 500,
 * whose message and content are the same ErrorDto JSON with code VERSION_TOO_OLD. A header that is
 * missing, empty or does not parse is not treated as an error.
 */
using log4net;

using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.WebOffice.Rest.Model;

using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Provider;

using System;
using System.Net;
using Ixvetia.WebOffice.Rest.Client;
using System.Linq;
using RestSharp;

namespace Ixvetia.WebOffice.Rest.Authentification
{
    public class VersionInterceptor
    {
        internal void ThrowExceptionOnError(IRestResponse response, int minimumVersionRequired, int minimumDateRequired)
        {
            // Header names are matched here with exact case.
            Parameter responseHeaderWebOfficeBuild = response.Headers.FirstOrDefault(h => string.Equals(h.Name, "WebOffice-Build"));
            Parameter responseHeaderWebOfficeVersion = response.Headers.FirstOrDefault(h => string.Equals(h.Name, "WebOffice-Version"));//Ex: 109.5.0.147

            ThrowExceptionOnTooOldBuildError(responseHeaderWebOfficeBuild, minimumDateRequired);
            ThrowExceptionOnTooOldVersionError(responseHeaderWebOfficeVersion, minimumVersionRequired);
        }

        internal void ThrowExceptionOnTooOldBuildError(Parameter responseHeader, int minimumDateRequired)
        {
            if (responseHeader != null)//No error if no header given
            {
                string responseHeaderStr = responseHeader.Value?.ToString();
                if (!string.IsNullOrEmpty(responseHeaderStr))
                {
                    int dateRet;
                    // Only the text before the first '-' is parsed as an int; for example,
                    // 12345678-7 gives 12345678. A build below either minimum fails.
                    if (int.TryParse(responseHeaderStr.Split('-')[0], out dateRet))//Retrieve build numner (8 digits)
                    {
                        if (dateRet < FeatureFlags.MinWebOfficeRestVersionDateNeeded  //Integration relevant
                              || dateRet < minimumDateRequired)//Server Implementation relevant
                        {
                                // The 500 in the ErrorDto repeats the thrown status; callers read
                                // the JSON for the VERSION_TOO_OLD code.
                                ErrorDto errorDto = new ErrorDto(
                                    "VERSION_TOO_OLD",
                                    GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_WO_TEST_CONNECTION_TOO_OLD"),
                                    (int)HttpStatusCode.InternalServerError);//Status code not used here... just in case
                                throw new ApiException((int)HttpStatusCode.InternalServerError, errorDto.ToJson(), errorDto.ToJson());
                        }
                    }

                }
            }
        }

        internal void ThrowExceptionOnTooOldVersionError(Parameter responseHeader, int minimumVersionRequired)
        {
            if (responseHeader != null)//No error if no header given
            {
                string responseHeaderStr = responseHeader.Value?.ToString();
                if (!string.IsNullOrEmpty(responseHeaderStr))
                {
                    long dateRet;
                    if (long.TryParse(
                            string.Join("", responseHeaderStr.Split('.').Select(nr => nr.AddZerosBeginning(3)))//Change 109.5.0.147 -> 109005000147 (xxx.x.x.xxx, always zero at the end and version shown with 3 decimals for future releases)                            
                        , out dateRet))
                    {
                        // The version fails if it is below either the global minimum or the
                        // caller's minimum.
                        if (dateRet < FeatureFlags.MinWebOfficeRestVersionNeeded  //Integration relevant
                              || dateRet < minimumVersionRequired)//Server Implementation relevant
                        {
                                ErrorDto errorDto = new ErrorDto(
                                    "VERSION_TOO_OLD",
                                    GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_WO_TEST_CONNECTION_TOO_OLD"),
                                    (int)HttpStatusCode.InternalServerError);//Status code not used here... just in case
                                throw new ApiException((int)HttpStatusCode.InternalServerError, errorDto.ToJson(), errorDto.ToJson());
                        }
                    }

                }
            }
        }
    }
}
