/*
 * Builds validation warnings for a project configuration by comparing layer and field references
 * in its XML with what the connected map services report. BralemexProjectCustomValidator runs the
 * other three validators and concatenates their results: missing layers, feature layers without an
 * enabled shape field, and search or result fields that are missing or have no index. Each check
 * warns only about services or layers that ConnectorNamesDecorator reports as connected, so
 * unconnected ones produce no warnings. Every result has IsWarning set to true.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Validation;
using BralemexSchemaConstants = Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants;

namespace Ixvetia.Standalone.Validator
{
    public class MissingLayerCustomValidator : IBralemexXmlCustomValidator
    {
        public IEnumerable<ValidationError> GetCustomErrorsAndWarnings(INotificationService notificationService, ConfigurationProfile config, IProjectConfiguration projectConfig)
        {
            return GetMissingLayers(config, projectConfig);
        }

        /// <summary>
        /// For each layer-id mapping in the project XML, adds a warning when its service is
        /// connected but the layer or table is not.
        /// </summary>
        private IEnumerable<ValidationError> GetMissingLayers(ConfigurationProfile config, IProjectConfiguration projectConfig)
        {
            var warnings = new List<ValidationError>();
            var synStructure = new BralemexSchemaGisServicesService();
            var mappingElements = synStructure.GetAllLayerIdMappings(projectConfig.XmlModel.XMLDocument);
            foreach (var ele in mappingElements)
            {
                var layerId = new BralemexSchemaGisServicesService().GetLayerIdFromLayerMapping(ele);
                // The table flag chooses which schema element name the connectivity lookup
                // receives.
                var isTable = new BralemexSchemaGisServicesService().IsTableMapping(ele);
                var serviceId = new BralemexSchemaGisServicesService().GetRefServiceIdFromXmlElement(ele);
                var layerName = new BralemexSchemaGisServicesService().GetLayerIdentifierFromXmlElement(ele);

                // With no decorator, ?? false makes the mapping count as unconnected, so it is
                // skipped.
                if (projectConfig.ConnectorNamesDecorator?.IsMapServiceConnected(serviceId, out _) ?? false)
                {
                    // Comparing with true turns the nullable result into a plain bool for the
                    // negation.
                    if (!(projectConfig?.ConnectorNamesDecorator?.IsLayerConnected(isTable ? BralemexSchemaConstants.ELEMENT_SEARCH_TABLE : BralemexSchemaConstants.ELEMENT_SEARCH_LAYER, layerId, null, out _) == true))
                    {
                        // Service name and REST URL are looked up only to fill the warning text.
                        var serviceName = new BralemexSchemaGisServicesService().GetServiceNameByServiceId(config, projectConfig, serviceId, true);
                        var serviceUrl = new BralemexSchemaGisServicesService().GetServiceUrlRestByServiceId(config, projectConfig, serviceId, true);
                        warnings.Add(new ValidationError
                        {
                            IsWarning = true,
                            Category = CategoryType.VALIDATION_WARNING_CATEGORY_MISSING_LAYER,
                            Message = string.Format(GlobalisationHelper.LocaliseString("VALIDATION_LAYER_MISSING"), layerName),
                            ElementAttributeMessage = string.Format(GlobalisationHelper.LocaliseString("VALIDATION_LAYER_MISSING_LAYER_MAPPING"), layerName, serviceName, serviceUrl),
                            Element = null,
                            AttributeName = null
                        });
                    }
                }
            }
            // Empty when there are no mappings or every mapped layer is connected.
            return warnings;
        }
    }


    public class MissingShapeFieldCustomValidator : IBralemexXmlCustomValidator
    {
        public IEnumerable<ValidationError> GetCustomErrorsAndWarnings(INotificationService notificationService, ConfigurationProfile config, IProjectConfiguration projectConfig)
        {
            return GetMissingShapeField(config, projectConfig);
        }

        /// <summary>
        /// Returns one warning per distinct message for mapped feature layers that have no enabled
        /// shape field.
        /// </summary>
        private IEnumerable<ValidationError> GetMissingShapeField(ConfigurationProfile config, IProjectConfiguration projectConfig)
        {
            // Without a project or a decorator there is nothing to compare against, so the result
            // is empty.
            if (projectConfig == null || projectConfig.ConnectorNamesDecorator == null) return new List<ValidationError>();

            // A layer passes when it is a field layer and a FeatureLayer, its service is not an
            // HTTP feature service, it is a REST map or lists at least one shape field, and none
            // of its shape fields is enabled. For example, a non-REST layer listing no shape field
            // is skipped, while a REST layer whose only shape field is disabled is reported.
            return projectConfig.ConnectorNamesDecorator.GetAllMappedLayers()
                                .Where(l => l.Item1 is IFieldLayer)
                                .Where(l => l.Item1 is FeatureLayer)
                                .Where(l => !l.Item2.HttpIsFeatureService)
                                .Where(l => l.Item2.MapType == Ixvetia.Shared.Enums.MapType.ArcGisRestMap || (l.Item1 as IFieldLayer).Fields.Any(f => f.IsShapeField))
                                .Where(l => !(l.Item1 as IFieldLayer).Fields.Any(f => f.IsShapeField && f.IsEnabled))
                                .Select(l =>
                                {
                                    // Only REST maps get their URI in parentheses, so the same
                                    // layer path on different REST services gives different
                                    // messages.
                                    var mapUrl = l.Item2.MapType == Ixvetia.Shared.Enums.MapType.ArcGisRestMap ? " (" + l.Item2.Uri + ")" : "";
                                    return new ValidationError()
                                    {
                                        IsWarning = true,
                                        Category = CategoryType.VALIDATION_WARNING_CATEGORY_MISSING_FIELD_SHAPE,
                                        Message = string.Format(GlobalisationHelper.LocaliseString("VALIDATION_SHAPE_FIELDS_MISSING"), string.Join("/", l.Item1?.TotalPath), l.Item2.Name + mapUrl)
                                    };
                                })
                                .DistinctBy(w => w.Message);
        }
    }

    public class BralemexProjectCustomValidator : IBralemexXmlCustomValidator
    {
        public IEnumerable<ValidationError> GetCustomErrorsAndWarnings(INotificationService notificationService, ConfigurationProfile config, IProjectConfiguration projectConfig)
        {
            // Runs the validators in a fixed order; ToList evaluates them all now, including the
            // lazy shape-field query, so the returned list does not change if the project changes
            // later.
            return new List<IBralemexXmlCustomValidator>()
            {
                new MissingLayerCustomValidator(),
                new MissingShapeFieldCustomValidator(),
                new MissingFieldsAndIndicesCustomValidator()
            }.SelectMany(v => v.GetCustomErrorsAndWarnings(notificationService, config, projectConfig))
             .ToList(); //return all suggestions after calling the validation methods
        }
    }

    public class MissingFieldsAndIndicesCustomValidator : IBralemexXmlCustomValidator
    {
        public IEnumerable<ValidationError> GetCustomErrorsAndWarnings(INotificationService notificationService, ConfigurationProfile config, IProjectConfiguration projectConfig)
        {
            return GetMissingFieldsAndIndices(config, projectConfig);
        }

        /// <summary>
        /// For each search and result field with a connected parent layer, warns when the layer
        /// lacks the field, and otherwise, for search fields only, when the field has no index;
        /// each field gets at most one warning.
        /// </summary>
        private IEnumerable<ValidationError> GetMissingFieldsAndIndices(ConfigurationProfile config, IProjectConfiguration projectConfig)
        {
            var warnings = new List<ValidationError>();
            var xmlFields = new BralemexSchemaGisServicesService().GetSearchFields(projectConfig.XmlModel.XMLDocument);
            var xmlResultFields = new BralemexSchemaGisServicesService().GetResultField(projectConfig.XmlModel.XMLDocument);
            foreach (IXmlElement xmlField in xmlFields.Concat(xmlResultFields))
            {
                // Fields whose parent lookup returns null, or a null first item, are skipped.
                var parentLayer = new BralemexSchemaGisServicesService().GetParentLayerOrArcGisOrJdbcTableOrId(xmlField);
                if (parentLayer != null && parentLayer.Item1 != null)
                {
                    var fieldName = xmlField.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SELFIELD);
                    // The table flag only chooses between the table and layer message texts.
                    var isTable = projectConfig.BralemexSchema.IsParentTable(projectConfig.BralemexSchema.GetParentLayerId(xmlField)?.Item2?.Name);
                    // With no decorator, ?? false skips the field.
                    if (projectConfig.ConnectorNamesDecorator?.IsLayerConnected(projectConfig.BralemexSchema.GetParentLayerId(xmlField)?.Item2?.Name, parentLayer.Item1, parentLayer.Item2, out _) ?? false)
                    {
                        // The field name must match exactly and case-sensitively, so "Name"
                        // against a service field "name" is reported as missing.
                        if (!(projectConfig?.ConnectorNamesDecorator.GetFields(projectConfig.BralemexSchema.GetParentLayerId(xmlField)?.Item2?.Name, parentLayer.Item1, parentLayer.Item2, new BralemexSchemaGisServicesService().IsSearchResultField(xmlField))).Any(f => string.Equals(f, fieldName)))
                        {
                            warnings.Add(new ValidationError()
                            {
                                IsWarning = true,
                                Category = CategoryType.VALIDATION_WARNING_CATEGORY_MISSING_FIELD,
                                ElementAttributeMessage = string.Join("/", xmlField.ElementsRootToThis.Select(e =>
                                    projectConfig.BralemexSchema.GenerateNodeName(projectConfig, e, Globalisation.Settings.GlobalisationSettings.Instance.Language, config.ProjectLanguage))),
                                Message = string.Format(isTable ? GlobalisationHelper.LocaliseString("VALIDATION_FIELDS_MISSING_TABLE") : GlobalisationHelper.LocaliseString("VALIDATION_FIELDS_MISSING_LAYER"), fieldName),
                                Element = xmlField,
                                AttributeName = BralemexSchemaConstants.ATTRIBUTE_SELFIELD
                            });
                        }
                        else if (new BralemexSchemaGisServicesService().IsSearchField(xmlField) && projectConfig?.ConnectorNamesDecorator?.HasFieldIndex(projectConfig.BralemexSchema.GetParentLayerId(xmlField)?.Item2?.Name, parentLayer.Item1, parentLayer.Item2, fieldName) == false)
                        {
                            warnings.Add(new ValidationError()
                            {
                                IsWarning = true,
                                Category = CategoryType.VALIDATION_WARNING_CATEGORY_MISSING_INDEX,
                                ElementAttributeMessage = string.Join("/", xmlField.ElementsRootToThis.Select(e =>
                                    projectConfig.BralemexSchema.GenerateNodeName(projectConfig, e, Globalisation.Settings.GlobalisationSettings.Instance.Language, config.ProjectLanguage))),
                                Message = string.Format(GlobalisationHelper.LocaliseString("VALIDATION_FIELDS_NO_INDEX"), fieldName),
                                Element = xmlField,
                                AttributeName = BralemexSchemaConstants.ATTRIBUTE_SELFIELD
                            });
                        }
                    }
                }
            }
            // Empty when no connected field is missing or unindexed.
            return warnings;
        }
    }
}
