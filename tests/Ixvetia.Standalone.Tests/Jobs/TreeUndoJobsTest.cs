using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.XmlAdapter.History.Service;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
using Ixvetia.Standalone.Shared.Dialogs;
using NUnit.Framework;
using Unity;

namespace Ixvetia.Standalone.Tests.Jobs
{
    /// <summary>
    /// The window's undo (ShellViewModel.HistoryService, the window's IXmlElementHistoryService, which records the
    /// changes of the elements its XmlCache hands out) after a job of the tree's context menu, and the tree's nodes that
    /// follow it. The selection of the restored child (XmlTreeViewSelectionElementService.HandleXmlElementHistoryEvent)
    /// goes through XmlTreeViewModel (WPF under Mono) and is followed through the code.
    /// </summary>
    [TestFixture]
    public class TreeUndoJobsTest : ProjectWindowFixture
    {
        [Test]
        public async Task DeletingSeveralElementsIsUndoneInOneStep()
        {
            var project = OpenProject("roads");
            var tree = Shell.Resolve<XmlTreeViewService>();
            var services = tree.CreateXmlTreeModelElementRootElement(project).Children[1].Children[1];
            // two elements selected as a click and a ctrl-click select them; the user confirms the delete
            tree.XmlTreeViewSelectionService.SelectedItems.Clear();
            new[] { services.Children[0], services.Children[2] }.ToList().ForEach(tree.XmlTreeViewSelectionService.SelectedItems.Add);
            ((TestMockMessageDialogService)Shell.Resolve<IMessageDialogService>()).RegisterTestResults(
                new Dictionary<string, bool?> { [GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_DELETE_REALLY")] = true }, null);

            Assert.AreEqual(0, await new DeleteService().ExecuteDeleteElement(tree, project));
            Assert.AreEqual(new[] { "ags-onpremise-service" }, services.Element.Children.Select(e => e.Name).ToArray());

            var undo = Shell.Resolve<IXmlElementHistoryService>();
            undo.Undo();

            Assert.AreEqual(new[] { "ags-onpremise-service", "ags-onpremise-service", "overview-map" }, services.Element.Children.Select(e => e.Name).ToArray());
            Assert.IsFalse(undo.CanUndo());
            // the tree's service, subscribed to the window's aggregator when it built the tree, builds the node again
            Assert.AreEqual(services.Element.Children, services.Children.Select(n => n.Element).ToArray());
        }
    }
}
