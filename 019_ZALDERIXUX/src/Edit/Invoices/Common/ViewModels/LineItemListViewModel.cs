/*
 * Holds one child view model per invoice line item, rebuilt in full on each Load. Children come
 * from an optional resolver supplied at construction, or from LineItemViewModel.FromLineItem when
 * the resolver is absent or returns null. Each child is registered with this list's change
 * tracking.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive.Linq;

using DynamicData;

using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.UX.Edit.Invoices.Common.ViewModels
{
    public sealed class LineItemListViewModel : UXViewModel, ITracksChanges
    {
        // Backing fields
        private readonly Func<ILineItem, LineItemViewModel> _itemResolver;

        #region Properties
        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();
        public ObservableCollection<LineItemViewModel> Items { get; }
        #endregion

        public LineItemListViewModel(Func<ILineItem, LineItemViewModel> itemResolver = null)
        {
            Items = new ObservableCollection<LineItemViewModel>();
            _itemResolver = itemResolver;
        }

        public void Load(IObservableList<ILineItem> lineItems)
        {
            // Clean out old vms first
            foreach (var oldItem in Items)
                oldItem.DisposableTracker.Dispose();
            Items.Clear();

            // Add in the new ones
            foreach (var lineItem in lineItems.Items)
            {
                var vm = _itemResolver?.Invoke(lineItem) ?? LineItemViewModel.FromLineItem(lineItem);
                Items.Add(vm);

                vm.TrackViewModelChanges(this);
            }
        }
    }
}
