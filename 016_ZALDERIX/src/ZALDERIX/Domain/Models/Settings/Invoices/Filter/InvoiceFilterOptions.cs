/*
 * Holds invoice list filter settings: an optional subject, an optional filter type and a
 * most-recent-count filter. Subject and type are settable, while the count filter object is fixed
 * at construction.
 */
using ZALDERIX.Domain.Models.Invoice;

namespace ZALDERIX.Domain.Models.Settings.Invoices.Filter
{
    public class InvoiceFilterOptions
    {
        public FilterSubject? FilterSubject { get; set; }

        public FilterType? FilterType { get; set; }

        public MostRecentCountFilter MostRecentCountFilter { get; }

        public InvoiceFilterOptions()
            : this(null, null, new MostRecentCountFilter()) { }

        public InvoiceFilterOptions(FilterSubject? filterSubject, FilterType? filterType, MostRecentCountFilter mostRecentCountFilter)
        {
            this.FilterSubject = filterSubject;
            this.FilterType = filterType;
            // Stored without a null check; the parameterless constructor supplies an empty filter
            // instead.
            this.MostRecentCountFilter = mostRecentCountFilter;
        }
    }
}
