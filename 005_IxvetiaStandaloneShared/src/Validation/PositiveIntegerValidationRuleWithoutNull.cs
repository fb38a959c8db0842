/*
 * Validation rule that accepts null or empty input. With ERR_0002 it rejects any text containing a
 * non-digit, and it rejects the exact text "0".
 */
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Shared.Validation
{
    public class PositiveIntegerValidationRuleWithoutNull : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value != null && !string.IsNullOrEmpty(value.ToString()))
            {
                Match match = new Regex("[^0-9]+").Match(value.ToString());

                if (match.Success)
                {
                    return new ValidationResult(false, GlobalisationHelper.LocaliseString("ERR_0002"));
                }

                // Only the single character "0" is caught; "00" or "000" contain only digits and
                // pass.
                if (value.ToString() == "0")
                {
                    return new ValidationResult(false, GlobalisationHelper.LocaliseString("ERR_0002"));
                }
            }

            return new ValidationResult(true, null);
        }
    }
}
