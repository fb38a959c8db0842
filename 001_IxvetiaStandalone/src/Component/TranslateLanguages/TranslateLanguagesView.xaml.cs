/*
 * Code-behind that only loads the XAML layout of the translate-languages view; it holds no logic
 * of its own.
 */
using System.Windows.Controls;

namespace Ixvetia.Standalone.Component.TranslateLanguages
{
    /// <summary>
    /// Interaction logic for TranslateLanguagesView.xaml
    /// </summary>
    public partial class TranslateLanguagesView : UserControl
    {
        public TranslateLanguagesView()
        {
            InitializeComponent();
        }
    }
}
