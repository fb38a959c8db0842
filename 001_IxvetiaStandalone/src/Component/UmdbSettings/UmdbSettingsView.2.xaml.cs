using Ixvetia.Standalone.Shared.Control;
using System;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Component.UmdbSettings
{
    /// <summary>
    /// The view for the user management database settings.
    /// </summary>    
    public partial class UmdbSettingsView : UserControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="UmdbSettingsView" /> class.
        /// </summary>
        public UmdbSettingsView()
        {
            // InitializeComponent loads the XAML and wires its handlers, so the password box event
            // can only fire after this call.
            InitializeComponent();
        }
        #endregion

        #region Events
        /// <summary>
        /// Handler takes EventArgs and casts to PasswordChangedEventArgs, so other args arrive as
        /// null; a DataContext that isn't the view model throws here.
        /// </summary>
        private void IXVETIAPasswordBox_PasswordChanged(object sender, EventArgs e)
        {
            (DataContext as UmdbSettingsViewModel).Model.SetApplicationSettingsUMPassword(e as PasswordChangedEventArgs);
        }
        #endregion
    }
}
