/*
 * Checks the DateOnly type's text form and ordering. ToString and Parse must round-trip in
 * year-month-day form, and a slash-separated form must be refused. Converting from a date with a
 * time, whether through FromDateTime or the explicit cast, must drop the time so that comparisons
 * and sorting go by day alone.
 */
using System;
using System.Linq;

namespace ZALDERIX.Tests.Domain.Models
{
    public class DateOnlyTests
    {
        [Fact]
        public void ToString_and_Parse_round_trip_in_the_stored_form()
        {
            var date = DateOnly.FromDateTime(new DateTime(2023, 7, 4, 15, 30, 0));

            // The year-month-day form keeps leading zeros on month and day, and the afternoon time
            // is dropped.
            Assert.Equal("2023-07-04", date.ToString());
            Assert.Equal(date, DateOnly.Parse(date.ToString()));
            // A month/day/year string is rejected with a FormatException rather than read in
            // another form.
            Assert.Throws<FormatException>(() => DateOnly.Parse("07/04/2023"));
        }

        [Fact]
        public void Dates_order_by_day_and_ignore_the_time()
        {
            // The explicit cast drops the time just as FromDateTime does, which the last assertion
            // confirms by comparing with the same day at midnight.
            var earlier = (DateOnly)new DateTime(2023, 12, 31, 23, 59, 0);
            var later = DateOnly.FromDateTime(new DateTime(2024, 1, 1));

            Assert.True(earlier < later && later >= earlier);
            Assert.Equal(new[] { earlier, later }, new[] { later, earlier }.OrderBy(d => d));
            Assert.Equal(earlier, DateOnly.FromDateTime(new DateTime(2023, 12, 31)));
        }
    }
}
