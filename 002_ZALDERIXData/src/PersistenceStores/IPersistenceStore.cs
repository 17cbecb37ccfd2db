/*
 * Adds Write to the read-only store, making a model store read-write.
 */
namespace ZALDERIX.Data.PersistenceStores
{
    public interface IPersistenceStore<TModel> : IReadOnlyPersistenceStore<TModel>
    {
        void Write(TModel model);
    }
}
