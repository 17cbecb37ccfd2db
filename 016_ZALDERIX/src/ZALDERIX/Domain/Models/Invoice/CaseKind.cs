/*
 * Says whether a case is criminal or civil.
 */
namespace ZALDERIX.Domain.Models.Invoice
{
    public enum CaseKind
    {
        Criminal,
        Civil
    }
}
