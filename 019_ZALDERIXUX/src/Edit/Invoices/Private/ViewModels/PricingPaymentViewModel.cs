/*
 * Presents a private invoice's pricing and payment figures for editing. The constructor creates
 * two singular line items, three check payment sub-view-models and the facades: the editable ones
 * (sales tax rate, additional tax, forgive flag) go through TrackChanges(this), and the totals use
 * read-only facades. Load then binds every facade to an observable on the PricingPayment. Totals
 * arrive through ConvertOneWay, the two tax inputs through ConvertTwoWay so that edits flow back,
 * and the sub-view-models load their own parts. Derived totals are read from the domain
 * observables; the only arithmetic here is the sum passed to Payment.Load.
 */
using System;
using System.Collections.ObjectModel;
using System.Reactive.Linq;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Invoice.Private;
using ZALDERIX.UX.Edit.Invoices.Common.FacadeConverters;
using ZALDERIX.UX.Edit.Invoices.Common.ViewModels;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.Private.ViewModels {
    public sealed class PricingPaymentViewModel : UXViewModel, ITracksChanges {

        /// <summary>
        /// Load fills this with the transcript item and then the attendance-fee item.
        /// </summary>
        public ObservableCollection<LineItemViewModel> LineItemList { get; }
        public SingularLineItemViewModel TranscriptItem { get; }
        public SingularLineItemViewModel AttendanceFeeItem { get; }

        readonly ReadOnlyPropertyFacade<decimal> _totalBeforeTax;
        public decimal TotalBeforeTax => _totalBeforeTax.Value;

        readonly PropertyFacade<decimal> _salesTaxRate;
        public decimal SalesTaxRate {
            get => _salesTaxRate.Value;
            set => _salesTaxRate.Value = value;
        }

        readonly ReadOnlyPropertyFacade<decimal> _calculatedSalesTax;
        public decimal CalculatedSalesTax => _calculatedSalesTax.Value;

        readonly PropertyFacade<decimal> _additionalTax;
        public decimal AdditionalTax {
            get => _additionalTax.Value;
            set => _additionalTax.Value = value;
        }

        readonly ReadOnlyPropertyFacade<decimal> _totalAmount;
        public decimal TotalAmount => _totalAmount.Value;

        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();
        public CheckPaymentViewModel Deposit { get; }
        public CheckPaymentViewModel Refund { get; }
        public CheckPaymentViewModel Payment { get; }

        readonly ReadOnlyPropertyFacade<decimal> _totalPaid;
        public decimal TotalPaid => _totalPaid.Value;
        
        readonly PropertyFacade<bool> _forgiveOutstandingAmount;
        public bool ForgiveOutstandingAmount {
            get => _forgiveOutstandingAmount.Value;
            set => _forgiveOutstandingAmount.Value = value;
        }

        readonly ReadOnlyPropertyFacade<decimal> _forgivenAmount;
        public decimal ForgivenAmount => _forgivenAmount.Value;

        readonly ReadOnlyPropertyFacade<decimal> _totalDue;
        public decimal TotalDue => _totalDue.Value;

        public PricingPaymentViewModel() {
            LineItemList = new ObservableCollection<LineItemViewModel>();
            // The line items and the three payments are registered with this view model through
            // TrackViewModelChanges(this), just as the editable facades are registered through
            // TrackChanges(this).
            TranscriptItem = new SingularLineItemViewModel().TrackViewModelChanges(this);
            AttendanceFeeItem = new SingularLineItemViewModel().TrackViewModelChanges(this);

            _totalBeforeTax = this.ReadOnlyPropFacade(vm => vm.TotalBeforeTax);
            _salesTaxRate = this.PropFacade(vm => vm.SalesTaxRate).TrackChanges(this);
            _calculatedSalesTax = this.ReadOnlyPropFacade(vm => vm.CalculatedSalesTax);
            _additionalTax = this.PropFacade(vm => vm.AdditionalTax).TrackChanges(this);
            _totalAmount = this.ReadOnlyPropFacade(vm => vm.TotalAmount);
            _totalPaid = this.ReadOnlyPropFacade(vm => vm.TotalPaid);
            _forgiveOutstandingAmount = this.PropFacade(vm => vm.ForgiveOutstandingAmount).TrackChanges(this);
            _forgivenAmount = this.PropFacade(vm => vm.ForgivenAmount);
            _totalDue = this.ReadOnlyPropFacade(vm => vm.TotalDue);
            Payment = new CheckPaymentViewModel().TrackViewModelChanges(this);
            Refund = new CheckPaymentViewModel().TrackViewModelChanges(this);
            Deposit = new CheckPaymentViewModel().TrackViewModelChanges(this);
        }

        public void Load(PricingPayment<PrivatePricingScheme, PrivatePaymentScheme> pricingPayment) {
            if(pricingPayment is null) throw new ArgumentNullException(nameof(pricingPayment));

            // Both line items are loaded with their display labels before the list is rebuilt.
            TranscriptItem.Load("Transcripts", pricingPayment.PricingScheme.TranscriptAmountItem);
            AttendanceFeeItem.Load("Attendance Fees", pricingPayment.PricingScheme.AttendanceFeesItem);
            // Clearing first stops repeated Load calls from adding the two items again, so after
            // each Load the list holds exactly these two entries.
            LineItemList.Clear();
            LineItemList.Add(TranscriptItem);
            LineItemList.Add(AttendanceFeeItem);

            // The before-tax price, calculated tax and total are output only, so they are
            // converted one way into read-only facades.
            pricingPayment.PricingScheme.PriceBeforeTax
                .ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
                .ToProperty(this, _totalBeforeTax );
            // The rate goes through the percentage converter in both directions, so a value typed
            // here is converted back into the pricing scheme.
            pricingPayment.PricingScheme.SalesTaxRate
                .ConvertTwoWay(DecimalPercentageFacadeConverter.Default)
                .ToProperty(this, _salesTaxRate );
            pricingPayment.PricingScheme.CalculatedSalesTax
                .ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
                .ToProperty(this, _calculatedSalesTax );
            pricingPayment.PricingScheme.AdditionalTax
                .ConvertTwoWay(MoneyToDecimalFacadeConverter.Default)
                .ToProperty(this, _additionalTax );
            pricingPayment.PricingScheme.Total
                .ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
                .ToProperty(this, _totalAmount );

            pricingPayment.PaymentScheme.TotalPaid
                .ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
                .ToProperty(this, _totalPaid );
            // The forgive flag is already a bool, so it binds without a converter.
            pricingPayment.PaymentScheme.Forgiven
                .ToProperty(this, _forgiveOutstandingAmount);
            pricingPayment.ForgivenAmount
                .ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
                .ToProperty(this, _forgivenAmount);
            pricingPayment.AmountDue
                .ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
                .ToProperty(this, _totalDue);

            // Deposit and Refund each receive only their own part of the payment scheme.
            Deposit.Load(pricingPayment.PaymentScheme.Deposit);
            Refund.Load(pricingPayment.PaymentScheme.Refund);
            // Payment also receives the latest payment amount plus the latest amount due. This sum
            // is emitted again whenever either value changes, and only after both have produced a
            // value. For example, a payment of 40 with 60 due gives 100.
            Payment.Load(pricingPayment.PaymentScheme.Payment, pricingPayment.PaymentScheme.Payment.Amount.CombineLatest(
                pricingPayment.AmountDue, (paymentAmount, amountDue) => paymentAmount + amountDue));
        }
    }
}
