/*
 * Converts representation type codes in both directions between the CJA24RepresentationType source
 * enum and the RepresentationType facade enum. Both switches list the same twenty-six two-letter
 * members, and each member maps to the member of identical name on the other side. Because
 * matching is by name, the numeric values of the two enums do not have to line up. A member added
 * to either enum without a matching arm in both switches reaches the discard arm and throws at
 * conversion time instead of passing through silently.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.FacadeConverters
{
    /// <summary>
    /// Sealed, stateless converter; all behaviour lives in the two switch expressions below.
    /// </summary>
    public sealed class RepresentationTypeFacadeConverter
        : TwoWayFacadeConverter<CJA24RepresentationType, RepresentationType>
    {
        /// <summary>
        /// Shared instance, referenced by RepresentationViewModel.Load when it binds the
        /// representation type.
        /// </summary>
        public static readonly RepresentationTypeFacadeConverter Default
            = new RepresentationTypeFacadeConverter();


        /// <summary>
        /// Looks the facade member up among the twenty-six arms and returns the source member of
        /// the same name. For example, RepresentationType.CA becomes CJA24RepresentationType.CA. A
        /// value with no arm, such as an integer cast to the enum, throws
        /// ArgumentOutOfRangeException naming facadeValue.
        /// </summary>
        public override CJA24RepresentationType FacadeToSource(RepresentationType facadeValue)
            => facadeValue switch
            {
                RepresentationType.AF => CJA24RepresentationType.AF,
                RepresentationType.AP => CJA24RepresentationType.AP,
                RepresentationType.BP => CJA24RepresentationType.BP,
                RepresentationType.CA => CJA24RepresentationType.CA,
                RepresentationType.CC => CJA24RepresentationType.CC,
                RepresentationType.CF => CJA24RepresentationType.CF,
                RepresentationType.CH => CJA24RepresentationType.CH,
                RepresentationType.EW => CJA24RepresentationType.EW,
                RepresentationType.EX => CJA24RepresentationType.EX,
                RepresentationType.HA => CJA24RepresentationType.HA,
                RepresentationType.HC => CJA24RepresentationType.HC,
                RepresentationType.JU => CJA24RepresentationType.JU,
                RepresentationType.MA => CJA24RepresentationType.MA,
                RepresentationType.MC => CJA24RepresentationType.MC,
                RepresentationType.ML => CJA24RepresentationType.ML,
                RepresentationType.NT => CJA24RepresentationType.NT,
                RepresentationType.OT => CJA24RepresentationType.OT,
                RepresentationType.PA => CJA24RepresentationType.PA,
                RepresentationType.PL => CJA24RepresentationType.PL,
                RepresentationType.PR => CJA24RepresentationType.PR,
                RepresentationType.PT => CJA24RepresentationType.PT,
                RepresentationType.SC => CJA24RepresentationType.SC,
                RepresentationType.SR => CJA24RepresentationType.SR,
                RepresentationType.TD => CJA24RepresentationType.TD,
                RepresentationType.WI => CJA24RepresentationType.WI,
                RepresentationType.WW => CJA24RepresentationType.WW,
                _ => throw new ArgumentOutOfRangeException(nameof(facadeValue))
            };


        /// <summary>
        /// Reverse lookup over the same twenty-six names in the same order, so any listed code
        /// survives a round trip unchanged. For example, CJA24RepresentationType.WW becomes
        /// RepresentationType.WW and converts back to the same member. An unlisted source value
        /// throws ArgumentOutOfRangeException naming sourceValue rather than falling back to a
        /// default code.
        /// </summary>
        public override RepresentationType SourceToFacade(CJA24RepresentationType sourceValue)
            => sourceValue switch
            {
                CJA24RepresentationType.AF => RepresentationType.AF,
                CJA24RepresentationType.AP => RepresentationType.AP,
                CJA24RepresentationType.BP => RepresentationType.BP,
                CJA24RepresentationType.CA => RepresentationType.CA,
                CJA24RepresentationType.CC => RepresentationType.CC,
                CJA24RepresentationType.CF => RepresentationType.CF,
                CJA24RepresentationType.CH => RepresentationType.CH,
                CJA24RepresentationType.EW => RepresentationType.EW,
                CJA24RepresentationType.EX => RepresentationType.EX,
                CJA24RepresentationType.HA => RepresentationType.HA,
                CJA24RepresentationType.HC => RepresentationType.HC,
                CJA24RepresentationType.JU => RepresentationType.JU,
                CJA24RepresentationType.MA => RepresentationType.MA,
                CJA24RepresentationType.MC => RepresentationType.MC,
                CJA24RepresentationType.ML => RepresentationType.ML,
                CJA24RepresentationType.NT => RepresentationType.NT,
                CJA24RepresentationType.OT => RepresentationType.OT,
                CJA24RepresentationType.PA => RepresentationType.PA,
                CJA24RepresentationType.PL => RepresentationType.PL,
                CJA24RepresentationType.PR => RepresentationType.PR,
                CJA24RepresentationType.PT => RepresentationType.PT,
                CJA24RepresentationType.SC => RepresentationType.SC,
                CJA24RepresentationType.SR => RepresentationType.SR,
                CJA24RepresentationType.TD => RepresentationType.TD,
                CJA24RepresentationType.WI => RepresentationType.WI,
                CJA24RepresentationType.WW => RepresentationType.WW,
                _ => throw new ArgumentOutOfRangeException(nameof(sourceValue))
            };
    }
}
