/*
 * Models an immutable, inclusive range of page numbers that is never negative and never has start
 * after stop. Changes return a new range, collapsing to one page when a moved end would cross the
 * other. Equality and hashing use only start and stop, since Pages is derived.
 */
using System;
using System.Collections.Generic;

namespace ZALDERIX.Domain.Models.Invoice
{


    public readonly struct PageRange : IEquatable<PageRange>
    {
        private readonly int start;
        private readonly int stop;

        public int Start => start;
        public int Stop => stop;
        /// <summary>
        /// The range (0,0) counts as no pages; any other range is inclusive, so (3,5) gives 5 - 3 +
        /// 1 = 3 pages and (0,4) gives 5.
        /// </summary>
        public int Pages => (Start == 0 && Stop == 0) ? 0 : Stop - Start + 1;


        public PageRange(int start, int stop)
        {
            // Both fields are assigned before the checks because the Start and Stop properties
            // read them, and a struct must be fully assigned before its members are used.
            this.start = start;
            this.stop = stop;
            AssertNotNegative(start, nameof(start));
            AssertNotNegative(stop, nameof(stop));
            if (Start > Stop)
            {
                throw new ArgumentException("Starting page number cannot be greater than ending page number.");
            }
        }

        private static void AssertNotNegative(int value, string paramName)
        {
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException(paramName, "Page number must not be negative.");
            }
        }


        public PageRange CalculateNewRange(PageRange newValue)
        {
            // The end of newValue that matches this range is taken as unchanged; if the other end
            // has crossed it, the result is a one-page range at the moved end, otherwise newValue
            // is returned as given.
            var oldValue = this;

            if (oldValue.Start == newValue.Start && newValue.Start > newValue.Stop)
            {
                return new PageRange(newValue.Stop, newValue.Stop);
            }
            if (oldValue.Stop == newValue.Stop && newValue.Start > newValue.Stop)
            {
                return new PageRange(newValue.Start, newValue.Start);
            }
            return newValue;
        }

        public PageRange SetStart(int newStart)
        {
            AssertNotNegative(newStart, nameof(newStart));
            // Moving the start past the stop collapses onto the new start: (2,5) with start 7
            // gives (7,7).
            if (newStart > Stop)
            {
                return new PageRange(newStart, newStart);
            }
            return new PageRange(newStart, Stop);
        }

        public PageRange SetStop(int newStop)
        {
            AssertNotNegative(newStop, nameof(newStop));
            // Moving the stop below the start collapses onto the new stop: (4,8) with stop 2 gives
            // (2,2).
            if (newStop < Start)
            {
                return new PageRange(newStop, newStop);
            }
            return new PageRange(Start, newStop);
        }


        /// <summary>
        /// Produces text such as PageRange { Start = 2, Stop = 5, Pages = 4 }.
        /// </summary>
        public override string ToString()
        {
            var builder = new System.Text.StringBuilder();
            builder.Append("PageRange");
            builder.Append(" { ");
            if (PrintMembers(builder))
            {
                builder.Append(' ');
            }
            builder.Append('}');
            return builder.ToString();
        }

        private bool PrintMembers(System.Text.StringBuilder builder)
        {
            builder.Append("Start = ");
            builder.Append(Start.ToString());
            builder.Append(", Stop = ");
            builder.Append(Stop.ToString());
            builder.Append(", Pages = ");
            builder.Append(Pages.ToString());
            return true;
        }


        public static bool operator !=(PageRange left, PageRange right) => !(left == right);
        public static bool operator ==(PageRange left, PageRange right) => left.Equals(right);

        public override int GetHashCode()
        {
            return EqualityComparer<int>.Default.GetHashCode(start) * -1521134295 + EqualityComparer<int>.Default.GetHashCode(stop);
        }

        public override bool Equals(object obj) => obj is PageRange && Equals((PageRange)obj);

        public bool Equals(PageRange other)
        {
            return EqualityComparer<int>.Default.Equals(start, other.start) &&
                        EqualityComparer<int>.Default.Equals(stop, other.stop);
        }
    }
}
