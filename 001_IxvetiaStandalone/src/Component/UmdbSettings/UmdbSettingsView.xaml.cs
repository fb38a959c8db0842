/*
 * Code-behind of the user-management settings view. Its password box handler passes each change on
 * to the service held in the view model's Model property.
 */
using System.Windows.Controls;
using Ixvetia.Standalone.Shared.Control;

namespace Ixvetia.Standalone.Component.UmdbSettings
{
    /// <summary>
    /// Interaction logic for UmdbSettingsView.xaml
    /// </summary>
    public partial class UmdbSettingsView : UserControl
    {
        public UmdbSettingsView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the PasswordChangedEventArgs to SetApplicationSettingsUMPassword, which is how a
        /// typed password reaches the service.
        /// </summary>
        private void IXVETIAPasswordBox_PasswordChanged(object sender, System.EventArgs e)
        {
            (DataContext as UmdbSettingsViewModel).Model.SetApplicationSettingsUMPassword(e as PasswordChangedEventArgs);
        }
    }
}
