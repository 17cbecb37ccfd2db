/*
 * Says whether money moved as a payment, a deposit or a refund.
 */
namespace ZALDERIX.Domain.Models.Invoice
{
    public enum CashFlowKind
    {
        Payment,
        Deposit,
        Refund
    }
}
