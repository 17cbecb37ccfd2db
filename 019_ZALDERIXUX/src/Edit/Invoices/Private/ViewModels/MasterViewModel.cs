/*
 * Forms the root of the private invoice editor's data, composing the information and
 * pricing/payment sections under one change tracker that the editor checks on cancel. Load keeps
 * the invoice and passes its header, info and pricing to those sections.
 */
using System;
using System.Reactive;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice.Private;

namespace ZALDERIX.UX.Edit.Invoices.Private.ViewModels
{
	public sealed class MasterViewModel : UXViewModel, ITracksChanges
	{
		public ChangeTracker ChangeTracker { get; } = new ChangeTracker();
		public PrivateInvoice InvoiceModel { get; private set; }

		public InformationViewModel Information { get; }
		public PricingPaymentViewModel PricingPayment { get; }

		public MasterViewModel(DataContextBuilder dataContextBuilder)
		{
			if (dataContextBuilder == null) throw new ArgumentNullException(nameof(dataContextBuilder));
			Information = new InformationViewModel(dataContextBuilder).TrackViewModelChanges(this);
			PricingPayment = new PricingPaymentViewModel().TrackViewModelChanges(this);
		}

		public void Load(PrivateInvoice invoice)
		{
			if (invoice == null) throw new ArgumentNullException(nameof(invoice));

			// The loaded invoice stays reachable through InvoiceModel after its parts are spread
			// over the sections.
			InvoiceModel = invoice;

			Information.Load(InvoiceModel.Header, InvoiceModel.Info);
			PricingPayment.Load(InvoiceModel.PricingPayment);
		}
	}
}
