/*
 * Translates the AO44 provided-under-condition kind between the domain enum and the view-model
 * enum, which have the same member names, mapping each member to its namesake in each direction.
 * The two switches mirror each other, so a value converted to the facade and back returns to
 * itself. A member added to either enum without a matching arm here throws
 * ArgumentOutOfRangeException when it reaches the converter, rather than falling back to None.
 */
using System;
using ZALDERIX.UX.Edit.Invoices.AO44.ViewModels;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.AO44.FacadeConverters
{
	public sealed class ProvidedUnderConditionKindFacadeConverter : TwoWayFacadeConverter<Domain.Models.Invoice.AO44ProvidedUnderConditionKind, ProvidedUnderConditionKind>
	{
		/// <summary>
		/// The shared instance that ProvidedUnderConditionViewModel.Load uses to bind its Condition
		/// property.
		/// </summary>
		public static readonly ProvidedUnderConditionKindFacadeConverter Default = new ProvidedUnderConditionKindFacadeConverter();

		public override Domain.Models.Invoice.AO44ProvidedUnderConditionKind FacadeToSource(ProvidedUnderConditionKind facadeValue) => facadeValue switch
		{
			ProvidedUnderConditionKind.Appeal => Domain.Models.Invoice.AO44ProvidedUnderConditionKind.Appeal,
			ProvidedUnderConditionKind.NoChargeArraignmentPleaSentence => Domain.Models.Invoice.AO44ProvidedUnderConditionKind.NoChargeArraignmentPleaSentence,
			ProvidedUnderConditionKind.NoChargeJudicialOfficer => Domain.Models.Invoice.AO44ProvidedUnderConditionKind.NoChargeJudicialOfficer,
			ProvidedUnderConditionKind.None => Domain.Models.Invoice.AO44ProvidedUnderConditionKind.None,
			_ => throw new ArgumentOutOfRangeException(nameof(facadeValue))
		};

		public override ProvidedUnderConditionKind SourceToFacade(Domain.Models.Invoice.AO44ProvidedUnderConditionKind sourceValue) => sourceValue switch
		{
			Domain.Models.Invoice.AO44ProvidedUnderConditionKind.Appeal => ProvidedUnderConditionKind.Appeal,
			Domain.Models.Invoice.AO44ProvidedUnderConditionKind.NoChargeArraignmentPleaSentence => ProvidedUnderConditionKind.NoChargeArraignmentPleaSentence,
			Domain.Models.Invoice.AO44ProvidedUnderConditionKind.NoChargeJudicialOfficer => ProvidedUnderConditionKind.NoChargeJudicialOfficer,
			Domain.Models.Invoice.AO44ProvidedUnderConditionKind.None => ProvidedUnderConditionKind.None,
			_ => throw new ArgumentOutOfRangeException(nameof(sourceValue))
		};
	}
}
