/*
 * Wraps a TakeTocFromServiceViewModel in a dialog screen and, on the UI thread, either shows that
 * screen through the window manager or closes the wrapped view model when the triggering connector
 * event is stale.
 */
using System.Windows;

using Caliburn.Micro;
using Ixvetia.ArcGisApi.Model.Events;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.TakeTocFromService
{
	public class TakeTocFromServiceDialogViewModel : GlobalisedScreen
	{
		public TakeTocFromServiceDialogViewModel(TakeTocFromServiceViewModel takeTocFromServiceViewModel)
		{
			TakeTocFromServiceViewModel = takeTocFromServiceViewModel;
		}

		public TakeTocFromServiceViewModel TakeTocFromServiceViewModel { get; private set; }

		internal void ShowDialog(IWindowManager WindowManager, ConnectorActionEvent connectorEvent)
		{
			DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
			{
				// A stale event is one that IsEventOlderThan reports as older than three seconds;
				// no dialog is shown for it.
				if (connectorEvent.IsEventOlderThan(System.TimeSpan.FromSeconds(3)) == true)
				{
					TakeTocFromServiceViewModel.Close();
				}
				else
				{
					WindowManager.ShowDialogAsync(this);
				}
			});
		}
	}
}
