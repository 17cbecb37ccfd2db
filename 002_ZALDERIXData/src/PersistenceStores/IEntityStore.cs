/*
 * An entity store that also raises EntityUpdated, passing itself as sender so listeners can read
 * the entity again from it.
 */
using System.Diagnostics.CodeAnalysis;

namespace ZALDERIX.Data.PersistenceStores
{
    public delegate void EntityUpdatedEventArgs<TEntity>(IEntityStore<TEntity> sender) where TEntity : class, new();

    public interface IEntityStore<TEntity> : IReadOnlyEntityStore<TEntity> where TEntity : class, new()
    {
        event EntityUpdatedEventArgs<TEntity> EntityUpdated;
    }
}
