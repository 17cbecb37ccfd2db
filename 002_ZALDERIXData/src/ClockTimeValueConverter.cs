/*
 * Converts a ClockTime to a two-digit hours:minutes string for storage and parses that string
 * back. The converter is shared through one static instance.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ZALDERIX.Domain.Models.Attendance.Immutable;

namespace ZALDERIX.Data
{
    public sealed class ClockTimeValueConverter : ValueConverter<ClockTime, string>
    {
        private ClockTimeValueConverter(
            Expression<Func<ClockTime, string>> convertToProviderExpression,
            Expression<Func<string, ClockTime>> convertFromProviderExpression,
            ConverterMappingHints mappingHints = null
        ) : base(convertToProviderExpression, convertFromProviderExpression, mappingHints)
        {
        }

        /// <summary>
        /// Writing pads the hour and minute to two digits, so 9:05 is stored as "09:05". Reading
        /// parses with the invariant culture against the same hh:mm pattern, so stored text in any
        /// other shape, such as one with seconds, makes ParseExact throw.
        /// </summary>
        public static ClockTimeValueConverter Instance { get; } = new ClockTimeValueConverter(
            c => string.Format("{0:00}:{1:00}", c.Hour, c.Minute), // Conversion from a model instance to provider (DB).
            s => ClockTime.FromTimeSpan(TimeSpan.ParseExact(s, "hh':'mm", CultureInfo.InvariantCulture)) // Conversion from provider to model instance.
        );
    }
}
