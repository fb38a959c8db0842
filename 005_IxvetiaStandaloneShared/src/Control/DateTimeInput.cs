namespace Ixvetia.Standalone.Shared.Control
{
    using System;
    using Infragistics.Controls.Editors;

    public class DateTimeInput : XamDateTimeInput
    {
        protected override void OnTextChanged(string previousValue, string currentValue)
        {
            // Only 13-character text ending in Z is taken here; the Z is moved to the end and
            // parsed as UTC by DateTime.Parse. All other text follows the normal editor path.
            if (currentValue?.Length == 13 && currentValue?.EndsWith("Z") == true)
            {
                currentValue = currentValue.Replace("Z", "") + "Z";
                Value = DateTime.Parse(currentValue);
                Text = currentValue;
            }
            else
            {
                base.OnTextChanged(previousValue, currentValue);
            }
        }
    }
}
