/*
 * Shared coercion handlers for observable properties; each ignores its first argument and
 * normalizes only the incoming value.
 */
using System;
using System.Reactive;

namespace ZALDERIX.Domain.Reactive
{
    public static class Coercers
    {
        public static readonly CoerceValueHandler<string> TrimString = (_, newValue) => newValue?.Trim();

        /// <summary>
        /// Unlike TrimString, this maps null to an empty string.
        /// </summary>
        public static readonly CoerceValueHandler<string> TrimNotNullString = (_, newValue) => newValue?.Trim() ?? String.Empty;

        public static readonly CoerceValueHandler<DateTime?> DatePartNullable = (_, newValue) => newValue == null ? (DateTime?)null : newValue.Value.Date;

        /// <summary>
        /// Keeps only the date; the time of day becomes midnight.
        /// </summary>
        public static readonly CoerceValueHandler<DateTime> DatePart = (_, newValue) => newValue.Date;

        /// <summary>
        /// Rounds to two decimals, with halves moving away from zero: 2.345 becomes 2.35 and -2.345
        /// becomes -2.35.
        /// </summary>
        public static readonly CoerceValueHandler<decimal> RoundMoney = (_, newValue) => Decimal.Round(newValue, 2, MidpointRounding.AwayFromZero);

        public static readonly CoerceValueHandler<int> PositiveOrZeroInt32 = (_, newValue) => newValue < 0 ? 0 : newValue;

        public static readonly CoerceValueHandler<decimal> PositiveOrZeroDecimal = (_, newValue) => newValue < Decimal.Zero ? Decimal.Zero : newValue;
    }
}
