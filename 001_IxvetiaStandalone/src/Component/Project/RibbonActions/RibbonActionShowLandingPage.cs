/*
 * Opens the configuration profile's landing page by passing its WOUrl unchanged to
 * UrlHelper.OpenURL.
 */
using System.Threading.Tasks;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.XmlModel;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
	public class RibbonActionShowLandingPage : BaseRibbonAction
	{
		public async Task DoAction(ConfigurationProfile configurationProfile)
		{

			UrlHelper.OpenURL(configurationProfile.WOUrl);
		}
	}
}
