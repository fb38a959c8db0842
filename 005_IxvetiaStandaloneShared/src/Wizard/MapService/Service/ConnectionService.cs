/*
 * Loads a map description for a service URL through the WCF connection manager while the window
 * shows a busy state. Two maps are fetched: one through GetMapByArcMapArcGisPro and one through
 * QueryHttpServices. If the first is null, the query result is returned. Otherwise the first is
 * returned, with a warning if the query failed or its layer paths differ. Failures reach the
 * caller as ApiException with a localised prefix.
 */
using System;
using System.Linq;
using System.Windows;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.ServiceInfo;
using Ixvetia.ArcGisApi.WcfClient;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.Version;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Bralemex.Model;

namespace Ixvetia.Standalone.Shared.Wizard.MapService.Service
{
	public class ConnectionService
	{
		/// <summary>
		/// Builds an ArcGisServiceInfo from the URL and the selected user's name and decrypted
		/// password, then delegates to the overload below.
		/// </summary>
		public Map LoadMap(ConfigurationProfile configurationProfile, INotificationService notificationService, IWcfConnectionManager wcfConnectionManager, Guid HttpInstanceId, string totalUrl, PublisherUser selectedPublisherUser)
		{
			return LoadMap(configurationProfile, notificationService, wcfConnectionManager, HttpInstanceId, new ArcGisServiceInfo(totalUrl, selectedPublisherUser.Username, selectedPublisherUser.PasswordDecrypted));
		}

		public Map LoadMap(ConfigurationProfile configurationProfile, INotificationService notificationService, IWcfConnectionManager wcfConnectionManager, Guid HttpInstanceId, BaseServiceInfo info)
		{
			DispatcherHelper.SetWindowBusyState(true);
			try
			{
				Map calibratedMap = wcfConnectionManager.WcfConnectionManagerCommands.GetMapByArcMapArcGisPro(configurationProfile, info.Url);

				Map map = wcfConnectionManager.WcfConnectionManagerCommands.QueryHttpServices(configurationProfile, HttpInstanceId, info);
				// Cleared here on success; the catch block clears it when either call throws
				// before this point.
				DispatcherHelper.SetWindowBusyState(false);

				// With no calibrated map, the query result is used, and its error message, if any,
				// is raised.
				if (calibratedMap == null)
				{
					if (!string.IsNullOrEmpty(map.ErrorMessage))
					{
						throw new ApiException(map.ErrorMessage ?? string.Empty);
					}
					return map;
				}
				// These throws happen inside the try, so the catch wraps them again, and the
				// caller sees the parse-failure text followed by this message.
				if (!string.IsNullOrEmpty(calibratedMap.ErrorMessage))
				{
					throw new ApiException(calibratedMap.ErrorMessage ?? string.Empty);
				}
				// The calibrated map is returned in every case below. The query result only
				// decides which warning is shown, if any.
				if (map != null)
				{
					if (map.HasError)
					{
						notificationService.ShowNotificationByMessage(NotificationType.Warning, GlobalisationHelper.LocaliseString(StringResources.ConfigurationFileCouldNotBeParsed) + VersionNumberConstants.NewLine + map.ErrorMessage);
					}
					else
					{
						CompareCalibratedMapWithMap(notificationService, calibratedMap, map);
					}
				}

				return calibratedMap;

			}
			catch (Exception ex)
			{
				DispatcherHelper.SetWindowBusyState(false);
				throw new ApiException(GlobalisationHelper.LocaliseString(StringResources.ConfigurationFileCouldNotBeParsed) + VersionNumberConstants.NewLine + ex.Message);
			}
		}

		/// <summary>
		/// Compares layer paths, excluding AnnotationSubLayer, joined with the path separator.
		/// Lists [a, b] and [b, a] match, while [a, b] and [a] trigger the warning. Duplicate paths
		/// can hide differences, which is why the counts are also checked.
		/// </summary>
		private void CompareCalibratedMapWithMap(INotificationService notificationService, Map calibratedMap, Map map)
		{
			var calibratedPaths = calibratedMap.Layers.Where(o => !(o is AnnotationSubLayer)).Select(o => string.Join(VersionNumberConstants.PathSeparator, o.TotalPath)).ToList();
			var mapPaths = map.Layers.Where(o => !(o is AnnotationSubLayer)).Select(o => string.Join(VersionNumberConstants.PathSeparator, o.TotalPath)).ToList();
			if (calibratedPaths.Count != mapPaths.Count || !calibratedPaths.All(o => mapPaths.Contains(o)) || !mapPaths.All(o => calibratedPaths.Contains(o)))
			{
				notificationService.ShowNotificationByMessage(NotificationType.Warning, GlobalisationHelper.LocaliseString(StringResources.ConfigurationFileCouldNotBeFound));
			}
		}
	}
}
