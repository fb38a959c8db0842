/*
 * Records the removal of a layer from a service, keeping the GUID and name of both. ToString
 * prints the layer name with its GUID in parentheses, then the service in the same way.
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class DeleteLayerActionLog : BaseActionLog
    {
        public string LayerGUID { get; private set; }

        public string LayerName { get; private set; }

        public string ServiceName { get; private set; }

        public string ServiceGUID { get; private set; }

        /// <summary>
        /// Argument order is service GUID, service name, layer GUID, layer name. All four are
        /// strings, so swapping two of them still compiles without warning.
        /// </summary>
        public DeleteLayerActionLog(string serviceGUID, string serviceName, string layerGuID, string layerName)
        {
            ServiceGUID = serviceGUID;
            ServiceName = serviceName;
            LayerGUID = layerGuID;
            LayerName = layerName;
        }

        public override string ToString()
        {
            return String.Format(GlobalisationHelper.LocaliseString("Delete Layer | {0} ({1}) | From {2} ({3})", null),
                LayerName, LayerGUID, ServiceName, ServiceGUID);
        }
    }
}
