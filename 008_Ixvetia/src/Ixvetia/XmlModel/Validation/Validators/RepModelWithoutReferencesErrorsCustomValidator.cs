/*
 * Reports a map-view error for every rep-model model element that has no child element naming a
 * rep model id. This check runs only for Bralemex project configurations. Each error points at the
 * offending node and carries a backslash-separated path of localised node names from the root to
 * that node.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.XmlModel.Validation.Validators
{
    /// <summary>
    ///     Validator that checks that repmodels do not have any models anymore and show a error
    /// </summary>
    public class RepModelWithoutReferencesErrorsCustomValidator : IBralemexXmlCustomValidator
    {
        /// <summary>
        ///     Get the custom validation issues.
        /// </summary>
        public IEnumerable<ValidationError> GetCustomErrorsAndWarnings(INotificationService notificationService,
            ConfigurationProfile config, IProjectConfiguration projectConfig)
        {
            return GetCustomErrorsAndWarnings(config, projectConfig);
        }

        private IEnumerable<ValidationError> GetCustomErrorsAndWarnings(ConfigurationProfile config,
            IProjectConfiguration projectConfig)
        {
            var result = new List<ValidationError>();
            // Only Bralemex project configurations are checked; any other configuration yields no
            // issues.
            if (!projectConfig.IsBralemexProjectConfiguration) return result;

            // The XPath starts with //, so it searches the entire document even though it is
            // evaluated from the document element.
            var repModelElements = projectConfig.XmlModel.XMLDocument.DocumentElement.EvaluateXPath(
                $"//{BralemexSchemaConstants.ELEMENT_SEARCH_REPMODELSMODEL}");

            foreach (var repModelNode in repModelElements)
            {
                // This is a substring match on the child's name, so any child whose name contains
                // the rep model id element name counts as a reference.
                var subEl = repModelNode.Children.Where(d => d.Name.Contains(BralemexSchemaConstants.ELEMENT_REP_MODEL_ID));

                if (subEl.Count() == 0)
                {
                    // The node names are generated in both the UI language and the project
                    // language. The breadcrumb is built from ElementsRootToThis, for example
                    // Root\Maps\RepModel.
                    var error = new ValidationError()
                    {
                        Category = CategoryType.VALIDATION_ERROR_CATEGORY_MAPVIEW,
                        ElementAttributeMessage = string.Join("\\",
                            repModelNode.ElementsRootToThis.Select(d => projectConfig.BralemexSchema.GenerateNodeName(projectConfig,d,GlobalisationSettings.Instance.Language,config.ProjectLanguage))),
                        Message = string.Format(GlobalisationHelper.LocaliseString("repmodel_has_no_references"),
                            projectConfig.BralemexSchema.GenerateNodeName(projectConfig,repModelNode,GlobalisationSettings.Instance.Language,config.ProjectLanguage)),
                        Element = repModelNode
                    };

                    result.Add(error);
                }
            }

            return result;
        }
    }
}
