/*
 * Builds lists of map views from an XML document and finds or adds the elements that hold them.
 * GetXmlMapViews chooses between base maps and rep models. For each XML element it reads an id
 * attribute, a description in the project language from BralemexSchemaResourceService, and an
 * external call id, and keeps only entries that pass the id and description checks. The other
 * methods work on an IXmlModel: they find the layer config element, read its rep model elements,
 * and find or add a map service reference under a TOC element. The class keeps no state between
 * calls.
 */
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Bralemex.Model;
using Ixvetia.XmlModel.XmlModel;
using System.Collections.Generic;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    public class BralemexMapViewService
    {
        /// <summary>
        /// useBaseMaps picks which reader runs, and its results are copied into a new list. Rep
        /// models are read with the default flag, so this path drops rep models whose description
        /// is empty.
        /// </summary>
        public List<MapView> GetXmlMapViews(IXmlDocument document, string projectLanguage, bool useBaseMaps)
        {
            var theMaps = new List<MapView>();

            var awesome = useBaseMaps ? GetXmlBaseMaps(document, projectLanguage) : GetXmlRepModels(document, projectLanguage);
            foreach (var xmlMap in awesome)
            {
                theMaps.Add(xmlMap);
            }

            return theMaps;
        }

        /// <summary>
        /// A base map element is skipped when its id, or its description for projectLanguage, is
        /// null or empty. ExtCallId is copied as read and is not checked.
        /// </summary>
        private List<MapView> GetXmlBaseMaps(IXmlDocument document, string projectLanguage)
        {
            List<MapView> baseMaps = new List<MapView>();

            var baseMapElements = document.EvaluateXPath(BralemexSchemaConstants.PATH_TO_ELEMENT + BralemexSchemaConstants.ELEMENT_SEARCH_BASEMAP_MODELS + BralemexSchemaConstants.PARENT + BralemexSchemaConstants.ELEMENT_SEARCH_BASEMAP_MODEL);
            foreach (var baseMapElement in baseMapElements)
            {
                var id = baseMapElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_BASEMAP_MODEL);

                var name = new BralemexSchemaResourceService().GetResourceFromElement(baseMapElement, BralemexSchemaConstants.ELEMENT_SEARCH_BASEMAPNAME, projectLanguage);
                var extCallId = baseMapElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_EXTCALLID);
                if (!string.IsNullOrEmpty(name) && !string.IsNullOrEmpty(id))
                {
                    baseMaps.Add(new MapView{ Id = id, Desc = name, ExtCallId = extCallId });
                }
            }

            return baseMaps;
        }

        /// <summary>
        /// alsoIncludeEmptyDesc relaxes only the description check, and an element without an id is
        /// always skipped. For example, an element with id "7" and an empty description is dropped
        /// by default and kept when the flag is true.
        /// </summary>
        public List<MapView> GetXmlRepModels(IXmlDocument document, string projectLanguage, bool alsoIncludeEmptyDesc = false)
        {
            List<MapView> repModels = new List<MapView>();

            var xmlRepModels = document.EvaluateXPath(BralemexSchemaConstants.PATH_TO_ELEMENT + BralemexSchemaConstants.ELEMENT_SEARCH_REPMODELSMODELS + BralemexSchemaConstants.PARENT + BralemexSchemaConstants.ELEMENT_SEARCH_REPMODELSMODEL);
            for (int i = 0; i < xmlRepModels.Count; i++)
            {
                IXmlElement xmlRepModel = xmlRepModels[i];
                var id = xmlRepModel.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_REPMODEL);

                var desc = new BralemexSchemaResourceService().GetResourceFromElement(xmlRepModel, BralemexSchemaConstants.ELEMENT_SEARCH_REPMODELNAME, projectLanguage);
                var extCallId = xmlRepModel.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_EXTCALLID);
                if ((!string.IsNullOrEmpty(desc) || alsoIncludeEmptyDesc) && !string.IsNullOrEmpty(id))
                {
                    repModels.Add(new MapView { Id = id, Desc = desc, ExtCallId = extCallId });
                }
            }

            return repModels;
        }

        public List<IXmlElement> GetRepModelElements(IXmlModel model)
        {
            var layerConfigElement = new BralemexSchemaLayerConfigService().GetLayerConfigElement(model);
            // The ".//" prefix matches rep model elements at any depth below the layer config
            // element, not only its direct children.
            var elements = layerConfigElement.EvaluateXPath(string.Format(".// {0}", BralemexSchemaConstants.ELEMENT_SEARCH_REPMODELSMODEL));
            return elements;
        }

        public IXmlElement GetMapServiceElement(IXmlModel model, IXmlElement tocElement, string projectServiceID)
        {
            // The lookup first looks for a reference whose mapservice attribute equals
            // projectServiceID, so a later call with the same id can return that reference instead
            // of adding another.
            var existingMapReference = tocElement.EvaluateXPathSingleElement(string.Format("// {0}[@mapservice='{1}']", BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE, projectServiceID));
            if (existingMapReference == null)
            {
                // When no reference is found, a new one is added under tocElement at position 0
                // with a generated id, and projectServiceID is set on it.
                existingMapReference = model.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE, tocElement, 0, true, BralemexSchema.GetNewGeneratedId, false);
                existingMapReference.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, projectServiceID);
            }

            return existingMapReference;
        }

        public IXmlElement GetRepModelsElement(IXmlModel model)
        {
            var layerConfigElement = new BralemexSchemaLayerConfigService().GetLayerConfigElement(model);

            var repModelsElement = model.AddElementToParent(BralemexSchemaConstants.ELEMENT_SEARCH_REPMODELSMODELS, layerConfigElement, true, BralemexSchema.GetNewGeneratedId, true);
            return repModelsElement;
        }
    }
}
