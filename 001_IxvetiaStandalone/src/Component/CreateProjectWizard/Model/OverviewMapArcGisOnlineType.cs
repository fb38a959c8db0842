/*
 * Four ArcGIS Online overview map choices, each named by a short code.
 */
namespace Ixvetia.Standalone.Component.CreateProjectWizard.Model
{
  public enum OverviewMapArcGisOnlineType
  {
    ARCGIS_ONLINE_WTM,
    ARCGIS_ONLINE_WSM,
    ARCGIS_ONLINE_WLGB,
    ARCGIS_ONLINE_WDGB,
  }
}
