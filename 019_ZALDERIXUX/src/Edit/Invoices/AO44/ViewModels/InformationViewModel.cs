/*
 * Information section of the AO44 invoice editor: a set of child view models plus an accounting
 * classification string. Each child is registered with this object's change tracker, so an edit in
 * any child marks the whole section as changed. Load copies the invoice header and info into the
 * children in one pass. The description child gets a callback that reads a default description
 * from the roaming AO44 invoice options in storage.
 */
using System;
using System.Reactive.Linq;

using ZALDERIX.Data;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.UX.Edit.Invoices.Common.ViewModels;
using ZALDERIX.UX.Collections;

namespace ZALDERIX.UX.Edit.Invoices.AO44.ViewModels
{
	public sealed class InformationViewModel : UXViewModel, ITracksChanges
	{
		public ChangeTracker ChangeTracker { get; } = new ChangeTracker();

		public HeaderViewModel Header { get; }
		public ClientViewModel Client { get; }
		public CaseKindViewModel CaseKind { get; }
		public RealtimeProvidedToOfficeViewModel RealtimeProvidedToOffice { get; }
		public ProvidedUnderConditionViewModel ProvidedUnderCondition { get; }
		public InReCaseHeaderViewModel CaseHeader { get; }
		public DescriptionViewModel Description { get; }

		readonly PropertyFacade<string> _accountingClassification;
		public string AccountingClassification { get => _accountingClassification.Value; set => _accountingClassification.Value = value; }

		public InformationViewModel(DataContextBuilder dataContextBuilder) : base(null)
		{
			if (dataContextBuilder == null) { throw new ArgumentNullException(nameof(dataContextBuilder)); }

			// The facade is created and tracked here so that Load can later feed
			// info.AccountingClassification into it through ToProperty.
			_accountingClassification = this.PropFacade(vm => vm.AccountingClassification).TrackChanges(this);
			Header = new HeaderViewModel().TrackViewModelChanges(this);
			Client = new ClientViewModel(dataContextBuilder).TrackViewModelChanges(this);
			CaseKind = new CaseKindViewModel().TrackViewModelChanges(this);
			RealtimeProvidedToOffice = new RealtimeProvidedToOfficeViewModel().TrackViewModelChanges(this);
			ProvidedUnderCondition = new ProvidedUnderConditionViewModel().TrackViewModelChanges(this);
			CaseHeader = new InReCaseHeaderViewModel().TrackViewModelChanges(this);
			// Each call to this delegate opens a fresh data context and disposes it after reading,
			// so no context is kept open between calls.
			Description = new DescriptionViewModel(() => {
				using (DataContext cx = dataContextBuilder.GetInstance())
				{
					return cx.RoamingContext.AO44InvoiceOptions.Read().Description.Value;
				}
			}).TrackViewModelChanges(this);
		}

		public void Load(Header header, AO44Info info)
		{
			if (header == null) { throw new ArgumentNullException(nameof(header)); }
			if (info == null) { throw new ArgumentNullException(nameof(info)); }

			// The header child needs the duty district code from info as well as the header
			// itself.
			Header.Load(header, info.DutyDistrictCode);
			Client.Load(info.Client);
			CaseKind.Load(info.CaseKind);
			RealtimeProvidedToOffice.Load(info.ProvidedToOfficeKind);
			ProvidedUnderCondition.Load(info.ProvidedUnderCondition);
			CaseHeader.Load(info.CaseHeader);
			Description.Load(info.Description);
			// The classification string goes through the tracked facade rather than a child view
			// model, so its change tracking works the same way.
			info.AccountingClassification.ToProperty(this, _accountingClassification);
		}
	}
}
