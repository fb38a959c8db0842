/*
 * Decides whether a context menu entry passes a text filter in a WPF multi-binding. The bound
 * values are the entry text, the filter and an optional list of menu elements. The filter is
 * lower-cased and matched as a substring of the entry text, then of the sub-element texts of each
 * element whose text equals the entry text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;
using Ixvetia.Shared.ContextMenu;

namespace Ixvetia.Shared.Converter {
    public class ContainsTextConverter : IMultiValueConverter {
        public object Convert(object[] values, Type targetType, object parameter,
            CultureInfo culture) {
            // With fewer than two bound values it throws, listing the values received, rather than
            // returning false.
            if (values.Length < 2) {
                throw new Exception("The binding declaration does not provide enought children: " +
                                    string.Join(", ", values.Select(x => x?.ToString())));
            }

            // A value that is not a string becomes null through the as cast, so it never matches.
            var currentText = (values[0] as string);
            var filter      = (values[1] as string);

            // First execute the call if it's empty. The filter specifies to not filter when it's empty.
            if (string.IsNullOrEmpty(filter)) {
                return true;
            }

            // Check then against the root level entry.
            if (currentText?.ToLower().Contains(filter?.ToLower()) == true) {
                return true;
            }

            // Example: entry "File" with filter "sav" passes when a listed element with Text
            // "File" has a sub-element "Save".
            if (currentText != null && values.Length > 2
                                    && values[2] is List<ContextMenuElement> elements) {
                return (from element in elements where
                                 string.Equals(element?.Text, currentText)
                        select element?.SubContextMenuElements)
                               .Where(subElements => subElements != null)
                               .Any(subElements => subElements.Any(element => {
                                    if (element == null) { return false; }
                                    return element.Text?.ToLower().Contains(filter?.ToLower()) == true;
                                }));
            }

            // Nothing matched, return always false
            return false;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter,
            CultureInfo culture) {
            // Only one-way bindings are supported.
            throw new NotImplementedException();
        }
    }
}
