/*
 * Revalidates every opened project against its schema after a common-ground synchronisation, using
 * the injected notification service and configuration profile.
 */
using System;
using Unity;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.XmlCommonGround;
using Ixvetia.XmlModel.XmlCommonGround.Model;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    public class XmlTreeViewCommonGroundService : GlobalisedScreen
    {
        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        internal void CommonGroundHasBeenSynchronised(
            IProjectConfiguration projectConfig,
            XmlCommonGroundService service, 
            SynchroniseXmlResult result)
        {
            if (projectConfig == null)
            {
                return;
            }

            // ForEach does not await the async lambda, so the method returns before the
            // validations finish and they may overlap.
            service.OpenedProjects.ForEach(async p =>
            {
                // Detaching before validation and reattaching afterwards keeps the handler from
                // running during the awaited validation and from being attached twice by repeated
                // synchronisations.
                p.XmlModel.ValidationErrorsChanged -= XmlModel_ValidationErrorsChanged;
                await Common.ValidateAgainstSchemaThreaded(NotificationService, ConfigurationProfile, p, false);
                p.XmlModel.ValidationErrorsChanged += XmlModel_ValidationErrorsChanged;
            });
        }

        private void XmlModel_ValidationErrorsChanged(int errors)
        {
            
        }
    }
}
