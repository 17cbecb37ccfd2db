/*
 * Holds two validated bounds; record equality compares Start and End, so matching dates give equal
 * options.
 */
using System;

namespace ZALDERIX.Documents.Reports.AttendanceLedger.Revision201812.Query
{
    public sealed record QueryOptions
    {
        public DateTime Start { get; }
        public DateTime End { get; }

        public QueryOptions(DateTime start, DateTime end)
        {
            // Strict comparison: equal start and end are accepted as a zero-length range.
            if (end < start) {
                throw new ArgumentException("End date cannot begin before the start date.");
            }
            (Start, End) = (start, end);
        }
    }
}
