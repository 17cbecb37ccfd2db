/*
 * Declares the serialization hooks that each concrete store implements for reading and writing.
 */
namespace ZALDERIX.Data.PersistenceStores {
    public abstract partial class EntityStore<TEntity>
        where TEntity : class, new() {
        protected abstract void WriteInternal(TEntity model);
        protected abstract TEntity ReadInternal();
    }
}
