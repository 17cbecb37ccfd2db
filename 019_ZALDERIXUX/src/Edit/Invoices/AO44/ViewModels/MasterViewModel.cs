/*
 * Top-level form model for an AO44 invoice that combines the information section and the
 * pricing/payment section, both registered with its own change tracker. The pricing section gets
 * the order date through a cache that Load attaches to the invoice header, and it also gets the
 * editor's edit-mode flag. Load keeps the invoice model, fills both sections and then resets the
 * tracker's original values.
 */
using System;
using System.Reactive.Linq;

using ZALDERIX.Data;
using ZALDERIX.Domain.Models.BookEntries;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit;
using ZALDERIX.UX.Edit.Invoices.Common.ViewModels;

namespace ZALDERIX.UX.Edit.Invoices.AO44.ViewModels
{
	public sealed class MasterViewModel : UXViewModel, ITracksChanges
	{
		public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

		public ZALDERIX.Domain.Models.Invoice.AO44Invoice InvoiceModel { get; private set; }

		public InformationViewModel Information { get; }
		public PricingPaymentViewModel PricingPayment { get; }

		readonly FacadeValueCache<DateTime> _orderDateCache = new FacadeValueCache<DateTime>();

		public MasterViewModel(DataContextBuilder dataContextBuilder, System.Reactive.IReadOnlyValueObservable<bool> isEditingExisting)
		{
			if (dataContextBuilder == null) { throw new ArgumentNullException(nameof(dataContextBuilder)); }

			Information = new InformationViewModel(dataContextBuilder).TrackViewModelChanges(this);
			PricingPayment = new PricingPaymentViewModel(dataContextBuilder, _orderDateCache.Publish(), isEditingExisting).TrackViewModelChanges(this);
		}

		public void Load(AO44Invoice invoice)
		{
			if (invoice == null) { throw new ArgumentNullException(nameof(invoice)); }

			InvoiceModel = invoice;
			// This runs before PricingPayment.Load, so the published order date already belongs to
			// this invoice when the pricing section loads.
			_orderDateCache.Attach(invoice.Header.OrderDate);
			Information.Load(invoice.Header, invoice.Info);
			// Besides its own data, the pricing section needs the case kind and the provided-under
			// condition taken from info.
			PricingPayment.Load(invoice.PricingPayment, invoice.Info.CaseKind, invoice.Info.ProvidedUnderCondition.Condition);
			// The rate schedule applied while loading is part of what was loaded, not a change.
			ChangeTracker.UpdateOriginalValue();
		}
	}
}
