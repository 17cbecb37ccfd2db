/*
 * Exposes an observable of stored values as an observable of displayed values by running each
 * value through a one-way converter.
 */
using System;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace ZALDERIX.UX.FacadeConverters
{
    public class ObservableFacadeConverterAdapter<TSource, TFacade> : IObservable<TFacade>
    {
        private readonly IObservable<TSource> _observable;
        private readonly OneWayFacadeConverter<TSource, TFacade> _converter;

        public ObservableFacadeConverterAdapter(
            IObservable<TSource> observable,
            OneWayFacadeConverter<TSource, TFacade> converter)
        {
            _observable = observable ?? throw new ArgumentNullException(nameof(observable));
            _converter = converter ?? throw new ArgumentNullException(nameof(converter));
        }

        /// <summary>
        /// Each subscriber gets its own Select pipeline, so the converter runs once per value for
        /// every subscriber and nothing is cached.
        /// </summary>
        public IDisposable Subscribe(IObserver<TFacade> observer)
            => _observable
                .Select(sourceValue => _converter.SourceToFacade(sourceValue))
                .Subscribe(observer);

    }
}
