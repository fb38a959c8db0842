/*
 * Shared static helpers for the standalone app: a null-guarded action runner, a background check
 * that warns about expired licenses, and schema validation of a project's XML document in
 * blocking, awaitable and debounced background forms. Each validation path uses the same guard,
 * may first strip empty resource bundles, and then appends the custom validator results to the
 * schema errors and warnings. Background requests go through one shared subject. Each distinct
 * parameter set gets its own throttled one-shot subscription, which is kept in a concurrent
 * dictionary until its validation starts.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading.Tasks;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Validator;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Validation;

namespace Ixvetia.Standalone
{
    public static class Common
    {
        /// <summary>
        /// Shared by every background request; each per-key subscription filters this stream for
        /// its own parameters.
        /// </summary>
        private static Subject<ValidationCallbackParameters> _validationSubject = new Subject<ValidationCallbackParameters>();
        /// <summary>
        /// Holds at most one pending subscription per distinct request; an entry lives from the
        /// first request until its validation begins.
        /// </summary>
        private static ConcurrentDictionary<ValidationCallbackParameters, IDisposable> _validationSubscriptions = new ConcurrentDictionary<ValidationCallbackParameters, IDisposable>();

        /// <summary>
        /// Runs the action with the value when there is one.
        /// </summary>
        public static void DoWhenNotNull<T>(T value, Action<T> action) where T : class
        {
            if (value != null)
            {
                action(value);
            }
        }

        /// <summary>
        /// Runs the license lookup on the thread pool and reports all expired licenses as one
        /// warning. With no configuration, no XSD model or an empty schema file name it returns at
        /// once without calling the license service. Failures inside the lookup become error
        /// notifications instead of faulting the task.
        /// </summary>
        public static async Task ShowExpiredLicenseWarnings(ConfigurationProfile profile, INotificationService notificationService, IProjectConfiguration configuration)
        {
            if (configuration?.XsdModel == null || string.IsNullOrEmpty(configuration.XsdModel.SchemaFileName)) return;

            await Task.Run(() =>
            {
                try
                {
                    // Loading enterprise license versions requires blocking i/o operations
                    var enterpriseLicenses = profile.LicenseService.GetLicenses()
                        .Where(l => l.IsExpired)
                        .ToList();

                    if (enterpriseLicenses.Count > 0)
                    {
                        // The interpolated string escapes the placeholder so that string.Format
                        // sees {0}; with expired licenses A and B the text is the localised
                        // message, a blank line, then A and B on separate lines.
                        notificationService.ShowNotificationByMessage(NotificationType.Warning,
                        string.Format($"{Globalisation.Helper.GlobalisationHelper.LocaliseString("WO_LICENSE_OLD")}{Environment.NewLine}{Environment.NewLine}{{0}}", string.Join(Environment.NewLine, enterpriseLicenses)));
                    }
                }
                catch (Exception e)
                {
                    notificationService.ShowNotificationByException(NotificationType.Error, e);
                }
            });
        }

        public static async Task ValidateAgainstSchemaThreaded(INotificationService notificationService, ConfigurationProfile config, IProjectConfiguration projectConfig, bool removeResourcesIfEmpty = true)
        {
            // Nothing is validated unless the schema, the XML model, its document and its root
            // element all exist.
            if (projectConfig?.BralemexSchema == null || projectConfig.XmlModel == null || projectConfig.XmlModel.XMLDocument == null || projectConfig.XmlModel.XMLDocument.DocumentElement == null) return;

            var uiDispatcher = new UIThreadDispatcher();

            // Remove all resources without available file link snippets
            if (removeResourcesIfEmpty)
            {
                // Pruning runs before validation, so validation sees the document with the empty
                // bundles already removed.
                new BralemexSchemaResourceService().RemoveResourceBundleIfEmptyBottomUp(projectConfig.XsdModel, projectConfig.XmlModel, projectConfig.XmlModel.XMLDocument.DocumentElement);
            }

            await projectConfig.XmlModel.ValidateDocumentAgainstSchemaAsync(uiDispatcher, notificationService, config, projectConfig, new BralemexValidationErrorFactory(config, projectConfig),
                (errors, warnings) =>
                {
                    // The callback receives the schema error and warning lists, and the custom
                    // validator results are appended to them in place.
                    DoCustomValidators(notificationService, config, projectConfig, errors, warnings);
                });
        }

        public static void ValidateAgainstSchema(INotificationService notificationService, ConfigurationProfile config, IProjectConfiguration projectConfig, bool removeResourcesIfEmpty = true)
        {
            if (projectConfig?.BralemexSchema == null || projectConfig.XmlModel == null || projectConfig.XmlModel.XMLDocument == null || projectConfig.XmlModel.XMLDocument.DocumentElement == null) return;

            var uiDispatcher = new UIThreadDispatcher();

            // Remove all resources without available file link snippets
            if (removeResourcesIfEmpty)
            {
                new BralemexSchemaResourceService().RemoveResourceBundleIfEmptyBottomUp(projectConfig.XsdModel, projectConfig.XmlModel, projectConfig.XmlModel.XMLDocument.DocumentElement);
            }

            // Blocking counterpart of ValidateAgainstSchemaThreaded, with the same guard, pruning
            // and custom-validator step.
            projectConfig.XmlModel.ValidateDocumentAgainstSchema(uiDispatcher, notificationService, config, projectConfig, new BralemexValidationErrorFactory(config, projectConfig),
                (errors, warnings) =>
                {
                    DoCustomValidators(notificationService, config, projectConfig, errors, warnings);
                });
        }

        /// <summary>
        /// Debounces validation: repeated calls with the same four arguments, each within 3000 ms
        /// of the one before, lead to one validation run after the last call. Requests for
        /// incomplete projects are dropped by the guard before any subscription is made.
        /// </summary>
        public static void RequestBackgroundSchemaValidation(INotificationService notificationService, ConfigurationProfile config, IProjectConfiguration projectConfig, bool removeResourcesIfEmpty = true)
        {
            if (projectConfig?.BralemexSchema == null || projectConfig.XmlModel == null || projectConfig.XmlModel.XMLDocument == null || projectConfig.XmlModel.XMLDocument.DocumentElement == null) return;

            // This object is both the dictionary key and the value sent through the subject, so
            // its Equals and GetHashCode decide which calls share a throttle window.
            var tmp = new ValidationCallbackParameters()
            {
                NotificationService = notificationService,
                ConfigurationProfile = config,
                ProjectConfiguration = projectConfig,
                RemoveResourcesIfEmpty = removeResourcesIfEmpty
            };

            // The subscription is directly re-added on subscriber callback completion.
            _validationSubscriptions.GetOrAdd(tmp, key => CreateSchemaValidationSubscription(key));

            // Send the new request in a burst to trigger the subscriber
            _validationSubject.OnNext(tmp);
        }

        /// <summary>
        /// Removing the subscription before validating means a request that arrives while
        /// validation runs creates a new subscription instead of reaching the finished one.
        /// Exceptions are shown as error notifications and are not passed into the observable.
        /// </summary>
        private static async Task ExecuteValidationFromRequest(ValidationCallbackParameters parameters)
        {
            // Prevent subject from holding a reference to the associated project.
            if (_validationSubscriptions.TryRemove(parameters, out IDisposable subscription)) 
            {
                subscription.Dispose();
            }

            try
            {
                await ValidateAgainstSchemaThreaded(parameters.NotificationService, parameters.ConfigurationProfile, parameters.ProjectConfiguration, parameters.RemoveResourcesIfEmpty);
            }
            catch (Exception e)
            {
                parameters.NotificationService.ShowNotificationByException(NotificationType.Error, e);
            }
        }

        private static IDisposable CreateSchemaValidationSubscription(ValidationCallbackParameters key)
        {
            // Fires only after 3000 ms with no new value; FirstAsync ends the stream after one
            // request, so a burst of edits runs one validation. Concat keeps the validation itself
            // sequential. Only requests matching this subscription's key reach its throttle window.
            return _validationSubject.Where(p => key.Equals(p)).Throttle(TimeSpan.FromMilliseconds(3000)).FirstAsync().Select(par =>
                Observable.FromAsync(async _ => await ExecuteValidationFromRequest(par))
            )
            .Concat()
            .Subscribe();
        }

        /// <summary>
        /// Each result goes to errors unless its IsWarning flag is set. Only
        /// BralemexProjectCustomValidator is registered.
        /// </summary>
        private static void DoCustomValidators(INotificationService notificationService, ConfigurationProfile config, IProjectConfiguration projectConfig,
            System.Collections.Generic.List<ValidationError> errors, System.Collections.Generic.List<ValidationError> warnings)
        {
            var customValidators = new System.Collections.Generic.List<IBralemexXmlCustomValidator>();
            customValidators.Add(new BralemexProjectCustomValidator());

            foreach (var customValidator in customValidators)
            {
                customValidator.GetCustomErrorsAndWarnings(notificationService, config, projectConfig).ToList().ForEach(e =>
                {
                    if (!e.IsWarning) errors.Add(e); else warnings.Add(e);
                });
            }
        }

        /// <summary>
        /// Identifies an unique validation request. Default object equals comparer doesn't filter duplicates.
        /// </summary>
        private class ValidationCallbackParameters
        {
            public INotificationService NotificationService { get; set; }
            public ConfigurationProfile ConfigurationProfile { get; set; }
            public IProjectConfiguration ProjectConfiguration { get; set; }
            public bool RemoveResourcesIfEmpty { get; set; }

            /// <summary>
            /// Two requests count as equal when their combined hash codes match. Anything that is
            /// not a ValidationCallbackParameters, including null, is unequal.
            /// </summary>
            public override bool Equals(object obj)
            {
                var other = obj as ValidationCallbackParameters;

                if (other == null)
                {
                    return false;
                }

                return GetHashCode() == other.GetHashCode();
            }

            /// <summary>
            /// Combines the four fields with a 17/23 multiply-add; unchecked lets the arithmetic
            /// wrap on overflow, and each null reference adds 0. With all references null and the
            /// flag false: 17*23=391, then 8993, then 206839, then 4757297 plus 0.
            /// </summary>
            public override int GetHashCode()
            {
                unchecked
                {
                    int hash = 17;

                    hash = hash * 23 + (NotificationService == null ? 0 : NotificationService.GetHashCode());
                    hash = hash * 23 + (ConfigurationProfile == null ? 0 : ConfigurationProfile.GetHashCode());
                    hash = hash * 23 + (ProjectConfiguration == null ? 0 : ProjectConfiguration.GetHashCode());
                    hash = hash * 23 + RemoveResourcesIfEmpty.GetHashCode();

                    return hash;
                }
            }
        }
    }
}
