/*
 * Checks Money's cent arithmetic: splitting by weights into whole cents that still add up to the
 * amount, rejecting weights with none above zero, and rounding half away from zero.
 */
using System;
using System.Linq;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Tests.Domain.Models
{
    public class MoneyTests
    {
        [Fact]
        public void Split_shares_whole_cents_by_weight_and_keeps_the_total()
        {
            var parts = Money.Split(Money.FromDecimal(100m), new SplitWeight(1), new SplitWeight(1), new SplitWeight(1)).ToArray();

            // 100 in three equal shares is 33.33 each with one cent left over, which goes to the
            // first share. Weights of 250 and 750 are relative, giving a quarter and three
            // quarters of 10.
            Assert.Equal(new[] { 33.34m, 33.33m, 33.33m }, parts.Select(Money.ToDecimal));
            Assert.Equal(new[] { 2.50m, 7.50m }, Money.Split(10m, new SplitWeight(250), new SplitWeight(750)).Select(Money.ToDecimal));
        }

        [Fact]
        public void Split_needs_a_weight_above_zero()
        {
            Assert.Throws<ArgumentException>(() => Money.Split(10m));
            Assert.Throws<ArgumentException>(() => Money.Split(10m, new SplitWeight(0), new SplitWeight(0)));
        }

        [Fact]
        public void Amounts_round_to_the_cent_half_away_from_zero()
        {
            Assert.Equal(0.51m, Money.ToDecimal(new Money(0.505m)));
            Assert.Equal(-0.51m, Money.ToDecimal(new Money(-0.505m)));
            // The denomination is whole cents, so 12.34 is 1234.
            Assert.Equal(1234L, Money.FromDecimal(12.34m).ToDenomination());
            Assert.Equal((Money)12.34m, Money.FromDenomination(1234));
        }
    }
}
