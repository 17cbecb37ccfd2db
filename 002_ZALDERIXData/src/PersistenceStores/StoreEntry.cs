/*
 * Names a stored setting by a trimmed key and records the type its JSON is deserialized into, and
 * the generic subclass sets that type to T.
 */
using System;
using System.Diagnostics;

namespace ZALDERIX.Data.PersistenceStores
{
    [DebuggerDisplay("{Key} <{Type.Name}>")]
    public abstract class StoreEntry
    {
        public string Key { get; }
        public Type Type { get; }

        public StoreEntry(string key, Type type)
        {
            // Because of trimming, " A " and "A" address the same row.
            this.Key = key?.Trim() ?? throw new ArgumentNullException(nameof(key));
            this.Type = type ?? throw new ArgumentNullException(nameof(type));
        }
    }

    public sealed class StoreEntry<T> : StoreEntry
    {
        public StoreEntry(string key)
            : base(key, typeof(T))
        {
        }
    }
}
