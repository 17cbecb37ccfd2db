/*
 * Holds an optional invoice count; the parameterless constructor leaves Count null.
 */
namespace ZALDERIX.Domain.Models.Settings.Invoices.Filter
{
    public class MostRecentCountFilter
    {
        public int? Count { get; set; }

        public MostRecentCountFilter()
            : this(null) { }

        public MostRecentCountFilter(int? count)
        {
            Count = count;
        }
    }
}
