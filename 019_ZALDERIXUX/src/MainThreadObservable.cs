/*
 * Extension methods that pin an observable to ReactiveUI's main-thread scheduler. Both throw
 * ArgumentNullException on a null source.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using ReactiveUI;

namespace ZALDERIX.UX
{
    public static class MainThreadObservable
    {
        public static IObservable<TSource> ObserveOnMainThread<TSource>(this IObservable<TSource> source)
        {
            if (source is null) throw new ArgumentNullException(nameof(source));
            var scheduler = RxApp.MainThreadScheduler;
            return source.ObserveOn(scheduler);
        }
        public static IObservable<TSource> SubscribeOnMainThread<TSource>(this IObservable<TSource> source)
        {
            if (source is null) throw new ArgumentNullException(nameof(source));
            var scheduler = RxApp.MainThreadScheduler;
            // SubscribeOn moves subscribing and disposing onto the UI thread, whereas ObserveOn
            // moves the notifications themselves.
            return source.SubscribeOn(scheduler);
        }
    }
}
