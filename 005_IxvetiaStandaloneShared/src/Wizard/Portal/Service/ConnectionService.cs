/*
 * Loads a map for a service URL by asking the WCF connection manager twice: once through
 * GetMapByArcMapArcGisPro with only the URL, and once through QueryHttpServices with the HTTP
 * instance and full service info. The first map is the result when it exists. The HTTP map is the
 * fallback when there is no first map; otherwise it is used only to report errors and to compare
 * layer paths. The window busy state is raised around both calls and cleared before the results
 * are examined.
 */
using System;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.Globalisation;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Bralemex.Model;

namespace Ixvetia.Standalone.Shared.Wizard.Portal.Service
{
	public class ConnectionService
	{
		public Map LoadMap(ConfigurationProfile configurationProfile, INotificationService notificationService, IWcfConnectionManager wcfConnectionManager, Guid HttpInstanceId, string totalUrl, PublisherUser selectedPublisherUser)
		{
			// Wraps the URL and the publisher user's name and decrypted password into an
			// ArcGisServiceInfo, so both overloads share one path.
			return LoadMap(configurationProfile, notificationService, wcfConnectionManager, HttpInstanceId, new ArcGisServiceInfo(totalUrl, selectedPublisherUser.Username, selectedPublisherUser.PasswordDecrypted));
		}

		public Map LoadMap(ConfigurationProfile configurationProfile, INotificationService notificationService, IWcfConnectionManager wcfConnectionManager, Guid HttpInstanceId, BaseServiceInfo info)
		{
			DispatcherHelper.SetWindowBusyState(true);

			try
			{
				//
				// -1- Get meta-/configureationdata
				//
				var tmpMap = wcfConnectionManager
								.WcfConnectionManagerCommands
								.GetMapByArcMapArcGisPro(
									configurationProfile,
									info.Url);

				//
				// -2- Get all information for configuration
				//
				var map = wcfConnectionManager.WcfConnectionManagerCommands.QueryHttpServices(configurationProfile, HttpInstanceId, info);

				DispatcherHelper.SetWindowBusyState(false);

				//
				// -3- Create map by meta-/configuration data
				//
				if (tmpMap == null)
				{
					if (!string.IsNullOrEmpty(map.ErrorMessage))
					{
						throw new ApiException(map.ErrorMessage ?? string.Empty);
					}

					return map;
				}
				else if (!string.IsNullOrEmpty(tmpMap.ErrorMessage))
				{
					throw new ApiException(tmpMap.ErrorMessage ?? string.Empty);
				}

				if (map != null)
				{
					// An HTTP-side error does not stop loading: the first map is still returned,
					// and the error is only shown as a notification.
					if (map.HasError)
					{
						notificationService.ShowNotificationByMessage(NotificationType.Error, GlobalisationHelper.LocaliseString(StringRes.Dlg_ErrorTemplate) + StringRes.Dlg_Label_ErrorOpening_Colon + map.ErrorMessage);
					}
					else
					{
						ShowNotificationLayersIsEmpty(notificationService, tmpMap, map);
					}
				}

				return tmpMap;
			}
			catch (Exception ex)
			{
				// Every exception from the try block lands here, including the ApiExceptions
				// thrown above. Each reaches the caller rewrapped with the localised error
				// template and opening label in front of its message.
				DispatcherHelper.SetWindowBusyState(false);

				throw new ApiException(GlobalisationHelper.LocaliseString(StringRes.Dlg_ErrorTemplate) + StringRes.Dlg_Label_ErrorOpening_Colon + ex.Message);
			}
		}

		private void ShowNotificationLayersIsEmpty(INotificationService notificationService, Map tmpMap, Map map)
		{
			// Layers are compared by their full path joined with the split character, and
			// annotation sublayers are left out on both sides.
			var tmpLayers = tmpMap.Layers
							.Where(layer => !(layer is AnnotationSubLayer))
							.Select(layer => string.Join(StringRes.Sys_SplitChar, layer.TotalPath))
							.ToList();

			var mapLayers = map.Layers
							.Where(layer => !(layer is AnnotationSubLayer))
							.Select(layer => string.Join(StringRes.Sys_SplitChar, layer.TotalPath))
							.ToList();

			// The check is a count plus two-way containment. For example, {a/b, a/c} against {a/b}
			// differs in count and warns, while [x, x, y] against [x, y, y] has equal counts and
			// mutual containment, so no notice is shown.
			if (tmpLayers.Count != mapLayers.Count || !tmpLayers.All(layer => mapLayers.Contains(layer)) || !mapLayers.All(layer => tmpLayers.Contains(layer)))
			{
				notificationService.ShowNotificationByMessage(NotificationType.Error, GlobalisationHelper.LocaliseString(StringRes.Dlg_LayersEmpty));
			}
		}
	}
}
