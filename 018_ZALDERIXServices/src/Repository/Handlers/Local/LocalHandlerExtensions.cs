/*
 * Casts a read-only persistence store to its writable interface, throwing InvalidCastException
 * when the store does not implement it.
 */
using ZALDERIX.Data.PersistenceStores;

namespace ZALDERIX.Services.Repository.Handlers.Local
{
    internal static class LocalHandlerExtensions
    {
        public static IPersistenceStore<T> AsWriteable<T>(this IReadOnlyPersistenceStore<T> p)
            => (IPersistenceStore<T>)p;
    }
}
