/*
 * Stores the domain DateOnly as text using its own ToString and reads it back with DateOnly.Parse.
 * The converter is shared through one static instance.
 */
using System;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ZALDERIX.Domain.Models;

namespace ZALDERIX.Data
{
    public sealed class DateOnlyValueConverter : ValueConverter<DateOnly, string>
    {
        private DateOnlyValueConverter(
            Expression<Func<DateOnly, string>> convertToProviderExpression,
            Expression<Func<string, DateOnly>> convertFromProviderExpression,
            ConverterMappingHints mappingHints = null
        ) : base(convertToProviderExpression, convertFromProviderExpression, mappingHints)
        {
        }

        /// <summary>
        /// The round trip depends on DateOnly.Parse accepting whatever DateOnly.ToString produces,
        /// because neither call here passes a culture or format to pin the text down.
        /// </summary>
        public static DateOnlyValueConverter Instance { get; } = new DateOnlyValueConverter(
            d => d.ToString(), // Conversion from a model instance to provider (DB).
            s => DateOnly.Parse(s) // Conversion from provider to model instance.
        );
    }
}
