/*
 * Code-behind that only loads the XAML layout of the page for choosing a configuration; all
 * behaviour sits in its view model.
 */
using System.Windows.Controls;

namespace Ixvetia.Standalone.Component.TranslateLanguages
{
    /// <summary>
    /// Interaction logic for TranslateLanguagesChooseConfigurationView.xaml
    /// </summary>
    public partial class TranslateLanguagesChooseConfigurationView : UserControl
    {
        public TranslateLanguagesChooseConfigurationView()
        {
            InitializeComponent();
        }
    }
}
