/*
 * Combines results the same way as the keyed variant, but is driven by list change sets. Each item
 * is itself the dictionary key, so an item maps to exactly one member observable whose latest
 * value is cached. OnNext turns single and range adds and removes, refreshes and clears into Add,
 * Remove and Clear calls while the processing flag mutes member callbacks. It then emits one
 * recomputed result through the behavior subject, which also forwards completion and errors from
 * the list source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DynamicData.Kernel;

using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using DynamicData.Binding;

namespace DynamicData
{
    /// <summary>
    /// A collection member which invokes the specified result selector. Whenever
    /// any of the observable collection is updated, it will yield a notification.
    /// 
    /// Compared to the built-in CombineLatest, this will also yield a notification
    /// when the collection is updated (i.e add/remove members), in addition to
    /// when upstream members are updated.
    /// </summary>
    /// <typeparam name="TSource">The collection type.</typeparam>
    /// <typeparam name="TResult">The result type.</typeparam>
    /// <seealso cref="System.IObservable{TResult}" />
    /// <seealso cref="System.IObserver{TSource}" />
    public sealed class DynamicCombineLatestListObservable<TSource, TResult> : ISubject<IChangeSet<TSource>, TResult>
    {
        private readonly ISubject<TResult> _subject;
        /// <summary>
        /// Keyed by the item, so lookups use the item's equality; two equal items cannot both be
        /// tracked because Add rejects the second.
        /// </summary>
        private readonly Dictionary<TSource, (IReadOnlyValueObservable<TResult> ValueObservable, IDisposable Disposable)> _subscriptions;
        private readonly Func<IEnumerable<TResult>, TResult> _resultSelectorFunc;
        private readonly Func<TSource, IObservable<TResult>> _memberSelectorFunc;
        private bool _isProcessingChangeSet = false;

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicCombineLatestListObservable{TSource, TResult}"/> class.
        /// </summary>
        /// <param name="memberSelector">The member observable selector.</param>
        /// <param name="resultSelector">The result selector.</param>
        /// <exception cref="System.ArgumentNullException">Observable collection or result selector is null.</exception>
        public DynamicCombineLatestListObservable(Func<TSource, IReadOnlyValueObservable<TResult>> memberSelector, Func<IEnumerable<TResult>, TResult> resultSelector, TResult initialValue)
        {
            _subscriptions = new Dictionary<TSource, (IReadOnlyValueObservable<TResult>, IDisposable)>();
            _memberSelectorFunc = memberSelector ?? throw new ArgumentNullException(nameof(memberSelector));
            _resultSelectorFunc = resultSelector ?? throw new ArgumentNullException(nameof(resultSelector));
            _subject = new BehaviorSubject<TResult>(initialValue);
        }

        private void Add(TSource key, IObservable<TResult> observable)
        {
            // Actually this happens
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            if (observable == null)
            {
                throw new ArgumentNullException(nameof(observable));
            }

            //// Use cached version for performance optimization
            var valueObservable = observable as IReadOnlyValueObservable<TResult>;
            IDisposable disposable = null;

            // A member that already exposes a current value is subscribed directly; any other
            // observable is wrapped by ToCached, and the wrapper is disposed together with the
            // Update subscription.
            if (valueObservable != null)
            {
                disposable = valueObservable.Subscribe(_ => Update());
            }
            else
            {
                valueObservable = observable.ToCached(); // wrap in cached version
                var updateDisposable = valueObservable.Subscribe(_ => Update());
                disposable = StableCompositeDisposable.Create(valueObservable, updateDisposable);
            }

            // Throws ArgumentException for an item already present, for example the same object
            // added twice.
            _subscriptions.Add(key, (valueObservable, disposable));
        }

        private void AddRange(IEnumerable<(TSource, IObservable<TResult>)> observables)
        {
            if (observables == null)
            {
                throw new ArgumentNullException(nameof(observables));
            }

            // Adds pairs one at a time; if one Add throws, the pairs before it stay subscribed and
            // the rest are skipped.
            foreach (var (key, observable) in observables)
            {
                Add(key, observable);
            }
        }

        private void Remove(TSource key)
        {
            // Actually this happens
            if (key == null)
            {
                throw new ArgumentNullException(nameof(key));
            }

            // Looks up by item equality; an item with no entry makes the indexer throw
            // KeyNotFoundException before anything is disposed.
            _subscriptions[key].Disposable.Dispose();
            _subscriptions.Remove(key);
        }

        private void RemoveRange(IEnumerable<TSource> keys)
        {
            if (keys == null)
            {
                throw new ArgumentNullException(nameof(keys));
            }

            foreach (var key in keys)
            {
                Remove(key);
            }
        }

        private void Clear()
        {
            // Disposes every subscription before emptying the dictionary, so no cleared member can
            // call Update afterwards.
            foreach (var (_, disposable) in _subscriptions.Values)
            {
                disposable.Dispose();
            }

            _subscriptions.Clear();
        }

        private void Update()
        {
            if (!_isProcessingChangeSet)
            {
                // Each result is computed from all live cached values; with no items the selector
                // gets an empty sequence, so a summing selector yields zero.
                _subject.OnNext(_resultSelectorFunc(_subscriptions.Values.Select(obs => obs.ValueObservable.Value)));
            }
        }

        public IDisposable Subscribe(IObserver<TResult> observer) => _subject.SubscribeSafe(observer);

        public void OnNext(IChangeSet<TSource> changes)
        {
            if (changes == null)
            {
                throw new ArgumentNullException(nameof(changes));
            }

            _isProcessingChangeSet = true;
            foreach (var change in changes)
            {
                switch (change.Reason)
                {
                    case ListChangeReason.Add:
                        {
                            // The item serves as both the dictionary key and the input to the
                            // member selector.
                            Add(change.Item.Current, _memberSelectorFunc(change.Item.Current));
                            break;
                        }

                    case ListChangeReason.AddRange:
                        {
                            // The range is a lazy projection, so the member selector runs for each
                            // item only as AddRange enumerates it.
                            AddRange(change.Range.Select(currentObj => (currentObj, _memberSelectorFunc(currentObj))));
                            break;
                        }

                    case ListChangeReason.Remove:
                        {
                            Remove(change.Item.Current);
                            break;
                        }

                    case ListChangeReason.RemoveRange:
                        {
                            RemoveRange(change.Range);
                            break;
                        }

                    case ListChangeReason.Replace:
                        {
                            Remove(change.Item.Previous.Value);
                            Add(change.Item.Current, _memberSelectorFunc(change.Item.Current));
                            break;
                        }

                    // A refresh disposes the refreshed item's subscription and builds a new one,
                    // calling the member selector afresh for it.
                    case ListChangeReason.Refresh:
                        Remove(change.Item.Current);
                        Add(change.Item.Current, _memberSelectorFunc(change.Item.Current));
                        break;

                    case ListChangeReason.Clear:
                        Clear();
                        break;
                }
            }

            // The flag is cleared before Update, otherwise the single recomputation for the batch
            // would be suppressed as well.
            _isProcessingChangeSet = false;
            Update();
        }

        public void OnCompleted()
        {
            Clear();
            _subject.OnCompleted();
        }

        public void OnError(Exception error)
        {
            Clear();
            _subject.OnError(error);
        }
    }
}
