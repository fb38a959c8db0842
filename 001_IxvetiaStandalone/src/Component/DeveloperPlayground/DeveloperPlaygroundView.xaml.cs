namespace Ixvetia.Standalone.Component.DeveloperPlayground
{
    using System.Windows.Controls;

    public partial class DeveloperPlaygroundView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in DeveloperPlaygroundViewModel.
        /// </summary>
        public DeveloperPlaygroundView()
        {
            InitializeComponent();
        }
    }
}
