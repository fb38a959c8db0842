/*
 * Checks how the layer enricher's GetTargetLayerElementName maps a container element name to the
 * element names it targets. The filter, snap, legend dynamic, layer-list and edit containers each
 * yield their child layer element, the tables container yields both table kinds, and an
 * unrecognised name throws NotImplementedException. Each test builds a fresh enricher with a null
 * constructor argument, so the mapping has to work without it. Assert.Contains only checks
 * membership, so extra names in a result do not fail a test.
 */
using NUnit.Framework;
using System;
using Ixvetia.XmlModel.Bralemex;
using ContextMenuEnrichers = Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher;

namespace Ixvetia.Standalone.Tests.Component.ProjectConfiguration.ContextMenuAction.Enricher
{
    [TestFixture]
    public class ContextMenuEnricheAddAllLayers
    {
        [Test]
        public void TestGetTargetLayerElementNameFilterLayers()
        {
            Assert.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_FILTERLAYER,
                new ContextMenuEnrichers.ContextMenuEnricheAddAllLayers(null).GetTargetLayerElementName(
                    BralemexSchemaConstants.ELEMENT_SEARCH_FILTERLAYERS));
        }
        
        [Test]
        public void TestGetTargetLayerElementNameSnapLayers()
        {
            Assert.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_SNAPLAYER,
                new ContextMenuEnrichers.ContextMenuEnricheAddAllLayers(null).GetTargetLayerElementName(
                    BralemexSchemaConstants.ELEMENT_SEARCH_SNAPLAYERS));
        }
        
        [Test]
        public void TestGetTargetLayerElementNameDynamicLayers()
        {
            Assert.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_LEGEND_DYNAMIC_LAYER,
                new ContextMenuEnrichers.ContextMenuEnricheAddAllLayers(null).GetTargetLayerElementName(
                    BralemexSchemaConstants.ELEMENT_SEARCH_LEGEND_DYNAMIC));
        }
        
        [Test]
        public void TestGetTargetLayerElementNameUnknown()
        {
            // Any name outside the known containers, here an arbitrary string, must raise
            // NotImplementedException rather than return an empty collection, so a new container
            // element name needs its own mapping before it can be used.
            Assert.Throws<NotImplementedException>(() =>
                new ContextMenuEnrichers.ContextMenuEnricheAddAllLayers(null).GetTargetLayerElementName("testsetset"));
        }
        
        [Test]
        public void TestGetTargetLayerElementNameLayerList()
        {
            Assert.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_LAYER,
                new ContextMenuEnrichers.ContextMenuEnricheAddAllLayers(null).GetTargetLayerElementName(
                    BralemexSchemaConstants.ELEMENT_SEARCH_LAYERLIST));
        }
        
        [Test]
        public void TestGetTargetLayerElementNameEditLayers()
        {
            // The edit-layers container maps to at least two names, the edit layer element and the
            // feature-service editing table, so both asserts query the same input.
            Assert.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYER,
                new ContextMenuEnrichers.ContextMenuEnricheAddAllLayers(null).GetTargetLayerElementName(
                    BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYERS));
            Assert.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE_EDITING,
                new ContextMenuEnrichers.ContextMenuEnricheAddAllLayers(null).GetTargetLayerElementName(
                    BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYERS));
        }
        
        [Test]
        public void TestGetTargetLayerElementTables()
        {
            // Tables map to both the feature-service and the map-service table elements; each
            // assert builds its own enricher, so one call's result is never reused.
            Assert.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE,
                new ContextMenuEnrichers.ContextMenuEnricheAddAllLayers(null).GetTargetLayerElementName(
                    BralemexSchemaConstants.ELEMENT_SEARCH_TABLES));
            Assert.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_MAPSERVICE,
                new ContextMenuEnrichers.ContextMenuEnricheAddAllLayers(null).GetTargetLayerElementName(
                    BralemexSchemaConstants.ELEMENT_SEARCH_TABLES));
        }
    }
}
