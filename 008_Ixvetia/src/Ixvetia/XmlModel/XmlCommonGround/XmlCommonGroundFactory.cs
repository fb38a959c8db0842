/*
 * Returns a new XmlCommonGroundService on each GetService call; nothing is cached or shared.
 */
namespace Ixvetia.XmlModel.XmlCommonGround
{
    public class XmlCommonGroundFactory : IXmlCommonGroundFactory
    {
        public IXmlCommonGroundService GetService()
        {
            var xmlCommonGroundService = new XmlCommonGroundService();
            return xmlCommonGroundService;
        }
    }
}
