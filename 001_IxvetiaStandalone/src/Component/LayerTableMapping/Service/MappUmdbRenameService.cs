/*
 * Renames layers in the user management database when a layer's identifier differs between an old
 * and a new set of mapping XML elements. Both sets are reduced to (layer id, layer identifier, map
 * service id) triples. An old triple whose layer id reappears in the new set under the same map
 * service but with another identifier becomes a rename pair, grouped by map service id. Every pair
 * is renamed in two passes, first to a temporary name and then to the final one, so no rename hits
 * a name another layer still holds.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.UmDb;
using Ixvetia.UmDb.ProjectAdapter;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.LayerTableMapping.Service
{
    public class MappUmdbRenameService
    {
        /// <summary>
        /// Set only in the constructor; ConfigurationProfile feeds the service name lookup, and
        /// UserManagementService is passed to every rename.
        /// </summary>
        public IEventAggregator EventAggregator { get; private set; }
        public ConfigurationProfile ConfigurationProfile { get; private set; }

        public UserManagementService UserManagementService { get; private set; }

        public MappUmdbRenameService(ConfigurationProfile configurationProfile, IEventAggregator eventAggregator, UserManagementService userManagementService)
        {
            this.EventAggregator = eventAggregator;
            this.ConfigurationProfile = configurationProfile;
            this.UserManagementService = userManagementService;
        }

        /// <summary>
        /// Doppelter Rename von betroffenen Layern wegen unique constraint in umdb
        /// 1. Rename zu Tmp Layer
        /// 2. Rename Tmp Layer zu finalem Layer
        /// </summary>
        /// <param name="projectConfiguration"></param>
        /// <param name="oldMappingElements"></param>
        /// <param name="newMappingslayerMappings"></param>
        public void RenameUmdb(IProjectConfiguration projectConfiguration, List<IXmlElement> oldMappingElements, List<IXmlElement> newMappingslayerMappings)
        {
            List<Tuple<string, string, string>> oldMappings = this.GetMappingsModelForComparingOldWithNew(oldMappingElements);
            List<Tuple<string, string, string>> mappingslayerMappings = this.GetMappingsModelForComparingOldWithNew(newMappingslayerMappings);

            // Keyed by map service id; each value holds (old identifier, new identifier) pairs.
            Dictionary<string, List<Tuple<string, string>>> mapItemsByMapServiceId = new Dictionary<string, List<Tuple<string, string>>>();
            foreach (Tuple<string, string, string> oldMapping in oldMappings)
            {
                // Only the first new mapping with the same layer id counts; old mappings whose id
                // is absent from the new set yield no rename.
                Tuple<string, string, string> newMappingMatch = mappingslayerMappings.FirstOrDefault(i => string.Equals(i.Item1, oldMapping.Item1));

                // A pair is made only when the identifier changed and the map service did not, so
                // a layer moved to another service is not renamed here.
                if (newMappingMatch != null && !string.Equals(newMappingMatch.Item2, oldMapping.Item2) && string.Equals(newMappingMatch.Item3, oldMapping.Item3))
                {
                    if (!mapItemsByMapServiceId.ContainsKey(oldMapping.Item3)) { mapItemsByMapServiceId[oldMapping.Item3] = new List<Tuple<string, string>>(); }
                    mapItemsByMapServiceId[oldMapping.Item3].Add(new Tuple<string, string>(oldMapping.Item2, newMappingMatch.Item2));
                }
            }

            // 1. Rename zu Tmp Layer
            foreach (KeyValuePair<string, List<Tuple<string, string>>> mapService in mapItemsByMapServiceId)
            {
                // The REST service name is resolved per map service in each pass and selects the
                // XML service list the rename applies to.
                string serviceNameRestArcgis = new BralemexSchemaGisServicesService().GetServiceNameRestByServiceId(this.ConfigurationProfile, projectConfiguration, mapService.Key, true);

                foreach (Tuple<string, string> mapItem in mapService.Value)
                {
                    // Example: swapping A and B gives pairs (A, B) and (B, A); this pass renames A
                    // to B_tmp_to_rename and B to A_tmp_to_rename, so neither collides with a name
                    // still in use under the unique constraint.
                    new UserManagementProjectAdapter().RenameLayer(
                        projectConfiguration.WOProjectID, UserManagementService, 
                        new BralemexSchemaGisServicesService().GetXmlServicesListByServiceName(projectConfiguration.BralemexSchema, projectConfiguration.XmlModel.XMLDocument, serviceNameRestArcgis),
                        mapItem.Item1, mapItem.Item2 + "_tmp_to_rename"
                        );
                }
            }

            // 2. Rename Tmp Layer zu finalem Layer
            foreach (KeyValuePair<string, List<Tuple<string, string>>> mapService in mapItemsByMapServiceId)
            {
                string serviceNameRestArcgis = new BralemexSchemaGisServicesService().GetServiceNameRestByServiceId(this.ConfigurationProfile, projectConfiguration, mapService.Key, true);

                foreach (Tuple<string, string> mapItem in mapService.Value)
                {
                    // Turns each temporary name into the new identifier, e.g. B_tmp_to_rename to
                    // B; this relies on the first pass having finished for every pair of every
                    // service.
                    new UserManagementProjectAdapter().RenameLayer(
                        projectConfiguration.WOProjectID, UserManagementService,
                        new BralemexSchemaGisServicesService().GetXmlServicesListByServiceName(projectConfiguration.BralemexSchema, projectConfiguration.XmlModel.XMLDocument, serviceNameRestArcgis),
                        mapItem.Item2 + "_tmp_to_rename", mapItem.Item2 ?? ""
                        );

                }
            }
        }

        private List<Tuple<string, string, string>> GetMappingsModelForComparingOldWithNew(List<IXmlElement> oldMappings)
        {
            // The layer id comes from the layer id attribute, or from the feature layer id
            // attribute when the first is absent. Triples with any empty part are dropped, and
            // repeats of all three values are removed.
            return oldMappings.Select(m => new Tuple<string, string, string>(m.HasAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING) ? m.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING, false) : m.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_FEATURE_LAYERID_MAPPING, false), m.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, false), m.GetAttribute(Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, false)))
             .Where(m => !string.IsNullOrEmpty(m.Item1) && !string.IsNullOrEmpty(m.Item2) && !string.IsNullOrEmpty(m.Item3)).DistinctBy(m => m.Item1 + "x" + m.Item2 + "x" + m.Item3).ToList();
        }
    }
}
