using System;
using System.Reactive;
using System.Reactive.Linq;

namespace ZALDERIX.Domain
{
    /// <summary>
    /// Base of the domain models: each property is an observable value, built with
    /// <see cref="ObservableProperty{T}()"/> or, when read-only, with <see cref="ReadOnlyFacade{T}(T)"/>.
    /// </summary>
    public abstract class ReactiveDomainModel
    {
        public static IValueObservable<T> ObservableProperty<T>() => new ValueObservable<T>();

        public static IValueObservable<T> ObservableProperty<T>(T initialValue) => new ValueObservable<T>(initialValue);

        public static IValueObservable<T> ObservableProperty<T>(CoerceValueHandler<T> coerce) => new ValueObservable<T>(default(T), coerce);

        public static IValueObservable<T> ObservableProperty<T>(T initialValue, CoerceValueHandler<T> coerce) => new ValueObservable<T>(initialValue, coerce);

        /// <summary>
        /// As <see cref="ObservableProperty{T}(T, CoerceValueHandler{T})"/>, but the coercer only
        /// takes effect when <paramref name="coercionDeferral"/> is disposed, so it may read
        /// properties assigned after this one.
        /// </summary>
        public static IValueObservable<T> ObservableProperty<T>(T initialValue, CoerceValueHandler<T> coerce, out IDisposable coercionDeferral)
            => new ValueObservable<T>(initialValue, coerce, out coercionDeferral);

        public static IReadOnlyValueObservable<T> ReadOnlyFacade<T>(T value) => Observable.Return(value).ToCached();
    }
}
