/*
 * NotNullWhen(true) lets callers use entity without a null check after TryRead returns true.
 */
using System.Diagnostics.CodeAnalysis;

namespace ZALDERIX.Data.PersistenceStores
{
    public interface IReadOnlyEntityStore<TEntity> where TEntity : class, new()
    {
        bool TryRead([NotNullWhen(true)] out TEntity? entity);
        TEntity Read();
    }
}
