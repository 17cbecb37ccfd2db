/*
 * Collects header fields in settable properties and turns them into a Header for a given invoice
 * kind.
 */
using System;

namespace ZALDERIX.Domain.Models.Invoice
{
    public sealed class HeaderBuilder
    {
        public DateTime EntryDate { get; set; }

        public int InvoiceNumber { get; set; }

        public DateTime OrderDate { get; set; }

        public DateTime? DeliveryDate { get; set; }

        /// <summary>
        /// Unset fields keep their defaults: DateTime.MinValue for dates, invoice number 0 and no
        /// delivery date.
        /// </summary>
        public HeaderBuilder()
        {
        }

        public HeaderBuilder(DateTime entryDate, int invoiceNumber, DateTime orderDate, DateTime? deliveryDate)
        {
            EntryDate = entryDate;
            InvoiceNumber = invoiceNumber;
            OrderDate = orderDate;
            DeliveryDate = deliveryDate;
        }

        /// <summary>
        /// The builder is not changed, so it can build several headers with the same values.
        /// </summary>
        public Header Build(InvoiceKind invoiceKind)
        {
            return new Header(invoiceKind, EntryDate, InvoiceNumber, OrderDate, DeliveryDate);
        }
    }
}
