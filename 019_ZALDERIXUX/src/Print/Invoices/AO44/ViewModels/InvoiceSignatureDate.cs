/*
 * Chooses which date, if any, goes in an AO44 printout's signature.
 */
using ZALDERIX.ReportGen;

namespace ZALDERIX.UX.Print.Invoices.AO44.ViewModels
{
    public enum InvoiceSignatureDate { Invoice, Today, None, DeliveryDate }
}
