/*
 * Presents a GeoApplication through IGeoApplication: Description and Name read and write straight
 * through, while access flags and roles come back wrapped in the adapter types.
 */
using System.Linq;
using bralemex.UserMgmt;

namespace Ixvetia.UmDb.GeoProjectAdapter {
  public class GeoApplicationFacade : IGeoApplication {
    GeoApplication _Application;

    public GeoApplicationFacade( GeoApplication application ) {
      _Application = application;
    }

    public string Description { get => _Application.Description; set => _Application.Description = value; }
    /// <summary>
    /// Each read wraps every flag in a new adapter and returns a new array, so results from two
    /// reads are distinct objects.
    /// </summary>
    public IGeoApplicationAccessFlag[] AccessFlags => _Application.AccessFlags.Select( a => new GeoApplicationAccessFlagAdapter( a ) ).ToArray();
    public string Name { get => _Application.Name; set => _Application.Name = value; }
    public string GUID => _Application.GUID;

    public IGeoApplicationAccessFlag AddAccessFlag( string name1, string name2 ) {
      return new GeoApplicationAccessFlagAdapter( _Application.AddAccessFlag( name1, name2 ) );
    }

    public IGeoApplicationRole AddRole( string role, string description ) {
      return new GeoApplicationRoleAdapter( _Application.AddRole( role, description ) );
    }
  }
}
