using System.Collections.Generic;
using System.Reactive.Subjects;

namespace System.Reactive
{
    /// <summary>
    /// A settable observable value: every write passes through the coercer (if any), and
    /// subscribers get the current value first, then each change. Writing an equal value emits
    /// nothing.
    /// </summary>
    public sealed class ValueObservable<T> : IValueObservable<T>
    {
        private readonly BehaviorSubject<T> _subject;
        private CoerceValueHandler<T> _coerce;
        private T _value;
        private bool _emitting;
        private bool _changedWhileEmitting;

        public ValueObservable()
            : this(default(T))
        {
        }

        public ValueObservable(T initialValue)
            : this(initialValue, null)
        {
        }

        public ValueObservable(T initialValue, CoerceValueHandler<T> coerce)
        {
            _coerce = coerce;
            _value = coerce == null ? initialValue : coerce(default(T), initialValue);
            _subject = new BehaviorSubject<T>(_value);
        }

        /// <summary>
        /// Builds the value without coercing it; the coercer takes effect, and the current value
        /// is coerced once, when <paramref name="deferral"/> is disposed. This lets a coercer read
        /// other properties that are not assigned yet.
        /// </summary>
        internal ValueObservable(T initialValue, CoerceValueHandler<T> coerce, out IDisposable deferral)
        {
            _value = initialValue;
            _subject = new BehaviorSubject<T>(_value);
            deferral = Disposables.Disposable.Create(() =>
            {
                _coerce = coerce;
                Value = _value;
            });
        }

        public T Value
        {
            get => _value;
            set
            {
                var newValue = _coerce == null ? value : _coerce(_value, value);
                if (EqualityComparer<T>.Default.Equals(_value, newValue))
                {
                    return;
                }

                _value = newValue;

                // A subscriber that writes a new value while a change is going out (for example
                // to reset it) gets that value sent after the current one, so every subscriber
                // ends on the latest value.
                if (_emitting)
                {
                    _changedWhileEmitting = true;
                    return;
                }

                _emitting = true;
                try
                {
                    do
                    {
                        _changedWhileEmitting = false;
                        _subject.OnNext(_value);
                    }
                    while (_changedWhileEmitting);
                }
                finally
                {
                    _emitting = false;
                }
            }
        }

        public void OnNext(T value) => Value = value;

        public void OnError(Exception error) => _subject.OnError(error);

        public void OnCompleted() => _subject.OnCompleted();

        public IDisposable Subscribe(IObserver<T> observer) => _subject.Subscribe(observer);

        public void Dispose() => _subject.Dispose();
    }
}
