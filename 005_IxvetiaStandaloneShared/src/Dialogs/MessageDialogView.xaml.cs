/*
 * Code-behind for the message dialog window: centres it on screen when built and, once loaded,
 * focuses the input box if it is shown.
 */
using System.Windows;
using Ixvetia.Shared.Helper;

namespace Ixvetia.Standalone.Shared.Dialogs
{
    public partial class MessageDialogView
    {
        public MessageDialogView()
        {
            InitializeComponent();
            WindowHelper.CenterWindowOnScreen(this);
            Loaded += MessageDialogView_Loaded;
        }

        private void MessageDialogView_Loaded(object sender, RoutedEventArgs e) 
        {
            if (InputTextValue.IsVisible) 
            {
                InputTextValue.Focus();
                // Puts the caret after the last character, e.g. index 5 for five characters; null
                // text gives 0.
                InputTextValue.CaretIndex = InputTextValue.Text == null ? 0 : InputTextValue.Text.Length;
            }
        }
    }
}
