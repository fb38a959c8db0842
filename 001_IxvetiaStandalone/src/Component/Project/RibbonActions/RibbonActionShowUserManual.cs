/*
 * Opens the page named by Configuration.WODocumentationPage through UrlHelper.OpenURL; it takes no
 * arguments.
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
	public class RibbonActionShowUserManual : BaseRibbonAction
    {
		public async Task DoAction()
		{
			UrlHelper.OpenURL(Ixvetia.Shared.Configuration.WODocumentationPage);
		}
    }
}
