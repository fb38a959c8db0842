namespace Ixvetia.Standalone.Component.PasswordEncryptionTool
{
    using System.Windows.Controls;

    public partial class PasswordEncryptionToolView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in PasswordEncryptionToolViewModel.
        /// </summary>
        public PasswordEncryptionToolView()
        {
            InitializeComponent();
        }
    }
}
