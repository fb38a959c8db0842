/*
 * Collection<T> that applies each change at once on the calling thread but raises its change
 * events later on the UI thread through Caliburn.Micro's Execute.BeginOnUIThread. The overridden
 * insert, remove, set and move methods capture item and index before queuing, so each notification
 * describes the change as made, even if the list changes again first. AddRange, Clear and Refresh
 * queue one Count, Item[] and Reset notification instead of per-item events. IsNotifying switches
 * queuing off, and handlers live in two fields updated by lock-free compare-exchange loops.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;
using Caliburn.Micro;
using System;

namespace Ixvetia.Shared.Common
{
    /// <summary>
    /// http://social.msdn.microsoft.com/Forums/vstudio/en-US/3609e4d8-6f79-478e-a393-4d52031ef475/itemspropertychanged-argument-exception-occuring-while-modifying-observablecollection?forum=wpf
    /// </summary>
    public partial class AsyncBindableCollection<T> : Collection<T>, INotifyCollectionChanged, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing delegates for the two events; the On... methods read these directly, so a
        /// handler added through either interface or the protected event lands here.
        /// </summary>
        private PropertyChangedEventHandler m_propertyChangedEvent;
        private NotifyCollectionChangedEventHandler m_collectionChangedEvent;

        /// <summary>
        /// Starts true; when false, changes still happen but no notification is queued, and Refresh
        /// does nothing.
        /// </summary>
        private bool m_isNotifying = true;

        private const string COUNT_NAME = "Count";

        /// <summary>
        /// Property name that tells bindings indexed values changed; it is raised alongside Count
        /// for bulk changes.
        /// </summary>
        private const string INDEXER_NAME = "Item[]";

        /// <summary>
        /// Initializes a new instance of the <see cref="T:System.Collections.ObjectModel.Collection`1"/> class.
        /// </summary>
        public AsyncBindableCollection()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:System.Collections.ObjectModel.Collection`1"/> class with the items of the specified collection.
        /// </summary>
        /// <param name="collection">The items that are copied into the new collection.</param><exception cref="T:System.ArgumentNullException">collection is null.</exception>
        public AsyncBindableCollection(IEnumerable<T> collection) {
            // Items are copied through CopyFrom, which adds to the inner list directly, so
            // construction queues no notifications.
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }

            this.CopyFrom(collection);
        }

        /// <summary>
        /// Explicit interface event forwards to the protected virtual event, so subscriptions made
        /// through the interface use the compare-exchange logic below.
        /// </summary>
        event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
        {
            add
            {
                PropertyChanged += value;
            }
            remove
            {
                PropertyChanged -= value;
            }
        }

        protected virtual event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler current;

                PropertyChangedEventHandler oldValue;

                do
                {
                    oldValue = (current = this.m_propertyChangedEvent);

                    // Delegate.Combine returns a new multicast delegate rather than changing
                    // current, so the field can be swapped in one atomic step.
                    PropertyChangedEventHandler newValue = (PropertyChangedEventHandler)Delegate.Combine(current, value);

                    // CompareExchange stores newValue only if the field still holds current, and
                    // returns what it found. If another thread subscribed in between, the returned
                    // value differs from oldValue and the loop retries with the fresh list, so no
                    // subscription is lost.
                    current = System.Threading.Interlocked.CompareExchange(ref this.m_propertyChangedEvent, newValue, current);

                }
                while ((object)current != (object)oldValue);//.Equals doesn't work
            }
            remove
            {
                PropertyChangedEventHandler current;

                PropertyChangedEventHandler oldValue;

                do
                {
                    oldValue = (current = this.m_propertyChangedEvent);

                    // Same retry loop as add; removing a handler that is not subscribed leaves the
                    // list unchanged, and the exchange still succeeds.
                    PropertyChangedEventHandler newValue = (PropertyChangedEventHandler)Delegate.Remove(current, value);

                    current = System.Threading.Interlocked.CompareExchange(ref this.m_propertyChangedEvent, newValue, current);

                }
                while ((object)current != (object)oldValue);//.Equals doesn't work
            }
        }

        event NotifyCollectionChangedEventHandler INotifyCollectionChanged.CollectionChanged
        {
            add
            {
                CollectionChanged += value;
            }
            remove
            {
                CollectionChanged -= value;
            }
        }

        /// <summary>
        /// Uses the same lock-free add and remove loop as PropertyChanged, on
        /// m_collectionChangedEvent.
        /// </summary>
        protected virtual event NotifyCollectionChangedEventHandler CollectionChanged
        {
            add
            {
                NotifyCollectionChangedEventHandler current;

                NotifyCollectionChangedEventHandler oldValue;

                do
                {
                    oldValue = (current = this.m_collectionChangedEvent);

                    NotifyCollectionChangedEventHandler newValue = (NotifyCollectionChangedEventHandler)Delegate.Combine(current, value);

                    current = System.Threading.Interlocked.CompareExchange(ref this.m_collectionChangedEvent, newValue, current);

                }
                while ((object)current != (object)oldValue);//.Equals doesn't work
            }
            remove
            {
                NotifyCollectionChangedEventHandler current;

                NotifyCollectionChangedEventHandler oldValue;

                do
                {
                    oldValue = (current = this.m_collectionChangedEvent);

                    NotifyCollectionChangedEventHandler newValue = (NotifyCollectionChangedEventHandler)Delegate.Remove(current, value);

                    current = System.Threading.Interlocked.CompareExchange(ref this.m_collectionChangedEvent, newValue, current);

                }
                while ((object)current != (object)oldValue);//.Equals doesn't work
            }
        }

        /// <summary>
        /// Turning this back on sends nothing for changes made while it was off; call Refresh
        /// afterwards to make bindings reload.
        /// </summary>
        public bool IsNotifying
        {
            get { return m_isNotifying; }
            set { m_isNotifying = value; }
        }

        /// <summary>
        /// CopyFrom appends through the inner Items list, bypassing InsertItem, so adding three
        /// items queues one Count, one Item[] and one Reset notification instead of three Add
        /// events. A null collection adds nothing and still queues the reset.
        /// </summary>
        public void AddRange(IEnumerable<T> collection)
        {
            this.CopyFrom(collection);
            if (this.IsNotifying)
            {
                this.UIAction(() => AddRangeAction());
            }
        }

        public void Move(int oldIndex, int newIndex)
        {
            this.MoveItem(oldIndex, newIndex);
        }

        public void Refresh()
        {
            if (this.IsNotifying)
            {
                this.UIAction(() => RefreshAction());
            }
        }

        /// <summary>
        /// Enumerates the source once, adding each element in order to the end of the inner list.
        /// </summary>
        private void CopyFrom(IEnumerable<T> collection)
        {
            IList<T> items = this.Items;
            if (collection != null && items != null)
            {
                using (IEnumerator<T> enumerator = collection.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        T current = enumerator.Current;
                        items.Add(current);
                    }
                }
            }
        }

        /// <summary>
        /// Collection&lt;T&gt;.Clear calls this; the emptied list is announced through Refresh as a
        /// Reset, which is skipped while IsNotifying is false.
        /// </summary>
        protected override void ClearItems()
        {
            base.ClearItems();
            this.Refresh();
        }


        protected override void RemoveItem(int index)
        {
            // The item is read before removal because afterwards this index holds the next
            // element; the closure keeps item and index for the queued notification.
            T removedItem = this[index];
            base.RemoveItem(index);

            if (this.IsNotifying)
            {
                this.UIAction(() => this.RemovedItemAction(removedItem, index));
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);

            if (this.IsNotifying)
            {
                this.UIAction(() => InsertedItemAction(item, index));
            }
        }

        protected override void SetItem(int index, T item)
        {
            // Keeps the replaced item so the queued notification can report both the old and new
            // values.
            T orgItem = this[index];

            base.SetItem(index, item);

            if (this.IsNotifying)
            {
                this.UIAction(() => SetItemAction(item, orgItem, index));
            }
        }

        protected virtual void MoveItem(int oldIndex, int newIndex)
        {
            // Removal and reinsertion call the base methods, not the overrides, so a move queues
            // only MoveItemAction instead of a remove and an insert. Example: moving index 0 to 2
            // in [a,b,c] removes a to give [b,c], then inserts at 2 to give [b,c,a].
            T removedItem = this[oldIndex];

            base.RemoveItem(oldIndex);
            base.InsertItem(newIndex, removedItem);

            if (this.IsNotifying)
            {
                this.UIAction(() => MoveItemAction(removedItem, newIndex, oldIndex));
            }
        }

        /// <summary>
        /// Raises synchronously on whatever thread calls it; the *Action methods reach it only
        /// inside UIAction, so there it runs on the UI thread.
        /// </summary>
        protected virtual void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            if (this.m_collectionChangedEvent != null)
                this.m_collectionChangedEvent(this, e);
        }

        protected virtual void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            if (this.m_propertyChangedEvent != null)
                this.m_propertyChangedEvent(this, e);
        }

        private void OnPropertyChanged(string propertyName)
        {
            this.OnPropertyChanged(new PropertyChangedEventArgs(propertyName));
        }

        private void OnCollectionChanged(NotifyCollectionChangedAction action, object item, int index)
        {
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item, index));
        }

        private void OnCollectionChanged(NotifyCollectionChangedAction action, object item, int index, int oldIndex)
        {
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, item, index, oldIndex));
        }

        private void OnCollectionChanged(NotifyCollectionChangedAction action, object newItem, object oldItem, int index)
        {
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(action, newItem, oldItem, index));
        }

        private void OnResetCollectionChanged()
        {
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Queues the raise on the UI thread instead of raising here.
        /// </summary>
        protected virtual void OnCollectionChangedAsync(NotifyCollectionChangedEventArgs e) {
            if (this.m_collectionChangedEvent != null)
            {
                UIAction(() => {m_collectionChangedEvent(this, e);});
            }
        }

        protected virtual void OnPropertyChangedAsync(PropertyChangedEventArgs e) {
            if (this.m_propertyChangedEvent != null)
            {
                UIAction(() => { m_propertyChangedEvent(this, e); });
            }
        }

        private void OnPropertyChangedAsync(string propertyName)
        {
            this.OnPropertyChangedAsync(new PropertyChangedEventArgs(propertyName));
        }

        private void OnCollectionChangedAsync(NotifyCollectionChangedAction action, object item, int index)
        {
            this.OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(action, item, index));
        }

        private void OnCollectionChangedAsync(NotifyCollectionChangedAction action, object item, int index, int oldIndex)
        {
            this.OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(action, item, index, oldIndex));
        }

        private void OnCollectionChangedAsync(NotifyCollectionChangedAction action, object newItem, object oldItem, int index)
        {
            this.OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(action, newItem, oldItem, index));
        }

        private void OnResetCollectionChangedAsync()
        {
            this.OnCollectionChangedAsync(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Every queued notification in the class passes through here, so overriding it changes how
        /// all of them are dispatched.
        /// </summary>
        protected virtual void UIAction(Action action)
        {
            Execute.BeginOnUIThread(() => { action(); });
        }

        /// <summary>
        /// Count and Item[] go first so bindings to those properties update, then Reset tells list
        /// views to reload every item.
        /// </summary>
        private void AddRangeAction()
        {
            this.OnPropertyChanged(COUNT_NAME);
            this.OnPropertyChanged(INDEXER_NAME);
            this.OnResetCollectionChanged();
        }

        private void RefreshAction()
        {
            this.OnPropertyChanged(COUNT_NAME);
            this.OnPropertyChanged(INDEXER_NAME);
            this.OnResetCollectionChanged();
        }
    }
}
