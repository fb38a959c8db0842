/*
 * Multi-binding converter that shows an element only when the first bound double is strictly
 * greater than the second. For example, 250 and 200 give Visible, while 200 and 200 give
 * Collapsed. Any count of values other than two also collapses it, and converting back is not
 * supported.
 */
using System;
using System.Globalization;
using System.Windows.Data;

#pragma warning disable 1591

namespace Ixvetia.Standalone.Shared.ToastNotifications
{
    public class ExceededHeightToVisibilityConverter : IMultiValueConverter
    {
        public object Convert (object [] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length != 2)
                return System.Windows.Visibility.Collapsed;
            // Values that are not boxed doubles, such as UnsetValue, leave the element collapsed.
            if (values[0] is double && values[1] is double && (double)values[0] > (double)values[1])
                return System.Windows.Visibility.Visible;
            return System.Windows.Visibility.Collapsed;
        }

        public object [] ConvertBack (object value, Type [] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException ();
        }
    }
}
