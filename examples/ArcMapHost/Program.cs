using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using ESRI.ArcGIS.ArcMapUI;
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.esriSystem;
using Ixvetia.ArcGis.Connector.ArcMap;
using Ixvetia.Shared;

namespace ArcMapHost
{
    /// <summary>
    /// Plays ArcMap's part for the connector extension: creates it, starts it with an application holding a document
    /// with one map and two layers, enables it, clicks "Sort layer IDs" and "Transfer current map view", prints what the
    /// Api then holds and shuts the extension down.
    /// </summary>
    public static class Program
    {
        public static int Main()
        {
            // the connector's data (its saved events) in a new temp folder; the discovery beacon on this machine
            Configuration.WOAuthorAppDirectory = Path.Combine(Path.GetTempPath(), "ArcMapHost-" + Path.GetRandomFileName());
            Configuration.WcfDiscoveryEndpoint = new IPEndPoint(IPAddress.Loopback, 18786);
            // the user has ticked "Sort layer IDs always automatically": the connector asks no question (its message box
            // needs ArcMap's window) and renumbers the layer IDs whenever it reads the table of contents
            Configuration.ApplicationUserConfiguration.IsArcMapAutomaticallySortLayerIds = true;
            // ArcMap calls the extension on its UI thread, which has a synchronization context
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());

            var document = new MxDocumentClass("Example.mxd", new MapClass { Name = "Layers" });
            var map = (MapClass)document.FocusMap;
            map.AddLayer(NewLayer("Roads", 7));
            map.AddLayer(NewLayer("Parcels", 3));
            var application = new MxApplicationClass(document);
            Console.WriteLine("ArcMap's document Example.mxd: map Layers with Roads (ServiceLayerID 7) and Parcels (3)");

            // ArcMap creates the extension (COM) and calls Startup with its application
            var extension = new ArcMapExtension();
            object initializationData = application;
            extension.Startup(ref initializationData);
            var api = extension.ArcGisWcfServer.ApiInstance;

            try
            {
                ((IExtensionConfig)extension).State = esriExtensionState.esriESEnabled;
                Console.WriteLine($"Extension enabled, WCF server running at {extension.ArcGisWcfServer.RunningUrl}");
            }
            catch (Exception e)
            {
                // the extension stops the server and the Api again on a thread of its own: give it time, then start
                // the Api alone
                Console.WriteLine($"The WCF host cannot open here ({e.Message.Split('\n')[0]}); going on with the in-process Api.");
                Thread.Sleep(500);
                api.Start();
            }

            // ArcMap opens the document: the extension hears it and the Api reads the table of contents
            document.RaiseOpenDocument();
            Print("After opening Example.mxd", api);

            // ArcMap creates the toolbar's commands with its application as hook; the user clicks two of them
            var sortLayerIds = new CommandSortLayerIds();
            sortLayerIds.OnCreate(application);
            sortLayerIds.OnClick();
            var repModel = new CommandRepModel();
            repModel.OnCreate(application);
            repModel.OnClick();
            Print("After clicking 'Sort layer IDs' and 'Transfer current map view'", api);

            extension.Shutdown();
            Console.WriteLine("Extension shut down.");
            Directory.Delete(Configuration.WOAuthorAppDirectory, true);
            return 0;
        }

        private static FeatureLayerClass NewLayer(string name, int serviceLayerId)
        {
            var layer = new FeatureLayerClass { Name = name };
            ((IServerLayerExtension)layer.get_Extension(0)).ServerProperties.SetProperty("ServiceLayerID", serviceLayerId);
            return layer;
        }

        private static void Print(string title, Ixvetia.ArcGisApi.WcfService.ArcMap.ApiArcMaps api)
        {
            Console.WriteLine(title + ":");
            foreach (var map in api.GetSynchronisedMapModel(false) ?? Enumerable.Empty<Ixvetia.ArcGisApi.Model.Map>())
            {
                Console.WriteLine($"  map {map.Name} ({map.Id}), selected: {api.SelectedMapId == map.Id}");
                foreach (var layer in map.Layers)
                    Console.WriteLine($"    layer {layer.DisplayName}: ServiceLayerID {layer.ServiceLayerId}");
            }
            foreach (var events in api.Events.Values.GroupBy(e => e.GetType().Name).OrderBy(g => g.Key))
                Console.WriteLine($"  events {events.Key}: {events.Count()}");
        }
    }
}
