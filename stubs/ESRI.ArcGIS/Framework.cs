// Stand-in for the ArcMap host's ArcObjects (ESRI.ArcGIS.Framework), which no registry serves.
// Only the members this project calls.
using ESRI.ArcGIS.esriSystem;

namespace ESRI.ArcGIS.Framework
{
    public interface IApplication
    {
        IDocument Document { get; }
        int hWnd { get; }
    }

    public interface IDocument
    {
        string Title { get; }
        UID ID { get; }
    }
}
