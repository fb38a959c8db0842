/*
 * Tree node used for the projects, services, layers and fields of the missing-index check. Warning
 * and error state can be set on a node directly or derived from its children. Update raises change
 * notifications down through the subtree, and UpdateTreeRecursive starts that refresh from the
 * root.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Component.MissingSearchfieldIndices.Model
{
    public class TreeItem : Screen
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }

        public bool IsItemInViewExpanded { get; set; }
        public override string DisplayName { get { return Type + " " + Name; } }
        public bool IsMissingFieldWarning { get; set; }

        private bool? _IsMissingFieldIndexWarning = null;

        /// <summary>
        /// Null means unset, and the value is then true if any child reports true. A node with no
        /// children reports false. A value that has been set, true or false, overrides the
        /// children.
        /// </summary>
        public bool? IsMissingFieldIndexWarning 
        { 
            get
            {
                return (_IsMissingFieldIndexWarning != null) ? _IsMissingFieldIndexWarning : Children.Any(c => c.IsMissingFieldIndexWarning == true);
            }
            set
            {
                _IsMissingFieldIndexWarning = value; 
            }
        }

        public TreeItem ParentItem { get; set; }

        private string _ErrorMessage = null;

        /// <summary>
        /// With no message of its own, a node returns the first non-empty child message, prefixed
        /// with the localised sub-element text and a newline unless it already contains that text.
        /// For example, field error E shows on its layer as prefix, newline, E, and passes to the
        /// service unchanged, so the prefix is not repeated at each level.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                if (string.IsNullOrEmpty(_ErrorMessage))
                {
                    var err = Children.FirstOrDefault(c => !string.IsNullOrEmpty(c.ErrorMessage))?.ErrorMessage;
                    if (!string.IsNullOrEmpty(err) && !err.Contains(GlobalisationHelper.LocaliseString("MISSING_INDICES_SUBELEMENT")))
                    {
                        return GlobalisationHelper.LocaliseString("MISSING_INDICES_SUBELEMENT") + "\n" + err;
                    }

                    return err ?? "";
                }

                return _ErrorMessage;
            }
            internal set { _ErrorMessage = value;  }
        }

        public bool IsService { get; set; } = false;


        /// <summary>
        /// Climbs to the root so the whole tree is refreshed, not just this node's subtree.
        /// </summary>
        public void UpdateTreeRecursive()
        {
            if (ParentItem != null)
            {
                ParentItem.UpdateTreeRecursive();
            }
            else
            {
                Update();
            }
        }

        public void Update()
        {
            NotifyOfPropertyChange(() => ErrorMessage);
            NotifyOfPropertyChange(() => IsMissingFieldIndexWarning);
            Children.ToList().ForEach(c => c.Update());
        }

        public ObservableCollection<TreeItem> Children { get; set; } = new ObservableCollection<TreeItem>();
    }
}
