/*
 * Exposes an identifier as a read-only observable of a value-type key.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;


namespace ZALDERIX.Domain
{
    public interface IUnique<TKey> where TKey : struct, IEquatable<TKey>
    {
        IReadOnlyValueObservable<TKey> Id { get; }
    }
}
