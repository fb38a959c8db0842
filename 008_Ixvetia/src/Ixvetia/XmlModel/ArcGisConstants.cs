namespace Ixvetia.XmlModel
{
    /// <summary>
    /// Host names that mark a publisher URL as ArcGIS Online.
    /// </summary>
    internal static class ArcGisConstants
    {
        internal const string ArcGisOnlineAGOL = "arcgisonline.com";
        internal const string ArcGisOnlineEsriCom = "esri.com";
        internal const string ArcGisOnlineArcGisCom = "arcgis.com";
    }
}
