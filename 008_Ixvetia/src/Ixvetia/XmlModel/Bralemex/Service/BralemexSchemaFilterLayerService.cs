/*
 * Declares an empty filter-layer service class that has no members.
 */
using Ixvetia.Globalisation;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using static Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants;
namespace Ixvetia.XmlModel.Bralemex.Service;
public class BralemexSchemaFilterLayerService
{
    #region service
    #endregion service
}
