/*
 * Client representation statuses that a CJA24 voucher can record.
 */
namespace ZALDERIX.UX.Edit.Invoices.CJA24.ViewModels
{
    public enum ClientStatus { PanelAttorney, RetainedAttorney, ProSe, LegalOrganization }
}
