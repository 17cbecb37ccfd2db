/*
 * Combines the information section and the pricing/payment section of one SF1034 voucher, and
 * rolls their change tracking up into its own ChangeTracker. The order date lives on the voucher
 * header, so it reaches the pricing section through a cache that exists before any voucher is
 * loaded.
 */
namespace ZALDERIX.UX.Edit.Invoices.SF1034.ViewModels {
   using System;
   using System.Reactive;
   using System.Reactive.Linq;

   public sealed class MasterViewModel : UXViewModel, ITracksChanges {
      #region properties
      public Domain.Models.Invoice.SF1034Voucher VoucherModel { get; private set; }
      public InformationViewModel Information { get; }
      public PricingPaymentViewModel PricingPayment { get; }
      public ChangeTracker ChangeTracker { get; } = new ChangeTracker();
      #endregion

      /// <summary>
      /// The constructor publishes this cache to PricingPayment before any voucher exists, and Load
      /// attaches it to the voucher's order date.
      /// </summary>
      private readonly FacadeValueCache<DateTime> _orderDateCache = new FacadeValueCache<DateTime>();
      public MasterViewModel(Data.DataContextBuilder dataContextBuilder, IReadOnlyValueObservable<bool> isEditingExistingInvoice) : base(null) {
         if(dataContextBuilder is null)
            throw new ArgumentNullException(nameof(dataContextBuilder));

         Information = new InformationViewModel(dataContextBuilder).TrackViewModelChanges(this);
         PricingPayment = new PricingPaymentViewModel(
            dataContextBuilder,
            _orderDateCache.Publish(),
            isEditingExistingInvoice
         ).TrackViewModelChanges(this);
      }

      public void Load(ZALDERIX.Domain.Models.Invoice.SF1034Voucher voucher) {
         if(voucher is null)
            throw new ArgumentNullException(nameof(voucher));
         VoucherModel = voucher;
         // Attached before PricingPayment.Load so the pricing section can read the order date
         // while it loads.
         _orderDateCache.Attach(voucher.Header.OrderDate);
         Information.Load(voucher.Header, voucher.Info);
         PricingPayment.Load(voucher.PricingPayment, voucher.Info.CaseKind);
         // The rate schedule applied while loading is part of what was loaded, not a change.
         ChangeTracker.UpdateOriginalValue();
      }
   }
}
