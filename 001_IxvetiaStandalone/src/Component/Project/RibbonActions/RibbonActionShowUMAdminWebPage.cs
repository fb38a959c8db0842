/*
 * Opens the user-management admin web page given by the configuration profile.
 */
using System;
using System.Threading.Tasks;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.XmlModel;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
	public class RibbonActionShowUMAdminWebPage : BaseRibbonAction
	{
		public async Task DoAction(ConfigurationProfile configurationProfile)
		{
			String url = configurationProfile.WOUMAdminWebUrl;
			// With the simple-menu flag set, the trimmed URL, ending in "/", gets
			// "?gui_display=simple" appended; otherwise it is passed on unchanged.
			if (configurationProfile.ISUMAdminWebSimpleMenuOpened)
			{
				url = url.Trim().AddCharsAtEndIfMissing("/") + "?gui_display=simple";
			}

			UrlHelper.OpenURL(url);
		}
	}
}
