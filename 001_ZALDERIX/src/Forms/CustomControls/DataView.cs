/*
 * Extends the grid into a read-only list with single full-row selection, bound to a
 * SortableBindingList of IIdentifiable items, and treats column 0 as the hidden Id. Callers
 * bracket a reload with StartRefresh and EndRefresh. StartRefresh records the sort direction and
 * the selected Id. EndRefresh sorts again on the same column, or on column 1, and reselects that
 * Id. The _nextRefreshStep field enforces that order, and a typed character jumps to the next row
 * whose text in the search column starts with it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using ZALDERIX;
using ZALDERIX.Data;

namespace ZALDERIX.Forms.CustomControls
{
    public class DataView : DataGridView
    {
        /// <summary>
        /// Direction recorded by StartRefresh; EndRefresh sorts with this value, not with the
        /// grid's SortOrder after the reload.
        /// </summary>
        private ListSortDirection _direction;

        // state used for refreshing data list
        private enum RefreshStep
        {
            Start,
            Stop
        }

        /// <summary>
        /// Tells whether StartRefresh or EndRefresh may run next; calling the other one throws
        /// InvalidOperationException.
        /// </summary>
        private RefreshStep _nextRefreshStep;
        /// <summary>
        /// Id that was selected when StartRefresh ran, or null if no row was selected.
        /// </summary>
        private int? _selectedId;

        public DataView()
        {
            RowHeadersVisible = false;
            AllowUserToAddRows = false;
            AllowUserToDeleteRows = false;
            AllowUserToOrderColumns = false;
            AllowUserToResizeColumns = true;
            AllowUserToResizeRows = false;
            MultiSelect = false;
            ReadOnly = true;
            SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            _nextRefreshStep = RefreshStep.Start;
            DoubleBuffered = true;

            KeyPress += DataView_KeyPress;
        }

        protected override void PaintBackground(Graphics graphics, Rectangle clipBounds, Rectangle gridBounds)
        {
            using var brush = new LinearGradientBrush(gridBounds, Color.FromArgb(-7494982), Color.FromArgb(-1840914),
                LinearGradientMode.Vertical);
            graphics.FillRectangle(brush, gridBounds);
        }

        private void DataView_KeyPress(object sender, KeyPressEventArgs e)
        {
            // With no sorted column, the search uses column 1, the first column after the hidden
            // Id.
            var columnIndex = SortedColumn?.Index ?? 1;

            var i = 0;
            // If the selected row already matches the key, the search starts after it, so pressing
            // 'a' again steps through the rows that start with A, ignoring case. The search does
            // not wrap: after the last match, nothing changes.
            if (SelectedRows.Count > 0 && (SelectedRows[0].Cells[columnIndex].Value?.ToString()
                    .StartsWith(e.KeyChar.ToString(), true, CultureInfo.InvariantCulture) ?? false))
            {
                i = SelectedRows[0].Index + 1;
            }

            for (; i < Rows.Count; i++)
            {
                if (Rows[i].Cells[columnIndex].Value?.ToString()
                        .StartsWith(e.KeyChar.ToString(), true, CultureInfo.InvariantCulture) ?? false)
                {
                    SelectRow(i);
                    return;
                }
            }
        }

        private void SelectRow(int index)
        {
            Rows[index].Selected = true;
            // Scrolls so the chosen row becomes the top visible row.
            FirstDisplayedScrollingRowIndex = index;
        }

        public void SetDataSource(object view)
        {
            var type = view.GetType();
            // Only a closed SortableBindingList<T> is accepted, and T must implement IIdentifiable
            // so that GetSelectedId can cast each bound item.
            if (!type.IsGenericType || type.GetGenericTypeDefinition() != typeof(SortableBindingList<>))
            {
                throw new ArgumentException(
                    $"collection must be of type {typeof(SortableBindingList<>).Name}", nameof(view));
            }

            if (!type.GetGenericArguments()[0].GetInterfaces().Contains(typeof(IIdentifiable)))
            {
                throw new ArgumentException("collection must host objects that implement IIdentifiable", nameof(view));
            }

            // Reuses an existing BindingSource. ResetBindings(true) also refreshes column metadata
            // when the item type changes.
            if (DataSource is BindingSource bindingSource)
            {
                bindingSource.DataSource = view;
                bindingSource.ResetBindings(true);
            }
            else
            {
                DataSource = new BindingSource { DataSource = view };
            }

            // Resets the refresh pair, so an EndRefresh directly after this call throws.
            _nextRefreshStep = RefreshStep.Start;
        }

        public int? GetSelectedId()
        {
            if (SelectedRows.Count == 0)
            {
                return null;
            }

            var item = SelectedRows[0];
            // This cast depends on SetDataSource having required IIdentifiable items.
            var identifiable = (IIdentifiable)item.DataBoundItem;
            return identifiable.Id;
        }

        public void SelectRecordById(int? id)
        {
            if (id == null)
            {
                return;
            }

            ClearSelection();

            // Matches on the Id in column 0. If no row matches, the first row is selected instead,
            // and an empty grid selects nothing.
            var row = Rows.Cast<DataGridViewRow>().FirstOrDefault(r => Convert.ToInt32(r.Cells[0].Value) == id);

            if (Rows.Count == 0) return;

            SelectRow(row?.Index ?? 0);
        }

        public void StartRefresh()
        {
            if (_nextRefreshStep == RefreshStep.Stop)
            {
                throw new InvalidOperationException("not expected to be called at this time");
            }

            Cursor.Current = Cursors.WaitCursor;
            SuspendLayout();

            // An unsorted grid falls back to ascending.
            switch (SortOrder)
            {
                case SortOrder.Ascending:
                    _direction = ListSortDirection.Ascending;
                    break;

                case SortOrder.Descending:
                    _direction = ListSortDirection.Descending;
                    break;

                default:
                    _direction = ListSortDirection.Ascending;
                    break;
            }

            _selectedId = GetSelectedId();
            _nextRefreshStep = RefreshStep.Stop;
        }

        public void EndRefresh()
        {
            if (_nextRefreshStep == RefreshStep.Start)
            {
                throw new InvalidOperationException("not expected to be called at this time");
            }

            // If Id 7 was selected before the reload, its row is found and selected again after
            // the sort, even if it moved.
            Columns[0].Visible = false; // hide the Id column
            Sort(SortedColumn ?? Columns[1], _direction);
            SelectRecordById(_selectedId);

            ResumeLayout();
            Cursor.Current = Cursors.Default;

            _nextRefreshStep = RefreshStep.Start;
        }
    }
}
