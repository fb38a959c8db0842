/*
 * Turns the wizard's selected map service into a new service element below the map collection
 * node, then reports any failure and ends the wizard in every case.
 */
using System;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.AddArcGisServiceByWizard
{
	public partial class AddArcGisServiceByWizardViewModel
	{
		/// <summary>
		/// Adds the selected ArcGIS service below the map collection the wizard was opened on, shows it in the
		/// tree, then closes the wizard and unlocks the ribbon bars and the tree.
		/// </summary>
		private void AddSelectedService()
		{
			// Any failure while building or inserting the service becomes an error notification
			// instead of propagating.
			try
			{
				var service = new ArcGisServiceInformation
				{
					ServiceUrlRest = SelectedMapServiceUrl,
					ServiceNameRest = SelectedMapServiceName,
					ServiceUsername = SelectedMapServiceUsername,
					ServicePassword = SelectedMapServicePassword,
					IsDynamicServiceByTileInfo = SelectedMapServiceIsDynamicServiceByTileInfo
				};
				// CreateService returns a tuple whose first item is the new element; the
				// null-conditionals yield null when no tuple comes back or the collection node has
				// no element path.
				IXmlElement newXmlElement = new BralemexSchemaCreateGisServicesService().CreateService(ProjectConfiguration.BralemexSchema,
					ProjectConfiguration.XmlModel, service, MapCollectElement.ConfigurationProfile.ProjectLanguage, false, false, false, false,
					MapCollectElement.Element?.PathStringWithSlashes)?.Item1;
				// Refreshes the node's children, expands it, selects the new node and starts
				// document validation.
				MapCollectElement.ChildrenHasBeenCreated(newXmlElement);
				if (XmlTreeViewModel != null)
				{
					XmlTreeViewModel.HasChanges = true;
				}
			}
			catch (Exception ex)
			{
				MapCollectElement?.NotificationService?.ShowNotificationByException(NotificationType.Error, ex);
			}
			finally
			{
				// Runs whether insertion succeeded or failed, so the wizard never stays open with
				// the ribbon and tree locked or the window busy.
				DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
				{
					ClosedAction?.Invoke();
					AssistantFunctionService.UnlockAll(EventAggregator, ProjectConfiguration);
					DispatcherHelper.SetWindowBusyState(false);
				});
			}
		}
	}
}
