/*
 * Wraps a GeoApplicationAccessFlag behind IGeoApplicationAccessFlag, reading Name from it and
 * exposing it as InnerObject so role adapters can unwrap it again.
 */
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter
{
  public class GeoApplicationAccessFlagAdapter : IGeoApplicationAccessFlag
  {
    private GeoApplicationAccessFlag _InnerObject;

    public GeoApplicationAccessFlagAdapter( GeoApplicationAccessFlag innerObject )
    {
      _InnerObject = innerObject;
    }

    public string Name => _InnerObject.Name;

    public GeoApplicationAccessFlag InnerObject => _InnerObject;
  }
}
