/*
 * Presents one payment of an invoice for editing, whether or not it is a check payment. The
 * constructor creates the editable facades and derives CanInsertAmount from InsertionAmount, but
 * the facades only get data once Load binds them to a payment's observables. Load can be called
 * again for another payment: the check-number facade and the MissingDate helper are disposed
 * before being rebound. Edits to check number, date and amount go through change-tracked facades,
 * so they register with this model's ChangeTracker.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Linq;

using ReactiveUI;


using ZALDERIX.Domain.Models;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Reactive;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.Common.ViewModels
{
    public class CheckPaymentViewModel : UXViewModel, ITracksChanges
    {
        // Backing properties
        private readonly PropertyFacade<string> _checkNumber;
        private bool _hasCheckNumber;
        private readonly PropertyFacade<DateTime?> _date;
        private readonly PropertyFacade<decimal> _amount;
        private readonly ReadOnlyPropertyFacade<decimal?> _insertionAmount;
        /// <summary>
        /// Tracks InsertionAmount, so CanInsertAmount stays true only while an insertion amount is
        /// available.
        /// </summary>
        private readonly ObservableAsPropertyHelper<bool> _canInsertAmount;
        private ObservableAsPropertyHelper<bool> _missingDate;

        #region Properties
        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();
        public string CheckNumber
        {
            get => _checkNumber.Value;
            set => _checkNumber.Value = value;
        }

        public bool HasCheckNumber
        {
            get => _hasCheckNumber;
            private set => this.RaiseAndSetIfChanged(ref _hasCheckNumber, value);
        }
        public DateTime? Date
        {
            get => _date.Value;
            set => _date.Value = value;
        }
        public decimal Amount
        {
            get => _amount.Value;
            set => _amount.Value = value;
        }
        public decimal? InsertionAmount => _insertionAmount.Value;
        public bool CanInsertAmount => _canInsertAmount.Value;
        /// <summary>
        /// Reads false until the first Load, because the helper is only created there.
        /// </summary>
        public bool MissingDate => _missingDate?.Value ?? false;
        #endregion

        public CheckPaymentViewModel()
        {
            _checkNumber = this.PropFacade(vm => vm.CheckNumber).TrackChanges(this);
            _date = this.PropFacade(vm => vm.Date).TrackChanges(this);
            _amount = this.PropFacade(vm => vm.Amount).TrackChanges(this);
            _insertionAmount = this.ReadOnlyPropFacade(vm => vm.InsertionAmount);

            // Set up once in the constructor rather than in Load, because the InsertionAmount
            // facade itself is rebound on each Load and this stream follows the property's value.
            _canInsertAmount = this.WhenAnyValue(vm => vm.InsertionAmount)
                .Select(a => a.HasValue)
                .ToProperty(this, vm => vm.CanInsertAmount)
                .DisposeWith(this);
        }

        public void Load(IPayment payment, IObservable<Money> insertionAmountObservable = null)
        {
            if (payment == null)
                throw new ArgumentNullException(nameof(payment));

            _checkNumber.Dispose();
            if (payment is CheckPayment cp)
            {
                // Tells the view whether a check-number field applies; only CheckPayment supplies
                // a check number to bind.
                HasCheckNumber = true;
                cp.CheckNumber.ToProperty(this, _checkNumber);
            }
            else
            {
                HasCheckNumber = false;
            }

            payment.Date.ToProperty(this, _date);
            // Money is shown as a plain decimal, and the two-way converter carries edits back into
            // the payment's Money.
            payment.Amount.AsSubject().ConvertTwoWay(MoneyToDecimalFacadeConverter.Default).ToProperty(this, _amount);
            (insertionAmountObservable?.Select(v => new decimal?((decimal)v)) ?? Observable.Return<decimal?>(null)).ToProperty(this, _insertionAmount);

            // Disposes the helper from a previous Load before replacing it.
            _missingDate?.Dispose();
            // True only when the amount is nonzero and no date is set: amount 50 with no date
            // gives true; a date gives false; amount 0 gives false with or without a date.
            _missingDate = payment.Date.CombineLatest(payment.Amount, (d, a) => (decimal)a != decimal.Zero && !d.HasValue)
                .ToProperty(this, vm => vm.MissingDate);
        }
    }
}
