/*
 * Records the renaming of a layer within a service. It stores the old and new names, the layer
 * GUID, and the service's name and GUID for ToString.
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class RenameLayerActionLog : BaseActionLog
    {
        public string OldLayerName { get; private set; }

        public string NewLayerName { get; private set; }

        public string LayerGUID { get; private set; }

        public string ServiceName { get; private set; }

        public string ServiceGUID { get; private set; }

        /// <summary>
        /// Arguments arrive as service GUID, service name, layer GUID, old name, new name. All are
        /// strings, so a swapped order goes unnoticed by the compiler.
        /// </summary>
        public RenameLayerActionLog(string serviceGUID, string serviceName, string layerGuid, string old, string nameNew)
        {
            ServiceGUID = serviceGUID;
            ServiceName = serviceName;
            OldLayerName = old;
            NewLayerName = nameNew;
            LayerGUID = layerGuid;
        }

        public override string ToString()
        {
            // The new name fills the last placeholder, so the line reads old layer and its GUID,
            // then the service, then the target name.
            return String.Format(GlobalisationHelper.LocaliseString("Rename layer | '{0}' ({1}) | On '{2}' ({3}) | To '{4}'", null),
                OldLayerName, LayerGUID, ServiceName, ServiceGUID, NewLayerName);
        }
    }
}
