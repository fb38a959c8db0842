/*
 * Serves map data over WCF by asking the injected IApi for synchronised map models and filtering
 * them; a null result becomes an empty list or null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Shared;

namespace Ixvetia.ArcGisApi.WcfService.Services
{
    /// <summary>
    /// One instance serves all clients and calls may run at the same time, so every request shares
    /// the same _api.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class MapService : BaseService, IMapService
    {
        private IApi _api;

        public MapService(IApi api)
        {
            _api = api;
        }

        public async Task<List<Map>> GetOpenedMap()
        {
            var mapModels = await _api.GetSynchronisedMapModelAsync(true, false);
            return mapModels?.ToList() ?? new List<Map>();
        }

        public async Task<Map> GetOpenedMapById(Guid id, bool iSynchroniseTok)
        {
            // The two flags are always opposite: iSynchroniseTok true passes (false, true), and
            // false passes (true, false).
            var mapModels = await _api.GetSynchronisedMapModelAsync(!iSynchroniseTok, iSynchroniseTok);
            return mapModels?.Where(c => c.Id.Equals(id)).FirstOrDefault();
        }

        public async Task<Map> GetSelectedMap()
        {
            var mapModels = await _api.GetSynchronisedMapModelAsync(true, false);
            // The first model returned counts as the selected map; an empty or null result gives
            // null.
            return mapModels?.FirstOrDefault();
        }

        public double PingApiVersion()
        {
            return Configuration.WcfApiVersion;
        }

        public async Task SynchroniseMapExtent()
        {
            _api.SynchroniseMapExtent();
        }
    }
}
