/*
 * Top-level editor for one CJA24 voucher. It builds the information and pricing/payment view
 * models, keeps the loaded voucher, and feeds the voucher header's order date to the pricing side
 * through a shared cache. Load attaches that date before either child is loaded.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    public sealed class MasterViewModel : UXViewModel, ITracksChanges
    {
        public CJA24Voucher VoucherModel { get; private set; }

        public InformationViewModel Information { get; }

        public PricingPaymentViewModel PricingPayment { get; }

        public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

        /// <summary>
        /// The cache starts empty. The constructor gives its Publish() result to
        /// PricingPaymentViewModel, and each Load attaches the current voucher's order date to it.
        /// </summary>
        private readonly FacadeValueCache<DateTime> _orderDateCache = new FacadeValueCache<DateTime>();

        public MasterViewModel(DataContextBuilder dataContextBuilder, IReadOnlyValueObservable<bool> isEditingExistingInvoice)
        {
            if (dataContextBuilder == null) throw new ArgumentNullException(nameof(dataContextBuilder));
            Information = new InformationViewModel(dataContextBuilder).TrackViewModelChanges(this);
            PricingPayment = new PricingPaymentViewModel(dataContextBuilder, _orderDateCache.Publish(), isEditingExistingInvoice).TrackViewModelChanges(this);
        }

        public void Load(CJA24Voucher voucher)
        {
            if (voucher == null) throw new ArgumentNullException(nameof(voucher));
            // Each Load replaces the stored reference with the new voucher.
            VoucherModel = voucher;
            _orderDateCache.Attach(voucher.Header.OrderDate);
            Information.Load(voucher.Header, voucher.Info);
            PricingPayment.Load(voucher.PricingPayment);
            // The rate schedule applied while loading is part of what was loaded, not a change.
            ChangeTracker.UpdateOriginalValue();
        }
    }
}
