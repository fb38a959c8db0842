/*
 * Checks that the landing-page project-id enricher maps the project-tiles container element name
 * to target element names that include the project-tile element; Assert.Contains passes whatever
 * other names the result also holds.
 */
using NUnit.Framework;
using Ixvetia.XmlModel.Bralemex;
using ContextMenuEnrichers = Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher;

namespace Ixvetia.Standalone.Tests.Component.ProjectConfiguration.ContextMenuAction.Enricher
{
    [TestFixture]
    public class ContextMenuEnricheAddAllLandingPageProjectIds
    {
        [Test]
        public void TestGetTargetLayerElementNameFilterLandingPages()
        {
            Assert.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_LANDING_PAGE_PROJECT_TILE,
                new ContextMenuEnrichers.ContextMenuEnricheAddAllLandingPageProjectIds().GetTargetLayerElementName(
                    BralemexSchemaConstants.ELEMENT_SEARCH_LANDING_PAGE_PROJECT_TILES));
        }
    }
}
