/*
 * Rebuilds the internal layer-ID and feature-layer-ID mapping lists of a project's XML document
 * from a set of mapping rows, each of which pairs a layer identifier with a service connection.
 * MapServices snapshots the old mappings and detaches both lists from the document.
 * BuildNewMapping then writes entries back: the rows first, then, depending on the two delete
 * flags, the old entries that no row claimed. In the with-references mode it also removes every
 * element that points at a dropped mapping and prunes parents left empty. Afterwards the old and
 * new mappings go to the UMDB rename step, and a revalidation request is published.
 */
namespace Ixvetia.Standalone.Component.LayerTableMapping.Service;

using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Unity;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.LayerTableMapping.Model;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.WebOffice;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;

/// <summary>
/// Holds the profile, event aggregator and user-management service it was built with; each call to
/// MapServices works only on the project configuration it is passed.
/// </summary>
public class MapperService
{

    public IEventAggregator EventAggregator { get; private set; }

    /// <summary>
    /// Filled by Unity property injection after construction, not by the constructor.
    /// </summary>
    [Dependency]
    public Component.ProjectConfiguration.XmlTreeViewService XmlTreeViewService { get; set; }

    public ConfigurationProfile ConfigurationProfile { get; private set; }
    public UmDb.UserManagementService UserManagementService { get; private set; }

    public MapperService(ConfigurationProfile configurationProfile, IEventAggregator eventAggregator, UmDb.UserManagementService userManagementService)
    {
        EventAggregator = eventAggregator;
        ConfigurationProfile = configurationProfile;
        UserManagementService = userManagementService;
    }

    /// <summary>
    /// The ids list is shared by every step below and collects the layer-ID mapping values that
    /// rows reuse, so later steps can tell which old entries were left unclaimed.
    /// </summary>
    public void MapServices(IProjectConfiguration projectConfiguration, List<LayerTableMappingRow> mapViews, Dictionary<IXmlElement, string> notMappedProjectIdentifiers, List<IXmlElement> currentlyNotMappedProjectIdentifierFromOtherServices, bool isDeleteNotMappedEntries, bool isDeleteNotMappedEntriesWithReferences)
    {
        // With no rows there is nothing to map against, so both delete modes are turned off and
        // every old entry is carried over. A null list becomes empty so the later loops and Select
        // calls can run.
        if (mapViews == null || mapViews.Count <= 0)
        {
            isDeleteNotMappedEntries = false;
            isDeleteNotMappedEntriesWithReferences = false;
            mapViews = mapViews ?? new List<LayerTableMappingRow>();
        }
        List<string> ids = new List<string>();

        // Read before anything is changed: the rename step and the reuse of mapping IDs in
        // MapConnectedServices both compare against this snapshot.
        var oldLayerMappings = (new BralemexSchemaGisServicesService()).GetAllLayerIdMappings(projectConfiguration.XmlModel.XMLDocument);
        var existingServiceIds = GetExistingServiceIds(oldLayerMappings);

        // The first pair of lookups leaves the lists in place; the second pair, using the default,
        // detaches them from the document. The held element references still let
        // GetUnmappedDictionary read the former entries after the document no longer contains
        // them.
        IXmlElement layerIdList = GetLayerMappings(projectConfiguration, BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL_LAYERID_LIST, false);
        IXmlElement featureLayerIdList = GetLayerMappings(projectConfiguration, BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL_FEATURE_LAYERID_LIST, false);
        IXmlElement layerIdListBeforeDelete = GetLayerMappings(projectConfiguration, BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL_LAYERID_LIST);
        IXmlElement featureLayerIdListBeforeDelete = GetLayerMappings(projectConfiguration, BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL_FEATURE_LAYERID_LIST);

        // The four list elements are handed over in this positional order, so inside
        // BuildNewMapping the parameter names do not line up with the local names used here.
        BuildNewMapping(projectConfiguration, mapViews, isDeleteNotMappedEntries, isDeleteNotMappedEntriesWithReferences, ids, oldLayerMappings, existingServiceIds, layerIdListBeforeDelete, featureLayerIdListBeforeDelete, layerIdList, featureLayerIdList);


        // Read after the rebuild so that RenameUmdb sees both sides of every change.
        List<IXmlElement> newLayerMappings = (new BralemexSchemaGisServicesService()).GetAllLayerIdMappings(projectConfiguration.XmlModel.XMLDocument);

        MappUmdbRenameService rename = new MappUmdbRenameService(ConfigurationProfile, EventAggregator, UserManagementService);
        rename.RenameUmdb(projectConfiguration, oldLayerMappings, newLayerMappings);

        EventAggregator.PublishOnUiThreadAsyncSupportTesting(new Event(EventType.PROJECT_REVALIDATE_REQUEST, projectConfiguration));

    }

    /// <summary>
    /// Row mappings are always written first, because they fill ids. Without the delete flag,
    /// unclaimed old entries are copied back. With the delete flag alone, nothing else is written,
    /// so unclaimed entries are simply dropped. With both flags, the references to unclaimed
    /// entries are also removed.
    /// </summary>
    private void BuildNewMapping(IProjectConfiguration projectConfiguration, List<LayerTableMappingRow> mapViews, bool isDeleteNotMappedEntries, bool isDeleteNotMappedEntriesWithReferences, List<string> ids, List<IXmlElement> oldLayerMappings, List<string> existingServiceIds, IXmlElement layerIdList, IXmlElement featureLayerIdList, IXmlElement layerIdListBeforeDelete, IXmlElement featureLayerIdListBeforeDelete)
    {
        MapConnectedServices(projectConfiguration, mapViews, oldLayerMappings, ids);

        if (!isDeleteNotMappedEntries)
        {
            MapNotConnectedServices(projectConfiguration, mapViews, existingServiceIds, layerIdList, featureLayerIdList, ids);
        }
        else
        {
            if (isDeleteNotMappedEntriesWithReferences)
            {
                // Unclaimed entries are first written back in full. They are detached again at the
                // second detach step below, after their references have been cleared.
                MapNotConnectedServices(projectConfiguration, mapViews, existingServiceIds, layerIdList, featureLayerIdList, ids);
                Dictionary<string, List<IXmlElement>> dictionary = GetUnmappedDictionary(existingServiceIds, layerIdListBeforeDelete, featureLayerIdListBeforeDelete, ids);
                foreach (KeyValuePair<string, List<IXmlElement>> entry in dictionary)
                {
                    var serviceId = entry.Key;
                    var unmappedList = entry.Value;
                    // The element list is taken again for each service, because the deletions for
                    // the previous service have already changed the document.
                    var wholeXmlElementList = projectConfiguration.XmlModel.XMLDocument.GetElementListRecursive();
                    string layerIdMapping = "";
                    foreach (IXmlElement unmappedProjectElement in unmappedList)
                    {
                        // An entry from the layer list carries the layer-ID mapping attribute and
                        // one from the feature list carries the feature variant; the fallback
                        // covers both kinds.
                        IXmlAttribute ixmla = unmappedProjectElement.Attributes.Where(a => a.Name.Equals(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING)).FirstOrDefault() ?? unmappedProjectElement.Attributes.Where(a => a.Name.Equals(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING)).FirstOrDefault();
                        // Entries grouped under serviceId were selected by this same attribute, so
                        // the comparison matches them.
                        if (unmappedProjectElement.Attributes.Where(a => a.Name.Equals(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE)).FirstOrDefault().Value.Equals(serviceId))
                        {
                            layerIdMapping = ixmla.Value;
                            // Each call pairs an element that refers to a mapping with the
                            // container at which upward pruning stops. The three terrain layer
                            // kinds all stop at the shared terrain container.
                            DeleteMappingReference(projectConfiguration, wholeXmlElementList, layerIdMapping, BralemexSchemaConstants.ELEMENT_SEARCH_GROUPEDLAYER, BralemexSchemaConstants.ELEMENT_SEARCH_MAPSERVICE_REFERENCE);
                            DeleteMappingReference(projectConfiguration, wholeXmlElementList, layerIdMapping, BralemexSchemaConstants.ELEMENT_SEARCH_SNAPLAYER, BralemexSchemaConstants.ELEMENT_SEARCH_SNAPLAYERS);
                            DeleteMappingReference(projectConfiguration, wholeXmlElementList, layerIdMapping, BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYER, BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYERS);
                            DeleteMappingReference(projectConfiguration, wholeXmlElementList, layerIdMapping, BralemexSchemaConstants.ELEMENT_SEARCH_LAYER, BralemexSchemaConstants.ELEMENT_SEARCH_LAYERLIST);
                            DeleteMappingReference(projectConfiguration, wholeXmlElementList, layerIdMapping, BralemexSchemaConstants.ELEMENT_SEARCH_TARGET_LAYER, BralemexSchemaConstants.ELEMENT_SEARCH_QUERYRESULT);
                            DeleteMappingReference(projectConfiguration, wholeXmlElementList, layerIdMapping, BralemexSchemaConstants.ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE, BralemexSchemaConstants.ELEMENT_SEARCH_TABLES);
                            DeleteMappingReference(projectConfiguration, wholeXmlElementList, layerIdMapping, BralemexSchemaConstants.ELEMENT_SEARCH_ELEVATION_LAYER, BralemexSchemaConstants.ELEMENT_SEARCH_TERRAINLAYERS);
                            DeleteMappingReference(projectConfiguration, wholeXmlElementList, layerIdMapping, BralemexSchemaConstants.ELEMENT_SEARCH_SLOPE_LAYER, BralemexSchemaConstants.ELEMENT_SEARCH_TERRAINLAYERS);
                            DeleteMappingReference(projectConfiguration, wholeXmlElementList, layerIdMapping, BralemexSchemaConstants.ELEMENT_SEARCH_EXPOSITION_LAYER, BralemexSchemaConstants.ELEMENT_SEARCH_TERRAINLAYERS);
                            DeleteMappingReference(projectConfiguration, wholeXmlElementList, layerIdMapping, BralemexSchemaConstants.ELEMENT_SEARCH_FILTER_LAYER, BralemexSchemaConstants.ELEMENT_SEARCH_FILTER_FUNCTION);
                            DeleteMappingReference(projectConfiguration, wholeXmlElementList, layerIdMapping, BralemexSchemaConstants.ELEMENT_SEARCH_TIME_AWARE_LAYER, BralemexSchemaConstants.ELEMENT_SEARCH_TIME_AWARENESS);
                            DeleteMappingReference(projectConfiguration, wholeXmlElementList, layerIdMapping, BralemexSchemaConstants.ELEMENT_SEARCH_RANGE_SLIDER_LAYER, BralemexSchemaConstants.ELEMENT_SEARCH_RANGE_SLIDERS);

                        }
                    }
                    
                }
                // Detaches the lists again, dropping the temporary copies written above. The
                // second MapConnectedServices run then leaves only the row mappings. It appends
                // the reused IDs to ids a second time, which does not affect the Contains checks.
                layerIdList = GetLayerMappings(projectConfiguration, BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL_LAYERID_LIST);
                featureLayerIdList = GetLayerMappings(projectConfiguration, BralemexSchemaConstants.ELEMENT_SYNXML_INTERNAL_FEATURE_LAYERID_LIST);

                MapConnectedServices(projectConfiguration, mapViews, oldLayerMappings, ids);
            }

        }
    }

    /// <summary>
    /// Matches by element name and by the referenced mapping ID. The matches are put in their own
    /// list before deletion starts, so removing elements does not disturb the enumeration.
    /// </summary>
    private void DeleteMappingReference(IProjectConfiguration projectConfiguration, List<IXmlElement> wholeXmlElementList, string layerIdMapping, string compareElementName, string upperNotToDeleteElementName)
    {  
        foreach (var xmlEle in wholeXmlElementList.Where(e => e.Name.Equals(compareElementName)).ToList().Where(e => e.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING).Equals(layerIdMapping)).ToList())
        { 
            DeleteElementFromParent(projectConfiguration, xmlEle , upperNotToDeleteElementName);
        }
    }
    /// <summary>
    /// Removes the child through the schema service, which reports the parents that need
    /// refreshing; a reload event goes out for each one. A parent whose remaining children are all
    /// resource-name nodes counts as empty and is removed in turn, recursively. For example,
    /// removing the only layer from a group whose sole other child is a name resource also removes
    /// that group, and so on upward until an element named upperNotToDeleteElementName is reached.
    /// </summary>
    private void DeleteElementFromParent(IProjectConfiguration projectConfiguration, IXmlElement childElement, string upperNotToDeleteElementName)
    {
        HashSet<IXmlElement> parents = projectConfiguration.BralemexSchema.RemoveElementFromParentBralemexSpecificReturnParentToRefresh(projectConfiguration.XmlModel, childElement, true);
        parents.ToList().ForEach(p => EventAggregator.PublishOnUIThreadAsync(new Ixvetia.Shared.XmlAdapter.History.Events.ReloadXmlChildrenEvent(p, childElement)));
        
        foreach (IXmlElement p in parents.ToList<IXmlElement>())
        {
            int notResourceNodeChildren = 0;
            foreach (IXmlElement child in p.Children)
            {
                if (!(new BralemexSchemaResourceService()).IsResourceNameNode(projectConfiguration.XsdModel, child))
                {
                    ++notResourceNodeChildren;
                }
            }
            if (notResourceNodeChildren == 0 && p.Name != upperNotToDeleteElementName)
            {
                DeleteElementFromParent(projectConfiguration, p, upperNotToDeleteElementName);
            }
        }
    }

    /// <summary>
    /// Every service ID gets a key, even when its list is empty. The keys come from a distinct
    /// list, so Add never sees a duplicate. Layer entries are checked against ids by the layer-ID
    /// mapping attribute and feature entries by the feature attribute. For example, with ids
    /// holding "L7", a layer entry for service S1 with mapping "L7" is left out while one with "L8"
    /// is included.
    /// </summary>
    private Dictionary<string, List<IXmlElement>> GetUnmappedDictionary(List<string> existingServiceIds, IXmlElement layerIdList, IXmlElement featureLayerIdList, List<string> ids)
    {
        Dictionary<string, List<IXmlElement>> notMappedProjectIdentifierFromOtherServices1 = new Dictionary<string, List<IXmlElement>>();
        foreach (string serviceId in existingServiceIds)
        {
            
            // A missing list or a missing child collection yields null through the conditional
            // operators, and that null is replaced with an empty list below.
            var query = layerIdList?.Children?.Where(m => string.Equals(m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE), serviceId))?.Where(m => !ids.Contains(m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING)))?.ToList();
            if (query == null)
            {
                query = new List<IXmlElement>();
            }
            var query2 = featureLayerIdList?.Children?.Where(m => string.Equals(m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE), serviceId))?.Where(m => !ids.Contains(m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING)))?.ToList();
            if (query2 == null)
            {
                query2 = new List<IXmlElement>();
            }
            List<IXmlElement> unmappedProjectConnectionServiceLayerIdList = query.Concat(query2).ToList<IXmlElement>();
            notMappedProjectIdentifierFromOtherServices1.Add(serviceId, unmappedProjectConnectionServiceLayerIdList);
        }
        return notMappedProjectIdentifierFromOtherServices1;
    }

    /// <summary>
    /// The GIS service dictionary is built once and shared by every AddXmlLayerMapping call in the
    /// loop.
    /// </summary>
    private void MapConnectedServices(IProjectConfiguration projectConfiguration, List<LayerTableMappingRow> mapViews, List<IXmlElement> layerMappings, List<string> ids)
    {

        var gisServicesDictionary = (new BralemexSchemaGisServicesService()).GetServices(this.ConfigurationProfile.ProjectLanguage, projectConfiguration.BralemexSchema.XsdModel, projectConfiguration.XmlModel?.XMLDocument);
        foreach (LayerTableMappingRow entry in mapViews)
        {
            entry.GetFinalModelForSaveMapping();
            // The project-side identifier wins when it is set and non-empty; otherwise the Esri
            // identifier is used to find the previous entry.
            var layerIdentifier = entry.ProjectConfigurationLayerIdentifier != null && !string.IsNullOrEmpty(entry.ProjectConfigurationLayerIdentifier.LayerIdentifier) ? entry.ProjectConfigurationLayerIdentifier.LayerIdentifier : entry.EsriLayerIdentifier;
            // An old entry is reused only when both its layer identifier and its service ID match.
            // For example, a row for "Roads" on service S1 finds the old entry Roads/S1 with
            // mapping "L7", so "L7" goes into ids and is passed as the mapping ID for the new
            // entry; the same layer on a different service gets no reused ID.
            IXmlElement oldEntryByName = layerMappings.FirstOrDefault(e => string.Equals(e.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER), layerIdentifier)
                                                                                                    && string.Equals(e.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE), entry?.EsriConnectorProjectConnection.ProjectServiceID)
                                                                            );


            string layerIdentifier1 = oldEntryByName != null ? oldEntryByName.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING) : null;

            Console.WriteLine(entry.EsriLayerIdentifier + " (OLD=" + entry.ProjectConfigurationLayerIdentifier?.LayerIdentifier + ", id=" + (oldEntryByName != null ? oldEntryByName.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING) : null) + ") - " + entry.ProjectConfigurationLayerIdentifier?.ServiceId + " " + entry.EsriConnectorProjectConnection?.ProjectServiceID);
            if (!string.IsNullOrEmpty(layerIdentifier1))
            {
                ids.Add(layerIdentifier1);
            }
           
            // The group and annotation flags come from the project-side identifier when one
            // exists, otherwise from the row itself.
            var isGroupLayer = entry.ProjectConfigurationLayerIdentifier != null ? entry.ProjectConfigurationLayerIdentifier.IsGroupLayer : entry.IsGrouplayer;
            var isAnnotationLayer = entry.ProjectConfigurationLayerIdentifier != null ? entry.ProjectConfigurationLayerIdentifier.IsAnnotationLayer : entry.IsAnnotationLayer;
            
            (new BralemexSchemaGisServicesService()).AddXmlLayerMapping(this.ConfigurationProfile.ProjectLanguage, projectConfiguration.BralemexSchema, projectConfiguration.XmlModel, entry.EsriConnectorProjectConnection.ProjectServiceID, entry.EsriLayerIdentifier, entry.IsTable, isGroupLayer, isAnnotationLayer, out IXmlElement _, gisServicesDictionary, layerIdentifier1);
        }

        // Each distinct connection refreshes its TOC mapping once, even when several rows share
        // it.
        mapViews.Select(x => x.EsriConnectorProjectConnection).Distinct().ToList().ForEach(x => x.UpdateTocMapping(this.ConfigurationProfile, projectConfiguration));

        EventAggregator.PublishOnUiThreadSupportTesting(new Event(EventType.SERVICE_MAPPING_ADDED, projectConfiguration));
    }

    /// <summary>
    /// Writes each unclaimed old entry back with its own attributes. A missing table flag counts as
    /// false. The mapping ID is taken from the layer attribute when present, otherwise from the
    /// feature attribute, which keeps the ID the entry had before.
    /// </summary>
    private void MapNotConnectedServices(IProjectConfiguration projectConfiguration, List<LayerTableMappingRow> mapViews, List<string> existingServiceIds, IXmlElement layerIdList, IXmlElement featureLayerIdList, List<string> ids)
    {
        Dictionary<string, List<IXmlElement>> nonMappedProjectIdentifierFromOtherServices = GetUnmappedDictionary(existingServiceIds, layerIdList, featureLayerIdList, ids);
        var gisServicesDictionary = (new BralemexSchemaGisServicesService()).GetServices(this.ConfigurationProfile.ProjectLanguage, projectConfiguration.BralemexSchema.XsdModel, projectConfiguration.XmlModel?.XMLDocument);

        foreach (KeyValuePair<string, List<IXmlElement>> entry in nonMappedProjectIdentifierFromOtherServices)
        {
            var serviceId = entry.Key;
            var unmappedList = entry.Value;
            foreach (IXmlElement unmapped in unmappedList)
            {
                (new BralemexSchemaGisServicesService()).AddXmlLayerMapping(this.ConfigurationProfile.ProjectLanguage, projectConfiguration.BralemexSchema, projectConfiguration.XmlModel, unmapped.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE), unmapped.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER),
                            unmapped.GetBoolAttribute(false, BralemexSchemaConstants.ATTRIBUTE_IS_TABLE), unmapped.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_GROUP), unmapped.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_ANNOTATION), out IXmlElement _, gisServicesDictionary, unmapped.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING) ? unmapped.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING) : unmapped.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING));
            }

            // Called once per service after that service's entries are written back.
            UpdateConnection(projectConfiguration, mapViews, serviceId, entry.Value);
        }
    }

    /// <summary>
    /// Empty and missing service references are dropped, and each service appears once.
    /// </summary>
    private List<string> GetExistingServiceIds(List<IXmlElement> oldLayerMappings)
    {
        return oldLayerMappings.Select(m => m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE)).Where(s => !string.IsNullOrEmpty(s)).Distinct().ToList();
    }


    /// <summary>
    /// Returns null when the XPath finds nothing. Detaching is the default, so callers must pass
    /// false explicitly to only read the list.
    /// </summary>
    private IXmlElement GetLayerMappings(IProjectConfiguration projectConfiguration, string baseElement, bool deleteFromParent = true)
    {
        IXmlElement? layerIdListLayerElement = projectConfiguration.XmlModel.XMLDocument.EvaluateXPathSingleElement(baseElement);

        if (layerIdListLayerElement != null && deleteFromParent)
        {
            layerIdListLayerElement.RemoveFromParent(false);
        }

        return layerIdListLayerElement;
    }

    /// <summary>
    /// Does nothing for services with no unclaimed entries, or when no row uses the service. In
    /// particular, when there are no rows, nothing is refreshed here.
    /// </summary>
    private void UpdateConnection(IProjectConfiguration projectConfiguration, List<LayerTableMappingRow> mapViews, string serviceId, List<IXmlElement> unmappedList)
    {
        if (unmappedList?.Count > 0)
        {

            var conn = mapViews.Select(m => m.EsriConnectorProjectConnection).FirstOrDefault(m => string.Equals(m.ProjectServiceID, serviceId));

            if (conn != null)
            {
                conn.UpdateTocMapping(this.ConfigurationProfile, projectConfiguration);
            }
        }
    }

}
