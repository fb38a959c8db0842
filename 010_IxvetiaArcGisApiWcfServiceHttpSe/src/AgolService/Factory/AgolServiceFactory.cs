/*
 * Implements IAgolServiceFactory by building a new AgolItemService or WebMapService on every call
 * and passing the given configuration profile to its constructor. No instance is cached or shared.
 */
using Ixvetia.Shared;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.AgolService.Factory
{
    public class AgolServiceFactory : IAgolServiceFactory
    {
        public AgolItemService GetAgolItemService(IConfigurationProfileServiceSettings configurationProfile)
        {
            return new AgolItemService(configurationProfile);
        }

        public WebMapService GetWebMapService(IConfigurationProfileServiceSettings configurationProfile)
        {
            return new WebMapService(configurationProfile);
        }
    }
}
