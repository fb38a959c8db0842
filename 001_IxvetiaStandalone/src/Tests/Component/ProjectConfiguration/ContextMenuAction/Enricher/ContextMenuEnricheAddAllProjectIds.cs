/*
 * Checks that the project-id enricher maps the project-infos container element name to target
 * element names that include the project-info element; the test passes whatever other names the
 * result also lists.
 */
using NUnit.Framework;
using Ixvetia.XmlModel.Bralemex;
using ContextMenuEnrichers = Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher;

namespace Ixvetia.Standalone.Tests.Component.ProjectConfiguration.ContextMenuAction.Enricher
{
    [TestFixture]
    public class ContextMenuEnricheAddAllProjectIds
    {
        [Test]
        public void TestGetTargetLayerElementNameFilterProjectInfos()
        {
            Assert.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_PROJECT_INFO,
                new ContextMenuEnrichers.ContextMenuEnricheAddAllProjectIds().GetTargetLayerElementName(
                    BralemexSchemaConstants.ELEMENT_SEARCH_PROJECT_INFOS));
        }
    }
}
