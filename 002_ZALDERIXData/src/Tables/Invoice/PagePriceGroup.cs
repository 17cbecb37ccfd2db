/*
 * Persists the seven turnaround tiers of page prices for one PagePriceInvoice, linked through
 * PagePriceInvoiceId, plus a single miscellaneous charge. SetPagePrices and
 * SetMiscellaneousChargeLineItem copy an invoice's domain pricing in, while FromDomainModel
 * updates only the tier prices from a TranscriptRateGroup. Both write into the existing PagePrice
 * objects rather than replacing them.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using InvoiceModel = ZALDERIX.Domain.Models.Invoice;
using DomainModel = ZALDERIX.Domain.Models.TranscriptRate;

namespace ZALDERIX.Data.Tables.Invoice {
    [Table ("PagePriceGroups")]
    public sealed class PagePriceGroup : IDbEntity, ITimestamped {
        [Key]
        public int Id { get; set; }

        public DateTimeOffset CreationTimestamp { get; set; }
        public DateTimeOffset ModificationTimestamp { get; set; }

        public int PagePriceInvoiceId { get; set; }

        public PagePriceInvoice PagePriceInvoice { get; set; }

        public PagePrice Ordinary { get; set; }
        public PagePrice Day14 { get; set; }
        public PagePrice Expedited { get; set; }
        public PagePrice Day3 { get; set; }
        public PagePrice Daily { get; set; }
        public PagePrice Hourly { get; set; }
        public PagePrice Realtime { get; set; }

        public string MiscDescription { get; set; }
        public decimal MiscCharge { get; set; }
        
        /// <summary>
        /// Creating every tier up front lets the setters and FromDomainModel write into each
        /// PagePrice without null checks. An untouched tier reads as zero pages at a zero price.
        /// </summary>
        public PagePriceGroup () {
            Ordinary = new PagePrice ();
            Day14 = new PagePrice ();
            Expedited = new PagePrice ();
            Day3 = new PagePrice ();
            Daily = new PagePrice ();
            Hourly = new PagePrice ();
            Realtime = new PagePrice ();
        }

        public InvoiceModel.SingularLineItem GetMiscellaneousChargeLineItem () =>
            new InvoiceModel.SingularLineItem (MiscDescription, MiscCharge);

        /// <summary>
        /// Only the description and the unit price are kept.
        /// </summary>
        public void SetMiscellaneousChargeLineItem (InvoiceModel.SingularLineItem item) {
            if (item == null)
                throw new ArgumentNullException (nameof (item));

            MiscDescription = item.Description.Value;
            MiscCharge = (decimal)item.UnitPrice.Value;
        }

        /// <summary>
        /// Each domain category is matched to its tier by property, so the labels used when the
        /// pricing scheme is read play no part here.
        /// </summary>
        public void SetPagePrices (InvoiceModel.StandardPagePriceGroup group) {
            if (group == null)
                throw  new ArgumentNullException (nameof (group));

            Ordinary.SetPagePriceCategory (group.OrdinaryPagePrices);
            Day14.SetPagePriceCategory (group.Day14PagePrices);
            Expedited.SetPagePriceCategory (group.ExpeditedPagePrices);
            Day3.SetPagePriceCategory (group.Day3PagePrices);
            Daily.SetPagePriceCategory (group.DailyPagePrices);
            Hourly.SetPagePriceCategory (group.HourlyPagePrices);
            Realtime.SetPagePriceCategory(group.RealtimePagePrices);
        }

        public static PagePriceGroup FromDomainModel (PagePriceGroup existing, DomainModel.TranscriptRateGroup domain) {
            if (domain == null)
                throw new ArgumentNullException (nameof (domain));

            // The return value of PagePrice.FromDomainModel is discarded, so the update relies on
            // each tier already being non-null and being changed in place. Page counts and the
            // miscellaneous charge are left untouched.
            var entity = existing ?? new PagePriceGroup ();
            PagePrice.FromDomainModel (entity.Ordinary, domain.Ordinary);
            PagePrice.FromDomainModel (entity.Day14, domain.Day14);
            PagePrice.FromDomainModel (entity.Expedited, domain.Expedited);
            PagePrice.FromDomainModel (entity.Day3, domain.Day3);
            PagePrice.FromDomainModel (entity.Daily, domain.Daily);
            PagePrice.FromDomainModel (entity.Hourly, domain.Hourly);
            PagePrice.FromDomainModel (entity.Realtime, domain.Realtime);

            return entity;
        }
    }
}
