/*
 * Helpers for Rx subjects: conditional publishing and treating an observable as a subject.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Subjects;

namespace ZALDERIX.Domain.Reactive
{
    public static class SubjectExtensions
    {
        public static void OnNextIfChanged<T>(this BehaviorSubject<T> subject, T newValue)
        {
            if (subject == null)
            {
                throw new ArgumentNullException(nameof(subject));
            }

            // Default equality against the current value, so a repeated value sends no
            // notification.
            if (!EqualityComparer<T>.Default.Equals(subject.Value, newValue))
            {
                subject.OnNext(newValue);
            }
        }

        public static ISubject<T> AsSubject<T>(this IObservable<T> obs)
        {
            // A direct cast with no wrapping; it throws unless obs already implements ISubject<T>.
            return (ISubject<T>)obs;
        }
    }
}
