/*
 * Database row for one depreciation entry. It records the property, its acquisition date and cost,
 * the prior depreciation, and the method, rate and amount for a given year.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ZALDERIX.Data.Tables
{
    public class DepreciationItem : IDbEntity, ITimestamped, IIdentifiable
    {
        [Key]
        public int Id { get; set; }
        public DateTimeOffset CreationTimestamp { get; set; }
        public DateTimeOffset ModificationTimestamp { get; set; }
        public DateTime EntryDate { get; set; }
        public int DepreciationYear { get; set; }
        public string PropertyDescription { get; set; }
        public DateTime AcquiredDate { get; set; }
        public decimal Cost { get; set; }
        public decimal PreviousDepreciation { get; set; }
        public string Method { get; set; }
        public decimal Rate { get; set; }
        public decimal Amount { get; set; }

        /// <summary>
        /// New rows default the entry and acquisition dates to the current local date and time, and
        /// the depreciation year to the current year.
        /// </summary>
        public DepreciationItem()
        {
            EntryDate = DateTime.Now;
            DepreciationYear = DateTime.Now.Year;
            AcquiredDate = DateTime.Now;
        }

        /// <summary>
        /// Builds a space-separated summary using the current culture's short date format and
        /// default decimal formatting. A null description or method prints as nothing.
        /// </summary>
        public override string ToString()
        {
            return $"{EntryDate.ToShortDateString()} {DepreciationYear} {PropertyDescription} " +
                $"{AcquiredDate.ToShortDateString()} {Cost} {PreviousDepreciation} {Method} " +
                $"{Rate} {Amount}";
        }
    }
}
