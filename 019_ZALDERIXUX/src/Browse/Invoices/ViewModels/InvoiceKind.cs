/*
 * Invoice form types; Unknown is listed first, so it is the enum's default value.
 */
namespace ZALDERIX.UX.Browse.Invoices.ViewModels
{
    public enum InvoiceKind { Unknown, AO44, CJA24, SF1034, Private }
}
