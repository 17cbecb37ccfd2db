/*
 * Adds a fluent helper that sets a tracked property's current value and explicitly flags it
 * modified. The flag makes the change tracker write the column on the next save even when the new
 * value equals the original.
 */
using System;
using Microsoft.EntityFrameworkCore.ChangeTracking;

namespace ZALDERIX.Data
{
    public static class EFExtensions
    {
        public static PropertyEntry<TEntity, TProperty> Modify<TEntity, TProperty>(
            this PropertyEntry<TEntity, TProperty> property,
            TProperty newValue
        ) where TEntity : class
        {
            if (property is null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            property.CurrentValue = newValue;
            property.IsModified = true;

            // Returns the same entry so further calls can be chained on it.
            return property;
        }
    }
}
