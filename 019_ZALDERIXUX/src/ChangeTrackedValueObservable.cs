/*
 * Wraps a value observable and tracks whether its value differs from a stored original. Reads,
 * writes, subscriptions and observer calls pass straight to the inner observable. HasChanges
 * combines the inner observable with the original and compares them using the equality comparer.
 * UpdateOriginalValue takes the current value as the new baseline, and ResetValue writes the
 * baseline back.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Linq;

namespace ZALDERIX.UX
{
    public sealed class ChangeTrackedValueObservable<T> : IValueObservable<T>, IHasChanges
    {
        private readonly IValueObservable<T> _innerValueObservable;
        private readonly ValueObservable<T> _originalValueObservable;
        private readonly EqualityComparer<T> _equalityComparer;

        public IReadOnlyValueObservable<bool> HasChanges { get; }
        public T Value
        {
            get => _innerValueObservable.Value;
            set => _innerValueObservable.Value = value;
        }

        T IReadOnlyValueObservable<T>.Value => Value;

        public ChangeTrackedValueObservable(IValueObservable<T> valueObservable, EqualityComparer<T> equalityComparer = default)
        {
            _innerValueObservable = valueObservable ?? throw new ArgumentNullException(nameof(valueObservable));
            _equalityComparer = equalityComparer ?? EqualityComparer<T>.Default;
            // The baseline starts as default(T), so HasChanges is true for any non-default value
            // until UpdateOriginalValue is called. For example, an int at 5 is compared against 0.
            _originalValueObservable = new(default);
            // CombineLatest emits only after both sources have produced a value. Each later change
            // on either side recomputes the flag.
            HasChanges = valueObservable
                .CombineLatest(_originalValueObservable, (a, b) => !_equalityComparer.Equals(a, b))
                .ToCached();
        }

        public void ResetValue()
        {
            Value = _originalValueObservable.Value;
        }
        public void UpdateOriginalValue()
        {
            _originalValueObservable.Value = Value;
        }

        public void Dispose()
        {
            _innerValueObservable.Dispose();
        }

        public void OnNext(T value)
        {
            _innerValueObservable.OnNext(value);
        }
        public void OnError(Exception error)
        {
            _innerValueObservable.OnError(error);
        }
        public void OnCompleted()
        {
            _innerValueObservable?.OnCompleted();
        }
        public IDisposable Subscribe(IObserver<T> observer)
        {
            return _innerValueObservable.SubscribeSafe(observer);
        }
    }
}
