/*
 * Maps client status values one-to-one in both directions, between the CJA24ClientStatus source
 * enum and the ClientStatus facade enum. Pairs are matched by member name, not by numeric value.
 */
using System;
using ZALDERIX.Domain.Models.Invoice;
using ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels;
using ZALDERIX.UX.FacadeConverters;

namespace ZALDERIX.UX.Edit.Invoices.CJA24.FacadeConverters
{
    public sealed class ClientStatusFacadeConverter
        : TwoWayFacadeConverter<CJA24ClientStatus, ClientStatus>
    {
        /// <summary>
        /// Shared instance; the converter holds no fields, so one object can serve every use.
        /// </summary>
        public static readonly ClientStatusFacadeConverter Default
            = new ClientStatusFacadeConverter();


        /// <summary>
        /// Maps each of the four facade members to the source member with the same name. Any other
        /// value, such as an out-of-range integer cast to the enum, throws
        /// ArgumentOutOfRangeException naming facadeValue.
        /// </summary>
        public override CJA24ClientStatus FacadeToSource(ClientStatus facadeValue)
            => facadeValue switch
            {
                ClientStatus.LegalOrganization => CJA24ClientStatus.LegalOrganization,
                ClientStatus.PanelAttorney => CJA24ClientStatus.PanelAttorney,
                ClientStatus.ProSe => CJA24ClientStatus.ProSe,
                ClientStatus.RetainedAttorney => CJA24ClientStatus.RetainedAttorney,
                _ => throw new ArgumentOutOfRangeException(nameof(facadeValue))
            };


        /// <summary>
        /// Inverse of FacadeToSource over the same four pairs, so a value converted there and back
        /// comes out unchanged. Unmatched values throw as well.
        /// </summary>
        public override ClientStatus SourceToFacade(CJA24ClientStatus sourceValue)
            => sourceValue switch
            {
                CJA24ClientStatus.LegalOrganization => ClientStatus.LegalOrganization,
                CJA24ClientStatus.PanelAttorney => ClientStatus.PanelAttorney,
                CJA24ClientStatus.ProSe => ClientStatus.ProSe,
                CJA24ClientStatus.RetainedAttorney => ClientStatus.RetainedAttorney,
                _ => throw new ArgumentOutOfRangeException(nameof(sourceValue))
            };
    }
}
