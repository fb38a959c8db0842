/*
 * Saves an integration element from the integration wizard state into the project XML under the
 * selected search result. SaveIntegration checks the state, then removes the existing element and
 * records its position. It finds or creates the external-apps container, inserts a deep import of
 * the edited clone there at that position and writes its key configuration. Changes are published
 * through the event aggregator, and it ends by showing the matching ribbon edit group.
 */
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Standalone.Assistant.Service;
using Ixvetia.Standalone.Component.IntegrationWizard.Model;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.Standalone.Component.IntegrationWizard.Service
{
  public class SaveService
  {
    /// <summary>
    /// Steps run in this order: validation happens before any XML is touched, and the old element
    /// is removed before the clone is added, so the two never sit in the tree together.
    /// </summary>
    public void SaveIntegration(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration, IntegrationWizardState state)
    {
      CheckState(state);

      long oldPosition = RemoveOldElement(state);
      Ixvetia.Shared.XmlAdapter.IXmlElement externApp = GetExternalApps(eventAggregator, projectConfiguration, state);
      AddElementToParent(eventAggregator, projectConfiguration, state, oldPosition, externApp);

      JumpToTargetElement(eventAggregator, projectConfiguration, state);
    }

    /// <summary>
    /// The clone is imported deep, so its children come with it, and it is added at the removed
    /// element's position so that an edited integration keeps its place among its siblings. Key
    /// configuration is written before the change event is published, so listeners see the final
    /// element.
    /// </summary>
    private void AddElementToParent(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration, IntegrationWizardState state, long oldPosition, Ixvetia.Shared.XmlAdapter.IXmlElement externApp)
    {
      Ixvetia.Shared.XmlAdapter.IXmlElement newElement = externApp.ImportNode(state?.SelectedIntegrationElementPropertyClone, true);
      externApp.AddChildElement(newElement, oldPosition);
      SaveIntegrationKeyConfiguration(projectConfiguration, newElement, state);
      EventHelper.PublishElementAndParentChanged(newElement, projectConfiguration, eventAggregator);
    }

    /// <summary>
    /// Returns -1 when the wizard is creating a new integration rather than editing one. That -1 is
    /// then passed to AddChildElement as the position.
    /// </summary>
    private long RemoveOldElement(IntegrationWizardState state)
    {
      long oldPosition = -1;
      if (state.SelectedIntegrationElement != null)
      {
        oldPosition = state.SelectedIntegrationElement.GetPositionOfElementInParent();
        state.SelectedIntegrationElement.RemoveFromParent(false);
      }

      return oldPosition;
    }

    /// <summary>
    /// The container is created only when missing. A new one is published as changed right away. An
    /// existing one is reused by taking its first match, so duplicates beyond the first are
    /// ignored.
    /// </summary>
    private Ixvetia.Shared.XmlAdapter.IXmlElement GetExternalApps(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration, IntegrationWizardState state)
    {
      if (!state.SelectedSearchResult.Element.HasChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNALAPPS))
      {
        Ixvetia.Shared.XmlAdapter.IXmlElement externalApps = projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(projectConfiguration.XmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNALAPPS, state.SelectedSearchResult.Element, true, ProjectconfigurationType.WOProject);
        EventHelper.PublishElementAndParentChanged(externalApps, projectConfiguration, eventAggregator);
        return externalApps;
      }
      else
      {
        return state.SelectedSearchResult.Element.GetFirstChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNALAPPS);
      }
    }

    /// <summary>
    /// Hyperlink integrations carry no key set, so they skip this and keep whatever children the
    /// clone already had.
    /// </summary>
    private void SaveIntegrationKeyConfiguration(IProjectConfiguration projectConfiguration, Ixvetia.Shared.XmlAdapter.IXmlElement element, IntegrationWizardState state)
    {
      if (state.IsHyperlink)
      {
        return;
      }

      // Delete old configuration
      element.RemoveChilden(BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_CONCATENATED);
      // Both key set kinds are removed so that exactly one remains after the add below. Any type
      // other than CONCATENATED is written as separated.
      element.RemoveChilden(BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_SEPARATED);

      // Write current configuration
      projectConfiguration.BralemexSchema.AddElementToParentWithSubElementsAndResources(projectConfiguration.XmlModel, state.KeyConfigurationType == KeyConfigurationTypeEnum.CONCATENATED ? BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_CONCATENATED : BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_SEPARATED, element, true, ProjectconfigurationType.WOProject);
      if (state.KeyConfigurationType == KeyConfigurationTypeEnum.CONCATENATED)
      {
        SaveIntegrationKeyConfigurationConcatenated(element.GetFirstChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_CONCATENATED), state);
      }
      else
      {
        SaveIntegrationKeyConfigurationSeperated(element.GetFirstChildByName(BralemexSchemaConstants.ELEMENT_SEARCH_KEYSET_SEPARATED), state);
      }
    }

    private void SaveIntegrationKeyConfigurationConcatenated(Ixvetia.Shared.XmlAdapter.IXmlElement element, IntegrationWizardState state)
    {
      element.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SHOW_FIELDNAMES, state.IsIntegrationKeyConfigurationShowFieldName);
      element.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PARAMETERNAME, state.IntegrationKeyConfigurationHttpParameterName);
      element.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_DELIMITER, state.IntegrationKeyConfigurationDelimiter);

      element.RemoveChilden(BralemexSchemaConstants.ELEMENT_SEARCH_KEY_SIMPLE);
      // Result fields without an element are skipped, so three fields with one unset produce two
      // simple keys. Each key refers to its field by the field's id attribute.
      state.IntegrationKeyConfigurationResultFields.Where(f => f.ResultFieldElement != null).ToList()
           .ForEach(f => element.AddChildElementToEnd(BralemexSchemaConstants.ELEMENT_SEARCH_KEY_SIMPLE).SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_RESULTFIELD, f.ResultFieldElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_RESULTFIELD)));
    }

    private void SaveIntegrationKeyConfigurationSeperated(Ixvetia.Shared.XmlAdapter.IXmlElement element, IntegrationWizardState state)
    {
      element.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_SHOW_FIELDNAMES, state.IsIntegrationKeyConfigurationShowFieldName);

      // Separated keys differ from concatenated ones in that each key carries its own HTTP
      // parameter name. Concatenated keys share one parameter name and a delimiter set on the key
      // set.
      element.RemoveChilden(BralemexSchemaConstants.ELEMENT_SEARCH_KEY);
      state.IntegrationKeyConfigurationResultFields.Where(f => f.ResultFieldElement != null).ToList()
           .ForEach(f =>
           {
             Ixvetia.Shared.XmlAdapter.IXmlElement keyElement = element.AddChildElementToEnd(BralemexSchemaConstants.ELEMENT_SEARCH_KEY);

             keyElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_RESULTFIELD, f.ResultFieldElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_RESULTFIELD));
             keyElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PARAMETERNAME, f.HTTPParameterName);
           });
    }

    private void CheckState(IntegrationWizardState state)
    {
      // A null state fails on this first check, through the null-conditional, before the search
      // result is examined.
      if (state?.SelectedIntegrationElementPropertyClone == null)
      {
        throw new IxvetiaException($"{GetType()}.CheckState(): Element must not be null.");
      }

      if (state?.SelectedSearchResult?.Element == null)
      {
        throw new IxvetiaException($"{GetType()}.CheckState(): Search result must not be null.");
      }
    }

    private void JumpToTargetElement(IEventAggregator eventAggregator, IProjectConfiguration projectConfiguration, IntegrationWizardState wizardState)
    {
      // JDBC and table selections both open the tables group, and all other integrations open the
      // queries group.
      if (wizardState.IsSelectJdbc)
      {
        AssistantFunctionService.RibbonEditMenuShow(eventAggregator, projectConfiguration, "RIBBONBAR_EDIT_TAB_COMMON_GROUP_TABLES");
      }
      else if (wizardState.IsSelectTable)
      {
        AssistantFunctionService.RibbonEditMenuShow(eventAggregator, projectConfiguration, "RIBBONBAR_EDIT_TAB_COMMON_GROUP_TABLES");
      }
      else
      {
        AssistantFunctionService.RibbonEditMenuShow(eventAggregator, projectConfiguration, "RIBBONBAR_EDIT_TAB_WO_GROUP_QUERIES");
      }
    }
  }
}
