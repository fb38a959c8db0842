/*
 * Code-behind of the WPF control for selecting an existing map service. Its constructor only
 * builds the element tree from the XAML, and it holds no state or logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using Ixvetia.Shared.ArcGisApi;
using Ixvetia.Shared.Ipc.Dde;
using Ixvetia.Standalone.Shared.Application.Logging;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Globalisation;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.Shared.SecurityToken;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.ProjectLocation;
using Ixvetia.Shared.Constant;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Shared;
using Ixvetia.Standalone.Shared.Helper;
using Ixvetia.Shared.Version;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.Exceptions;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.Standalone.Shared.Wizard.MapService.Service;

namespace Ixvetia.Standalone.Shared.Wizard.MapService
{
	/// <summary>
	/// Interaktionslogik für SelectExistingMapServiceView.xaml
	/// </summary>
	public partial class SelectExistingMapServiceView : UserControl
	{
		public SelectExistingMapServiceView()
		{
			// InitializeComponent creates and connects the elements declared in the matching XAML
			// file. It must run before any named element is used, or the control stays empty.
			InitializeComponent();
		}
	}
}
