/*
 * Rejects WebOffice servers whose WebOffice-Build or WebOffice-Version response header reports a
 * value below the required minimum. ThrowExceptionOnError checks the build first, then the
 * version. Each check compares against both a FeatureFlags minimum and the caller's minimum, and
 * fails with ApiException 500 whose message and content are the same VERSION_TOO_OLD ErrorDto
 * JSON. A missing, empty or unparsable header passes without error.
 */
using System.Linq;
using RestSharp;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.WebOffice.Rest.Client;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.WebOffice.Rest.Authentification
{
    public class VersionInterceptor
    {
        internal void ThrowExceptionOnError(IRestResponse response, int minimumVersionRequired, int minimumDateRequired)
        {
            // Header names match case-sensitively, and the first match is used.
            var buildHeader = response.Headers.FirstOrDefault(h => string.Equals(h.Name, "WebOffice-Build"));
            var versionHeader = response.Headers.FirstOrDefault(h => string.Equals(h.Name, "WebOffice-Version"));

            ThrowExceptionOnTooOldBuildError(buildHeader, minimumDateRequired);
            ThrowExceptionOnTooOldVersionError(versionHeader, minimumVersionRequired);
        }

        internal void ThrowExceptionOnTooOldBuildError(Parameter responseHeader, int minimumDateRequired)
        {
            if (responseHeader != null)
            {
                var versionString = responseHeader.Value?.ToString();
                if (!string.IsNullOrEmpty(versionString) &&
                    int.TryParse(versionString.Split('-')[0], out var dayVersion))
                {
                    // Falling below either minimum is enough, so the higher of the two is the
                    // limit in effect.
                    if (dayVersion < FeatureFlags.MinWebOfficeRestVersionDateNeeded ||
                        dayVersion < minimumDateRequired)
                    {
                        var errorDto = new ErrorDto("VERSION_TOO_OLD",
                            GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_WO_TEST_CONNECTION_TOO_OLD"), 500);
                        throw new ApiException(500, errorDto.ToJson(), errorDto.ToJson());
                    }
                }
            }
        }

        internal void ThrowExceptionOnTooOldVersionError(Parameter responseHeader, int minimumVersionRequired)
        {
            if (responseHeader != null)
            {
                var versionString = responseHeader.Value?.ToString();
                if (!string.IsNullOrEmpty(versionString))
                {
                    // Each dot-separated part goes through AddZerosBeginning(3) and the parts are
                    // joined. With three-digit parts, "4.2.17" gives 4002017. Four parts give a
                    // twelve-digit number beyond the int range, so the number is read as a long.
                    if (long.TryParse(string.Join(
                            "",
                            versionString.Split('.').Select(nr => nr.AddZerosBeginning(3)).ToList()),
                        out var version))
                    {
                        // Same rule as the build check: the padded number must reach both
                        // minimums.
                        if (version < FeatureFlags.MinWebOfficeRestVersionNeeded || version < minimumVersionRequired)
                        {
                            var errorDto = new ErrorDto("VERSION_TOO_OLD",
                                GlobalisationHelper.LocaliseString("APPLICATION_SETTINGS_WO_TEST_CONNECTION_TOO_OLD"),
                                500);
                            throw new ApiException(500, errorDto.ToJson(), errorDto.ToJson());
                        }
                    }
                }
            }
        }
    }
}
