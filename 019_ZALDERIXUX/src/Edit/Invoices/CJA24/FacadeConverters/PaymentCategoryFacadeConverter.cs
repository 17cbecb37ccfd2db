/*
 * Translates payment categories in both directions between the CJA24PaymentCategory source enum
 * and the PaymentCategory facade enum. Each of the five members maps to the member of the same
 * name on the other side, and any value outside those five throws.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.FacadeConverters
{
    public sealed class PaymentCategoryFacadeConverter
        : TwoWayFacadeConverter<CJA24PaymentCategory, PaymentCategory>
    {
        /// <summary>
        /// Shared instance; there is no state, so reuse is harmless.
        /// </summary>
        public static readonly PaymentCategoryFacadeConverter Default
            = new PaymentCategoryFacadeConverter();


        /// <summary>
        /// Pairs are matched by name, so the two enums may number their members differently.
        /// Unmatched input throws ArgumentOutOfRangeException naming facadeValue.
        /// </summary>
        public override CJA24PaymentCategory FacadeToSource(PaymentCategory facadeValue)
            => facadeValue switch
            {
                PaymentCategory.Appeal => CJA24PaymentCategory.Appeal,
                PaymentCategory.Felony => CJA24PaymentCategory.Felony,
                PaymentCategory.Misdemeanor => CJA24PaymentCategory.Misdemeanor,
                PaymentCategory.Other => CJA24PaymentCategory.Other,
                PaymentCategory.PettyOffense => CJA24PaymentCategory.PettyOffense,
                _ => throw new ArgumentOutOfRangeException(nameof(facadeValue))
            };


        /// <summary>
        /// Mirror of FacadeToSource over the same five pairs, so Felony to Felony and back returns
        /// Felony.
        /// </summary>
        public override PaymentCategory SourceToFacade(CJA24PaymentCategory sourceValue)
            => sourceValue switch
            {
                CJA24PaymentCategory.Appeal => PaymentCategory.Appeal,
                CJA24PaymentCategory.Felony => PaymentCategory.Felony,
                CJA24PaymentCategory.Misdemeanor => PaymentCategory.Misdemeanor,
                CJA24PaymentCategory.Other => PaymentCategory.Other,
                CJA24PaymentCategory.PettyOffense => PaymentCategory.PettyOffense,
                _ => throw new ArgumentOutOfRangeException(nameof(sourceValue))
            };
    }
}
