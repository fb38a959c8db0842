using System.Windows.Controls;

namespace Ixvetia.Standalone.Component.TranslateLanguages
{
    /// <summary>
    /// The view for the translate languages dialog.
    /// </summary>
    public partial class TranslateLanguagesView : UserControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TranslateLanguagesView" /> class.
        /// </summary>
        public TranslateLanguagesView()
        {
            // Builds the dialog's element tree from XAML; this view has no code-behind logic
            // beyond loading it.
            InitializeComponent();
        }
    }
}
