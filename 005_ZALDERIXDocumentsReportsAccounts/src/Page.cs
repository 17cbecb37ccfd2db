/*
 * Builds a report page by snapshotting its items, folding their accumulables into a page total and
 * adding that to the total carried in. Equality compares the ordered items and both totals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Immutable;

namespace ZALDERIX.Documents.Reports.AccountsReceivable.Revision201804.Domain

{
    public sealed class Page : IEquatable<Page>
    {
        public IReadOnlyList<Item> Items { get; }

        public Accumulable PageTotal { get; }

        public Accumulable RunningTotal { get; }

        public Page(IEnumerable<Item> items, Accumulable previousRunningTotal)
        {
            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            if (previousRunningTotal is null)
            {
                throw new ArgumentNullException(nameof(previousRunningTotal));
            }

            // Copying once means later changes to the caller's sequence leave the page and its
            // totals unchanged.
            this.Items = items.ToImmutableList();

            // Folds left to right from a new Accumulable seed; with no items the page total is
            // that seed.
            PageTotal = 
                Items.Select(i => i.GetAccumulable())
                     .Aggregate(new Accumulable(), (acc, next) => acc + next);

            RunningTotal = PageTotal + previousRunningTotal;
        }

        public bool Equals(Page other)
        {
            // Items must match pairwise in order, not merely as a set.
            return (other != null) &&
                   this.Items.SequenceEqual(other.Items) &&
                   EqualityComparer<Accumulable>.Default.Equals(this.PageTotal, other.PageTotal) &&
                   EqualityComparer<Accumulable>.Default.Equals(this.RunningTotal, other.RunningTotal);
        }

        public override bool Equals(object obj)
        {
            return this.Equals(obj as Page);
        }

        public override int GetHashCode()
        {
            // Items are skipped; equal pages still hash alike because equality also requires
            // matching totals.
            int hashCode = -1623170347;
            hashCode = hashCode * -1521134295 + EqualityComparer<Accumulable>.Default.GetHashCode(PageTotal);
            hashCode = hashCode * -1521134295 + EqualityComparer<Accumulable>.Default.GetHashCode(RunningTotal);
            return hashCode;
        }

        public static bool operator ==(Page left, Page right)
        {
            // The default comparer handles null on either side before calling Equals(Page).
            return EqualityComparer<Page>.Default.Equals(left, right);
        }

        public static bool operator !=(Page left, Page right)
        {
            return !(left == right);
        }
    }
}
