/*
 * Binds the nullable provided-to-office choice to a domain subject through the nullable
 * office-kind converter. Null passes through on either side, and domain Defender appears here as
 * PublicDefender. Edits to the property are change-tracked, and Load rejects a null subject before
 * binding.
 */
using System;
using System.Reactive.Subjects;
using ZALDERIX.UX.Edit.Invoices.Common.ViewModels;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.AO44.ViewModels
{
	public class RealtimeProvidedToOfficeViewModel
		: UXViewModel
		, ITracksChanges
	{
		public RealtimeProvidedToOfficeViewModel()
		{
			_providedToOffice = this.PropFacade(vm => vm.ProvidedToOffice).TrackChanges(this);
		}

		public void Load(ISubject<Domain.Models.Invoice.ProvidedToOfficeKind?> providedToOfficeSubject)
		{
			if (providedToOfficeSubject == null)
			{
				throw new ArgumentNullException(nameof(providedToOfficeSubject));
			}

			providedToOfficeSubject.ConvertTwoWay(AO44.FacadeConverters.NullableProvidedToOfficeKindFacadeConverter.Default).ToProperty(this, _providedToOffice);
		}

		private readonly PropertyFacade<ProvidedToOfficeKind?> _providedToOffice;

		public ProvidedToOfficeKind? ProvidedToOffice { get => _providedToOffice.Value; set => _providedToOffice.Value = value; }

		/// <inheritdoc />
		public ChangeTracker ChangeTracker { get; } = new ChangeTracker();
	}
}
