/*
 * Gathers extension methods for DynamicData sources. With seeds a SourceList or SourceCache and
 * returns it for chaining. ToListChangeReason and TransformToKeyless turn keyed cache change sets
 * into keyless list change sets. The two DynamicCombineLatest overloads each build a combining
 * subject, feed it the source, and hand it back as the result stream. The list overload takes
 * members that already expose a current value; the keyed overload accepts any observable and
 * caches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DynamicData.Binding;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DynamicData.Kernel;
using DynamicData.List;

namespace DynamicData
{
    public static class SourceListExtensions
    {
        public static SourceList<T> With<T>(this SourceList<T> list, IEnumerable<T> items)
        {
            if (list == null) throw new ArgumentNullException(nameof(list));
            if (items == null) throw new ArgumentNullException(nameof(items));

            // Items are appended in enumeration order after any already in the list.
            list.AddRange(items);
            return list;
        }

        public static SourceList<T> With<T>(this SourceList<T> list, params T[] items)
        {
            // A null array reaches the other overload unchanged, since AsEnumerable returns its
            // input, and is rejected there with ArgumentNullException.
            return With(list, items.AsEnumerable());
        }

        public static SourceCache<TObject, TKey> With<TObject, TKey>(this SourceCache<TObject, TKey> sourceCache, IEnumerable<TObject> items)
        {
            if (sourceCache == null) throw new ArgumentNullException(nameof(sourceCache));
            if (items == null) throw new ArgumentNullException(nameof(items));

            // Items whose key is already in the cache replace the existing entry rather than being
            // added a second time.
            sourceCache.AddOrUpdate(items);
            return sourceCache;
        }

        /// <summary>
        /// Converts change reason to list change reason.
        /// </summary>
        /// <param name="reason">The reason.</param>
        /// <returns>Converted list change reason.</returns>
        public static ListChangeReason ToListChangeReason(this ChangeReason reason)
        {
            // Maps each of the five handled cache reasons to one list reason; any other value
            // throws ArgumentException.
            switch (reason)
            {
                case ChangeReason.Add:
                    return ListChangeReason.Add;

                case ChangeReason.Remove:
                    return ListChangeReason.Remove;

                // A keyed update of an existing item is reported as a list replacement of the old
                // value by the new one.
                case ChangeReason.Update:
                    return ListChangeReason.Replace;

                case ChangeReason.Refresh:
                    return ListChangeReason.Refresh;

                case ChangeReason.Moved:
                    return ListChangeReason.Moved;

                default:
                    throw new ArgumentException(string.Format("Unknown change reason '{0}'", reason));
            }
        }

        /// <summary>
        /// Transforms the specified changes to another type. Preserves the key of the original cache.
        /// </summary>
        /// <typeparam name="TObject">The source object type.</typeparam>
        /// <typeparam name="TKey">The key the source type.</typeparam>
        /// <typeparam name="TDestination">The destination type being transformed to.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="selector">The transform factory.</param>
        /// <returns>An observable which emits the change set with transformed items but with the keys being preserved.</returns>
        public static IObservable<IChangeSet<TDestination>> TransformToKeyless<TObject, TKey, TDestination>(this IObservable<IChangeSet<TObject, TKey>> source, Func<TObject, TDestination> selector)
        {
            if (source == null) throw new ArgumentNullException(nameof(source));
            if (selector == null) throw new ArgumentNullException(nameof(selector));

            // Each change keeps its reason, mapped by ToListChangeReason, and its indexes, while
            // the key is dropped. The selector runs on Current and, through Convert, on Previous
            // when it has a value. Example: updating key 7 from a to b yields a Replace whose
            // current is selector(b) and whose previous is selector(a).
            return source.Select(changeSet => new ChangeSet<TDestination>(changeSet.Select(c => new Change<TDestination>(c.Reason.ToListChangeReason(), selector(c.Current), c.Previous.Convert(selector), c.CurrentIndex, c.PreviousIndex))));
        }

        /// <summary>
        /// A collection member which invokes the specified result selector. Whenever
        /// any of the observable collection is updated, it will yield a notification.
        /// 
        /// Compared to the built-in CombineLatest, this will also yield a notification
        /// when the collection is updated (i.e add/remove members), in addition to
        /// when upstream members is updated.
        /// </summary>
        /// <typeparam name="TObject">The collection type.</typeparam>
        /// <typeparam name="TDestination">The result type.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="memberSelector">The member observable selector.</param>
        /// <param name="latestResultSelector">The result selector.</param>
        /// <returns>An observable which signals when the collection has been been updated (i.e new members added/removed or upstream members updated.</returns>
        /// <exception cref="System.ArgumentNullException">Observable collection or the result selector is null.</exception>
        public static IObservable<TDestination> DynamicCombineLatest<TObject, TDestination>(this IObservable<IChangeSet<TObject>> source, Func<TObject, IReadOnlyValueObservable<TDestination>> memberSelector, Func<IEnumerable<TDestination>, TDestination> latestResultSelector, TDestination initialValue = default)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (latestResultSelector == null)
            {
                throw new ArgumentNullException(nameof(latestResultSelector));
            }

            // The member selector is null-checked by the subject's constructor, which throws
            // ArgumentNullException.
            var dynamicCombineLatestObservable = new DynamicCombineLatestListObservable<TObject, TDestination>(memberSelector, latestResultSelector, initialValue);
            // The subscription starts now, not when the result is subscribed, so change sets
            // arriving before any subscriber still update the behavior subject, and a late
            // subscriber receives the latest combined value.
            source.SubscribeSafe(dynamicCombineLatestObservable);

            return dynamicCombineLatestObservable;
        }
        /// <summary>
        /// A collection member which invokes the specified result selector. Whenever
        /// any of the observable collection is updated, it will yield a notification.
        /// 
        /// Compared to the built-in CombineLatest, this will also yield a notification
        /// when the collection is updated (i.e add/remove members), in addition to
        /// when upstream members is updated.
        /// </summary>
        /// <typeparam name="TObject">The collection type.</typeparam>
        /// <typeparam name="TKey">The key type.</typeparam>
        /// <typeparam name="TDestination">The result type.</typeparam>
        /// <param name="source">The source.</param>
        /// <param name="memberSelector">The member observable selector.</param>
        /// <param name="latestResultSelector">The result selector.</param>
        /// <returns>An observable which signals when the collection has been been updated (i.e new members added/removed or upstream members updated.</returns>
        /// <exception cref="System.ArgumentNullException">Observable collection or the result selector is null.</exception>
        public static IObservable<TDestination> DynamicCombineLatest<TObject, TKey, TDestination>(this IObservable<IChangeSet<TObject, TKey>> source, Func<TObject, IObservable<TDestination>> memberSelector, Func<IEnumerable<TDestination>, TDestination> latestResultSelector, TDestination initialValue = default)
        {
            if (source == null)
            {
                throw new ArgumentNullException(nameof(source));
            }

            if (latestResultSelector == null)
            {
                throw new ArgumentNullException(nameof(latestResultSelector));
            }

            // Unlike the list overload, members may be plain observables; the subject wraps any
            // that lack a current value in a cached version.
            var dynamicCombineLatestObservable = new DynamicCombineLatestKeyValueObservable<TObject, TKey, TDestination>(memberSelector, latestResultSelector, initialValue);
            // As in the list overload, the source is consumed from this call onward, and the
            // returned subject replays only its latest result.
            source.SubscribeSafe(dynamicCombineLatestObservable);

            return dynamicCombineLatestObservable;
        }
    }
}
