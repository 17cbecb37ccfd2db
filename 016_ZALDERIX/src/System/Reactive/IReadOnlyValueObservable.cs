/*
 * Observable sequence that also exposes its current value and can be disposed.
 */
using System;


namespace System.Reactive
{
    public interface IReadOnlyValueObservable<T> : IObservable<T>, IDisposable
    {
        T Value { get; }
    }
}
