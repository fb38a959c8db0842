/*
 * Code-behind for the support package view; its constructor only loads the XAML-defined content
 * through InitializeComponent.
 */
namespace Ixvetia.Standalone.Component.CreateSupportPackage
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CreateSupportPackageView.xaml
    /// </summary>
    public partial class CreateSupportPackageView : UserControl
    {
        public CreateSupportPackageView()
        {
            this.InitializeComponent();
        }
    }
}
