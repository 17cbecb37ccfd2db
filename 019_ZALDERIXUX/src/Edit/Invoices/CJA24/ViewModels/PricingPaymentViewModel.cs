/*
 * Edits the pricing and payment part of a CJA24 voucher by binding delivery kind, line items,
 * subtotal, payment, forgiveness and totals to a PricingPayment model, and drives a transcript
 * rate selector. Load tears down earlier subscriptions and binds every facade. It then wires the
 * selector so that each applied rate not already saved on the invoice is paired with the current
 * delivery kind, mapped by GetCategoryRate, and written into the scheme's page prices.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Windows;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.TranscriptRate;
using ZALDERIX.UX.Edit.Invoices.CJA24.FacadeConverters;
using ZALDERIX.UX.Edit.Invoices.Common.RateSelector;
using ZALDERIX.UX.Edit.Invoices.Common.ViewModels;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    public sealed class PricingPaymentViewModel : UXViewModel, ITracksChanges
    {
        public ApportionmentAuthorizationViewModel ApportionmentAuthorization { get; }

        readonly PropertyFacade<DeliveryKindAuthorization> _deliveryKind;
        public DeliveryKindAuthorization DeliveryKindAuthorization
        {
            get => _deliveryKind.Value;
            set => _deliveryKind.Value = value;
        }

        public LineItemListViewModel LineItemList { get; }

        /// <summary>
        /// Subtotal, ForgivenAmount and TotalDue are derived from the model and are not passed to
        /// TrackChanges, unlike the editable facades.
        /// </summary>
        readonly ReadOnlyPropertyFacade<decimal> _subtotal;
        public decimal Subtotal => _subtotal.Value;

        public CheckPaymentViewModel Payment { get; }

        readonly PropertyFacade<bool> _forgiveOutstandingAmount;
        public bool ForgiveOutstandingAmount
        {
            get => _forgiveOutstandingAmount.Value;
            set => _forgiveOutstandingAmount.Value = value;
        }

        readonly ReadOnlyPropertyFacade<decimal> _forgivenAmount;
        public decimal ForgivenAmount => _forgivenAmount.Value;

        readonly ReadOnlyPropertyFacade<decimal> _totalDue;
        public decimal TotalDue => _totalDue.Value;

        public TranscriptRateSelectorViewModel TranscriptRateSelectorViewModel { get; }

        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        readonly FacadeValueCache<int> _pageCount = new FacadeValueCache<int>();
        
        /// <summary>
        /// Load resets this to false and sets it to true once delivery kind emits after its first
        /// value. It then stays true until the next Load.
        /// </summary>
        readonly ValueObservable<bool> _deliveryHasChanged = new ValueObservable<bool>(false);

        public PricingPaymentViewModel(DataContextBuilder dataContextBuilder, IConnectableObservable<DateTime> orderDate, IReadOnlyValueObservable<bool> isEditingExistingInvoice)
        {
            // This is a placeholder page count until Load attaches the scheme's own. int.MaxValue
            // keeps the count != 0 test true until then.
            _pageCount.Attach(Observable.Return(int.MaxValue));

            // The selector's flag is true only when an existing invoice is being edited, the page
            // count is nonzero and delivery has not changed. For example, an existing invoice with
            // 12 pages and unchanged delivery gives true, while 0 pages or a delivery change gives
            // false.
            TranscriptRateSelectorViewModel = new TranscriptRateSelectorViewModel(dataContextBuilder, orderDate,
                isEditingExistingInvoice
                    .CombineLatest(_pageCount, _deliveryHasChanged, (existing, count, deliveryHasChanged) => existing && count != 0 && !deliveryHasChanged)
                    .ToCached());
            ApportionmentAuthorization = new ApportionmentAuthorizationViewModel().TrackViewModelChanges(this);
            LineItemList = new LineItemListViewModel(ResolveLineItem).TrackViewModelChanges(this);
            Payment = new CheckPaymentViewModel().TrackViewModelChanges(this);

            _deliveryKind = this.PropFacade(vm => vm.DeliveryKindAuthorization).TrackChanges(this);
            _subtotal = this.ReadOnlyPropFacade(vm => vm.Subtotal);
            _forgiveOutstandingAmount = this.PropFacade(vm => vm.ForgiveOutstandingAmount).TrackChanges(this);
            _forgivenAmount = this.ReadOnlyPropFacade(vm => vm.ForgivenAmount);
            _totalDue = this.ReadOnlyPropFacade(vm => vm.TotalDue);
        }

        /// <summary>
        /// Only apportioned ranged line items get a view model, a loaded CJA24LineItemViewModel.
        /// Every other kind yields null.
        /// </summary>
        private LineItemViewModel ResolveLineItem(ILineItem lineItem)
        {
            switch (lineItem)
            {
                case ApportionedLineItem<RangedLineItem> apportionedRangedLineItem:
                    var apportionedRangedLineItemViewModel = new CJA24LineItemViewModel();
                    apportionedRangedLineItemViewModel.Load(apportionedRangedLineItem);
                    return apportionedRangedLineItemViewModel;
                default:
                    return null;
            }
        }

        public void Load(PricingPayment<CJA24PricingScheme, CJA24PaymentScheme> pricingPayment)
        {
            if (pricingPayment == null) throw new ArgumentNullException(nameof(pricingPayment));

            // This releases subscriptions that an earlier Load registered with DisposeWith(this),
            // so a reload does not leave an old model writing into this view model.
            DisposableTracker.Dispose();
            ApportionmentAuthorization.Load(pricingPayment.PricingScheme.PricingAuthorization.ApportionmentAuthorization);            
            _deliveryHasChanged.Value = false;

            // Skip(1) drops the first delivery value, so only a later value marks delivery as
            // changed.
            pricingPayment.PricingScheme.PricingAuthorization.DeliveryKind
                .Skip(1)
                .DistinctUntilChanged()
                .Subscribe(_ => _deliveryHasChanged.Value = true)
                .DisposeWith(this);

            pricingPayment.PricingScheme.PricingAuthorization.DeliveryKind
                .ConvertTwoWay(DeliveryKindFacadeConverter.Default)
                .ToProperty(this, _deliveryKind);

            LineItemList.Load(pricingPayment.PricingScheme.LineItems);

            pricingPayment.PricingScheme.Total
                .ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
                .ToProperty(this, _subtotal);

            // The second argument is the payment amount plus the amount due, recomputed whenever
            // either changes. For example, 40 paid and 60 due gives 100.
            Payment.Load(pricingPayment.PaymentScheme.Payment, pricingPayment.PaymentScheme.Payment.Amount.CombineLatest(pricingPayment.AmountDue, (paymentAmount, amountDue) => paymentAmount + amountDue));

            pricingPayment.PaymentScheme.Forgiven
                .ToProperty(this, _forgiveOutstandingAmount);

            pricingPayment.ForgivenAmount
                .ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
                .ToProperty(this, _forgivenAmount);

            pricingPayment.AmountDue
                .ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
                .ToProperty(this, _totalDue);

            // This replaces the int.MaxValue placeholder with this scheme's page count before the
            // selector is loaded.
            _pageCount.Attach(pricingPayment.PricingScheme.PageCount);
            TranscriptRateSelectorViewModel.Load();

            // CombineLatest fires when either the applied rate or the delivery kind changes, so
            // changing delivery after a rate was applied re-prices with the new category. Rates
            // already saved on the invoice are skipped.
            TranscriptRateSelectorViewModel.OnRateInfoApplied
                .CombineLatest(pricingPayment.PricingScheme.PricingAuthorization.DeliveryKind, (rateInfo, delivery) => (rateInfo, delivery))
                .Where(pair => !pair.rateInfo.IsRateSavedOnInvoice)
                .Subscribe(pair =>
                {
                    // A null anywhere in the chain, from no selected item to TryReadFederal1
                    // returning nothing, falls back to an empty TranscriptRateGroup.
                    var rate = pair.rateInfo.Item?.DbTranscriptRate?.TryReadFederal1()?.GetTranscriptRateGroup() ?? new TranscriptRateGroup();
                    pricingPayment.PricingScheme.PagePrices.SetRates(GetCategoryRate(rate, pair.delivery));

                }).DisposeWith(this);
        }

        /// <summary>
        /// Null delivery maps to Ordinary, and each named kind picks the member with the same name;
        /// for example, Day3 gives rateGroup.Day3. Any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private CategoryRate GetCategoryRate(TranscriptRateGroup rateGroup, CJA24DeliveryKind? deliveryKind)
        {
            if (deliveryKind == null)
            {
                return rateGroup.Ordinary;
            }
            if (deliveryKind == CJA24DeliveryKind.Expedited)
            {
                return rateGroup.Expedited;
            }
            if (deliveryKind == CJA24DeliveryKind.Day14)
            {
                return rateGroup.Day14;
            }
            if (deliveryKind == CJA24DeliveryKind.Day3)
            {
                return rateGroup.Day3;
            }
            if (deliveryKind == CJA24DeliveryKind.Daily)
            {
                return rateGroup.Daily;
            }
            if (deliveryKind == CJA24DeliveryKind.Hourly)
            {
                return rateGroup.Hourly;
            }
            if (deliveryKind == CJA24DeliveryKind.Realtime)
            {
                return rateGroup.Realtime;
            }
            throw new ArgumentOutOfRangeException(nameof(deliveryKind));
        }
    }
}
