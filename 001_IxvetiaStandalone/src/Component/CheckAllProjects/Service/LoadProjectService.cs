/*
 * Checks every project under the profile's project path on the calling worker thread.
 * MultiProjectLoader loads the configurations. For each success, a callback matches the
 * configuration to an entry by full path, runs the transformer in validate-all mode and sets OK,
 * MUST_BE_TRANSFORMED or LOCKED. For each failure, a second callback marks the entry ERROR unless
 * CanIgnoreError says transformation resolves it. Afterwards loading ends on the view model, a
 * count of repairable entries is announced, and the window busy state is cleared even when loading
 * throws.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Component.CheckAllProjects.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Dialogs;
using Ixvetia.Standalone.Shared.Helper;
using System.Linq;
using System.Reflection;
using System.Xml.Schema;
using Ixvetia.Shared.Version;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.FastProjectLoader;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Transformer;
using Ixvetia.XmlModel.Validation;

namespace Ixvetia.Standalone.Component.CheckAllProjects.Service
{
    public class LoadProjectService
    {
        /// <param name="applicationConfigurationDatabase">Needed for database XSD version</param>
        public void LoadProjects(CheckAllProjectsViewModel checkAllProjectsViewModel, INotificationService notificationService, IMessageDialogService messageDialogService, ConfigurationProfile configurationProfile, ProjectConfigurationDatabase projectConfigurationDatabase, ObservableCollection<ProjectToCheck> projects, ProjectConfigurationDatabase applicationConfigurationDatabase, long rememberDecisionId)
        {
            // Any exception from the loader becomes an error notification instead of escaping the
            // worker task.
            try
            {
                // The callbacks are, in order: success, error, and an empty completion callback;
                // the application configuration database passed last may be null.
                new MultiProjectLoader().LoadProjectConfigurations(notificationService, configurationProfile, projectConfigurationDatabase, configurationProfile.WOProjectPath, (IProjectConfiguration configuration) =>
                {
                    // Search for matching project by given configuration
                    ProjectToCheck project = projects
                        .FirstOrDefault(p => string.Equals(System.IO.Path.GetFullPath(p.FilePath), System.IO.Path.GetFullPath(configuration.AbsolutePath)));

                    // Comparing full paths lets relative and absolute spellings of the same file
                    // match. A configuration with no entry is skipped, but the enable properties
                    // are still refreshed below.
                    if(project != null && configuration != null)
                    {
                        project.ProjectConfiguration = configuration;

                        // TransformToNew in ON_VALIDATE_ALL mode reports messages and whether
                        // anything would change, and the entry's status is decided from that
                        // result.
                        var transformResult = project.ProjectConfiguration.GetProjectTransformer().TransformToNew(configurationProfile, project.ProjectConfiguration, TransformTrigger.ON_VALIDATE_ALL);
                        // Duplicate ids - Since XSD version 109.1 duplicate ids are detected instead if transformed therefore we need to check them
                        if (project.Status == StatusEnum.ERROR && transformResult.Messages.Count > 0)
                        {
                            // Reached only when an earlier error callback marked the entry ERROR
                            // and the transformer still has messages. The entry is marked
                            // MUST_BE_TRANSFORMED and validated against the schema, and any schema
                            // error sets ERROR again.
                            project.Status = StatusEnum.MUST_BE_TRANSFORMED;

                            project.ProjectConfiguration.XmlModel.ValidateDocumentAgainstSchema(new UIThreadDispatcher(), notificationService, configurationProfile, configuration, new BralemexValidationErrorFactory(configurationProfile, configuration), (errors, warnings) =>
                            {
                                if(errors.Count > 0)
                                {
                                    project.Status = StatusEnum.ERROR;
                                }
                            });
                        }

                        // Entries still in ERROR keep their status and message and are not
                        // refreshed here.
                        if(project.Status != StatusEnum.ERROR)
                        {
                            if(transformResult.HasChanges)
                            {
                                // A file with pending changes must be lockable to be repaired.
                                // When TryLockFile returns false the entry becomes LOCKED, which
                                // both repair and save-to-UMDB leave out.
                                if(!FileLockHelper.TryLockFile(messageDialogService, configuration, rememberDecisionId: rememberDecisionId))
                                {
                                    project.Status = StatusEnum.LOCKED;
                                }
                                else
                                {
                                    FileHelper.TrySetFileNotReadOnly(project.FilePath);

                                    project.Status = StatusEnum.MUST_BE_TRANSFORMED;
                                    project.TransformationMessages = transformResult.Messages;
                                    // Messages with null text contribute empty lines; for two
                                    // messages A and B the result is A, a newline, then B.
                                    project.ValidationMessage = string.Join(Environment.NewLine, transformResult.Messages.Select(m => m.Message ?? ""));
                                }
                            }
                            else
                            {
                                project.Status = StatusEnum.OK;
                                project.ValidationMessage = "";
                            }

                            project.Update();
                        }
                    }

                    // Refreshed after each callback so the buttons follow progress, since these
                    // properties read every entry's status.
                    checkAllProjectsViewModel.NotifyOfPropertyChange(() => checkAllProjectsViewModel.IsNotLoadingAndCanSave);
                    checkAllProjectsViewModel.NotifyOfPropertyChange(() => checkAllProjectsViewModel.IsNotLoadingAndCanSaveUmdb);
                }, (string path, Exception exception) =>
                {
                    // Matched by exact path string here, unlike the full-path match in the success
                    // callback.
                    ProjectToCheck project = projects.FirstOrDefault(p => string.Equals(p.FilePath, path));
                    if(project != null)
                    {
                        // An entry already in ERROR keeps its first message. Ignorable errors
                        // leave the status unchanged, so the success callback can still set it.
                        if(project.Status != StatusEnum.ERROR && !CanIgnoreError(projectConfigurationDatabase, project, exception))
                        {
                            project.Status = StatusEnum.ERROR;
                            project.ValidationMessage = exception.Message;
                            project.Update();
                        }
                    }
                }, () =>
                {
                }, false, applicationConfigurationDatabase);

                // Reached once LoadProjectConfigurations returns. The notification counts
                // MUST_BE_TRANSFORMED entries and appears only when IsNotLoadingAndCanSave holds.
                checkAllProjectsViewModel.IsLoading = false;
                checkAllProjectsViewModel.NotifyOfPropertyChange(() => checkAllProjectsViewModel.IsNotLoadingAndCanSave);
                checkAllProjectsViewModel.NotifyOfPropertyChange(() => checkAllProjectsViewModel.IsNotLoadingAndCanSaveUmdb);

                if(checkAllProjectsViewModel.IsNotLoadingAndCanSave)
                {
                    notificationService.ShowNotificationByMessage(NotificationType.Info, string.Format(GlobalisationHelper.LocaliseString("RIBBONBAR_EXTRAS_TAB_PROJECT_GROUP_CHECK_ALL_PROJECTS_CAN_REPAIRED"), projects.Count(p => p.Status == StatusEnum.MUST_BE_TRANSFORMED)));
                }
            }
            catch (Exception e)
            {
                notificationService.ShowNotificationByException(NotificationType.Error, e);
                checkAllProjectsViewModel.IsLoading = false;
                checkAllProjectsViewModel.NotifyOfPropertyChange(() => checkAllProjectsViewModel.IsNotLoadingAndCanSave);
            }

            // Runs after both the normal path and the catch, ending the busy state set in
            // LoadProjects.
            DispatcherHelper.SetWindowBusyState(busy: false);
        }

        /// <summary>
        /// Some errors can be ignored and will be automatically resolved during the transformation phase
        /// </summary>
        /// <param name="projectConfigurationDatabase"></param>
        /// <param name="project"></param>
        /// <param name="exception"></param>
        /// <returns></returns>
        private bool CanIgnoreError(ProjectConfigurationDatabase projectConfigurationDatabase, ProjectToCheck project, Exception exception)
        {
            // Stays empty for any other exception type, so neither of the two code checks below
            // can match.
            string xmlValidationCode = "";
            if(exception is XmlSchemaValidationException)
            {
                // The schema error code is read from the exception's non-public GetRes instance
                // property through reflection.
                xmlValidationCode = typeof(XmlSchemaValidationException)
                    .GetProperty("GetRes", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .GetValue(exception) as string;
            }

            // Since XSd version 109.0 ids got an id_ and "Gegenstueck" got an idDif_ prefix if they are starting with a number
            // Need to be changed manuelly
            // <rule>ulb/PipeWatermainSupplytypeU</rule>
            // <rule>ueb/PipewatermainconventionalpipeP/rule>
            // <rule>uea/PipewatermainrenewpipeR</rule>
            // <rule>ube/PipewatermainrenewpipeE</rule>
            // <rule>ug/PipewatermainemergencypipeG</rule>
            if (exception.Message.Contains("'id_") && string.Equals(xmlValidationCode, "Sch_MissRequiredAttribute"))
            {
                // Both conditions must hold: the message contains 'id_ and the code is
                // Sch_MissRequiredAttribute.
                return true;
            }

            // key name="UniqueId"
            // <rule>ulb/PipeWatermainSupplytypeU</rule>
            // <rule>ueb/PipewatermainconventionalpipeP/rule>
            // <rule>uea/PipewatermainrenewpipeR</rule>
            // <rule>ube/PipewatermainrenewpipeE</rule>
            // <rule>ug/PipewatermainemergencypipeG</rule>
            if (exception.Message.Contains("_id_") && string.Equals(xmlValidationCode, "Sch_MissingKey"))
            {
                // Same pattern for missing-key errors whose message contains _id_.
                return true;
            }

            // Since raster layer got a raster search refrence
            // key name="layerIdMapping" HTTPSERVICE
            /* <xs:key name="layerIdMapping">
                <xs:selector xpath="woconfig:digitalnetwork/woconfig:httpservices/woconfig:httpservice"/>
                <xs:field xpath="@id"/>
              </xs:key
              <xs:keyref name="refLayerIdMapping" refer="woconfig:layerIdMapping">
                <xs:selector xpath="woconfig:search/woconfig:searchfeaturelayeridlist/woconfig:layerlist/woconfig:layer"/>
                <xs:field xpath="@type"/>
              </xs:keyref>
            
             <ruleninformation>
               <keyname>refLayerIdMapping</keyname>
             </ruleninformation>*/
            int xsdVersionMajor = VersionUtil.GetXsdVersionNumberMajor(projectConfigurationDatabase.XsdVersionNumber, true);
            // Layer-id mapping errors are ignored only for these major XSD versions of the project
            // database; under any other version they mark the entry ERROR.
            if (xsdVersionMajor == 107 || xsdVersionMajor == 108 || xsdVersionMajor == 109 || xsdVersionMajor == 999)
            {
                // The message containing any one of the three schema constant names is enough.
                if (exception.Message.Contains(BralemexSchemaConstants.ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING) ||
                    exception.Message.Contains(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING) ||
                    exception.Message.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_LIST))
                {
                    return true;
                }
            }

            // Every other error is reported as ERROR on the entry.
            return false;
        }
    }
}
