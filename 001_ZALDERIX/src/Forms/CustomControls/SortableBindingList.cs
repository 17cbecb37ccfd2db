/*
 * A binding list that a DataGridView can sort by clicking a column header: items are ordered by
 * the column's property value, ascending or descending, with nulls first.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace ZALDERIX.Forms.CustomControls
{
    /// <summary>
    /// Sorts by reordering the list's own items in place. ApplySortCore orders them by the chosen
    /// property's value and records the property, direction and sorted flag that the Core overrides
    /// report back. A single Reset event then tells bound controls to redraw.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        /// <summary>
        /// Comparer.Default relies on IComparable and puts null before every value. It throws
        /// ArgumentException for values that can't be compared, such as an int and a string.
        /// </summary>
        private static readonly IComparer<object?> ValueComparer = Comparer<object?>.Create((a, b) => Comparer.Default.Compare(a, b));

        private bool _isSorted;
        private PropertyDescriptor? _sortProperty;
        private ListSortDirection _sortDirection;

        public SortableBindingList()
        {
        }

        public SortableBindingList(IEnumerable<T> items)
            : base(items.ToList())
        {
        }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => _isSorted;
        protected override PropertyDescriptor? SortPropertyCore => _sortProperty;
        protected override ListSortDirection SortDirectionCore => _sortDirection;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // OrderBy is stable, so two rows with an Amount of 50 keep their current relative
            // order; in a descending sort, nulls come last.
            var sorted = direction == ListSortDirection.Ascending
                ? Items.OrderBy(i => prop.GetValue(i), ValueComparer).ToList()
                : Items.OrderByDescending(i => prop.GetValue(i), ValueComparer).ToList();

            // Writing to Items directly skips BindingList's per-item change events, so only the
            // Reset below is raised.
            Items.Clear();
            foreach (var item in sorted)
            {
                Items.Add(item);
            }

            _sortProperty = prop;
            _sortDirection = direction;
            _isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // The items keep their last sorted order; only the recorded sort state is dropped, and
            // no change event is raised.
            _isSorted = false;
            _sortProperty = null;
        }
    }
}
