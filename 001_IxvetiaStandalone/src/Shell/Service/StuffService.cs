/*
 * Opens the documentation page address stored in the given configuration profile through
 * UrlHelper.
 */
using Caliburn.Micro;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;

namespace Ixvetia.Standalone.Shell.Service
{
    public class StuffService
    {
        public void OpenHelp(ConfigurationProfile profile)
        {
            UrlHelper.OpenURL(profile.WODocumentationPageIXVETIA);
        }
    }
}
