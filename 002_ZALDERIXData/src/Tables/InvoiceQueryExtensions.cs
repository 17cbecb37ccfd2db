/*
 * Adds eager loading to invoice queries. One method loads all seven price entries of a page-price
 * invoice's group, and the other loads each invoice's client together with that client's firm.
 */
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Invoice = ZALDERIX.Data.Tables.Invoice;

namespace ZALDERIX.Data
{
    public static class InvoiceQueryExtensions
    {
        public static IQueryable<TInvoice> IncludePagePrices<TInvoice>(this IQueryable<TInvoice> invoices)
            where TInvoice : Invoice.Invoice
        {
            // The as casts let Include reach members of the derived PagePriceInvoice type while
            // other invoice types are left as they are. Each line loads PagePriceGroup together
            // with one of its prices.
            return invoices
                .Include(i => (i as Invoice.PagePriceInvoice).PagePriceGroup.Ordinary)
                .Include(i => (i as Invoice.PagePriceInvoice).PagePriceGroup.Day14)
                .Include(i => (i as Invoice.PagePriceInvoice).PagePriceGroup.Expedited)
                .Include(i => (i as Invoice.PagePriceInvoice).PagePriceGroup.Day3)
                .Include(i => (i as Invoice.PagePriceInvoice).PagePriceGroup.Daily)
                .Include(i => (i as Invoice.PagePriceInvoice).PagePriceGroup.Hourly)
                .Include(i => (i as Invoice.PagePriceInvoice).PagePriceGroup.Realtime);
        }

        public static IQueryable<TInvoice> IncludeClientFirm<TInvoice>(this IQueryable<TInvoice> invoices)
            where TInvoice : Invoice.Invoice
        {
            return invoices.Include(i => i.Client.Firm);
        }
    }
}
