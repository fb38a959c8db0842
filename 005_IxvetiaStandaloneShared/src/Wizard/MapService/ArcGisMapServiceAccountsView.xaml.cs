/*
 * Code-behind of a WPF user control that only loads its XAML layout in the constructor.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Ixvetia.Standalone.Shared.Wizard.MapService
{
	/// <summary>
	/// Interaktionslogik für ArcGisMapServiceAccountsView.xaml
	/// </summary>
	public partial class ArcGisMapServiceAccountsView : UserControl
	{
		public ArcGisMapServiceAccountsView()
		{
			InitializeComponent();
		}
	}
}
