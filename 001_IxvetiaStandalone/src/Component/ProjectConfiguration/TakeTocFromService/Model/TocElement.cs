/*
 * Builds a tree of table-of-contents nodes whose selection decides which children are shown. Each
 * node keeps every child in Children and mirrors them into the observable FilteredChildren, which
 * is emptied when the node is deselected. AddChildren links a child to its parent, so Parents can
 * walk up the chain. Selection changes and additions rebuild the filtered list on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.TakeTocFromService.Model
{
    public class TocElement : PropertyChangedBase
    {
        /// <summary>
        /// Holds three states, true, null and false, and StateTooltip returns a different localised
        /// legend for each.
        /// </summary>
        private bool? _IsSelected;

        private bool _IsExisting;

        public bool IsTable { get; private set; }

        public Dictionary<string, string> OldValuesFromXml { get; set; }

        public bool? IsSelected
        {
            get => _IsSelected;

            // Rebuilds FilteredChildren and refreshes the tooltip, but raises no change
            // notification for IsSelected itself.
            set
            {
                _IsSelected = value;

                RefreshFilteredChildren();
                NotifyOfPropertyChange(() => StateTooltip);
            }
        }

        public string StateTooltip
        {
            get
            {
                if (IsSelected == true)
                    return GlobalisationHelper.LocaliseString("TOC_SYNCHRONISATION_CHOICE_LEGEND_TAKEVISIBLE");

                if (IsSelected == null)
                    return GlobalisationHelper.LocaliseString("TOC_SYNCHRONISATION_CHOICE_LEGEND_TAKEINVISIBLE");

                return GlobalisationHelper.LocaliseString("TOC_SYNCHRONISATION_CHOICE_LEGEND_DONTTAKE");
            }
        }

        public TocElement Parent { get; set; }

        public string Name { get; set; }

        public string LayerId { get; set; }

        public bool IsExisting
        {
            get { return _IsExisting; }
            set
            {
                _IsExisting = value;
                NotifyOfPropertyChange(() => IsExisting);
            }
        }

        public bool IsExpanded { get; set; }

        public bool IsGroupLayer { get; set; }

        public bool IsLayerVisible { get; set; }

        /// <summary>
        /// Builds a new list on every read, nearest ancestor first. For example, if C sits under B
        /// and B under A, C.Parents is [B, A], and a root node returns an empty list.
        /// </summary>
        public List<TocElement> Parents
        {
            get
            {
                return Parent == null
                    ? new List<TocElement>()
                    : new List<TocElement> { Parent }.Concat(Parent.Parents).ToList();
            }
        }

        public List<TocElement> ThisAndParents
        {
            get { return new List<TocElement> { this }.Concat(Parents).ToList(); }
        }

        /// <summary>
        /// The getter always returns true, and the setter ignores its value and only raises the
        /// notification.
        /// </summary>
        public bool IsItemInViewExpanded
        {
            get { return true; }
            set { NotifyOfPropertyChange(() => IsItemInViewExpanded); }
        }

        public ObservableCollection<TocElement> FilteredChildren { get; private set; } =
            new ObservableCollection<TocElement>();

        public List<TocElement> Children { get; set; } = new List<TocElement>();

        public TocElement(string name, bool isExpanded, bool isLayerVisible, string layerId, bool? isSelected, bool isGroupLayer, bool isTable)
        {
            IsTable = isTable;
            IsLayerVisible = isLayerVisible;
            // Keeps only the last segment after "//", so "Group//Roads" becomes "Roads". A name
            // made only of separators, or an empty name, leaves Name null.
            Name = name.Split(new [] { "//" }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();
            IsExpanded = isExpanded;
            LayerId = layerId;
            // This goes through the property setter, so FilteredChildren is filled here. Children
            // already exists from its initializer at this point.
            IsSelected = isSelected;
            IsGroupLayer = isGroupLayer;
            OldValuesFromXml = new Dictionary<string, string>();
        }

        /// <summary>
        /// When IsSelected is false the filtered list stays empty, hiding the children. When it is
        /// true or null, every child is shown.
        /// </summary>
        public void RefreshFilteredChildren()
        {
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                FilteredChildren.Clear();

                if (IsSelected != false)
                {
                    Children.ForEach(c => FilteredChildren.Add(c));
                }
            }, false);
        }

        public void AddChildren(TocElement child)
        {
            // Setting Parent first is what lets Parents and ThisAndParents reach this node from
            // the child.
            child.Parent = this;
            Children.Add(child);

            RefreshFilteredChildren();
        }
    }
}
