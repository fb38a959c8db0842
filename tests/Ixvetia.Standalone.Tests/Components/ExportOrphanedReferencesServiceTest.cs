/*
 * Checks the text export of orphaned references. One map and one layer go in, and the named-object
 * and table lists are empty. Only two sections come out, each with its title between tilde rules,
 * and a blank line separates them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using Ixvetia.Standalone.Component.UserManagementCleanupWizard.Service;
using Ixvetia.UmDb.GeoProjectAdapter;
using Moq;
using NUnit.Framework;

namespace Ixvetia.Standalone.Tests.Components
{
    /// <summary>
    /// Job: the UMDB cleanup exports the orphaned references it found as text, a section for each kind that has any.
    /// </summary>
    [TestFixture]
    public class ExportOrphanedReferencesServiceTest
    {
        [Test]
        public void OnlyKindsWithReferencesGetASectionAndALayerNamesItsMap()
        {
            var map = new Mock<IGeoMap>();
            map.SetupGet(m => m.Name).Returns("City");
            var layer = new Mock<IGeoLayer>();
            layer.SetupGet(l => l.Name).Returns("Roads");
            layer.SetupGet(l => l.Map).Returns(map.Object);
            // GetTempFileName creates an empty file, so Export writes into a file that already
            // exists.
            var file = Path.GetTempFileName();

            new ExportOrphanedReferencesService().Export(new FileSystem(), file, new List<IGeoMap> { map.Object }, new List<IGeoNamed>(),
                new List<IGeoLayer> { layer.Object }, new List<IGeoTable>());

            var nl = Environment.NewLine;
            // Traced expected text: rule, Map services, rule, City, a blank line, then rule,
            // Layers, rule, and Roads (City). The layer's map name comes from its mocked Map. The
            // file has no newline after the last line.
            Assert.That(File.ReadAllText(file), Is.EqualTo(
                "~~~~~~~~~~~~" + nl + "Map services:" + nl + "~~~~~~~~~~~~" + nl + "City" + nl + nl +
                "~~~~~~~~~~~~" + nl + "Layers:" + nl + "~~~~~~~~~~~~" + nl + "Roads (City)"));
            File.Delete(file);
        }
    }
}
