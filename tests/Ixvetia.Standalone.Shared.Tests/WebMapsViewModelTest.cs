/*
 * Loads one folder and three web maps into the web map page and checks the tree it builds. Maps
 * with a folder id sit under one node named after that folder's title, and a map without a folder
 * sits at the root.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Standalone.Portal;
using Ixvetia.Standalone.Shared.Wizard.Portal;
using NUnit.Framework;

namespace Ixvetia.Standalone.Shared.Tests
{
    /// <summary>
    /// Job: the web map page shows the portal user's web maps as a tree, by folder.
    /// </summary>
    [TestFixture]
    public class WebMapsViewModelTest
    {
        [Test]
        public void WebMapsOfOneFolderShareOneFolderNodeAndOthersSitUnderTheRoot()
        {
            var page = new WebMapsViewModel();
            var folders = new AgolFolderCollection { Folders = new List<AgolFolder> { new AgolFolder { Id = "f1", Title = "Water" } } };
            var webMaps = new WebMapCollection
            {
                WebMaps = new List<WebMap>
                {
                    new WebMap { Id = "m1", Title = "Pipes", Folder = "f1" },
                    new WebMap { Id = "m2", Title = "Wells", Folder = "f1" },
                    new WebMap { Id = "m3", Title = "Roads" },
                }
            };

            page.ServerLoaded(new PortalConnection { PortalUrl = "https://127.0.0.1/portal" }, folders, webMaps);

            var root = page.WebMaps.ChildServices;
            // The folder node shows the Title Water, not the Id f1, and stays ahead of Roads as in
            // the input order.
            Assert.That(root.Select(i => i.Name), Is.EqualTo(new[] { "Water", "Roads" }));
            Assert.That(root[0].ChildServices.Select(i => i.WebMap.Id), Is.EqualTo(new[] { "m1", "m2" }));
            // After a load with maps, the page counts its service as valid.
            Assert.That(page.IsServiceValid, Is.True);
        }
    }
}
