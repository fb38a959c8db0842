using System.Windows.Controls;

namespace Ixvetia.Standalone.Component.Project
{
    /// <summary>
    /// Logica di interazione per ProjectView.xaml
    /// </summary>
    public partial class ProjectView : UserControl
	{
		#region Public Constructors

		public ProjectView()
		{
			// Loads the XAML; Caliburn.Micro then binds ActiveItem and the popups by their x:Name.
			InitializeComponent();
		}

		#endregion Public Constructors
	}
}
