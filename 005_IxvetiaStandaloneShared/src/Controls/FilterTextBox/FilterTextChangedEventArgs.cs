/*
 * Event data holding a single settable filter string.
 */
namespace Ixvetia.Standalone.Shared.Controls.FilterTextBox
{
    public class FilterTextChangedEventArgs
    {
        public string FilterText { get; set; }
    }
}
