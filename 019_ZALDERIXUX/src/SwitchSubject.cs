/*
 * Holds a replaceable source observable and exposes the values of whichever source was pushed
 * last. Pushing a new source through OnNext makes Switch drop the previous one. ToCached keeps the
 * latest value readable through Value.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace ZALDERIX.UX
{
    public sealed class SwitchSubject<T> : ISubject<IObservable<T>>, IReadOnlyValueObservable<T>
    {
        private readonly IReadOnlyValueObservable<T> _observable;
        private readonly BehaviorSubject<IObservable<T>> _inner;

        public SwitchSubject(IObservable<T> initial = default)
        {
            // A null initial source becomes an empty observable, so no value arrives until a real
            // source is pushed.
            _inner = new BehaviorSubject<IObservable<T>>(initial ?? Observable.Empty<T>());
            _observable = _inner.Switch().ToCached();
        }

        public T Value => _observable.Value;

        public void OnCompleted()
        {
            _inner.OnCompleted();
        }
        public void OnError(Exception error)
        {
            _inner.OnError(error);
        }
        public void OnNext(IObservable<T> value)
        {
            _inner.OnNext(value);
        }

        public IDisposable Subscribe(IObserver<IObservable<T>> observer)
        {
            // The BehaviorSubject replays the current source to each new observer of sources.
            return _inner.SubscribeSafe(observer);
        }

        public IDisposable Subscribe(IObserver<T> observer)
        {
            return _observable.SubscribeSafe(observer);
        }


        public void Dispose()
        {
            _inner.Dispose();
        }
    }
}
