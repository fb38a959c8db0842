/*
 * Supplies the common-ground synchronisation service through a factory.
 */
namespace Ixvetia.XmlModel.XmlCommonGround
{
    public interface IXmlCommonGroundFactory
    {
        IXmlCommonGroundService GetService();
    }
}
