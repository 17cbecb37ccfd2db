/*
 * Backs a quick-payment dialog bound to a copy of an invoice's payment. Load clones the payment
 * scheme and snapshots pricing into an immutable scheme. It then binds check number, date and
 * amount two-way, and derives amount due plus an auto-insert amount. Pay awaits the caller's
 * callback and then closes the view; Cancel only closes it.
 */
using System.Reactive;
using ReactiveUI;
using System;
using System.Reactive.Linq;
using System.Threading.Tasks;
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Reactive;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
  public class QuickPayViewModel : UXViewModel, ICloseView
  {
    // PROPERTIES

    private bool _editingExisting;
    /// <summary>
    /// True when the loaded payment was not blank.
    /// </summary>
    public bool EditingExisting
    {
      get => _editingExisting;
      private set => this.RaiseAndSetIfChanged(ref _editingExisting, value);
    }
    private decimal _amountDue;
    public decimal AmountDue
    {
      get => _amountDue;
      private set => this.RaiseAndSetIfChanged(ref _amountDue, value);
    }

    /// <summary>
    /// Facades created in the constructor and bound to model observables only in Load. Until Load
    /// runs they are unbound.
    /// </summary>
    private readonly PropertyFacade<string> _checkNumber;
    public string CheckNumber
    {
      get => _checkNumber.Value;
      set => _checkNumber.Value = value;
    }
    private bool _hasCheckNumber;
    public bool HasCheckNumber
    {
      get => _hasCheckNumber;
      private set => this.RaiseAndSetIfChanged(ref _hasCheckNumber, value);
    }

    /// <summary>
    /// Read-only value equal to the payment amount plus the amount due, converted from money to
    /// decimal.
    /// </summary>
    private readonly ReadOnlyPropertyFacade<decimal> _autoInsertAmount;
    public decimal AutoInsertAmount => _autoInsertAmount.Value;

    private readonly PropertyFacade<DateTime> _date;
    public DateTime Date
    {
      get => _date.Value;
      set => _date.Value = value;
    }

    private readonly PropertyFacade<decimal> _amount;
    public decimal Amount
    {
      get => _amount.Value;
      set => _amount.Value = value;
    }

    // COMMANDS

    public ReactiveCommand<Unit, Unit> PayCommand { get; }
    public ReactiveCommand<Unit, Unit> CancelCommand { get; }

    // METHODS
    
    public QuickPayViewModel(Func<QuickPayViewModel, Task> onPay)
    {
      if (onPay is null) throw new ArgumentNullException(nameof(onPay));

      _checkNumber = this.PropFacade(vm => vm.CheckNumber);
      _date = this.PropFacade(vm => vm.Date);
      _amount = this.PropFacade(vm => vm.Amount);

      _autoInsertAmount = this.ReadOnlyPropFacade(vm => vm.AutoInsertAmount);

      // Closing relies on the view having set CloseView; if it is null, nothing happens.
      CancelCommand = ReactiveCommand.Create(
        execute: () => { ((ICloseView)this).CloseView?.Invoke(); }
      );

      // The view closes only after onPay completes. If onPay throws, the close step is skipped and
      // the dialog stays open.
      PayCommand = ReactiveCommand.CreateFromTask(async () =>
      {
        await onPay(this);
        ((ICloseView)this).CloseView?.Invoke();
      });
    }

    /// <summary>
    /// Implemented explicitly, so it is reachable only through the interface, which the commands
    /// cast to.
    /// </summary>
    Action ICloseView.CloseView { get; set; }

    public void Load(IPricingPayment pricingPayment)
    {
      if (pricingPayment is null) throw new ArgumentNullException(nameof(pricingPayment));

      // The payment scheme is cloned so that dialog edits change a copy. A non-cloneable scheme
      // throws InvalidOperationException.
      if (pricingPayment.PaymentScheme is IValueCloneable<IPaymentScheme> cloneablePayment)
      {
        // Only the current price before tax and total tax values are copied, so later changes to
        // the source pricing do not reach the dialog.
        var pricing = new PricingSchemeSlimImmutable(pricingPayment.PricingScheme.PriceBeforeTax.Value, pricingPayment.PricingScheme.TotalTax.Value);
        Load(pricing, cloneablePayment.Clone());
      }
      else throw new System.InvalidOperationException("Payment scheme is not clonable.");
    }

    private void Load(PricingSchemeSlimImmutable pricing, IPaymentScheme payment)
    {
      if (pricing is null) throw new ArgumentNullException(nameof(pricing));
      if (payment is null) throw new ArgumentNullException(nameof(payment));

      var pricingPayment = new PricingPayment(pricing, payment);

      var m = pricingPayment.PaymentScheme.Payment;
      EditingExisting = !m.IsBlank;

      // The previous check-number binding is disposed before a new one may be attached. A payment
      // that is not a check leaves the field unbound with HasCheckNumber false.
      _checkNumber.Dispose();
      HasCheckNumber = false;
      if (m is CheckPayment checkPayment)
      {
        HasCheckNumber = true;
        checkPayment.CheckNumber.ToProperty(this, _checkNumber);
      }

      // A one-time snapshot taken at load; unlike AutoInsertAmount it does not follow later
      // changes.
      AmountDue = (decimal)pricingPayment.AmountDue.Value;
      // For example, a payment amount of 40 and an amount due of 60 give an auto-insert amount of
      // 100.
      Observable.CombineLatest(m.Amount, pricingPayment.AmountDue, (paymentAmount, amountDue) => paymentAmount + amountDue)
        .ConvertOneWay(MoneyToDecimalFacadeConverter.Default)
        .ToProperty(this, _autoInsertAmount);

      // A null model date is shown as today. A date set from the UI is written back unchanged.
      m.Date.AsSubject()
        .ConvertTwoWay(modelDate => modelDate ?? DateTime.Today, uiDate => uiDate) // hack to deal with null dates
        .ToProperty(this, _date);

      m.Amount.AsSubject()
        .ConvertTwoWay(MoneyToDecimalFacadeConverter.Default)
        .ToProperty(this, _amount);
    }

    /// <summary>
    /// Minimal pricing scheme carrying only the price before tax, the tax, and the total computed
    /// from them. Page count and line items throw NotSupportedException.
    /// </summary>
    private sealed class PricingSchemeSlimImmutable : PricingScheme
    {
      public override System.Reactive.IReadOnlyValueObservable<int> PageCount => throw new NotSupportedException();
      public override DynamicData.IObservableList<ILineItem> LineItems => throw new NotSupportedException();

      public override System.Reactive.IReadOnlyValueObservable<Money> PriceBeforeTax { get; }
      public override System.Reactive.IReadOnlyValueObservable<Money> TotalTax { get; }
      public override System.Reactive.IReadOnlyValueObservable<Money> Total { get; }

      public PricingSchemeSlimImmutable() : this(Money.Zero, Money.Zero) { }

      public PricingSchemeSlimImmutable(Money priceBeforeTax, Money totalTax)
      {
        PriceBeforeTax = priceBeforeTax.ReadOnlyFacade();
        TotalTax = totalTax.ReadOnlyFacade();

        Total = TotalObs();
      }
    }
  }
}
