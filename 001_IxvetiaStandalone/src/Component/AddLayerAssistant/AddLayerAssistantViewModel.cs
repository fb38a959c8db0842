/*
 * Drives a two-step wizard for adding layers of an ArcGIS service to a project: a layer selection
 * page, then a page that adds those layers to rep models. Open keeps the tree view so that its
 * connection manager, project service and check-elements service can be reached. The pages share
 * the selected service, its loaded map and its layer mapping through this object. Finishing runs
 * the tree view's check-elements action, and ending or cancelling clears that checking state.
 */
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.Project;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Shared.Assistant;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Model.ServiceInformation;
using Ixvetia.XmlModel.Bralemex.Service;
using System.Collections.Generic;

namespace Ixvetia.Standalone.Component.AddLayerAssistant
{
    public class AddLayerAssistantViewModel : AssistantViewModel
    {
        public override string AssistantName => GlobalisationHelper.LocaliseString("RIBBONBAR_WIZARDS_TAB_PROJECTS_GROUP_ADD_LAYER");

        /// <summary>
        /// Set only by Open; until then the two properties below return null.
        /// </summary>
        public XmlTreeViewModel LoadingTreeview { get; private set; }
        public EsriConnectorProjectConnectionManager EsriConnectorProjectConnectionManager => LoadingTreeview?.EsriConnectorProjectConnectionManager;
        public ProjectService ProjectService => LoadingTreeview?.ProjectService;
        public ServiceInformationDto SelectedArcGisService { get; internal set; }
        public ArcGisApi.Model.Map SelectedArcGisServiceLoadedMap { get; internal set; }
        public List<IXmlElement> SelectedArcGisServiceExistingLayerMapping { get; internal set; }

        /// <summary>
        /// Page order matters, because AddToRepModelViewModel reads the selection from
        /// SelectLayersPageViewModel when it opens.
        /// </summary>
        public override void AddPages()
        {
            AddPage(new SelectLayersPageViewModel());
            AddPage(new AddToRepModelViewModel());
        }

        internal void Open(XmlTreeViewModel loadingTreeview, AssistantFunctionService assistantFunctionService)
        {
            LoadingTreeview = loadingTreeview;
            Open(loadingTreeview?.ConfigurationProfile, assistantFunctionService);
        }

        public override bool WizardFinished()
        {
            // Returns false without a tree view; otherwise the result of the check action decides
            // whether the wizard may close, and only then is the ribbon menu switched and the
            // layer list published.
            if (LoadingTreeview != null && LoadingTreeview.CheckElementsService.DoAction())
            {
                ShowRibbonMenu("RIBBONBAR_EDIT_TAB_MAPS_GROUP_REPMODELS");
                EventHelper.PublishElementChanged(
                    new BralemexSchemaLayerLayerGroupService().GetLayerList(
                        AssistantService.ProjectConfig, false), AssistantService.ProjectConfig, EventAggregator);
                return true;
            }
            return false;
        }
        public override void WizardEndedOrCancled()
        {
            LoadingTreeview.CheckElementsService.ClearChecking();
        }
    }
}
