using System.Collections.Generic;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.XmlModel.Validation.Validators
{
  /// <summary>
  /// Class to check for and respond with empty resource errors.
  /// </summary>
  public class EmptyResourceErrorsCustomValidator : IBralemexXmlCustomValidator
  {
    /// <summary>
    /// Validate the xml model for empty resource errors and return a collection of Validation Errors.
    /// </summary>
    /// <param name="notificationService">Notification service to show the messages to.</param>
    /// <param name="config">Configuration detail from the .witconf file.</param>
    /// <param name="projectConfig">Configuration object of the currently open project.</param>
    /// <returns>A collection of warnings for empty resources.</returns>
    public IEnumerable<ValidationError> GetCustomErrorsAndWarnings(INotificationService notificationService, 
                                                            ConfigurationProfile config,
                                                            IProjectConfiguration projectConfig)
    {            
      // Default-language gaps are checked first with a null language.
      var results = this.GetDefaultLanguageResourceWarnings(config, projectConfig);

      // Only check other resource languages if there are no default language errors.
      if (results.Count() == 0)
      {
        return this.GetAllReleasedResourceWarnings(config, projectConfig);
      }
      return results;
    }

    private IEnumerable<ValidationError> GetDefaultLanguageResourceWarnings(ConfigurationProfile config, IProjectConfiguration projectConfig)
    {
      var errorResults = new List<ValidationError>();
      new BralemexSchemaResourceService().SearchEmptyRequiredResourceBundlesBottomUp(
       projectConfig.XmlModel,
       projectConfig.XmlModel.XMLDocument.DocumentElement, null, null).ForEach(d =>
       {
         errorResults.Add(new BralemexValidationErrorFactory(config, projectConfig).CreateResourceValidationWarning(projectConfig.XsdModel, d, config.Language));
       });
      return errorResults;
    }

    private IEnumerable<ValidationError> GetAllReleasedResourceWarnings(ConfigurationProfile config, IProjectConfiguration projectConfig)
    {
      // Cap on warnings shown per released language; the scan stops at the first language that
      // exceeds it.
      int cnt = 25;
      var result = new List<ValidationError>();
      foreach (var resourceLang in new BralemexSchemaResourceService().GetReleasedLanguages(projectConfig.XmlModel, projectConfig.ProjectconfigurationType))
      {
        var resourceIds = new BralemexSchemaResourceService().SearchEmptyRequiredResourceBundlesBottomUp(
         projectConfig.XmlModel,
         projectConfig.XmlModel.XMLDocument.DocumentElement, null, resourceLang);
        var totalCount = resourceIds.Count();
        //limit visible warnings, possible2.000+ warnings for a project
        if (totalCount > cnt)
        {
          // Only the first 25 entries get full errors, which keeps the expensive path generation
          // bounded.
          resourceIds = resourceIds.Take(cnt).ToList();
        }
        //create warnings
        resourceIds.ForEach(d =>
         {
           result.Add(new BralemexValidationErrorFactory(config, projectConfig).CreateResourceValidationWarning(projectConfig.XsdModel, d, resourceLang));
         });

        if (totalCount > cnt)
        {
          result.Add(new BralemexValidationErrorFactory(config, projectConfig).CreateMoreResourceValidationWarning(totalCount - cnt));
          // Returning here skips the remaining languages once one overflows, so the output stays
          // near the cap.
          return result;
        }
      }
      return result;
    }
  }
}
