using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    /// <summary>
    /// Follows the tree selection of an XmlTreeViewModel and fills its attribute and resource list:
    /// one attribute view model per schema attribute of the selected element, then one resource view
    /// model per resource bundle the element may hold, for all selected elements at once; then the
    /// references to the selected element are computed again.
    /// </summary>
    public class XmlTreeViewSelectionElementAttributesService
    {
        public XmlTreeViewSelectionElementAttributesService(XmlTreeViewModel xmlTreeViewModel)
        {
            XmlTreeViewModel = xmlTreeViewModel;
        }

        public XmlTreeViewModel XmlTreeViewModel { get; }

        public AttributeAndResourceListViewModel AttributeAndResourceListViewModel { get; } = new AttributeAndResourceListViewModel();

        /// <summary>
        /// Makes selectedItem the only selected element (null clears the selection) and shows its attributes.
        /// </summary>
        public void OnSelectedItemChanged(XmlTreeModelElement selectedItem)
        {
            var selectedItems = XmlTreeViewModel.XmlTreeViewService.XmlTreeViewSelectionService.SelectedItems;
            selectedItems.ToList().ForEach(s => s.IsMultiSelected = false);
            selectedItems.Clear();
            if (selectedItem != null)
            {
                selectedItem.IsMultiSelected = true;
                selectedItems.Add(selectedItem);
            }
            // the setter updates the properties
            XmlTreeViewModel.XmlTreeViewSelectionElementService.SelectedElement = selectedItem;
        }

        public async Task OnSelectedItemChangedAsync(XmlTreeModelElement selectedItem)
        {
            await DispatcherHelper.ExecuteOnUiThreadAsyncSupportTestingAsync(() => OnSelectedItemChanged(selectedItem));
        }

        /// <summary>
        /// Builds the attribute and resource list again for the selected elements.
        /// </summary>
        public void UpdateProperties()
        {
            var selectedItems = XmlTreeViewModel.XmlTreeViewService.XmlTreeViewSelectionService.SelectedItems.ToList();
            var selectedElement = XmlTreeViewModel.XmlTreeViewSelectionElementService.SelectedElement;
            var attributes = new List<IAttributeContainerViewModel>();

            if (selectedElement?.Element != null && selectedElement.ProjectConfig?.XmlModel != null)
            {
                if (!selectedItems.Contains(selectedElement))
                {
                    selectedItems.Add(selectedElement);
                }
                foreach (var attribute in selectedElement.ProjectConfig.XmlModel.GetSchemaAttributes(selectedElement.Element))
                {
                    attributes.Add(XmlTreeViewModel.XmlTreeViewService.CreateAttributeNodeViewModelAndSubscribeEvents(this, selectedItems, attribute, false));
                }
                foreach (var resourceName in selectedElement.PossibleResourcesNames)
                {
                    attributes.Add(XmlTreeViewModel.XmlTreeViewService.CreateResourceNodeViewModelAndSubscribeEvents(this, selectedItems, resourceName));
                }
            }

            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                AttributeAndResourceListViewModel.Attributes.OfType<System.IDisposable>().ToList().ForEach(a => a.Dispose());
                AttributeAndResourceListViewModel.Attributes.Clear();
                // attributes of one group stand together, in the order of their first appearance
                attributes.GroupBy(a => a.GroupName).SelectMany(g => g).ToList().ForEach(AttributeAndResourceListViewModel.Attributes.Add);
                AttributeAndResourceListViewModel.Attributes.ToList().ForEach(a => a.UpdateGroupProperties());
            });
            // the references to the selected element follow each selection (the reference list under the tree)
            XmlTreeViewModel.XmlTreeViewSelectionElementService.UpdateSelectedElementReferences();
        }

        /// <summary>
        /// True when the attribute is the first of its group in the list (the one that shows the group name).
        /// </summary>
        public bool IsFirstAttributeInGroup(IAttributeContainerViewModel attribute)
        {
            var first = AttributeAndResourceListViewModel.Attributes.FirstOrDefault(a => string.Equals(a.GroupName, attribute.GroupName));
            return first == attribute;
        }
    }
}
