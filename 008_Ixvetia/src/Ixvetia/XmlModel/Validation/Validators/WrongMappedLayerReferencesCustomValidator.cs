/*
 * Checks grouped layers nested inside layer groups whose layer-id mapping reference does not
 * resolve to a mapping on the same parent map service, and repairs them in place where it can. All
 * mapping ids are collected once as pairs of id and mapping element. For each grouped layer
 * pointing at a mapping on another service, the code searches for a mapping with the same layer
 * identifier and table flag on the parent service, then rewrites the reference attribute to that
 * mapping's id. References that cannot be repaired produce unresolved-reference errors. When
 * anything was rewritten, a debug notification is sent on a background task and one extra general
 * error is appended, so validation mutates the XML document as a side effect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.XmlModel.Validation.Validators
{
    /// <summary>
    ///     Validator that checks that the service layers of mapping objects are correct.<br />
    ///     Some projects support the service name + service layer name in one mapping, only one resulting mapping has to be
    ///     there.
    ///     But this alone doesn't always work, because the service layer mapping needs to have the same parent. (see #20844)<br />
    ///     <br />
    ///     BTW2: we also need this custom validator because xsd validation only allows referencing elements with an exact
    ///     identical type, and not subtypes.
    /// </summary>
    public class WrongMappedLayerReferencesCustomValidator : IBralemexXmlCustomValidator
    {
        /// <summary>
        ///     Get the custom validation issues.
        /// </summary>
        public IEnumerable<ValidationError> GetCustomErrorsAndWarnings(INotificationService notificationService,
            ConfigurationProfile config, IProjectConfiguration projectConfig)
        {
            // Unlike the sibling validators, this one uses the notification service, to report
            // repaired references.
            return GetValidationIssues(notificationService, config, projectConfig);
        }

        private IEnumerable<ValidationError> GetValidationIssues(INotificationService notificationService,
            ConfigurationProfile config,
            IProjectConfiguration projectConfig)
        {
            var service = new BralemexSchemaGisServicesService();

            // Each entry is a pair: Item1 is the mapping id string and Item2 is the mapping
            // element. Every lookup below searches this list.
            var layerMappingIds =
                service.GetAllLayerIdMappingIds(projectConfig.XmlModel.XMLDocument);

            var result = new List<ValidationError>();

            // Collects the layer identifiers of rewritten references, which are later joined into
            // the notification text.
            var changesMade = new List<string>();
            // Selects grouped layers at any depth under a layer group that carry a layer-id
            // mapping reference attribute.
            var wrongLayerMappings = projectConfig.XmlModel.XMLDocument.EvaluateXPath(
                $"//{BralemexSchemaConstants.ELEMENT_SEARCH_LAYERGROUP}//{BralemexSchemaConstants.ELEMENT_SEARCH_GROUPEDLAYER}[@{BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING}]");
            if (wrongLayerMappings.Count > 0)
            {
                foreach (var wrongLayerMapping in wrongLayerMappings)
                {
                    var mappingId = wrongLayerMapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING);
                    var mapService =
                        projectConfig.BralemexSchema.GetParentMapServiceId(wrongLayerMapping);

                    // A grouped layer with no resolvable parent map service or no reference is
                    // skipped silently, and no error is raised for it.
                    if (mapService == null || mappingId == null) continue;

                    // The reference is correct when some mapping has that id and its map service
                    // ref equals the parent service. For example, a reference A whose mapping sits
                    // on S1, under a parent on S2, fails this test.
                    var hasAnyLayerMapping = layerMappingIds.Any(d =>
                        string.Equals(d.Item1, mappingId) &&
                        string.Equals(d.Item2?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE), mapService));

                    if (!hasAnyLayerMapping)
                    { 
                        // Takes the first mapping with the referenced id, whatever its service.
                        // Its layer identifier and table flag serve as the template for finding
                        // the replacement.
                        var layerMapping =
                            layerMappingIds
                                .Where(d => string.Equals(d.Item1, mappingId))
                                .Select(d => d.Item2).FirstOrDefault();

                        IXmlElement serviceLayerMapping = null;
                        if (layerMapping != null)
                        {
                            // A candidate must be a layer id mapping element with the same layer
                            // identifier, belong to the parent service and have the same table
                            // flag. The first such candidate wins.
                            serviceLayerMapping = layerMappingIds
                                .Select(d => d.Item2)
                                .Where(d => string.Equals(d.Name, BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_MAPPING))
                                .Where(d =>
                                    string.Equals(d.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER),
                                        layerMapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER)))
                                .Where(d => d.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE) == mapService)
                                .Where(d => layerMapping.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_TABLE) == d.GetBoolAttribute(BralemexSchemaConstants.ATTRIBUTE_IS_TABLE))
                                .FirstOrDefault();
                        }

                        if (serviceLayerMapping != null)
                        {
                            // The identifier is recorded before the attribute is overwritten.
                            // layerMapping is non-null here because serviceLayerMapping can only
                            // be set when it is.
                            changesMade.Add(layerMapping.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER)); 
                            // Rewrites the reference in the live document, so the repair persists
                            // beyond this validation pass.
                            wrongLayerMapping.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING,
                                service.GetLayerIdFromLayerMapping(serviceLayerMapping));
                        }

                        // No repair was possible, so the error is attached to the reference
                        // attribute of this grouped layer.
                        if (serviceLayerMapping == null)
                        {
                            var error = new ValidationError()
                            {
                                Element = wrongLayerMapping,
                                AttributeName = BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING,
                                Category = CategoryType.VALIDATION_ERROR_CATEGORY_UNRESOLVED_REFERENCE,
                                IsWarning = false,
                                Message = GlobalisationHelper.LocaliseString("xsd_validation_cannot_resolve_id_mapping"),
                                ElementAttributeMessage =
                                    ValidationError.GenerateElementAttributeMessage(projectConfig, wrongLayerMapping,
                                        BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, config.ProjectLanguage)
                            };
                            result.Add(error);
                        }
                    }
                }
            }

            if (changesMade.Count > 0)
            {
                // The notification runs fire-and-forget and is not awaited, so it may appear after
                // this method has returned. The captured list is not modified after this point.
                Task.Run(() =>
                {
                    notificationService.ShowNotificationByMessage(NotificationType.Debug,
                        string.Format(
                            GlobalisationHelper.LocaliseString(@"message_corrected_id_mapping_to_feature"),
                            string.Join(", ", changesMade)));
                });

                // Only one general error is added per run, however many references were rewritten.
                // It has no element and is flagged not to raise a notification itself.
                result.Add(
                    new ValidationError()
                    {
                        Category = CategoryType.VALIDATION_ERROR_CATEGORY_GENERAL,
                        IsWarning = false,
                        IsDoNotShowNotification = true,
                        Message = GlobalisationHelper.LocaliseString(@"xsd_validation_cannot_resolve_id_mapping")
                    });

            }

            return result;
        }
    }
}
