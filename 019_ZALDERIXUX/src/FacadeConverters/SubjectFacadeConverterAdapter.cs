/*
 * Makes a subject of stored values usable as a subject of displayed values. Subscribers receive
 * converted values through the base adapter, and values pushed in are converted back with
 * FacadeToSource before reaching the underlying subject.
 */
using System;
using System.Reactive.Subjects;

namespace ZALDERIX.UX.FacadeConverters
{
    public class SubjectFacadeConverterAdapter<TSource, TFacade> : ObservableFacadeConverterAdapter<TSource, TFacade>, ISubject<TFacade>
    {
        private readonly ISubject<TSource> _subject;
        private readonly TwoWayFacadeConverter<TSource, TFacade> _converter;

        public SubjectFacadeConverterAdapter(
            ISubject<TSource> subject,
            TwoWayFacadeConverter<TSource, TFacade> converter) : base(subject, converter)
        {
            // These are kept again here with the two-way types that the base does not store, so
            // OnNext can push values back.
            _subject = subject ?? throw new ArgumentNullException(nameof(subject));
            _converter = converter ?? throw new ArgumentNullException(nameof(converter));
        }

        /// <summary>
        /// Need to convert the incoming <see cref="TFacade"/> value to <see cref="TSource"/>.
        /// </summary>
        /// <param name="value">The incoming <see cref="TFacade"/> value to convert back, and pass to the sourceSubject.</param>
        public void OnNext(TFacade value) => _subject.OnNext(_converter.FacadeToSource(value));


        /// <summary>
        /// Errors and completion are not values, so they pass to the underlying subject without any
        /// conversion.
        /// </summary>
        public void OnError(Exception error) => _subject.OnError(error);

        public void OnCompleted() => _subject.OnCompleted();
      
    }
}
