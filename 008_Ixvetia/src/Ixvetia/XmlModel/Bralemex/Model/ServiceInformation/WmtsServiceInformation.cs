/*
 * Adds to the OGC entry a nullable content check flag that is false on a new instance.
 */
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.XmlModel.Bralemex.Model.ServiceInformation
{
    public class WmtsServiceInformation : OgcServiceInformation
    {
        public bool? IsDoCheckContent
        {
            get => _isDoCheckContent;
            set => _isDoCheckContent = value;
        }

        private bool? _isDoCheckContent = false;
    }
}
