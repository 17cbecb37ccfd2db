/*
 * Editor for a priced line of pages. Pages and Price are editable and tracked by ChangeTracker.
 * Subtotal is read-only. Until Load runs, the facades hold defaults. Load binds them to a
 * PluralLineItem: Quantity feeds Pages, UnitPrice is converted to and from decimal for Price, and
 * Total feeds Subtotal one way. The subtotal is therefore worked out by the item, not here.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.Common.ViewModels;

public sealed class StandardPagePriceUnitViewModel : UXViewModel, ITracksChanges
{
    private readonly PropertyFacade<int> _pages;
    private readonly PropertyFacade<decimal> _price;
    private readonly ReadOnlyPropertyFacade<decimal> _subtotal;

    public ChangeTracker ChangeTracker { get; } = new();

    public int Pages
    {
        get => _pages.Value;
        set => _pages.Value = value;
    }

    public decimal Price
    {
        get => _price.Value;
        set => _price.Value = value;
    }

    public decimal Subtotal => _subtotal.Value;

    public StandardPagePriceUnitViewModel() : base(null)
    {
        // Only the two editable values are tracked, so a new Subtotal alone does not count as a
        // user change.
        _pages = this.PropFacade(vm => vm.Pages)
            .TrackChanges(this);
        _price = this.PropFacade(vm => vm.Price)
            .TrackChanges(this);
        _subtotal = this.ReadOnlyPropFacade(vm => vm.Subtotal);
    }

    public void Load(PluralLineItem item)
    {
        // A null item throws at once, before any facade is bound.
        if (item is null)
            throw new ArgumentNullException(nameof(item));

        item.Quantity.ToProperty(this, _pages);
        // Two-way, so a price typed into the view is written back to the item as money.
        item.UnitPrice.ConvertTwoWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _price);
        // One-way, so Subtotal cannot be written from the view.
        item.Total.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _subtotal);
    }
}
