/*
 * Synchronises XML to the common ground, with or without an explicit document list, and flags
 * whether this is the first run.
 */
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.XmlCommonGround.Model;
using System.Collections.Generic;

namespace Ixvetia.XmlModel.XmlCommonGround
{
    public interface IXmlCommonGroundService
    {
        SynchroniseXmlResult SynchroniseToCommonGround(bool isFirstTime);
        SynchroniseXmlResult SynchroniseToCommonGround(bool isFirstTime, List<IXmlDocument> documents);
    }
}
