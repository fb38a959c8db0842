/*
 * Keeps a feature-service map's layer identifiers and the stored layer mappings in line, both in
 * the project's XML document and in the user-management database. The internal entry point reads
 * the service's mappings as (mapping id, layer identifier, is-table) tuples. It groups
 * feature-service layers and non-table mappings by name, and where a group's positional pairs
 * differ it rewrites the XML mapping and renames the database layer in two passes. It then rereads
 * the mappings, appends the feature-layer postfix plus "-1" to each non-table identifier lacking
 * the postfix, and publishes an event on the UI thread if any identifier changed.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.UmDb;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.Project.Model
{
    public class EsriConnectorProjectConnectionFeatureLayerMapper
    {
        /// <summary>
        /// Connections that are not feature services are left untouched; nothing is read or renamed
        /// for them.
        /// </summary>
        internal void AutoRenameFeatureLayers(IEventAggregator eventAggregator, UserManagementService userManagementService, IProjectConfiguration projectConfiguration, Map map, EsriConnectorProjectConnectionServiceMapping connection)
        {
            if (connection.IsFeatureService)
            {
                AutoRenameFeatureLayers(eventAggregator, userManagementService, projectConfiguration, map, connection.ProjectServiceID);      
            }
        }

        /// <summary>
        /// The per-group flags are ORed, so one changed group is enough to raise the event at the
        /// end.
        /// </summary>
        private void AutoRenameFeatureLayers(IEventAggregator eventAggregator, UserManagementService userManagementService, IProjectConfiguration projectConfiguration, Map map, string projectServiceID)
        {
            List<Tuple<string, string, bool>> mappings = GetMappings(projectConfiguration, projectServiceID);
            bool changedLayerId = false;
            // Each distinct last element of a layer's TotalPath forms one name group; standalone
            // tables and non-feature-service layers are excluded here and in the group query
            // below.
            foreach (String layer in map.Layers.Where(l => l.IsFeatureServiceLayer && !l.IsStandaloneTable).Select(l => l.TotalPath.LastOrDefault()).Distinct())
            {
                // Layers are ordered by depth-first number and mappings by identifier, so the i-th
                // layer is paired with the i-th mapping.
                List<BaseLayer> sameLayers = map.Layers.Where(l => l.IsFeatureServiceLayer && !l.IsStandaloneTable)?.OrderBy(l => l.LayerDepthFirstNr)?.Where(l => String.Equals(l.TotalPath.LastOrDefault(), layer)).ToList();
                // Table mappings (Item3 true) are skipped, in the same way standalone tables are
                // left out of the layers.
                List<Tuple<string, string, bool>> sameMappings = mappings.Where(m => m.Item3 == false).Where(m => CompareMappingWithLayers(m, layer))?.OrderBy(m => m.Item2).ToList();
                changedLayerId |= CheckWhetherLayerIdChangeInSameMappingExist(userManagementService, projectConfiguration, projectServiceID, sameLayers, sameMappings);
            }

            mappings = GetMappings(projectConfiguration, projectServiceID); // we must refresh the mapping, because names are new
            ChangeWronglyMappedGroupLayers(userManagementService, projectConfiguration, projectServiceID, mappings);

            if (changedLayerId)
            {
                // Raised only when at least one group had a mismatching pair; the project
                // configuration travels with the event.
                DispatcherHelper.PublishOnUiThreadSupportTesting(eventAggregator, new Event(EventType.CHANGED_LAYER_ID_BY_FEATURE_EXTENSION, projectConfiguration));
            }
        }

        /// <summary>
        /// Item1 is the mapping id (the layer-id mapping attribute, or the feature-layer one when
        /// it is absent), Item2 the layer identifier, Item3 the is-table flag, which is false when
        /// the attribute is missing.
        /// </summary>
        private static List<Tuple<string, string, bool>> GetMappings(IProjectConfiguration projectConfiguration, string projectServiceID)
        {
            return new BralemexSchemaGisServicesService().GetXmlLayerMappingsByServiceID(projectConfiguration?.XmlModel?.XMLDocument, projectServiceID, true).Select(m => new Tuple<string, string, bool>(m.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING) ? m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING) : m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING), m.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER), m.GetBoolAttribute(false, BralemexSchemaConstants.ATTRIBUTE_IS_TABLE))).ToList();
        }

        private void ChangeWronglyMappedGroupLayers(UserManagementService userManagementService, IProjectConfiguration projectConfiguration, string projectServiceID, List<Tuple<string, string, bool>> mappings)
        {
            // there are situation came up, that group level, layer level or table mappings, which had a featurelayer connection mapping new named them to group-1 or group_postfix-1 etc.
            // so this corrects this case back
            foreach (Tuple<string, string, bool> mapping in mappings.Where(m => m.Item3 == false).Where(m => !m.Item2.Contains(Ixvetia.Shared.Configuration.FeatureLayerPostFix)))
            {
                // Example: the non-table identifier "Roads" lacks the postfix, so its mapping is
                // renamed to "Roads" + FeatureLayerPostFix + "-1"; identifiers that already
                // contain the postfix are left as they are.
                RenameLayer(projectConfiguration?.XmlModel?.XMLDocument, mapping.Item1, mapping.Item2 + Ixvetia.Shared.Configuration.FeatureLayerPostFix + "-1");
            }
        }

        /// <summary>
        /// Returns true only if layer and mapping counts are equal and at least one positional pair
        /// differs; with unequal counts the group is left unchanged and false is returned.
        /// </summary>
        private static bool CheckWhetherLayerIdChangeInSameMappingExist(UserManagementService userManagementService, IProjectConfiguration projectConfiguration, string projectServiceID, List<BaseLayer> sameLayers, List<Tuple<string, string, bool>> sameMappings)
        {
            bool changedLayerId = false;
            if (sameLayers.Count == sameMappings.Count)
            {
                // test whether at least one has changed the layer id (changing featurelayer id is no options for us)
                bool changedAtLeatOne = false;
                for (int i = 0; i < sameLayers.Count; i++)
                {
                    BaseLayer layer = sameLayers[i];
                    Tuple<string, string, bool> mapping = sameMappings[i];

                    if (!String.Equals(layer.LayerIdentifier, mapping.Item2))
                    {
                        changedAtLeatOne = true;
                    }
                }

                if (changedAtLeatOne)
                {
                    changedLayerId = true;

                    // change mapping entries, usage usually comes from featurelayers, they require layerID change, and so we must do the same for not yet existing mapping
                    for (int i = 0; i < sameLayers.Count; i++)
                    {
                        BaseLayer layer = sameLayers[i];
                        Tuple<string, string, bool> mapping = sameMappings[i];

                        if (!String.Equals(layer.LayerIdentifier, mapping.Item2))
                        {
                            // Example of the two passes: layers now named B and A pair with
                            // mappings A and B, so the database first gets A→B_temp_fs_rename and
                            // B→A_temp_fs_rename, and only the next loop turns these into B and A.
                            RenameLayer(projectConfiguration?.XmlModel?.XMLDocument, mapping.Item1, layer.LayerIdentifier);

                            // we must change the layerId afterwards because of "must be unique" constraint
                            RenameLayerUmdb(userManagementService, projectConfiguration, projectServiceID, mapping.Item2, layer.LayerIdentifier + "_temp_fs_rename");
                        }
                    }

                    // rename all _temp_fs_rename layerids each to layerIdentifier
                    for (int i = 0; i < sameLayers.Count; i++)
                    {
                        BaseLayer layer = sameLayers[i];
                        Tuple<string, string, bool> mapping = sameMappings[i];

                        // Uses the same pair test as the first pass; a null layer identifier ends
                        // up as an empty name in the database.
                        if (!String.Equals(layer.LayerIdentifier, mapping.Item2))
                        {
                            // we must change the layerId afterwards because of "must be unique" constraint
                            RenameLayerUmdb(userManagementService, projectConfiguration, projectServiceID, layer.LayerIdentifier + "_temp_fs_rename", (layer.LayerIdentifier ?? ""));
                        }
                    }
                }
            }

            return changedLayerId;
        }

        private static void RenameLayer(IXmlDocument xmlDocument, string mappingId, string newName)
        {
            new BralemexSchemaGisServicesService().RenameNewXmlLayerMappingsByRefLayerId(xmlDocument, mappingId, newName);
        }

        /// <summary>
        /// Resolves the service list for projectServiceID from the project's schema and XML
        /// document, then renames the layer under the project's WOProjectID.
        /// </summary>
        private static void RenameLayerUmdb(UserManagementService userManagementService, IProjectConfiguration projectConfiguration, string projectServiceID, string oldName, string newName)
        {
            new Ixvetia.UmDb.ProjectAdapter.UserManagementProjectAdapter().RenameLayer(projectConfiguration.WOProjectID, userManagementService, new BralemexSchemaGisServicesService().GetXmlServicesListByServiceId(projectConfiguration.BralemexSchema, projectConfiguration.XmlModel.XMLDocument, projectServiceID), oldName, newName);
        }

        private bool CompareMappingWithLayers(Tuple<string, string, bool> mapping, string layerIdentifier)
        {
            // The mapping identifier and the group name get the same CutAfterStarts cut on
            // FeatureLayerPostFix and are then compared ordinally.
            string layerIdentifier_1 = mapping.Item2.CutAfterStarts(Ixvetia.Shared.Configuration.FeatureLayerPostFix);
            layerIdentifier = layerIdentifier.CutAfterStarts(Ixvetia.Shared.Configuration.FeatureLayerPostFix);
            return String.Equals(layerIdentifier_1, layerIdentifier);
        }
    }
}
