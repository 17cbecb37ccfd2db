/*
 * Code-behind for the time-attendance grid. When a BrowseTimeAttendanceViewModel becomes the
 * DataContext, it restores a saved sort from the local options store, waits for the grid to load,
 * initializes the view model and attaches ExpandHearingsCache to the display options'
 * ExpandHearingsChanged observable. As rows receive day view models, days with hearing items are
 * expanded or collapsed according to the cached flag, using background tasks that retry on the
 * dispatcher. Sort changes in the grid are written back to the same two store keys, so the sort
 * survives reloads. Double-click or Enter on a row opens editing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DynamicData.Kernel;
using Xceed.Wpf.DataGrid;
using ZALDERIX.Data;
using static ZALDERIX.Data.PersistenceStores.LocalOptions;
using static ZALDERIX.Data.PersistenceStores.LocalOptions.TimeAttendance.List;
using Column = ZALDERIX.Data.PersistenceStores.LocalOptions.TimeAttendance.List.Column;
using ZALDERIX.UX.Browse.TimeAttendance.ViewModels;

namespace ZALDERIX.UX.Browse.TimeAttendance.Views
{
    /// <summary>
    /// Interaction logic for BrowseTimeAttendance.xaml
    /// </summary>
    public partial class BrowseTimeAttendance
    {
        /// <summary>
        /// Each enqueue in DataRow_DataContextChanged is paired with one Dequeue at the end of
        /// ExpandDay or CollapseDay, so the count matches pending operations. Every access locks
        /// the queue because those methods finish on pool threads.
        /// </summary>
        private Queue<Func<Task>> ExpansionQueue { get; }
        /// <summary>
        /// Holds the latest expand-hearings flag so the row handler can read it synchronously.
        /// </summary>
        private FacadeValueCache<bool> ExpandHearingsCache { get; } = new FacadeValueCache<bool>();

        #region Constructors
        public BrowseTimeAttendance()
        {
            this.InitializeComponent();
            ExpansionQueue = new Queue<Func<Task>>();

            // Subscribed before any DataContext arrives, so every user sort change is persisted.
            this.dataGrid.SortDirectionChanging += this.GridSortDirectionChanging;

            this.DataContextChanged += async (s, e) =>
            {
                // Any other DataContext type, including null, is ignored.
                if (e.NewValue is BrowseTimeAttendanceViewModel vm)
                {
                    ZALDERIX.Data.PersistenceStores.LocalOptions.TimeAttendance.List.Column? columnToSort;
                    ZALDERIX.Data.PersistenceStores.LocalOptions.ColumnSortDirection? sortDirection;
                    // The local-only context is disposed right after reading. ValueOrDefault
                    // yields null for a missing key.
                    using (var dc = vm.LocalOnlyDataContextBuilder.GetLocalOnlyInstance())
                    {
                        columnToSort = dc.LocalContext.LocalStore.Get(ColumnToSort).ValueOrDefault();
                        sortDirection = dc.LocalContext.LocalStore.Get(ZALDERIX.Data.PersistenceStores.LocalOptions.TimeAttendance.List.ColumnSortDirection).ValueOrDefault();
                    }

                    // Any stored value other than Ascending or Descending maps to null, which
                    // skips restoring the sort.
                    var listSortDirection = sortDirection switch
                    {
                        ZALDERIX.Data.PersistenceStores.LocalOptions.ColumnSortDirection.Ascending => (ListSortDirection?)ListSortDirection.Ascending,
                        ZALDERIX.Data.PersistenceStores.LocalOptions.ColumnSortDirection.Descending => ListSortDirection.Descending,
                        _ => (ListSortDirection?)null,
                    };
                    // Only the Date column is recognised. For example, a stored Date with
                    // Descending becomes a sort on "Date", descending.
                    var propertyName = columnToSort switch
                    {
                        ZALDERIX.Data.PersistenceStores.LocalOptions.TimeAttendance.List.Column.Date => nameof(DayItemViewModel.Date),
                        _ => (string)null,
                    };

                    if (propertyName != null && listSortDirection.HasValue)
                    {
                        var view = this.dataGrid.ItemsSource as DataGridCollectionView;

                        // If the ItemsSource has not been set via bindings, do so here in code.
                        if (view == null)
                        {
                            // Wraps vm.Days in a DataGridCollectionView so that sort descriptions
                            // can be applied to it.
                            view = view ?? new DataGridCollectionView(vm.Days);
                            this.dataGrid.ItemsSource = view;
                        }

                        // Clearing first leaves the restored sort as the only one.
                        view.SortDescriptions.Clear();
                        view.SortDescriptions.Add(new SortDescription(propertyName, listSortDirection.Value));
                    }

                    // Polls every 100 ms, so InitializeAsync runs only once the grid has loaded.
                    while (!this.dataGrid.IsLoaded)
                    {
                        await Task.Delay(100);
                    }

                    await vm.InitializeAsync();

                    // Attach ReactiveUI observables.
                    this.ExpandHearingsCache.Attach(vm.ActionBarViewModel.DisplayOptionsViewModel.ExpandHearingsChanged);
                }
            };
        }
        #endregion Constructors

        #region Private Methods
        private void DataRow_Loaded(object sender, RoutedEventArgs e)
        {
            var dataRow = (DataRow)sender;
            // A row can load more than once. Removing before adding keeps it to one subscription.
            dataRow.DataContextChanged -= this.DataRow_DataContextChanged;
            dataRow.DataContextChanged += this.DataRow_DataContextChanged;
        }

        private void DataRow_DataContextChanged(object s, DependencyPropertyChangedEventArgs ev)
        {
            // Only days with at least one hearing item are touched. The null check guards the Any
            // call.
            if
            (
                (ev.NewValue is DayItemViewModel dayItemVm)
                &&
                (dayItemVm.HearingItems is not null)
                &&
                (dayItemVm.HearingItems.Any())
            )
            {
                if (this.ExpandHearingsCache.GetValue())
                {
                    lock (this.ExpansionQueue)
                    {
                        this.ExpansionQueue.Enqueue(()=>this.ExpandDay(dayItemVm));
                    }
                    // The enqueue above must happen before the task starts, because the task
                    // dequeues when it finishes.
                    var fireAndForget = Task.Run(()=>this.ExpandDay(dayItemVm));
                }
                else
                {
                    lock (this.ExpansionQueue)
                    {
                        this.ExpansionQueue.Enqueue(()=>this.CollapseDay(dayItemVm));
                    }
                    var fireAndForget = Task.Run(()=>this.CollapseDay(dayItemVm));
                }
            }
        }

        /// <summary>
        /// Retries ExpandDetails on the UI thread until it succeeds. On InvalidOperationException
        /// it gives up if the grid no longer holds the day, and otherwise waits 50 ms. Either way,
        /// it then dequeues one entry.
        /// </summary>
        private async Task ExpandDay(DayItemViewModel dayItemVm)
        {
            var keepTrying = true;
            while (keepTrying)
            {
                try
                {
                    this.Dispatcher.Invoke(() => this.dataGrid.ExpandDetails(dayItemVm));
                    keepTrying = false;
                }
                catch (InvalidOperationException)
                {
                    // Items belongs to the UI thread, so the membership check is marshalled too.
                    if (!this.Dispatcher.Invoke(() => this.dataGrid.Items.Contains(dayItemVm)))
                    {
                        keepTrying = false;
                    }
                    else
                    {
                        await Task.Delay(50);
                    }
                }
            }
            lock (this.ExpansionQueue)
            {
                this.ExpansionQueue.Dequeue();
            }
        }

        /// <summary>
        /// Mirrors ExpandDay but calls CollapseDetails, with the same retry, give-up and dequeue
        /// rules.
        /// </summary>
        private async Task CollapseDay(DayItemViewModel dayItemVm)
        {
            var keepTrying = true;
            while (keepTrying)
            {
                try
                {
                    this.Dispatcher.Invoke(() => this.dataGrid.CollapseDetails(dayItemVm));
                    keepTrying = false;
                }
                catch (InvalidOperationException)
                {
                    if (!this.Dispatcher.Invoke(() => this.dataGrid.Items.Contains(dayItemVm)))
                    {
                        keepTrying = false;
                    }
                    else
                    {
                        await Task.Delay(50);
                    }
                }
            }
            lock (this.ExpansionQueue)
            {
                this.ExpansionQueue.Dequeue();
            }
        }

        private void DataRow_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // No-op when the DataContext is not the browse view model.
            var vm = this.DataContext as BrowseTimeAttendanceViewModel;
            vm?.ShowEdit();
        }

        private void DataRow_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only Enter opens editing. The event is not marked handled, so the key still reaches
            // the grid.
            if (e.Key == Key.Enter)
            {
                var vm = this.DataContext as BrowseTimeAttendanceViewModel;
                vm?.ShowEdit();
            }
        }
        #endregion Private Methods
        
        private void GridSortDirectionChanging(object sender, ColumnSortDirectionChangingEventArgs args)
        {
            // Any other next direction, such as clearing the sort, maps to null.
            var newDirection = args.NextSortDirection switch
            {
                SortDirection.Ascending => (ZALDERIX.Data.PersistenceStores.LocalOptions.ColumnSortDirection?)ZALDERIX.Data.PersistenceStores.LocalOptions.ColumnSortDirection.Ascending,
                SortDirection.Descending => ZALDERIX.Data.PersistenceStores.LocalOptions.ColumnSortDirection.Descending,
                _ => (ZALDERIX.Data.PersistenceStores.LocalOptions.ColumnSortDirection?)null,
            };

            // Only the Date field maps to a stored column. Every other field yields null.
            var column = args.Column.FieldName switch
            {
                nameof(DayItemViewModel.Date) => (Column?)Column.Date,
                _ => null,
            };

            if (this.DataContext is BrowseTimeAttendanceViewModel dataContext)
            {
                using (var dc = dataContext.LocalOnlyDataContextBuilder.GetLocalOnlyInstance())
                {
                    // If either value is null, both keys are cleared so the restore in the
                    // constructor finds nothing. For example, sorting Date descending stores
                    // Column.Date and Descending, and sorting another column clears both keys.
                    if (newDirection == null || column == null)
                    {
                        dc.LocalContext.LocalStore.Set(ColumnToSort, null);
                        dc.LocalContext.LocalStore.Set(ZALDERIX.Data.PersistenceStores.LocalOptions.TimeAttendance.List.ColumnSortDirection, null);
                    }
                    else
                    {
                        dc.LocalContext.LocalStore.Set(ColumnToSort, column);
                        dc.LocalContext.LocalStore.Set(ZALDERIX.Data.PersistenceStores.LocalOptions.TimeAttendance.List.ColumnSortDirection, newDirection);
                    }
                }
            }
        }
    }
}
