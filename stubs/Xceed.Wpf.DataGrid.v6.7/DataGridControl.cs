/*
 * Stand-in for Xceed DataGrid for WPF (Xceed.Wpf.DataGrid), built on WPF's DataGrid: rows are
 * DataRow containers, columns are Column (FieldName, Title, CellContentTemplate), AutoCreateColumns
 * and ReadOnly hand on to WPF's AutoGenerateColumns and IsReadOnly. A header click cycles a column
 * through ascending, descending and unsorted, and SortDirectionChanging tells the next direction
 * first. ExpandDetails/CollapseDetails show or hide an item's row details, now or when its row is
 * realised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]

namespace Xceed.Wpf.DataGrid
{
    public enum SortDirection
    {
        None,
        Ascending,
        Descending
    }

    public class ColumnSortDirectionChangingEventArgs : EventArgs
    {
        public ColumnSortDirectionChangingEventArgs(Column column, SortDirection nextSortDirection)
        {
            Column = column;
            NextSortDirection = nextSortDirection;
        }

        public Column Column { get; }

        public SortDirection NextSortDirection { get; }
    }

    public class DataGridControl : System.Windows.Controls.DataGrid
    {
        private readonly ConditionalWeakTable<object, StrongBox<bool>> _detailsExpanded = new();

        public event EventHandler<ColumnSortDirectionChangingEventArgs> SortDirectionChanging;

        public bool AutoCreateColumns
        {
            get => AutoGenerateColumns;
            set => AutoGenerateColumns = value;
        }

        public bool ReadOnly
        {
            get => IsReadOnly;
            set => IsReadOnly = value;
        }

        public void ExpandDetails(object dataItem) => SetDetails(dataItem, true);

        public void CollapseDetails(object dataItem) => SetDetails(dataItem, false);

        private void SetDetails(object dataItem, bool expanded)
        {
            _detailsExpanded.AddOrUpdate(dataItem, new StrongBox<bool>(expanded));
            if (ItemContainerGenerator.ContainerFromItem(dataItem) is DataGridRow row)
            {
                row.DetailsVisibility = expanded ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        protected override DependencyObject GetContainerForItemOverride() => new DataRow();

        protected override void OnLoadingRow(DataGridRowEventArgs e)
        {
            base.OnLoadingRow(e);
            if (e.Row.Item is object item && _detailsExpanded.TryGetValue(item, out var expanded))
            {
                e.Row.DetailsVisibility = expanded.Value ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        protected override void OnAutoGeneratingColumn(DataGridAutoGeneratingColumnEventArgs e)
        {
            base.OnAutoGeneratingColumn(e);
            e.Column = new Column { FieldName = e.PropertyName, Title = e.Column.Header };
        }

        protected override void OnSorting(DataGridSortingEventArgs eventArgs)
        {
            var next = eventArgs.Column.SortDirection switch
            {
                null => SortDirection.Ascending,
                ListSortDirection.Ascending => SortDirection.Descending,
                _ => SortDirection.None,
            };

            if (eventArgs.Column is Column column)
            {
                SortDirectionChanging?.Invoke(this, new ColumnSortDirectionChangingEventArgs(column, next));
            }

            if (next == SortDirection.None)
            {
                // WPF's DataGrid only toggles; the third click clears the sort.
                eventArgs.Handled = true;
                Items.SortDescriptions.Clear();
                foreach (var c in Columns)
                {
                    c.SortDirection = null;
                }
                return;
            }

            base.OnSorting(eventArgs);
        }
    }

    /// <summary>The row container of a DataGridControl.</summary>
    public class DataRow : DataGridRow
    {
    }

    /// <summary>A column showing the item's FieldName value, through CellContentTemplate when one is set.</summary>
    public class Column : DataGridColumn
    {
        private string _fieldName;

        public string FieldName
        {
            get => _fieldName;
            set
            {
                _fieldName = value;
                SortMemberPath = value;
            }
        }

        public object Title
        {
            get => Header;
            set => Header = value;
        }

        public DataTemplate CellContentTemplate { get; set; }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var presenter = new ContentPresenter { ContentTemplate = CellContentTemplate };
            if (!string.IsNullOrEmpty(FieldName))
            {
                presenter.SetBinding(ContentPresenter.ContentProperty, new Binding(FieldName) { Mode = BindingMode.OneWay });
            }
            return presenter;
        }

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem) => GenerateElement(cell, dataItem);
    }

    /// <summary>A sortable view over an items source, for DataGridControl.ItemsSource.</summary>
    public class DataGridCollectionView : ListCollectionView
    {
        public DataGridCollectionView(IEnumerable collection)
            : base(collection as IList ?? collection.Cast<object>().ToList())
        {
        }
    }

    /// <summary>A run of cells that a SpannedCellSelector may merge.</summary>
    public class SpannedCellFragment
    {
        public SpannedCellFragment(object dataItem, object content)
        {
            DataItem = dataItem;
            Content = content;
        }

        public object DataItem { get; }

        public object Content { get; }
    }

    /// <summary>
    /// Decides which neighbouring cells merge and what the merged cell shows. This stand-in draws
    /// no spanned cells (WPF's DataGrid has none); the defaults merge nothing.
    /// </summary>
    public abstract class SpannedCellSelector
    {
        public virtual bool CanMerge(SpannedCellFragment x, SpannedCellFragment y) => false;

        public virtual object SelectContent(IEnumerable<SpannedCellFragment> fragments) => fragments.FirstOrDefault()?.Content;
    }
}
