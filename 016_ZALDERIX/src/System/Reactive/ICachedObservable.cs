/*
 * Adds a flag for whether a current value exists yet.
 */
namespace System.Reactive
{
    public interface ICachedObservable<T> : IReadOnlyValueObservable<T>
    {
        bool HasValue { get; }
    }
}
