/*
 * WPF user control code-behind whose only work is loading the layout defined in its XAML file.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Ixvetia.Shared.NotificationService;

namespace Ixvetia.Standalone.Shared.Wizard.MapService
{
	/// <summary>
	/// Interaktionslogik für ArcGisMapServicesView.xaml
	/// </summary>
	public partial class ArcGisMapServicesView : UserControl
	{
		public ArcGisMapServicesView()
		{
			InitializeComponent();
		}
	}
}
