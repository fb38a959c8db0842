/*
 * Validation rule that accepts null or empty input. Otherwise it fails with ERR_0003 when the
 * value's text contains any character other than the digits 0 to 9.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Shared.Validation
{
    public class PositiveIntegerValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value != null)
            {
                if (!string.IsNullOrEmpty(value.ToString()))
                {
                    // The pattern matches any run of non-digits, so "12a" and "-5" fail while "0"
                    // and "007" pass.
                    Match match = new Regex("[^0-9]+").Match(value.ToString());
                    if (match.Success)
                    {
                        return new ValidationResult(false, GlobalisationHelper.LocaliseString("ERR_0003"));
                    }
                }
            }
            return new ValidationResult(true, null);
        }
    }
}
