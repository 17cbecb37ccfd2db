/*
 * Maps the kind of person represented in both directions between the CJA24TypePersonRepresented
 * source enum and the TypePersonRepresented facade enum. Each of the five members pairs with its
 * namesake, and a value with no pair throws ArgumentOutOfRangeException.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.FacadeConverters
{
    public sealed class TypePersonRepresentedFacadeConverter
        : TwoWayFacadeConverter<CJA24TypePersonRepresented, TypePersonRepresented>
    {
        /// <summary>
        /// Shared instance used by RepresentationViewModel.Load; the class holds no state.
        /// </summary>
        public static readonly TypePersonRepresentedFacadeConverter Default
            = new TypePersonRepresentedFacadeConverter();


        /// <summary>
        /// Looks up the facade member by name. For example, JuvenileDefendant becomes
        /// CJA24TypePersonRepresented.JuvenileDefendant. Other is a real member mapped like the
        /// rest, not a fallback, so unmatched input still throws.
        /// </summary>
        public override CJA24TypePersonRepresented FacadeToSource(TypePersonRepresented facadeValue)
            => facadeValue switch
            {
                TypePersonRepresented.AdultDefendant => CJA24TypePersonRepresented.AdultDefendant,
                TypePersonRepresented.Appellant => CJA24TypePersonRepresented.Appellant,
                TypePersonRepresented.Appellee => CJA24TypePersonRepresented.Appellee,
                TypePersonRepresented.JuvenileDefendant => CJA24TypePersonRepresented.JuvenileDefendant,
                TypePersonRepresented.Other => CJA24TypePersonRepresented.Other,
                _ => throw new ArgumentOutOfRangeException(nameof(facadeValue))
            };


        /// <summary>
        /// Inverse of FacadeToSource over the same five pairs, so every listed value round-trips
        /// unchanged.
        /// </summary>
        public override TypePersonRepresented SourceToFacade(CJA24TypePersonRepresented sourceValue)
            => sourceValue switch
            {
                CJA24TypePersonRepresented.AdultDefendant => TypePersonRepresented.AdultDefendant,
                CJA24TypePersonRepresented.Appellant => TypePersonRepresented.Appellant,
                CJA24TypePersonRepresented.Appellee => TypePersonRepresented.Appellee,
                CJA24TypePersonRepresented.JuvenileDefendant => TypePersonRepresented.JuvenileDefendant,
                CJA24TypePersonRepresented.Other => TypePersonRepresented.Other,
                _ => throw new ArgumentOutOfRangeException(nameof(sourceValue))
            };
    }
}
