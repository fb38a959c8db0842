using System;
using System.Globalization;
using System.Windows.Controls;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Shared.Validation
{
    public class WOAdminWebUrlValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var url = value as string;

            if (url != null && !string.IsNullOrEmpty(url))
            {
                // Contains searches the whole string, not just its start.
                var result = Uri.IsWellFormedUriString(url, UriKind.Absolute) &&
                             (url.Contains("http://") || url.Contains("https://"));

                if (result == false)
                {
                    return new ValidationResult(false, GlobalisationHelper.LocaliseString("ERR_0006"));
                }
            }

            return new ValidationResult(true, null);
        }
    }
}
