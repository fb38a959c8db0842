/*
 * NUnit checks that the project-configuration context-menu factory offers each expected action
 * type exactly once. One test reads the create-new action list for the preconfigured ArcGIS Online
 * service entry, and all the others read the element action list. Every test reads from the same
 * factory instance, created together with the fixture.
 */
using NUnit.Framework;
using System;
using System.Linq;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction;

namespace Ixvetia.Standalone.Tests.Component.ProjectConfiguration
{
    [TestFixture]
    public class ContextMenuActionsFactory
    {
        /// <summary>
        /// The fully qualified type name is needed because this test class has the same simple name
        /// as the factory it tests, so the bare name here would resolve to the fixture itself.
        /// </summary>
        public Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.ContextMenuActionsFactory Factory { get; } = new Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.ContextMenuActionsFactory();

        [Test]
        public void TestActionCreateIncludedAddPreconfiguredArcGisOnlineService()
        {
            // OfType filters by runtime type, so a count of exactly 1 fails on a missing entry and
            // on a duplicate alike; instances of subclasses of the action type would also be
            // counted.
            Assert.AreEqual(1, Factory.GetCreateNewContextMenuActions().OfType<ContextMenuAddPreconfiguredArcGisOnlineService>().Count());
        }

        [Test]
        public void TestActionIncludedAdd()
        {
            // Element actions come from a separate factory method from create-new actions; each
            // test from here on counts one action type in this element list.
            Assert.AreEqual(1, Factory.GetElementContextMenuActions().OfType<ContextMenuActionAdd>().Count());
        }

        [Test]
        public void TestActionIncludedReset()
        {
            Assert.AreEqual(1, Factory.GetElementContextMenuActions().OfType<ContextMenuActionReset>().Count());
        }

        [Test]
        public void TestActionIncludedDelete()
        {
            Assert.AreEqual(1, Factory.GetElementContextMenuActions().OfType<ContextMenuActionDelete>().Count());
        }

        [Test]
        public void TestActionIncludedRepmodel()
        {
            Assert.AreEqual(1, Factory.GetElementContextMenuActions().OfType<ContextMenuAddToRepmodel>().Count());
        }

        [Test]
        public void TestActionIncludedWfsExtractNamespace()
        {
            Assert.AreEqual(1, Factory.GetElementContextMenuActions().OfType<ContextMenuActionWfsExtractNamespace>().Count());
        }

        [Test]
        public void TestActionIncludedImportFields()
        {
            Assert.AreEqual(1, Factory.GetElementContextMenuActions().OfType<ContextMenuActionImportFields>().Count());
        }

        [Test]
        public void TestActionIncludedTakeTocFromService()
        {
            Assert.AreEqual(1, Factory.GetElementContextMenuActions().OfType<ContextMenuActionTakeTocFromService>().Count());
        }

        [Test]
        public void TestActionIncludedCutCopyPaste()
        {
            Assert.AreEqual(1, Factory.GetElementContextMenuActions().OfType<ContextMenuActionCutCopyPaste>().Count());
        }

        [Test]
        public void TestActionIncludedExpandReduce()
        {
            Assert.AreEqual(1, Factory.GetElementContextMenuActions().OfType<ContextMenuActionExpandReduce>().Count());
        }

        [Test]
        public void TestActionIncludedMoveUpDownTopBottom()
        {
            Assert.AreEqual(1, Factory.GetElementContextMenuActions().OfType<ContextMenuActionMoveUpDownTopBottom>().Count());
        }
    }
}
