/*
 * Converts between a nullable CJA24DeliveryKind on the source side and a DeliveryKindAuthorization
 * on the facade side. Unlike the other converters here, the source may be null. Null stands for
 * Ordinary, so the facade always has a member to show, while the source stores no kind in the
 * ordinary case.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.FacadeConverters
{
    public sealed class DeliveryKindFacadeConverter
        : TwoWayFacadeConverter<CJA24DeliveryKind?, DeliveryKindAuthorization>
    {
        /// <summary>
        /// Single shared, stateless instance.
        /// </summary>
        public static readonly DeliveryKindFacadeConverter Default
            = new DeliveryKindFacadeConverter();


        /// <summary>
        /// Ordinary yields null rather than an enum member. RealtimeUnedited maps to Realtime,
        /// which is the one pair whose names differ. Any other value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public override CJA24DeliveryKind? FacadeToSource(DeliveryKindAuthorization facadeValue)
            => facadeValue switch
            {
                DeliveryKindAuthorization.Ordinary => null,
                DeliveryKindAuthorization.Day14 => CJA24DeliveryKind.Day14,
                DeliveryKindAuthorization.Expedited => CJA24DeliveryKind.Expedited,
                DeliveryKindAuthorization.Day3 => CJA24DeliveryKind.Day3,
                DeliveryKindAuthorization.Daily => CJA24DeliveryKind.Daily,
                DeliveryKindAuthorization.Hourly => CJA24DeliveryKind.Hourly,
                DeliveryKindAuthorization.RealtimeUnedited => CJA24DeliveryKind.Realtime,
                _ => throw new ArgumentOutOfRangeException(nameof(facadeValue))
            };


        /// <summary>
        /// Null is matched first and gives Ordinary, so Ordinary round-trips through null. The six
        /// non-null members map back to their counterparts; for example, Realtime becomes
        /// RealtimeUnedited.
        /// </summary>
        public override DeliveryKindAuthorization SourceToFacade(CJA24DeliveryKind? sourceValue)
            => sourceValue switch
            {
                null => DeliveryKindAuthorization.Ordinary,
                CJA24DeliveryKind.Day14 => DeliveryKindAuthorization.Day14,
                CJA24DeliveryKind.Expedited => DeliveryKindAuthorization.Expedited,
                CJA24DeliveryKind.Day3 => DeliveryKindAuthorization.Day3,
                CJA24DeliveryKind.Daily => DeliveryKindAuthorization.Daily,
                CJA24DeliveryKind.Hourly => DeliveryKindAuthorization.Hourly,
                CJA24DeliveryKind.Realtime => DeliveryKindAuthorization.RealtimeUnedited,
                _ => throw new ArgumentOutOfRangeException(nameof(sourceValue))
            };
    }
}
