/*
 * Stores the unit prices and page counts for one turnaround tier in three parts (original, first
 * copy and additional copy) and converts them to a domain PagePriceCategory and back.
 * FromDomainModel refreshes only the prices from a transcript rate and leaves page counts as they
 * were.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;
using DomainModel = ZALDERIX.Domain.Models.TranscriptRate;
using InvoiceModel = ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.Data.Tables.Invoice {
    public sealed class PagePrice {
        public int OriginalPages { get; set; }
        public decimal OriginalPrice { get; set; }

        public int FirstPages { get; set; }
        public decimal FirstPrice { get; set; }

        public int SecondPages { get; set; }
        public decimal SecondPrice { get; set; }

        /// <summary>
        /// Counts copy pages only, not original pages: FirstPages 2 and SecondPages 3 give 5. The
        /// value is computed, not stored.
        /// </summary>
        [NotMapped]
        public int TotalNumberOfCopies => FirstPages + SecondPages;

        /// <summary>
        /// Each line item's description is the tier label plus a suffix, and its quantity is that
        /// part's page count.
        /// </summary>
        public InvoiceModel.PagePriceCategory<InvoiceModel.PluralLineItem> GetPagePriceBlock (string description) =>
            new InvoiceModel.PagePriceCategory<InvoiceModel.PluralLineItem> (
                description,
                new InvoiceModel.PluralLineItem (description + " Original", OriginalPrice, OriginalPages),
                new InvoiceModel.PluralLineItem (description + " First copy", FirstPrice, FirstPages),
                new InvoiceModel.PluralLineItem (description + " Additional copy", SecondPrice, SecondPages)
            );

        public void SetPagePriceCategory (InvoiceModel.PagePriceCategory<InvoiceModel.PluralLineItem> category) {
            if (category == null)
                throw new ArgumentNullException (nameof (category));

            OriginalPages = category.OriginalPagePrice.Quantity.Value;
            OriginalPrice = (decimal)category.OriginalPagePrice.UnitPrice.Value;
            FirstPages = category.FirstCopyPagePrice.Quantity.Value;
            FirstPrice = (decimal)category.FirstCopyPagePrice.UnitPrice.Value;
            SecondPages = category.SecondCopyPagePrice.Quantity.Value;
            SecondPrice = (decimal)category.SecondCopyPagePrice.UnitPrice.Value;
        }

        public static PagePrice FromDomainModel (PagePrice existing, DomainModel.CategoryRate domain) {
            if (domain == null)
                throw new ArgumentNullException (nameof (domain));

            // A null existing entity yields a new one with zero page counts; otherwise the given
            // entity is changed in place and returned.
            var entity = existing ?? new PagePrice ();
            entity.OriginalPrice = (decimal)domain.OriginalPrice;
            entity.FirstPrice = (decimal)domain.FirstCopyPrice;
            entity.SecondPrice = (decimal)domain.AdditionalCopyPrice;

            return entity;
        }
    }
}
