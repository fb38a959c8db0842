/*
 * Reports an error for each map service that is referenced by layer-id mappings flagged as
 * feature, but only when the project's XSD major version is at least 107. The mappings are found
 * by XPath over the whole document and filtered by layer identifier, table flag and
 * group/annotation flags. The remaining service references are de-duplicated, and for each one the
 * map service element with that id is looked up so its server attribute can fill the localised
 * messages. The notification service and configuration profile are not used.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.Version;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Globalisation.Helper;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.XmlModel.Validation.Validators
{
    /// <summary>
    ///     Validator that checks that gis services that are mapped have a service layer id set.
    /// </summary>
    public class MissingFeatureServiceServiceLayerIdsValidator : IBralemexXmlCustomValidator
    {
        /// <summary>
        ///     Get the custom validation issues.
        /// </summary>
        public IEnumerable<ValidationError> GetCustomErrorsAndWarnings(INotificationService notificationService,
            ConfigurationProfile config, IProjectConfiguration projectConfig)
        {
            // The notification service is dropped here, and the private overload works only from
            // the profile and project configuration.
            return GetCustomErrorsAndWarnings(config, projectConfig);
        }

        private IEnumerable<ValidationError> GetCustomErrorsAndWarnings(ConfigurationProfile config,
            IProjectConfiguration projectConfig)
        {
            var result = new List<ValidationError>();

            var version = VersionUtil.GetXsdVersionNumberMajor(projectConfig?.XsdVersionNumber);
            // Projects below major version 107 get an empty list. From here on projectConfig is
            // dereferenced without a null check.
            if (version < 107) return result;

            var layerMapping = projectConfig.XmlModel.XMLDocument
                .EvaluateXPath(
                    $"//{BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_MAPPING}[@{BralemexSchemaConstants.ATTRIBUTE_IS_FEATURE}='true' ]");

            // Keeps mappings whose layer identifier exists and does not contain the feature
            // postfix, since a null identifier gives null, which is not equal to false. It drops
            // tables and keeps non-groups plus annotation groups, then takes their map service
            // refs. Distinct means two qualifying mappings on the same service give one error.
            var layerMappingRefs = layerMapping?
                .Where(d => d.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER)
                    ?.Contains(Ixvetia.Shared.Configuration.FeatureLayerPostFix) == false).Where(d => d.GetBoolAttribute(false, BralemexSchemaConstants.ATTRIBUTE_IS_TABLE) != true)
                .Where(d => d.GetBoolAttribute(false, BralemexSchemaConstants.ATTRIBUTE_IS_GROUP) != true || d.GetBoolAttribute(false, BralemexSchemaConstants.ATTRIBUTE_IS_ANNOTATION))
                .Select(d => d.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE))
                .Distinct().ToList();

            foreach (var layerMappingRef in layerMappingRefs)
            {
                //get mapservice
                var mapService = projectConfig.XmlModel.XMLDocument.EvaluateXPathSingleElement(
                                     $"//*[@{BralemexSchemaConstants.ATTRIBUTE_ID_MAPSERVICE}='{layerMappingRef}']")?.
                                 GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER);

                // A hard error with no element or attribute, so it cannot be located on a specific
                // node.
                var error = new ValidationError()
                {
                    IsWarning = false,
                    Category = CategoryType.VALIDATION_ERROR_CATEGORY_GENERAL,
                    Message = string.Format(GlobalisationHelper.LocaliseString("layer_id_mapping_servicelayerid_missing"), mapService),
                    ElementAttributeMessage = string.Format(GlobalisationHelper.LocaliseString("layer_id_mapping_servicelayerid_missing_ref"), mapService),
                    Element = null,
                    AttributeName = null
                };
                result.Add(error);
            }

            return result;
        }
    }
}
