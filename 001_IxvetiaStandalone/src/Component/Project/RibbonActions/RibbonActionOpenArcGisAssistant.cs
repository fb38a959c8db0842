/*
 * Hands one fixed web address to UrlHelper.OpenURL. Unlike the BaseRibbonAction subclasses, it
 * publishes no NewRibbonActionDone event and leaves the active item unchanged.
 */
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.XmlModel;
using System.Threading.Tasks;

namespace Ixvetia.Standalone.Component.Project.RibbonActions
{
    public class RibbonActionOpenArcGisAssistant
    {
        #region Methods
        /// <summary>
        /// Opens the ArcGIS assistant website
        /// </summary>
        public async Task DoAction()
        {
            UrlHelper.OpenURL("https://assistant.esri-ps.com/");
        }
        #endregion
    }
}
