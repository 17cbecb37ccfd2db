using System.Reactive.Subjects;

namespace System.Reactive
{
    /// <summary>
    /// Subscribes to its source at once and keeps the latest value; subscribers get that value
    /// first (once there is one), then each later one. Disposing ends the source subscription.
    /// </summary>
    public sealed class CachedObservable<T> : ICachedObservable<T>
    {
        private readonly ReplaySubject<T> _subject = new ReplaySubject<T>(1);
        private readonly IDisposable _sourceSubscription;

        public CachedObservable(IObservable<T> source)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));

            _sourceSubscription = source.Subscribe(
                value =>
                {
                    Value = value;
                    HasValue = true;
                    _subject.OnNext(value);
                },
                _subject.OnError,
                _subject.OnCompleted);
        }

        public T Value { get; private set; }

        public bool HasValue { get; private set; }

        public IDisposable Subscribe(IObserver<T> observer) => _subject.Subscribe(observer);

        public void Dispose()
        {
            _sourceSubscription.Dispose();
            _subject.Dispose();
        }
    }
}
