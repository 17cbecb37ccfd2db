using System;
using DynamicData.Kernel;

namespace ZALDERIX.Domain
{
    public static class OptionExtensions
    {
        /// <summary>The value, or null when there is none.</summary>
        public static T AsNullable<T>(this Optional<T> optional) where T : class
            => optional.HasValue ? optional.Value : null;

        /// <summary>The value as an optional: none when it is null.</summary>
        public static Optional<T> AsOptional<T>(this T value) where T : class
            => value is null ? Optional.None<T>() : Optional.Some(value);

        /// <summary>This optional when it has a value, else the one that <paramref name="fallback"/> gives.</summary>
        public static Optional<T> OptionalOr<T>(this Optional<T> optional, Func<Optional<T>> fallback)
        {
            if (fallback == null) throw new ArgumentNullException(nameof(fallback));
            return optional.HasValue ? optional : fallback();
        }
    }
}
