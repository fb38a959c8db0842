// Stand-in for the ArcMap host's ArcObjects (ESRI.ArcGIS.ArcMapUI), which no registry serves.
// Only the members this project calls; IMxDocument is part 014's declaration.
namespace ESRI.ArcGIS.ArcMapUI
{
    public interface IMxApplication
    {
    }

    public delegate void IDocumentEvents_NewDocumentEventHandler();
    public delegate void IDocumentEvents_OpenDocumentEventHandler();
    public delegate void IDocumentEvents_CloseDocumentEventHandler();
    public delegate bool IDocumentEvents_BeforeCloseDocumentEventHandler();

    public interface IDocumentEvents_Event
    {
        event IDocumentEvents_NewDocumentEventHandler NewDocument;
        event IDocumentEvents_OpenDocumentEventHandler OpenDocument;
        event IDocumentEvents_CloseDocumentEventHandler CloseDocument;
        event IDocumentEvents_BeforeCloseDocumentEventHandler BeforeCloseDocument;
    }
}
