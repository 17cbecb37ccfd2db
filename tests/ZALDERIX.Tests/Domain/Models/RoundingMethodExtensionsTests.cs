/*
 * Checks whole-hour rounding of decimal hours: Ceiling lifts 7.25 to 8, Floor drops 7.75 to 7, and
 * Nearest sends 7.5 up but 7.49 down.
 */
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Tests.Domain.Models
{
    public class RoundingMethodExtensionsTests
    {
        [Fact]
        public void Hours_round_to_whole_hours_the_chosen_way()
        {
            Assert.Equal(8, 7.25m.Round(RoundingMethod.Ceiling));
            Assert.Equal(7, 7.75m.Round(RoundingMethod.Floor));
            Assert.Equal(8, 7.5m.Round(RoundingMethod.Nearest));
            Assert.Equal(7, 7.49m.Round(RoundingMethod.Nearest));
        }
    }
}
