/*
 * Builds a read-only lookup once, in the static constructor, from each FederalCategoryCodeGroup
 * value to the group attribute read off its enum field.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZALDERIX.Domain.Models.Expenses
{
    /// <summary>Provides extensions for the <see cref="FederalCategoryCodeGroup"/> enumeration.</summary>
    public static class FederalCategoryCodeGroupExtensions
    {
        /// <summary>Gets the defined category groups.</summary>
        public static IReadOnlyDictionary<FederalCategoryCodeGroup, FederalCategoryCodeGroupAttribute> CategoryGroups { get; }

        static FederalCategoryCodeGroupExtensions()
        {
            var dict = new Dictionary<FederalCategoryCodeGroup, FederalCategoryCodeGroupAttribute>();

            // Dictionary.Add throws on a repeated key, so the type initializer fails if
            // GetEnumValues yields a value twice.
            foreach (var category in DomainHelpers.GetEnumValues<FederalCategoryCodeGroup>())
                dict.Add(category, DomainHelpers.GetAttribute<FederalCategoryCodeGroupAttribute>(category, false));

            // Wrapping the dictionary stops callers from adding or removing groups.
            CategoryGroups = new ReadOnlyDictionary<FederalCategoryCodeGroup, FederalCategoryCodeGroupAttribute>(dict);
        }
    }
}
