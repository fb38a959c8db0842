namespace Ixvetia.Standalone.Shared.Control
{
    using System;
    using Infragistics.Controls.Editors;

    public class DateTimeInput : XamDateTimeInput
    {
        protected override void OnTextChanged(string previousValue, string currentValue)
        {
            // Only 13-character text ending in Z is taken here; the Z is moved to the end and
            // parsed as UTC by DateTime.TryParse. All other text, and such text that does not parse,
            // follows the normal editor path.
            if (currentValue?.Length == 13 && currentValue?.EndsWith("Z") == true)
            {
                currentValue = currentValue.Replace("Z", "") + "Z";
                DateTime parsed;
                if (DateTime.TryParse(currentValue, out parsed))
                {
                    Value = parsed;
                    Text = currentValue;
                }
                else
                {
                    base.OnTextChanged(previousValue, currentValue);
                }
            }
            else
            {
                base.OnTextChanged(previousValue, currentValue);
            }
        }
    }
}
