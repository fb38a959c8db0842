/*
 * Opens a fixed projection helper page through UrlHelper.OpenURL; the address comes from no
 * configuration.
 */
using System.Threading.Tasks;
using Ixvetia.Shared.Helper;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
	public class RibbonActionShowProjectionHelper : BaseRibbonAction
    {
		public async Task DoAction()
		{
			UrlHelper.OpenURL("https://resources.weboffice.example/Util/projection_helper.html");
		}

    }
}
