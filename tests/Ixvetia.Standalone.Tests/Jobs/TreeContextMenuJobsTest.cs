using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Caliburn.Micro;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
using Ixvetia.Standalone.Component.ProjectConfiguration.DeleteReferences;
using Ixvetia.Standalone.Component.ProjectConfiguration.TakeTocFromService;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using Moq;
using NUnit.Framework;
using Unity;

namespace Ixvetia.Standalone.Tests.Jobs
{
    /// <summary>
    /// Jobs of the project tree's context menu on a project of the test's own, opened in the window and built into a
    /// tree as XmlTreeViewModel does, with the tree's selection set as a click sets it. The menu's entries
    /// (ContextMenuElement) name a WPF type (ImageSource), so each job starts at what its entry's command calls.
    /// </summary>
    [TestFixture]
    public class TreeContextMenuJobsTest : ProjectWindowFixture
    {
        /// <summary>
        /// Database connections and tables referring to them by key (008 resolves key selectors of one step, and an
        /// element right below the document element is never deleted).
        /// </summary>
        private const string KeySchema = @"<?xml version=""1.0"" encoding=""utf-8""?>
<xs:schema xmlns:xs=""http://www.w3.org/2001/XMLSchema"">
  <xs:element name=""synxml"">
    <xs:complexType>
      <xs:choice maxOccurs=""unbounded"">
        <xs:element name=""common"">
          <xs:complexType><xs:choice maxOccurs=""unbounded"">
            <xs:element name=""dbconnect""><xs:complexType><xs:attribute name=""id-dbconnect"" type=""nameType"" /></xs:complexType></xs:element>
            <xs:element name=""table""><xs:complexType><xs:attribute name=""ref-dbconnect"" type=""nameType"" /></xs:complexType></xs:element>
          </xs:choice></xs:complexType>
          <xs:key name=""dbconnectKey""><xs:selector xpath=""dbconnect"" /><xs:field xpath=""@id-dbconnect"" /></xs:key>
          <xs:keyref name=""tableDbconnectRef"" refer=""dbconnectKey""><xs:selector xpath=""table"" /><xs:field xpath=""@ref-dbconnect"" /></xs:keyref>
        </xs:element>
      </xs:choice>
      <xs:attribute name=""version"" type=""nameType"" default=""108.1"" />
    </xs:complexType>
  </xs:element>
  <xs:simpleType name=""nameType""><xs:restriction base=""xs:string"" /></xs:simpleType>
</xs:schema>";

        private const string KeyProject = @"<?xml version=""1.0"" encoding=""utf-8""?>
<synxml xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance"" xsi:noNamespaceSchemaLocation=""project-configuration"">
  <common><dbconnect id-dbconnect=""db1"" /><dbconnect id-dbconnect=""db2"" /><dbconnect id-dbconnect=""db3"" /><table ref-dbconnect=""db1"" /></common>
</synxml>";

        private IProjectConfiguration _project;
        private XmlTreeViewService _tree;
        private XmlTreeModelElement _common;

        protected override string ProjectSchema => KeySchema;

        /// <summary>
        /// The project opened and its tree built as XmlTreeViewModel does.
        /// </summary>
        [SetUp]
        public void OpenProjectInTheTree()
        {
            _project = OpenProject("p1", KeyProject);
            _tree = Shell.Resolve<XmlTreeViewService>();
            _common = _tree.CreateXmlTreeModelElementRootElement(_project).Children.Single();
        }

        /// <summary>
        /// The tree's selection as a click sets it (XmlTreeViewSelectionElementAttributesService.OnSelectedItemChanged).
        /// </summary>
        private void Select(XmlTreeModelElement node)
        {
            var selected = _tree.XmlTreeViewSelectionService.SelectedItems;
            selected.Clear();
            node.IsMultiSelected = true;
            selected.Add(node);
        }

        [Test]
        public async Task AddPutsTheChildTheSchemaAllowsAtItsPositionAndSelectsIt()
        {
            Select(_common);

            // the add entry's parameter: the child's name and its position, as ContextMenuActionAdd reads them
            var positions = _common.GetAddablePositionsAndRefreshHasElementNoMissingSubelements();
            Assert.AreEqual(0, await _common.ExecuteNewElement(new NewItemCommandParameter("dbconnect", positions["dbconnect"])));

            Assert.AreEqual(4, _common.Element.EvaluateXPath("dbconnect").Count);
            Assert.AreEqual(5, _common.Children.Count);
            Assert.IsTrue(_common.IsExpanded);
            Assert.AreEqual("dbconnect", _common.Children.Single(c => c.IsSelected).Element.Name);
        }

        /// <summary>
        /// The delete entry's command with the delete-references dialog the program registers (ShellViewModelModule;
        /// test mode puts a mock in its place), shown through the window manager: the user, answering once the
        /// references are loaded, keeps the referencing table and drops its reference.
        /// </summary>
        [Test]
        public async Task DeletingAReferencedElementDropsTheReferenceTheUserChoseInTheDialog()
        {
            var dialog = Shell.Resolve<DeleteReferencesViewModel>();
            _tree.DeleteReferencesViewModel = dialog;
            WindowManager.Setup(w => w.ShowDialogAsync(dialog, null, null)).Returns(() => Task.Run(async () =>
            {
                for (var wait = 0; wait < 500 && (dialog.DisplayReferenceTreeElements == null || dialog.IsLoading); wait++)
                {
                    await Task.Delay(10);
                }
                await ReferenceElements(dialog.DisplayReferenceTreeElements).Single().SetSelected(null);
                dialog.ClickOk();
                return (bool?)true;
            }));
            Select(_common.Children[0]);

            Assert.AreEqual(0, await new DeleteService().ExecuteDeleteElement(_tree, _project));

            Assert.AreEqual(new[] { "db2", "db3" }, _common.Element.EvaluateXPath("dbconnect").Select(e => e.GetAttribute("id-dbconnect")).ToArray());
            Assert.AreEqual(3, _common.Children.Count);
            Assert.IsFalse(_common.Element.EvaluateXPath("table").Single().HasAttribute("ref-dbconnect"));
        }

        private static IEnumerable<DeleteReferenceTreeElement> ReferenceElements(IEnumerable<DeleteReferenceTreeElement> nodes) =>
            nodes.SelectMany(n => (n.IsReferenceElement ? new[] { n } : new DeleteReferenceTreeElement[0]).Concat(ReferenceElements(n.Children)));

        /// <summary>
        /// Copy puts the selected elements on the clipboard, with references also the elements they refer to. Putting
        /// the text on the clipboard loads WPF (Clipboard, the busy cursor), so the text is taken from the service.
        /// </summary>
        [Test]
        public void CopyWithReferencesTakesTheReferencedElementAlong()
        {
            Select(_common.Children[3]);
            var copy = new CutCopyPasteService();

            var withReferences = copy.GetCopyElementText(_tree, Profile, _project, true);
            var without = copy.GetCopyElementText(_tree, Profile, _project, false);

            StringAssert.Contains("<table ref-dbconnect=\"db1\"", without);
            StringAssert.DoesNotContain("dbconnect id-dbconnect", without);
            StringAssert.Contains("<dbconnect id-dbconnect=\"db1\"", withReferences);
            // cut is offered where the element may be deleted, copy everywhere
            var offers = new DropMoveService();
            Assert.IsTrue(offers.CanElementsCopyCut(_tree, _project, true));
            Select(_common);
            Assert.IsFalse(offers.CanElementsCopyCut(_tree, _project, true));
            Assert.IsTrue(offers.CanElementsCopyCut(_tree, _project, false));
        }

        /// <summary>
        /// The take TOC from service entry on an element whose map service has no connection: the tree resets the TOC
        /// screen (XmlTreeViewModel.HandleAsync, WPF under Mono, so the test calls its internal Reset as the tree does),
        /// which locks the ribbon and tree, fails, and unlocks them again.
        /// </summary>
        [Test]
        public void TakingTheTocFromAServiceWithNoConnectionUnlocksTheRibbonAndTreeAgain()
        {
            var events = new Mock<IHandle<BaseEvent>>();
            events.Setup(h => h.HandleAsync(It.IsAny<BaseEvent>(), It.IsAny<CancellationToken>())).Returns(Task.CompletedTask);
            Shell.Resolve<IEventAggregator>().SubscribeOnPublishedThread(events.Object);
            var takeToc = Shell.Resolve<TakeTocFromServiceViewModel>();
            var reset = typeof(TakeTocFromServiceViewModel).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Single(m => m.Name == "Reset" && m.GetParameters()[3].ParameterType == typeof(string));
            var closed = false;

            var error = Assert.Throws<TargetInvocationException>(() => reset.Invoke(takeToc, new object[] { _project, _common.Element, false, "unconnected", false, (System.Action)(() => closed = true) }));

            Assert.IsInstanceOf<GuiException>(error.InnerException);
            events.Verify(h => h.HandleAsync(It.Is<BaseEvent>(e => e.EventType == EventType.TREE_VIEW_DISABLE_EDIT), It.IsAny<CancellationToken>()), Times.Once());
            events.Verify(h => h.HandleAsync(It.Is<BaseEvent>(e => e.EventType == EventType.UNLOCK_RIBBON_BAR_AND_TREE_VIEW), It.IsAny<CancellationToken>()), Times.Once());
            Assert.IsTrue(closed);
        }

        /// <summary>
        /// The move entries are offered where the element can go (their commands load WPF: the busy cursor).
        /// </summary>
        [Test]
        public void MoveIsOfferedOnlyTowardsSiblings()
        {
            var move = new DropMoveService();
            Select(_common.Children[1]);
            Assert.IsTrue(move.CanElementMoveTop(_tree, _project) && move.CanElementMoveUp(_tree, _project)
                && move.CanElementMoveDown(_tree, _project) && move.CanElementMoveBottom(_tree, _project));

            Select(_common.Children[0]);
            Assert.IsFalse(move.CanElementMoveTop(_tree, _project) || move.CanElementMoveUp(_tree, _project));
            Assert.IsTrue(move.CanElementMoveDown(_tree, _project) && move.CanElementMoveBottom(_tree, _project));
        }
    }
}
