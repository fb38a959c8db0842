/*
 * Checks that the enricher factory's GetEnrichments, called with a null argument, yields exactly
 * one instance of each of six enricher types. Each test asks the shared Factory for a fresh
 * result, filters it by type with OfType and counts the matches. A missing type therefore fails
 * with a count of 0, and a type registered twice fails with a count of 2 or more.
 */
using NUnit.Framework;
using System.Linq;
using ContextMenuEnrichers = Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher;
using ContextMenuElementEnricherFactory = Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.ContextMenuElementEnricher;

namespace Ixvetia.Standalone.Tests.Component.ProjectConfiguration.ContextMenuAction.Enricher
{
    [TestFixture]
    public class ContextMenuElementEnricher
    {
        /// <summary>
        /// Getter-only auto-property initialized once per fixture instance, so every test in the
        /// fixture calls GetEnrichments on the same factory object.
        /// </summary>
        public ContextMenuElementEnricherFactory Factory { get; } = new ContextMenuElementEnricherFactory();

        [Test]
        public void TestActionCreateIncludedContextMenuEnricherBingService()
        {
            // Passing null shows that GetEnrichments has to build its list without a usable
            // argument; OfType skips null entries, so a null in the list is never counted.
            Assert.AreEqual(1, Factory.GetEnrichments(null).OfType<ContextMenuEnrichers.ContextMenuEnricherBingService>().Count());
        }              
        
        [Test]
        public void TestActionCreateIncludedContextMenuEnricherOsmService()
        {
            Assert.AreEqual(1, Factory.GetEnrichments(null).OfType<ContextMenuEnrichers.ContextMenuEnricherOsmService>().Count());
        }
               
        [Test]
        public void TestActionCreateIncludedContextMenuEnricheArcGisServices()
        {
            Assert.AreEqual(1, Factory.GetEnrichments(null).OfType<ContextMenuEnrichers.ContextMenuEnricheArcGisServices>().Count());
        }

        [Test]
        public void TestActionCreateIncludedContextMenuEnricheAddAllLayers()
        {
            Assert.AreEqual(1, Factory.GetEnrichments(null).OfType<ContextMenuEnrichers.ContextMenuEnricheAddAllLayers>().Count());
        }
                
        [Test]
        public void TestActionCreateIncludedContextMenuEnricheAddAllLandingPageProjectIds()
        {
            Assert.AreEqual(1, Factory.GetEnrichments(null).OfType<ContextMenuEnrichers.ContextMenuEnricheAddAllLandingPageProjectIds>().Count());
        }
                     
        [Test]
        public void TestActionCreateIncludedContextMenuEnricheAddAllProjectIds()
        {
            Assert.AreEqual(1, Factory.GetEnrichments(null).OfType<ContextMenuEnrichers.ContextMenuEnricheAddAllProjectIds>().Count());
        }
    }
}
