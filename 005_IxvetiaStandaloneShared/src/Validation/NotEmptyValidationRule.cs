/*
 * WPF validation rule that fails with the localised ERR_0001 message when the value is null, an
 * empty string or not a string at all; whitespace passes.
 */
using System.Globalization;
using System.Windows.Controls;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Shared.Validation
{
    public class NotEmptyValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            var noContent = value as string;

            if (string.IsNullOrEmpty(noContent))
            {
                return new ValidationResult(false, GlobalisationHelper.LocaliseString("ERR_0001"));
            }

            return new ValidationResult(true, null);
        }
    }
}
