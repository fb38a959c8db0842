/*
 * Rebuilds the attribute-and-resource list shown for one XML element from its schema definition.
 * The list is cleared first. It is then filled with a resource node view model for each allowed
 * child type that can contain a search resource, followed by an attribute node view model for each
 * schema attribute.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using Unity;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.Service;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.Standalone
{
    public class XmlElementPropertyLoaderService
    {
        public void CreateAndReloadAttributeList(UnityContainer container, IEventAggregator eventAggregator, ConfigurationProfile configurationProfile,
            IProjectConfiguration projectConfiguration, AttributeAndResourceListViewModel attributeAndResourceListViewModel, IXmlElement element)
        {
            // Clearing comes first, so a null element leaves the list empty.
            attributeAndResourceListViewModel.Attributes.Clear();

            if (element != null)
            {
                var model = projectConfiguration.XsdModel.GetSchemaElementFromNode(element);

                // A possible child counts as a resource type when one of its own possible children
                // is named ELEMENT_SEARCH_RESOURCE; Distinct keeps a name listed twice from adding
                // two nodes.
                List<string> resourceNames = model.PossibleChildren.Where(c => c.PossibleChildren.Any(cc => string.Equals(cc.Name, BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE))).Select(r => r.Name).Distinct().ToList();

                resourceNames.ForEach(t =>
                {
                    // Each node is built for a one-item list that holds only this element.
                    var foo = XmlTreeViewService.CreateResourceNodeViewModelAndSubscribeEvents(container, configurationProfile, eventAggregator,
                        projectConfiguration, null, null, new List<IXmlElement>() { element }, t);
                    attributeAndResourceListViewModel.Attributes.Add(foo);
                });

                model.Attributes.ToList().ForEach(a =>
                {
                    var foo = XmlTreeViewService.CreateAttributeNodeViewModelAndSubscribeEvents(container, configurationProfile, eventAggregator,
                        projectConfiguration, null, null, new List<IXmlElement>() { element }, a, false);
                    attributeAndResourceListViewModel.Attributes.Add(foo);
                });
            }
        }
    }
}
