/*
 * Converts the domain's nullable office kind to the view-model's nullable office kind and back,
 * for two-way binding. Null passes through unchanged in both directions. Domain Defender pairs
 * with view-model PublicDefender. Any value without an arm throws ArgumentOutOfRangeException.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.AO44.FacadeConverters
{
	public sealed class NullableProvidedToOfficeKindFacadeConverter : TwoWayFacadeConverter<ProvidedToOfficeKind?, Common.ViewModels.ProvidedToOfficeKind?>
	{
		/// <summary>
		/// A shared instance; the converter has no fields, so one instance can serve every binding.
		/// </summary>
		public static readonly NullableProvidedToOfficeKindFacadeConverter Default = new NullableProvidedToOfficeKindFacadeConverter();

		public override ProvidedToOfficeKind? FacadeToSource(Common.ViewModels.ProvidedToOfficeKind? facadeValue) => facadeValue switch
		{
			null => null,
			Common.ViewModels.ProvidedToOfficeKind.Attorney => ProvidedToOfficeKind.Attorney,
			Common.ViewModels.ProvidedToOfficeKind.PublicDefender => ProvidedToOfficeKind.Defender,
			_ => throw new ArgumentOutOfRangeException(nameof(facadeValue))
		};

		public override Common.ViewModels.ProvidedToOfficeKind? SourceToFacade(ProvidedToOfficeKind? sourceValue) => sourceValue switch
		{
			null => null,
			ProvidedToOfficeKind.Attorney => Common.ViewModels.ProvidedToOfficeKind.Attorney,
			ProvidedToOfficeKind.Defender => Common.ViewModels.ProvidedToOfficeKind.PublicDefender,
			_ => throw new ArgumentOutOfRangeException(nameof(sourceValue))
		};
	}
}
