/*
 * Lists the base map kinds the project wizard offers; the short codes are used as they stand.
 */
namespace Ixvetia.Standalone.Component.CreateProjectWizard.Model
{
  public enum BaseMapType
  {
    BingAerial,
    BingHybrid,
    BingRoad,
    NGWM,
    OSM,
    OSMCycle,
    OSMTransport,
    NWGM,
    WDGB,
    WI,
    WLGB,
    WOB,
    WPM,
    WSM,
    WSR,
    WTB,
    WTM,
    WTR,
    WSMVT,
    OSMVT,
  };
}
