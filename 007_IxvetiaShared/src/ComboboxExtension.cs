/*
 * Keeps a ComboBox from sitting with no selection once the attached DefaultValue is non-null, by
 * hooking SelectionChanged and, before load, a one-shot Loaded handler. Both handlers fall back to
 * the first item; the string value itself is never read, only whether it is null.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixvetia.Shared;

public class ComboboxExtension {
    public static readonly DependencyProperty DefaultValueProperty =
        DependencyProperty.RegisterAttached("DefaultValue", typeof(string), typeof(ComboboxExtension),
            new PropertyMetadata(null, OnDefaultValueChanged));

    public static string GetDefaultValue(DependencyObject o) {
        return o?.GetValue(DefaultValueProperty) as string;
    }

    public static void SetDefaultValue(DependencyObject o, string value) {
        o?.SetValue(DefaultValueProperty, value);
    }

    private static void OnDefaultValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
        var comboBox = d as ComboBox;
        if (comboBox == null) {
            return;
        }

        // Always remove to prevent uncessary subscribe
        comboBox.SelectionChanged -= ComboBox_SelectionChanged;

        // Setting the value back to null leaves the box unsubscribed, which switches the restore
        // behaviour off.
        if (e.NewValue != null) {
            comboBox.SelectionChanged += ComboBox_SelectionChanged;

            // A box that has already loaded gets no initial selection here; only selections lost
            // later are restored.
            if (!comboBox.IsLoaded) {
                comboBox.Loaded += ComboBox_Loaded;
            }
        }
    }

    private static void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e) {
        var comboBox = sender as ComboBox;

        // Means we lost our selection so lets restore it
        if (e.AddedItems.Count == 0 && e.RemovedItems.Count > 0 && comboBox.HasItems) {
            // Restoring picks index 0, not the attached value. With no items left, nothing is set.
            comboBox.SelectedIndex = 0;
        }
    }

    private static void ComboBox_Loaded(object sender, System.EventArgs e) {
        var comboBox = sender as ComboBox;

        // Always remove to prevent uncessary subscribe
        comboBox.Loaded -= ComboBox_Loaded;

        // Lets initialize it to our default value.
        if (comboBox.SelectedValue == null && comboBox.HasItems) {
            comboBox.SelectedIndex = 0;
        }
    }
}
