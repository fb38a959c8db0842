using System;
using System.Threading.Tasks;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.WcfService.HttpService
{
    /// <summary>
    /// Basic functions for all ServiceURL(UMDB) actions.
    /// </summary>
    public interface IBaseService
    {
        /// <summary>
        /// Key identifying this service.
        /// </summary>
        string HttpKey { get; }

        /// <summary>
        /// Fills basic fields of the given map or of a new one when none is passed.
        /// </summary>
        Map GetMapBasics(Map m = null);

        Map Map { get; }

        /// <summary>
        /// Sets or updates the current map and checks any processes.
        /// </summary>
        Task<bool> UpdateMapAsync();

        bool UpdateMap();

        /// <summary>
        /// Turns an exception into a Map describing the error.
        /// </summary>
        Map GetExceptionMap(Exception ex);

        Map GetInitialisingMap();

        /// <summary>
        /// Resolves a key to the map's Guid.
        /// </summary>
        Guid GetMapId(string key);

        void SendEvent(Guid mapId, MapErrorType? t, string message, string debugMessage, HttpResponseMessageEventType type);
    }
}
