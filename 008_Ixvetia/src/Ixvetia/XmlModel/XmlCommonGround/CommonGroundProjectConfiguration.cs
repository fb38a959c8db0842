/*
 * Configures a project whose XML model is backed by one shared XmlCommonGroundService, created
 * with the configuration and handed to every CommonGroundXmlModel that GetNewXmlModel builds.
 * LoadProjects delegates loading to that service and, on success, starts a synchronisation through
 * the current model. The configuration supplies no transformers and no connector name decorator.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using EmptyCollections;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Transformer;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.XmlModel.XmlCommonGround
{
    public class CommonGroundProjectConfiguration : ProjectConfiguration
    {
        /// <summary>
        /// Passed to the base constructor as its second argument; this configuration passes null as
        /// the first.
        /// </summary>
        public static string COMMON_GROUND_PROJECT = "CommonGround@-::$é£__Project_Do.Not.Change.!!! ";
        public override ProjectconfigurationType ProjectconfigurationType => ProjectconfigurationType
            .CommonGroundWOProject;

        public XmlCommonGroundService XmlCommonGroundService => _xmlCommonGroundService;

        public CommonGroundProjectConfiguration() : base(null, COMMON_GROUND_PROJECT)
        {
        }

        public override IConfigurationTransformer GetProjectTransformer()
        {
            // An empty collection, so no transformations are applied to this configuration.
            return new EmptyTransformerCollection();
        }

        public async Task SynchroniseToCommonGround()
        {
            // Does nothing unless the current XmlModel is a CommonGroundXmlModel.
            if (XmlModel is CommonGroundXmlModel commonGroundXmlModel)
            {
                await commonGroundXmlModel.SynchroniseToCommonGround();
            }
        }

        public override IConnectorInformationDecorator ConnectorNamesDecorator
        {
            // Always reads as null, and assignments are discarded.
            get => null;
            set
            {
            }
        }

        private readonly XmlCommonGroundService _xmlCommonGroundService = new XmlCommonGroundService();
        
        public override IXmlModel GetNewXmlModel()
        {
            return new CommonGroundXmlModel(XmlCommonGroundService);
        }

        public bool LoadProjects(
            IXsdModelBase xsdModel,
            List<string> absolutePaths,
            INotificationService notificationService,
            ConfigurationProfile configurationProfile)
        {
            var loaded = XmlCommonGroundService.LoadProjects(xsdModel,
                absolutePaths,
                notificationService,
                configurationProfile);
            if (loaded)
            {
                // The returned task is not awaited, so LoadProjects returns before synchronisation
                // finishes.
                SynchroniseToCommonGround();
            }

            return loaded;
        }

        public static bool IsCommonGroundProjectConfiguration(IProjectConfiguration projectConfiguration)
        {
            // Also true for any subclass of CommonGroundProjectConfiguration.
            return projectConfiguration is CommonGroundProjectConfiguration;
        }
    }
}
