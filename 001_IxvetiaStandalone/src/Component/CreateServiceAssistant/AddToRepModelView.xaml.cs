namespace Ixvetia.Standalone.Component.CreateServiceAssistant
{
    using System.Windows.Controls;

    public partial class AddToRepModelView : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the logic is in AddToRepModelViewModel.
        /// </summary>
        public AddToRepModelView()
        {
            InitializeComponent();
        }
    }
}
