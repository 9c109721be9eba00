/*
 * An ObservableCollection that adds many items with one change notification instead of one per
 * item. AddRange appends through the inner Items list, which raises no per-item events, then
 * announces Count, Item[] and a single Reset. Reset clears and refills the same way.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace GARSALOR.GridSupport
{ 
    public class SmartCollection<T> : ObservableCollection<T>
    {
        public SmartCollection() : base() { }

        public SmartCollection(IEnumerable<T> collection) : base(collection)
        {
        }

        public SmartCollection(List<T> list) : base(list)
        {
        }
        public void AddRange(IEnumerable<T> range)
        {
            foreach (var item in range)
            {
                this.Items.Add(item);
            }

            // Count and the indexer are announced as Add would, then one Reset. Reset is raised
            // even when the range is empty.
            this.OnPropertyChanged(new PropertyChangedEventArgs("Count"));
            this.OnPropertyChanged(new PropertyChangedEventArgs("Item[]"));
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        /// <summary>
        /// Listeners see only the final contents: the clear raises nothing by itself, so clearing
        /// and refilling produce just one Reset between them.
        /// </summary>
        public void Reset(IEnumerable<T> range)
        {
            this.Items.Clear();
            AddRange(range);
        }
    }
    }
