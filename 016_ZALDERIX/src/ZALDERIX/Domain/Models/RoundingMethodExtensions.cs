/*
 * Rounds an hour total to the whole number a printed report shows, the way the chosen
 * RoundingMethod says (the quarterly report's attendance hours).
 */
using System;

namespace ZALDERIX.Domain.Models
{
    public static class RoundingMethodExtensions
    {
        public static int Round(this decimal value, RoundingMethod method) => method switch
        {
            RoundingMethod.Ceiling => (int)Math.Ceiling(value),
            RoundingMethod.Floor => (int)Math.Floor(value),
            RoundingMethod.Nearest => (int)Math.Round(value, MidpointRounding.AwayFromZero),
            _ => throw new EnumCaseNotImplementedException(method)
        };
    }
}
