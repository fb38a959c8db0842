/*
 * Builds the state for an error box: a localised error message plus, depending on the map error
 * type, a certificate-import URL, a flag, or a logging URL, each pointing at a page of the
 * configured WebOffice site. Reset is the entry point; its overloads funnel into the five-argument
 * form, which sets these values through private setters that each raise change notifications. The
 * open methods launch the stored URLs only when they are non-empty. UpdateProperties re-announces
 * every bindable property, including the derived IsHasError and IsServiceNotLoadedYet, which have
 * no setters of their own.
 */
using System;
using Caliburn.Micro;
using Ixvetia.Shared;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Shared.Helper;
using Ixvetia.Globalisation.Helper;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Shared.Controls.WebOfficeErrorBox
{
    public class WebOfficeErrorBoxViewModel : GlobalisedScreen
    {
        /// <summary>
        /// Public backing field; writing it directly skips UpdateProperties, so bound views are not
        /// notified.
        /// </summary>
        public bool _IsWOCertificateErrorWithHttpsUrl;
        private string _ServiceErrorMessage;
        /// <summary>
        /// Public backing field for Error; direct writes also bypass notification.
        /// </summary>
        public MapErrorType? _Error;
        private string _WebOfficeCertificateImportURL = string.Empty;
        private string _WebOfficeLoggingUrl = string.Empty;

        public bool IsWOCertificateErrorWithHttpsUrl
        {
            get
            {
                return _IsWOCertificateErrorWithHttpsUrl;
            }
            private set
            {
                _IsWOCertificateErrorWithHttpsUrl = value;
                UpdateProperties();
            }
        }


        public string WebOfficeCertificateImportURL
        {
            get
            {
                return _WebOfficeCertificateImportURL;
            }
            private set
            {
                _WebOfficeCertificateImportURL = value;
                UpdateProperties();
            }
        }

        public string WebOfficeLoggingUrl
        {
            get
            {
                return _WebOfficeLoggingUrl;
            }
            private set
            {
                _WebOfficeLoggingUrl = value;
                UpdateProperties();
            }
        }

        public string ServiceErrorMessage
        {
            get
            {
                return _ServiceErrorMessage;
            }
            private set
            {
                _ServiceErrorMessage = value;
                UpdateProperties();
            }
        }

        public MapErrorType? Error
        {
            get
            {
                return _Error;
            }
            set
            {
                _Error = value;
                UpdateProperties();
            }
        }

        /// <summary>
        /// True whenever a message is set; Reset with an empty message clears it to null, which
        /// turns this false.
        /// </summary>
        public bool IsHasError
        {
            get
            {
                return !string.IsNullOrEmpty(ServiceErrorMessage);
            }
        }

        public bool IsServiceNotLoadedYet
        {
            get
            {
                // True either when Error was set to ServiceItemNotLoaded or when the message text
                // contains that enum name.
                return Error == MapErrorType.ServiceItemNotLoaded || ServiceErrorMessage?.Contains(MapErrorType.ServiceItemNotLoaded.ToString()) == true;
            }
        }

        public void Reset()
        {
            // A null message takes the early-return path, so only ServiceErrorMessage is cleared;
            // the URLs and the flag keep their previous values.
            Reset(null, null);
        }

        public void Reset(ConfigurationProfile configurationProfile, string errorMessage, bool addErrorDescription = true)
        {
            Reset(configurationProfile, errorMessage, null, null, addErrorDescription);
        }

        /// <summary>
        /// The error argument only shapes the message and URLs; it is not stored in Error, which
        /// callers set separately.
        /// </summary>
        public void Reset(ConfigurationProfile configurationProfile, string errorMessage, string url, MapErrorType? error, bool addErrorDescription = true)
        {
            if (string.IsNullOrEmpty(errorMessage))
            {
                ServiceErrorMessage = null;
                return;
            }

            // With no profile or WOUrl this is null, and interpolation turns it into an empty
            // string, so the link starts at checkcertificate.aspx.
            var webOfficeUrl = configurationProfile?.WOUrl?.AddCharsAtEndIfMissing("/");

            var generatedWebOfficeMapTaskSetupUrl = $"{webOfficeUrl}checkcertificate.aspx?&password={UrlHelper.UrlEncode(configurationProfile?.WOAdminPassword)}";

            // Cleared before the branch below so a previous import link or flag does not carry
            // over to a new error; WebOfficeLoggingUrl is not cleared here.
            WebOfficeCertificateImportURL = string.Empty;

            IsWOCertificateErrorWithHttpsUrl = false;

            // The code suffix is added only if the message does not already carry the error key,
            // e.g. error WebOfficeCannotOpenSite with message "Timeout" gives " (code:
            // WebOfficeCannotOpenSite)".
            string optionalErrorCodeInMessage = error.HasValue && !errorMessage.Contains(string.Format("Error.MapErrorType.{0}", error)) ? $" (code: {error})" : string.Empty;

            // With addErrorDescription, the localised "Error.Error" text is prefixed to the
            // message and code suffix; otherwise the raw message is kept and the suffix is
            // dropped.
            ServiceErrorMessage = addErrorDescription ? $"{GlobalisationHelper.LocaliseString("Error.Error", null)}: {errorMessage}{optionalErrorCodeInMessage}" : errorMessage;

            if
                (
                    error == MapErrorType.WebOfficeCannotOpenSite
                    || error == MapErrorType.WebOfficeCannotOpenSite_HttpNotSupported
                )
            {
                // IsHttpsUrl is compared with true, so a null result counts as not HTTPS; an HTTPS
                // url yields an import link built from the server part of url, otherwise only the
                // flag is raised.
                if (UrlHelper.IsHttpsUrl(url) == true)
                {
                    WebOfficeCertificateImportURL = $"{generatedWebOfficeMapTaskSetupUrl}&url={ArcGisServerUrlHelper.ExtractArcGisServerNameUrl(url)}&import=1";
                }
                else
                {
                    IsWOCertificateErrorWithHttpsUrl = true;
                }
            }
            else if (error != null)
            {
                // Any other non-null error gets a link to the same page with the WCF logging query
                // parameters; a null error leaves WebOfficeLoggingUrl untouched.
                WebOfficeLoggingUrl = $"{generatedWebOfficeMapTaskSetupUrl}&logWcf=current&logLevelWcf=debug";
            }

            // Each private setter above already notified; this final call refreshes everything
            // once more after all values are in place.
            UpdateProperties();
        }

        public void OpenWebOfficeCheckCertificateTool()
        {
            // Does nothing unless the last Reset built an import link.
            if (!string.IsNullOrEmpty(WebOfficeCertificateImportURL))
            {
                OpenWebOfficeUrl(WebOfficeCertificateImportURL);
            }
        }

        public void OpenWebOfficeLogging()
        {
            if (!string.IsNullOrEmpty(WebOfficeLoggingUrl))
            {
                OpenWebOfficeUrl(WebOfficeLoggingUrl);
            }
        }

        private void OpenWebOfficeUrl(string url)
        {
            UrlHelper.OpenURL(url);
        }

        /// <summary>
        /// Raises notifications for all seven bindable properties; the derived IsHasError and
        /// IsServiceNotLoadedYet are refreshed only through this call.
        /// </summary>
        public void UpdateProperties()
        {
            NotifyOfPropertyChange(() => ServiceErrorMessage);
            NotifyOfPropertyChange(() => Error);
            NotifyOfPropertyChange(() => WebOfficeCertificateImportURL);
            NotifyOfPropertyChange(() => IsHasError);
            NotifyOfPropertyChange(() => IsWOCertificateErrorWithHttpsUrl);
            NotifyOfPropertyChange(() => WebOfficeLoggingUrl);
            NotifyOfPropertyChange(() => IsServiceNotLoadedYet);
        }
    }
}
