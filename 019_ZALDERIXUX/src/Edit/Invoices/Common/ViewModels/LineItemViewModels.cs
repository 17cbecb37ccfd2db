/*
 * Provides the view models for invoice line items: an abstract base holding the read-only Name,
 * and two concrete kinds. FromLineItem chooses the kind from the runtime type of the line item and
 * loads it, so callers get a ready model. A singular item exposes an editable description and
 * amount. A page-price category combines three page-price unit models (original, first copy,
 * second copy), whose changes count as changes of the category, with a read-only subtotal.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;


using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Reactive;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.Common.ViewModels
{
    public abstract class LineItemViewModel : UXViewModel, ITracksChanges
    {
        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        public readonly ReadOnlyPropertyFacade<string> _name;

        public string Name => _name.Value;

        public LineItemViewModel() : base(null)
        {
            _name = this.ReadOnlyPropFacade(vm => vm.Name);
        }

        /// <summary>
        /// Protected so only subclasses bind the name; each supplies it from its own source, a
        /// fixed text or the category's description.
        /// </summary>
        protected void Load(IObservable<string> name)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));

            name.ToProperty(this, _name);
        }

        public static LineItemViewModel FromLineItem(ILineItem item)
        {
            // Cases are tested in order and the first matching type wins; any other kind of line
            // item throws NotImplementedException.
            switch (item)
            {
                case SingularLineItem sli:
                    {
                        var vm = new SingularLineItemViewModel();
                        // Singular items have no name of their own, so the fixed text
                        // "Miscellaneous" is used.
                        vm.Load("Miscellaneous", sli);
                        return vm;
                    }
                case PagePriceCategory<PluralLineItem> ppc:
                    {
                        var vm = new StandardPagePriceCategoryLineItemViewModel();
                        vm.Load(ppc);
                        return vm;
                    }
                default:
                    throw new NotImplementedException();
            }
        }
    }

    public sealed class SingularLineItemViewModel : LineItemViewModel
    {
        // Backing properties
        private readonly PropertyFacade<string> _description;
        private readonly PropertyFacade<decimal> _amount;

        #region Properties
        public string Description
        {
            get => _description.Value;
            set => _description.Value = value;
        }
        public decimal Amount
        {
            get => _amount.Value;
            set => _amount.Value = value;
        }
        #endregion

        public SingularLineItemViewModel()
        {
            _description = this.PropFacade(vm => vm.Description).TrackChanges(this);
            _amount = this.PropFacade(vm => vm.Amount).TrackChanges(this);
        }

        /// <summary>
        /// Wraps a fixed name in an observable that emits it once, then uses the observable
        /// overload.
        /// </summary>
        public void Load(string name, SingularLineItem item) => Load(Observable.Return(name), item);
        public void Load(IObservable<string> name, SingularLineItem item)
        {
            if (name == null)
                throw new ArgumentNullException(nameof(name));
            if (item == null)
                throw new ArgumentNullException(nameof(item));

            // The name is bound first; the description and amount facades are only bound after
            // both arguments pass the null checks.
            Load(name);

            item.Description.ToProperty(this, _description);
            // UnitPrice is Money in the model and a decimal here; edits flow back through the
            // two-way converter.
            item.UnitPrice.ConvertTwoWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _amount);
        }
    }

    public sealed class StandardPagePriceCategoryLineItemViewModel : LineItemViewModel
    {
        public StandardPagePriceUnitViewModel Original { get; }
        public StandardPagePriceUnitViewModel First { get; }
        public StandardPagePriceUnitViewModel Second { get; }

        // Backing properties
        private readonly ReadOnlyPropertyFacade<decimal> _subtotal;

        public decimal Subtotal => _subtotal.Value;

        public StandardPagePriceCategoryLineItemViewModel()
        {
            // Each unit model is registered with this model's change tracking, so an edit in any
            // of the three marks the category as changed.
            Original = new StandardPagePriceUnitViewModel().TrackViewModelChanges(this);
            First = new StandardPagePriceUnitViewModel().TrackViewModelChanges(this);
            Second = new StandardPagePriceUnitViewModel().TrackViewModelChanges(this);

            _subtotal = this.ReadOnlyPropFacade(vm => vm.Subtotal);
        }

        public void Load(PagePriceCategory<PluralLineItem> category)
        {
            if (category == null)
                throw new ArgumentNullException(nameof(category));

            // The category's description becomes the line's displayed Name.
            base.Load(category.Description);

            Original.Load(category.OriginalPagePrice);
            First.Load(category.FirstCopyPagePrice);
            Second.Load(category.SecondCopyPagePrice);

            // One-way because the subtotal comes from the category's Total and is not edited here.
            category.Total.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _subtotal);
        }
    }
}
