/*
 * Drives the add-ins outside ArcGIS Pro. LoadAddIn reads each Config.daml and fills PlugIns, and
 * NewCityMap builds the project's one map. RunConnector reaches the connector through its module
 * and clicks its buttons, and RunPrintingAuthor clicks gallery items on a new layout. Both runs
 * read PlugIns, so LoadAddIn must come first, and RunPrintingAuthor needs the map from NewCityMap.
 * Every step that may fail goes through Report, so one broken control does not stop the rest.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Xml.Linq;
using ArcGIS.Core.CIM;
using ArcGIS.Core.Data;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Framework;
using ArcGIS.Desktop.Framework.Contracts;
using ArcGIS.Desktop.Framework.Threading.Tasks;
using ArcGIS.Desktop.Layouts;
using ArcGIS.Desktop.Mapping;
using ArcGIS.Desktop.Mapping.Events;
using Ixvetia.ArcGisApi.WcfService.Pro;
using Module = ArcGIS.Desktop.Framework.Contracts.Module;

namespace ProHost
{
    /// <summary>
    /// Plays ArcGIS Pro for the two add-ins: loads their modules from the Config.daml ids, opens a project with one map,
    /// clicks each connector button and one item of each printing gallery, and prints what happened.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// The Config.daml elements live in this XML namespace; Descendants with an unqualified
        /// name would find none of them.
        /// </summary>
        private static readonly XNamespace Daml = "http://schemas.esri.com/DADF/Registry";
        /// <summary>
        /// Keyed by Config.daml id; a later control with an id already present replaces the earlier
        /// one.
        /// </summary>
        private static readonly Dictionary<string, PlugIn> PlugIns = new Dictionary<string, PlugIn>();

        private static int Main()
        {
            // the connector keeps its data (and the events of earlier runs) here: start afresh
            Ixvetia.Shared.Configuration.WOAuthorAppDirectory = Path.Combine(Path.GetTempPath(), "ProHost");
            // Deleting the folder first keeps events saved by earlier runs out of this run's
            // counts.
            if (Directory.Exists(Ixvetia.Shared.Configuration.WOAuthorAppDirectory)) Directory.Delete(Ixvetia.Shared.Configuration.WOAuthorAppDirectory, true);
            // the connector's discovery beacon stays on this machine
            Ixvetia.Shared.Configuration.WcfDiscoveryEndpoint = new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 18786);
            var addInsDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "AddIns");

            Console.WriteLine("== Loading the add-ins");
            LoadAddIn(Path.Combine(addInsDirectory, "Ixvetia.ArcGis.Connector.Pro", "Config.daml"), Assembly.Load("Ixvetia.ArcGis.Connector.Pro"));
            LoadAddIn(Path.Combine(addInsDirectory, "JalsaTix.Printing.Pro.Desktop.Author", "Config.daml"), Assembly.Load("JalsaTix.Printing.Pro.Desktop.Author"));

            Console.WriteLine("== Opening a project with the map City");
            var map = NewCityMap();
            // The project and active view are set before the event is published, so a listener
            // reading MapView.Active when the event arrives finds the City map view.
            Project.Open(Path.Combine(Path.GetTempPath(), "ProHost", "City.aprx"), map);
            MapView.Active = new MapView(map, new Envelope(2600000, 1200000, 2601000, 1200500));
            ActiveMapViewChangedEvent.Publish(new ActiveMapViewChangedEventArgs());

            RunConnector();
            RunPrintingAuthor(map);

            Console.WriteLine("== Closing");
            FrameworkApplication.Close();
            return 0;
        }

        /// <summary>
        /// Declares the add-in's modules (loading those with autoLoad at once) and creates its buttons, galleries and
        /// custom controls, each under its Config.daml id.
        /// </summary>
        private static void LoadAddIn(string configDaml, Assembly assembly)
        {
            var root = XDocument.Load(configDaml).Root;
            var defaultNamespace = (string)root.Attribute("defaultNamespace");
            // The type lookup throws when the class is missing, and nonPublic set to true lets
            // classes without a public constructor be created.
            Func<string, object> create = className => Activator.CreateInstance(assembly.GetType(defaultNamespace + "." + className, true), true);
            foreach (var module in root.Descendants(Daml + "insertModule"))
            {
                var id = (string)module.Attribute("id");
                FrameworkApplication.AddModule(id, () => (Module)create((string)module.Attribute("className")));
                // A missing autoLoad attribute casts to null, which counts as false.
                if ((bool?)module.Attribute("autoLoad") == true)
                {
                    Report(id, () => FrameworkApplication.FindModule(id));
                }
                Console.WriteLine($"module {id} ({(string)module.Attribute("className")}, autoLoad {(string)module.Attribute("autoLoad")})");
            }
            // Every child of every controls element is taken, whatever its kind: button, gallery
            // or custom control.
            foreach (var control in root.Descendants(Daml + "controls").Elements())
            {
                var id = (string)control.Attribute("id");
                Report(id, () =>
                {
                    // A class that is not a PlugIn makes this cast throw; Report prints the error
                    // and the id stays out of PlugIns.
                    var plugIn = (PlugIn)create((string)control.Attribute("className"));
                    plugIn.ID = id;
                    PlugIns[id] = plugIn;
                    Console.WriteLine($"{control.Name.LocalName} {id} ({plugIn.GetType().Name})");
                });
            }
        }

        /// <summary>A feature layer Roads in group Transport, a raster Orthophoto and a table Owners, service ids 0 to 3.</summary>
        private static Map NewCityMap()
        {
            var map = new Map("City", new SpatialReference(2056, "PROJCS[\"CH1903+ / LV95\"]", LinearUnit.Meters), new Envelope(2599000, 1199000, 2602000, 1201000));
            var objectId = new Field("OBJECTID", FieldType.OID);
            var shape = new Field("SHAPE", FieldType.Geometry);
            var roadsClass = new FeatureClass("Roads", new FeatureClassDefinition(new[] { objectId, shape, new Field("NAME", FieldType.String) }, new[] { new Index("SHAPE", shape) }));
            var gdb = new CIMStandardDataConnection { Dataset = "Roads", WorkspaceConnectionString = "DATABASE=City.gdb", WorkspaceFactory = WorkspaceFactory.FileGDB };
            map.AddLayer(new GroupLayer("Transport")).AddLayer(new FeatureLayer("Roads", roadsClass, gdb));
            map.AddLayer(new RasterLayer("Orthophoto"));
            map.AddBookmark("Centre", new Envelope(2600000, 1200000, 2601000, 1200500));
            map.AddStandaloneTable(new StandaloneTable("Owners", new Table("Owners", new TableDefinition(new[] { objectId })),
                new CIMStandardDataConnection { Dataset = "Owners", WorkspaceConnectionString = "DATABASE=City.gdb", WorkspaceFactory = WorkspaceFactory.FileGDB }));
            // Trace: the flattened list holds three layers, which get 0, 1 and 2 in its order.
            // layerId is then 3, and that value goes to the table.
            var layerId = 0;
            foreach (var layer in map.GetLayersAsFlattenedList())
            {
                var definition = layer.GetDefinition();
                definition.ServiceLayerID = layerId++;
                layer.SetDefinition(definition);
            }
            var tableDefinition = map.StandaloneTables[0].GetDefinition();
            tableDefinition.ServiceTableID = layerId;
            map.StandaloneTables[0].SetDefinition(tableDefinition);
            return map;
        }

        private static void RunConnector()
        {
            Console.WriteLine("== Connector");
            var api = GetApi();
            // The task is waited on synchronously, which blocks Main until the model is built.
            var maps = api.GetSynchronisedMapModelAsync(false, true).GetAwaiter().GetResult();
            foreach (var model in maps)
            {
                Console.WriteLine($"map {model.Name} ({model.MapType}, bookmarks {string.Join(", ", model.Bookmarks.Select(b => b.Name))}): " + string.Join(", ", model.Layers.Select(l => $"{l.TotalPathString} [{l.GetType().Name}, id {l.ServiceLayerId}]")));
            }

            // The standalone program pings the map it is connected with; the connector's timer then enables the buttons.
            api.PingWebOfficeAuthorToMapConnected(api.SelectedMapId.Value);
            // The user unticks "Automatic synchronization" in the connector's custom control: Synchronize TOC becomes usable.
            Report("ToolbarViewModel", () => SetProperty(PlugIns["ProConnector_ToolbarViewModel"], "UseAutomaticSynchronization", false));
            // The pause gives the connector's timer time to act on the ping and the unticked box
            // before the buttons are clicked.
            Thread.Sleep(TimeSpan.FromSeconds(2));

            // Galleries and custom controls in PlugIns are skipped here; the galleries are clicked
            // in RunPrintingAuthor.
            foreach (var button in PlugIns.Values.OfType<Button>())
            {
                Report(button.ID, () =>
                {
                    // The count taken before the click shows how many events the click added.
                    var before = api.Events.Count;
                    button.Execute();
                    Console.WriteLine($"click {button.ID}: enabled {button.Enabled}, events {before} -> {api.Events.Count}");
                });
            }
            Console.WriteLine("events: " + string.Join(", ", api.Events.Values.Select(e => e.GetType().Name)));
        }

        /// <summary>
        /// A missing property makes GetProperty return null and SetValue throw, which is why
        /// callers run this inside Report.
        /// </summary>
        private static void SetProperty(object target, string name, object value) => target.GetType().GetProperty(name).SetValue(target, value);

        private static ApiPro GetApi()
        {
            // This id must match the connector's insertModule id in Config.daml. The Api is then
            // read by reflection through the property name ApiInstance.
            var module = FrameworkApplication.FindModule("ProConnector");
            return (ApiPro)module.GetType().GetProperty("ApiInstance").GetValue(module);
        }

        private static void RunPrintingAuthor(Map map)
        {
            Console.WriteLine("== Printing author");
            // An A4 portrait page in millimetres; LayoutView.Active is set so the galleries work
            // on this layout.
            var layout = new Layout(new CIMPage { Width = 210, Height = 297, Units = LinearUnit.Millimeters });
            LayoutView.Active = new LayoutView(layout);
            var picks = new Dictionary<string, string>
            {
                { "PrintingAuthor_MapFrameGallery", "Main Map" },
                { "PrintingAuthor_ScaleLineGallery", "Scale Line" },
                { "PrintingAuthor_AttributeTableGallery", "Visible Extent" },
                { "PrintingAuthor_LogoGallery", "North Arrow" },
                { "PrintingAuthor_FunctionFieldGallery", "Title" },
            };
            foreach (var pick in picks)
            {
                Report(pick.Key, () =>
                {
                    // A gallery whose add-in did not load is skipped without a message.
                    if (!PlugIns.TryGetValue(pick.Key, out var plugIn)) return;
                    var gallery = (Gallery)plugIn;
                    gallery.OpenDropDown();
                    // First throws when no item has that text; Report prints the error and the
                    // loop goes on with the next pick.
                    var item = gallery.ItemCollection.OfType<GalleryItem>().First(i => i.Text == pick.Value);
                    gallery.Click(item);
                    // Queuing an empty task and waiting on it lets work the click queued earlier
                    // finish before the layout is searched.
                    QueuedTask.Run(() => { }).Wait();
                    // the user points the new main map frame at the map
                    (layout.FindElement("WEBMAP_MAP_FRAME") as MapFrame)?.SetMap(map);
                    Console.WriteLine($"click {pick.Key} / {pick.Value}");
                });
            }
            foreach (var element in layout.GetElements())
            {
                // Each element's line also shows its scale line type property, for elements that
                // have one.
                Console.WriteLine($"element {element.Name} [{element.GetType().Name}] at {element.Bounds} {element.GetCustomProperty("BRIRETOScaleLineType")}");
            }
            Console.WriteLine("selected: " + string.Join(", ", LayoutView.Active.GetSelectedElements().Select(e => e.Name)));
        }

        /// <summary>Runs one host step; a failure is printed and the host goes on.</summary>
        private static void Report(string step, Action action)
        {
            // Reflection calls wrap the real error in a TargetInvocationException. The loop in the
            // catch unwraps every such layer, so the printed type and message are those of the
            // cause.
            try
            {
                action();
            }
            catch (Exception ex)
            {
                while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
                Console.WriteLine($"{step}: {ex.GetType().Name}: {ex.Message}");
            }
        }
    }
}
