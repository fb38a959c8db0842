using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    /// <summary>
    /// An observable collection that can be sorted in place; the view sees the items move.
    /// </summary>
    public class SortableObservableCollection<T> : ObservableCollection<T>
    {
        public void Sort(IComparer<T> comparer)
        {
            var sorted = this.OrderBy(i => i, comparer).ToList();
            for (int i = 0; i < sorted.Count; i++)
            {
                int oldIndex = IndexOf(sorted[i]);
                if (oldIndex != i)
                {
                    Move(oldIndex, i);
                }
            }
        }
    }
}
