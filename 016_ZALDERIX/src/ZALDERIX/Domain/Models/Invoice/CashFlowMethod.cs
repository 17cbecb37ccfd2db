/*
 * Says how money moved: by check, or by any other method.
 */
namespace ZALDERIX.Domain.Models.Invoice
{
    public enum CashFlowMethod
    {
        Check,
        Other
    }
}
