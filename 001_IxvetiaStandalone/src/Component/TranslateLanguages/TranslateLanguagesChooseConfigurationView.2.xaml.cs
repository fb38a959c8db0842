using System.Windows.Controls;

namespace Ixvetia.Standalone.Component.TranslateLanguages
{
    /// <summary>
    /// Choose translate languages configuration view.
    /// </summary>
    public partial class TranslateLanguagesChooseConfigurationView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TranslateLanguagesChooseConfigurationView" /> class.
        /// </summary>
        public TranslateLanguagesChooseConfigurationView()
        {
            // Loads the XAML markup and creates its named elements; nothing in the view is usable
            // before this call returns.
            InitializeComponent();
        }

    }
}
