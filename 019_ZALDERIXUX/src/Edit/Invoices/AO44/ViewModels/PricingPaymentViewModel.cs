/*
 * Presents an AO44 invoice's pricing and payment figures to the editor and chooses page rates for
 * them. The constructor builds empty property facades and child view models. Load binds each
 * facade to a stream on the domain pricing-payment model, converting money to decimals, and
 * attaches the page count that the rate selector watches. Editable facades (late-delivery
 * discount, sales tax rate, additional tax, forgive flag) are change-tracked; read-only ones
 * mirror computed amounts. Load may run again, since it first disposes what earlier Loads
 * registered.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.TranscriptRate;
using ZALDERIX.Domain.Queries.Specs;
using ZALDERIX.UX.Edit.Invoices.Common;
using ZALDERIX.UX.Edit.Invoices.Common.FacadeConverters;
using ZALDERIX.UX.Edit.Invoices.Common.RateSelector;
using ZALDERIX.UX.Edit.Invoices.Common.ViewModels;
using ZALDERIX.UX.FacadeConverters;
using CaseKind = ZALDERIX.Domain.Models.Invoice.CaseKind;

namespace ZALDERIX.UX.Edit.Invoices.AO44.ViewModels
{
	public sealed class PricingPaymentViewModel
		: UXViewModel
		, ITracksChanges
	{
		public PricingPaymentViewModel(Data.DataContextBuilder dataContextBuilder, IConnectableObservable<DateTime> orderDate, System.Reactive.IReadOnlyValueObservable<bool> isEditingExisting)
		{
			this.DataContextBuilder = dataContextBuilder ?? throw new ArgumentNullException(nameof(dataContextBuilder));

			LineItemList = new LineItemListViewModel().TrackViewModelChanges(this);
			// Until Load attaches the invoice's page count, the cache is fed int.MaxValue, which
			// is not zero. So while an existing invoice is being edited, the selector flag below
			// starts out true.
			_pageCount = new FacadeValueCache<int>();
			_pageCount.Attach(Observable.Return(int.MaxValue));
			// The selector flag is true only while an existing invoice is open and its page count
			// is non-zero. For example, an existing invoice whose count drops to 0 turns it false,
			// and a new invoice keeps it false.
			TranscriptRateSelectorViewModel = new TranscriptRateSelectorViewModel(dataContextBuilder, orderDate, isEditingExisting.CombineLatest(_pageCount, (existing, count) => existing && count != 0).ToCached());

			_priceBeforeDiscount = this.ReadOnlyPropFacade(vm => vm.PriceBeforeDiscount);
			_lateDeliveryDiscount = this.PropFacade(vm => vm.LateDeliveryDiscount).TrackChanges(this);
			_priceBeforeTax = this.ReadOnlyPropFacade(vm => vm.PriceBeforeTax);
			_salesTaxRate = this.PropFacade(vm => vm.SalesTaxRate).TrackChanges(this);
			_salesTax = this.ReadOnlyPropFacade(vm => vm.SalesTax);
			_additionalTax = this.PropFacade(vm => vm.AdditionalTax).TrackChanges(this);
			_totalAmount = this.ReadOnlyPropFacade(vm => vm.TotalAmount);
			Deposit = new CheckPaymentViewModel().TrackViewModelChanges(this);
			Refund = new CheckPaymentViewModel().TrackViewModelChanges(this);
			Payment = new CheckPaymentViewModel().TrackViewModelChanges(this);
			_totalPaid = this.ReadOnlyPropFacade(vm => vm.TotalPaid);
			_forgiveOutstandingAmount = this.PropFacade(vm => vm.ForgiveOutstandingAmount).TrackChanges(this);
			_forgivenAmount = this.ReadOnlyPropFacade(vm => vm.ForgivenAmount);
			_totalDue = this.ReadOnlyPropFacade(vm => vm.TotalDue);
		}

		public void Load(
			PricingPayment<AO44PricingScheme, AO44PaymentScheme> pricingPayment,
			IObservable<CaseKind> caseKindObservable,
			IObservable<AO44ProvidedUnderConditionKind> providedUnderConditionKindObservable)
		{
			if (pricingPayment == null)
			{
				throw new ArgumentNullException(nameof(pricingPayment));
			}
			if (caseKindObservable == null)
			{
				throw new ArgumentNullException(nameof(caseKindObservable));
			}
			if (providedUnderConditionKindObservable == null)
			{
				throw new ArgumentNullException(nameof(providedUnderConditionKindObservable));
			}

			// Disposes what earlier Loads registered on this view model's tracker, such as the
			// rate subscription added with DisposeWith at the end. Without this, a reload would
			// leave an extra handler setting page rates.
			DisposableTracker.Dispose();

			LineItemList.Load(pricingPayment.PricingScheme.LineItems);
			pricingPayment.PricingScheme.PriceBeforeDiscount.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _priceBeforeDiscount);
			pricingPayment.PricingScheme.LateDeliveryDiscount.UnitPrice.ConvertTwoWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _lateDeliveryDiscount);
			pricingPayment.PricingScheme.PriceBeforeTax.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _priceBeforeTax);
			pricingPayment.PricingScheme.SalesTaxRate.ConvertTwoWay(DecimalPercentageFacadeConverter.Default).ToProperty(this, _salesTaxRate);
			pricingPayment.PricingScheme.SalesTax.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _salesTax);
			pricingPayment.PricingScheme.AdditionalTax.ConvertTwoWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _additionalTax);
			pricingPayment.PricingScheme.Total.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _totalAmount);
			pricingPayment.PaymentScheme.TotalPaid.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _totalPaid);
			// The forgive flag needs no converter because both sides are bool.
			pricingPayment.PaymentScheme.Forgiven.ToProperty(this, _forgiveOutstandingAmount);
			pricingPayment.ForgivenAmount.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _forgivenAmount);
			pricingPayment.AmountDue.ConvertOneWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _totalDue);
			Deposit.Load(pricingPayment.PaymentScheme.Deposit);
			Refund.Load(pricingPayment.PaymentScheme.Refund);
			// The payment editor also receives payment amount plus amount due, recomputed whenever
			// either changes once both have emitted. For example, a payment of 40 with 60 due
			// gives 100.
			Payment.Load(pricingPayment.PaymentScheme.Payment, pricingPayment.PaymentScheme.Payment.Amount.CombineLatest(pricingPayment.AmountDue, (paymentAmount, amountDue) => paymentAmount + amountDue));
			// This replaces the int.MaxValue source with the invoice's own page count, which
			// drives the selector flag built in the constructor.
			_pageCount.Attach(pricingPayment.PricingScheme.PageCount);

			TranscriptRateSelectorViewModel.Load();

			// Each applied rate is paired with the latest condition, and CombineLatest re-emits
			// when either changes, so changing the condition reruns the rate choice. Rates already
			// saved on the invoice are filtered out, leaving their stored page prices untouched.
			TranscriptRateSelectorViewModel
				.OnRateInfoApplied
				.CombineLatest(providedUnderConditionKindObservable, (rateInfo, condition) => (RateInfo: rateInfo, Condition: condition))
				.Where(pair => !pair.RateInfo.IsRateSavedOnInvoice)
				.Subscribe(pair =>
				{
					switch (pair.Condition)
					{
						// Both no-charge conditions switch the selector to the blank rate and
						// clear the page prices with an empty rate group. The Blank check skips
						// ApplyBlankRate when blank is already selected.
						case AO44ProvidedUnderConditionKind.NoChargeArraignmentPleaSentence:
						case AO44ProvidedUnderConditionKind.NoChargeJudicialOfficer:
							if (pair.RateInfo.Item != TranscriptRateSelectorItem.Blank)
							{
								TranscriptRateSelectorViewModel.ApplyBlankRate();
							}
							pricingPayment.PricingScheme.PagePrices.SetRates(new TranscriptRateGroup());
							break;
						default:
							// Other conditions use the rate group read through TryReadFederal1
							// from the selected item's database rate. If the item, its database
							// rate, or that read yields null, an empty group is set instead.
							pricingPayment.PricingScheme.PagePrices.SetRates(pair.RateInfo.Item?.DbTranscriptRate?.TryReadFederal1()?.GetTranscriptRateGroup() ?? new TranscriptRateGroup());
							break;
					}
				})
				.DisposeWith(this);
		}

		private readonly ReadOnlyPropertyFacade<decimal> _priceBeforeDiscount;
		private readonly PropertyFacade<decimal> _lateDeliveryDiscount;
		private readonly ReadOnlyPropertyFacade<decimal> _priceBeforeTax;
		private readonly PropertyFacade<decimal> _salesTaxRate;
		private readonly ReadOnlyPropertyFacade<decimal> _salesTax;
		private readonly PropertyFacade<decimal> _additionalTax;
		private readonly ReadOnlyPropertyFacade<decimal> _totalAmount;
		private readonly ReadOnlyPropertyFacade<decimal> _totalPaid;
		private readonly PropertyFacade<bool> _forgiveOutstandingAmount;
		private readonly ReadOnlyPropertyFacade<decimal> _forgivenAmount;
		private readonly ReadOnlyPropertyFacade<decimal> _totalDue;
		private readonly FacadeValueCache<int> _pageCount;

		public LineItemListViewModel LineItemList { get; }
		public decimal PriceBeforeDiscount => _priceBeforeDiscount.Value;
		public decimal LateDeliveryDiscount { get => _lateDeliveryDiscount.Value; set => _lateDeliveryDiscount.Value = value; }
		public decimal PriceBeforeTax => _priceBeforeTax.Value;
		public decimal SalesTaxRate { get => _salesTaxRate.Value; set => _salesTaxRate.Value = value; }
		public decimal SalesTax => _salesTax.Value;
		public decimal AdditionalTax { get => _additionalTax.Value; set => _additionalTax.Value = value; }
		public decimal TotalAmount => _totalAmount.Value;
		public CheckPaymentViewModel Deposit { get; }
		public CheckPaymentViewModel Refund { get; }
		public CheckPaymentViewModel Payment { get; }
		public decimal TotalPaid => _totalPaid.Value;
		public bool ForgiveOutstandingAmount { get => _forgiveOutstandingAmount.Value; set => _forgiveOutstandingAmount.Value = value; }
		public decimal ForgivenAmount => _forgivenAmount.Value;
		public decimal TotalDue => _totalDue.Value;
		public Data.DataContextBuilder DataContextBuilder { get; }
		public TranscriptRateSelectorViewModel TranscriptRateSelectorViewModel { get; }

		/// <inheritdoc />
		public ChangeTracker ChangeTracker { get; } = new ChangeTracker();
	}
}
