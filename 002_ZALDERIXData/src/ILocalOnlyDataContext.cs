/*
 * GetLocalOnlyInstance hands out a local-only context exposing the local store; since it is
 * IDisposable, the caller who receives it owns and disposes it.
 */
using System;
using ZALDERIX.Data.PersistenceStores;

namespace ZALDERIX.Data
{
    public interface ILocalOnlyDataContextBuilder
    {
        ILocalOnlyDataContext GetLocalOnlyInstance();
    }

    public interface ILocalOnlyDataContext : IDisposable
    {
        LocalPersistenceStoreContext LocalContext { get; }
        void EnsureLocalContextMigrated();
    }
}
