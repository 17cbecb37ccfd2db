/*
 * Stores DateTimeOffset values as UTC text with whole-second precision and reads them back as UTC.
 * The converter is shared through one static instance.
 */
using System;
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace ZALDERIX.Data
{
    public sealed class UtcTimestampValueConverter : ValueConverter<DateTimeOffset, string>
    {
        /// <summary>
        /// The pattern uses the invariant culture and has no fraction or offset, so a time of
        /// 14:30:15.750 at +02:00 is stored as 12:30:15.
        /// </summary>
        private const string StringFormat = "yyyy-MM-dd HH':'mm':'ss";

        private UtcTimestampValueConverter(
            Expression<Func<DateTimeOffset, string>> convertToProviderExpression,
            Expression<Func<string, DateTimeOffset>> convertFromProviderExpression,
            ConverterMappingHints mappingHints = null
        ) : base(convertToProviderExpression, convertFromProviderExpression, mappingHints)
        {
        }

        public static UtcTimestampValueConverter Instance { get; } = new UtcTimestampValueConverter(
            d => d.ToUniversalTime().ToString(StringFormat, CultureInfo.InvariantCulture), // Conversion from a model instance to provider (DB).
            s => DateTimeOffset.ParseExact(s, StringFormat, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal) // Conversion from provider to model instance.
        );
    }
}
