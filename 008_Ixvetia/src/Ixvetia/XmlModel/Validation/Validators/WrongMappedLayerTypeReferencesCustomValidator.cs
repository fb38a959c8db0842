/*
 * Checks that layer-id mapping references from schema attributes marked with a listbox annotation
 * point to the kind of layer the annotation demands. All mappings are resolved once. The code
 * walks the schema elements carrying that annotation, finds each element's reference attribute and
 * reads its annotation values. For every XML instance, the referenced mapping is looked up and
 * group-layer checks chosen by the annotation values are applied. Every failure becomes an
 * unresolved-reference error on the reference attribute, and references that cannot be resolved
 * are skipped without error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.XmlModel.Validation.Validators
{
    /// <summary>
    ///     Validator that checks that the service layers of mapping objects are correct.<br />
    ///     We need this custom validator because xsd validation only allows referencing elements with an exact identical
    ///     type, and not subtypes.
    /// </summary>
    public class WrongMappedLayerTypeReferencesCustomValidator : IBralemexXmlCustomValidator
    {
        /// <summary>
        ///     Get the custom validation issues.
        /// </summary>
        public IEnumerable<ValidationError> GetCustomErrorsAndWarnings(INotificationService notificationService,
            ConfigurationProfile config, IProjectConfiguration projectConfig)
        {
            // Forwards to the private method. The notification service is passed along but not
            // used there.
            return GetValidationIssues(notificationService, config, projectConfig);
        }

        private IEnumerable<ValidationError> GetValidationIssues(INotificationService notificationService,
            ConfigurationProfile config, IProjectConfiguration projectConfig)
        {
            var layerService = new BralemexSchemaGisServicesService();

            // Yields id/element pairs, where Item1 is the mapping id and Item2 the mapping
            // element.
            var layerMappingsResolved =
                layerService.GetAllLayerIdMappingIds(projectConfig.XmlModel.XMLDocument, null, null);

            // These are XSD schema elements, not XML instances; instances are fetched per element
            // below.
            var listboxes = projectConfig.XsdModel.FindSchemaElementsByAttributeWithAnnotation(
                BralemexSchemaConstants.ANNOTATION_SOURCE_LISTBOX);

            var result = new List<ValidationError>();

            foreach (var schemaElement in listboxes)
            {
                // The attribute name is matched case-insensitively under the current culture, so
                // the reference attribute is found even with different casing.
                var listAttr = schemaElement.Attributes.FirstOrDefault(d =>
                    string.Equals(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, d.GetName(),
                        StringComparison.CurrentCultureIgnoreCase));
                if (listAttr == null) continue;

                var anno = listAttr.GetAnnotationsBySource(BralemexSchemaConstants.ANNOTATION_SOURCE_LISTBOX);

                // Attributes annotated as self-referencing are exempt from every check below.
                if (anno.Contains(BralemexSchemaConstants.ANNOTATION_VALUE_LISTBOX_ATTR_SELF)) continue;

                var xmlEls = projectConfig.XmlModel.GetElementsFromSchemaElement(schemaElement);

                if (xmlEls == null) continue;

                foreach (var xmlEl in xmlEls)
                {
                    var layerIdMappingElIdentifier = xmlEl.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING);
                    if (layerIdMappingElIdentifier == null) continue;

                    // Only the first mapping with a matching id is considered. When none matches,
                    // the instance is skipped, so a dangling reference raises no error here.
                    var layerMappingEl =
                        layerMappingsResolved
                            .FirstOrDefault(d => string.Equals(d.Item1, layerIdMappingElIdentifier))?.Item2;

                    if (layerMappingEl == null) continue;

                    // Group-layers annotation: a false result from GetIsGroupLayerFromMapping with
                    // true as its second argument is an error. The continue then skips the
                    // table/layer checks for this instance.
                    if (anno.Contains(BralemexSchemaConstants.ANNOTATION_VALUE_LISTBOX_ATTR_GROUP_LAYERS))
                    {
                        var isGroup =
                            BralemexSchemaGisServicesService.GetIsGroupLayerFromMapping(layerMappingEl, true);

                        if (isGroup == false)
                        {
                            // The second format argument is the literal key text, inserted
                            // unlocalised into the localised message.
                            result.Add(new ValidationError
                            {
                                Element = xmlEl,
                                AttributeName = BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING,
                                Category = CategoryType.VALIDATION_ERROR_CATEGORY_UNRESOLVED_REFERENCE,
                                IsWarning = false,
                                Message = string.Format(GlobalisationHelper.LocaliseString("xsd_validation_failed"),
                                    "xsd_validation_generic_wrong_layer_type_id_mapping"),
                                ElementAttributeMessage =
                                    ValidationError.GenerateElementAttributeMessage(projectConfig, xmlEl,
                                        BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, config.ProjectLanguage)
                            });

                            continue;
                        }
                    }

                    // shouldn't be 'true' because then it means that it was a group layer
                    if (anno.Contains(BralemexSchemaConstants.ANNOTATION_VALUE_LISTBOX_ATTR_TABLE) &&
                        IsUnresolvedNaturalGroupMapping(layerMappingEl))
                    {
                        // Table annotation: an error when the helper reports true with groups
                        // accepted. The table, layer and layer-without-annotations checks form an
                        // else-if chain, so only the first matching annotation value is tested.
                        result.Add(new ValidationError
                        {
                            Element = xmlEl,
                            AttributeName = BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING,
                            Category = CategoryType.VALIDATION_ERROR_CATEGORY_UNRESOLVED_REFERENCE,
                            IsWarning = false,
                            Message = string.Format(GlobalisationHelper.LocaliseString("xsd_validation_failed"),
                                "xsd_validation_generic_wrong_layer_type_id_mapping"),
                            ElementAttributeMessage =
                                ValidationError.GenerateElementAttributeMessage(projectConfig, xmlEl,
                                    BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, config.ProjectLanguage)
                        });
                    }
                    // shouldn't be 'true' because then it means that it was a group layer
                    else if (anno.Contains(BralemexSchemaConstants.ANNOTATION_VALUE_LISTBOX_ATTR_LAYER) &&
                             IsUnresolvedNaturalGroupMapping(layerMappingEl))
                    {
                        // Layer annotation: same test and message as the table case, reached only
                        // when the table value is absent.
                        result.Add(new ValidationError
                        {
                            Element = xmlEl,
                            AttributeName = BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING,
                            Category = CategoryType.VALIDATION_ERROR_CATEGORY_UNRESOLVED_REFERENCE,
                            IsWarning = false,
                            Message = string.Format(GlobalisationHelper.LocaliseString("xsd_validation_failed"),
                                "xsd_validation_generic_wrong_layer_type_id_mapping"),
                            ElementAttributeMessage =
                                ValidationError.GenerateElementAttributeMessage(projectConfig, xmlEl,
                                    BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, config.ProjectLanguage)
                        });
                    }
                    // should be a group layer or annotation layer, a natural group is also not allowed
                    else if (anno.Contains(BralemexSchemaConstants.ANNOTATION_VALUE_LISTBOX_ATTR_LAYER_WITHOUT_ANNOTATION_LAYERS) &&
                             IsUnresolvedNaturalGroupMapping(layerMappingEl, false))
                    {
                        // Layer-without-annotations annotation: the helper is called with
                        // acceptGroups false, which flips the second argument it passes to true. A
                        // different message key is inserted.
                        result.Add(new ValidationError
                        {
                            Element = xmlEl,
                            AttributeName = BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING,
                            Category = CategoryType.VALIDATION_ERROR_CATEGORY_UNRESOLVED_REFERENCE,
                            IsWarning = false,
                            Message = string.Format(GlobalisationHelper.LocaliseString("xsd_validation_failed"),
                                "xsd_validation_generic_wrong_layer_type_id_mapping_without_annotations"),
                            ElementAttributeMessage =
                                ValidationError.GenerateElementAttributeMessage(projectConfig, xmlEl,
                                    BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING, config.ProjectLanguage)
                        });
                    }
                }
            }

            return result;
        }

        /// <summary>
        ///     tests if the layer mapping element is a natural group.
        /// </summary>
        /// <param name="layerMappingEl">layer mapping id element</param>
        /// <param name="acceptGroups">is allowed group layer, otherwise changed the result to inverted</param>
        /// <returns>true if natural group layer, otherwise false</returns>
        private bool IsUnresolvedNaturalGroupMapping(IXmlElement layerMappingEl, bool acceptGroups = true)
        {
            // The second argument is the inverse of acceptGroups, so the default call passes
            // false. Comparing with true collapses the result to a plain bool, with anything other
            // than true giving false.
            var result = BralemexSchemaGisServicesService.GetIsGroupLayerFromMapping(layerMappingEl, !acceptGroups);
            return result == true;
        }
    }
}
