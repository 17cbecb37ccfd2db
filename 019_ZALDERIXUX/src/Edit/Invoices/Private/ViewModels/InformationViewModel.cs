/*
 * Groups the header, client, case header and description of a private invoice, each registered
 * with this object's change tracker so an edit in any part is reported here. The description
 * receives a factory that reads its default text from the roaming private invoice options. Load
 * hands the invoice header and private info to the matching children.
 */
using System;
using System.Reactive;
using ZALDERIX.UX.Edit.Invoices.Common.ViewModels;
using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Invoice.Private;
using System.Reactive.Linq;
using ZALDERIX.UX.Common.Alerts;

namespace ZALDERIX.UX.Edit.Invoices.Private.ViewModels
{
	public sealed class InformationViewModel : UXViewModel, ITracksChanges
	{
		public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

		public HeaderViewModel Header { get; }
		public ClientViewModel Client { get; }
		public InReCaseHeaderViewModel CaseHeader { get; }
		public DescriptionViewModel Description { get; }

		public InformationViewModel(DataContextBuilder dataContextBuilder)
		{
			if (dataContextBuilder == null) throw new ArgumentNullException(nameof(dataContextBuilder));

			Header = new HeaderViewModel().TrackViewModelChanges(this);
			Client = new ClientViewModel(dataContextBuilder).TrackViewModelChanges(this);
			CaseHeader = new InReCaseHeaderViewModel().TrackViewModelChanges(this);
			Description = new DescriptionViewModel(() =>
			{
				// The context is opened and disposed on each call of the factory, so the default
				// is read when the description asks for it, not at construction.
				using (var dataContext = dataContextBuilder.GetInstance())
				{
					return dataContext.RoamingContext.PrivateInvoiceOptions.Read().Description.Value;
				}
			}).TrackViewModelChanges(this);
		}

		public void Load(Header header, PrivateInfo info)
		{
			if (header == null) throw new ArgumentNullException(nameof(header));
			if (info == null) throw new ArgumentNullException(nameof(info));

			Header.Load(header, null);
			Client.Load(info.Client);
			CaseHeader.Load(info.CaseHeader);
			Description.Load(info.Description);
		}
	}
}
