/*
 * Lists the four client statuses used by CJA24.
 */
namespace ZALDERIX.Domain.Models.Invoice
{
    public enum CJA24ClientStatus
    {
        PanelAttorney,
        RetainedAttorney,
        ProSe,
        LegalOrganization
    }
}
