using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZALDERIX.Domain.Models.Expenses
{
    /// <summary>Provides extensions for the <see cref="FederalCategoryCode"/> enumeration.</summary>
    public static class FederalCategoryCodeExtensions
    {
        /// <summary>Gets the defined categories.</summary>
        public static IReadOnlyDictionary<FederalCategoryCode, FederalCategoryCodeAttribute> Categories { get; }

        static FederalCategoryCodeExtensions()
        {
            var dict = new Dictionary<FederalCategoryCode, FederalCategoryCodeAttribute>();

            foreach (var category in DomainHelpers.GetEnumValues<FederalCategoryCode>())
                dict.Add(category, DomainHelpers.GetAttribute<FederalCategoryCodeAttribute>(category, false));

            Categories = new ReadOnlyDictionary<FederalCategoryCode, FederalCategoryCodeAttribute>(dict);
        }

        /// <summary>Gets the FederalCategoryCodeAttribute class for the value of this field.</summary>
        /// <param name="federalCategory">The value of the category.</param>
        /// <returns>A <see cref="FederalCategoryCodeAttribute"/>.</returns>
        public static FederalCategoryCodeAttribute GetAttribute(this FederalCategoryCode federalCategory) => Categories[federalCategory];
    }

}
