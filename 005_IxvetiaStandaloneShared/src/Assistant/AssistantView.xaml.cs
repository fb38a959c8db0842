using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Assistant
{
	/// <summary>
	/// Interaction logic for AssistantView.xaml
	/// </summary>
	public partial class AssistantView : UserControl
    {
        /// <summary>
        /// The CurrentPage content control is bound by Caliburn.Micro's naming convention.
        /// </summary>
        public AssistantView()
        {
            InitializeComponent();
        }
    }
}
