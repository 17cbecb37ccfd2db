/*
 * The page-count model for the proceedings section. PageCategory holds originals and copies.
 * PageClassification groups six categories, and RealtimePageClassification groups three.
 * ProceedingsViewModel pairs a civil and a criminal set of each. Every type is immutable. Totals
 * are built as new objects on each read, and Add combines two classifications category by category
 * into a fresh object, which lets a caller accumulate counts across many records starting from the
 * all-zero defaults.
 */
using System;

namespace ZALDERIX.ReportGen.Templates.QuarterlyReport.ViewModels
{
    public sealed class PageCategory : PrintViewModelBase
    {
        public int Originals { get; }
        public int Copies { get; }
        /// <summary>
        /// Example: 10 originals and 25 copies give All = 35.
        /// </summary>
        public int All => Originals + Copies;

        public PageCategory() : this(0, 0)
        { }

        public PageCategory(int originals, int copies)
        {
            Originals = originals;
            Copies = copies;
        }

        /// <summary>
        /// Adds originals and copies separately across all arguments. A null array throws, and an
        /// empty array yields (0, 0). For example, Sum of (1, 2) and (3, 4) gives (4, 6).
        /// </summary>
        public static PageCategory Sum(params PageCategory[] pageCategories)
        {
            if (pageCategories == null) throw new ArgumentNullException(nameof(pageCategories));
            int originals = 0, copies = 0;
            foreach (var pageCategory in pageCategories)
            {
                originals += pageCategory.Originals;
                copies += pageCategory.Copies;
            }
            return new PageCategory(originals, copies);
        }
    }

    public sealed class PageClassification : PrintViewModelBase
    {
        public PageCategory Ordinary { get; }
        public PageCategory Day14 { get; }
        public PageCategory Expedited { get; }
        public PageCategory Day3 { get; }
        public PageCategory Daily { get; }
        public PageCategory Hourly { get; }

        /// <summary>
        /// TotalPages is rebuilt through Sum on every read and returns a new object each time.
        /// </summary>
        public PageCategory TotalPages => PageCategory.Sum(Ordinary, Day14, Expedited, Day3, Daily, Hourly);
        
        /// <summary>
        /// The all-zero default is the starting value for summing classifications with Add.
        /// </summary>
        public PageClassification() : this(new PageCategory(), new PageCategory(), new PageCategory(), new PageCategory(), new PageCategory(), new PageCategory())
        { }

        public PageClassification(PageCategory ordinary, PageCategory day14, PageCategory expedited, PageCategory day3, PageCategory daily, PageCategory hourly)
        {
            Ordinary = ordinary ?? throw new ArgumentNullException(nameof(ordinary));
            Day14 = day14 ?? throw new ArgumentNullException(nameof(day14));
            Expedited = expedited ?? throw new ArgumentNullException(nameof(expedited));
            Day3 = day3 ?? throw new ArgumentNullException(nameof(day3));
            Daily = daily ?? throw new ArgumentNullException(nameof(daily));
            Hourly = hourly ?? throw new ArgumentNullException(nameof(hourly));
        }

        /// <summary>
        /// Neither input is changed. Each of the six categories is summed pairwise into a new
        /// object. For example, Ordinary (2, 1) plus Ordinary (3, 4) gives Ordinary (5, 5).
        /// </summary>
        public static PageClassification Add(PageClassification x, PageClassification y)
        {
            return new PageClassification(
                PageCategory.Sum(x.Ordinary, y.Ordinary),
                PageCategory.Sum(x.Day14, y.Day14),
                PageCategory.Sum(x.Expedited, y.Expedited),
                PageCategory.Sum(x.Day3, y.Day3),
                PageCategory.Sum(x.Daily, y.Daily),
                PageCategory.Sum(x.Hourly, y.Hourly));
        }
    }

    public sealed class ProceedingsViewModel : PrintViewModelBase
    {
        public PageClassification Civil { get; }
        public PageClassification Criminal { get; }
        public RealtimePageClassification CivilRealtime { get; }
        public RealtimePageClassification CriminalRealtime { get; }

        public ProceedingsViewModel(PageClassification civil, PageClassification criminal, RealtimePageClassification civilRealtime, RealtimePageClassification criminalRealtime)
        {
            Civil = civil ?? throw new ArgumentNullException(nameof(civil));
            Criminal = criminal ?? throw new ArgumentNullException(nameof(criminal));
            CivilRealtime = civilRealtime ?? throw new ArgumentNullException(nameof(civilRealtime));
            CriminalRealtime = criminalRealtime ?? throw new ArgumentNullException(nameof(criminalRealtime));
        }
    }

    public class RealtimePageClassification
    {
        public PageCategory Attorney { get; }
        public PageCategory CJA { get; }
        public PageCategory Other { get; }

        public PageCategory TotalPages => PageCategory.Sum(Attorney, CJA, Other);
        
        public RealtimePageClassification() : this(new PageCategory(), new PageCategory(), new PageCategory())
        { }

        /// <summary>
        /// The second argument, named defender, is stored as CJA.
        /// </summary>
        public RealtimePageClassification(PageCategory attorney, PageCategory defender, PageCategory other)
        {
            Attorney = attorney ?? throw new ArgumentNullException(nameof(attorney));
            CJA = defender ?? throw new ArgumentNullException(nameof(defender));
            Other = other ?? throw new ArgumentNullException(nameof(other));
        }

        public static RealtimePageClassification Add(RealtimePageClassification left, RealtimePageClassification right)
        {
            // left is checked first, so when both arguments are null the exception names left. The
            // guarded case checks right only after left is known to be non-null.
            switch (left)
            {
                case null:
                    throw new ArgumentNullException(nameof(left));
                case var _ when right == null:
                    throw new ArgumentNullException(nameof(right));
            }

            // Builds a new classification from pairwise sums. For example, Attorney (1, 0) plus
            // Attorney (2, 3) gives Attorney (3, 3).
            return new RealtimePageClassification(
                PageCategory.Sum(left.Attorney, right.Attorney),
                PageCategory.Sum(left.CJA, right.CJA),
                PageCategory.Sum(left.Other, right.Other)
            );
        }
    }
}
