using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace GARSALOR.GridSupport
{ 
    /// <summary>
    /// Adds items in bulk and raises a single Reset notification instead of one Add notification
    /// per item.
    /// </summary>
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
                // Writing to Items directly skips the per-item notifications.
                this.Items.Add(item);
            }

            // Reset is raised even when the range is empty.
            this.OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Reset));
        }

        public void Reset(IEnumerable<T> range)
        {
            // The clear raises no notification of its own; AddRange's Reset covers it.
            this.Items.Clear();
            AddRange(range);
        }
    }
    }
