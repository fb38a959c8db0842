/*
 * Loads the WO project configurations found in a directory, either as full project configurations
 * with custom validation or as raw XML documents in parallel. LoadProjectConfigurations loads the
 * optional application configuration first and then each project in turn through
 * LoadProjectOrApplicationConfiguration. Results and errors go to caller-supplied callbacks keyed
 * by file path. The parallel methods use PLINQ, and LoadServicesFromProjectConfigurationsParallel
 * builds on LoadDocumentsFromProjectConfigurationsParallel to pass out each service found in a
 * document.
 */
using System;
using System.Linq;
using JetBrains.Annotations;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Validation;
using Ixvetia.XmlModel.XmlModel;

namespace Ixvetia.XmlModel.FastProjectLoader
{
    /// <summary>
    /// Used to load IXVETIA Projects in parallel
    /// </summary>
    public class MultiProjectLoader
    {
        /// <summary>
        /// Used whenever the caller passes a negative task count.
        /// </summary>
        private const int DefaultParallelTasks = 8;

        public void LoadProjectConfigurations(INotificationService notificationService, ConfigurationProfile configurationProfile, ProjectConfigurationDatabase projectConfigurationDatabase,
            string woProjectDirectory, Action<IProjectConfiguration> projectConfigurationLoaded, Action<string, Exception> exception, Action allLoaded, bool isSetWOProjectsReadonly = false, ProjectConfigurationDatabase applicationConfigurationDatabase = null)
        {
            if (applicationConfigurationDatabase != null)
            {
                LoadProjectOrApplicationConfiguration(notificationService, configurationProfile, applicationConfigurationDatabase, projectConfigurationLoaded, exception,
                    isSetWOProjectsReadonly, configurationProfile.WOApplicationConfigurationPath);
            }
            // Projects are loaded one after another; allLoaded is invoked right after this loop,
            // not from the completion callbacks.
            ProjectConfigurationDatabase.GetProjectsToOpen(woProjectDirectory).ForEach(d => LoadProjectOrApplicationConfiguration(notificationService, configurationProfile, projectConfigurationDatabase, projectConfigurationLoaded, exception, isSetWOProjectsReadonly, d));
            allLoaded?.Invoke();
        }
        
        public void LoadProjectOrApplicationConfiguration(INotificationService notificationService, ConfigurationProfile configurationProfile, ProjectConfigurationDatabase projectConfigurationDatabase,
            Action<IProjectConfiguration> projectConfigurationLoaded, Action<string, Exception> exception, bool isSetWOProjectsReadonly, string filePath)
        {
            IProjectConfiguration projectConfiguration = projectConfigurationDatabase.OpenProjectConfiguration(filePath, null);

            // Load errors are forwarded with the file path. The completion callback runs the
            // custom validators before handing the configuration to the caller.
            projectConfiguration.Load(projectConfigurationDatabase.XsdModelBase, null,
                (s, e) => { exception(filePath, e); },
                () =>
                {
                    // SelectMany is lazy, so validation stops at the first non-warning result;
                    // warnings are ignored.
                    var firstOrDefault = new BralemexXmlCustomValidator().Validators.SelectMany(d => d.GetCustomErrorsAndWarnings(notificationService, configurationProfile, projectConfiguration))
                        .FirstOrDefault(d => !d.IsWarning);

                    if (firstOrDefault != null)
                    {
                        // A validation error is reported, but the configuration is still passed to
                        // projectConfigurationLoaded afterwards.
                        exception(filePath, new Shared.Exceptions.XmlSchemaException(firstOrDefault.Message));
                    }
                    projectConfigurationLoaded(projectConfiguration);
                },
                isSetWOProjectsReadonly);
        }

        [UsedImplicitly]
        public void LoadServicesFromProjectConfigurationsParallel(ProjectConfigurationDatabase projectConfigurationDatabase,
            string woProjectDirectory, Action<string, Exception> errorCallback, Action<string, Bralemex.Model.ServiceData> serviceLoadedCallback)
        {
            LoadDocumentsFromProjectConfigurationsParallel(
                woProjectDirectory,
                errorCallback,
                (path, xmlDocument) =>
                {
                    // A null document is skipped without calling errorCallback.
                    if (xmlDocument == null)
                    {
                        return;
                    }
                    
                    // serviceLoadedCallback is called once for each service found, with the
                    // document's path.
                    new BralemexSchemaGisServicesService().GetXmlServicesListForUmdb(projectConfigurationDatabase.BralemexSchema, xmlDocument, true, true, true).ToList().ForEach(d => serviceLoadedCallback(path, d));
                });
        }

        [UsedImplicitly]
        public void LoadDocumentsFromProjectConfigurationsParallel(
            string woProjectDirectory,
            Action<string, Exception> errorCallback,
            Action<string, IXmlDocument> documentLoadedCallback,
            int nrTaks = -1)
        {
            // Negative nrTaks selects 8, for example -1 gives 8 while 4 gives 4. ToList forces the
            // query to run, and the returned 0 is discarded. Callbacks run on worker threads and
            // may be called concurrently.
            ProjectConfigurationDatabase.GetProjectsToOpen(woProjectDirectory).AsParallel().WithDegreeOfParallelism(nrTaks < 0 ? DefaultParallelTasks : nrTaks).Select(path =>
            {
                try
                {
                    
                    // Each path gets its own new XmlDocument, so no document is shared between
                    // threads.
                    IXmlDocument xmlDocument = XmlModel.XmlModel.LoadDocument(new System.Xml.XmlDocument().WrapXmlDocument(), path, errorCallback, BralemexSchema.AddMissingWoInformationIfNeeded, true);
                    documentLoadedCallback(path, xmlDocument);
                }
                catch (Exception e)
                {
                    // A failing file is reported and the other files keep loading.
                    errorCallback(path, e);
                }
                return 0;
            }).ToList();
        }
    }
}
