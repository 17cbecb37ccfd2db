using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;

namespace ZALDERIX.Domain
{
    public static class DomainHelpers
    {
        /// <summary>Ordinal comparison in which null and empty strings are equal.</summary>
        public static bool StringEquals(string a, string b) => string.Equals(a ?? string.Empty, b ?? string.Empty, StringComparison.Ordinal);

        public static IEnumerable<TEnum> GetEnumValues<TEnum>() where TEnum : struct, Enum => Enum.GetValues(typeof(TEnum)).Cast<TEnum>();

        /// <summary>The attribute on an enum value's field, or null.</summary>
        public static TAttribute GetAttribute<TAttribute>(Enum value, bool inherit) where TAttribute : Attribute
            => value.GetType().GetField(value.ToString())?.GetCustomAttributes(typeof(TAttribute), inherit).OfType<TAttribute>().FirstOrDefault();

        public static int Hash<T>(int seed, T value) => unchecked(seed * 31 + EqualityComparer<T>.Default.GetHashCode(value));

        public static IReadOnlyValueObservable<T> ReadOnlyFacade<T>(this T value) => ReactiveDomainModel.ReadOnlyFacade(value);
    }
}
