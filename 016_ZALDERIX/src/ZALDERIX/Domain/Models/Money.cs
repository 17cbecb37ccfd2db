using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace ZALDERIX.Domain.Models
{
    /// <summary>
    /// An amount of money in whole cents: every amount is rounded to the cent (half away from
    /// zero) when it is made, so sums and taxes stay in cents.
    /// </summary>
    public readonly struct Money : IEquatable<Money>, IComparable<Money>, IComparable, IFormattable
    {
        private const int CentsPerUnit = 100;

        private readonly decimal _amount;

        public static Money Zero => default(Money);

        public Money(decimal amount)
        {
            _amount = Math.Round(amount, 2, MidpointRounding.AwayFromZero);
        }

        public static Money FromDecimal(decimal amount) => new Money(amount);

        public static decimal ToDecimal(Money money) => money._amount;

        /// <summary>Money from a count of the smallest denomination (cents).</summary>
        public static Money FromDenomination(long cents) => new Money((decimal)cents / CentsPerUnit);

        public static long ToDenomination(Money money) => money.ToDenomination();

        /// <summary>The amount as a count of the smallest denomination (cents).</summary>
        public long ToDenomination() => (long)(_amount * CentsPerUnit);

        /// <summary>
        /// Splits <paramref name="total"/> in proportion to the weights, in whole cents; the cents
        /// left over by rounding down go one each to the parts with the largest remainders, so the
        /// parts always add up to the total.
        /// </summary>
        public static IEnumerable<Money> Split(Money total, params SplitWeight[] weights)
        {
            if (weights == null) throw new ArgumentNullException(nameof(weights));
            if (weights.Length == 0) throw new ArgumentException("At least one weight is required.", nameof(weights));

            decimal weightSum = weights.Aggregate(0m, (acc, w) => acc + w.Weight);
            if (weightSum == 0m) throw new ArgumentException("At least one weight must be greater than zero.", nameof(weights));

            long cents = total.ToDenomination();
            var exact = weights.Select(w => cents * (w.Weight / weightSum)).ToArray();
            var parts = exact.Select(e => (long)Math.Truncate(e)).ToArray();
            long left = cents - parts.Sum();
            int step = Math.Sign(left);
            foreach (var i in Enumerable.Range(0, parts.Length).OrderByDescending(i => Math.Abs(exact[i] - parts[i])).Take((int)Math.Abs(left)))
            {
                parts[i] += step;
            }

            return parts.Select(FromDenomination).ToArray();
        }

        public static implicit operator Money(decimal amount) => new Money(amount);

        public static implicit operator decimal(Money money) => money._amount;

        public static Money operator +(Money a, Money b) => new Money(a._amount + b._amount);

        public static Money operator -(Money a, Money b) => new Money(a._amount - b._amount);

        public static Money operator -(Money a) => new Money(-a._amount);

        public static Money operator *(Money a, int quantity) => new Money(a._amount * quantity);

        public static bool operator ==(Money a, Money b) => a._amount == b._amount;

        public static bool operator !=(Money a, Money b) => a._amount != b._amount;

        public static bool operator <(Money a, Money b) => a._amount < b._amount;

        public static bool operator >(Money a, Money b) => a._amount > b._amount;

        public static bool operator <=(Money a, Money b) => a._amount <= b._amount;

        public static bool operator >=(Money a, Money b) => a._amount >= b._amount;

        public bool Equals(Money other) => _amount == other._amount;

        public override bool Equals(object obj) => obj is Money other && Equals(other);

        public override int GetHashCode() => _amount.GetHashCode();

        public int CompareTo(Money other) => _amount.CompareTo(other._amount);

        public int CompareTo(object obj) => obj is Money other ? CompareTo(other) : throw new ArgumentException("Argument must be of type Money.", nameof(obj));

        public override string ToString() => _amount.ToString("0.00", CultureInfo.CurrentCulture);

        public string ToString(string format, IFormatProvider formatProvider) => _amount.ToString(format, formatProvider);
    }
}
