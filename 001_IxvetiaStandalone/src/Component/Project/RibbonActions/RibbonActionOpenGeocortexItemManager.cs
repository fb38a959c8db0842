/*
 * Opens one fixed web address through UrlHelper.OpenURL. DoAction has no await, so it runs
 * synchronously and returns a task that is already complete.
 */
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.XmlModel;
using System.Threading.Tasks;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionOpenGeocortexItemManager
    {
        #region Methods
        /// <summary>
        /// Opens the Geocortex item manager website
        /// </summary>
        public async Task DoAction()
        {
            UrlHelper.OpenURL("https://apps.jalsatixstudio.com/itemmanager/");
        }
        #endregion
    }
}
