using System;

namespace ZALDERIX.Domain
{
    /// <summary>Unique identifiers that are plain strings, such as names of temporary files.</summary>
    public static class TypedIds
    {
        /// <summary>A new unique identifier starting with <paramref name="prefix"/>.</summary>
        public static string CreateUntypedId(string prefix) => prefix + "_" + Guid.NewGuid().ToString("N");
    }
}
