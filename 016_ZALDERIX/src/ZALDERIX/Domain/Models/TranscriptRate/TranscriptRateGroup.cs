/*
 * Holds one CategoryRate for each delivery category, from Ordinary through Realtime. The
 * parameterless constructor fills every category with Money.Zero prices.
 */
using System;

namespace ZALDERIX.Domain.Models.TranscriptRate
{
    /// <summary>A rate schedule: the page rates of every delivery category. The empty schedule charges nothing.</summary>
    public sealed class TranscriptRateGroup
    {
        public CategoryRate Ordinary { get; }
        public CategoryRate Day14 { get; }
        public CategoryRate Expedited { get; }
        public CategoryRate Day3 { get; }
        public CategoryRate Daily { get; }
        public CategoryRate Hourly { get; }
        public CategoryRate Realtime { get; }

        public TranscriptRateGroup()
            : this(Free(), Free(), Free(), Free(), Free(), Free(), Free())
        {
        }

        /// <summary>
        /// Every category is required: a null argument throws ArgumentNullException naming that
        /// argument, so none of the seven properties is ever null.
        /// </summary>
        public TranscriptRateGroup(CategoryRate ordinary, CategoryRate day14, CategoryRate expedited, CategoryRate day3, CategoryRate daily, CategoryRate hourly, CategoryRate realtime)
        {
            Ordinary = ordinary ?? throw new ArgumentNullException(nameof(ordinary));
            Day14 = day14 ?? throw new ArgumentNullException(nameof(day14));
            Expedited = expedited ?? throw new ArgumentNullException(nameof(expedited));
            Day3 = day3 ?? throw new ArgumentNullException(nameof(day3));
            Daily = daily ?? throw new ArgumentNullException(nameof(daily));
            Hourly = hourly ?? throw new ArgumentNullException(nameof(hourly));
            Realtime = realtime ?? throw new ArgumentNullException(nameof(realtime));
        }

        /// <summary>
        /// Each call builds a new CategoryRate whose original, first-copy and additional-copy
        /// prices are all Money.Zero, so the seven default categories are separate instances.
        /// </summary>
        private static CategoryRate Free() => new CategoryRate(Money.Zero, Money.Zero, Money.Zero);
    }
}
