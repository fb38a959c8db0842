/*
 * A WPF control that loads its XAML, and a view model listing attribute containers.
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    using System.Collections.ObjectModel;
    using System.Windows.Controls;

    public partial class AttributeAndResourceListView : UserControl
    {
        public AttributeAndResourceListView()
        {
            InitializeComponent();
        }
    }

    public class AttributeAndResourceListViewModel
    {
        /// <summary>
        /// Starts empty; adding or removing items raises collection notifications, but replacing
        /// the whole collection raises none.
        /// </summary>
        public ObservableCollection<IAttributeContainerViewModel> Attributes { get; set; } = new ObservableCollection<IAttributeContainerViewModel>();
    }
}
