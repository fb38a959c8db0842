/*
 * Validation rule built on IsWebOfficeUrlOk, which is public and static so it can be called on its
 * own. Null, empty or non-string values pass the rule, but the helper returns false for null or
 * empty input.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Shared.Validation
{
    public class WOUrlValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var url = value as string;

            if (url != null && !string.IsNullOrEmpty(url) && !IsWebOfficeUrlOk(url))
            {
                return new ValidationResult(false, GlobalisationHelper.LocaliseString("ERR_0006"));
            }

            return new ValidationResult(true, null);
        }

        public static bool IsWebOfficeUrlOk(string url)
        {
            if (url == null || string.IsNullOrEmpty(url))
                return false;

            return Uri.IsWellFormedUriString(url, UriKind.Absolute) &&
                   (url.Contains("http://") || (url.Contains("https://")
                                                && !url.EndsWith("A01.aspx")
                                                && !url.EndsWith("B02.aspx")
                                                && !url.EndsWith("B07.aspx")
                                                ));
        }
    }
}
