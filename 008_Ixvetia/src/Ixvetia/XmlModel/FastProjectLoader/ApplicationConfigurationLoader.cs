/*
 * Loads configuration: one method returns the parsed XML document, the other hands loading to
 * MultiProjectLoader and reports through callbacks.
 */
namespace Ixvetia.XmlModel.FastProjectLoader
{
    using Ixvetia.Shared.XmlAdapter;

    public class ApplicationConfigurationLoader
    {
        /// <summary>
        /// Each call wraps a fresh System.Xml.XmlDocument and passes it to LoadDocument with the
        /// path, errorCallback, BralemexSchema.AddMissingWoInformationIfNeeded as a delegate, and a
        /// true flag.
        /// </summary>
        public Ixvetia.Shared.XmlAdapter.IXmlDocument LoadApplicationConfiguration(string path, System.Action<string, System.Exception> errorCallback)
        {
            return Ixvetia.XmlModel.XmlModel.XmlModel.LoadDocument(new System.Xml.XmlDocument().WrapXmlDocument(),
                path, errorCallback, Ixvetia.XmlModel.Bralemex.BralemexSchema.AddMissingWoInformationIfNeeded, true);
        }

        /// <summary>
        /// Returns nothing; results come back through projectConfigurationLoaded and exception, and
        /// a new MultiProjectLoader is created per call.
        /// </summary>
        public void LoadApplicationConfiguration(Ixvetia.Shared.NotificationService.INotificationService notificationService, Ixvetia.Shared.ConfigurationProfile configurationProfile, ProjectConfigurationDatabase projectConfigurationDatabase, System.Action<IProjectConfiguration> projectConfigurationLoaded, System.Action<string, System.Exception> exception, bool isSetWOProjectsReadonly, string filePath)
        {
            new MultiProjectLoader().LoadProjectOrApplicationConfiguration(notificationService, configurationProfile, projectConfigurationDatabase, projectConfigurationLoaded, exception, isSetWOProjectsReadonly,
                filePath);
        }
    }
}
