namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
    using System.Collections.Generic;
    using Ixvetia.Shared.ContextMenu;
    using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Enricher;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
    using Ixvetia.XmlModel;

    /// <summary>
    /// Gets created on runtime. Amount of context menu entries i.e. images should be fixed, only the visibility should change
    /// Enriches the context menu entries in a generic way and how often this function is called does not matter due to that it doesn't matter how often an enrichment occurs.
    /// Use IsVisible to set visibility, as this has possibly to be done dynamically at runtime.
    /// </summary>
    public class ContextMenuElementEnricher
    {
        /// <summary>
        /// Enriches the context menu elements.
        /// </summary>
        public void EnrichContextMenuElements(XmlTreeModelElement treeModelElement, List<XmlTreeModelElement> allSelectedItems, List<ContextMenuElement> elements)
        {
                // Landing page configurations are not enriched at all, so their entries keep their
                // state as built.
                if (treeModelElement?.ProjectConfig?.ProjectconfigurationType == ProjectconfigurationType.LandingPage)
                {
                    return;
                }

                // Null entries, which act as separators, are skipped by EnrichContextMenuElement.
                elements.ForEach(e => this.EnrichContextMenuElement(treeModelElement, allSelectedItems, e));
            }

        /// <summary>
        /// Enriches the context menu element.
        /// </summary>
        public void EnrichContextMenuElement(XmlTreeModelElement treeModelElement, List<XmlTreeModelElement> allSelectedItems, ContextMenuElement element)
        {
                if (element == null)
                {
                    return;
                }

                // Sub entries are enriched before their parent. SubContextMenuElements is
                // dereferenced without a null check.
                element.SubContextMenuElements.ForEach(e => this.EnrichContextMenuElement(treeModelElement, allSelectedItems, e));
                // The parameter is null when the entry does not carry a NewItemCommandParameter,
                // and the enrichers receive it that way.
                var parameter = element.Parameter as NewItemCommandParameter;

                // The enrichers are created anew for every element. ContextMenuEnricheAddAllLayers
                // is the only one that receives the project configuration.
                foreach (var enrichment in this.GetEnrichments(treeModelElement.ProjectConfig))
                {
                    enrichment.EnrichContextMenuElement(treeModelElement, allSelectedItems, element, parameter);
                }
            }

        /// <summary>
        /// Gets all instances of IContextMenuEnricher.
        /// </summary>
        public List<IContextMenuEnricher> GetEnrichments(IProjectConfiguration projectConfiguration)
        {
                // Every enricher runs on every entry in this order, so each one has to ignore
                // entries it does not handle.
                return new List<IContextMenuEnricher>
                {
                    new ContextMenuEnricherBingService(),
                    new ContextMenuEnricherGroupService(),
                    new ContextMenuEnricherOsmService(),
                    new ContextMenuEnricheArcGisServices(),
                    new ContextMenuEnricherExternalApp(),
                    new ContextMenuEnricheAddAllLayers(projectConfiguration),
                    new ContextMenuEnricheAddAllProjectIds(),
                    new ContextMenuEnricheAddAllLandingPageProjectIds(),
                };
            }
        }
}
