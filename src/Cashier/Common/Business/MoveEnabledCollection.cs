/*
 * Keeps each SortItem's move flags in step with its position. Every collection change is first
 * reported through the base event, then every item's up, down and top flags are recomputed from
 * its index.
 */
using Cashier.Common.Model;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace Cashier.Common.Business
{
    public class MoveEnabledCollection<T> : ObservableCollection<T> where T : SortItem
    {
        public MoveEnabledCollection()
        {
        }
        public MoveEnabledCollection(IEnumerable<T> collection)
            : base(collection)
        {
        }

        public MoveEnabledCollection(List<T> list)
            : base(list)
        {
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            // This runs after the event handlers have returned, so a handler that reads the flags
            // during the event still sees the old values.
            UpdateMoveStates();
        }

        private void UpdateMoveStates()
        {
            for (var i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                // For example, with three items index 0 gets up false and down true, index 2 gets
                // down false, and a single item gets all three false.
                item.CanMoveUp = i > 0;
                item.CanMoveDown = i < Items.Count - 1;
                item.CanMoveTop = i > 0;
            }
        }
    }
}
