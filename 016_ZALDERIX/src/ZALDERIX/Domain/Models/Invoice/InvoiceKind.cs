/*
 * Names the four invoice kinds that an invoice header can be built for.
 */
namespace ZALDERIX.Domain.Models.Invoice
{
    public enum InvoiceKind
    {
        AO44,
        CJA24,
        SF1034,
        Private
    }
}
