/*
 * Overview map sources: OSM, none, ArcGIS Server or ArcGIS Online.
 */
namespace Ixvetia.Standalone.Component.CreateProjectWizard.Model
{
    public enum OverviewMapType
    {
        OSM,
        NONE,
        ARCGIS_SERVER,
        ARCGIS_ONLINE
    }
}
