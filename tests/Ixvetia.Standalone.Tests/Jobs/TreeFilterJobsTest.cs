using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
using Ixvetia.Standalone.Component.ProjectConfiguration.Service;
using NUnit.Framework;
using Unity;

namespace Ixvetia.Standalone.Tests.Jobs
{
    /// <summary>
    /// Jobs of the project tree while it shows only a part of the project, the elements at a filter's element path.
    /// XmlTreeViewModel (WPF under Mono) hands the filter's root to the selection service as it filters, so the test
    /// hands it over in its place.
    /// </summary>
    [TestFixture]
    public class TreeFilterJobsTest : ProjectWindowFixture
    {
        /// <summary>
        /// The window fixture's project with a layer mapped to each of its services.
        /// </summary>
        private static readonly string MappedProject = Project.Replace("</synxml>", @"<internal><layerid-list>
    <layerid-mapping layerid-mapping=""l1"" layer-identifier=""axis"" ref-mapservice=""m1"" />
    <layerid-mapping layerid-mapping=""l2"" layer-identifier=""river"" ref-mapservice=""m2"" />
  </layerid-list></internal>
</synxml>");

        /// <summary>
        /// Cut deletes the selection once it is on the clipboard (CutCopyPasteService.ExecuteCutElement; the clipboard
        /// is WPF, so the test starts at the deletion): a map service takes its layer mappings along, whose list lies
        /// outside the filtered part.
        /// </summary>
        [Test]
        public async Task CuttingAMapServiceInATreeFilteredToWebgisTakesItsLayerMappingAlong()
        {
            var project = OpenProject("p1", MappedProject);
            var tree = Shell.Resolve<XmlTreeViewService>();
            var webgis = tree.CreateXmlTreeModelElementRootElement(project).Children[1];
            typeof(XmlTreeViewSelectionService).GetProperty(nameof(XmlTreeViewSelectionService.ElementFilterRootElement))
                .SetValue(tree.XmlTreeViewSelectionService, webgis);
            var services = webgis.Children[1];

            await new DeleteService().DeleteElements(tree, Shell.Resolve<IEventAggregator>(), project, new[] { services.Children[0] }.ToHashSet());

            Assert.AreEqual(new[] { "m2" }, services.Element.EvaluateXPath("ags-onpremise-service").Select(e => e.GetAttribute("id-mapservice")).ToArray());
            Assert.AreEqual(new[] { "l2" }, project.XmlModel.XMLDocument.EvaluateXPath("//layerid-mapping").Select(e => e.GetAttribute("layerid-mapping")).ToArray());
        }
    }
}
