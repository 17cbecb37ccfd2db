/*
 * One CJA24 page-price line (original, first copy, additional copy): the page range, the rate
 * per page, the subtotal, the apportioned amount and the total claimed.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit.Invoices.Common.ViewModels;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    /// <summary>
    /// Binds one apportioned ranged line item to the screen: the base class carries the
    /// description, and this class carries the page range, the rate and the amounts derived from
    /// them.
    /// </summary>
    public sealed class CJA24LineItemViewModel : LineItemViewModel
    {
        /// <summary>
        /// PageStart, PageStop and Rate are writable and joined to this view model's change
        /// tracker; Pages and the three amounts are read-only facades left out of it, so only
        /// values the user can edit count as changes.
        /// </summary>
        private readonly PropertyFacade<int> _pageStart;
        private readonly PropertyFacade<int> _pageStop;
        private readonly ReadOnlyPropertyFacade<int> _pages;
        private readonly PropertyFacade<decimal> _rate;
        private readonly ReadOnlyPropertyFacade<decimal> _subtotal;
        private readonly ReadOnlyPropertyFacade<decimal> _apportionedAmount;
        private readonly ReadOnlyPropertyFacade<decimal> _total;

        public int PageStart
        {
            get => _pageStart.Value;
            set => _pageStart.Value = value;
        }

        public int PageStop
        {
            get => _pageStop.Value;
            set => _pageStop.Value = value;
        }

        /// <summary>
        /// Comes from the item's Quantity, not from PageStart and PageStop here, so whatever the
        /// model reports is what is shown.
        /// </summary>
        public int Pages => _pages.Value;

        public decimal Rate
        {
            get => _rate.Value;
            set => _rate.Value = value;
        }

        public decimal Subtotal => _subtotal.Value;

        public decimal ApportionedAmount => _apportionedAmount.Value;

        public decimal Total => _total.Value;

        /// <summary>
        /// The facades start unattached and read default values (0 pages, 0 amounts) until Load
        /// gives them sources.
        /// </summary>
        public CJA24LineItemViewModel()
        {
            _pageStart = this.PropFacade(vm => vm.PageStart).TrackChanges(this);
            _pageStop = this.PropFacade(vm => vm.PageStop).TrackChanges(this);
            _pages = this.ReadOnlyPropFacade(vm => vm.Pages);
            _rate = this.PropFacade(vm => vm.Rate).TrackChanges(this);
            _subtotal = this.ReadOnlyPropFacade(vm => vm.Subtotal);
            _apportionedAmount = this.ReadOnlyPropFacade(vm => vm.ApportionedAmount);
            _total = this.ReadOnlyPropFacade(vm => vm.Total);
        }

        /// <summary>
        /// Each ToProperty replaces the facade's earlier source, so calling Load again rebinds
        /// every property to the new item. The first value each facade gets from it becomes its
        /// original value for change tracking.
        /// </summary>
        public void Load(ApportionedLineItem<RangedLineItem> item)
        {
            if (item == null) throw new ArgumentNullException(nameof(item));

            Load(item.Description);

            item.LineItem.PageStart.ToProperty(this, _pageStart);
            item.LineItem.PageStop.ToProperty(this, _pageStop);
            item.Quantity.ToProperty(this, _pages);
            // UnitPrice is converted both ways, so an edit to Rate goes back into the model
            // through the money converter; the subtotal, apportioned amount and total are
            // converted one way, for display only.
            item.LineItem.UnitPrice.ConvertTwoWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _rate);
            item.Subtotal.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _subtotal);
            item.ApportionedAmount.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _apportionedAmount);
            item.Total.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _total);
        }
    }
}
