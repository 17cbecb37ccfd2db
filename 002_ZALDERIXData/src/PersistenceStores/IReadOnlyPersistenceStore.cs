/*
 * Minimal read contract: Read returns a TModel; IPersistenceStore extends it with Write.
 */
namespace ZALDERIX.Data.PersistenceStores
{
    public interface IReadOnlyPersistenceStore<TModel>
    {
        TModel Read();
    }
}
