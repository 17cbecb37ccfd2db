/*
 * Chooses which date, if any, goes in an AO44 printout's signature.
 */
using ZALDERIX.Domain;
using ZALDERIX.Domain.Models.Settings.Invoices;
using ZALDERIX.ReportGen;

namespace ZALDERIX.UX.Print.Invoices.AO44.ViewModels
{
    public enum InvoiceSignatureDate { Invoice, Today, None, DeliveryDate }

    /// <summary>
    /// The saved options name the signature date with the domain's <see cref="SignatureDateKind"/>.
    /// </summary>
    public static class InvoiceSignatureDateExtensions
    {
        public static InvoiceSignatureDate ToInvoiceSignatureDate(this SignatureDateKind kind) => kind switch
        {
            SignatureDateKind.None => InvoiceSignatureDate.None,
            SignatureDateKind.Today => InvoiceSignatureDate.Today,
            SignatureDateKind.Entry => InvoiceSignatureDate.Invoice,
            SignatureDateKind.Delivery => InvoiceSignatureDate.DeliveryDate,
            _ => throw new EnumCaseNotImplementedException(kind)
        };
    }
}
