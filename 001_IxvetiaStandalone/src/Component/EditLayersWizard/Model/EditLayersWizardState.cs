/*
 * Shared wizard state: the ArcGIS service being set up, with its loaded map and existing layer
 * mappings, and the layer currently being edited. The setters and the nested wrapper's constructor
 * are internal, so only code in this assembly fills them.
 */
namespace Ixvetia.Standalone.Component.EditLayersWizard.Model
{
    using Ixvetia.ArcGisApi.Model;
    using System.Collections.Generic;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.Standalone.Shared.Wizard;
    using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;

    public class EditLayersWizardState : WizardState
    {
        public ArcGisServiceWrapper ArcGisService { get; internal set; }

        public EditLayerElement CurrentEditLayer { get; internal set; }

        public class ArcGisServiceWrapper
        {
            public ServiceInformationDto Dto { get; internal set; }

            public Map LoadedMap { get; internal set; }

            public List<IXmlElement> ExistingLayerMappings { get; internal set; }

            internal ArcGisServiceWrapper(ServiceInformationDto dto, Map loadedMap, List<IXmlElement> existingLayerMappings)
            {
                Dto = dto;
                LoadedMap = loadedMap;
                ExistingLayerMappings = existingLayerMappings;
            }
        }
    }
}
