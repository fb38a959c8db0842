/*
 * Bundles a project with its map view, print profile and the two extent filters ExtFilter and
 * ExtFilterInit.
 */
namespace bralemex.UserMgmt {
    public interface IGeoProjectConfiguration
    {
        IGeoExtentFilter ExtFilter { get; }
        IGeoExtentFilter ExtFilterInit { get; }
        GeoPrintProfile PrintProfile { get; }
        GeoProject Project { get; }
        GeoMapView MapView { get; }
    }
}
