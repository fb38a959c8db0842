/*
 * Records a layer inserted into a service. The layer is known only by an identifier string, while
 * the service is kept by both GUID and name.
 */
using System;
using log4net;
using Ixvetia.Globalisation.Helper;
namespace Ixvetia.UmDb.ActionLog
{
    public class InsertLayerActionLog : BaseActionLog
    {
        public string LayerIdentifier { get; private set; }

        public string ServiceGuid { get; private set; }

        public string ServiceName { get; private set; }

        public InsertLayerActionLog(string layerIdentifier, string serviceGuid, string serviceName)
        {
            LayerIdentifier = layerIdentifier;
            ServiceGuid = serviceGuid;
            ServiceName = serviceName;
        }

        public override string ToString()
        {
            // The output puts the quoted identifier first, then the service name with its GUID in
            // parentheses, e.g. "Insert layer | 'roads' | Into Base (g1)".
            return String.Format(GlobalisationHelper.LocaliseString("Insert layer | '{0}' | Into {1} ({2})", null), LayerIdentifier, ServiceName, ServiceGuid);
        }
    }
}
