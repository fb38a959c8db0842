using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.XmlModel.Validation.Validators;

namespace Ixvetia.XmlModel.Validation
{
  /// <summary>
  /// Implements methods to perform different kind of checks and respond an error list.
  /// </summary>
  public class BralemexXmlCustomValidator : IBralemexXmlCustomValidator
  {
    /// <summary>
    /// Validator list that will be utilized at runtime.
    /// </summary>
    private readonly List<IBralemexXmlCustomValidator> validators = new List<IBralemexXmlCustomValidator>()
    {
      new EmptyResourceErrorsCustomValidator(),
      new WrongMappedLayerReferencesCustomValidator(),
      new RepModelWithoutReferencesErrorsCustomValidator(),
      new MissingFeatureServiceServiceLayerIdsValidator(),
      new WrongMappedLayerTypeReferencesCustomValidator(),
    };

    /// <summary>
    /// Validator list getter.
    /// </summary>
    public List<IBralemexXmlCustomValidator> Validators { get { return this.validators; } }

    /// <summary>
    /// Get a list of errors and warnings from each custom validator.
    /// </summary>
    /// <param name="notificationService">Notification service to show the messages to.</param>
    /// <param name="config">Configuration detail from the .witconf file.</param>
    /// <param name="projectConfig">Configuration object of the currently open project.</param>
    /// <returns>A collection of errors and warnings.</returns>
    public IEnumerable<ValidationError> GetCustomErrorsAndWarnings(INotificationService notificationService, 
                                                                   ConfigurationProfile config,
                                                                   IProjectConfiguration projectConfig)
    {
      // The results are materialised, so every validator runs once per call and a throwing
      // validator stops the whole list.
      return this.Validators?.SelectMany(a => a.GetCustomErrorsAndWarnings(notificationService, config, projectConfig)).ToList();
    }
  }
}
