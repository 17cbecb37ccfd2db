/*
 * Code-behind for the invoice list. It opens the selected invoice for editing on Return or a left
 * double-click, and keeps the grid's sort column and direction in the local options store. Sorting
 * runs both ways through two matching switches. OnSortColumnChanged saves the user's choice as a
 * column enum and a direction. OnAttachViewModel runs when a BrowseInvoicesViewModel is attached,
 * reads both values back and applies them as a SortDescription. The attach hook also gives the
 * view model a way to select the grid's first row, and the detach hook removes it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DynamicData.Kernel;
using ZALDERIX.Data;
using static ZALDERIX.Data.PersistenceStores.LocalOptions;
using ZALDERIX.UX.Browse.Invoices.ViewModels;
using Xceed.Wpf.DataGrid;
using System.ComponentModel;
using InvoiceListOptions = ZALDERIX.Data.PersistenceStores.LocalOptions.Invoice.List;

namespace ZALDERIX.UX.Browse.Invoices.Views
{
    /// <summary>
    /// Interaction logic for BrowseInvoices.xaml
    /// </summary>
    public partial class BrowseInvoices : UserControl
    {
        public BrowseInvoices()
        {
            InitializeComponent();

            // This is handled in the tunneling preview phase, so this control sees Return before
            // the grid does. The focus check limits it to times when the grid or one of its cells
            // has keyboard focus. Nothing happens without an attached view model and a selected
            // invoice.
            PreviewKeyDown += (sender, args) =>
            {
                if (args.Key == Key.Return && dataGrid.IsKeyboardFocusWithin)
                {
                    if (DataContext is BrowseInvoicesViewModel vm)
                    {
                        if (vm.SelectedInvoice is InvoiceItemViewModel item)
                        {
                            UXHelpers.Invoke(item.ItemActionViewModel.EditCommand);
                        }
                    }
                }
            };

            // Every sort change the user makes is saved by OnSortColumnChanged.
            dataGrid.SortDirectionChanging += this.OnSortColumnChanged;

            // The detach callback clears the delegate, so a view model that outlives this view no
            // longer holds one that reaches into its grid.
            this.AttachViewModel<BrowseInvoicesViewModel>
            (
                onAttach: OnAttachViewModel,
                onDetach: vm => vm.CoerceSelectedItemFromView = null
            );
        }

        private void OnAttachViewModel(BrowseInvoicesViewModel vm)
        {
            vm.CoerceSelectedItemFromView = () => dataGrid.SelectedIndex = 0;

            InvoiceListOptions.Column? sortColumn;
            ColumnSortDirection? sortColumnPreference;

            // The context is disposed right after both reads. ValueOrDefault gives null for an
            // option that was never stored, and null matches no case below.
            using (var context = vm.LocalOnlyDataContextBuilder.GetLocalOnlyInstance())
            {
                sortColumn = context.LocalContext.LocalStore.Get(InvoiceListOptions.ColumnToSort).ValueOrDefault();
                sortColumnPreference = context.LocalContext.LocalStore.Get(InvoiceListOptions.ColumnSortDirection).ValueOrDefault();
            }

            // Only a stored Ascending or Descending becomes a sort direction. Anything else leaves
            // the grid unsorted here.
            var sortDirection = sortColumnPreference switch
            {
                ColumnSortDirection.Descending => ListSortDirection.Descending,
                ColumnSortDirection.Ascending => ListSortDirection.Ascending,
                _ => (ListSortDirection?)null
            };

            // Maps the stored column to a grid field name. These strings must stay identical to
            // those in OnSortColumnChanged, or a saved sort will not round-trip. For example,
            // AmountTotal maps to "Amount", which OnSortColumnChanged turns back into AmountTotal.
            var fieldName = sortColumn switch
            {
                InvoiceListOptions.Column.Number => "Number",
                InvoiceListOptions.Column.Type => "InvoiceKind",
                InvoiceListOptions.Column.EntryDate => "EntryDate",
                InvoiceListOptions.Column.OrderDate => "OrderDate",
                InvoiceListOptions.Column.DeliveryDate => "DeliveryDate",
                InvoiceListOptions.Column.CaseNumber => "CaseNumber",
                InvoiceListOptions.Column.PageCount => "Pages",
                InvoiceListOptions.Column.AmountTotal => "Amount",
                InvoiceListOptions.Column.AmountPaid => "AmountPaid",
                InvoiceListOptions.Column.AmountDue => "AmountDue",
                InvoiceListOptions.Column.BilledToName => "Name",
                InvoiceListOptions.Column.BilledToFirm => "FirmName",
                InvoiceListOptions.Column.BilledToLocation => "CityState",
                InvoiceListOptions.Column.Plaintiff => "Plaintiff",
                InvoiceListOptions.Column.Defendant => "Defendant",
                _ => (string)null,
            };

            if (fieldName != null && sortDirection.HasValue)
            {
                // If the grid is not yet bound to a DataGridCollectionView, one is built over
                // vm.Invoices and bound, so the sort description has a view to act on.
                if (!(dataGrid.ItemsSource is DataGridCollectionView collectionView))
                {
                    collectionView = new DataGridCollectionView(vm.Invoices);
                    dataGrid.ItemsSource = collectionView;
                }

                // Clearing first leaves exactly one sort key, the saved one.
                collectionView.SortDescriptions.Clear();
                collectionView.SortDescriptions.Add(new SortDescription(fieldName, sortDirection.Value));
            }
        }

        /// <summary>
        /// Runs while the grid's sort direction is changing, and records the next direction rather
        /// than the current one.
        /// </summary>
        private void OnSortColumnChanged(object sender, ColumnSortDirectionChangingEventArgs args)
        {
            var sortColumnPreference = args.NextSortDirection switch
            {
                SortDirection.Ascending => ColumnSortDirection.Ascending,
                SortDirection.Descending => ColumnSortDirection.Descending,
                _ => (ColumnSortDirection?)null
            };

            // An unknown field name gives null.
            var sortColumn = args.Column.FieldName switch
            {
                "Number" => InvoiceListOptions.Column.Number,
                "InvoiceKind" => InvoiceListOptions.Column.Type,
                "EntryDate" => InvoiceListOptions.Column.EntryDate,
                "OrderDate" => InvoiceListOptions.Column.OrderDate,
                "DeliveryDate" => InvoiceListOptions.Column.DeliveryDate,
                "CaseNumber" => InvoiceListOptions.Column.CaseNumber,
                "Pages" => InvoiceListOptions.Column.PageCount,
                "Amount" => InvoiceListOptions.Column.AmountTotal,
                "AmountPaid" => InvoiceListOptions.Column.AmountPaid,
                "AmountDue" => InvoiceListOptions.Column.AmountDue,
                "Name" => InvoiceListOptions.Column.BilledToName,
                "FirmName" => InvoiceListOptions.Column.BilledToFirm,
                "CityState" => InvoiceListOptions.Column.BilledToLocation,
                "Plaintiff" => InvoiceListOptions.Column.Plaintiff,
                "Defendant" => InvoiceListOptions.Column.Defendant,
                _ => (InvoiceListOptions.Column?)null,
            };

            if (DataContext is BrowseInvoicesViewModel vm)
            {
                // This using declaration disposes the context when the method returns, including
                // on the early return.
                using var context = vm.LocalOnlyDataContextBuilder.GetLocalOnlyInstance();

                // Both options are cleared together, so the store never holds a column without a
                // direction or the reverse. A next direction other than Ascending or Descending
                // therefore erases the saved sort.
                if (!sortColumnPreference.HasValue || !sortColumn.HasValue)
                {
                    context.LocalContext.LocalStore.Set(InvoiceListOptions.ColumnToSort, (InvoiceListOptions.Column?)null);
                    context.LocalContext.LocalStore.Set(InvoiceListOptions.ColumnSortDirection, (ColumnSortDirection?)null);
                    return;
                }

                context.LocalContext.LocalStore.Set(InvoiceListOptions.ColumnToSort, sortColumn);
                context.LocalContext.LocalStore.Set(InvoiceListOptions.ColumnSortDirection, sortColumnPreference);
            }
        }

        /// <summary>
        /// A left double-click runs the same edit command as Return, under the same view model and
        /// selection checks. Other mouse buttons are ignored.
        /// </summary>
        private void DataRow_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            if (e.ChangedButton == MouseButton.Left)
            {
                if (DataContext is BrowseInvoicesViewModel vm)
                {
                    if (vm.SelectedInvoice is InvoiceItemViewModel item)
                    {
                        UXHelpers.Invoke(item.ItemActionViewModel.EditCommand);
                    }
                }
            }
        }
    }
}
