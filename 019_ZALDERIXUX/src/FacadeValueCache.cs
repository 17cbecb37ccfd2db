/*
 * The attachment of a property facade to its source: subscribes to the source, keeps the latest
 * value and reports each one to the facade. A write goes to the source when the source is also an
 * observer (a subject); the source's echo then updates the cached value. Disposing ends the
 * subscription. Observers of the cache itself (and its Publish) see the values of whichever
 * source was attached last, as the invoice editors' order date and page count do.
 */
using System;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace ZALDERIX.UX
{
    public sealed class FacadeValueCache<T> : IDisposable, IObservable<T>
    {
        private IObserver<T> _sink;
        private IDisposable _subscription;
        private readonly ReplaySubject<IObservable<T>> _attachedSources = new(1);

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
            _attachedSources.OnNext(source);
            _sink = source as IObserver<T>;
            _subscription = source.Subscribe(value =>
            {
                Value = value;
                HasValue = true;
            });
        }

        public T GetValue() => Value;

        public IDisposable Subscribe(IObserver<T> observer) => _attachedSources.Switch().Subscribe(observer);

        /// <summary>
        /// The values of the attached source, replaying the latest to late subscribers once
        /// connected.
        /// </summary>
        public IConnectableObservable<T> Publish() => this.Replay(1);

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
