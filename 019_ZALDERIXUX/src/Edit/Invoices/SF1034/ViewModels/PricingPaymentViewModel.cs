/*
 * Exposes an SF1034 invoice's pricing and payment to the UI as decimal and bool properties backed
 * by facades that are declared at construction and bound by Load to the model's observable values,
 * mostly through the Money-to-decimal converter. Only the late delivery discount, the forgiveness
 * flag and the child view models feed the change tracker. A transcript rate selector is built at
 * construction; Load starts it and writes newly applied rates into the model's page prices. Load
 * needs both arguments non-null.
 */
using System;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Invoice.Private;
using ZALDERIX.Domain.Models.TranscriptRate;
using ZALDERIX.UX.Edit.Invoices.Common.ViewModels;
using ZALDERIX.UX.FacadeConverters;
using CaseKind = ZALDERIX.Domain.Models.Invoice.CaseKind;

namespace ZALDERIX.UX.Edit.Invoices.SF1034.ViewModels
{
	public sealed class PricingPaymentViewModel : UXViewModel, ITracksChanges
	{
		public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

		public LineItemListViewModel LineItemList { get; }

		readonly ReadOnlyPropertyFacade<decimal> _priceBeforeDiscount;
		public decimal PriceBeforeDiscount => _priceBeforeDiscount.Value;

		readonly PropertyFacade<decimal> _lateDeliveryDiscount;
		public decimal LateDeliveryDiscount
		{
			get => _lateDeliveryDiscount.Value;
			set => _lateDeliveryDiscount.Value = value;
		}

		readonly ReadOnlyPropertyFacade<decimal> _totalAmount;
		public decimal TotalAmount => _totalAmount.Value;

		public CheckPaymentViewModel Payment { get; }

		readonly ReadOnlyPropertyFacade<decimal> _totalPaid;
		public decimal TotalPaid => _totalPaid.Value;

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

		public Common.RateSelector.TranscriptRateSelectorViewModel TranscriptRateSelectorViewModel { get; }
		readonly FacadeValueCache<Int32> _pageCount = new FacadeValueCache<Int32>();
		public PricingPaymentViewModel(DataContextBuilder dataContextBuilder, IConnectableObservable<DateTime> orderDate, IReadOnlyValueObservable<Boolean> isEditingExistingInvoice)
		{
			// The constant Int32.MaxValue gives the page count a non-zero value until Load
			// attaches the model's real page count.
			_pageCount.Attach(Observable.Return(Int32.MaxValue));

			// The third argument is true only while an existing invoice is being edited and the
			// page count is non-zero, for example existing with 5 pages gives true, existing with
			// 0 pages gives false.
			TranscriptRateSelectorViewModel = new Common.RateSelector.TranscriptRateSelectorViewModel(dataContextBuilder
				, orderDate
				, isEditingExistingInvoice
					.CombineLatest(_pageCount, (existing, count) => existing && count != 0)
					.ToCached());

			LineItemList = new Common.ViewModels.LineItemListViewModel()
				.TrackViewModelChanges(this);

			// Read-only facades take their values from the model once Load binds them and are not
			// tracked, because the user cannot edit them.
			_priceBeforeDiscount = this.ReadOnlyPropFacade(vm => vm.PriceBeforeDiscount);

			// TrackChanges registers user edits to the discount with this object's change tracker.
			_lateDeliveryDiscount = this.PropFacade(vm => vm.LateDeliveryDiscount)
				.TrackChanges(this);

			_totalAmount = this.ReadOnlyPropFacade(vm => vm.TotalAmount);

			_totalPaid = this.ReadOnlyPropFacade(vm => vm.TotalPaid);

			_forgiveOutstandingAmount = this.PropFacade(vm => vm.ForgiveOutstandingAmount)
				.TrackChanges(this);

			_forgivenAmount = this.ReadOnlyPropFacade(vm => vm.ForgivenAmount);

			_totalDue = this.ReadOnlyPropFacade(vm => vm.TotalDue);

			Payment = new Common.ViewModels.CheckPaymentViewModel()
				.TrackViewModelChanges(this);
		}

		public void Load(PricingPayment<SF1034PricingScheme, SF1034PaymentScheme> pricingPayment, IObservable<CaseKind> caseKindObservable)
		{
			if (pricingPayment == null) throw new ArgumentNullException(nameof(pricingPayment));
			if (caseKindObservable == null) throw new ArgumentNullException(nameof(caseKindObservable));

			LineItemList.Load(pricingPayment.PricingScheme.LineItems);

			pricingPayment.PricingScheme.PriceBeforeDiscount
				.ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
				.ToProperty(this, _priceBeforeDiscount);

			// The binding is two-way, so a discount typed in the UI is converted back to money and
			// written to the discount's unit price.
			pricingPayment.PricingScheme.LateDeliveryDiscount.UnitPrice
				.ConvertTwoWay(MoneyToDecimalFacadeConverter.Default)
				.ToProperty(this, _lateDeliveryDiscount);

			pricingPayment.PricingScheme.Total
				.ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
				.ToProperty(this, _totalAmount);

			pricingPayment.PaymentScheme.TotalPaid
				.ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
				.ToProperty(this, _totalPaid);

			// The forgiveness flag is already a bool, so it is bound without a converter.
			pricingPayment.PaymentScheme.Forgiven
				.ToProperty(this, _forgiveOutstandingAmount);

			pricingPayment.ForgivenAmount
				.ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
				.ToProperty(this, _forgivenAmount);

			pricingPayment.AmountDue
				.ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
				.ToProperty(this, _totalDue);

			// The second source is the payment amount plus the amount still due, recomputed when
			// either changes; a payment of 40 with 60 due yields 100.
			Payment.Load(pricingPayment.PaymentScheme.Payment
				, pricingPayment.PaymentScheme.Payment.Amount.CombineLatest(pricingPayment.AmountDue
					, (paymentAmount, amountDue) => (paymentAmount + amountDue)));

			// The model's page count replaces the Int32.MaxValue seed, so the selector's flag now
			// follows the real count.
			_pageCount.Attach(pricingPayment.PricingScheme.PageCount);

			// Setup rates
			TranscriptRateSelectorViewModel.Load();
			// Only rate info not already saved on the invoice overwrites the page prices, and a
			// missing item, database rate or federal reading sets an empty TranscriptRateGroup.
			// The subscription is disposed with this view model.
			TranscriptRateSelectorViewModel.OnRateInfoApplied
				.Where(info => !info.IsRateSavedOnInvoice)
				.Subscribe(info => pricingPayment.PricingScheme.PagePrices.SetRates(info.Item?.DbTranscriptRate?.TryReadFederal1()?.GetTranscriptRateGroup() ?? new TranscriptRateGroup()))
				.DisposeWith(this);
		}
	}
}
