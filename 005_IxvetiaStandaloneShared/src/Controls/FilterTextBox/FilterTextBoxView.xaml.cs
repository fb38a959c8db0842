/*
 * Code-behind for a filter text box user control; it only loads the XAML-defined layout in its
 * constructor.
 */
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Controls.FilterTextBox
{
    /// <summary>
    /// Interaktionslogik für FilterTextBoxView.xaml
    /// </summary>
    public partial class FilterTextBoxView : UserControl
    {
        public FilterTextBoxView()
        {
            InitializeComponent();
        }
    }

}
