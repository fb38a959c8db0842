namespace Ixvetia.Standalone.Component.ProjectConfiguration.AddArcGisServiceByWizard
{
    using System.Windows.Controls;

    /// <summary>
    /// The view for adding an ArcGIS service by wizard.
    /// </summary>
    /// <seealso cref="UserControl" />
    public partial class AddArcGisServiceByWizardView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AddArcGisServiceByWizardView"/> class.
        /// </summary>
        public AddArcGisServiceByWizardView()
        {
            // Loads the XAML, whose ContentControl Caliburn.Micro binds by name to the view
            // model's ArcGisMapServicesViewModel property, so renaming either breaks the embedded
            // screen.
            this.InitializeComponent();
        }
    }
}
