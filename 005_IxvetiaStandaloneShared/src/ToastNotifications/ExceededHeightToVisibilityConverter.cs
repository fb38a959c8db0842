using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Ixvetia.Standalone.Shared.ToastNotifications
{
	// ReSharper disable once ClassNeverInstantiated.Global
	/// <summary>
	/// Mehrwert Converter zur Ermittlung ob das Höhenlimit überschritten wurde
	/// </summary>
	public class ExceededHeightToVisibilityConverter : IMultiValueConverter
	{
		/// <summary>
		/// Shows the element only when the first height is strictly greater than the second. Equal
		/// heights stay collapsed, and so does any count other than two.
		/// </summary>
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (values.Length != 2)
			{
				return Visibility.Collapsed;
			}
			// Values that are not boxed doubles leave the element collapsed.
			if (values[0] is double && values[1] is double && (double)values[0] > (double)values[1])
			{
				return Visibility.Visible;
			}
			return Visibility.Collapsed;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
