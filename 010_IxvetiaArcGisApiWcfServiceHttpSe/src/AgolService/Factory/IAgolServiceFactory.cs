/*
 * Contract for getting web map and item services bound to one configuration profile, so callers
 * can swap in another factory.
 */
using Ixvetia.Shared;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.AgolService.Factory
{
    public interface IAgolServiceFactory
    {
        WebMapService GetWebMapService(IConfigurationProfileServiceSettings configurationProfile);
        AgolItemService GetAgolItemService(IConfigurationProfileServiceSettings configurationProfile);
    }
}
