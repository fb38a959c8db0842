/*
 * Each action raises PropertyChanged for the indexer, then CollectionChanged with the matching
 * action. Remove and insert also announce Count first, because they change the number of items;
 * replace and move keep it and skip Count.
 */
using System.Collections.Specialized;

namespace Ixvetia.Shared.Common
{
    /// <summary>
    /// The notifications of single-item changes, run through UIAction like AddRangeAction and
    /// RefreshAction.
    /// </summary>
    public partial class AsyncBindableCollection<T>
    {
        /// <summary>
        /// index is the position the item held before it was removed.
        /// </summary>
        private void RemovedItemAction(T removedItem, int index)
        {
            this.OnPropertyChanged(COUNT_NAME);
            this.OnPropertyChanged(INDEXER_NAME);
            this.OnCollectionChanged(NotifyCollectionChangedAction.Remove, removedItem, index);
        }

        private void InsertedItemAction(T item, int index)
        {
            this.OnPropertyChanged(COUNT_NAME);
            this.OnPropertyChanged(INDEXER_NAME);
            this.OnCollectionChanged(NotifyCollectionChangedAction.Add, item, index);
        }

        /// <summary>
        /// item is the new value and orgItem the one it replaced at index.
        /// </summary>
        private void SetItemAction(T item, T orgItem, int index)
        {
            this.OnPropertyChanged(INDEXER_NAME);
            this.OnCollectionChanged(NotifyCollectionChangedAction.Replace, item, orgItem, index);
        }

        /// <summary>
        /// The new position comes before the old one, matching the order of the Move event's
        /// arguments.
        /// </summary>
        private void MoveItemAction(T item, int newIndex, int oldIndex)
        {
            this.OnPropertyChanged(INDEXER_NAME);
            this.OnCollectionChanged(NotifyCollectionChangedAction.Move, item, newIndex, oldIndex);
        }
    }
}
