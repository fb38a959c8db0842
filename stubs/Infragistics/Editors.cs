// Stand-in for the Infragistics WPF date/time editor (Infragistics.Controls.Editors): a text box that parses
// its text into Value.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Infragistics.Controls.Editors
{
    public class XamDateTimeInput : TextBox
    {
        public static readonly DependencyProperty ValueProperty =
            DependencyProperty.Register(nameof(Value), typeof(object), typeof(XamDateTimeInput),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public object Value
        {
            get => GetValue(ValueProperty);
            set => SetValue(ValueProperty, value);
        }

        private string _previousText = string.Empty;

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            var previous = _previousText;
            _previousText = Text;
            OnTextChanged(previous, Text);
        }

        /// <summary>Called with the old and the new text; parses the new text into Value.</summary>
        protected virtual void OnTextChanged(string previousValue, string currentValue)
        {
            if (DateTime.TryParse(currentValue, CultureInfo.CurrentCulture, DateTimeStyles.None, out var value))
            {
                Value = value;
            }
        }
    }
}
