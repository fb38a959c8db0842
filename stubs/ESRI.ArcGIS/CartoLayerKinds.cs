// Stand-in for the ArcMap host's ArcObjects (ESRI.ArcGIS.Carto layer kinds), which no registry serves.
// The project only tests a layer against these interfaces, so they have no members.
namespace ESRI.ArcGIS.Carto
{
    /// <summary>
    /// These have no members here, unlike the ArcObjects interfaces of these names.
    /// </summary>
    public interface IAnnotationLayer { }
    public interface IAnnotationSublayer { }
    public interface IIMSMapLayer { }
    public interface IIMSSubLayer { }
    public interface IRasterLayer { }
    public interface IMosaicLayer { }
    public interface IBasemapLayer { }
    public interface IBasemapSubLayer { }
    public interface IDynamicCacheLayerManager { }
    public interface IDynamicLayer { }
    public interface IDynamicLayer2 { }
    public interface ITinLayer { }
    public interface ITinLayer2 { }
    public interface IWMTSLayer { }
    public interface IWMSLayer { }
    public interface IWMSLayer2 { }
    public interface IWMSGroupLayer { }
    public interface IWMSMapLayer { }
    public interface IWMSMapLayer2 { }
    public interface IImageServerLayer { }
    public interface IMapServerLayer { }
    public interface IMapServerRESTLayer { }
    public interface INetworkLayer { }
    public interface IACLayer { }
    public interface IACLayer2 { }
    public interface IACImageLayer { }
    public interface ICadastralFabricLayer { }
    public interface ICadastralFabricParcelLayer { }
    public interface ICadastralFabricSubLayer { }
    public interface ICadastralFabricSubLayer2 { }
    public interface IDataLayer { }
    public interface IDataLayer2 { }
    public interface IWCSLayer { }
    public interface ILasDatasetLayer { }
}
