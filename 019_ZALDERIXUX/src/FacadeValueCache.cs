/*
 * The attachment of a property facade to its source: subscribes to the source, keeps the latest
 * value and reports each one to the facade. A write goes to the source when the source is also an
 * observer (a subject); the source's echo then updates the cached value. Disposing ends the
 * subscription.
 */
using System;

namespace ZALDERIX.UX
{
    public sealed class FacadeValueCache<T> : IDisposable
    {
        private IObserver<T> _sink;
        private IDisposable _subscription;

        public T Value { get; private set; }
        public bool HasValue { get; private set; }

        public FacadeValueCache(IObservable<T> source, Action<T> onValue)
        {
            if (source is null) throw new ArgumentNullException(nameof(source));
            if (onValue is null) throw new ArgumentNullException(nameof(onValue));

            _sink = source as IObserver<T>;
            _subscription = source.Subscribe(value =>
            {
                Value = value;
                HasValue = true;
                onValue(value);
            });
        }

        /// <summary>
        /// A cache attached later (Attach) to the source whose latest value it keeps.
        /// </summary>
        public FacadeValueCache()
        {
        }

        /// <summary>
        /// Keeps the latest value of the given source from now on, in place of the former source.
        /// </summary>
        public void Attach(IObservable<T> source)
        {
            if (source is null) throw new ArgumentNullException(nameof(source));

            _subscription?.Dispose();
            _sink = source as IObserver<T>;
            _subscription = source.Subscribe(value =>
            {
                Value = value;
                HasValue = true;
            });
        }

        public T GetValue() => Value;

        public void SetValue(T value)
        {
            if (_sink is null) throw new InvalidOperationException("The observed source is read-only.");
            _sink.OnNext(value);
        }

        public void Dispose()
        {
            _subscription?.Dispose();
        }
    }
}
